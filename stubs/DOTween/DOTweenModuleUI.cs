// Stand-in for DOTween's UI module DG.Tweening.DOTweenModuleUI: CanvasGroup alpha and Image colour tweens.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0f;
            return new ClosureTweener(target, duration, () => start = target.alpha, p => target.alpha = Mathf.LerpUnclamped(start, endValue, p));
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = Color.clear;
            return new ClosureTweener(target, duration, () => start = target.color, p => target.color = Color.LerpUnclamped(start, endValue, p));
        }
    }
}
