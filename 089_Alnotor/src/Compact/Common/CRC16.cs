namespace Alnotor.Compact.Common
{
    /// <summary>
    /// CRC16 это 16битная (ushort) хэш-функция.
    /// Реализованы две версии: CRC16_CCITT и CRC16_XMODEM.
    /// </summary>
    public class CRC16
    {
        /// <summary>
        /// Вычисляет CRC16-CCITT
        /// </summary>
        /// <param name="bytes">массив байт</param>
        /// <param name="offset">начало</param>
        /// <param name="length">количество байт</param>
        /// <returns>хэш</returns>
        /// <remarks>
        /// Расчёт идёт с полиномом 0x1021 и стартовым параметром 0xFFFF.
        /// </remarks>
        public static ushort GetCRC16_CCITT(byte[] bytes, int offset, int length)
        {
            // Both variants share the same polynomial and differ only in the start value.
            return GetCRC16(bytes, offset, length, 0xFFFF, 0x1021);
        }

        /// <summary>
        /// Вычисляет CRC16-XMODEM
        /// </summary>
        /// <param name="bytes">массив байт</param>
        /// <param name="offset">начало</param>
        /// <param name="length">количество байт</param>
        /// <returns>хэш</returns>
        /// <remarks>
        /// Расчёт идёт с полиномом 0x1021 и стартовым параметром 0,
        /// что соответствует классическому XMODEM.
        /// </remarks>
        public static ushort GetCRC16_XMODEM(byte[] bytes, int offset, int length)
        {
            return GetCRC16(bytes, offset, length, 0, 0x1021);
        }

        /// <summary>
        /// Внутренний метод, расчитывающий хэш.
        /// </summary>
        /// <param name="bytes">массив байт</param>
        /// <param name="offset">начало</param>
        /// <param name="length">количество байт</param>
        /// <param name="initValue">стартовое значение хэша</param>
        /// <param name="polynome">полином</param>
        /// <returns>хэш</returns>
        private static ushort GetCRC16(byte[] bytes, int offset, int length, ushort initValue, ushort polynome)
        {
            // There is no bounds check here. A range past the array end throws
            // IndexOutOfRangeException, and a zero length returns initValue ^ initValue, which is
            // 0.
            int end = offset + length;
            ushort key = initValue;

            for (int i = offset; i < end; i++)
            {
                // The byte enters at the top of the 16-bit register, so bits are processed most
                // significant first.
                key ^= (ushort)(bytes[i] << 8);
                for (int j = 0; j < 8; ++j)
                {
                    bool hasHighBit = (key & 0x8000) != 0;
                    // The cast drops the bit shifted out of position 15, so the register stays 16
                    // bits wide.
                    key = (ushort)(key << 1);
                    if (hasHighBit)
                    {
                        key ^= polynome;
                    }
                }
            }

            // The start value is also applied as a final XOR. For CCITT this inverts the result;
            // for XMODEM it changes nothing.
            key ^= initValue;

            return key;
        }
    }
}
