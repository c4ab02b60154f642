/*
 * Starts named Spine animations on world or UI skeletons, optionally with a completion callback.
 */
using System;
using Spine.Unity;

namespace Ixberex
{
    /// <summary>
    /// Plays a Spine animation on track 0 and calls onComplete when the track entry completes.
    /// </summary>
    public static class SpineHelper
    {
        public static void PlayAnim(SkeletonAnimation anim, string animName, bool loop, Action onComplete = null)
        {
            // SetAnimation replaces whatever track 0 was playing; PlayUIAnim does the same for a
            // SkeletonGraphic.
            Listen(anim.AnimationState.SetAnimation(0, animName, loop), onComplete);
        }

        public static void PlayUIAnim(SkeletonGraphic anim, string animName, bool loop, Action onComplete = null)
        {
            Listen(anim.AnimationState.SetAnimation(0, animName, loop), onComplete);
        }

        private static void Listen(Spine.TrackEntry entry, Action onComplete)
        {
            if (onComplete != null)
            {
                // The handler is attached to this entry only. With loop true, Complete fires at
                // the end of every loop, so onComplete runs repeatedly.
                entry.Complete += e => onComplete();
            }
        }
    }
}
