// Stand-in for Spine's Spine.TrackEntry: with no skeleton data every animation lasts one second.
namespace Spine
{
    public class TrackEntry
    {
        const float k_Duration = 1f;

        /// <summary>At the end of the animation: once, or at the end of every loop.</summary>
        public event AnimationState.TrackEntryDelegate Complete;

        readonly bool m_Loop;
        float m_TrackTime;

        internal TrackEntry(bool loop)
        {
            m_Loop = loop;
        }

        internal void Update(float delta)
        {
            // The small margin lets a frame that lands on the end (by summed float steps) complete it.
            int before = (int)((m_TrackTime + 1e-5f) / k_Duration);
            m_TrackTime += delta;
            int now = (int)((m_TrackTime + 1e-5f) / k_Duration);
            bool completed = m_Loop ? now > before : before == 0 && now > 0;
            if (completed)
            {
                Complete?.Invoke(this);
            }
        }
    }
}
