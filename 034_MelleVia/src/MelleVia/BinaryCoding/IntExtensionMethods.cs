/*
 * Converts between bit and byte counts: InBits multiplies bytes by 8, the Ceiling and Words forms
 * divide bits and round up, and InBytesFloor rounds down.
 */
namespace MelleVia.BinaryCoding
{
	public static class IntExtensionMethods
	{
		public static int InBits(this int i)
		{
			return i * 8;
		}
		public static int InBytesCeiling(this int i)
		{
			return (i + 7) / 8;
		}
		public static int InWords(this int i)
		{
			return (i + 15) / 16;
		}
		public static int InDoubleBytesCeiling(this int i)
		{
			// Rounds up to whole 16-bit words and returns their size in bytes: 17 bits give 2
			// words, which is 4 bytes.
			return (i + 15) / 16 * 2;
		}
		public static int InBytesFloor(this int i)
		{
			return i / 8;
		}
	}
	public static class UIntExtensionMethods
	{
		public static uint InBits(this uint i)
		{
			return i * 8;
		}
		public static uint InBytesCeiling(this uint i)
		{
			return (i + 7) / 8;
		}
		public static uint InWords(this uint i)
		{
			return (i + 15) / 16;
		}
		public static uint InDoubleBytesCeiling(this uint i)
		{
			return (i + 15) / 16 * 2;
		}
		public static uint InBytesFloor(this uint i)
		{
			return i / 8;
		}
	}
}
