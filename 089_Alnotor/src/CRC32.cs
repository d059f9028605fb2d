/*
 * Computes a 32-bit cyclic redundancy check over a byte array, or over a string's ASCII bytes,
 * using a 256-entry lookup table that the static constructor fills once before any call.
 */
using System;

namespace Alnotor
{
	public class CRC32
	{
		private static UInt32[]	_crcTable;

		static CRC32()
		{
			_crcTable = new UInt32[256];

			for (UInt32 dwCounter = 0; dwCounter < _crcTable.Length; dwCounter++)
			{
				UInt32 dwCrc = dwCounter;
				for (int nCounter = 0; nCounter < 8; nCounter++)
				{
					dwCrc = ((dwCrc & 1) == 1) ? (0xEDB88320 ^ (dwCrc >> 1)) : (dwCrc >> 1);
				}
				
				_crcTable[dwCounter] = dwCrc;
			}
		}

		public static UInt32 GetCRC(string str)
		{
			return GetCRC(System.Text.Encoding.ASCII.GetBytes(str));
		}

		public static UInt32 GetCRC(byte[] bBuffer)
		{
			// The register starts at all ones and is inverted on return, so an empty buffer gives
			// 0.
			UInt32	dwCrc = 0xFFFFFFFF;
		
			foreach (byte b in bBuffer)
				dwCrc = _crcTable[(dwCrc ^ b) & 0xFF] ^ (dwCrc >> 8);
		
			return dwCrc ^ 0xFFFFFFFF;
		}
	}
}
