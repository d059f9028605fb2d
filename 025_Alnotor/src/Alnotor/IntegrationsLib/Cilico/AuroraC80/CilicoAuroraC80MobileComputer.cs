/*
 * Describes a Cilico Aurora C80 handheld to the app. It reports no keyboard, numeric keys or
 * arrows, and names the maker. It lazily builds one scanner and one Bluetooth interface, reusing
 * each after the first request. The constructor keeps the Android context only to hand it to the
 * scanner.
 */
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.DeviceDependency;
using Android.Content;

namespace Alnotor.IntegrationsLib.Cilico.AuroraC80
{
    public class CilicoAuroraC80MobileComputer:MobileComputer
    {
        private Context _context;
        private BarcodeScanner _barcodeScanner;
        private BluetoothInterface _bluetoothInterface;

        public CilicoAuroraC80MobileComputer(Context context)
        {
            // Kept for the scanner, which is built later, on the first read of Scanner.
            _context = context;
            Log.Write($"CilicoAuroraC80Integration CilicoAuroraC80MobileComputer", Log.LogType.Debug);
        }

        public override bool HasNumericKeyboard
        {
            get
            {
                return false;
            }
        }
        public override bool HasArrows
        {
            get
            {
                return false;
            }
        }
        public override bool HasKeyboard
        {
            get
            {
                return false;
            }
        }
        public override BarcodeScanner Scanner
        {
            get
            {
                // The first read creates the scanner with the stored context, and later reads
                // return that same instance.
                return _barcodeScanner ?? (_barcodeScanner = new CilicoAuroraC80Scanner(_context));
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                return _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface());
            }
        }

        protected override string GetManufacturer()
        {
            return "Cilico";
        }
    }
}
