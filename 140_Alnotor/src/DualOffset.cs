using System;

namespace Alnotor
{
    /// <summary>
    /// Структура, использующаяся для задания двух срезов в строке.
    /// Подходит для задания как пары срезов, так и пары индексов
    /// </summary>
    public struct DualOffset
    {
        /// <summary>
        /// Срез левой части
        /// </summary>
        public Int32 First;
        /// <summary>
        /// Срез правой части
        /// </summary>
        public Int32 Second;

        /// <summary>
        /// Values are stored as given, so either pair of offsets or pair of indexes fits; nothing
        /// checks order, sign or string length.
        /// </summary>
        public DualOffset(Int32 first, Int32 second)
        {
            First = first;
            Second = second;
        }
    }
}
