// Stand-in for DOTween's DG.Tweening.Sequence: plays the tweens put in it on one time line.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<Tween> m_Tweens = new List<Tween>();
        readonly List<float> m_Starts = new List<float>();
        float m_Duration;
        float m_LastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override float duration
        {
            get { return m_Duration; }
        }

        /// <summary>Adds the tween after everything already in the sequence.</summary>
        public Sequence Append(Tween t)
        {
            return Put(m_Duration, t);
        }

        /// <summary>Adds the tween at the start of the one appended last.</summary>
        public Sequence Join(Tween t)
        {
            return Put(m_LastStart, t);
        }

        Sequence Put(float at, Tween t)
        {
            TweenManager.Remove(t);
            m_Tweens.Add(t);
            m_Starts.Add(at);
            m_LastStart = at;
            m_Duration = Math.Max(m_Duration, at + t.delay + t.duration * Math.Max(t.loops, 1));
            return this;
        }

        internal override void Begin()
        {
        }

        internal override void Apply(int loop, float p)
        {
            float time = p * m_Duration;
            for (int i = 0; i < m_Tweens.Count; i++)
            {
                if (m_Tweens[i].active && time >= m_Starts[i])
                {
                    m_Tweens[i].Goto(time - m_Starts[i], p >= 1f);
                }
            }
        }
    }
}
