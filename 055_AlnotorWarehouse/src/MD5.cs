using System;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Computes a 32-bit message digest.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public sealed class MD5
	{
		private MD5() {}
		
		/// <summary>
		/// Returns message digest for the string specified.
		/// String is encoded using Unicode and resulting byte array is used to run the algorythm.
		/// </summary>
		public static uint Digest(string message)
		{
			// UTF-16 little-endian is used, so each char gives two bytes. "ab" hashes 4 bytes. A
			// null string throws in GetBytes.
			return Digest(System.Text.Encoding.Unicode.GetBytes(message));
		}
		
		/// <summary>
		/// Returns message digest for the specified array of bytes.
		/// </summary>
		public static uint Digest(byte[] message)
		{
			// Initialize all four constants
			uint prime = 0x01234567u;
			uint p = 0x89ABCDEFu;
			uint fa = 0xFEDCBA98u;
			uint gs = 0x76543210u;

			// Digest state
			uint state = 0;

			// Current byte
			byte b;

			// An empty array never enters the loop, so the result is 0.
			foreach(byte _b in message)
			{
				b = _b;

				// Compute next p, s, x, and y states
				uint px = prime & p | prime * ~((uint)b);
				uint py = prime & p | p * ~((uint)b);
				uint pz = fa ^ gs ^ ~((uint)b);
				uint pw = gs ^ (fa | ~((uint)b));

				// Add in changes using a circular left shift of one bit
				state = (state << 1) ^ px ^ py ^ pz ^ pw | (state >> 31);
			}

			// Return final result
			return state;
		}
	}
}
