/*
 * Computes a 5-bit CRC over bytes with a 256-entry table built from the reflected polynomial 0x15.
 * It can also map that value to one character from 0–9 and A–Z.
 */
using System.Text;

namespace MelleVia.Helpers
{
    public class CRC5
    {
        public static byte[] _crcTable;
        /// <summary>
        /// k stays within 5 bits, because k &gt;&gt; 1 is at most 0x0F and xor with 0x15 stays at
        /// or below 0x1F. So every table entry, and every GetCRC result, lies in 0..31.
        /// </summary>
        static CRC5()
        {
            _crcTable = new byte[256];
            int n, c, k;
            for (n = 0; n < _crcTable.Length; n++)
            {
                c = n;
                k = 0;
                for (int b = 0; b < 8; b++)
                {
                    if (((c ^ k) & 1) == 1)
                    {
                        k = (k >> 1) ^ 0x15;
                    }
                    else
                    {
                        k >>= 1;
                    }
                    c >>= 1;
                }
                _crcTable[n] = (byte)k;
            }
        }

        public static byte GetCRC(string str)
        {
            return GetCRC(Encoding.Unicode.GetBytes(str));
        }

        /// <summary>
        /// Maps the 0..31 CRC to one of the first 32 characters; for example, 10 gives 'A'. 'W' to
        /// 'Z' are never returned.
        /// </summary>
        public static string GetCRCAsCharString(string str)
        {
            byte crc = GetCRC(Encoding.Unicode.GetBytes(str));
            return _chars[crc].ToString();
        }

        public static byte GetCRC(byte[] data)
        {
            // Starts at 0, so an empty input returns 0. crc ^ b is always below 256, so it is a
            // valid table index.
            byte crc = 0;
            foreach (var b in data)
            {
                crc = _crcTable[(crc ^ b)];
            }
            return crc;
        }

        private static string _chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    }
}
