// Stand-in for EasyTouch's HedgehogTeam.EasyTouch.EasyTouch: the touch events, raised by the host's taps.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    /// <summary>
    /// Static gesture events; only Tap raises any here, and only the four tap events, where
    /// EasyTouch raises them from real input.
    /// </summary>
    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);
        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void DragHandler(Gesture gesture);
        public delegate void LongTapHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;
        public static event TouchDownHandler On_TouchDown;
        public static event TouchUpHandler On_TouchUp;
        public static event SimpleTapHandler On_SimpleTap;
        public static event SwipeHandler On_Swipe;
        public static event DragHandler On_Drag;
        public static event LongTapHandler On_LongTap;

        /// <summary>Host entry: a one-finger tap at a screen point raises TouchStart, TouchDown, TouchUp and SimpleTap.</summary>
        public static void Tap(Vector2 screenPosition)
        {
            On_TouchStart?.Invoke(new Gesture { startPosition = screenPosition, position = screenPosition });
            On_TouchDown?.Invoke(new Gesture { startPosition = screenPosition, position = screenPosition });
            On_TouchUp?.Invoke(new Gesture { startPosition = screenPosition, position = screenPosition });
            On_SimpleTap?.Invoke(new Gesture { startPosition = screenPosition, position = screenPosition });
        }

        /// <summary>Drops every handler; EngineLoop.Reset calls it.</summary>
        internal static void ResetAll()
        {
            On_TouchStart = null;
            On_TouchDown = null;
            On_TouchUp = null;
            On_SimpleTap = null;
            On_Swipe = null;
            On_Drag = null;
            On_LongTap = null;
        }
    }
}
