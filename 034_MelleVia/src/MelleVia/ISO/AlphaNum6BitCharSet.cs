/*
 * Converts strings to and from a six-bit-per-character code that covers '#', '-', '/', the digits
 * and the capital letters A to Z. Encode looks up each character in a dictionary that the static
 * constructor builds once, then writes its pattern bit by bit into a BitStream. Decode pulls six
 * bits at a time and matches them against the same entry array until the stream runs out. Both
 * directions read one shared table, so every pattern must stay six '0'/'1' characters long and
 * unique for decoding to be unambiguous.
 */
using System;
using System.Collections.Generic;

namespace MelleVia.ISO
{
    public class AlphaNum6BitCharSet
    {
        /// <summary>
        /// Pairs a character with its pattern, which is held as a string of '0' and '1' characters
        /// rather than as a number.
        /// </summary>
        private class CharEntry
        {
            private char _c;
            public char C
            {
                get { return _c; }
                set { _c = value; }
            }

            private string _bitEncoding;
            public string BitEncoding
            {
                get { return _bitEncoding; }
                set { _bitEncoding = value; }
            }
        }

        /// <summary>
        /// Keyed by character for the existence check and lookup in Encode. It is filled from
        /// _charEntries, so both tables hold the same entries.
        /// </summary>
        private static Dictionary<char, CharEntry> _charMap;
        /// <summary>
        /// Ordered table that GetCharByPattern searches linearly when decoding.
        /// </summary>
        private static CharEntry[] _charEntries;

        static AlphaNum6BitCharSet()
        {
            _charEntries = new CharEntry[] {
                new CharEntry() { C = '#', BitEncoding = "100011" },
                new CharEntry() { C = '-', BitEncoding = "101101" },
                new CharEntry() { C = '/', BitEncoding = "101111" },
                new CharEntry() { C = '0', BitEncoding = "110000" },
                new CharEntry() { C = '1', BitEncoding = "110001" },
                new CharEntry() { C = '2', BitEncoding = "110010" },
                new CharEntry() { C = '3', BitEncoding = "110011" },
                new CharEntry() { C = '4', BitEncoding = "110100" },
                new CharEntry() { C = '5', BitEncoding = "110101" },
                new CharEntry() { C = '6', BitEncoding = "110110" },
                new CharEntry() { C = '7', BitEncoding = "110111" },
                new CharEntry() { C = '8', BitEncoding = "111000" },
                new CharEntry() { C = '9', BitEncoding = "111001" },
                new CharEntry() { C = 'A', BitEncoding = "000001" },
                new CharEntry() { C = 'B', BitEncoding = "000010" },
                new CharEntry() { C = 'C', BitEncoding = "000011" },
                new CharEntry() { C = 'D', BitEncoding = "000100" },
                new CharEntry() { C = 'E', BitEncoding = "000101" },
                new CharEntry() { C = 'F', BitEncoding = "000110" },
                new CharEntry() { C = 'G', BitEncoding = "000111" },
                new CharEntry() { C = 'H', BitEncoding = "001000" },
                new CharEntry() { C = 'I', BitEncoding = "001001" },
                new CharEntry() { C = 'J', BitEncoding = "001010" },
                new CharEntry() { C = 'K', BitEncoding = "001011" },
                new CharEntry() { C = 'L', BitEncoding = "001100" },
                new CharEntry() { C = 'M', BitEncoding = "001101" },
                new CharEntry() { C = 'N', BitEncoding = "001110" },
                new CharEntry() { C = 'O', BitEncoding = "001111" },
                new CharEntry() { C = 'P', BitEncoding = "010000" },
                new CharEntry() { C = 'Q', BitEncoding = "010001" },
                new CharEntry() { C = 'R', BitEncoding = "010010" },
                new CharEntry() { C = 'S', BitEncoding = "010011" },
                new CharEntry() { C = 'T', BitEncoding = "010100" },
                new CharEntry() { C = 'U', BitEncoding = "010101" },
                new CharEntry() { C = 'V', BitEncoding = "010110" },
                new CharEntry() { C = 'W', BitEncoding = "010111" },
                new CharEntry() { C = 'X', BitEncoding = "011000" },
                new CharEntry() { C = 'Y', BitEncoding = "011001" },
                new CharEntry() { C = 'Z', BitEncoding = "011010" } 
            };

            _charMap = new Dictionary<char, CharEntry>();

            foreach (var ce in _charEntries)
            {
                // A repeated character in the table would replace its earlier entry here, while
                // GetCharByPattern would still match the first one.
                _charMap[ce.C] = ce;
            }
        }

        public static void Encode(string s, BitStream bits)
        {
            // The whole string is validated before anything is written, so an unsupported
            // character, such as a lowercase letter, throws without leaving a partial encoding in
            // the stream. An empty string writes no bits.
            foreach (char c in s)
            {
                if (!_charMap.ContainsKey(c))
                {
                    throw new System.Exception(string.Format("6 bit Alphanumeric encoding scheme does not support {0} character.", c));
                }
            }

            foreach (char c in s)
            {
                _encodeChar(_charMap[c], bits);
            }
        }

        /// <summary>
        /// Consumes everything from the current position to the end of the stream. For example, the
        /// twelve bits 000001 000010 give "AB", and an empty remainder gives an empty string.
        /// </summary>
        public static string Decode(BitStream bs)
        {
            string ret_val = "";

            while (true)
            {
                string curr_pattern = AlphaNum6BitCharSet._read6BitPattern(bs);
                if (string.IsNullOrEmpty(curr_pattern))
                {
                    break;
                }

                ret_val += AlphaNum6BitCharSet.GetCharByPattern(curr_pattern).ToString();
            }

            return ret_val;
        }

        /// <summary>
        /// Returns an empty string only when the stream ends exactly on a character boundary, which
        /// Decode takes as its stop signal. A stream that ends after one to five bits of a
        /// character throws instead.
        /// </summary>
        private static string _read6BitPattern(BitStream bs)
        {
            string ret_val = "";
            for (int i = 0; i < 6; ++i)
            {
                if (bs.IsEOF())
                {
                    if (i == 0)
                    {
                        return "";
                    }
                    else
                    {
                        throw new System.Exception("Invalid 6-bit Alphanummeric format.");
                    }
                }

                if (bs.Read())
                {
                    ret_val += "1";
                }
                else
                {
                    ret_val += "0";
                }
            }

            return ret_val;
        }

        /// <summary>
        /// Searches all entries in order. A six-bit pattern that is not in the table, such as
        /// 000000, throws.
        /// </summary>
        private static char GetCharByPattern(string pattern)
        {
            foreach (var ce in AlphaNum6BitCharSet._charEntries)
            {
                if (ce.BitEncoding == pattern)
                {
                    return ce.C;
                }
            }

            throw new System.Exception("Invalid bit pattern in 6-bit string");
        }

        /// <summary>
        /// Writes bits from the start of the code string, so the most significant bit comes first.
        /// Decode reads them in stream order, so the two are symmetric.
        /// </summary>
        private static void _encodeChar(CharEntry ce, BitStream bs)
        {
            for (int i = 0; i < ce.BitEncoding.Length; i++)
            {
                if (ce.BitEncoding[i] == '1')
                {
                    bs.Write(true);
                }
                else
                {
                    bs.Write(false);
                }
            }
        }
    }
}
