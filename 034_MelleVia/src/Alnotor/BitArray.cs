/*
 * Holds a byte buffer and reads or writes single bits, or runs of up to 64 bits, in several bit
 * orders. Positions count from the start of the buffer, eight per byte. The plain indexer and the
 * Little paths put position 0 at the least significant bit of byte 0. The Handwritten paths put it
 * at the most significant bit. The multi-bit Get and Set overloads pick a private routine by
 * Endiness; the Little, Big and Middle routines go through the plain indexer one bit at a time,
 * while the Handwritten ones touch the bytes directly.
 */
using System;
using System.Text;

using MelleVia;

namespace Alnotor
{
	public class BitArray
	{
		/// <summary>
		/// Backing bytes. Length is always eight times their count, and indexes are checked only by
		/// the array access itself.
		/// </summary>
		private byte[] array;

		public BitArray(string hexString)
		{
			if (hexString == null)
				throw new ArgumentNullException("hex");

			array = HexString.GetBytes(hexString);
		}

		public BitArray(byte[] binary)
		{
			if (binary == null)
				throw new ArgumentNullException("binary");

			// Cloned, so later changes to the caller's array do not show through this object.
			this.array = (byte[])binary.Clone();
		}

		public BitArray(byte[] binary, int offset, int length)
		{
			if (binary == null)
				throw new ArgumentNullException("binary");

			// Copies length bytes from offset. A range running past the end of binary throws from
			// the array access.
			this.array = new byte[length];
			for (int i = 0; i < length; i++)
				this.array[i] = binary[offset + i];
		}

		/// <summary>
		/// With a null binary the length becomes 0 only so that the chained constructor can run and
		/// throw ArgumentNullException.
		/// </summary>
		public BitArray(byte[] binary, int offset)
			: this(binary, offset, (binary == null ? 0 : binary.Length - offset))
		{
		}

		public int Length
		{
			get { return this.array.Length * 8; }
		}

		/// <summary>Получает или задает little-endian бит</summary>
		public bool this[int index]
		{
			get
			{
				return GetLittleEndian(index);
			}
			set
			{
				SetLittleEndian(index, value);
			}
		}

