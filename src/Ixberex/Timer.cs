/*
 * Post queues a callback on a chosen clock, Update fires it each frame, and Cancel removes it.
 * Each item keeps its next due time on its own clock, scaled or unscaled. That time moves by
 * exactly one interval per tick, so the schedule never drifts with frame length. A finished item
 * and a cancelled item leave the list the same way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Repeating callbacks on scaled (Post2Scale) or real (Post2Really) time. The callback gets the
    /// tick count from 1; repeat -1 runs until Cancel. Ids start at 1.
    /// </summary>
    public class Timer : TMonoSingleton<Timer>
    {
        /// <summary>
        /// count is the number of ticks already fired; nextTime is measured on the clock that
        /// isReal picks.
        /// </summary>
        private class TimerItem
        {
            public int id;
            public Action<int> callback;
            public float interval;
            public int repeat;
            public int count;
            public float nextTime;
            public bool isReal;
        }

        private List<TimerItem> m_Items = new List<TimerItem>();
        /// <summary>
        /// Only grows, so an id is never handed out twice by one Timer.
        /// </summary>
        private int m_NextId = 1;

        public int Post2Scale(Action<int> callback, float interval, int repeat = 1)
        {
            return Post(callback, interval, repeat, false);
        }

        public int Post2Really(Action<int> callback, float interval, int repeat = 1)
        {
            return Post(callback, interval, repeat, true);
        }

        public void Cancel(int id)
        {
            // Cancelling an unknown or already finished id does nothing.
            m_Items.RemoveAll(item => item.id == id);
        }

        private int Post(Action<int> callback, float interval, int repeat, bool isReal)
        {
            TimerItem item = new TimerItem();
            item.id = m_NextId++;
            item.callback = callback;
            item.interval = interval;
            item.repeat = repeat;
            item.isReal = isReal;
            item.nextTime = (isReal ? Time.unscaledTime : Time.time) + interval;
            m_Items.Add(item);
            return item.id;
        }

        private void Update()
        {
            // Walks a copy, so callbacks can Post or Cancel safely; items posted during this loop
            // first run next frame.
            TimerItem[] items = m_Items.ToArray();
            for (int i = 0; i < items.Length; i++)
            {
                TimerItem item = items[i];
                float now = item.isReal ? Time.unscaledTime : Time.time;
                // A long frame fires every tick that fell within it.
                while (now >= item.nextTime && m_Items.Contains(item))
                {
                    item.count++;
                    // With interval 0.5 posted at t=0 and a frame reaching t=1.2, ticks 1 and 2
                    // fire now and the next is due at 1.5.
                    item.nextTime += item.interval;
                    if (item.repeat > 0 && item.count >= item.repeat)
                    {
                        // Removed before the callback, so the last callback already sees the timer
                        // gone; a repeat of 0 or less never ends here.
                        m_Items.Remove(item);
                    }
                    item.callback(item.count);
                }
            }
        }
    }
}
