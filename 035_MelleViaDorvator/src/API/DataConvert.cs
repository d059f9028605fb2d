/*
 * Converts between byte arrays and hex text. Parsing ignores spaces and reads two digits per byte.
 * Formatting writes each byte as two uppercase digits and a space, so {0x0A, 0xFF} becomes "0A FF
 * ", which parses back to the same bytes.
 */
using System;
using System.Text;

namespace MelleVia.Dorvator.API
{
    public static class DataConvert
    {
        public static byte[] HexStringToByteArray(string s)
        {
            s = s.Replace(" ", "");
            // With an odd length the last Substring throws and the catch ends the loop, so only
            // whole pairs are kept. A bad pair such as "ZZ" also stops parsing, and every later
            // byte stays zero.
            byte[] buffer = new byte[s.Length / 2];
            try
            {
                for (int i = 0; i < s.Length; i += 2)
                    buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            }
            catch (Exception) { }

            return buffer;
        }

        public static string ByteArrayToHexString(byte[] data)
        {
            try
            {
                StringBuilder sb = new StringBuilder(data.Length * 3);
                foreach (byte b in data)
                    sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
                return sb.ToString().ToUpper();
            }
            catch (Exception) { return string.Empty; }
        }

        public static string ByteArrayToHexString(byte[] data, int leng)
        {
            try
            {
                StringBuilder sb = new StringBuilder(data.Length * 3);
                for (int i = 0; i < leng; i++)
                {
                    sb.Append(Convert.ToString(data[i], 16).PadLeft(2, '0').PadRight(3, ' '));
                }
                return sb.ToString().ToUpper();
            }
            catch (Exception) { return string.Empty; }
        }

        public static string DecimalToHexString(int data)
        {
            // Output is lowercase and unpadded, so 255 gives "ff", and -1 gives its 32-bit two's
            // complement "ffffffff".
            return Convert.ToString(data, 16);
        }
    }
}
