/*
 * Describes a device profile with portrait orientation, a RalsanoScanner bound at construction and
 * a Bluetooth interface, whose keyboard flag the caller may choose. Dispose releases the scanner
 * once and then hands on to the base class.
 */
using Android.Content;
using Android.Content.PM;

namespace Alnotor.Warehouse.Compact.DorlaNo {
    public class DorlaNoMobileComputer : MobileComputer {

        private BarcodeScanner scanner;
        private Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface bluetooth;
        /// <summary>
        /// Defaults to true, so the one-argument constructor reports a keyboard.
        /// </summary>
        private bool _hasKeyboard = true;

        public DorlaNoMobileComputer(Context context) {
            scanner = new RalsanoScanner(context);
            bluetooth = new Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface();
        }

        public DorlaNoMobileComputer(Context context, bool hasKeyboard) {
            _hasKeyboard = hasKeyboard;
            scanner = new RalsanoScanner(context);
            bluetooth = new Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface();
        }

        public override bool HasKeyboard {
            get {
                return _hasKeyboard;
            }
        }

        public override BarcodeScanner Scanner {
            get {
                return scanner;
            }
        }

        public override Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface Bluetooth {
            get {
                return bluetooth;
            }
        }

        /// <summary>
        /// Nulling the field makes a repeated Dispose skip the scanner, and Scanner returns null
        /// after disposal.
        /// </summary>
        public override void Dispose() {
            if (scanner != null) {
                scanner.Dispose();
                scanner = null;
            }

            base.Dispose();
        }

        public override ScreenOrientation? PreferredScreenOrientation {
            get {
                return ScreenOrientation.Portrait;
            }
        }
    } // DorlaNoMobileComputer
}
