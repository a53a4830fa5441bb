// Stand-in for DG.Tweening.DOTweenModuleUI (DOTween's UI module): Image colour and CanvasGroup alpha tweens.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return new TweenerCore<Color>(target, () => target.color, v => target.color = v, endValue, duration,
                (a, b, k) => new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new TweenerCore<float>(target, () => target.alpha, v => target.alpha = v, endValue, duration, (a, b, k) => a + (b - a) * k);
        }
    }
}
