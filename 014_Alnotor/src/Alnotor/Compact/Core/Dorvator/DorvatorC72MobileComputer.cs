/*
 * Models the Dorvator C72. Its scanner is the hardware decoder implementation, built on first
 * access. RFID availability and the reader object come from the static DorvatorRfidReader members,
 * and Bluetooth is created lazily. Key codes 280 and 139 are reported as hardware triggers.
 */
using Android.Content;
using Alnotor.Compact.Hardware.DorvaTor.ScannerImpl;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Dorvator
{
    public class DorvatorC72MobileComputer : MobileComputer
    {
        private BarcodeScanner _scanner;
        private Context _context;
        private BluetoothInterface _bluetooth;
        public DorvatorC72MobileComputer(Context context)
        {
            _context = context;
        }

        protected override string GetManufacturer()
        {
            return "dorvator";
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                return _scanner ?? (_scanner = new BarcodeDecoderImpl(_context));
            }
        }
        public override bool IsRfidSupported
        {
            get
            {
                // Checked on every read and not cached here, unlike the scanner and Bluetooth
                // fields.
                return DorvatorRfidReader.CheckReader();
            }
        }

        protected override MelleVia.RfidReader CreateRfidReaderObject()
        {
            // Obtained from the static accessor instead of constructing a reader in this class.
            return DorvatorRfidReader.GetReader();
        }

        #region Bluetooth

        public override BluetoothInterface Bluetooth
        {
            get
            {
                return _bluetooth ?? (_bluetooth = new BluetoothInterface());
            }
        }
        #endregion Bluetooth

        public override bool IsSupportHardwareTriggerKey
        {
            get { return true; }
        }

        /// <summary>
        /// Determines if the key is a hardware Trigger key
        /// </summary>
        /// <param name="keycode">Number of checked key</param>
        /// <returns>True if key is a trigger</returns>
        public override bool IsTriggerKey(int keycode)
        {
            // Example: 280 returns true; any code other than 280 or 139 returns false.
            return (keycode == 280) || (keycode == 139);
        }
    }
}
