// Stand-in for DOTween's DG.Tweening.ShortcutExtensions: Transform tweens (move, scale, rotate, jump, path, shake) and DOKill/DOPause/DOPlay.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Vector(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, bool snapping)
        {
            Vector3 start = Vector3.zero;
            return new ClosureTweener(target, duration, () => start = get(), p => set(Snap(Vector3.LerpUnclamped(start, end, p), snapping)));
        }

        static Tweener Axis(Transform target, float duration, Func<float> get, Action<float> set, float end, bool snapping)
        {
            float start = 0f;
            return new ClosureTweener(target, duration, () => start = get(), p =>
            {
                float v = Mathf.LerpUnclamped(start, end, p);
                set(snapping ? Mathf.Round(v) : v);
            });
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, duration, () => target.position, v => target.position = v, endValue, snapping);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = x;
                target.position = p;
            }, endValue, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, endValue, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Axis(target, duration, () => target.localScale.y, y =>
            {
                Vector3 s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue, false);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, duration, () => target.rotation, q => target.rotation = q, endValue, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, duration, () => target.localRotation, q => target.localRotation = q, endValue, mode);
        }

        static Tweener Rotate(Transform target, float duration, Func<Quaternion> get, Action<Quaternion> set, Vector3 endValue, RotateMode mode)
        {
            Quaternion startRotation = Quaternion.identity;
            Vector3 start = Vector3.zero, change = Vector3.zero;
            return new ClosureTweener(target, duration, () =>
            {
                startRotation = get();
                start = startRotation.eulerAngles;
                if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
                {
                    change = endValue;
                    return;
                }
                change = endValue - start;
                if (mode == RotateMode.Fast)
                    change = new Vector3(Mathf.DeltaAngle(start.x, endValue.x), Mathf.DeltaAngle(start.y, endValue.y), Mathf.DeltaAngle(start.z, endValue.z));
            }, p =>
            {
                if (mode == RotateMode.WorldAxisAdd) set(Quaternion.Euler(change * p) * startRotation);
                else if (mode == RotateMode.LocalAxisAdd) set(startRotation * Quaternion.Euler(change * p));
                else set(Quaternion.Euler(start + change * p));
            });
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion start = Quaternion.identity;
            return new ClosureTweener(target, duration, () => start = target.rotation,
                p => target.rotation = Quaternion.SlerpUnclamped(start, endValue, p));
        }

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Jump(target, () => target.position, v => target.position = v, endValue, jumpPower, numJumps, duration, snapping);
        }

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Jump(target, () => target.localPosition, v => target.localPosition = v, endValue, jumpPower, numJumps, duration, snapping);
        }

        static Sequence Jump(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float jumpPower, int numJumps,
            float duration, bool snapping)
        {
            if (numJumps < 1) numJumps = 1;
            Vector3 start = Vector3.zero;
            var move = new ClosureTweener(target, duration, () => start = get(), p =>
            {
                Vector3 v = Vector3.LerpUnclamped(start, endValue, p);
                float phase = p * numJumps;
                phase -= Mathf.Floor(phase);
                if (p >= 1f) phase = 0f;
                float half = phase < 0.5f ? phase * 2f : (1f - phase) * 2f;
                v.y += jumpPower * (1f - (1f - half) * (1f - half));
                set(Snap(v, snapping));
            });
            move.easeType = Ease.Linear;
            Sequence s = DOTween.Sequence().Insert(0f, move);
            s.target = target;
            s.easeType = DOTween.defaultEaseType;
            return s;
        }

        /// <summary>
        /// pathMode and gizmoColor are ignored in this stub. In DOTween, pathMode decides how a
        /// LookAt orients the target along the path, and gizmoColor colours the path gizmo shown
        /// while the tween runs.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Path curve = null;
            return new ClosureTweener(target, duration, () => curve = new Path(target.position, path, pathType, resolution),
                p => target.position = curve.Evaluate(p));
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 start = Vector3.zero;
            Vector3[] offsets = null;
            var t = new ClosureTweener(target, duration, () =>
            {
                start = target.localPosition;
                offsets = ShakeOffsets(duration, strength, vibrato, randomness, fadeOut);
            }, p =>
            {
                float f = Mathf.Clamp01(p) * (offsets.Length - 1);
                int i = Math.Min((int)f, offsets.Length - 2);
                target.localPosition = Snap(start + Vector3.LerpUnclamped(offsets[i], offsets[i + 1], f - i), snapping);
            });
            t.easeType = Ease.Linear;
            return t;
        }

        static Vector3[] ShakeOffsets(float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            int steps = Math.Max(2, (int)(vibrato * duration));
            var offsets = new Vector3[steps + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < steps; i++)
            {
                float size = fadeOut ? strength * (steps - i) / steps : strength;
                float rad = angle * Mathf.Deg2Rad;
                offsets[i] = new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0f) * size;
                angle = angle - 180f + UnityEngine.Random.Range(-randomness, randomness);
            }
            return offsets;
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static int DOPause(this Component target) { return DOTween.Pause(target); }

        public static int DOPlay(this Component target) { return DOTween.Play(target); }
    }
}
