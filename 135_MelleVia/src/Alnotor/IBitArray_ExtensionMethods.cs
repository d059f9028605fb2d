/*
 * Builds everyday reads, writes and conversions on top of a bit array's bulk CopyTo and CopyFrom.
 * Integer reads copy up to the type's width of bits into a zeroed buffer and let BitConverter
 * assemble the number. Integer writes go the other way and turn the value into bytes first.
 * Overloads without an order argument use BitsOrder.Handwritten. The string and byte-array helpers
 * step through the bits a whole byte at a time and then handle any shorter tail.
 */
using System;
using System.Text;

namespace Alnotor
{
    public static class IBitArray_ExtensionMethods
    {
        public static string ToHexString(this IBitArray bits)
        {
            var sb = new StringBuilder();
            // Whole bytes come first, two hex digits each; with 12 bits the loop reads bits 0-7
            // and stops at i=8 because 16 > 12.
            for (int i=0; i+8<=bits.Length; i+=8) sb.Append(bits.GetByte(i, 8).ToString("X2"));
            int bitsCount = bits.Length % 8;
            // The 4 leftover bits from that example are read as one more byte, so the tail also
            // takes two digits.
            if (bitsCount > 0) sb.Append(bits.GetByte(bits.Length - bitsCount, bitsCount).ToString("X2"));
            return sb.ToString();
        }

		// Subarray

        public static IBitArray GetSubarray(this IBitArray bits, int offset)
        {
            return new BitSubarray(bits, offset);
        }

        public static IBitArray GetSubarray(this IBitArray bits, int offset, int length)
        {
            return new BitSubarray(bits, offset, length);
        }

        // Get

        public static BitStream GetStream(this IBitArray bits) { return bits.GetStream(0); }

        public static BitStream GetStream(this IBitArray bits, int offset)
        {
            return new BitStream(bits, offset);
        }

		// Get default-oriented
        public static byte[] GetBytes(this IBitArray bits, int bitsIndex, int bitsCount, BitsOrder bitsOrder)
        {
            // Rounds up to whole bytes: 13 bits need (13+7)/8 = 2 bytes.
            var bytes = new byte [(bitsCount+7)/8];
            bits.CopyTo(bytes, 0, bitsOrder, bitsIndex, bitsCount);
            return bytes;
        }

        public static byte GetByte(this IBitArray bits, int start, int count) {
            return bits.GetByte(start, count, BitsOrder.Handwritten);
        }

        public static byte GetByte(this IBitArray bits, int start, int count, BitsOrder bitsOrder)
        {
            // A byte holds at most 8 bits, and the result is the first byte of the buffer that
            // GetBytes fills.
            if(count > 8) throw new ArgumentOutOfRangeException("count");
			byte[] bytes = bits.GetBytes(start, count, bitsOrder);
            return bytes[0];
        }

        public static ushort GetWord(this IBitArray bits, int start, int count)
        {
            return bits.GetWord(start, count, BitsOrder.Handwritten);
        }

        public static ushort GetWord(this IBitArray bits, int start, int count, BitsOrder bitsOrder)
        {
            if(count > 16) throw new ArgumentOutOfRangeException("count");
            // Bits not covered by count stay zero, and BitConverter reads the two bytes in the
            // machine's byte order.
            var bytes = new byte[2];
            bits.CopyTo(bytes, 0, bitsOrder, start, count);
            return BitConverter.ToUInt16(bytes, 0);
        }

        public static uint GetDword(this IBitArray bits, int start, int count)
        {
            return bits.GetDword(start, count, BitsOrder.Handwritten);
        }

        public static uint GetDword(this IBitArray bits, int start, int count, BitsOrder bitsOrder)
        {
            if (count > 32) throw new ArgumentOutOfRangeException("count");
            var bytes = new byte[4];
            bits.CopyTo(bytes, 0, bitsOrder, start, count);
            return BitConverter.ToUInt32(bytes, 0);
        }
        
        public static ulong GetLong(this IBitArray bits, int start, int count)
        {
            return bits.GetLong(start, count, BitsOrder.Handwritten);
        }

        public static ulong GetLong(this IBitArray bits, int start, int count, BitsOrder bitsOrder)
        {
            if (count > 64) throw new ArgumentOutOfRangeException("count");
            var bytes = new byte[8];
            bits.CopyTo(bytes, 0, bitsOrder, start, count);
            return BitConverter.ToUInt64(bytes, 0);
        }

		public static byte[] ToBytesArray(this IBitArray bits)
        {
            // The defaults differ here: bytes are ordered Handwritten, and bits within them
            // Digital.
            return bits.ToBytesArray(BitsOrder.Handwritten, BitsOrder.Digital);
        }

