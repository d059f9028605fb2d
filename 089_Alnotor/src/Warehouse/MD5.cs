/*
 * Turns passwords into stored hash strings in two formats and checks passwords against either
 * format. The old format is a custom 32-bit fold over the message bytes, written as decimal text.
 * The new format is a salted System.Security.Cryptography MD5, written as "MD5" followed by 32
 * lowercase hex digits. IsRightHash and IsMD5FromEmptyString use IsOldAlg to pick a format from
 * the stored hash's length, then recompute and compare. The static flags isOnlyOldArg and
 * isOnlyOldArgCreating are shared by every caller and force the old format.
 */
using System;
using System.Text;

namespace Alnotor.Warehouse {
    /// <summary>
    ///     A Hash-Method for generating a 32-bit hash of a given string.
    /// </summary>
    public sealed class MD5 {
        /// <summary>
        ///     Constant number to be used during message digesting - word A.
        /// </summary>
        private const uint magicA = 0x01234567;
        /// <summary>
        ///     Constant number to be used during message digesting - word B.
        /// </summary>
        private const uint magicB = 0x89abcdef;
        /// <summary>
        ///     Constant number to be used during message digesting - word C.
        /// </summary>
        private const uint magicC = 0xfedcba98;
        /// <summary>
        ///     Constant number to be used during message digesting - word D.
        /// </summary>
        private const uint magicD = 0x76543210;
        /// <summary>
        /// Number of hex digits in a 16-byte MD5 value. IsMD5String and IsOldAlg both depend on it.
        /// </summary>
        private const int md5Length = 32;
        private const string saltBeg = "SALT_PREFIX_PLACEHOLDER";
        private const string saltEnd = "SALT_SUFFIX_PLACEHOLDER";
        /// <summary>
        /// Marks new-format hashes. Together with md5Length it gives a new hash a total length of
        /// 35 characters.
        /// </summary>
        private const string prefix = "MD5";
        /// <summary>
        /// When true, ComputeMD5HashFromString returns old-format text, and IsOldAlg treats every
        /// hash as old.
        /// </summary>
        private static bool isOnlyOldArg = false;
        private static bool isOnlyOldArgCreating = false;

        private MD5() {
        }

        /// <summary>
        /// Used only in tests
        /// </summary>
        [Obsolete]
        public static bool IsOnlyOldAlgCreating {
            // ReSharper disable ValueParameterNotUsed
            get { return isOnlyOldArgCreating; }
            set {
            }

            // ReSharper restore ValueParameterNotUsed
        }

        /// <summary>
        /// Used only in tests
        /// </summary>
        public static bool IsOnlyOldAlg {
            get { return isOnlyOldArg; }
        }

        /// <summary>
        ///     Generates a digest (a single 32bit word) from a given string.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>A digest as an integer</returns>
        public static uint Digest(string message) {
            // Null and empty input both hash exactly like " ". Without this, null would make
            // Encoding.GetBytes throw.
            if (message == null || message == "") {
                message = " "; // md5 hash doesn't change at all if a message is empty
            }
            // Encoding.Unicode gives UTF-16 little-endian, so each character contributes two
            // bytes. An ASCII character adds a zero high byte.
            return Digest(Encoding.Unicode.GetBytes(message));
        }
        /// <summary>
        ///     Generates a digest (a single 32bit word) from a given binary data.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>A digest as an integer</returns>
        public static uint Digest(byte[] message) {
            // Seed of the fold. An empty byte array returns 0.
            uint digest = 0;

            foreach (byte rawChar in message) {
                // The byte is at most 255, so ~(uint)rawChar always has its top 24 bits set. The
                // four words differ only in their low bits from one byte to the next.
                uint wordA = MD5.magicA | MD5.magicA * ~(uint)rawChar;
                uint wordB = MD5.magicA | MD5.magicB * ~(uint)rawChar;
                uint wordC = 0x88888888 ^ ~(uint)rawChar;
                uint wordD = MD5.magicD ^ (MD5.magicC | ~(uint)rawChar);

                // ^ binds tighter than |, so the shifted digest is XORed with the four words
                // first. The old top bit is then ORed into bit 0, which can set that bit but never
                // clear it.
                digest = (digest << 1) ^ wordA ^ wordB ^ wordC ^ wordD | (digest >> 31);
            }

            return digest;
        }

