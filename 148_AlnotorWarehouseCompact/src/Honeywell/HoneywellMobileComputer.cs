/*
 * Describes a Honeywell device whose scanner and Bluetooth interface are both created when it is
 * constructed. The scanner gets a debug flag read from the application configuration.
 */
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellMobileComputer : MobileComputer
    {
        private HoneywellScanner _scanner = null;

        private BluetoothInterface _bluetooth;

        public override BarcodeScanner Scanner
        {
            get { return _scanner; }
        }

        public override BluetoothInterface Bluetooth
        {
            get { return _bluetooth; }
        }

        public HoneywellMobileComputer()
        {
            bool needDebug = false;
            // If the configured value does not parse as a boolean, TryParse leaves needDebug
            // false, so debug stays off.
            bool.TryParse(MainApp.Configuration["android"]["debug"], out needDebug);

            _scanner = new HoneywellScanner(needDebug);
            _bluetooth = new BluetoothInterface();
        }
    }
}
