/*
 * Supplies the Unitech-specific hardware objects: a barcode scanner and a Bluetooth interface,
 * each created on first property read and reused afterwards, plus a manufacturer-name override.
 * The Context passed in is kept only so the scanner can be built.
 */
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.UnitechElectronics
{
    public class UnitechDefaultMobileComputer : MobileComputer
    {
        private readonly Context _context;
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetoothInterface;

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetoothInterface == null)
                {
                    _bluetoothInterface = new BluetoothInterface();
                }
                return _bluetoothInterface;
            }
        }

        public UnitechDefaultMobileComputer(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Releases only the scanner. Clearing the field means a later Scanner read builds a fresh
        /// UnitechDefaultScanner, which registers its receiver and sends the open request to the
        /// scan service again.
        /// </summary>
        public override void Dispose()
        {
            if (_scanner != null)
            {
                _scanner.Dispose();
                _scanner = null;
            }
        }

        public override BarcodeScanner Scanner
        {
            get
            {                
                return _scanner ?? (_scanner = new UnitechDefaultScanner(_context));
            }
        }

        protected override string GetManufacturer()
        {
            if (Build.Manufacturer.ToLower() == "unitech_electronics")
                return "unitech";
            return base.GetManufacturer();
        }
    }
}
