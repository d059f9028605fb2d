/*
 * Device profile that requests a visible action bar, a hidden left menu in landscape and landscape
 * orientation. It creates one BluetoothInterface on first access and reports the hardware model
 * with hyphens removed.
 */
using Android.Content.PM;
using Android.OS;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.Newland.NLS_WD1
{
    public class WD1MobileComputer : AndroidMobileComputer
    {
        private BluetoothInterface _bluetoothInterface = null;

        public override bool? PreferredActionBarHidden { get { return false; } }
        public override bool? PreferredLeftMenuLandscapeHidden { get { return true; } }
        public override ScreenOrientation? PreferredScreenOrientation { get { return ScreenOrientation.Landscape; } }
        public override BluetoothInterface Bluetooth { get { return _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface()); } }

        protected override string GetHardwareModel()
        {
            // Example: a Build.Model of "AB-12" is reported as "AB12".
            return Build.Model.Replace("-", string.Empty);
        }
    }
}
