/*
 * Encrypts and decrypts strings with Rijndael in CBC mode and carries the ciphertext as Base64.
 * Both directions derive a 256-bit key from the pass phrase and the fixed salt through
 * PasswordDeriveBytes, and both use the same fixed IV. Text therefore round-trips only when both
 * sides share the pass phrase, salt, IV and key size. A null or empty pass phrase makes both
 * methods return their input unchanged.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Alnotor.Security
{
    public static class Encryptor
    {
        // It is 16 symbols length
        private const string InitVector = "IV_PLACEHOLDER16";

        // This salt should be the same as in JlrConverter
        private const string salt = "SALT_PLACEHOLDER"; 

        // This size of the key (256 bits) is the one used by our code in C#.NET and is the one we should use in Java
        // Otherwise we will get length issues in JCE
        private const int Keysize = 256;

        /// <summary>
        /// Encrypt string using plain key
        /// </summary>
        public static string EncryptString(string plainText, string passPhrase)
        {
            if (string.IsNullOrEmpty(passPhrase))
                return plainText;
            byte[] initVectorBytes = Encoding.UTF8.GetBytes(InitVector);
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, Encoding.UTF8.GetBytes(salt));
            // 256 / 8 = 32 bytes, which makes Rijndael use a 256-bit key.
            byte[] keyBytes = password.GetBytes(Keysize / 8);
            // The block size keeps its default of 128 bits, so the IV must be 16 bytes long.
            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
            using (MemoryStream memoryStream = new MemoryStream())
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
            {
                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                // Writes the final padded block; without this call, memoryStream would lack the
                // last block.
                cryptoStream.FlushFinalBlock();
                byte[] cipherTextBytes = memoryStream.ToArray();
                return Convert.ToBase64String(cipherTextBytes);
            }
        }

        /// <summary>
        /// Decrypt string using plain key
        /// </summary>
        public static string DecryptString(string cipherText, string passPhrase)
        {
            if (string.IsNullOrEmpty(passPhrase))
                return cipherText;
            // Any failure, such as bad Base64 or invalid padding, yields an empty string, which
            // callers cannot tell apart from an empty plain text.
            try
            {
                byte[] initVectorBytes = Encoding.UTF8.GetBytes(InitVector);
                byte[] cipherTextBytes = Convert.FromBase64String(cipherText);
                PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase,Encoding.UTF8.GetBytes(salt));
                byte[] keyBytes = password.GetBytes(Keysize / 8);
                RijndaelManaged symmetricKey = new RijndaelManaged();
                symmetricKey.Mode = CipherMode.CBC;
                ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
                using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                {
                    // Padded plaintext is never longer than the ciphertext, so this buffer is
                    // always large enough.
                    byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                    int decryptedByteCount = 0;
                    int bytesRead;
                    // Read may return fewer bytes than requested, so reading repeats until it
                    // returns 0.
                    while ((bytesRead = cryptoStream.Read(plainTextBytes, decryptedByteCount, plainTextBytes.Length - decryptedByteCount)) > 0)
                        decryptedByteCount += bytesRead;
                    // Only decryptedByteCount bytes are decoded, which drops the unused tail of
                    // the buffer.
                    return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                }
            }
            catch
            {
                // Ignore all exceptions
                return "";
            }
        }
    }
}
