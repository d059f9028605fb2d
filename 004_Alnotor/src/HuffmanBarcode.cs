/*
 * Converts a string into an even-length string of decimal digits and back. Scheme 0 uses a Huffman
 * code over a fixed alphabet, and schemes 1 and 2 carry the 16 bytes of a GUID. Encoding builds a
 * bit stream that starts with a 1 and two scheme bits, then prints the whole bit string as one
 * decimal number. Decoding undoes these steps and picks its branch from the two scheme bits. The
 * static constructor fills the shared encoder's alphabet before any member runs, so both
 * directions use the same symbols.
 */
using System;
using MelleVia;

namespace Alnotor
{
    /// <summary>
    /// Данный класс реализует кодирование строки на основе Хаффмановских деревьев для
    /// символов кириллицы, латиницы, а также основных цифро-буквенных символов.
    /// 
    /// </summary>
    public static class HuffmanBarcode
    {
        /// <summary>
        /// Shared by HuffmanEncode and Decode, so a string decodes only with the alphabet it was
        /// encoded with.
        /// </summary>
        static HuffmanEncoder encoder;

        // Static constructor
        static HuffmanBarcode()
        {

            encoder = new HuffmanEncoder();

            encoder.Add("*");
            encoder.Add("-");
            encoder.Add(".");

            for (var i = 0; i <= 9; i++)
                encoder.Add(i.ToString());

            encoder.Add("I");
            encoder.Add("V");
            encoder.Add("X");

            foreach (var c in "ПпЛл".ToCharArray())
                encoder.Add(c.ToString());

            foreach (var c in "АБВГДЕЁЖЗИКМНОРСТУФХЦЧШЩЬЪЭЮЯ".ToCharArray())
            {
                encoder.Add(c.ToString());
                // Each listed Cyrillic capital is added together with its lowercase form.
                encoder.Add(c.ToString().ToLower());
            }
        }

        //Хаффман
        public static string HuffmanEncode(string p)
        {
            BitStream bs = encoder.Encode(p);
            // The "1" keeps the payload's leading zero bits from vanishing in the numeric
            // conversion, and "00" marks scheme 0.
            string s = "100" + bs.ToString();
            BigInteger bi = new BigInteger(s, 2);

            var result = bi.ToString(10);

            // A single "0" is added in front when the digit count is odd, so "12345" becomes
            // "012345"; Decode strips it again.
            if (result.Length % 2 != 0)
                result = "0" + result;

            return result;
        }

        public static string GuidEncode(string p, int schemeNumber)
        {
            Guid guid;
            try
            {
                guid = new Guid(p);
            }
            catch
            {
                // Any parse failure of the Guid constructor is reported as a plain Exception
                // naming the input.
                throw new Exception("Строка '" + p + "' не содержит GUID");
            }

            var byteArray = guid.ToByteArray();
            BitStream bs = new BitStream();

            // Префикс 1
            bs.Write(true);

            if (schemeNumber == 1)
            {
                // Следующие биты 01
                bs.Write(false);
                bs.Write(true);
            }
            else if (schemeNumber == 2)
                // Следующие биты 10
            {
                bs.Write(true);
                bs.Write(false);
            }
            else
                throw new Exception("Номер схемы " + schemeNumber + " не поддерживается");

            // The bytes are written most significant bit first, so the stream holds 3 + 128 = 131
            // bits.
            bs.Write(byteArray);

            var qqq = bs.ToString();
            BigInteger bi = new BigInteger(qqq, 2);

            var result = bi.ToString(10);
            if (result.Length % 2 != 0)
                result = "0" + result;

            return result;
        }

        /// <summary>
        /// Кодирование строки штриход в выбранном методе кодирования
        /// </summary>
        public static string Encode(string p, int schemeNumber)
        {
            if (schemeNumber == 0)
                return HuffmanEncode(p);
            else if (schemeNumber == 1 || schemeNumber == 2)
                return GuidEncode(p, schemeNumber);
            else
                throw new Exception("Номер схемы " + schemeNumber + " не поддерживается");
        }

        /// <summary>
        /// Результат декодирования
        /// </summary>
        public class DecodeResult
        {
            private string result;
            private int schemeNumber;


            public DecodeResult(string result, int schemeNumber)
            {
                this.result = result;
                this.schemeNumber = schemeNumber;
            }

            /// <summary>
            /// Декодированная строка
            /// </summary>
            public string Result { get { return result; } }

            /// <summary>
            /// Номер схемы кодирования
            /// </summary>
            public int SchemeNumber { get { return schemeNumber; } }

        }

        /// <summary>
        /// Декодирование строки штриход
        /// </summary>
        public static DecodeResult Decode(string p)
        {
            // The number always starts with a 1 bit, so its decimal form never starts with 0, and
            // a leading zero can only be the padding digit.
            if (p.StartsWith("0"))
                p = p.Substring(1);

            // P - это цифра в десятиричной системе, опеделяющая двоичное значение
            var bigInt = new BigInteger(p, 10);
            var s = bigInt.ToString(2);

            // С 0 по 3
            int schemeNumber = 0;
            // The bits at positions 1 and 2 form the scheme; for "101…" it goes 0, then 1, giving
            // scheme 1.
            for (int i = 0; i < 2; i++)
            {
                int bit = s[i + 1] == '1' ? 1 : 0;
                schemeNumber = (schemeNumber << 1) | bit;
            }
            
            if (schemeNumber == 0)
            {
                // Декодирование методом хаффмана
                var bs = new BitStream();

                // The payload starts after the 1 and the two scheme bits.
                for (int i = 3; i < s.Length; i++)
                    bs.Write(s[i] == '0' ? false : true);

                var result = encoder.Decode(bs);

                return new DecodeResult(result, schemeNumber);
            }
            else
            {
                // Декодирование методом UUID
                var bs = new BitStream();

                for (int i = 3; i < s.Length; i++)
                    bs.Write(s[i] == '0' ? false : true);
                
                // The first 128 payload bits are packed back into 16 bytes, most significant bit
                // first, which reverses the byte writing in GuidEncode.
                var ba = bs.ToBytesArray(0, 128);
                var guid = new Guid(ba);

                var result = guid.ToString();

                return new DecodeResult(result, schemeNumber);
            }

        }

    }
}
