// Stand-in for Spine's Spine.AnimationState: one entry per track, advanced each frame while its component is active.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();

        /// <summary>Ticks with the engine frame while owner is active and enabled, until owner is destroyed.</summary>
        internal AnimationState(MonoBehaviour owner)
        {
            Action tick = null;
            tick = () =>
            {
                if (owner == null)
                {
                    EngineLoop.onFrame -= tick;
                }
                else if (owner.isActiveAndEnabled)
                {
                    // An error in a Complete handler is logged, as Unity logs one thrown from a component's Update.
                    try
                    {
                        Update(Time.deltaTime);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            };
            EngineLoop.onFrame += tick;
        }

        /// <summary>Replaces the track's animation; the old entry fires nothing more.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (m_Tracks.Count <= trackIndex)
            {
                m_Tracks.Add(null);
            }
            m_Tracks[trackIndex] = new TrackEntry(loop);
            return m_Tracks[trackIndex];
        }

        public void Update(float delta)
        {
            for (int i = 0; i < m_Tracks.Count; i++)
            {
                m_Tracks[i]?.Update(delta);
            }
        }
    }
}
