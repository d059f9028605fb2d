/*
 * Integer helpers that turn counts between bits, bytes and 16-bit words, plus bit-position and
 * binary-text helpers for ulong values.
 */
using MelleVia;

namespace Alnotor
{
    /// <summary>
    /// Method extensions класса int.
    /// 
    /// Поддержка побитового учета
    /// </summary>
    public static class IntExtensionMethods
    {
        public static int InBits(this int i)
        {
            return i * 8;
        }


        /// <summary>
        /// Rounds up, so 9 bits need (9+7)/8 = 2 bytes.
        /// </summary>
        public static int InBytesCeiling(this int i)
        {
            return (i + 7) / 8;
        }


        public static int InWords(this int i)
        {
            return (i + 15) / 16;
        }


        /// <summary>
        /// Rounds bits up to whole 16-bit words and returns that size in bytes, so 17 bits give 4
        /// bytes.
        /// </summary>
        public static int InDoubleBytesCeiling(this int i)
        {
            return ((i + 15) / 16) * 2;
        }


        public static int InBytesFloor(this int i)
        {
            return i / 8;
        }


        /// <summary>
        /// Возвращает позицию старшего бита числа (MSB), считая с 1
        /// </summary>
        public static int GetMostSignificantBitPosition(this ulong value)
        {
            // The count 64 goes with the top-bit mask, and both step down together, so the value 5
            // returns 3.
            int i = 64;
            ulong mask = 0x8000000000000000;

            for (; i >= 0; mask >>= 1, i--)
                if ((value & mask) != 0)
                    return i;

            // Reached only when the value is zero.
            return -1;
        }


        public static string ToBitsString(this ulong value)
        {
            return value.ToBitsString(value.GetMostSignificantBitPosition());
        }


        public static string ToBitsString(this ulong value, int length)
        {
            if (value == 0) return "0";   

            BitStream bs = new BitStream();
            // Writes the lowest `length` bits, highest bit first.
            bs.Write(value, length);

            return bs.ToBitsString();
        }
    }
}
