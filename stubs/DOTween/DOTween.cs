// Stand-in for DOTween's DG.Tweening.DOTween: generic tweens of any value through a getter and a setter.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween
    {
        /// <summary>
        /// A constant in this stub, whereas DOTween's defaultEaseType is a static field that can be
        /// set.
        /// </summary>
        internal const Ease defaultEaseType = Ease.OutQuad;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return new ClosureTweener(null, duration, () => start = getter(), p => setter(Mathf.LerpUnclamped(start, endValue, p)));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new ClosureTweener(null, duration, () => start = getter(), p => setter(Vector3.LerpUnclamped(start, endValue, p)));
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            float start = 0f;
            return new ClosureTweener(null, duration, () => start = getter().a, p =>
            {
                Color c = getter();
                c.a = Mathf.LerpUnclamped(start, endValue, p);
                setter(c);
            });
        }

        internal static Sequence Sequence() { return new Sequence(); }

        /// <summary>
        /// Matches tweens only by target, whereas DOTween's Kill, Pause and Play also match a
        /// tween's id.
        /// </summary>
        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in TweenManager.Live())
            {
                if (!Equals(t.target, target)) continue;
                if (complete) t.Complete();
                t.Kill();
                count++;
            }
            return count;
        }

        internal static int Pause(object target)
        {
            int count = 0;
            foreach (Tween t in TweenManager.Live())
            {
                if (!Equals(t.target, target) || !t.isPlaying) continue;
                t.isPlaying = false;
                count++;
            }
            return count;
        }

        internal static int Play(object target)
        {
            int count = 0;
            foreach (Tween t in TweenManager.Live())
            {
                if (!Equals(t.target, target) || t.isPlaying || t.isComplete) continue;
                t.isPlaying = true;
                count++;
            }
            return count;
        }
    }
}
