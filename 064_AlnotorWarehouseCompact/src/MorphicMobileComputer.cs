/*
 * Supplies device-specific services: the Bluetooth and scanner objects are created on first access
 * and then reused. The device id is built from the hardware serial and model name and cached after
 * the first success.
 */
using NordicId;
using Alnotor.Warehouse.Compact;
using Microsoft.WindowsMobile.SharedSource.Bluetooth;

namespace Alnotor.Warehouse.Compact
{
    public class MorphicMobileComputer : MobileComputer
    {
        #region Bluetooth

        BluetoothInterface _bluetooth;

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetooth == null)
                {
                    _bluetooth = new MorphicBluetoothInterface();
                }

                return _bluetooth;
            }
        }

        #endregion

        #region Scanner

        MorphicBarcodeScanner _scanner;

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                {
                    _scanner = new MorphicBarcodeScanner();
                }

                return _scanner;
            }
        }

        #endregion

        #region DeviceId

        string _strSerial;

        /// <summary>
        /// Example: model 'abc' and serial ' 123 ' give 'NordicID-ABC-123' before CleanupDeviceId.
        /// Any exception, such as Trim on a null serial, returns error text and leaves the cache
        /// empty, so the next call tries again. The finally block closes the driver on both paths.
        /// </summary>
        public override string GetDeviceId()
        {
            if (!string.IsNullOrEmpty(_strSerial))
            {
                return _strSerial;
            }

            MHLDriver mhl = null;
            try
            {
                mhl = new MHLDriver("Utility");
                var serialTemp = mhl.GetString("HWInfo.SerialString").Trim();
                var deviceModel = GetDeviceModel();
                _strSerial = "NordicID-" + deviceModel + "-" + serialTemp;
                _strSerial = CleanupDeviceId(_strSerial);
                return _strSerial;
            }
            catch (System.Exception ex)
            {
                Log.Write("GetDeviceId failed", ex);
                return LR.Get("Error when receiving the code:") + ex.Message;
            }
            finally
            {
                if (mhl != null)
                {
                    mhl.Close();
                }
            }
        }

        #endregion

        private static string GetDeviceModel()
        {
            try
            {
                // A missing Ident key makes OpenSubKey return null and the chained call throw,
                // which the catch turns into UNKNOWN. An empty value also becomes UNKNOWN, and the
                // result is upper-cased.
                string result = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Ident", false).GetValue("OrigName", "UNKNOWN").ToString();
                if (string.IsNullOrEmpty(result)) result = "UNKNOWN";
                return result.ToUpper();
            }
            catch
            {
                return "UNKNOWN";
            }
        }
    }
}
