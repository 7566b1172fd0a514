// Stand-in for the tween library's easing curves (DG.Tweening): plain textbook curves.
using System;

namespace DG.Tweening
{
    internal static class TweenEasing
    {
        private const double BackOvershoot = 1.70158;
        private const double ElasticPeriod = 0.3;

        /// <summary>
        /// Maps linear progress t (0..1) through the curve; 0 gives 0 and 1 gives 1.
        /// </summary>
        public static double Evaluate(Ease ease, double t)
        {
            if (t <= 0)
            {
                return 0;
            }
            if (t >= 1)
            {
                return 1;
            }
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                // This stub reuses the quadratic curves for the flash eases, unlike DOTween, whose
                // flash eases make the value flash back and forth.
                case Ease.InFlash:
                    return t * t;
                case Ease.Unset:
                case Ease.OutQuad:
                case Ease.OutFlash:
                    return t * (2 - t);
                case Ease.InCirc:
                    return 1 - Math.Sqrt(1 - t * t);
                case Ease.OutCirc:
                    return Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.OutBack:
                {
                    var u = t - 1;
                    return u * u * ((BackOvershoot + 1) * u + BackOvershoot) + 1;
                }
                case Ease.InExpo:
                    return Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo:
                    return 1 - Math.Pow(2, -10 * t);
                case Ease.InElastic:
                {
                    var u = t - 1;
                    return -Math.Pow(2, 10 * u) * Math.Sin((u - ElasticPeriod / 4) * 2 * Math.PI / ElasticPeriod);
                }
                case Ease.OutElastic:
                    return Math.Pow(2, -10 * t) * Math.Sin((t - ElasticPeriod / 4) * 2 * Math.PI / ElasticPeriod) + 1;
                default:
                    return t;
            }
        }
    }
}
