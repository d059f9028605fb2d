using System;
using System.Net;

namespace Alnotor.Warehouse.Compact.Network
{
    public static class Common
    {
			/// <summary>
			/// Returns a copy of bBuffer from nIndex up to nLength
			/// </summary>
			public static byte[] Compress(byte[] bBuffer, int nIndex, int nLength)
			{    
				// Copies nLength minus nIndex bytes, so nLength acts as an end index, not a count.
				byte[] bResult = new byte[nLength - nIndex];
				 Array.Copy(bBuffer, nIndex, bResult, 0, bResult.Length);
				 return bResult;
			}

			public static int GetPathMTU(IPAddress address)
			{
					return GetPathMTU(address, 5000);
			}

			public static int GetPathMTU(IPAddress address, int nTimeout)
			{
					// Always 1450; address and timeout are not used.
					return 1450;
			}
    }
}
