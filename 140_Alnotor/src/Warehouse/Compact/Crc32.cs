/*
 * Computes the standard reflected CRC-32 of bytes or ASCII text from a 256-entry lookup table,
 * which the static constructor fills once before any GetCRC call.
 */
using System.Text;

namespace Alnotor.Warehouse.Compact
{
    public class CRC32
    {
        static uint[] _crcTable;

        static CRC32()
        {
            _crcTable = new uint[256];
            for (uint i = 0; i < _crcTable.Length; i++)
            {
                uint crc = i;
                for (int j = 0; j < 8; ++j)
                {
                    // Each of the eight steps shifts out one bit and folds in the polynomial when
                    // that bit was 1.
                    crc = ((crc & 1) == 1) ? 0xEDB88320 ^ (crc >> 1) : (crc >> 1);
                }
                _crcTable[i] = crc;
            }
        }

        public static uint GetCRC(string str)
        {
            return GetCRC(System.Text.Encoding.ASCII.GetBytes(str));
        }

        public static uint GetCRC(byte[] bBuffer)
        {
            // Starts from all ones and inverts at the end, so an empty buffer yields 0.
            uint crc32 = 0xFFFFFFFF;
            foreach (byte b in bBuffer)
                crc32 = _crcTable[(crc32 ^ b) & 0xFF] ^ (crc32 >> 8);

            return crc32 ^ 0xFFFFFFFF;
        }
    }
}
