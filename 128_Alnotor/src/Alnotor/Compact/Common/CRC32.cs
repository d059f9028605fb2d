/*
 * Computes the standard reflected CRC-32 checksum (polynomial 0xEDB88320) of byte arrays or
 * strings. The static constructor builds a 256-entry lookup table once, so each input byte then
 * costs one table lookup. Empty input gives 0.
 */
using System;
using System.Text;

namespace Alnotor.Compact.Common
{
    public class CRC32
    {
        private static uint[] _crcTable;
        
        static CRC32()
        {
            _crcTable = new uint[256];
            for (UInt32 i = 0; i < _crcTable.Length; i++)
            {
                UInt32 crc;
                crc = i;
                for (int j = 8; j > 0; j--)
                {
                    if ((crc & 1) == 1)
                        crc = (UInt32)((crc >> 1) ^ 0xEDB88320);
                    else
                        crc >>= 1;
                }
                _crcTable[i] = crc;
            }
        }

        public static UInt32 GetCRC(string str)
        {
            // A string is hashed as its UTF-16 little-endian bytes, so "A" contributes the two
            // bytes 0x41 and 0x00.
            byte[] bytes = Encoding.Unicode.GetBytes(str);
            return GetCRC(bytes);
        }

        public static UInt32 GetCRC(byte[] bBuffer)
        {
            UInt32 crc = 0xFFFFFFFF;

            foreach (byte b in bBuffer)
                crc = (UInt32)(_crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8));

            return (crc ^ 0xFFFFFFFF);
        }

    }
}
