/*
 * Unit conversions for memory sizes. InBits treats the value as bytes, while the other methods
 * treat it as bits and divide it into 8-bit bytes or 16-bit words, either rounding up or flooring.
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
            // Rounds up to whole 16-bit words, then counts their bytes. For 20 bits,
            // InBytesCeiling gives 3, InWords 2, InDoubleBytesCeiling 4 and InBytesFloor 2.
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
