/*
 * Picks the RFID reader for the device: this UART-based reader when the device's UHF UART module
 * is present, or the null reader otherwise.
 */
using Alnotor.Compact.Hardware.DorvaTor;
using MelleVia;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Dorvator
{
	public class DorvatorRfidReader : DorvatorRfidReaderUART
	{
		public static RfidReader GetReader()
		{
			if (CheckReader())
				return new DorvatorRfidReader();
			return new MobileComputer.NullRfidReader();
		}

		static bool? hasRfid = null;
		/// <summary>
		/// Uses the cached hasRfid answer when it holds a value; otherwise returns true exactly
		/// when the SDK's UART singleton is non-null.
		/// </summary>
		public static bool CheckReader()
		{
			if (hasRfid.HasValue)
				return hasRfid.Value;
			if (Com.Rscja.Deviceapi.RFIDWithUHFUART.Instance == null)
				return false;
			return true;
		}
	}
}
