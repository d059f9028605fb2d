// Stand-in for the Windows Mobile shared-source Bluetooth library's radio as the drivers use it (the client's
// BluetoothInterface over the Microsoft Bluetooth stack, which these machines lack): a radio that is off and cannot be
// switched on, so it finds no device.
using System.Collections.Generic;
using System.Threading;
using Alnotor.Warehouse.Compact;

namespace Microsoft.WindowsMobile.SharedSource.Bluetooth
{
	public class BluetoothInterface : Alnotor.Warehouse.Compact.BluetoothInterface
	{
		public override bool Enabled
		{
			get { return false; }
		}

		public override bool Enable()
		{
			return false;
		}

		public override bool Disable()
		{
			return true;
		}

		public override BluetoothDevice GetDevice(string url)
		{
			return null;
		}

		public override List<BluetoothDevice> DiscoverDevices(int maxDevices, BluetoothDiscoveryCallback onDeviceFound, WaitHandle stopEvent)
		{
			return new List<BluetoothDevice>();
		}
	}
}
