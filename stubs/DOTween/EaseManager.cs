// Stand-in for DOTween's DG.Tweening.Core.Easing.EaseManager: the easing curves (time in 0..duration to progress).
using System;

namespace DG.Tweening
{
    internal static class EaseManager
    {
        /// <summary>
        /// Back and Elastic curves here use fixed constants, whereas DOTween lets each tween pass
        /// its own overshoot, or amplitude and period, through SetEase, with 1.70158 as the default
        /// overshoot.
        /// </summary>
        const float Overshoot = 1.70158f;
        const double HalfPi = Math.PI / 2;

        internal static float Evaluate(Ease ease, float time, float duration)
        {
            if (duration <= 0f || time >= duration) return 1f;
            if (time <= 0f) return 0f;
            double t = time / duration;
            return (float)Curve(ease, t);
        }

        static double Curve(Ease ease, double t)
        {
            switch (ease)
            {
                case Ease.InSine: return 1 - Math.Cos(t * HalfPi);
                case Ease.OutSine: return Math.Sin(t * HalfPi);
                case Ease.InOutSine: return -0.5 * (Math.Cos(Math.PI * t) - 1);
                case Ease.InQuad: return In(t, 2);
                case Ease.Unset:
                case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return 1 - Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1 - Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return t < 0.5 ? (1 - Math.Sqrt(1 - 4 * t * t)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * t + 2, 2)) + 1) / 2;
                case Ease.InElastic: return -Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * (2 * Math.PI / 3));
                case Ease.OutElastic: return Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1;
                case Ease.InOutElastic:
                    return t < 0.5
                        ? -(Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * (2 * Math.PI / 4.5))) / 2
                        : Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * (2 * Math.PI / 4.5)) / 2 + 1;
                case Ease.InBack: return t * t * ((Overshoot + 1) * t - Overshoot);
                case Ease.OutBack:
                    {
                        double u = t - 1;
                        return u * u * ((Overshoot + 1) * u + Overshoot) + 1;
                    }
                case Ease.InOutBack:
                    {
                        double s = Overshoot * 1.525;
                        return t < 0.5
                            ? Math.Pow(2 * t, 2) * ((s + 1) * 2 * t - s) / 2
                            : (Math.Pow(2 * t - 2, 2) * ((s + 1) * (t * 2 - 2) + s) + 2) / 2;
                    }
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5 ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
                // Eases without a case here, such as the Flash family, come out linear in this
                // stub, while DOTween gives the Flash eases curves of their own.
                default: return t;
            }
        }

        static double In(double t, int power) { return Math.Pow(t, power); }

        static double Out(double t, int power) { return 1 - Math.Pow(1 - t, power); }

        static double InOut(double t, int power)
        {
            return t < 0.5 ? Math.Pow(2, power - 1) * Math.Pow(t, power) : 1 - Math.Pow(-2 * t + 2, power) / 2;
        }

        static double Bounce(double t)
        {
            const double n = 7.5625, d = 2.75;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d)
            {
                t -= 1.5 / d;
                return n * t * t + 0.75;
            }
            if (t < 2.5 / d)
            {
                t -= 2.25 / d;
                return n * t * t + 0.9375;
            }
            t -= 2.625 / d;
            return n * t * t + 0.984375;
        }
    }
}
