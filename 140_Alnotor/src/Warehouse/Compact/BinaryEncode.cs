using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Alnotor.Warehouse.Compact
{

	public enum BinaryEncodeType
	{
		Hex,
		ASCII,
	}

	/// <summary>
	/// Binary encode tools class
	/// </summary>
	public sealed class BinaryEncode
	{
		/// <summary>
		/// Encodes a string into bytes
		/// </summary>
		/// <param name="data">String</param>
		/// <param name="lengthInBytes">Length of array</param>
		/// <param name="type">Data type (ASCII or HEX)</param>
		/// <returns>Byte array</returns>
		public static byte[] Encode(string data, int lengthInBytes, BinaryEncodeType type)
		{
			var i = 0;
			var res = new byte[lengthInBytes];

			if (type == BinaryEncodeType.Hex)
			{
				// Each byte takes two hex characters. "0A1F" with lengthInBytes 4 gives 0A 1F 00
				// 00, and bytes not filled stay zero.
				while (i * 2 < data.Length)
				{
					// Checked before writing, so text with too many pairs throws instead of being
					// cut short.
					if (i >= lengthInBytes) throw new IndexOutOfRangeException("data is longer than lengthInBytes");
					res[i] = byte.Parse(data.Substring(i * 2, 2), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowHexSpecifier);
					i++;
				}

			}
			else if (type == BinaryEncodeType.ASCII)
			{
				// One byte per character. Shorter text leaves the rest of the array zero.
				if (data.Length > lengthInBytes) throw new IndexOutOfRangeException("data is longer than lengthInBytes");

				Encoding.ASCII.GetBytes(data).CopyTo(res, 0);
			}
			else
			{
				throw new ArgumentException("type");
			}

			return res;
		}

		/// <summary>
		/// Decodes bytes into a string
		/// </summary>
		/// <param name="data">Bytes</param>
		/// <param name="type">Data type (ASCII or HEX)</param>
		/// <returns>String</returns>
		public static string Decode(byte[] data, BinaryEncodeType type)
		{
			if (type == BinaryEncodeType.Hex)
			{
				var sb = new StringBuilder(data.Length * 2);

				foreach (var i in data)
				{
					// X2 gives two uppercase digits, so 10 becomes "0A".
					sb.Append(i.ToString("X2"));
				}

				return sb.ToString();
			}
			else if (type == BinaryEncodeType.ASCII)
			{
				// A zero byte ends the text, so zero padding is dropped from the result.
				var indexZero = Array.IndexOf<byte>(data, 0, 0, data.Length);

				if (indexZero == -1) return Encoding.ASCII.GetString(data, 0, data.Length);
				else return Encoding.ASCII.GetString(data, 0, indexZero);
			}
			else
			{
				throw new ArgumentException("type");
			}
		}
	}

}
