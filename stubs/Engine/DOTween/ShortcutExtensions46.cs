// Stand-in for DOTween's DG.Tweening.ShortcutExtensions46: the UI Image tweens in use.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Image shortcuts that tween alpha or fillAmount through a Tweener's x component and register
    /// it with TweenManager.
    /// </summary>
    public static class ShortcutExtensions46
    {
        /// <summary>Tweens the alpha of the image's color.</summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return TweenManager.Add(new Tweener(target, () => new Vector3(target.color.a, 0f, 0f), v =>
            {
                var c = target.color;
                c.a = v.x;
                target.color = c;
            }, new Vector3(endValue, 0f, 0f), duration));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = endValue < 0f ? 0f : endValue > 1f ? 1f : endValue;
            return TweenManager.Add(new Tweener(target, () => new Vector3(target.fillAmount, 0f, 0f), v => target.fillAmount = v.x, new Vector3(endValue, 0f, 0f), duration));
        }
    }
}
