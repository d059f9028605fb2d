/*
 * Mobile computer that creates its scanner and Bluetooth interface on first property access and
 * reuses them afterwards. The Android context given to the constructor is handed to the
 * EA630Scanner it creates, and Dispose releases that scanner. One specific manufacturer string is
 * reported in a shorter form.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Alnotor.CompactForms;
using Console = System.Console;
using Environment = Android.OS.Environment;
using Thread = System.Threading.Thread;

namespace Alnotor.Compact.Hardware.UnitechElectronics
{
    public class EA630MobileComputer : MobileComputer
    {
        private readonly Context _context;
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetoothInterface;

        public override BluetoothInterface Bluetooth
        {
            get { return _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface()); }
        }

        public EA630MobileComputer(Context context)
        {
            _context = context;
        }

        public override void Dispose()
        {
            if (_scanner != null)
            {
                _scanner.Dispose();
                // Clearing the field means a later Scanner access builds a new scanner instead of
                // returning the disposed one.
                _scanner = null;
            }
        }

        #region Hardware properties

        public override BarcodeScanner Scanner { get { return _scanner ?? (_scanner = new EA630Scanner(_context)); } }

        protected override string GetManufacturer()
        {
            // The value is lowercased before comparing, so any casing of it maps to the short
            // name; every other value goes to the base implementation.
            if (Build.Manufacturer.ToLower() == "unitech_electronics")
            {
                return "unitech";
            }

            return base.GetManufacturer();
        }
        #endregion
    }
}
