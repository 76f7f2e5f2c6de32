// Stand-in for DOTween (DG.Tweening): the enums, the callback type and the ease curves.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InQuart, OutQuart, InExpo, OutExpo, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode
    {
        /// <summary>Takes the shortest way to the end angles.</summary>
        Fast,
        /// <summary>Turns by the full difference (-360 is one whole turn).</summary>
        FastBeyond360,
    }

    internal static class EaseCurve
    {
        const float BackS = 1.70158f;

        /// <summary>Maps linear progress t (0..1) through the ease.</summary>
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = t - 1; return u * u * u + 1; }
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: { float u = t - 1; return 1 - u * u * u * u; }
                case Ease.InExpo: return t <= 0 ? 0 : MathF.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
                case Ease.InBack: return t * t * ((BackS + 1) * t - BackS);
                case Ease.OutBack: { float u = t - 1; return u * u * ((BackS + 1) * u + BackS) + 1; }
                default: return t;
            }
        }
    }
}
