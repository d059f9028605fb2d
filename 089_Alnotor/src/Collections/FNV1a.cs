/*
 * Computes 32-bit FNV-1a hashes of byte arrays, UTF-16 strings, raw memory or an object's
 * in-memory bytes. Every overload ends in the byte-array version: the object overload finds the
 * object's data through a GC handle, copies it out through the pointer overload, and hashes that
 * copy.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Alnotor.Collections
{
    public class FNV1a {

        public static uint Get(object objObject)
        {
            if (objObject == null)
                return 0;

            // The handle gives the object's address, and it is freed on both the success and
            // failure paths.
            GCHandle gch = GCHandle.Alloc(objObject, GCHandleType.Weak);
            // The body returns or rethrows on its first pass, so this loop runs once.
            while (true)
            {
                try
                {
                    IntPtr intPtr = GCHandle.ToIntPtr(gch);
                    intPtr = Marshal.ReadIntPtr(intPtr);
                    int nDataLength = 0;
                    if (objObject is string)
                    {
                        // Example: with 8-byte pointers, the character count is read at offset 12
                        // and the characters start at offset 16.
                        long nStringCountLength = IntPtr.Size + 4;
                        nDataLength = Marshal.ReadInt32(intPtr, (int)nStringCountLength) * sizeof(char);
                        long nStringStartOffset = intPtr.ToInt64() + 4 + nStringCountLength;
                        intPtr = new IntPtr(nStringStartOffset);
                    }
                    else
                    {
                        // The size is read through the object's type pointer, then reduced by two
                        // pointer widths.
                        nDataLength = Marshal.ReadInt32(Marshal.ReadIntPtr(intPtr), 4);
                        nDataLength -= IntPtr.Size * 2;
                        long nStringStartOffset = intPtr.ToInt64() + IntPtr.Size;
                        intPtr = new IntPtr(nStringStartOffset);
                    }
                    uint hash = Get(intPtr, nDataLength);
                    gch.Free();
                    return hash;
                }
                catch (System.Exception ex)
                {
                    Log.Write(ex);
                    if (gch.IsAllocated)
                        gch.Free();
                    // Each failure is logged, then passed on to the caller.
                    throw;
                }
            }
        }

        public static uint Get(IntPtr p, int nSize)
        {
            // A size of zero hashes to the offset basis, and a negative size throws when the array
            // is allocated.
            byte[] byteArray = new byte[nSize];
            Marshal.Copy(p, byteArray, 0, byteArray.Length);
            return Get(byteArray);
        }

        public static uint Get(string str)
        {
            // Each character adds two little-endian bytes to the hash.
            var b = Encoding.Unicode.GetBytes(str);
            return Get(b);
        }

        public static uint Get(byte[] bBuffer)
        {
            // An empty buffer returns this basis unchanged, and the uint multiply below wraps
            // modulo 2^32 because it runs unchecked by default.
            uint hash = 2166136261;
            foreach (byte b in bBuffer)
            {
                hash = hash ^ b; // note: the order of the xor and * operators matters.
                hash = hash * 16777619; // Multiply by the 32 bit FNV magic prime mod 2^32 
            }

            return hash;
        }
    }
}
