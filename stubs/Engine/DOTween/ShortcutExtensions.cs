// Stand-in for DOTween's DG.Tweening.ShortcutExtensions: the Transform tweens in use.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Transform and Component shortcuts: each builds a Tweener from getter and setter lambdas over
    /// one Transform property and registers it with TweenManager.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(new Tweener(target, () => target.position, v => target.position = v, endValue, duration));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return TweenManager.Add(new Tweener(target, () => new Vector3(0f, target.position.y, 0f), v =>
            {
                var p = target.position;
                p.y = v.y;
                target.position = p;
            }, new Vector3(0f, endValue, 0f), duration));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return TweenManager.Add(new Tweener(target, () => new Vector3(0f, target.localPosition.y, 0f), v =>
            {
                var p = target.localPosition;
                p.y = v.y;
                target.localPosition = p;
            }, new Vector3(0f, endValue, 0f), duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration), mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(new Tweener(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration), mode);
        }

        /// <summary>Swings localPosition by punch and back, vibrato times.</summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return Punch(new Tweener(target, () => target.localPosition, v => target.localPosition = v, punch, duration), vibrato, elasticity);
        }

        /// <summary>Swings localScale by punch and back, vibrato times.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return Punch(new Tweener(target, () => target.localScale, v => target.localScale = v, punch, duration), vibrato, elasticity);
        }

        /// <summary>Kills the tweens whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.Kill(target, complete);
        }

        static Tweener Rotate(Tweener t, RotateMode mode)
        {
            // Euler angles are added: exact for turns about one axis, the only kind in use.
            t.shortestAngles = mode == RotateMode.Fast;
            // WorldAxisAdd is handled the same as LocalAxisAdd here, while DOTween turns about
            // world axes for it.
            t.isRelative = mode == RotateMode.LocalAxisAdd || mode == RotateMode.WorldAxisAdd;
            return TweenManager.Add(t);
        }

        static Tweener Punch(Tweener t, int vibrato, float elasticity)
        {
            t.vibrato = vibrato < 1 ? 1 : vibrato;
            t.elasticity = elasticity < 0f ? 0f : elasticity > 1f ? 1f : elasticity;
            return TweenManager.Add(t);
        }
    }
}
