using System;
using System.Globalization;
using Alnotor.Core;

namespace MelleVia.BinaryCoding
{
	public static class Byte
	{
		/// <summary>
		/// Reverses the bit order, so 0x01 becomes 0x80 and 0x0F becomes 0xF0. 0x00 and 0xFF are
		/// their own reverse and return at once.
		/// </summary>
		public static byte RotateBits(this byte value)
		{
			if (value == 0x00 || value == 0xff) {
				return value;
			} else {
				byte result = 0;
				byte testRight = 0x01;
				for (byte testLeft = 0x80; testLeft > 0; testLeft >>= 1) {
					if ((value & testRight) != 0)
						result |= testLeft;
					testRight <<= 1;
				}
				return result;
			}
		}

		/// <summary>
		/// Write this value as Hexadecimal string
		/// </summary>
		public static string ToHex(this byte value)
		{
			// Format "X" adds no leading zero, so 0x0A gives "A", not "0A".
			return value.ToString("X");
		}

		/// <summary>
		/// Парсим из строки 16-ричного представления байт
		/// </summary>
		/// <param name="value">Строка, содержащая 8-ми битное беззнаковое 16-ричное представление</param>
		public static byte FromHex(this String value)
		{
			ThrowHelper.Argument.NotNullOrEmpty("value", value);
			return byte.Parse(value, NumberStyles.HexNumber);
		}
	}
}
