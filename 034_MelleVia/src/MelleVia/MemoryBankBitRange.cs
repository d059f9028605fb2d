using System;
using Alnotor.Core;

namespace MelleVia
{
    /// <summary>
    /// Bit range inside a tag memory bank; -1 in either field stands for "any", so Any (-1, -1)
    /// covers the whole bank.
    /// </summary>
    public struct MemoryBankBitRange
    {
        private readonly int _offset;
        private readonly int _length;

        public MemoryBankBitRange(int offset, int length)
        {
            // Both fields accept -1 as the "any" marker, so the lower bound is -1 rather than 0.
            ThrowHelper.ArgumentOutOfRange.GreaterOrEquals("offset", offset, -1);
            ThrowHelper.ArgumentOutOfRange.GreaterOrEquals("length", length, -1);

            _offset = offset;
            _length = length;
        }

        /// <summary>
        /// -1 означает "любое смещение до конца"
        /// </summary>
        public int Offset
        {
            // ReSharper disable ConvertPropertyToExpressionBody
            get { return _offset; }
            // ReSharper restore ConvertPropertyToExpressionBody
        }

        /// <summary>
        /// -1 означает "любая длина"
        /// </summary>
        public int Length
        {
            // ReSharper disable ConvertPropertyToExpressionBody
            get { return _length; }
            // ReSharper restore ConvertPropertyToExpressionBody
        }

        public bool IsFixed
        {
            get { return _offset != -1 && _length != -1; }
        }

        public bool IsFullBank
        {
            get { return _offset == -1 && _length == -1; }
        }

        public bool IsEmpty
        {
            get { return _length == 0; }
        }

        /// <summary>
        /// With any offset only the full bank contains a given bit; a fixed offset with any length
        /// contains every bit from that offset on.
        /// </summary>
        public bool Contains(int offset)
        {
            if (_offset == -1) // any offset
            {
                return _length == -1;
            }
            if (_length == -1) // infinite length
            {
                return offset >= _offset;
            }
            return offset >= _offset && offset < _offset + _length;
        }

        public bool Contains(MemoryBankBitRange range)
        {
            if (_offset == -1) // any offset
            {
                return !range.IsEmpty;
            }
            if (_length == -1) // infinite length
            {
                return range._length == -1;
            }
            // The end bit offset+length is exclusive, so a range ending exactly at this range's
            // end is counted as contained.
            return Contains(range._offset) && range._offset + range._length <= _offset + _length;
        }

        /// <summary>
        /// Расширяет регион до границ байт.
        /// </summary>
        /// <returns></returns>
        public MemoryBankBitRange AlignToBytes()
        {
            // Rounds the offset down and the length up to whole bytes, e.g. offset 13, length 5
            // becomes offset 8, length 16; "any" parts become 0.
            var alignedOffset = _offset == -1 ? 0 : _offset - _offset % 8;
            var shiftedLength = _length + (_offset == -1 ? 0 : _offset % 8);
            var alignedLength = _length == -1 ? 0 : shiftedLength + 7 - (shiftedLength + 7) % 8;
            return new MemoryBankBitRange(alignedOffset, alignedLength);
        }

        /// <summary>
        /// Расширяет регион до границ слов.
        /// </summary>
        /// <returns></returns>
        public MemoryBankBitRange AlignToWords()
        {
            // Same rounding to 16-bit words, e.g. offset 20, length 3 becomes offset 16, length
            // 16.
            var alignedOffset = _offset == -1 ? 0 : _offset - _offset % 16;
            var shiftedLength = _length + (_offset == -1 ? 0 : _offset % 16);
            var alignedLength = _length == -1 ? 0 : shiftedLength + 15 - (shiftedLength + 15) % 16;
            return new MemoryBankBitRange(alignedOffset, alignedLength);
        }

        /// <summary>
        /// Расширяет регион до максимального, покрывающего this и range.
        /// </summary>
        public MemoryBankBitRange Join(MemoryBankBitRange range)
        {
            // An empty range adds nothing, so the other range is returned unchanged.
            if (IsEmpty)
                return range;

            var joinedOffset = Math.Min(_offset, range._offset); // -1 в any будет означать any в результате
            var joinedLength = -1;
            if (IsFixed && range.IsFixed)
            {
                // Example: (4, 8) joined with (10, 10) gives offset 4, length 20 - 4 = 16.
                joinedLength = Math.Max(_offset + _length, range._offset + range._length) - joinedOffset;
            }

            return new MemoryBankBitRange(joinedOffset, joinedLength);
        }

        public static readonly MemoryBankBitRange Any = new MemoryBankBitRange(-1, -1);
    }
}
