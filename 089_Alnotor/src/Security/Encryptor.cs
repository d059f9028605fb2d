/*
 * Encrypts and decrypts strings with Rijndael in CBC mode. The key is derived from a passphrase
 * and a fixed salt, and the initialization vector is fixed. Encrypted text travels as Base64. An
 * empty passphrase makes both methods return their input unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Alnotor.Security
{
    public static class Encryptor
    {
        // Key size of the encryption algorithm in bits; divided by 8 below to get the number of bytes.
        private const int Keysize = 256;
        // Initialization vector; the 16 characters give the 16 bytes of the cipher block.
        private const string InitVector = "k5hfdoekflnywn5h";
        // Salt value for the PasswordDeriveBytes calls.
        private const string salt = "SALT-PLACEHOLDER";

        /// <summary>
        /// Derives a 32-byte key from the passphrase and encrypts the UTF-8 bytes. Padding fills
        /// the last block, so a 5-byte text gives 16 bytes of ciphertext and 24 Base64 characters.
        /// </summary>
        public static string EncryptString(
            string plainText,
            string passPhrase
        )
        {
            // An empty passphrase returns the plain text as is, so the result is not Base64 in
            // that case.
            if (string.IsNullOrEmpty(passPhrase))
                return plainText;

            byte[]
                initVector = Encoding.UTF8.GetBytes(InitVector),
                plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, Encoding.UTF8.GetBytes(salt));
            // Key derivation is deterministic, so the same passphrase always gives the same key,
            // which DecryptString relies on.
            byte[] keyBytes = password.GetBytes(Keysize / 8);
            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVector);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    // Writes the final padded block; the buffer is read only after this call,
                    // otherwise the last block would be missing.
                    cryptoStream.FlushFinalBlock();

                    return Convert.ToBase64String(memoryStream.ToArray());
                }
            }
        }

        /// <summary>
        /// Reverses EncryptString with the same derived key and initialization vector. Bad Base64,
        /// a wrong passphrase or broken padding all return an empty string instead of throwing.
        /// </summary>
        public static string DecryptString(
            string cipherText,
            string passPhrase
        )
        {
            if (string.IsNullOrEmpty(passPhrase))
                return cipherText;

            try
            {
                byte[]
                    initVector = Encoding.UTF8.GetBytes(InitVector),
                    cipherTextBytes = Convert.FromBase64String(cipherText);

                PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, Encoding.UTF8.GetBytes(salt));
                byte[] keyBytes = password.GetBytes(Keysize / 8);
                RijndaelManaged symmetricKey = new RijndaelManaged();
                symmetricKey.Mode = CipherMode.CBC;
                ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVector);

                using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        // Plain text is never longer than its padded ciphertext, so a buffer of
                        // the ciphertext's length can hold it.
                        byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                        int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

                        return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                    }
                }
            }
            catch
            {
                // Any failure is reported only as an empty string, which cannot be told apart from
                // an encrypted empty text.
                return "";
            }
        }
    }
}
