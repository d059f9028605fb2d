// Stand-in for the Windows Mobile shared-source Bluetooth library as the client's drivers carry it (namespace
// Alnotor.Compact.Core.Microsoft.WindowsMobile.SharedSource.Bluetooth; 122's IntermecMobileComputer creates it as its
// Bluetooth): the Microsoft Bluetooth stack of the terminal, which these machines lack. It plays a terminal whose radio
// is off and cannot be switched on: no device is found.
using System.Collections.Generic;
using System.Threading;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Microsoft.WindowsMobile.SharedSource.Bluetooth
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
