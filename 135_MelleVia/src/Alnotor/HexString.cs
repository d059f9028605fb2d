/*
 * Converts between hex text and byte arrays. Parsing takes two characters per byte, and formatting
 * writes each byte as two uppercase hex digits.
 */
using System;
using System.Globalization;
using System.Text;
using Alnotor.Core;
using System.Collections.Generic;

namespace MelleVia
{
    public static class HexString
    {
		public static Byte[] GetBytes(string hexString)
		{
			ThrowHelper.ArgumentNull.NotNull("hexString", hexString);
		
			var result = new List<byte>(hexString.Length / 2);
			int index = 0;
			// An odd-length string has its first character parsed as a lone byte, so "ABC" gives
			// 0x0A, 0xBC.
			if (hexString.Length % 2 != 0)
			{
				result.Add(byte.Parse(hexString.Substring(0, 1), NumberStyles.HexNumber));
			    index++;
			}
			for (int i = index; i < hexString.Length; i+=2)
			    result.Add(byte.Parse(hexString.Substring(i, 2), NumberStyles.HexNumber));
			return result.ToArray();
		}

		public static String GetBinaryString(Byte[] bytes)
		{
			// The bytes pass through BitStream.RotateBytes before they are formatted as hex.
			return GetString(BitStream.RotateBytes(bytes));
		}
		public static String GetString(Byte[] bytes)
		{
			ThrowHelper.ArgumentNull.NotNull("bytes", bytes);

			var builder = new StringBuilder(bytes.Length * 2);
			foreach (var b in bytes)
				builder.Append(b.ToString("X2"));
			return builder.ToString();
		}
        public static String GetString(byte[] arrData, int nIndex, int nCount)
        {

            ThrowHelper.ArgumentNull.NotNull("bytes", arrData);

            var builder = new StringBuilder(nCount * 2);
            // Only array indexing bounds this loop, so a range past the end throws
            // IndexOutOfRangeException.
            for (int i = 0; i < nCount; ++i)
            {
                var b = arrData[nIndex + i];
                builder.Append(b.ToString("X2"));

            }
            return builder.ToString();
        }
    }
}
