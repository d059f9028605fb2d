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
    public abstract class BluetoothInterface : IDisposable
    {
        private ManualResetEvent stopDiscovery;

        /// <summary>The devices with an open connection, by address (the printer choice closes them all when it leaves).</summary>
        public static readonly Dictionary<string, BluetoothDevice> connectedDevices = new Dictionary<string, BluetoothDevice>();

        public abstract bool Enabled { get; }

        public abstract bool Enable();

        public abstract bool Disable();

        public abstract BluetoothDevice GetDevice(string url);

        protected abstract List<BluetoothDevice> DiscoverDevices(int maxDevices, BluetoothDiscoveryCallback onDeviceFound, WaitHandle stopEvent);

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
    }
}
