using System;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// A device's Bluetooth radio (MobileComputer.Bluetooth; null on a device without one). The driver's
    /// subclass switches it and finds the devices; the asynchronous discovery the printer selection uses
    /// runs DiscoverDevices on a background thread until it ends or DiscoverStop is called. Written from its
    /// callers.
    /// </summary>
    public class BluetoothInterface : IDisposable
    {
        private ManualResetEvent stopDiscovery;

        /// <summary>The devices with an open connection, by address (the printer choice closes them all when it leaves).</summary>
        public static readonly Dictionary<string, BluetoothDevice> connectedDevices = new Dictionary<string, BluetoothDevice>();

        // The Android drivers create this class itself (the device's own radio): with no Bluetooth stack to reach
        // here it stays off and finds no device.
        public virtual bool Enabled { get { return false; } set { if (value) Enable(); else Disable(); } }

        public virtual bool Enable() { return false; }

        public virtual bool Disable() { return false; }

        public virtual BluetoothDevice GetDevice(string url) { return null; }

        protected virtual List<BluetoothDevice> DiscoverDevices(int maxDevices, BluetoothDiscoveryCallback onDeviceFound, WaitHandle stopEvent) { return DiscoverDevices(maxDevices, true, true, true, onDeviceFound, stopEvent); }

        public void DiscoverDevicesAsync(BluetoothDiscoveryCallback onDeviceFound, BluetoothDiscoveryCompleteCallback onCompleted)
        {
            DiscoverStop();
            ManualResetEvent stop = new ManualResetEvent(false);
            stopDiscovery = stop;
            Thread thread = new Thread(delegate ()
            {
                try
                {
                    DiscoverDevices(int.MaxValue, onDeviceFound, stop);
                }
                catch (Exception ex)
                {
                    Log.Write("BluetoothInterface.DiscoverDevicesAsync", ex);
                }
                finally
                {
                    if (onCompleted != null)
                        onCompleted();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void DiscoverStop()
        {
            ManualResetEvent stop = stopDiscovery;
            stopDiscovery = null;
            if (stop != null)
                stop.Set();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            DiscoverStop();
        }

        /// <summary>The discovery of 152's CP30 driver, which also says whether authenticated, remembered and unknown
        /// devices are wanted (the plain discovery wants all three).</summary>
        protected virtual List<BluetoothDevice> DiscoverDevices(int maxDevices, bool authenticated, bool remembered, bool unknown, BluetoothDiscoveryCallback onDeviceFound, WaitHandle stopEvent) { return new List<BluetoothDevice>(); }
    }
}
