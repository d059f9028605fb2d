/*
 * Hands out one shared MathOps instance, built in the static constructor, with decimal and double
 * Round overloads.
 */
using System;

namespace Alnotor.Warehouse
{
    [Intellisense(true)]
    public class MathOps
    {
        private static readonly MathOps math;
        static MathOps()
        {
            math = new MathOps();
        }
        public static MathOps GetMath()
        {
            return math;
        }
        private MathOps() { }
        /// <summary>
        /// orient is cast straight to MidpointRounding, so 1 means AwayFromZero and Round(2.5m, 0,
        /// 1) gives 3.
        /// </summary>
        public decimal Round(decimal val, int digits, int orient) { return Math.Round(val, digits, (MidpointRounding)orient); }
        public double Round(double val, int digits, int orient) { return Math.Round(val, digits, (MidpointRounding)orient); }
    }
}
