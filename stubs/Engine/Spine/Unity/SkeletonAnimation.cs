// Stand-in for Spine's Spine.Unity.SkeletonAnimation: a world-space skeleton's state and skin; draws nothing.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        [NonSerialized] Spine.AnimationState m_State;
        [NonSerialized] Skeleton m_Skeleton;

        public Spine.AnimationState AnimationState
        {
            get { return m_State ?? (m_State = new Spine.AnimationState(this)); }
        }

        public Skeleton Skeleton
        {
            get { return m_Skeleton ?? (m_Skeleton = new Skeleton()); }
        }
    }
}