		/// <summary>Получает или задает бит по кастомной осовании</summary>
		public bool this[int index, Endiness e]
		{
			get
			{
				if (e == Endiness.Little)
					return GetLittleEndian(index);
				else if (e == Endiness.Handwritten)
					return GetHandwritten(index);
				else
					throw new NotImplementedException();
			}
			set
			{
				if (e == Endiness.Little)
					SetLittleEndian(index, value);
				else if (e == Endiness.Handwritten)
					SetHandwritten(index, value);
				else
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Example: index 10 reads byte 1, bit 2 (mask 0x04).
		/// </summary>
		private bool GetLittleEndian(int index)
		{
			int octetNo = index / 8;
			int bitNo = index % 8;
			return (this.array[octetNo] & (1 << bitNo)) != 0;
		}

		private void SetLittleEndian(int index, bool value)
		{
			int octetNo = index / 8;
			int bitNo = index % 8;
			if (value)
				this.array[octetNo] = (byte)(this.array[octetNo] | (1 << bitNo));
			else
				this.array[octetNo] = (byte)(this.array[octetNo] & ~(1 << bitNo));
		}

		/// <summary>
		/// Same byte as the little-endian form, but the bit order inside it is reversed: index 10
		/// reads byte 1 with mask 0x80 &gt;&gt; 2 = 0x20.
		/// </summary>
		private bool GetHandwritten(int index)
		{
			int octetNo = index / 8;
			int bitNo = index % 8;
			return (this.array[octetNo] & (0x80 >> bitNo)) != 0;
		}

		private void SetHandwritten(int index, bool value)
		{
			int octetNo = index / 8;
			int bitNo = index % 8;
			if (value)
				this.array[octetNo] = (byte)(this.array[octetNo] | (0x80 >> bitNo));
			else
				this.array[octetNo] = (byte)(this.array[octetNo] & ~(0x80 >> bitNo));
		}

		/// <summary>
		/// end is inclusive: Interval(4, 7) reads the four bits 4..7.
		/// </summary>
		public ulong Interval(int start, int end)
		{
			return GetLittleEndian(start, end - start + 1);
		}

		public ulong Interval(int start, int end, Endiness e)
		{
			return Get(start, end - start + 1, e);
		}

		public ulong Get(int start, int count)
		{
			return GetLittleEndian(start, count);
		}

		/// <summary>
		/// Any Endiness other than Little, Big or Middle falls through to the Handwritten reading,
		/// whereas the two-argument indexer throws for such values.
		/// </summary>
		public ulong Get(int start, int count, Endiness e)
		{
			if (e == Endiness.Little)
				return GetLittleEndian(start, count);
			else if (e == Endiness.Big)
				return GetBigEndian(start, count);
			else if (e == Endiness.Middle)
				return GetMiddleEndian(start, count);
			else
				return GetHandwritten(start, count);
		}

		/// <summary>
		/// The first bit read lands in the highest of the count result bits: bits 1,1,0 from start
		/// give 0b110 = 6.
		/// </summary>
		private ulong GetBigEndian(int start, int count)
		{
			ulong num = 0;
			int end = start + count;

			ulong i = (ulong)1 << (count - 1);
			for (int m = start; m < end; i >>= 1, m++)
			{
				bool bit = this[m];
				if (bit) num |= i;
			}

			return num;
		}

		/// <summary>
		/// Bits fill an eight-bit group from its low end. Once a group is full, num shifts left by
		/// 8, so earlier groups end up in higher bytes. With 16 bits, the first eight give A, the
		/// next eight give B, and the result is (A &lt;&lt; 8) | B.
		/// </summary>
		private ulong GetMiddleEndian(int start, int count)
		{
			ulong num = 0;
			int end = start + count;

			ulong i = 1;
			for (int m = start; m < end; i <<= 1, m++)
			{
				if (i >= 0x100)
				{
					num <<= 8;
					i = 1;
				}

				bool bit = this[m];
				if (bit) num |= i;
			}

			return num;
		}

		/// <summary>
		/// The bit at start becomes bit 0 of the result: bits 1,1,0 from start give 1 + 2 = 3.
		/// </summary>
		private ulong GetLittleEndian(int start, int count)
		{
			ulong num = 0;
			int end = start + count;

			ulong i = 1;
			for (int m = start; m < end; i <<= 1, m++)
			{
				bool bit = this[m];
				if (bit) num |= i;
			}

			return num;
		}

		/// <summary>
		/// Starts at bit 7 - start%8 of byte start/8 and moves toward bit 0, then to the top bit of
		/// the next byte. Each bit is shifted in at the bottom, so the first bit read ends up most
		/// significant.
		/// </summary>
		private ulong GetHandwritten(int start, int count)
		{
			ulong num = 0;

			int index = start / 8;
			int mask = 1 << (7 - (start % 8));		// reversed

			for (int i = 0; i < count; i++)
			{
				byte b = this.array[index];

				bool bit = ((b & mask) != 0);

				num <<= 1;
				if (bit)
					num |= 1;

				mask >>= 1;     // mask = mask >> 1     (reversed math)
				if (mask == 0)
				{
					mask = 0x80;
					index++;
				}
			}

			return num;
		}

		public bool Get(int index)
		{
			return this[index];
		}

		public string GetHex(int start, int count)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int pos = start;
			int end = start + count;
			byte b;

			// Each chunk is read little-endian and written as two hex digits. The loop leaves the
			// last chunk of 1 to 8 bits to the tail: count 12 gives one full byte, then a byte
			// from the last 4 bits, and count 8 is handled by the tail alone.
			for (; pos + 8 < end; pos += 8)
			{
				b = (byte)Get(pos, 8);
				sb.Append(b.ToString("X2"));
			}

			if (pos < end)
			{
				b = (byte)Get(pos, end - pos);
				sb.Append(b.ToString("X2"));
			}

			return sb.ToString();
		}

		public void Set(int start, int count, ulong value)
		{
			SetLittleEndian(start, count, value);
		}

		public void Set(int start, int count, ulong value, Endiness e)
		{
			if (e == Endiness.Little)
				SetLittleEndian(start, count, value);
			else if (e == Endiness.Big)
				SetBigEndian(start, count, value);
			else if (e == Endiness.Middle)
				SetMiddleEndian(start, count, value);
			else
				SetHandwritten(start, count, value);
		}

		/// <summary>
		/// Bit 0 of value goes to position start, bit 1 to start+1, and so on; bits of value at or
		/// above count are not written.
		/// </summary>
		private void SetLittleEndian(int start, int count, ulong value)
		{
			int end = start + count;
			ulong i = value;

			for (int n = start; n < end; n++, i >>= 1)
			{
				bool bit = ((i & (ulong)1) != 0);
				this[n] = bit;
			}
		}

		/// <summary>
		/// Takes value's bytes in BitConverter order, starting with bit 7 of bytes[0] and moving to
		/// the next byte every eight bits. It writes them to positions from start+count-1 down to
		/// start.
		/// </summary>
		private void SetMiddleEndian(int start, int count, ulong value)
		{
			byte[] bytes = BitConverter.GetBytes(value);

			byte current = bytes[0];
			byte mask = 0x80;
			int index = 1;

			// set bits in reversed order
			for (int i = start + count - 1; i >= start; i--)
			{
				if (mask == 0)
				{
					current = bytes[index++];
					mask = 0x80;
				}

				bool bit = ((current & mask) != 0);
				this[i] = bit;

				mask >>= 1;
			}
		}

		/// <summary>
		/// Walks positions backward, so bit 0 of value lands at start+count-1 and bit count-1 lands
		/// at start.
		/// </summary>
		private void SetBigEndian(int start, int count, ulong value)
		{
			int end = start + count;
			ulong i = value;

			for (int k = end - 1; k >= start; k--, i >>= 1)
			{
				bool bit = ((i & (ulong)1) != 0);
				this[k] = bit;
			}
		}

		/// <summary>
		/// Starts at bit 7 - start%8 of byte start/8 and walks down, taking value's bits from bit
		/// count-1 to bit 0. Only 1 bits are ORed in, so a position whose value bit is 0 keeps what
		/// it held.
		/// </summary>
		private void SetHandwritten(int start, int count, ulong value)
		{
			int index = start / 8;
			int mask = 7 - (start % 8);

			ulong i = (ulong)1 << (count - 1);
			while (i != 0)
			{
				bool bit = ((value & i) != 0);

				if (bit)
					this.array[index] |= (byte)(1 << mask);

				i >>= 1;
				mask--;
				if (mask < 0)
				{
					mask = 7;
					index++;
				}
			}
		}

		public void Set(int index, bool value)
		{
			this[index] = value;
		}

		public override string ToString()
		{
			return HexString.GetString(this.array);
		}

		public string ToBitsString()
		{
			StringBuilder sb = new StringBuilder(this.Length);
			// Each bit is inserted at the front, so position 0 is the last character and the
			// string reads from the highest position down.
			for (int i = 0; i < this.Length; i++)
				sb.Insert(0, this[i] ? "1" : "0");
			return sb.ToString();
		}

		public byte[] ToArray()
		{
			return (byte[])this.array.Clone();
		}

		// Массив байт, в который будут помещены не меньше чем bitsCount бит из текущего массива. 
		// Берется поблочное значение, так что может оказаться чуть больше, чем запрашивается.
		public byte[] ToArray(int index, int bitsCount)
		{
			// Example: bitsCount 12 gives 2 bytes. The first holds bits index..index+7 and the
			// second holds the next 4 bits in its low end.
			byte[] result = new byte[(bitsCount + 7) / 8];

			int curBitIndex = 0;
			int curByteIndex = 0;
			while (curBitIndex + 8 <= bitsCount)
			{
				result[curByteIndex] = (byte)this.Get(index + curBitIndex, 8);
				curBitIndex += 8;
				curByteIndex++;
			}

			// A partial last byte is filled only when bitsCount is not a multiple of 8; the loop
			// has already taken every whole byte.
			if (bitsCount % 8 > 0)
				result[curByteIndex] = (byte)this.Get(index + curBitIndex, bitsCount % 8);

			return result;
		}
	}
}
