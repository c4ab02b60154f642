using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

namespace Ixberex
{
    public static class GameExtensions
    {
        /// <summary>
        /// "ff865b" (hasAlpha false) or "ffffff00" (hasAlpha true) to a Color.
        /// </summary>
        public static Color HexToColor(string hex, bool hasAlpha)
        {
            float r = HexByte(hex, 0);
            float g = HexByte(hex, 2);
            float b = HexByte(hex, 4);
            float a = hasAlpha ? HexByte(hex, 6) : 1f;
            return new Color(r, g, b, a);
        }

        private static float HexByte(string hex, int start)
        {
            return int.Parse(hex.Substring(start, 2), NumberStyles.HexNumber) / 255f;
        }

        /// <summary>
        /// Runs action after delay seconds of scaled time, on a coroutine of mono.
        /// </summary>
        public static void CallWithDelay(this MonoBehaviour mono, Action action, float delay)
        {
            mono.StartCoroutine(DelayCall(action, delay));
        }

        private static IEnumerator DelayCall(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action();
        }

        public static RectTransform rectTransform(this Component component)
        {
            return component.GetComponent<RectTransform>();
        }

        /// <summary>
        /// Local position zero, no rotation, scale one.
        /// </summary>
        public static void ResetTrs(this GameObject go)
        {
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
        }
    }
}
