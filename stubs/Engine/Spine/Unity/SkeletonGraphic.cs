// Stand-in for Spine's Spine.Unity.SkeletonGraphic: a UI skeleton's animation state; draws nothing.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        [NonSerialized] Spine.AnimationState m_State;

        public Spine.AnimationState AnimationState
        {
            get { return m_State ?? (m_State = new Spine.AnimationState(this)); }
        }
    }
}
