using Android.Animation;
using Android.Views.Animations;
using System;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Elastic interpolator - provides a slight elastic (rubber band) effect at the end of the animation
    /// </summary>
    public class ElasticOutInterpolator : Java.Lang.Object, IInterpolator
    {
        private readonly double _amplitude;
        private readonly double _period;

        /// <summary>
        /// Creates an elastic interpolator
        /// </summary>
        /// <param name="amplitude">Amplitude of the elastic effect (1.0 = normal amplitude)</param>
        /// <param name="period">Period of the elastic effect (0.3 = normal period, less = more oscillations)</param>
        public ElasticOutInterpolator(double amplitude = 1.0, double period = 0.3)
        {
            _amplitude = amplitude;
            _period = period;
        }

        public float GetInterpolation(float input)
        {
            // Exact endpoints are returned directly so the curve starts at 0 and settles at
            // exactly 1 instead of a value that is off by rounding.
            if (input == 0)
                return 0;

            if (input >= 1)
                return 1;

            var a = _amplitude;
            double s;

            // Amplitudes below 1 are raised to 1, because Asin(1 / a) is only defined for a of at
            // least 1; s then falls back to a quarter period.
            if (a < 1.0)
            {
                a = 1.0;
                s = _period / 4.0;
            }
            else
            {
                // The phase shift s makes the sine term start from zero at input 0. With the
                // defaults a = 1 and period = 0.3: s = 0.3 / 2π · π/2 = 0.075.
                s = _period / (2.0 * Math.PI) * Math.Asin(1.0 / a);
            }

            // Elastic formula for EaseOut type
            double result = a * Math.Pow(2.0, -10.0 * input) *
                           Math.Sin((input - s) * 2.0 * Math.PI / _period) + 1.0;

            return (float)result;
        }
    }
}
