using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Events keyed by int (enum keys are taken by their int value). A send works on a copy of the
    /// handler list, so handlers may register or unregister while it runs; a handler removed
    /// during a send is not called any more.
    /// </summary>
    public class EventSystem : TSingleton<EventSystem>
    {
        private Dictionary<int, List<OnEvent>> m_Handlers = new Dictionary<int, List<OnEvent>>();

        public void Register(int key, OnEvent fun)
        {
            List<OnEvent> list;
            if (!m_Handlers.TryGetValue(key, out list))
            {
                list = new List<OnEvent>();
                m_Handlers.Add(key, list);
            }
            if (!list.Contains(fun))
            {
                list.Add(fun);
            }
        }

        public void Register<T>(T key, OnEvent fun) where T : IConvertible
        {
            Register(key.ToInt32(null), fun);
        }

        public void UnRegister(int key, OnEvent fun)
        {
            List<OnEvent> list;
            if (m_Handlers.TryGetValue(key, out list))
            {
                list.Remove(fun);
            }
        }

        public void UnRegister<T>(T key, OnEvent fun) where T : IConvertible
        {
            UnRegister(key.ToInt32(null), fun);
        }

        public void Send(int key, params object[] param)
        {
            List<OnEvent> list;
            if (!m_Handlers.TryGetValue(key, out list) || list.Count == 0)
            {
                return;
            }
            OnEvent[] handlers = list.ToArray();
            for (int i = 0; i < handlers.Length; i++)
            {
                if (list.Contains(handlers[i]))
                {
                    handlers[i](key, param);
                }
            }
        }

        public void Send<T>(T key, params object[] param) where T : IConvertible
        {
            Send(key.ToInt32(null), param);
        }
    }
}
