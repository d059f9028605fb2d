/*
 * Computes the standard reflected CRC-32 (polynomial 0xEDB88320) with a 256-entry lookup table,
 * for strings or byte arrays.
 */
using System.Text;

namespace MelleVia.Helpers
{
    public class CRC32
    {
        private static uint[] _crcTable = null;
        /// <summary>
        /// The table is built once, on first use of the type; each entry is a byte value run
        /// through 8 shift/xor steps.
        /// </summary>
        static CRC32()
        {
            _crcTable = new uint[256];
            for (uint n = 0; n < _crcTable.Length; n++)
            {
                uint c = n;
                for (var k = 0; k < 8; k++)
                {
                    if ((c & 1) == 1)
                    {
                        c = (0xEDB88320 ^ (c >> 1));
                    }
                    else
                    {
                        c = c >> 1;
                    }
                }
                _crcTable[n] = c;
            }
        }

        public static uint GetCRC(string str)
        {
            // Encoding.Unicode is UTF-16LE, so "A" is hashed as the bytes 0x41 and 0x00.
            return GetCRC(Encoding.Unicode.GetBytes(str));
        }

        public static uint GetCRC(byte[] bBuffer)
        {
            // Starts with all ones and inverts at the end, so an empty input returns 0.
            uint crc = uint.MaxValue;
            foreach (byte bb in bBuffer)
            {
                int tableIndex = (int)(crc ^ bb) & 0xff;

                crc = _crcTable[tableIndex] ^ (crc >> 8);
            }

            return crc ^ uint.MaxValue;
        }
    }
}
