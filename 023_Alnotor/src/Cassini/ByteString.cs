/*
 * Represents a slice of a shared byte array as an offset and a length. Substrings and split pieces
 * point into the original buffer rather than copying it; only GetBytes and GetString create new
 * data. Indexing, searching and splitting all use positions counted from the start of the slice.
 */
using System;
using System.Text;

namespace Cassini
{
    internal class ByteString
    {
        private byte[] _bytes;
        private int _offset;
        private int _length;

        public ByteString(byte[] bytes, int offset, int length)
        {
            _bytes = bytes;
            _offset = offset;
            _length = length;
        }

        public byte[] Bytes
        {
            get
            {
                return this._bytes;
            }
        }
        public bool IsEmpty
        {
            // A null array also counts as empty, so GetString returns an empty string without
            // touching the array.
            get { return _bytes == null || _length == 0; }
        }
        public int Length
        {
            get { return _length; }
        }
        public int Offset
        {
            get { return _offset; }
        }
        public byte this[int index]
        {
            get
            {
                // The index is added to _offset, so 0 is the first byte of the slice, not of the
                // array.
                return _bytes[_offset + index];
            }
        }
        public string GetString()
        {
            return GetString(Encoding.UTF8);
        }
        public string GetString(Encoding enc)
        {
            if (IsEmpty)
                return String.Empty;
            return enc.GetString(_bytes, _offset, _length);
        }

        public byte[] GetBytes()
        {
            byte[] bytes = new byte[_length];
            if (_length > 0)
                Buffer.BlockCopy(_bytes, _offset, bytes, 0, _length);

            return bytes;
        }
        public int IndexOf(char ch)
        {
            return IndexOf(ch, 0);
        }
        public int IndexOf(char ch, int offset)
        {
            // Returns a slice-relative position, or -1 when the byte is absent.
            for (int i = offset; i < _length; i++)
            {
                if (this[i] == (byte)ch)
                    return i;
            }
            return -1;
        }
        public ByteString Substring(int offset)
        {
            return Substring(offset, _length - offset);
        }
        public ByteString Substring(int offset, int len)
        {
            // Offsets add up, so a substring of a substring still points into the original array.
            return new ByteString(_bytes, _offset + offset, len);
        }

        /// <summary>
        /// Runs of separators collapse into one, and a trailing separator adds no empty piece, but
        /// a leading one gives an empty first piece. For example, "a,,b," split on ',' gives
        /// ["a","b"], and ",a" gives ["","a"].
        /// </summary>
        public ByteString[] Split(char sep)
        {
            var list = new System.Collections.ArrayList();

            int start = 0;
            while (start < _length)
            {
                int idx = this.IndexOf(sep, start);
                if (idx < 0)
                    break;

                list.Add(this.Substring(start, idx - start));
                start = idx + 1;

                // Ignore duplicate separators
                while (start < _length && this[start] == (byte)sep)
                    start++;
            }

            if (start < _length)
                list.Add(this.Substring(start));


            int n = list.Count;
            ByteString[] arr = new ByteString[n];
            for (int i = 0; i < n; i++)
                arr[i] = (ByteString)list[i];

            return arr;
        }
    }
}
