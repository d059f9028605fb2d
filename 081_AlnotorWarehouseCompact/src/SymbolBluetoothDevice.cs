/*
 * Wraps a Symbol Bluetooth remote device as a BluetoothDevice whose Connect returns a Stream over
 * the device's serial link. ConnectInternal does the pairing and port opening. It first waits for
 * the static discovery flag in SymbolBluetoothInterface. The stream calls it again before every
 * read and write, so a closed port is reopened on demand. The nested stream passes reads and
 * writes to the RemoteDevice with its own timeouts. When disposed, it closes the port and unpairs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;
using Alnotor;

using Symbol.Fusion;
using Symbol.WPAN.Bluetooth;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Compact
{
    public class SymbolBluetoothDevice : BluetoothDevice, IMobileDevice
    {
        private RemoteDevice device;

        public SymbolBluetoothDevice(RemoteDevice device) : base("bt://"+device.Name + "@" + device.Address)
        {
            this.device = device;
        }

        /// <summary>
        /// Fails early when the Symbol stack did not initialize or offers no local COM ports,
        /// disposing the base first. Otherwise it builds a RemoteDevice from the base's Name and
        /// AddressString.
        /// </summary>
        public SymbolBluetoothDevice(string url) : base(url)
        {
            if (SymbolBluetoothInterface.Bluetooth == null)
            { // Bluetooth is not available on this device
                base.Dispose();
                throw new InvalidOperationException(LR.Get("Bluetooth is unavailable!"));
            }

            if (SymbolBluetoothInterface.Bluetooth.LocalComPorts.Length == 0)
            {
                base.Dispose();
                throw new InvalidOperationException(LR.Get("No open COM ports for bluetooth!"));
            }                        

            device = new RemoteDevice(Name, AddressString, 1);
        }

        private string GetAdressFromUrl(string url)
        {
            Regex re = new Regex("^(bt:|bluetooth:)(//|\\\\)((?<name>[^@]*)\\@)?(?<address>(\\:?(?<byte>[abcdef1234567890][abcdef1234567890]))+)/?", RegexOptions.IgnoreCase);
            Match match = re.Match(url);
            Group gByte = match.Groups["byte"];
            byte[] data = new byte[8];
            int count = gByte.Captures.Count < data.Length ? gByte.Captures.Count : data.Length;
            for (int i = 0; i < count; i++)
            {
                data[i] = byte.Parse(gByte.Captures[i].Value, System.Globalization.NumberStyles.HexNumber);
            }

            int len = 0;
            for (int i = 0; i < 8; i++)
                if (data[i] != 0)
                    len = i;

            string retValue;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i <= len; i++)
            {
                if (sb.Length > 0)
                    sb.Append(':');
                sb.Append(data[i].ToString("X2"));
            }
            retValue = sb.ToString().ToUpper();
            return retValue;
        }

        /// <summary>
        /// Yields the thread until no discovery is running, then pairs if needed. Pairing escalates
        /// from a plain Pair, to adding the device to the stack's list and pairing again, to
        /// pairing with a PIN from GetPin. Failures are logged and swallowed, so callers go on even
        /// when pairing or opening failed.
        /// </summary>
        private void ConnectInternal()
        {
            while (!SymbolBluetoothInterface.fDiscoverDone)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Threading.Thread.Sleep(0);
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            if (!device.IsPaired)
            { // try to pair without a PIN
                try
                {
                    device.Pair();
                }
                catch
                {
                    try
                    {
                        SymbolBluetoothInterface.Bluetooth.RemoteDevices.Add(device);
                        device.Pair();
                    }
                    catch
                    {
                        // see if the device requires PIN code
                        try
                        {
                            string PIN = GetPin();
                            device.Pair(PIN);
                        }
                        catch (Exception ex2)
                        {
                            Log.Write("not paired", ex2);
                        }
                    }
                }
            }
            if (!device.IsComPortOpened)
            {
                try
                {
                    System.Threading.Thread.Sleep(1000);
                    device.OpenPort();
                }
                catch (Exception ex2)
                {
                    // On Win32 error 55 the pairing is dropped and the whole sequence runs once
                    // more. fSecond is set before the recursive call and is not cleared in this
                    // class, so only the first such failure in the object's life retries. The
                    // error is logged either way.
                    int err = Marshal.GetLastWin32Error();
                    if (err == 55)
                    {
                        device.UnPair();
                        if (!fSecond)
                        {
                            fSecond = true;
                            ConnectInternal();
                        }
                    }
                    Log.Write("not open", ex2);
                }
            }
        }

        bool fSecond = false;

        /// <summary>
        /// Because ConnectInternal swallows failures, a stream is returned even when pairing or
        /// opening the port failed.
        /// </summary>
        public override Stream Connect()
        {
            ConnectInternal();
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
        /// Stream view of the owning device's serial link with no buffer of its own. Seeking is
        /// unsupported, and Length and Position report -1.
        /// </summary>
        private class BluetoothStream : Stream
        {
            /// <summary>
            /// Passed to RemoteDevice.Read and Write; both start at 2000 and can be changed through
            /// ReadTimeout and WriteTimeout.
            /// </summary>
            private int _nReadTimeout = 2000;
            private int _nWriteTimeout = 2000;

            SymbolBluetoothDevice device;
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
            public override long Length
            {
                get { return -1; }
            }
            public override long Position
            {
                get
                {
                    return -1;
                }
                set
                {
                    throw new NotSupportedException();
                }
            }

            public override bool CanTimeout
            {
                get { return true; }
            }

            public override int ReadTimeout
            {
                get
                {
                    return _nReadTimeout;
                }
                set
                {
                    _nReadTimeout = value;
                }
            }

            public override int WriteTimeout
            {
                get
                {
                    return _nWriteTimeout;
                }
                set
                {
                    _nWriteTimeout = value;
                }
            }
            
            /// <summary>
            /// Returns -1 when the device read gives back no bytes within the read timeout.
            /// </summary>
            public override int ReadByte()
            {
                device.ConnectInternal();
                byte[] retValue = device.device.Read(1, (uint)_nReadTimeout);
                if (retValue.Length > 0)
                    return retValue[0];
                else
                    return -1;
            }

            /// <summary>
            /// Asks for count bytes and copies whatever arrived to offset. The return value is the
            /// number actually received, which can be less than count.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count)
            {
                device.ConnectInternal();
                byte[] b = device.device.Read(count, (uint)_nReadTimeout);
                b.CopyTo(buffer, offset);
                return b.Length;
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
                // The device write takes a whole array, so a slice is copied out when the data
                // does not start at 0 or does not fill the buffer. With a 10-byte buffer, offset 2
                // and count 5, data holds buffer[2] through buffer[6].
                if (offset > 0 || buffer.Length > count)
                {
                    byte[] data = new byte[count];
                    Array.Copy(buffer, offset, data, 0, count);
                    buffer = data;
                }
                device.ConnectInternal();
                device.device.Write(buffer, (uint)_nWriteTimeout);
            }
            /// <summary>
            /// Closes the port, then unpairs. Each step has its own try, so a failed close does not
            /// skip the unpairing; failures are only logged.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                try
                {
                    if (device.device.IsComPortOpened)
                        device.device.ClosePort();
                }
                catch (Exception ex)
                {
                    Log.Write("SymbolBluetoothDevice.Dispose", ex);
                }
                try
                {
                    if (device.device.IsPaired)
                        device.device.UnPair();
                }
                catch (Exception ex)
                {
                    Log.Write("SymbolBluetoothDevice.Dispose", ex);
                }
                base.Dispose(disposing);
            }
            ~BluetoothStream()
            {
                Dispose(true);
            }
        }

        /// <summary>
        /// Packs the major class into the upper 16 bits and the minor class into the lower 16, so
        /// major 1 and minor 4 give 0x00010004. A result of 0 means there is no device or no class
        /// information.
        /// </summary>
        public uint ClassOfDevice
        {
            get
            {
                if (device == null)
                    return 0;
                if (device.ClassOfDevice == null)
                    return 0;
                uint retValue = (uint)(int)device.ClassOfDevice.MajorClass;
                retValue <<= 16;
                retValue |= (uint)(int)device.ClassOfDevice.MinorClass;
                return retValue;
            }
        }
    }
}
