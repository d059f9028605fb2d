/*
 * Produces and checks password hashes in two formats: a legacy 32-bit value written as a decimal
 * string, and a salted MD5 digest written as prefix followed by 32 lowercase hex digits.
 * CreatePassword and ComputeMD5HashFromString create hashes. IsRightHash and IsMD5FromEmptyString
 * check them, and IsOldAlg picks the format from the hash's length alone. Two static flags switch
 * creation and checking to the legacy format for the whole process. A separate group of
 * ComputeHash overloads returns a plain unsalted MD5 digest of bytes, text or a stream, computed
 * in managed code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Base calc class. 
    /// Exists some legacy code, which calculate pass tokens.
    /// This class will generate old version, if necessary.
    /// </summary>
    public sealed class MD5
    {
        /// <summary>
        /// Digest mixes A–D into every byte; inside ComputeHash(byte[]), locals with the same names
        /// hide these constants.
        /// </summary>
        const uint A = 0x01234567u;
        const uint B = 0x89abcdefu;
        const uint C = 0xfedcba98u;
        const uint D = 0x76543210u;

        /// <summary>
        /// Hex length of a 16-byte digest; a new-format hash is this plus the prefix, 35 characters
        /// in all.
        /// </summary>
        const int md5Length = 32;
        /// <summary>
        /// Wrapped around the password before hashing in ComputeMD5HashFromString, so changing
        /// either salt changes every new-format hash and stored hashes stop matching.
        /// </summary>
        const string saltBeg = "SALT_PREFIX_PLACEHOLDER";
        const string saltEnd = "SALT_SUFFIX_PLACEHOLDER";
        /// <summary>
        /// Marks new-format hashes; IsMD5String and every stored new-format hash depend on it.
        /// </summary>
        const string prefix = "MD5";

        private MD5() { }

        /// <summary>
        /// When true, ComputeMD5HashFromString and IsOldAlg use only the legacy Digest format.
        /// </summary>
        static bool isOnlyOldArg = false;
        /// <summary>
        /// When true, CreatePassword makes legacy digests for input not already in the new format.
        /// </summary>
        static bool isOnlyOldArgCreating = false;

        [Obsolete]
        public static bool IsOnlyOldAlgCreating
        {
            get { return isOnlyOldArgCreating; }
            set { }
        }

        /// <summary>
        /// Для регресионных тестов. После установки возвращает пароль сгенерированый старым алгоритмом.
        /// </summary>
        public static bool IsOnlyOldAlg
        {
            get { return isOnlyOldArg; }
        }

        /// <summary>
        /// Compute MD5 digest for the message.
        /// </summary>
        public static uint Digest(string message)
        {
            // Null and empty both become a single space, so Digest(null), Digest("") and Digest("
            // ") are equal.
            if (message == null || message == "")
            {
                message = " ";
            }
            // Hashes the UTF-16 little-endian bytes, two per character.
            return Digest(Encoding.Unicode.GetBytes(message));
        }

        public static uint Digest(byte[] message)
        {
            // An empty array yields 0.
            uint acc = 0;

            foreach (byte b in message)
            {
                uint g = A | A * ~((uint)b);
                uint h = A | B * ~((uint)b);
                uint i = 0x88888888u ^ ~((uint)b);
                uint k = D ^ (C | ~((uint)b));

                // ^ binds tighter than |, so the shifted accumulator is XOR-ed with the four words
                // and its old top bit is then OR-ed into bit 0; the result depends on the order of
                // the bytes.
                acc = (acc << 1) ^ g ^ h ^ i ^ k | (acc >> 31);
            }
            return acc;
        }

        /// <summary>
        /// Gets 128-bit string. Return old 32 bit string if current algorithm only calculate old versions, 
        /// 128-bit string if current algorithm can calculate not only 32-bit strings, and return passed string if it is 128-bit.
        /// </summary>
        /// <param name="message">string to hash</param>
        /// <returns>Hash</returns>
        public static string CreatePassword(string message)
        {
            // Input already shaped like a new-format hash is returned unchanged, so passing a
            // stored hash through CreatePassword again does not hash it twice.
            if (IsMD5String(message))
                return message;

            // A legacy result is a uint in decimal, at most 10 digits, which keeps it under
            // md5Length so IsOldAlg recognises it.
            if (isOnlyOldArgCreating)
                return Digest(message).ToString();

            return ComputeMD5HashFromString(message);
        }

        /// <summary>
        /// Gets 128-bit string. Return old 32 bit string if current algorithm only calculate old versions, 128-bit string if current algorithm can calculate not only 32-bit strings.
        /// </summary>
        /// <param name="message">string to hash</param>
        /// <returns>Hash</returns>
        public static string ComputeMD5HashFromString(string message)
        {
            // With the flag set, the legacy decimal digest is returned, matching what IsOldAlg
            // makes IsRightHash expect.
            if (isOnlyOldArg)
            {
                return Digest(message).ToString();
            }

            using (MD5CryptoServiceProvider md5Hash = new MD5CryptoServiceProvider())
            {
                // Encodes saltBeg + message + saltEnd as UTF-16, hashes it and writes the 16 bytes
                // as 32 lowercase hex digits after the prefix, 35 characters in all. The provider
                // is disposed after each call.
                string md5HashStr = prefix + ToHex(md5Hash.ComputeHash(Encoding.Unicode.GetBytes(saltBeg + message + saltEnd)), false);
                return md5HashStr;
            }
        }

        /// <summary>
        /// Check if current string looks like MD5 calculated now.
        /// </summary>
        /// <param name="hash"></param>
        /// <returns></returns>
        public static bool IsMD5String(string hash)
        {
            if (hash == null)
                return false;

            // Only the prefix and the total length are checked, not whether the rest is hex.
            if (hash.StartsWith(prefix) && hash.Length == (md5Length + prefix.Length))
                return true;
            else return false;
        }

        /// <summary>
        /// Проверка пароля на соответствие хэшу
        /// </summary>
        /// <param name="password"></param>
        /// <param name="hash"></param>
        /// <returns></returns>
        public static bool IsRightHash(string password, string hash)
        {
            // The format comes from the stored hash: a short or null hash is checked with Digest,
            // otherwise the salted hash is recomputed and compared ordinally and case-sensitively,
            // so stored hex must be lowercase.
            bool isOld = IsOldAlg(hash);
            if (isOld)
            {
                return Digest(password).ToString() == hash;
            }
            else return ComputeMD5HashFromString(password) == hash;
        }

        /// <summary>
        /// Проверка полученного хэша на то, что пароль был пустой.
        /// </summary>
        /// <param name="hash"></param>
        /// <returns></returns>
        public static bool IsMD5FromEmptyString(string hash)
        {
            bool isOld = IsOldAlg(hash);
            if (isOld)
            {
                // Digest("") is computed from " ", so the two digest tests are the same; a null or
                // empty hash also counts as an empty password.
                if (hash == null || hash == "" || hash == Digest("").ToString() || hash == Digest(" ").ToString())
                    return true;
                return false;
            }
            else
            {
                // hash cannot be null here, because IsOldAlg sends null to the legacy branch;
                // unlike IsRightHash, this comparison ignores case.
                if (hash.Equals(ComputeMD5HashFromString(""), StringComparison.OrdinalIgnoreCase) || hash.Equals(ComputeMD5HashFromString(" "), StringComparison.OrdinalIgnoreCase)) 
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Проверка хэша на то, из какого он алгоритма
        /// </summary>
        /// <param name="hash"></param>
        /// <returns></returns>
        private static bool IsOldAlg(string hash)
        {
            // Для регресионных тестов. 
            if (isOnlyOldArg)//после установки будет генерировать пароли старого образца
            {
                return true;
            }
            // Any hash shorter than 32 characters, including an empty one, counts as legacy; a
            // new-format hash has 35.
            if (hash == null || hash.Length < md5Length) //если хэш маленький, то тоже старого образца.
            {
                return true;
            }

            return false;
        }

        public static string ToHex(byte[] bytes, bool upperCase)
        {
            // Two hex digits per byte, e.g. 16 bytes give 32 characters.
            StringBuilder result = new StringBuilder(bytes.Length * 2);

            for (int i = 0; i < bytes.Length; i++)
                result.Append(bytes[i].ToString(upperCase ? "X2" : "x2"));

            return result.ToString();
        }

        #region Second variation

        /// <summary>
        /// Reads from the stream's current position to its end in 4096-byte chunks, then hashes
        /// everything at once; the stream stays open, positioned at its end.
        /// </summary>
        public static byte[] ComputeHash(Stream inputStream)
        {
            if (inputStream == null)
                throw new ArgumentNullException();

            List<byte> lstBytes = new List<byte>();

            byte[] buf = new byte[4096];

            int count;
            // Read returning 0 marks the end, and only the first count bytes are copied, so
            // leftovers from an earlier, longer read are never included.
            while ((count = inputStream.Read(buf, 0, buf.Length)) > 0)
            {
                List<byte> temp = new List<byte>();

                for (int i = 0; i < count; i++)
                {
                    temp.Add(buf[i]);
                }

                lstBytes.AddRange(temp);
            }

            return ComputeHash(lstBytes.ToArray());
        }

        public static byte[] ComputeHash(string input)
        {
            if (input == null)
                throw new ArgumentNullException();

            // Hashes UTF-8 bytes, unlike the UTF-16 bytes in ComputeMD5HashFromString, so the same
            // text gives different digests in the two paths.
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
            return ComputeHash(inputBytes);
        }

        /// <summary>
        /// Computes plain MD5 over the whole input: it pads, splits into 64-byte blocks, runs 64
        /// steps per block and returns the 16 bytes h0, h1, h2, h3.
        /// </summary>
        public static byte[] ComputeHash(byte[] input)
        {
            if (input == null)
                throw new ArgumentNullException();

            //to store result of computation
            uint h0 = 0x67452301;
            uint h1 = 0xEFCDAB89;
            uint h2 = 0x98BADCFE;
            uint h3 = 0x10325476;


            //Pre processing
            //Appending "1" bit and "0" at the end of input
            //at the end of input (appending equivalent byte(0x80,0x00,0x00,0x00))
            List<byte> lstBytes = new List<byte>(input);
            // e.g. a 3-byte input becomes 4 bytes with 0x80, is padded with zeros to 56, and the 8
            // length bytes make one 64-byte block. A 56-byte input becomes 57, must pad to 120,
            // and ends as 128 bytes, two blocks.
            byte b = 0x80;
            lstBytes.Add(b);

            //append "0" bit until message length in bit ≡ 448(mod 512) 
            //or message lenth in byte % 64 == 56
            while (lstBytes.Count % 64 != 56)
            {
                byte b1 = 0x00;
                lstBytes.Add(b1);
            }

            //append original length in bits mod 2^64 to message            
            lstBytes.AddRange(BitConverter.GetBytes(((long)input.Length) * 8));


            // Padding makes the length a multiple of 64, so the block count below has no
            // remainder.
            byte[] processedMessage = lstBytes.ToArray();

            //Process the message in successive 512-bit chunks
            //for each 512-bit chunk
            for (int i = 0; i < processedMessage.Length / 64; i++)
            {
                //Break chunk into sixteen 32-bit words M[j], 0≤j≤15
                uint[] blockWords = new uint[16];
                for (int j = 0; j < 16; j++)
                {
                    // Word j of block i starts at byte i*64 + j*4.
                    blockWords[j] = BitConverter.ToUInt32(
                        processedMessage, i * 64 + j * 4);
                }

                // These locals hide the class constants A–D and hold the running state, starting
                // from h0–h3 for each block.
                uint A = h0;
                uint B = h1;
                uint C = h2;
                uint D = h3;
                uint F = 0;
                uint g = 0;


                // Four rounds of 16 steps pick the mixing function F and the word index g, e.g. j
                // = 16 gives (80+1) % 16 = 1, j = 32 gives (96+5) % 16 = 5 and j = 48 gives 336 %
                // 16 = 0.
                for (uint j = 0; j <= 63; j++)
                {
                    if (j <= 15)
                    {
                        F = (B & C) | ((~B) & D);
                        g = j;
                    }
                    else if (j >= 16 && j <= 31)
                    {
                        F = (D & B) | ((~D) & C);
                        g = ((5 * j) + 1) % 16;
                    }
                    else if (j >= 32 && j <= 47)
                    {
                        F = B ^ C ^ D;
                        g = ((3 * j) + 5) % 16; ;
                    }
                    else if (j >= 48)
                    {
                        F = C ^ (B | (~D));
                        g = (7 * j) % 16;
                    }

                    uint dTemp = D;
                    D = C;
                    C = B;
                    // The uint sums wrap modulo 2^32 in the default unchecked context, and the
                    // four registers then shift one place.
                    B = B + leftRotate((A + F + K[j] + blockWords[g]), roundShiftValues[j]);
                    A = dTemp;
                }
                // Adds the block's result into the running state, which the next block starts
                // from.
                h0 += A;
                h1 += B;
                h2 += C;
                h3 += D;

            }

            // The output order is h0, h1, h2, h3, each as 4 bytes from BitConverter, 16 bytes in
            // all.
            byte[] h0Arr = GetByteArray(h0);
            byte[] h1Arr = GetByteArray(h1);
            byte[] h0h1Arr = ByteArrConcat(h0Arr, h1Arr);
            byte[] h2Arr = GetByteArray(h2);
            byte[] h3Arr = GetByteArray(h3);
            byte[] h2h3Arr = ByteArrConcat(h2Arr, h3Arr);
            byte[] result = ByteArrConcat(h0h1Arr, h2h3Arr);
            return result;
        }

        //concat 2 byte arrays, return concated arr
        private static byte[] ByteArrConcat(byte[] arr1, byte[] arr2)
        {
            // Copies arr1 and then arr2 into a new array of their combined length.
            int concatedLen = arr1.Length + arr2.Length;
            byte[] resultArr = new byte[concatedLen];
            int iter = 0;

            Array.Copy(arr1, 0, resultArr, iter, arr1.Length);
            iter += arr1.Length;
            Array.Copy(arr2, 0, resultArr, iter, arr2.Length);
            return resultArr;
        }

        // leftRotate function definition
        public static uint leftRotate(uint x, int c)
        {
            // Intended for c from 1 to 31, and the shifts here come from roundShiftValues (4 to
            // 23). C# masks shift counts to 5 bits, so c = 0 returns x unchanged.
            return (((x) << (c)) | ((x) >> (32 - (c))));
        }

        //It returns byte array of passed uint
        private static byte[] GetByteArray(uint x)
        {
            // BitConverter writes the bytes in the machine's byte order.
            return BitConverter.GetBytes(x);
        }


        //These vars are preassigned and are used in algorithm
        //They are initilized with first 32 bits of fractional parts of 
        //sine of 1 to 64
        static uint[] K = new uint[]{0xd76aa478, 0xe8c7b756, 0x242070db, 0xc1bdceee,
      0xf57c0faf, 0x4787c62a, 0xa8304613, 0xfd469501,
      0x698098d8, 0x8b44f7af, 0xffff5bb1, 0x895cd7be,
      0x6b901122, 0xfd987193, 0xa679438e, 0x49b40821,
      0xf61e2562, 0xc040b340, 0x265e5a51, 0xe9b6c7aa,
      0xd62f105d, 0x2441453, 0xd8a1e681, 0xe7d3fbc8,
      0x21e1cde6, 0xc33707d6, 0xf4d50d87, 0x455a14ed,
      0xa9e3e905, 0xfcefa3f8, 0x676f02d9, 0x8d2a4c8a,
      0xfffa3942, 0x8771f681, 0x6d9d6122, 0xfde5380c,
      0xa4beea44, 0x4bdecfa9, 0xf6bb4b60, 0xbebfbc70,
      0x289b7ec6, 0xeaa127fa, 0xd4ef3085, 0x4881d05,
      0xd9d4d039, 0xe6db99e5, 0x1fa27cf8, 0xc4ac5665,
      0xf4292244, 0x432aff97, 0xab9423a7, 0xfc93a039,
      0x655b59c3, 0x8f0ccc92, 0xffeff47d, 0x85845dd1,
      0x6fa87e4f, 0xfe2ce6e0, 0xa3014314, 0x4e0811a1,
      0xf7537e82, 0xbd3af235, 0x2ad7d2bb, 0xeb86d391};


        //Per round shift amounts
        static int[] roundShiftValues = new int[]{
      7, 12, 17, 22, 7, 12, 17, 22, 7, 12, 17, 22, 7, 12, 17, 22,
      5,  9, 14, 20, 5,  9, 14, 20, 5,  9, 14, 20, 5,  9, 14, 20,
      4, 11, 16, 23, 4, 11, 16, 23, 4, 11, 16, 23, 4, 11, 16, 23,
      6, 10, 15, 21, 6, 10, 15, 21, 6, 10, 15, 21, 6, 10, 15, 21};
        #endregion
    }
}
