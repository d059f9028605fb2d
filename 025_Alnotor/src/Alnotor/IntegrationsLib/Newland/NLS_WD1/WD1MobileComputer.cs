/*
 * Fixed layout choices for this device: the action bar is shown, the left menu is hidden in
 * landscape, and the screen is locked to landscape. The Bluetooth interface is created only when
 * first used, and the hardware model is reported without hyphens.
 */
using Android.Content.PM;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using Android.OS;
using Alnotor.Warehouse.Compact.Bluetooth;
using Java.Lang;

namespace Alnotor.IntegrationsLib.Newland.NLS_WD1
{
    public class WD1MobileComputer : AndroidMobileComputer
    {
        private BluetoothInterface _bluetoothInterface;

        public override bool? PreferredActionBarHidden
        {
            get
            {
                return false;
            }
        }

        public override bool? PreferredLeftMenuLandscapeHidden
        {
            get
            {
                return true;
            }
        }

        public override ScreenOrientation? PreferredScreenOrientation
        {
            get
            {
                return ScreenOrientation.Landscape;
            }
        }

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public override BluetoothInterface Bluetooth => _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface());

        protected override string GetHardwareModel()
        {
            // Every hyphen is removed, so a model "X-1" is reported as "X1".
            return Build.Model.Replace("-", string.Empty);
        }
    }
}
