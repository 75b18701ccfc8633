// Stand-in for DOTween's Ease: the eases src names, each written from its definition as a curve
// from 0 at the start to 1 at the end of a tween (Back overshoots, Bounce rebounds on the way).
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutSine,
        InOutSine,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        OutCirc,
        InBack,
        OutBack,
        OutBounce,
        InOutBounce
    }

    internal static class EaseCurve
    {
        /// <summary>
        /// DOTween's default overshoot for the Back eases.
        /// </summary>
        const float Overshoot = 1.70158f;

        /// <summary>
        /// The eased share of the way at the share t (0 to 1) of the time.
        /// </summary>
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutSine:
                    return MathF.Sin(t * MathF.PI / 2);
                case Ease.InOutSine:
                    return -(MathF.Cos(MathF.PI * t) - 1) / 2;
                case Ease.OutQuad:
                    return t * (2 - t);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    return 1 + (t - 1) * (t - 1) * (t - 1);
                case Ease.OutCirc:
                    return MathF.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InBack:
                    return t * t * ((Overshoot + 1) * t - Overshoot);
                case Ease.OutBack:
                    return 1 + (t - 1) * (t - 1) * ((Overshoot + 1) * (t - 1) + Overshoot);
                case Ease.OutBounce:
                    return OutBounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                default:
                    return t;
            }
        }

        /// <summary>
        /// Penner's bounce: a fall that reaches 1 at 1/2.75, then three ever lower rebounds that
        /// touch 1 again at 2/2.75, 2.5/2.75 and 1.
        /// </summary>
        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
