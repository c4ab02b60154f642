// Stand-in for Unity's coroutine scheduler: Coroutine and the yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) => m_Seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float m_Until;
        public WaitForSecondsRealtime(float time) => m_Until = Time.unscaledTime + time;
    }

    public sealed class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        readonly MonoBehaviour m_Owner;
        readonly IEnumerator m_Routine;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        int m_WaitFrame;
        float m_WaitUntil;
        internal bool m_Done;

        Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            s_Running.Add(co);
            co.Advance();
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co, IEnumerator routine)
        {
            foreach (Coroutine c in s_Running)
            {
                if (c.m_Owner == (object)owner && (co == null && routine == null || c == (object)co || c.m_Routine == routine))
                {
                    c.m_Done = true;
                }
            }
        }

        /// <summary>Stops the coroutines of behaviours on a deactivated or destroyed object.</summary>
        internal static void StopOn(GameObject go)
        {
            foreach (Coroutine c in s_Running)
            {
                if (c.m_Owner.gameObject == (object)go)
                {
                    c.m_Done = true;
                }
            }
        }

        internal static void Clear() => s_Running.Clear();

        /// <summary>Resumes every coroutine whose wait is over; endOfFrame selects the WaitForEndOfFrame pass.</summary>
        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (!c.m_Done && (c.m_Wait is WaitForEndOfFrame) == endOfFrame && c.Ready())
                {
                    c.Advance();
                }
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        bool Ready()
        {
            switch (m_Wait)
            {
                case WaitForSeconds _:
                    return Time.time >= m_WaitUntil;
                case Coroutine inner:
                    return inner.m_Done;
                case WaitForSecondsRealtime real:
                    return Time.unscaledTime >= real.m_Until;
                case WaitForEndOfFrame _:
                    return true;
                default:
                    return Time.frameCount > m_WaitFrame;
            }
        }

        void Advance()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0)
                    {
                        m_Done = true;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = y;
                m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    m_WaitUntil = Time.time + w.m_Seconds;
                }
                return;
            }
        }
    }
}
