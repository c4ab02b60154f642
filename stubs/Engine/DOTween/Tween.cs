// Stand-in for DOTween's DG.Tweening.Tween: timing, loops and callbacks shared by tweeners and sequences.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        /// <summary>False once completed or killed.</summary>
        internal bool active = true;
        bool m_Started;
        float m_Elapsed;

        /// <summary>Length of one loop.</summary>
        internal abstract float duration { get; }

        /// <summary>Called once when the delay has passed: takes the start values.</summary>
        internal abstract void Begin();

        /// <summary>Sets the values at linear position p (0..1) in the given loop.</summary>
        internal abstract void Apply(int loop, float p);

        /// <summary>Kills the tween; with complete it first jumps to its end and fires OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (active && complete)
            {
                Goto(m_Elapsed, true);
            }
            active = false;
        }

        internal void Advance(float deltaTime)
        {
            Goto(m_Elapsed + deltaTime, false);
        }

        /// <summary>Moves to the time elapsed since creation (delay included), or to the end.</summary>
        internal void Goto(float elapsed, bool toEnd)
        {
            m_Elapsed = elapsed;
            float t = Math.Max(elapsed - delay, 0f);
            if (!toEnd && elapsed < delay)
            {
                return;
            }
            if (!m_Started)
            {
                m_Started = true;
                Begin();
            }
            float d = duration;
            int loop = d > 0f ? (int)(t / d) : 0;
            float p = d > 0f ? t / d - loop : 1f;
            // The small margin lets a frame that lands on the end (by summed float steps) finish the tween.
            bool done = toEnd || d <= 0f || (loops >= 0 && t >= d * loops - 1e-5f);
            if (done)
            {
                p = 1f;
                if (loops > 0)
                {
                    loop = loops - 1;
                }
            }
            Apply(loop, p);
            Call(onUpdate);
            if (done)
            {
                active = false;
                Call(onComplete);
            }
        }

        /// <summary>As DOTween's safe mode: an error in a callback is logged and the other tweens go on.</summary>
        static void Call(TweenCallback callback)
        {
            try
            {
                callback?.Invoke();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }
    }
}
