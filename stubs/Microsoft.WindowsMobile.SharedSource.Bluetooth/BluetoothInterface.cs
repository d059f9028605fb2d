// Stand-in for the Windows Mobile shared-source Bluetooth library (Microsoft.WindowsMobile.SharedSource.Bluetooth,
// over the Microsoft Bluetooth stack), as the CE drivers use it: the client's BluetoothInterface for the device's
// radio. No radio is attached to these machines: Enable and Disable switch the radio's mode; no device is in range,
// so a discovery finds none.
using System;
using System.Collections.Generic;
using System.Threading;
using Alnotor.Warehouse.Compact;

namespace Microsoft.WindowsMobile.SharedSource.Bluetooth
{
    public class BluetoothInterface : Alnotor.Warehouse.Compact.BluetoothInterface
    {
        private static bool radioOn;

        public override bool Enabled
        {
            get { return radioOn; }
        }

        public override bool Enable()
        {
            radioOn = true;
            return true;
        }

        public override bool Disable()
        {
            radioOn = false;
            return true;
        }

        public override BluetoothDevice GetDevice(string url)
        {
            return null;
        }

        protected override List<BluetoothDevice> DiscoverDevices(int maxDevices, BluetoothDiscoveryCallback onDeviceFound, WaitHandle stopEvent)
        {
            return new List<BluetoothDevice>();
        }

        public new virtual void Dispose()
        {
            base.Dispose();
        }
    }
}

// The same library as 122's Intermec driver names it, under the client's namespace (its `using Alnotor.Compact.Core.Microsoft`).
namespace Alnotor.Compact.Core.Microsoft.WindowsMobile.SharedSource.Bluetooth
{
    public class BluetoothInterface : global::Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface
    {
    }
}
