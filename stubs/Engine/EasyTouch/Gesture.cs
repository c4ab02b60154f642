// Stand-in for EasyTouch's HedgehogTeam.EasyTouch.Gesture: one touch, in screen pixels.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 startPosition;
        public Vector2 position;
        /// <summary>The engine stand-in has no UI ray casting, so a touch is never over the GUI.</summary>
        public bool isOverGui;

        public bool IsOverUIElement()
        {
            return isOverGui;
        }
    }
}
