// Stand-in for DOTween's DG.Tweening.Tweener: a tween of one value from its start (read when it starts playing) to its end.
using System;

namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        internal Tweener(Ease ease, object target) : base(ease, target) { }
    }

    internal sealed class ClosureTweener : Tweener
    {
        readonly Action startup;
        readonly Action<float> apply;

        internal ClosureTweener(object target, float duration, Action startup, Action<float> apply)
            : base(DOTween.defaultEaseType, target)
        {
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup() { startup?.Invoke(); }

        internal override void Render(float time, bool newLoop) { apply(EaseManager.Evaluate(easeType, time, duration)); }
    }
}
