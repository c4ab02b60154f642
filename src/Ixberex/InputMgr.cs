/*
 * Bridges EasyTouch's static events to a list of observers. Adding an observer (re)subscribes all
 * six private handlers. Each handler then funnels into Forward, which calls the observers from a
 * snapshot of the list. The only state shared between events is the flag set at touch start. It is
 * handed to each drag, so a drag reports whether the last touch began over UI.
 */
using System;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;

namespace Ixberex
{
    /// <summary>
    /// Forwards EasyTouch's static touch events to every touch observer. Each event goes to a copy
    /// of the list, so observers may add or remove themselves meanwhile.
    /// </summary>
    public class InputMgr : TSingleton<InputMgr>
    {
        /// <summary>
        /// Observers are called in the order they were added, and no observer appears twice.
        /// </summary>
        private List<IInputObserver> m_Observers = new List<IInputObserver>();
        /// <summary>
        /// Written on each touch start and read on each drag, it keeps its value until the next
        /// touch start.
        /// </summary>
        private bool m_IsTouchStartFromUI;

        public void AddTouchObserver(IInputObserver observer)
        {
            // Removing first keeps one subscription each, also after the engine dropped every
            // handler (EngineLoop.Reset).
            EasyTouch.On_TouchStart -= OnTouchStart;
            EasyTouch.On_TouchStart += OnTouchStart;
            EasyTouch.On_TouchDown -= OnTouchDown;
            EasyTouch.On_TouchDown += OnTouchDown;
            EasyTouch.On_TouchUp -= OnTouchUp;
            EasyTouch.On_TouchUp += OnTouchUp;
            EasyTouch.On_Swipe -= OnSwipe;
            EasyTouch.On_Swipe += OnSwipe;
            EasyTouch.On_Drag -= OnDrag;
            EasyTouch.On_Drag += OnDrag;
            EasyTouch.On_LongTap -= OnLongTap;
            EasyTouch.On_LongTap += OnLongTap;
            // Adding the same observer again only renews the EasyTouch subscriptions.
            if (!m_Observers.Contains(observer))
            {
                m_Observers.Add(observer);
            }
        }

        /// <summary>
        /// EasyTouch stays subscribed, so with no observers left, events still arrive and reach
        /// nobody.
        /// </summary>
        public void RemoveTouchObserver(IInputObserver observer)
        {
            m_Observers.Remove(observer);
        }

        private void OnTouchStart(Gesture gesture)
        {
            // The flag is taken from EasyTouch's gesture, which tells whether the touch is over
            // GUI.
            m_IsTouchStartFromUI = gesture.isOverGui;
            Forward(o => o.On_TouchStart(gesture));
        }

        private void OnTouchDown(Gesture gesture)
        {
            Forward(o => o.On_TouchDown(gesture));
        }

        private void OnTouchUp(Gesture gesture)
        {
            Forward(o => o.On_TouchUp(gesture));
        }

        private void OnSwipe(Gesture gesture)
        {
            Forward(o => o.On_Swipe(gesture));
        }

        private void OnDrag(Gesture gesture)
        {
            Forward(o => o.On_Drag(gesture, m_IsTouchStartFromUI));
        }

        private void OnLongTap(Gesture gesture)
        {
            Forward(o => o.On_LongTap(gesture));
        }

        private void Forward(Action<IInputObserver> call)
        {
            // The snapshot fixes who is visited during this event, so an observer added meanwhile
            // first hears the next event.
            IInputObserver[] observers = m_Observers.ToArray();
            for (int i = 0; i < observers.Length; i++)
            {
                // An observer removed by an earlier one during this same event is skipped.
                if (m_Observers.Contains(observers[i]))
                {
                    call(observers[i]);
                }
            }
        }
    }
}
