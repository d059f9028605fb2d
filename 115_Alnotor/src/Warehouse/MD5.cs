/*
 * Computes a 32-bit value from a string or byte array by folding each byte, in order, into a
 * running hash mixed with four fixed seeds. The string overload hashes the string's UTF-16 bytes.
 */
using System.Text;
using System.Data.SQLite;
using System.Data;
using System.Data.Common;
using Alnotor.Warehouse.SQLite;
using Alnotor.DataCollection.WLTable;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Утилита вычисляющая 32-битный хэш
    /// </summary>
    [ComVisible(false)]
    public sealed class MD5
    {
        private MD5() { }

        public static uint Digest(string message)
        { return Digest(Encoding.Unicode.GetBytes(message)); }

        public static uint Digest(byte[] message)
        {
            uint A = 0x1234567;
            uint B = 0x89ABCDEF;
            uint C = 0xFEDCBA98;
            uint D = 0x76543210;

            // Input with no bytes skips the loop and returns 0.
            uint hash = 0;

            foreach (byte chunk in message)
            {
                uint F = (A & B) | (A * ~(uint)chunk);
                uint G = (A & B) | (B * ~(uint)chunk);
                uint H = D ^ C ^ ~(uint)chunk;
                uint I = D ^ (C | ~(uint)chunk);

                // The operator precedence makes this (hash << 1 ^ F ^ G ^ H ^ I) | (hash >> 31),
                // so the top bit wraps around to bit 0 as in a one-bit left rotation.
                hash = (hash << 1) ^ F ^ G ^ H ^ I | hash >> 31;
            }

            return hash;
        }
    }
}
