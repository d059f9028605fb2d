using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Rounding helpers exposed through one shared instance.
    /// </summary>
    [ComVisible(false)]
    [Alnotor.Intellisense(true)]
    public class MathOps
    {
        /// <summary>
        /// Created once in the static constructor; the private constructor keeps GetMath the only
        /// source.
        /// </summary>
        static readonly MathOps math;
        static MathOps()
        {
            math = new MathOps();
        }

        public static MathOps GetMath()
        {
            return math;
        }

        private MathOps()
        { }

        /// <summary>
        /// Округляет мантиссу decimal-числа с заданным способом округления.
        /// </summary>
        /// <param name="val">Значение decimal.</param>
        /// <param name="digits">Количество знаков в дробной части числа</param>
        /// <param name="orient">Способ округления. 0 -ToEven, 1 - AwayFromZero</param>
        public decimal Round(decimal val, int digits, int orient)
        {
            return Math.Round(val, digits, (MidpointRounding)orient);
        }
        /// <summary>
        /// Округляет мантиссу double-числа с заданным способом округления.
        /// </summary>
        /// <param name="val">Значение double.</param>
        /// <param name="digits">Количество знаков в дробной части числа</param>
        /// <param name="orient">Способ округления. 0 -ToEven, 1 - AwayFromZero</param>
        public double Round(double val, int digits, int orient)
        {
            return Math.Round(val, digits, (MidpointRounding)orient);
        }
    }
}
