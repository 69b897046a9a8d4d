// Stand-in for DOTween's audio module DG.Tweening.DOTweenModuleAudio: AudioSource volume fades.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleAudio
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            if (endValue < 0f) endValue = 0f;
            else if (endValue > 1f) endValue = 1f;
            float start = 0f;
            return new ClosureTweener(target, duration, () => start = target.volume, p => target.volume = Mathf.LerpUnclamped(start, endValue, p));
        }
    }
}