        /// <summary>
        /// Creates md5 password from the raw string, if it's already md5 - returns the original string
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>A md5hash as an md5 string</returns>
        public static string CreatePassword(string message) {
            if (IsMD5String(message)) {
                return message;
            }
            // This flag only affects strings that are not already in the new format.
            if (isOnlyOldArgCreating) {
                return Digest(message).ToString();
            } else {
                return ComputeMD5HashFromString(message);
            }
        }

        /// <summary>
        /// Generates a md5 string hash from a given string.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>A md5 string hash</returns>
        /// <remarks>Internal salts used to combine the source string with the salts are secret</remarks>
        public static string ComputeMD5HashFromString(string message) {
            if (isOnlyOldArg) {
                return Digest(message).ToString();
            }
            // C# concatenation treats a null message as empty, so null and "" produce the same
            // salted hash.
            string salt = saltBeg + message + saltEnd;
            using (System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create()) {
                // The 16 MD5 bytes become 32 lowercase hex characters. With the prefix, the result
                // is exactly the length IsMD5String accepts.
                return prefix + ToHex(md5Hash.ComputeHash(Encoding.Unicode.GetBytes(salt)), false);
            }
        }

        /// <summary>
        /// Determines whether the specified hash is md5.
        /// </summary>
        /// <param name="hash">The hash.</param>
        /// <returns>
        ///     <c>true</c> if the specified hash is md5; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsMD5String(string hash) {
            if (hash == null) {
                return false;
            }
            // An old decimal digest has at most 10 digits and never starts with the prefix, so
            // only new-format strings match here.
            if (hash.StartsWith(prefix) && (hash.Length == md5Length + prefix.Length)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the specified password matches the hash.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="hash">The hash to check (either old or new).</param>
        /// <returns>
        ///     <c>true</c> if the specified password matches hash; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsRightHash(string password, string hash) {
            if (IsOldAlg(hash)) {
                // The old format is compared as exact decimal text.
                return (Digest(password).ToString() == hash);
            } else {
                return (ComputeMD5HashFromString(password) == hash);
            }
        }

        /// <summary>
        /// Determines whether the specified hash is the md5 for an empty string
        /// </summary>
        /// <param name="hash">The hash.</param>
        /// <returns>
        ///     <c>true</c> if the specified hash is md5 for empty string; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsMD5FromEmptyString(string hash) {
            if (IsOldAlg(hash)) {
                // old algorithm
                if (Equals(hash, null) || hash == "" || hash == Digest("").ToString() || hash == Digest(" ").ToString()) {
                    return true;
                }
                return false;
            } else {
                // new algorithm
                if (hash.Equals(ComputeMD5HashFromString(""), StringComparison.OrdinalIgnoreCase) || hash.Equals(ComputeMD5HashFromString(" "), StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Any hash shorter than 32 characters, or null, is treated as old format. A decimal uint
        /// has at most 10 digits, so it always falls into this branch.
        /// </summary>
        private static bool IsOldAlg(string hash) {
            if (isOnlyOldArg) {
                // Force old algorithm
                return true;
            }
            // new MD5 hash algoritm - much longer string
            if (hash == null || hash.Length < md5Length) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Convert bytes to hex string.
        /// </summary>
        /// <param name="bytes">Byte array</param>
        /// <param name="upperCase">Use uppercase letters</param>
        /// <returns>Hex string</returns>
        public static string ToHex(byte[] bytes, bool upperCase) {
            // Each byte takes exactly two characters.
            var result = new StringBuilder(bytes.Length * 2);

            for (int i = 0; i < bytes.Length; i++) {
                // "x2" pads to two digits, so byte 10 becomes "0a" and every byte keeps the same
                // width.
                result.Append(bytes[i].ToString(upperCase ? "X2" : "x2"));
            }

            return result.ToString();
        }
    }
}
