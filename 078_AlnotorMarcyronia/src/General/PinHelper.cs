/*
 * Encrypts and decrypts a PIN with Windows DPAPI at machine scope and returns Base64 text. Both
 * directions pass the same entropy array, which Unprotect needs to match what Protect used.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Alnotor.Marcyronia.General
{
    public static class PinHelper
    {
        private static byte[] Entropy = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        public static string EncodePin(string originalPin)
        {
            // Null or empty input gives the empty string, and DecodePin maps that back to the
            // empty string.
            if (string.IsNullOrEmpty(originalPin))
            {
                return "";
            }
            return Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(Encoding.UTF8.GetBytes(originalPin), Entropy, DataProtectionScope.LocalMachine));
        }

        public static string DecodePin(string encodedPin)
        {
            if (string.IsNullOrEmpty(encodedPin))
            {
                return "";
            }
            // Throws FormatException on non-Base64 input and CryptographicException if the blob
            // was protected on another machine or with other entropy.
            var bts = System.Security.Cryptography.ProtectedData.Unprotect(Convert.FromBase64String(encodedPin), Entropy, DataProtectionScope.LocalMachine);
            return Encoding.UTF8.GetString(bts);
        }
    }
}
