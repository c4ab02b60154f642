// Stand-in for DOTween's DG.Tweening.DOTween: making sequences and killing tweens by target.
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }

        /// <summary>Kills the running tweens of this target; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.Kill(targetOrId, complete);
        }

        /// <summary>Drops every tween; EngineLoop.Reset calls it.</summary>
        internal static void ResetAll()
        {
            TweenManager.Clear();
        }
    }
}
