namespace Alnotor.Compact.Common
{
    using System.Text;

    /// <summary>
    /// This is an implementation of the precalculated CRC5 algorithm
    /// </summary>
    public class CRC5
    {
        /// <summary>
        /// Precalculated CRC table.
        /// </summary>
        public static byte[] _crcTable;

        /// <summary>
        /// Characters used to represent a hash as a single character.
        /// </summary>
        private static string _chars;

        /// <summary>
        /// Initializes static members of the <see cref="CRC5"/> class.
        /// </summary>
        static CRC5()
        {
            // This table holds 5-bit remainders, so every entry is in the range 0 to 31.
            _crcTable = new byte[256];
            // There are 36 characters. Since a hash never exceeds 31, only the digits and the
            // letters A to V are ever returned.
            _chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            int normalKey;
            for (int i = 0; i < _crcTable.Length; ++i)
            {
                normalKey = i;
                int remainder = 0;
                for (int j = 0; j < 8; ++j)
                {
                    // Bits are taken low first. Each input bit is compared with the register's low
                    // bit, and on a mismatch 0x15 is folded in after the shift.
                    if (((normalKey ^ remainder) & 0x1) == 1)
                    {
                        // Both operands of the XOR are below 32, so the remainder never leaves 5
                        // bits.
                        remainder = (remainder >> 1) ^ 0x15;
                    }
                    else
                    {
                        remainder >>= 1;
                    }

                    normalKey = normalKey >> 1;
                }

                _crcTable[i] = (byte)remainder;
            }
        }

        /// <summary>
        /// Counts a string hash (uses Encoding.Unicode encoding)
        /// </summary>
        /// <param name="str">
        /// A string to count hash on.
        /// </param>
        /// <returns>
        /// Hash summ. Always uses Encoding.Unicode.
        /// </returns>
        public static byte GetCRC(string str)
        {
            return GetCRC(Encoding.Unicode.GetBytes(str));
        }

        /// <summary>
        /// Counts a string hash (uses Encoding.Unicode encoding),
        /// but returns it as a character.
        /// </summary>
        /// <param name="str">
        /// A string to count hash on.
        /// </param>
        /// <returns>
        /// Hash summ, returned as a string. Always uses Encoding.Unicode.
        /// </returns>
        public static string GetCRCAsCharString(string str)
        {
            byte b = GetCRC(Encoding.Unicode.GetBytes(str));
            // The 5-bit hash is used directly as an index, so the result is always one character.
            return _chars[b].ToString();
        }

        /// <summary>
        /// Counts a bytes array hash.
        /// </summary>
        /// <param name="data">
        /// array of bytes to count a summ on.
        /// </param>
        /// <returns>Hash summ</returns>
        public static byte GetCRC(byte[] data)
        {
            // The register starts at zero with no final inversion, so an empty array hashes to 0.
            byte retCRC = 0x0;
            foreach (byte b in data)
            {
                // Both the register and the byte are below 256, so the XOR stays inside the table.
                retCRC = _crcTable[retCRC ^ b];
            }

            return retCRC;
        }
    }
}
