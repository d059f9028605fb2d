/*
 * Computes 32-bit FNV-1a hashes of byte arrays, UTF-16 strings, raw memory spans or an object's
 * in-memory bytes. The object overload reaches the object's address through a weak GCHandle, works
 * out where its data starts and how many bytes it spans, then copies that span into a buffer and
 * hashes it like a byte array.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Alnotor.Warehouse.Compact
{
    public class FNV1a
    {
        public static uint Get (object objObject)
        {
            if (objObject == null)
                return 0;

            GCHandle hObject = GCHandle.Alloc(objObject, GCHandleType.Weak);

            while (true)
            {
                try
                {
                    IntPtr p = GCHandle.ToIntPtr(hObject);
                    p = Marshal.ReadIntPtr(p);

                    int nSize = 0;

                    if (objObject is string)
                    {
                        // For a string, the character count sits after the method table pointer
                        // and a 4-byte field, and the characters start 4 bytes after it.
                        Int64 nOffset = IntPtr.Size + 4;
                        nSize = Marshal.ReadInt32(p, (int)nOffset) * sizeof(char);
                        nOffset += p.ToInt64() + 4;
                        p = new IntPtr(nOffset);

                    }
                    else
                    {
                        // For other objects the size is the int at offset 4 of the method-table
                        // pointer, less two pointer sizes, and hashing starts right after the
                        // method-table pointer.
                        nSize = Marshal.ReadInt32(Marshal.ReadIntPtr(p), 4);
                        nSize -= 2 * IntPtr.Size;

                        Int64 nOffset = p.ToInt64() + IntPtr.Size;
                        p = new IntPtr(nOffset);
                    }

                    uint nHash = Get(p, nSize);

                    hObject.Free();

                    return nHash;
                }
                catch (Exception ex)
                {
                    // The handle is freed here as well before the exception is rethrown, so no
                    // handle stays allocated on failure.
                    Log.Write(ex);
                    if (hObject.IsAllocated)
                    {
                        hObject.Free();
                    }
                    throw;
                }
            }
        }

        public static uint Get (IntPtr p, int nSize)
        {
            byte[] bBuffer = new byte[nSize];
            Marshal.Copy(p, bBuffer, 0, bBuffer.Length);
            return Get(bBuffer);
        }

        public static uint Get (string str)
        {
            // Encoding.Unicode gives UTF-16 little-endian, so "A" hashes the bytes 0x41, 0x00.
            return Get (Encoding.Unicode.GetBytes(str));
        }

        public static uint Get (byte[] bBuffer)
        {
            // FNV-1a starts from the 32-bit offset basis, then XORs in each byte and multiplies by
            // the FNV prime, wrapping on overflow; an empty array returns the offset basis
            // unchanged.
            uint nHashValue = 2166136261;

            foreach (byte b in bBuffer)
            {
                nHashValue ^= b;
                unchecked
                {   
                    nHashValue *= 16777619;
                }
            }

            return nHashValue;
        }
    }
}
