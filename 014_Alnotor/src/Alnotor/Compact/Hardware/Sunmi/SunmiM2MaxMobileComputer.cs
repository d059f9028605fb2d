/*
 * A device profile with no arrows or keyboards. Its model code is "M2MAX-" followed by
 * GetDeviceCode(), and it holds a SunmiM2MaxScanner that is created when the object is built.
 */
using Android.Content;
using Alnotor.Compact.Hardware.Sunmi;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Sunmi
{
    public class SunmiM2MaxMobileComputer : MobileComputer
    {
        protected override string GetModelAndCode()
        {
            return "M2MAX-" + GetDeviceCode();
        }

        public override BarcodeScanner Scanner => scanner;

        public override bool HasArrows => false;

        public override bool HasKeyboard => false;

        public override bool HasNumericKeyboard => false;


        protected BarcodeScanner scanner = new SunmiM2MaxScanner();
    }
}
