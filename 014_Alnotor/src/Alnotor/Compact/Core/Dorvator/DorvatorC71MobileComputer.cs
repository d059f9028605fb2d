/*
 * Models the Dorvator C71 using the generic MobileComputer defaults, except for a fixed
 * manufacturer, a 2D soft-implementation scanner and a Bluetooth interface. The scanner and the
 * Bluetooth interface are both built on first access and then reused.
 */
using Android.Content;
using Alnotor.Compact.Core.Dorvator.ScannerImpl;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Dorvator
{
    public class DorvatorC71MobileComputer : MobileComputer
    {
        private BarcodeScanner _scanner;
        private Context _context;
        private BluetoothInterface _bluetooth;
        public DorvatorC71MobileComputer(Context context)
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
                // The stored context is used only here, to build the scanner the first time it is
                // read.
                return _scanner ?? (_scanner = new Barcode2DSoftImpl(_context));
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                return _bluetooth ?? (_bluetooth = new BluetoothInterface());
            }
        }
    }
}
