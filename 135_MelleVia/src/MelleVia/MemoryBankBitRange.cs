/*
 * Describes a bit range in a memory bank, where -1 for offset or length means unspecified. Any
 * (-1, -1) stands for the whole bank, and a -1 length leaves the range open past its offset.
 */
using System;
using Alnotor.Core;

namespace MelleVia
{
	public struct MemoryBankBitRange
	{
		public MemoryBankBitRange(int offset, int length)
		{
			ThrowHelper.ArgumentOutOfRange.GreaterOrEquals("offset", offset, -1);
			ThrowHelper.ArgumentOutOfRange.GreaterOrEquals("length", length, -1);

			_offset = offset;
			_length = length;
		}

		public static readonly MemoryBankBitRange Any = new MemoryBankBitRange(-1, -1);

		private readonly int _offset;
		public int Offset
		{
			get { return _offset; }
		}

		private readonly int _length;
		public int Length
		{
			get { return _length; }
		}

		public bool IsFixed { get { return _offset != -1 && _length != -1; } }

		public bool IsFullBank { get { return _offset == -1 && _length == -1; } }

		public bool IsEmpty { get { return _length == 0; } }

		public bool Contains(int offset)
		{
			// With no offset, a given offset is contained only by the full-bank range.
			if (_offset == -1) return _length == -1;
			if (_length == -1) return offset >= _offset;

			return offset >= _offset && offset < _offset + _length;
		}

		public bool Contains(MemoryBankBitRange range)
		{
			if (_offset == -1) return !(range.IsEmpty);
			if (_length == -1) return range._length == -1;

			return Contains(range._offset) && range._offset + range._length <= _offset + _length;
		}

		public MemoryBankBitRange AlignToBytes()
		{
			// Example: offset 10, length 5 becomes offset 8, the length grows to 7 to keep the old
			// end, and it then rounds up to 8, covering bits 8..15.
			var offset = _offset == -1 ? 0 : _offset - _offset % 8;
			var length = _length == -1 ? 0 : _length + Math.Max(_offset, 0) - offset;
			// An unspecified length is taken as 0 here, so an open-ended range aligns to an empty
			// one.
			length += 7 - (length + 7) % 8;
			return new MemoryBankBitRange(offset, length);
		}

		public MemoryBankBitRange AlignToWords()
		{
			var offset = _offset == -1 ? 0 : _offset - _offset % 16;
			var length = _length == -1 ? 0 : _length + Math.Max(_offset, 0) - offset;
			length += 15 - (length + 15) % 16;
			return new MemoryBankBitRange(offset, length);
		}

		public MemoryBankBitRange Join(MemoryBankBitRange range)
		{
			if (IsEmpty)
				return range;

			var offset = Math.Min(_offset, range._offset);
			var length = -1;
			// The joined length is known only when both ranges are fixed, otherwise it stays -1; a
			// -1 offset on either side wins through Math.Min.
			if (IsFixed && range.IsFixed)
				length = Math.Max(_offset + _length, range._offset + range._length) - offset;

			return new MemoryBankBitRange(offset, length);
		}
	}
}
