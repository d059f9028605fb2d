/*
 * Describes a device with a full keyboard, arrow keys and a numeric keypad. Its barcode scanner is
 * built in the constructor and rebuilt by the getter if it is ever null, while the Bluetooth
 * interface is created on first access.
 */
namespace Alnotor.IntegrationsLib.Newland.SPEEDDATA
{
    using Android.Content;

    using Alnotor.Warehouse.Compact;
    using Alnotor.Warehouse.Compact.Bluetooth;

    public class HT35MobileComputer : MobileComputer
    {
        private Context _context;
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetooth;

        public HT35MobileComputer(Context context)
        {
            _context = context;
            _scanner = new HT35BarcodeScanner(_context);
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // Rebuilds the scanner from the stored context when the field is null, so callers
                // always get an instance.
                return _scanner ?? (_scanner = new HT35BarcodeScanner(_context));
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // Created on first access and reused.
                return _bluetooth ?? (_bluetooth = new BluetoothInterface());
            }
        }

        public override bool HasArrows { get { return true; } }

        public override bool HasNumericKeyboard { get { return true; } }

        public override bool HasKeyboard { get { return true; } }

        protected override string GetManufacturer()
        {
            return "newland";
        }
    }
}
