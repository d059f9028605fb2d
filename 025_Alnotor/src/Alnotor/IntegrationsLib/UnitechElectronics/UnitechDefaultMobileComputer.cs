/*
 * Base for Unitech handhelds that builds the default Unitech scanner and a Bluetooth interface on
 * first read and caches each. It reports "unitech" as the manufacturer when the device build says
 * so, and Dispose frees the scanner.
 */
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.UnitechElectronics
{
    public class UnitechDefaultMobileComputer : MobileComputer
    {
        private readonly Context _context;

        public UnitechDefaultMobileComputer(Context context)
        {
            _context = context;
        }

        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetoothInterface;

        public override void Dispose()
        {
            // Only the scanner is released here; the cached Bluetooth interface is left as is.
            if (_scanner != null)
            {
                _scanner.Dispose();
                _scanner = null;
            }
        }

        public override BarcodeScanner Scanner => _scanner ?? (_scanner = new UnitechDefaultScanner(_context));

        protected override string GetManufacturer()
        {
            // Lowercasing first means "Unitech_Electronics" also matches; any other maker falls
            // through to the base.
            if (Build.Manufacturer.ToLower() == "unitech_electronics")
                return "unitech";

            return base.GetManufacturer();
        }

        public override BluetoothInterface Bluetooth => _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface());
    }
}
