/*
 * Describes a handheld without a keyboard, arrows or numeric keys. The broadcast-based scanner and
 * the Bluetooth object are created on first access and cached. The model string is a fixed value,
 * while the manufacturer is read from the device.
 */
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.IntegrationsLib.Sunmi.Scanners;

namespace Alnotor.IntegrationsLib.Sunmi.Sources.MobileComputers
{
    public class SunmiL2HMobileComputer : MobileComputer
    {
        private Context context;
        private BarcodeScanner scanner;
        private BluetoothInterface bluetooth;

        public SunmiL2HMobileComputer(Context context)
        {
            this.context = context;
        }

        public override bool HasArrows { get { return false; } }

        public override bool HasKeyboard { get { return false; } }

        public override bool HasNumericKeyboard { get { return false; } }

        public override BarcodeScanner Scanner
        {
            // Cached so that the service binding and receiver registration done in the scanner's
            // constructor happen only once for this instance.
            get { return scanner = scanner ?? new Sunmi_Default_Intent_Based(context); }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                return this.bluetooth = this.bluetooth ?? new BluetoothInterface();
            }
        }

        protected override string GetModelAndCode()
        {
            return "L2H-#DEFAULTSERIALNEEDED#";
        }
        protected override string GetManufacturer()
        {
            return Build.Manufacturer;
        }
    }
}
