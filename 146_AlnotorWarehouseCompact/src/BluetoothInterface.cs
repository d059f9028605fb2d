using System;
using System.Collections.Generic;
using System.Threading;
using Symbol.WPAN.Bluetooth;
using Symbol.WPAN;
using System.IO;

namespace Alnotor.Warehouse.Compact
{
    public class SymbolBluetoothDevice : BluetoothDevice, IMobileDevice
    {
        private Symbol.WPAN.Bluetooth.RemoteDevice device;

        public SymbolBluetoothDevice(Symbol.WPAN.Bluetooth.RemoteDevice device) : base("bt://" + device.Name + "@" + device.Address)
        {
            this.device = device;
        }

        public SymbolBluetoothDevice(string url)
            : base(url)
        {
            // Both checks run before any RemoteDevice is created: a failed static stack
            // initialization and a stack with no local COM ports each fail fast with
            // InvalidOperationException.
            if (SymbolBluetoothInterface.Bluetooth == null)
                throw new InvalidOperationException("Bluetooth initialization error.  See error log.");

            if (SymbolBluetoothInterface.Bluetooth.LocalComPorts.Length == 0)
                throw new InvalidOperationException("All COM ports are buzy.");

            device = new Symbol.WPAN.Bluetooth.RemoteDevice(Name, AddressString, 1u);
        }

        public override Stream Connect()
        {
            // Pairing is tried without a PIN first and, if that throws, again with the PIN from
            // GetPin; a second failure is only logged, so Connect still returns a stream for an
            // unpaired device.
            if (!device.IsPaired)
            {
                try
                {
                    device.Pair();
                    Log.Write("paired");
                }
                catch 
                {
                    try
                    {
                        string useThePin = GetPin();

                        device.Pair(useThePin);
                    }
                    catch (Exception e)
                    {
                        Log.Write("not paired", e);
                    }
                }
            }

            // Dumps the device state with a "1" prefix, so these lines can be told apart from the
            // "2"-prefixed dump taken on each Write.
            Log.Write("1 Address:" + device.Address);
            Log.Write("1 ClassOfDevice:" + device.ClassOfDevice.MajorClass + "." + device.ClassOfDevice.MinorClass);
            Log.Write("1 IsComPortOpened:" + device.IsComPortOpened);
            Log.Write("1 IsPaired:" + device.IsPaired);
            Log.Write("1 LocalComPort:" + device.LocalComPort);
            Log.Write("1 Name:" + device.Name);
            Log.Write("1 RFCOMMPort:" + device.RFCOMMPort);
            Log.Write("1 ServiceName:" + device.ServiceName);

            return new BluetoothStream(this);
        }

        public override bool HardwareCheckConnection()
        {
            return true;
        }
        
        ~SymbolBluetoothDevice()
        {
        }

        /// <summary>
        /// Packs the major class into the upper 16 bits and the minor class into the lower bits;
        /// for example, major 0x0600 and minor 0x0080 give 0x06000080. It yields 0 when there is no
        /// device or no class information.
        /// </summary>
        public uint ClassOfDevice
        {
            get 
            {
                if (device == null)
                    return 0;

                if (device.ClassOfDevice == null)
                    return 0;

                uint COD;

                COD = (uint)device.ClassOfDevice.MajorClass;
                COD = (COD << 16);
                COD = COD | (uint)device.ClassOfDevice.MinorClass;

                return COD;
            }
        }

        /// <summary>
        /// A pass-through stream that keeps only the owning device and resolves the shared COM port
        /// stream on each call, so it reads and writes whichever port the device reports at that
        /// moment.
        /// </summary>
        private class BluetoothStream : Stream
        {
            private SymbolBluetoothDevice device;

            public BluetoothStream(SymbolBluetoothDevice device)
            {
                this.device = device;
            }

            public override bool CanRead
            {
                get { return true; }
            }

            public override bool CanSeek
            {
                get { return false; }
            }

            public override bool CanWrite
            {
                get { return true; }
            }

            public override void Flush()
            {                
            }

            /// <summary>
            /// A serial link has no length or position, so both report -1 rather than throwing,
            /// while Seek, SetLength and setting Position throw NotSupportedException.
            /// </summary>
            public override long Length
            {
                get { return -1; }
            }

            public override long Position
            {
                get { return -1; }
                set { throw new NotSupportedException(); }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                // The first Read or Write for a port opens it; later calls, from any device on the
                // same port, reuse that FileStream.
                var stream = SymbolBluetoothInterface.GetComPortStream(device.device.LocalComPort);
                return stream.Read(buffer, offset, count);
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                // Logs the full device state before every write, so each Write adds eight log
                // entries.
                Log.Write("2 Address:" + device.device.Address);
                Log.Write("2 ClassOfDevice:" + device.device.ClassOfDevice.MajorClass + "." + device.device.ClassOfDevice.MinorClass);
                Log.Write("2 IsComPortOpened:" + device.device.IsComPortOpened);
                Log.Write("2 IsPaired:" + device.device.IsPaired);
                Log.Write("2 LocalComPort:" + device.device.LocalComPort);
                Log.Write("2 Name:" + device.device.Name);
                Log.Write("2 RFCOMMPort:" + device.device.RFCOMMPort);
                Log.Write("2 ServiceName:" + device.device.ServiceName);

                var stream = SymbolBluetoothInterface.GetComPortStream(device.device.LocalComPort);
                stream.Write(buffer, offset, count);
                // Flushed right after each write so the bytes go out to the port at once; this
                // wrapper's own Flush does nothing.
                stream.Flush();
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
            }

