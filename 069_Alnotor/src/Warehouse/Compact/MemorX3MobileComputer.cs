/*
 * Device-specific MobileComputer that lazily creates and caches the Bluetooth interface and the
 * barcode scanner. It builds a device id from the Datalogic device name and serial number, and
 * disposes the scanner together with the computer.
 */
using Microsoft.WindowsMobile.SharedSource.Bluetooth;

namespace Alnotor.Warehouse.Compact
{
	public class MemorX3MobileComputer : MobileComputer
	{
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
			get
			{
				if (_scanner == null)
				{
					// useExternalScanner defaults to false. When it is true, the serial ring
					// scanner is built on the port named by externalScannerComPort. The choice is
					// cached, so a later configuration change has no effect on this instance.
					if (MainApp.Configuration["scanner"].GetBoolean("useExternalScanner", false))
					{
						_scanner = new Alnotor.Compact.Core.Datalogic.Memor.X3.PostechFS02RingScaner.PostechFs02RingSerialBarcodeScaner(MainApp.Configuration["scanner"]["externalScannerComPort"]);
					}
					else
					{
						_scanner = new InternalScanner();
					}
				}
			    return _scanner;
			}
		}

	    /// <summary>
	    /// Returns the cached id when one exists. Otherwise it builds "name-serial", so name "X3"
	    /// and serial "123" give "X3-123" before cleanup. "Datalogic" replaces a missing name and
	    /// the base id replaces a missing serial.
	    /// </summary>
	    public override string GetDeviceId()
	    {
	        if (!string.IsNullOrEmpty(_strDeviceId))
	            return _strDeviceId;

	        try
	        {
	            _strDeviceId = "";

	            var device = new datalogic.device.Device();

	            string strName;
	            if (device.GetName(out strName))
	                _strDeviceId += strName;
	            else
	                _strDeviceId += "Datalogic";

	            string strSerial;
	            if (device.GetSerialNumber(out strSerial))
	                _strDeviceId += "-" + strSerial;
	            else
	                _strDeviceId += "-" + base.GetDeviceId();

                _strDeviceId = CleanupDeviceId(_strDeviceId);
	            return _strDeviceId;
	        }
	        catch (System.Exception ex)
	        {
	            Log.Write("DatalogicMobileComputer::GetDeviceId failed", ex);
	            // Clearing the cache makes the next call retry. The returned text includes the
	            // current tick count, so it differs between failures.
	            _strDeviceId = null;
	            return Alnotor.LR.Get("Unable to get Datalogic device serial number") + "!!! [" + System.DateTime.Now.Ticks + "]";
	        }
	    }


        /// <summary>
        /// Trims the string, then replaces each remaining whitespace character with '-', so " A B "
        /// becomes "A-B".
        /// </summary>
        string RemoveWhiteSpaces(string strIn)
		{
			strIn = strIn.Trim();
			char[] charArray = strIn.ToCharArray();
			for (int iPos = 0; iPos < charArray.Length; iPos++)
			{
				if (char.IsWhiteSpace(charArray[iPos]))
				{
					charArray[iPos] = '-';
				}
			}
			return new string(charArray);
		}

		#region fields

        private string _strDeviceId;
	    BluetoothInterface _bluetooth = null;
        BarcodeScanner _scanner = null;

	    #endregion

		#region "destructor"

        public override void Dispose()
		{
			// The scanner exists only if Scanner was read at least once, so it may be null here.
			if (_scanner != null)
			{
				_scanner.Dispose();
			}
            base.Dispose();
		}

		#endregion

	}
}
