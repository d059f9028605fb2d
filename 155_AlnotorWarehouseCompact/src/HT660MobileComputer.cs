/*
 * Adapts a Unitech USI scanner terminal to the MobileComputer abstraction. The constructor builds
 * a USIClass handle and hands it to a nested InternalScanner, which owns that handle from then on
 * and disposes it. The scanner stays disabled until TurnOn switches it to continuous mode,
 * reapplies the CR terminator and enables it. Decoded barcodes arrive through the DataReady event
 * and are forwarded to OnScan. GetDeviceId parses the HAL device-id buffer returned by
 * KernelIoControl, and Bluetooth lazily creates one BluetoothInterface that it then reuses.
 */
using System;
using System.Text;
using USICF;

using Microsoft.WindowsMobile.SharedSource.Bluetooth;

using Alnotor.Warehouse.Compact;
using Alnotor.Barcoding;
using Alnotor;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	// Unitech HT680 / HT660
	public class HT660MobileComputer : MobileComputer
	{
		#region Fields

        // fIELDS
        private USIClass _device;
        /// <summary>
        /// Stays null until the Bluetooth property is first read.
        /// </summary>
        private BluetoothInterface _bluetooth;
        /// <summary>
        /// Created in the constructor around the second USIClass instance, which it owns and
        /// disposes.
        /// </summary>
        private InternalScanner _scanner;

		#endregion //Fields

		#region Construction

        public HT660MobileComputer()
        {
            if (!IsCurrentDeviceHT660())
                throw new InvalidOperationException(LR.Get("The terminal is not a Unitech device (HT660)."));

            // This first instance only applies the CR terminator and is disposed straight away.
            // The scanner constructor sets the terminator again on the fresh instance created
            // below.
            _device = new USIClass(null);

            // Specify CR as termination character
            if (!_device.SetTerminator(USIClass.TerminatorType.CR))
                Log.Write("HT660MobileComputer.InternalScanner.SetTerminator error");

            _device.Dispose();


            _device = new USIClass(null);

            _scanner = new InternalScanner(_device);
        }


		public static bool IsCurrentDeviceHT660()
		{
			return true;
		}
		#endregion //Construction

		#region MobileComputer members

        public override string GetDeviceId()
        {
            try
            {
                // The fixed 200-byte buffer bounds what KernelIoControl may write; bytesReturned
                // is not read afterwards.
                const int maxDeviceIdSize = 200;
                byte[] data = new byte[maxDeviceIdSize];
                int bytesReturned = 0;

                // use iocontrol to get the deviceId info
                int IoControlResult = NativeMethods.KernelIoControl(NativeMethods.IOCTL_HAL_GET_DEVICEID, IntPtr.Zero, 0, data, data.Length, ref bytesReturned);
                // A zero result means failure. The thrown exception is caught below and turned
                // into the returned string.
                if (IoControlResult == 0)
                    throw new Exception("GetDeviceId::KernelIoControl failed: " + NativeMethods.GetLastError());

                // Extract the data from the byte array and convert to Unicode strings
                int platformNameStart = BitConverter.ToInt32(data, 4);
                // Bytes 4 to 19 of the buffer hold the start offset and byte length of the
                // platform name, then of the device name, each as a 32-bit int.
                int platformNameLength = BitConverter.ToInt32(data, 8);
                int deviceNameStart = BitConverter.ToInt32(data, 12);
                int deviceNameLength = BitConverter.ToInt32(data, 16);

                // The lengths are byte counts for UTF-16 text, so a length of 10 decodes to 5
                // characters.
                string platformName = System.Text.Encoding.Unicode.GetString(data, platformNameStart, platformNameLength);
                string deviceName = System.Text.Encoding.Unicode.GetString(data, deviceNameStart, deviceNameLength);

                // Removes NUL padding from both ends so the comparison and concatenation below see
                // only the visible text.
                char[] trimChars = { (char)0 };
                platformName = platformName.Trim(trimChars);
                deviceName = deviceName.Trim(trimChars);

                // Only an exact "HT682" device name uses the id built here; any other name falls
                // back to the base implementation.
                if (deviceName != "HT682")
                    return base.GetDeviceId();

                // For example, device "HT682" and platform "P" give "HT682-P" before
                // CleanupDeviceId.
                return CleanupDeviceId(deviceName + "-" + platformName);
            }
            catch (Exception ex)
            {
                Log.Write("GetDeviceId", ex);
                // No exception escapes: callers always receive a string, here the localized prefix
                // followed by the exception message.
                return LR.Get("Couldn't get the device code:") + ex.Message;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetooth == null)
                {
                    _bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
                }

                return _bluetooth;
            }
        }

        public override BarcodeScanner Scanner
        {
            get { return _scanner; }
        }

		#endregion //MobileComputer members

		#region InternalScanner

        private class InternalScanner : BarcodeScanner
        {
            // fIELDS
            private USIClass _device;

            /// <summary>
            /// Makes the turn-on failure box and its log entry appear once per scanner instance;
            /// later failures are silent.
            /// </summary>
            private bool _fTurnOnMessageShown;
            private bool _fTurnedOn;

            public override bool IsTurnedOn { get { return _fTurnedOn; } }

            #region Construction

            /// <summary>
            /// Leaves the hardware disabled and _fTurnedOn false, so TurnOn must be called before
            /// any scan is delivered.
            /// </summary>
            public InternalScanner(USIClass device)
            {
                try
                {
                    _device = device;

                    // First, turn off scanner
                    if (!_device.EnableScanner(false))
                        Log.Write("HT660MobileComputer.InternalScanner.EnableScanner error");

    
                    // Specify CR as termination character
                    if (!_device.SetTerminator(USIClass.TerminatorType.CR))
                        Log.Write("HT660MobileComputer.InternalScanner.SetTerminator error");

                    // and subscribe to the events
                    _device.DataReady += new USIClass.USIEventHandler(_device_DataReady);
                    _device.ErrorEvent += new USIClass.ErrorEventHandler(_device_ErrorEvent);

                    _fTurnedOn = false;
                }
                catch
                {
                }
            }



            #endregion //Construction

            #region Interface

            public override void TurnOn()
            {
                if (!_device.SetWorkingMode(USIClass.WorkingMode.WM_CONTINUO))
                    Log.Write("HT660MobileComputer.InternalScanner.TurnOn.SetWorkingMode error");

                // This should be called after SetWorkingMode since it resets Terminator.
                if (!_device.SetTerminator(USIClass.TerminatorType.CR))
                    Log.Write("HT660MobileComputer.InternalScanner.SetTerminator error");

                // _fTurnedOn becomes true only when enabling succeeds; on failure it keeps its
                // previous value.
                if (!_device.EnableScanner(true))
                {
                    if (!_fTurnOnMessageShown)
                    {
                        _fTurnOnMessageShown = true;
                        MessageBox.Show(LR.Get("Unitech scanner failed to turn on"));
                        Log.Write("HT660MobileComputer.InternalScanner.TurnOn error");
                    }
                }
                else
                {
                    _fTurnedOn = true;
                }
            }

            public override void TurnOff()
            {
                if (!_device.EnableScanner(false))
                    Log.Write("HT660MobileComputer.InternalScanner.TurnOff error");

                // Cleared even if disabling failed, so IsTurnedOn reports off regardless.
                _fTurnedOn = false;
            }


            private void _device_DataReady(object sender, USIEventArgs e)
            {
                string barcodeText = e.BarcodeData;
                // Every type code except 15 is reported as NotSure.
                BarcodeType barcodeType = BarcodeType.NotSure;

                // inspect the barcodetype
                if (e.BarcodeType == 15)
                {
                    barcodeType = BarcodeType.QRCode;
                }

                OnScan(barcodeText, barcodeType);
            }

            private void _device_ErrorEvent(object sender, ErrorEventArgs e)
            {
                Log.Write("Error info: " + e.ErrorInfo);
                Log.Write("Error code: " + e.ErrorCode);

                // Shows a box on every error event, with no once-only guard like TurnOn's.
                MessageBox.Show(e.ErrorInfo);
            }

            #endregion //Interface

            #region IDisposable pattern

            public override void Dispose()
            {
                // Calls the base first, then disables the scanner, and finally releases the shared
                // USIClass. After this, further calls on the device are not usable.
                base.Dispose();
                TurnOff();

                _device.Dispose();
            }

            #endregion //IDisposable pattern
        }


		#endregion //InternalScanner
	}
}
