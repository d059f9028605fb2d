using Alnotor.Warehouse.Compact;
using System;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Предоставляет все необходимые операции с числами
    /// </summary>
    [Intellisense(true)]
    public class MathOps
    { 
        /// <summary>
        /// Created once in the static constructor, so every caller of GetMath shares one instance.
        /// </summary>
        static readonly MathOps math;

        static MathOps()
        {
            math = new MathOps();
        }

        /// <summary>
        /// Получить объект с набором методов для расчета математических операций в формулах.
        /// </summary>
        public static MathOps GetMath()
        {
            return math;
        }

        private MathOps()
        {
        }

        /// <summary>
        /// Возвращает ближайшее округленное значение. Параметр orient определяет способ округления: 0 - округлить до целого ближайшего (банковское округление). 1 - округлить от нуля.
        /// </summary>
        /// <param name="val">Округляемое значение</param>
        /// <param name="digits">Количество цифр после запятой</param>
        /// <param name="orient">Тип округления</param>
        /// <returns>Округленное значение</returns>
        public decimal Round(decimal val, int digits, int orient)
        {
            // The orient value is cast straight to MidpointRounding: 0 is ToEven, 1 is
            // AwayFromZero. With digits 1, 2.25 gives 2.2 for 0 and 2.3 for 1. Digits outside
            // 0..28 throw.
            return Math.Round(val, digits, (MidpointRounding)orient);
        }

        /// <summary>
        /// For double, digits must be 0..15. Binary storage can make a value like 2.675 round down
        /// even with AwayFromZero.
        /// </summary>
        public double Round(double val, int digits, int orient)
        {
            return Math.Round(val, digits, (MidpointRounding)orient);
        }
    }
}
