namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The device's RFID reader for the scripts' "RFID" value (in no part; written from ActionSession): the driver of a
	/// device with a reader makes it (MobileComputer.Rfid). TryLoadRfidReader asks the device for it once and logs
	/// when the device has none.
	/// </summary>
	internal static class RfidAccessing
	{
		private static bool tried;

		public static void TryLoadRfidReader()
		{
			if (tried)
				return;
			tried = true;
			if (CommonDevice.Current == null || CommonDevice.Current.Rfid == null)
				Log.Write("RFID: the device has no reader");
		}
	}
}
