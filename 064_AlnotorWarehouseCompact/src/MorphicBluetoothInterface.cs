/*
 * Switches Bluetooth radio power through the device's Utility driver, and Enable and Disable
 * return the driver's success flag. The driver handle opened in the constructor is shared by both
 * methods and closed in Dispose after the base class cleans up.
 */
using Microsoft.WindowsMobile.SharedSource.Bluetooth;
using NordicId;

namespace Alnotor.Warehouse.Compact
{
    public class MorphicBluetoothInterface : Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface 
    {
        private MHLDriver _mhlUtility;

        public MorphicBluetoothInterface() : base()
        {
            _mhlUtility = new MHLDriver("Utility");
        }

        public override bool Enable()
        {
            return _mhlUtility.SetBool("Bluetooth.Power", true);
        }

        public override bool Disable()
        {
            return _mhlUtility.SetBool("Bluetooth.Power", false);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (_mhlUtility != null)
            {
                _mhlUtility.Close();
            }
        }
    }
}
