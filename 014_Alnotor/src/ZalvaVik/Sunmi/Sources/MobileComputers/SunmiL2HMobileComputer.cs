/*
 * Handheld profile with no arrow keys or keyboards. Its intent-based scanner and its Bluetooth
 * interface are each created on first access and then reused. The model code is a fixed string,
 * and the manufacturer comes from the Android build.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Compact.Hardware.Sunmi.Scanners;

namespace ZalvaVik.Sunmi.Sources.MobileComputers
{
    /// <summary>
    /// Supported device:
    /// https://www.sunmi.com/en/l2h/
    /// https://www.sunmi.com/en/product/l2h/
    /// </summary>
    public class SunmiL2HMobileComputer : MobileComputer
    {
        private Context context;
        private BarcodeScanner scanner;
        private BluetoothInterface bluetooth;

        public SunmiL2HMobileComputer(Context context)
        {
            this.context = context;
        }

        public override bool HasArrows => false;

        public override bool HasKeyboard => false;

        public override bool HasNumericKeyboard => false;

        public override BarcodeScanner Scanner
        {
            get
            {
                // The context stored by the constructor reaches the scanner only here, on first
                // access.
                return scanner ??= new Sunmi_Default_Intent_Based(context);
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                return bluetooth ??= new BluetoothInterface();
            }
        }

        protected override string GetModelAndCode()
        {
            // Fixed value; no serial number is read.
            return "L2H-#DEFAULTSERIALNEEDED#";
        }

        protected override string GetManufacturer()
        {
            return Android.OS.Build.Manufacturer;
        }
    }
}
