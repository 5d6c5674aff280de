// Stand-in for DOTween's ease equations: maps a tween's linear progress (0..1) through an Ease curve.
using System;

namespace DG.Tweening
{
    internal static class Easing
    {
        /// <summary>
        /// This is a fixed overshoot for the Back eases. DOTween instead reads the overshoot passed
        /// to SetEase, which is 1.70158 only by default.
        /// </summary>
        const float Back = 1.70158f;
        const float Pi = (float)Math.PI;

        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Pi / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Pi / 2);
                case Ease.InOutSine: return (1 - (float)Math.Cos(t * Pi)) / 2;
                case Ease.InQuad: return In(t, 2);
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
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1 - (float)Math.Sqrt(Math.Max(0, 1 - t * t));
                case Ease.OutCirc: return (float)Math.Sqrt(Math.Max(0, 1 - (t - 1) * (t - 1)));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1 - (float)Math.Sqrt(Math.Max(0, 1 - 4 * t * t))) / 2
                        : ((float)Math.Sqrt(Math.Max(0, 1 - (2 * t - 2) * (2 * t - 2))) + 1) / 2;
                case Ease.InElastic: return 1 - Elastic(1 - t);
                case Ease.OutElastic: return Elastic(t);
                case Ease.InOutElastic: return t < 0.5f ? (1 - Elastic(1 - 2 * t)) / 2 : (1 + Elastic(2 * t - 1)) / 2;
                case Ease.InBack: return t * t * ((Back + 1) * t - Back);
                case Ease.OutBack: return 1 - Evaluate(Ease.InBack, 1 - t);
                case Ease.InOutBack:
                    {
                        const float s = Back * 1.525f;
                        float u = 2 * t;
                        if (u < 1) return u * u * ((s + 1) * u - s) / 2;
                        u -= 2;
                        return (u * u * ((s + 1) * u + s) + 2) / 2;
                    }
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
                // Any ease without a case here, Unset included, gives OutQuad. DOTween maps Unset
                // to its configurable default ease, which is OutQuad unless changed.
                default: return Out(t, 2); // OutQuad, also for Unset
            }
        }

        static float In(float t, int power) { return (float)Math.Pow(t, power); }
        static float Out(float t, int power) { return 1 - (float)Math.Pow(1 - t, power); }
        static float InOut(float t, int power)
        {
            return t < 0.5f ? (float)Math.Pow(2, power - 1) * (float)Math.Pow(t, power) : 1 - (float)Math.Pow(2 - 2 * t, power) / 2;
        }

        /// <summary>Decaying sine that overshoots around 1 and settles there (period 0.3).</summary>
        static float Elastic(float t)
        {
            if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
            return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3)) + 1;
        }

        /// <summary>A ball dropped on the floor: four arcs of shrinking height ending at 1.</summary>
        static float Bounce(float t)
        {
            const float k = 7.5625f, d = 2.75f;
            if (t < 1 / d) return k * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
            t -= 2.625f / d;
            return k * t * t + 0.984375f;
        }
    }
}
