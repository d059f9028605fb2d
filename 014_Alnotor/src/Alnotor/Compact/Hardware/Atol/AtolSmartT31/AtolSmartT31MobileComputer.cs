/*
 * Describes a keyboardless device that uses the same AtolOS_BarcodeScanner and reports fixed
 * marketing names for manufacturer and model instead of build values. Bluetooth and the scanner
 * are created on first access and then reused, so the scanner's first-run symbology setup happens
 * when Scanner is first read, not when this object is constructed.
 */
using Android.Content;
using Android.OS;
using Alnotor.Compact.Hardware.Atol.AtolOS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.Atol.AtolSmartT31
{
    public class AtolSmartT31MobileComputer : MobileComputer
    {
        public const string MANUFACTURER = "rongta";
        public const string MODEL = "i2";

        private const string MANUFACTURER_MARKETING_NAME = "ATOL";
        private const string MODEL_MARKETING_NAME = "SMARTT31";

        private BluetoothInterface _bluetooth;
        private BarcodeScanner _scanner;
        private Context _context;

        public AtolSmartT31MobileComputer(Context context)
        {
            _context = context;
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetooth == null)
                {
                    _bluetooth = new BluetoothInterface();
                }

                return _bluetooth;
            }
        }

        public override bool HasArrows => false;

        public override bool HasKeyboard => false;

        public override bool HasNumericKeyboard => false;

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                {
                    _scanner = new AtolOS_BarcodeScanner(_context);
                }

                return _scanner;
            }
        }

        protected override string GetModelAndCode()
        {
            // The model string is the marketing model name, a hyphen, then the code from
            // GetDeviceCode, e.g. "SMARTT31-" followed by that code.
            return $"{MODEL_MARKETING_NAME}-{GetDeviceCode()}";
        }

        protected override string GetManufacturer()
        {
            return MANUFACTURER_MARKETING_NAME;
        }
    }
}
