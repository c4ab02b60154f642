// Stand-in for DOTween's DG.Tweening.Core.TweenManager: keeps the running tweens and advances them each engine frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>
    /// Keeps tweens; Update, hooked to EngineLoop.onFrame from the first Add until Clear, advances
    /// them each frame and drops inactive ones.
    /// </summary>
    internal static class TweenManager
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static bool s_Hooked;

        internal static T Add<T>(T t) where T : Tween
        {
            s_Tweens.Add(t);
            if (!s_Hooked)
            {
                s_Hooked = true;
                EngineLoop.onFrame += Update;
            }
            return t;
        }

        internal static void Remove(Tween t)
        {
            s_Tweens.Remove(t);
        }

        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (var t in s_Tweens.ToArray())
            {
                // Only the target is matched here; DOTween also matches tween ids.
                if (t.active && ReferenceEquals(t.target, target))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        internal static void Clear()
        {
            s_Tweens.Clear();
            if (s_Hooked)
            {
                s_Hooked = false;
                EngineLoop.onFrame -= Update;
            }
        }

        /// <summary>Tweens made during this update start on the next one; a tween whose target was destroyed is killed.</summary>
        static void Update()
        {
            foreach (var t in s_Tweens.ToArray())
            {
                if (t.target is Object obj && obj == null)
                {
                    t.active = false;
                }
                if (t.active)
                {
                    t.Advance(Time.deltaTime);
                }
            }
            s_Tweens.RemoveAll(t => !t.active);
        }
    }
}
