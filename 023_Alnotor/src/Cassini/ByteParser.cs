/*
 * Splits a byte buffer into lines one call at a time, keeping a read position that moves past each
 * line break. Each line is a ByteString view over the same array, not a copy.
 */
using System.Linq;

namespace Cassini
{
    internal class ByteParser
    {
        private byte[] _bytes;
        /// <summary>
        /// Index of the first unread byte. It equals _bytes.Length once the input is used up.
        /// </summary>
        private int _pos;

        public int CurrentOffset
        {
            get { return _pos; }
        }
        public ByteParser(byte[] bytes)
        {
            _bytes = bytes;
            _pos = 0;
        }
        // Reads the next line from the input, skipping the \r and \n.
        // Returns the line, or null if there was nothing left to read.
        public ByteString ReadLine()
        {
            ByteString ret = null;
            for (int i = _pos; i < _bytes.Length; i++)
            {
                // \n was found
                if (_bytes[i] == (byte)'\n')
                {
                    // Subtract 1 if it's \r\n
                    int len = i - _pos;
                    // The len > 0 check stops an empty line from looking back before the line
                    // start. For example, "ab\r\n" gives len 3, trimmed to 2.
                    if (len > 0 && _bytes[i - 1] == (byte)'\r')
                        len--;
                    ret = new ByteString(_bytes, _pos, len);
                    _pos = i + 1;
                    return ret;
                }
            }
            if (_pos < _bytes.Length)
            {
                // Last line didn't have trailing \r or \n
                ret = new ByteString(_bytes, _pos, _bytes.Length - _pos);
            }
            // Parks the position at the end, so later calls return null straight away.
            _pos = _bytes.Length;
            return ret;
        }
    }
}
