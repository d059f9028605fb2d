/*
 * Hashes data with FNV-1a: strings by their UTF-16 bytes, byte arrays and unmanaged ranges
 * directly, and arbitrary objects by copying the bytes their memory layout spans and hashing that
 * copy. Every path ends in the byte-array overload; the object path returns 0 for null, or logs
 * and returns 0 on any exception.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
	public class FNV1a
	{
		public static UInt32 Get(Object objObject)
		{
			if (objObject == null)
				return 0;

			GCHandle pHandle = GCHandle.Alloc(objObject, GCHandleType.Weak);
			// The loop body runs once, because both the try and the catch return.
			do
			{
				try
				{
					IntPtr pPtr = GCHandle.ToIntPtr(pHandle);
					pPtr = Marshal.ReadIntPtr(pPtr);

					Int32 nSize = 0;

					if (objObject is String)
					{
						long x = IntPtr.Size + 4; // m_stringLength
						nSize = Marshal.ReadInt32(pPtr, (int) x) * sizeof(char);
						x += pPtr.ToInt64() + 4;  // m_firstChar
						pPtr = new IntPtr(x);
					}
					else
					{
						IntPtr pTypeHandle = Marshal.ReadIntPtr(pPtr);
						nSize = Marshal.ReadInt32(pTypeHandle, 4);      // GetBaseSize
						nSize -= (2 * IntPtr.Size);                     // Reduce size: pointer to sync block index and to method table

						long x = pPtr.ToInt64() + IntPtr.Size;          // Go to first field
						pPtr = new IntPtr(x);
					}

					UInt32 nHash = Get(pPtr, nSize);
					pHandle.Free();

					return nHash;
				}
				catch (Exception exception)
				{
					Alnotor.Log.Write(exception);
					if (pHandle.IsAllocated)
						pHandle.Free();
					return 0;
				}

			} while (true);
		}

		public static UInt32 Get(IntPtr p, Int32 nSize)
		{
			byte[] bBuffer = new byte[nSize];
			Marshal.Copy(p, bBuffer, 0, bBuffer.Length);

			return Get(bBuffer);
		}

		public static UInt32 Get(string str)
		{
			// Encoding.Unicode yields UTF-16 little-endian, so "A" hashes the two bytes 0x41,
			// 0x00.
			return Get(System.Text.Encoding.Unicode.GetBytes(str));
		}

		public static UInt32 Get(byte[] bBuffer)
		{
			const UInt32 dwOffsetBasis = 2166136261;
			const UInt32 dwPrime = 16777619;

			UInt32 dwHash = dwOffsetBasis;

			foreach (byte b in bBuffer)
			{
				// XOR comes before the multiply, the FNV-1a order; an empty buffer returns the
				// offset basis 2166136261 unchanged.
				dwHash ^= b;
				dwHash *= dwPrime;
			}
			
			return dwHash;
		}
	}
}
