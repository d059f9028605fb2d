namespace Alnotor.Compact.Common
{
    using System.Text;

    /// <summary>
    /// This is an implementation of the precalculated CRC32 algorithm
    /// </summary>
    public class CRC32
    {
        /// <summary>
        /// One entry per byte value, built once by the static constructor and only read after that.
        /// </summary>
        private static uint[] _crcTable;

        /// <summary>
        /// Initializes static members of the <see cref="CRC32"/> class.
        /// </summary>
        static CRC32()
        {
            _crcTable = new uint[256];
            for (uint i = 0; i < _crcTable.Length; ++i)
            {
                uint normalKey = i;
                // Each entry is its byte value shifted eight times in reflected (low-bit-first)
                // form, with polynomial 0xEDB88320 folded in whenever the low bit is set.
                for (int j = 0; j < 8; ++j)
                {
                    normalKey = (normalKey & 1) == 1 ?
                        0xEDB88320 ^ (normalKey >> 1) :
                        normalKey >> 1;
                }

                _crcTable[i] = normalKey;
            }
        }

        /// <summary>
        /// Counts a string hash (uses Encoding.Unicode encoding)
        /// </summary>
        /// <param name="str">
        /// A string to count hash from.
        /// </param>
        /// <returns>
        /// Hash summ. Always uses Encoding.Unicode.
        /// </returns>
        public static uint GetCRC(string str)
        {
            // The string is hashed as UTF-16 little-endian, so "A" covers the two bytes 0x41 0x00.
            return GetCRC(Encoding.Unicode.GetBytes(str));
        }

        /// <summary>
        /// Counts a bytes array hash.
        /// </summary>
        /// <param name="bBuffer">
        /// array of bytes to count a summ from.
        /// </param>
        /// <returns>Hash Sum</returns>
        public static uint GetCRC(byte[] bBuffer)
        {
            // The register starts at all ones and is inverted at the end, so an empty array gives
            // 0.
            uint retCRC = uint.MaxValue;
            
            foreach (byte t in bBuffer)
            {
                // The low byte of the register picks a table entry and the register moves right by
                // one byte.
                retCRC = _crcTable[(retCRC ^ t) & 0xff] ^ (retCRC >> 8);
            }
            
            return retCRC ^ uint.MaxValue;
        }
    }
}
