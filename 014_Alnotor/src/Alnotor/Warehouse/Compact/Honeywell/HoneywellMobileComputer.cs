/*
 * Builds a Honeywell scanner and a Bluetooth interface eagerly and returns those same instances.
 * An absent or unparsable "android"/"debug" setting leaves the debug flag false.
 */
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellMobileComputer : MobileComputer
    {
        HoneywellScanner _scanner;
        BluetoothInterface _bluetooth;

        public override BarcodeScanner Scanner
        {
            get { return _scanner; }
        }
        public override Bluetooth.BluetoothInterface Bluetooth
        {
            get { return _bluetooth; }
        }
        public HoneywellMobileComputer()
        {
            bool fDebug = false;
            bool.TryParse(MainApp.Configuration["android"]["debug"], out fDebug);
            _scanner = new HoneywellScanner(fDebug);
            _bluetooth = new Bluetooth.BluetoothInterface();
        }
    }
}
