/*
 * Converts between strings of '0' and '1' characters and Int64 values by writing bits into a
 * BitStream one at a time and reading them back. The output string is sized by the count of
 * significant bits.
 */
using System;
using Alnotor.Core;

namespace MelleVia
{
	public static class Bits
	{
		public static long Parse(string bits)
		{
			ThrowHelper.ArgumentNull.NotNull("bits", bits);

			var stream = new BitStream();
			foreach (var bit in bits)
			{
				if (bit == '1') stream.Write(true);
				else if (bit == '0') stream.Write(false);
				else throw new ArgumentException("bits");
			}
			return stream.Read(stream.WriteOffset);
		}
		public static string ToBitsString(Int64 value)
		{
		    if (value == 0) return "0";
			var bitsStream = new BitStream();
			bitsStream.Write(value, GetMostSignificantBitPosition(value));
            return bitsStream.ToBitsString();
		}

		/// <summary>
		/// Returns a 1-based count of significant bits: 5 (101b) gives 3, any negative value gives
		/// 64, and 0 falls through to -1, which is why ToBitsString handles 0 itself.
		/// </summary>
		public static Int32 GetMostSignificantBitPosition(Int64 value)
		{
			var position = 64;
			var mask = unchecked(((Int64)1) << 63);
			for (; position >= 0; position--)
			{
				if ((value & mask) != 0) return position;
				mask = (Int64) ((UInt64) mask >> 1);
			}
			return -1;
		}
	}
}