        public static byte[] ToBytesArray(this IBitArray bits, BitsOrder bytesOrder, BitsOrder bitsOrder)
        {
            // Integer division drops a partial tail, so 12 bits yield a 1-byte result.
            var result = new byte[bits.Length / 8];
            // When both orders agree, one CopyTo moves every bit; otherwise each byte is copied on
            // its own, 8 bits at a time, in bitsOrder.
            if(bytesOrder == bitsOrder) bits.CopyTo(result, 0, bitsOrder, 0, bits.Length);
            else for (int i = 0; i < result.Length; i++) bits.CopyTo(result, i * 8, bitsOrder, i * 8, 8);
            return result;
        }

        // Set bit-oriented
        public static void SetBytes(this IBitArray bits, int bitsIndex, int bitsCount, byte[] bytes, BitsOrder bitsOrder)
        {
            bits.CopyFrom(bytes, 0, bitsIndex, bitsOrder, bitsCount);
        }


        // Set
    	// count - не обязательно для целого числа байт (4 бита when byte)!

        public static void SetByte(this IBitArray bits, int start, int count, byte value, BitsOrder bitsEndiannes)
        {
            // Widening to short gives BitConverter a 2-byte buffer, of which CopyFrom takes only
            // count bits, starting at bit 0.
            var bytes = BitConverter.GetBytes((short)value);
            bits.CopyFrom(bytes, 0, start, bitsEndiannes, count);
        }

        public static void SetWord(this IBitArray bits, int start, int count, ushort value, BitsOrder bitsEndiannes)
        {
            var bytes = BitConverter.GetBytes(value);
            bits.CopyFrom(bytes, 0, start, bitsEndiannes, count);
        }

        public static void SetDword(this IBitArray bits, int start, int count, uint value, BitsOrder bitsEndiannes)
        {
            var bytes = BitConverter.GetBytes(value);
            bits.CopyFrom(bytes, 0, start, bitsEndiannes, count);
        }

        public static void SetLong(this IBitArray bits, int start, int count, ulong value, BitsOrder bitsEndiannes)
        {
            var bytes = BitConverter.GetBytes(value);
            bits.CopyFrom(bytes, 0, start, bitsEndiannes, count);
        }

        public static void SetByte(this IBitArray bits, int start, int count, byte value)
        {
            bits.SetByte(start, count, value, BitsOrder.Handwritten);
        }
        public static void SetWord(this IBitArray bits, int start, int count, ushort value)
        {
            bits.SetWord(start, count, value, BitsOrder.Handwritten);
        }
        public static void SetDword(this IBitArray bits, int start, int count, uint value)
        {
            bits.SetDword(start, count, value, BitsOrder.Handwritten);
        }
        public static void SetLong(this IBitArray bits, int start, int count, ulong value)
        {
            bits.SetLong(start, count, value, BitsOrder.Handwritten);
        }

        // Misc

        public static void ExpandTo(this IBitArray bits, int newLength)
        {
            // Expand grows the array by bytes, so the missing bit count is turned into a byte
            // count through RFID.BitsCount before the call.
            bits.Expand((uint)new RFID.BitsCount(newLength - bits.Length).InBytesUp);
        }

        public static string ToBitsString(this IBitArray bits) {
            return bits.ToBitsString(BitsOrder.Handwritten);
        }

        public static string ToBitsString(this IBitArray bits, BitsOrder e)
        {
            var sb = new StringBuilder(bits.Length);
            // One character per bit, from index 0 upward.
            for (int i = 0; i < bits.Length; i++) sb.Append(bits[i] ? '1' : '0');
            return sb.ToString();
        }

        public static byte[] ToArray(this IBitArray bits)
        {
            return bits.ToArray(0,bits.Length);
        }

        public static byte[] ToArray(this IBitArray bits, int index, int bitsCount)
        {
            int bytesCount = (bitsCount + 7)/8;
            // The byte count rounds up to whole bytes and then to an even number: 9 bits give 2
            // bytes, while 17 bits give 3 and then 4.
            if (bytesCount%2>0) bytesCount++;
            var bytes = new byte[bytesCount];
            int bitIndex = 0;
            int byteIndex = 0;
            // Whole bytes go into consecutive slots, and any extra byte added to make the count
            // even stays zero.
            for (; bitIndex + 8 <= bitsCount; bitIndex += 8, byteIndex++)
                bytes[byteIndex] = bits.GetByte(index + bitIndex, 8);
            int restBits = bitsCount % 8;
            // A short tail, such as 1 bit out of 17, is read as one more byte into the next slot.
            if (restBits > 0) bytes[byteIndex] = bits.GetByte(index + bitIndex, restBits);
            return bytes;
        }

    }
}
