/*
 * Computes the standard reflected CRC-32 (polynomial 0xEDB88320, start value and final XOR
 * 0xFFFFFFFF) of a byte array or an ASCII-encoded string, using a 256-entry table that the static
 * constructor fills once before first use.
 */
using System;
using System.Text;

namespace Alnotor.Collections
{
    /// <summary>
    /// Класс рассчитывает контрольную сумму для массива байт
    /// </summary>
    public class CRC32
    {
        private static UInt32[] _crcTable;

        static CRC32()
        {
            _crcTable = new UInt32[256];
            for (UInt32 ord = 0; ord < _crcTable.Length; ord++)
            {
                UInt32 value = ord;
                for (int i = 0; i < 8; i++)
                    value = (value & 1) == 1 ? (0xEDB88320 ^ (value >> 1)) : value >> 1;
                _crcTable[ord] = value;
            }
        }
        
        public static UInt32 GetCRC(string str)
        {
            // Characters outside ASCII encode as '?', so strings that differ only in such
            // characters share a checksum.
            return GetCRC(Encoding.ASCII.GetBytes(str));
        }

        public static UInt32 GetCRC(byte[] bBuffer)
        {
            UInt32 g_ulCRCSum = 0xFFFFFFFF;
            foreach(byte b in bBuffer)
                g_ulCRCSum = _crcTable[(g_ulCRCSum ^ b) & 0xFF] ^ (g_ulCRCSum >> 8);

            return g_ulCRCSum ^ 0xFFFFFFFF;
        }
    }
}
