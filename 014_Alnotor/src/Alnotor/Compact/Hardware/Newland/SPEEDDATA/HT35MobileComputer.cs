/*
 * Device profile that reports arrows, a numeric keyboard and a full keyboard as present, along
 * with a fixed manufacturer string. It supplies an HT35BarcodeScanner bound to the given Context
 * and a BluetoothInterface created on first access.
 */
using Android.Content;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.Newland.SPEEDDATA
{
    public class HT35MobileComputer : MobileComputer
    {
        private Context _context;

        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetooth;

        public HT35MobileComputer(Context context)
        {
            _context = context;
            // Creating the scanner here runs its first-run check while this profile is
            // constructed; the Scanner getter builds a new one only if the field is null.
            _scanner = new HT35BarcodeScanner(_context);
        }

        public override BarcodeScanner Scanner
        {
            get { return _scanner ?? (_scanner = new HT35BarcodeScanner(_context)); }
        }

        public override BluetoothInterface Bluetooth
        {
            get { return _bluetooth ?? (_bluetooth = new BluetoothInterface()); }
        }

        public override bool HasArrows
        {
            get { return true; }
        }

        public override bool HasNumericKeyboard
        {
            get { return true; }
        }

        public override bool HasKeyboard
        {
            get { return true; }
        }

        protected override string GetManufacturer()
        {
            return "newland";
        }
    }
}
