/*
 * Gives 32-bit hashes: objects and strings use GetHashCode cast to unsigned, with null or empty
 * giving 0, while byte arrays and memory ranges use FNV1a.
 */
using System;

namespace Alnotor
{
	public static class Hash
	{
		public static UInt32 Get(object objObject)
		{
			if (objObject == null)
				return 0;
			return (UInt32) objObject.GetHashCode();
		}

		public static UInt32 Get(IntPtr p, Int32 nSize)
		{
			return FNV1a.Get(p, nSize);
		}

		public static UInt32 Get(string str)
		{
			if (String.IsNullOrEmpty(str))
				return 0;
			return (UInt32) str.GetHashCode();
		}

		public static UInt32 Get(byte[] bBuffer)
		{
			return FNV1a.Get(bBuffer);
		}
	}
}
