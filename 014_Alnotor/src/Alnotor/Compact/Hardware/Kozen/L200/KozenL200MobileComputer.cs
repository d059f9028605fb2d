/*
 * Describes this handheld to the app. It supplies a Bluetooth interface and a broadcast-driven
 * scanner, each created on first access and then reused, and it rewrites the manufacturer and
 * model identity that the base class reports.
 */
using System;

using Android.Content;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using static Android.Views.ViewGroup;

namespace Alnotor.Compact.Hardware.Kozen.L200
{
    public class KozenL200MobileComputer : MobileComputer
    {
        private Context _context;
        private BluetoothInterface _bluetoothInterface;

        private BarcodeScanner _scanner;

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetoothInterface == null)
                    _bluetoothInterface = new BluetoothInterface();

                return _bluetoothInterface;
            }
        }

        public KozenL200MobileComputer(Context context)
        {
            _context = context;
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // Creating the scanner also registers its broadcast receiver, so broadcasts are
                // listened for from the first read of this property.
                if (_scanner == null)
                    _scanner = new KozenL200BarcodeScanner(_context);

                return _scanner;
            }
        }

        protected override string GetManufacturer()
        {
            return "MERTECH";
        }

        protected override string GetModelAndCode()
        {
            // After uppercasing, each listed hardware name is replaced by S5, case-insensitively;
            // for example "Kozen P5-123" becomes "KOZEN P5-123" and then "S5-123".
            return base.GetModelAndCode().ToUpper().Replace("L200", "S5", StringComparison.OrdinalIgnoreCase).Replace("KOZEN P5", "S5", StringComparison.OrdinalIgnoreCase).Replace("KOZENP5", "S5", StringComparison.OrdinalIgnoreCase);
        }
    }
}
