using UnityEngine;

namespace Ixberex
{
    public static class PositionHelper
    {
        /// <summary>
        /// A world point (seen by Camera.main) as an anchored position inside rect, whose canvas
        /// is seen by uiCamera.
        /// </summary>
        public static Vector2 ConverWorldPosToUIAnchorPos(Camera uiCamera, RectTransform rect, Vector3 worldPos)
        {
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, Camera.main.WorldToScreenPoint(worldPos), uiCamera, out localPos);
            return localPos;
        }
    }
}