            /// <summary>
            /// Disposing this wrapper leaves the shared port stream open; it is closed only by
            /// SymbolBluetoothInterface.Dispose.
            /// </summary>
            ~BluetoothStream()
            {
                this.Dispose(true);
            }
        }
    }

    public class SymbolBluetoothInterface : BluetoothInterface
    {
        /// <summary>
        /// Null when the stack failed to initialize in the static constructor; each member here
        /// that uses it checks for that first.
        /// </summary>
        private static Symbol.WPAN.Bluetooth.Bluetooth bluetooth;
        /// <summary>
        /// Keyed by local COM port number and guarded by the lock on typeof(SymbolBluetoothDevice),
        /// which GetComPortStream and Dispose both take.
        /// </summary>
        private static Dictionary<int, Stream> comStreams = new Dictionary<int, Stream>();

        public SymbolBluetoothInterface()
        {
        }

        static SymbolBluetoothInterface()
        {
            try
            {
                // A failure here is logged and leaves the field null instead of making the type
                // initializer throw, so callers get the null checks and "initialization error"
                // exceptions instead.
                bluetooth = new Symbol.WPAN.Bluetooth.Bluetooth();
            }
            catch (Exception e)
            {
                Log.Write("Alnotor.Compact.Core.Symbol.BluetoothInterface", e);    
            }
        }

        public static Symbol.WPAN.Bluetooth.Bluetooth Bluetooth
        {
            get { return bluetooth; }
        }

        public static Stream GetComPortStream(int portNumber)
        {
            lock (typeof(SymbolBluetoothDevice))
            {
                Stream stream;
                if (comStreams.TryGetValue(portNumber, out stream))
                    return stream;
                // Opens the port by device name with shared read/write access; for example, port 5
                // gives "COM5:". If opening throws, nothing is cached, and the next call tries
                // again.
                stream = new FileStream("COM" + portNumber + ":", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                comStreams[portNumber] = stream;
                return stream;
            }
        }

        public override bool Enabled
        {
            get
            {
                return bluetooth != null && bluetooth.IsEnabled;
            }       
        }

        public override bool Enable()
        {
            // The flag is fixed, so only the Enable branch runs; the result is the stack's
            // IsEnabled afterwards, or false when the stack is missing.
            bool enable = true;
            if (bluetooth != null)
            {
                if (enable)
                {
                    bluetooth.Enable();
                }
                else
                {
                    bluetooth.Disable();
                }
            }
            return bluetooth != null && bluetooth.IsEnabled;
        }

        public override bool Disable()
        {
            // Here only Disable runs, and the return value is still IsEnabled, so false means the
            // radio is now off and true means it stayed on.
            bool enable = false;
            if (bluetooth != null)
            {
                if (enable)
                {
                    bluetooth.Enable();
                }
                else
                {
                    bluetooth.Disable();
                }
            }
            return bluetooth != null && bluetooth.IsEnabled;
        }

        public override BluetoothDevice GetDevice(string url)
        {
            if (bluetooth == null)
                throw new InvalidOperationException("Bluetooth initialization error.  See error log.");
            return new SymbolBluetoothDevice(url);
        }

        /// <summary>
        /// Starts no new inquiry: it walks the stack's RemoteDevices collection, checks stopEvent
        /// without waiting before each entry, and returns the devices collected so far once it is
        /// signaled.
        /// </summary>
        protected override List<BluetoothDevice> DiscoverDevices(int maxDevices, BluetoothDiscoveryCallback onDeviceFound, WaitHandle stopEvent)
        {
            if (bluetooth == null)
                throw new InvalidOperationException("Bluetooth initialization error.  See error log.");

            var devices = new List<BluetoothDevice>();

            for (int i = 0; i < bluetooth.RemoteDevices.Length; i++)
            {
                // Check if discovery should be aborted due to timeout.
                if (stopEvent.WaitOne(0, false))
                    return devices;

                var device = bluetooth.RemoteDevices[i];
                // A device is kept if it matches any one of three fixed class values; each kept
                // device is added to the result and reported through onDeviceFound when a callback
                // is given.
                if ((int)device.ClassOfDevice.MajorClass == 0x0600 ||
                    (int)device.ClassOfDevice.MinorClass == 0x2F80 ||
                    (int)device.ClassOfDevice.MajorClass == 0x0FFFFFFF)
                {
                    var bt = new SymbolBluetoothDevice(device);
                    devices.Add(bt);
                    if (onDeviceFound != null)
                        onDeviceFound(bt);
                }
            }

            return devices;
        }

        public void Dispose()
        {
            lock (typeof(SymbolBluetoothDevice))
            {
                // Closes every port stream opened through GetComPortStream, under the same lock
                // that guards their creation.
                foreach (var stream in comStreams.Values)
                    stream.Close();
            }
        }
    }
}
