/*
 * Two adapters connect a ring barcode scanner to BarcodeScanner, and both pass scanned text to
 * OnScan only while their enable flag is set. The Bluetooth variant starts discovery in its
 * constructor. When a device with the requested name turns up, it connects and keeps a chain of
 * asynchronous reads going, decoding each one as ASCII. The serial variant opens its COM port on
 * TurnOn and sends the read-on command. When text arrives, its DataReceived handler reports it and
 * then turns the scanner off, which sends read-off and closes the port.
 */
using System;
using System.IO.Ports;
using System.Text;
using Alnotor.Compact.Core.Datalogic.Memor.X3.PostechFS02RingScaner.Commands;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Datalogic.Memor.X3.PostechFS02RingScaner
{
    class PostechFs02RingBarcodeScaner : BarcodeScanner
    {

        /// <summary>
        /// Set only by the discovery callback and null until a matching device is found, so
        /// PrepareBefore cannot run before that.
        /// </summary>
        private BluetoothDevice _device;
        private readonly string _btName;
        /// <summary>
        /// Starts true, so the first TurnOn returns at once and reading begins as soon as the
        /// device connects.
        /// </summary>
        private bool _isEnabled = true;
        /// <summary>
        /// Receive buffer, replaced on each WatchNext call; ReadCallback decodes from whichever
        /// array is current.
        /// </summary>
        private byte[] _sizeBuffer;


        public PostechFs02RingBarcodeScaner(string btName)
        {
            _btName = btName;
            if (CommonDevice.Current.Bluetooth != null)
            {
                var btInterface = CommonDevice.Current.Bluetooth;

                if (!btInterface.Enabled)
                {
                    CommonDevice.Current.Bluetooth.Enable();
                }
                // Discovery runs asynchronously, and the connection is made from the found-device
                // callback rather than here.
                CommonDevice.Current.Bluetooth.DiscoverDevicesAsync(OnBluetoothDeviceFound, OnBluetoothDiscoveryCompleted);
            }
            else
            {
                Log.Write("BlueTooth is not available!", Log.LogType.Error);
            }
        }

        private void OnBluetoothDeviceFound(BluetoothDevice device)
        {
            // Only the device of the requested name is taken; it triggers a connection attempt.
            if (device.Name != _btName)
            {
                return;
            }
            _device = device;
            PrepareBefore();
        }

        private void OnBluetoothDiscoveryCompleted()
        {
        }

        /// <summary>
        /// Enables Bluetooth and connects when there is no active connection, then throws if the
        /// device is still not connected. On success, and only while turned on, it arms the next
        /// read. It runs on discovery and before each command.
        /// </summary>
        public void PrepareBefore()
        {
            if (CommonDevice.Current.Bluetooth != null)
            {
                CommonDevice.Current.Bluetooth.Enable();
                if (!_device.CheckActiveConnection())
                {
                    _device.ActiveConnection = _device.Connect();
                }
            }
            if (!_device.CheckActiveConnection())
            {
                throw new InvalidOperationException("Error connecting to device");
            }
            if (IsTurnedOn)
            {
                WatchNext();
            }
        }

        protected void WatchNext()
        {
            _sizeBuffer = new byte[1024];
            // Reads at most 100 bytes into the 1024-byte buffer and calls ReadCallback when the
            // read completes.
            _device.ActiveConnection.BeginRead(_sizeBuffer, 0, 100, ReadCallback, null);
        }

        private void ReadCallback(IAsyncResult ar)
        {
            int size;
            try
            {
                size = _device.ActiveConnection.EndRead(ar);
            }
            catch (Exception e)
            {
                Log.Write("PostechFS02RingScaner read failed: " + e.Message, Log.LogType.Error);
                return;
            }
            // Both a failed read and a read of zero bytes end the chain: WatchNext is not called
            // again until PrepareBefore runs.
            if (size <= 0)
            {
                return;
            }
            string str = Encoding.ASCII.GetString(_sizeBuffer, 0, size);
            // While the scanner is off, the received text is dropped but reading continues.
            if (IsTurnedOn)
            {
                OnScan(str);
            }
            WatchNext();
        }

        public override void Dispose()
        {
            if (_device != null)
            {
                _device.Dispose();
            }
            base.Dispose();
        }

        public void Close()
        {
            if (_device != null)
            {
                _device.CloseActiveConnection();
            }
        }

        public override void TurnOn()
        {
            if (_isEnabled)
            {
                return;
            }
            // Without a discovered device only the flag changes and no command is sent.
            // PrepareBefore may throw before the flag is updated.
            if (_device != null)
            {
                PrepareBefore();
                var cmd = new ReadOnCmd();
                cmd.DoCommand(_device.ActiveConnection);
            }
            _isEnabled = true;
        }

        public override void TurnOff()
        {
            if (!_isEnabled)
            {
                return;
            }
            if (_device != null)
            {
                PrepareBefore();
                var cmd = new ReadOffCmd();
                cmd.DoCommand(_device.ActiveConnection);
            }
            _isEnabled = false;
        }

        public override bool IsTurnedOn
        {
            get { return _isEnabled; }
        }
    }

    class PostechFs02RingSerialBarcodeScaner : BarcodeScanner
    {

        private SerialPort _serial;
        /// <summary>
        /// Starts false, so the port stays closed until the first TurnOn.
        /// </summary>
        private bool _isEnabled;
        private readonly string _comPort;

        public PostechFs02RingSerialBarcodeScaner(string comPort)
        {
            _comPort = comPort;
            var btInterface = CommonDevice.Current.Bluetooth;

            if (!btInterface.Enabled)
            {
                CommonDevice.Current.Bluetooth.Enable();
            }
        }

        void Reconnect()
        {
            Diconnect();
            Connect();
        }

        /// <summary>
        /// Unhooks the handler before closing and sets _serial to null even if Close throws, so the
        /// other methods treat null as "not connected".
        /// </summary>
        void Diconnect()
        {
            if (_serial != null)
            {
                try
                {
                    _serial.DataReceived -= DataReceivedHandler;
                    _serial.Close();
                    _serial = null;
                }
                catch
                {
                    _serial = null;
                }
            }
        }
        void Connect()
        {
            // Five retries mean up to six attempts to open the port.
            ConnectInternal(5);
        }

        /// <summary>
        /// Retries recursively on any failure, with countReconnect running 5, 4, … 0. Only a
        /// failure at 0 logs the error and leaves _serial null.
        /// </summary>
        void ConnectInternal(int countReconnect)
        {
            try
            {
                var btInterface = CommonDevice.Current.Bluetooth;

                if (!btInterface.Enabled)
                {
                    CommonDevice.Current.Bluetooth.Enable();
                }

                // 9600 baud, no parity, 8 data bits, one stop bit and no handshaking; reads and
                // writes time out after 5000 ms.
                _serial = new SerialPort(_comPort, 9600, Parity.None, 8, StopBits.One);
                _serial.Handshake = Handshake.None;
                _serial.RtsEnable = true;
                _serial.ReadTimeout = 5000;
                _serial.WriteTimeout = 5000;
                _serial.DataReceived += DataReceivedHandler;
                _serial.Open();
            }
            catch(Exception e)
            {
                if (countReconnect > 0)
                    ConnectInternal(countReconnect - 1);
                else
                {
                    _serial = null;
                    Log.Write(LR.Get("PostechFS02RingScaner Cannot connect to the scanner!") + e.Message, Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// Reads all buffered text, trims it and reports it while enabled, then always calls
        /// TurnOff. One delivery of data therefore ends the session, and another scan needs TurnOn
        /// again.
        /// </summary>
        private void DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                var sp = (SerialPort)sender;
                var readed = sp.ReadExisting();
                readed = readed.Trim();

                if (_isEnabled)
                {
                    OnScan(readed);
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("PostechFS02RingScaner Cannot read values from the scanner!") + ex.Message, Log.LogType.Error);
            }
            TurnOff();
        }

        #region Overrides of BarcodeScanner

        public override void TurnOn()
        {
            if (_isEnabled)
                return;

            // The port is reopened fresh, the command is sent, and then the port is reopened again
            // before the flag is set. If no port could be opened, the scanner stays off and the
            // failure is logged.
            Reconnect();

            if (_serial != null)
            {
                var cmd = new ReadOnCmd();
                cmd.DoCommand(_serial.BaseStream);
                Reconnect();
                _isEnabled = true;
            }
            else
            {
                Log.Write(LR.Get("PostechFS02RingScaner The scanner cannot be enabled!"), Log.LogType.Error);
                _isEnabled = false;
            }
        }

        public override void TurnOff()
        {
            if (!_isEnabled)
                return;

            // The flag is cleared before the command is sent, so a handler event arriving
            // meanwhile reports nothing and its own TurnOff call returns at once.
            _isEnabled = false;
            // If the port was lost, one reconnect is tried so the read-off command can still be
            // sent. The port is closed at the end either way.
            if (_serial == null)
            {
                Reconnect();
            }
            if (_serial != null)
            {
                var cmd = new ReadOffCmd();
                cmd.DoCommand(_serial.BaseStream);
            }
            Diconnect();
        }

        public override bool IsTurnedOn
        {
            get { return _isEnabled; }
        }

        #endregion
    }
}
