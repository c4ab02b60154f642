// Stand-in for DOTween's DG.Tweening.Tweener: tweens one value (a Vector3; single values use x or y) from its start to an end.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly Func<Vector3> m_Getter;
        readonly Action<Vector3> m_Setter;
        readonly Vector3 m_End;
        readonly float m_Duration;
        /// <summary>Rotations in Fast mode take the shortest way to the end angles.</summary>
        internal bool shortestAngles;
        /// <summary>Above 0 for a punch: the value swings by m_End and comes back to its start.</summary>
        internal int vibrato;
        internal float elasticity;
        Vector3 m_From;
        Vector3 m_Change;

        internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            m_Getter = getter;
            m_Setter = setter;
            m_End = endValue;
            m_Duration = duration;
        }

        internal override float duration
        {
            get { return m_Duration; }
        }

        internal override void Begin()
        {
            m_From = m_Getter();
            m_Change = isRelative || vibrato > 0 ? m_End : m_End - m_From;
            if (shortestAngles && !isRelative)
            {
                m_Change = new Vector3(DeltaAngle(m_From.x, m_End.x), DeltaAngle(m_From.y, m_End.y), DeltaAngle(m_From.z, m_End.z));
            }
        }

        internal override void Apply(int loop, float p)
        {
            if (target is UnityEngine.Object obj && obj == null)
            {
                return;
            }
            float e = Evaluate(ease, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - p : p);
            if (vibrato > 0)
            {
                // A decaying swing: out by the full punch, back past the start by elasticity, vibrato times.
                float swing = (float)Math.Sin(e * Math.PI * vibrato);
                e = swing * (1f - e) * (swing < 0f ? elasticity : 1f);
            }
            m_Setter(m_From + m_Change * (loopType == LoopType.Incremental ? loop + e : e));
        }

        static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return p;
                case Ease.OutSine:
                    return (float)Math.Sin(p * Math.PI / 2);
                case Ease.InOutCubic:
                    return p < 0.5f ? 4f * p * p * p : 1f - (float)Math.Pow(-2f * p + 2f, 3) / 2f;
                default:
                    return 1f - (1f - p) * (1f - p);
            }
        }

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }
    }
}
