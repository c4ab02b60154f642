using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Ticks its observers once per second of real time, on a repeating Timer.
    /// </summary>
    public class TimeUpdateMgr : TSingleton<TimeUpdateMgr>
    {
        private List<ITimeObserver> m_Observers = new List<ITimeObserver>();
        private Timer m_Timer;

        public void AddObserver(ITimeObserver observer)
        {
            // The ticks start with the first observer, and again if the Timer went with the scene.
            if (m_Timer == null)
            {
                m_Timer = TMonoSingleton<Timer>.S;
                m_Timer.Post2Really(OnTick, 1f, -1);
            }
            if (!m_Observers.Contains(observer))
            {
                m_Observers.Add(observer);
            }
        }

        private void OnTick(int count)
        {
            ITimeObserver[] observers = m_Observers.ToArray();
            for (int i = 0; i < observers.Length; i++)
            {
                observers[i].OnTimeTick();
            }
        }
    }
}
