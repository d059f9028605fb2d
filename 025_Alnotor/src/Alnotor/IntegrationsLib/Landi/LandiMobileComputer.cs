/*
 * Describes a touch-only handheld with no arrow keys or keyboards. It lazily creates a
 * LandiBarcodeScanner and a Bluetooth interface. On the first run it shows a one-time message
 * naming the symbology settings the user must enable.
 */
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Landi
{
    public class LandiMobileComputer : MobileComputer
    {

        private readonly Context _context;
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetoothInterface;

        public LandiMobileComputer(Context context)
        {
            _context = context;
            // The preference is cleared right after the message is shown, so later constructions
            // skip it.
            if (PreferenceUtils.Instance.IsFirstRun)
            {
                string title = LR.Get("Enable barcodes");
                MessageBox.ShowOK(LR.Get("You need to go Settings -> Scanner -> Code system settings and enable and check \"Enable verification\" in<br/>1) EAN-8<br/>2) EAN-13"), title);

                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }

        public override BarcodeScanner Scanner
        {
            // Created on first access and reused, so only one receiver is registered with the
            // constructor's context.
            get { return _scanner ?? (_scanner = new LandiBarcodeScanner(_context)); }
        }

        public override BluetoothInterface Bluetooth
        {
            get { return _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface()); }
        }

        /// <summary>
        /// All three report no physical input keys on the device.
        /// </summary>
        public override bool HasArrows => false;

        public override bool HasKeyboard => false;

        public override bool HasNumericKeyboard => false;
    }
}
