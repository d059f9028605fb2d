/*
 * Describes a handheld without a keyboard, arrows or numeric keys. Its model string joins "M2MAX-"
 * with the inherited device code, and its scanner is created when the object is built rather than
 * on first access.
 */
using Android.OS;
using Android.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Core.DeviceDependency;
using Java.Util;
using Java.Lang;


namespace Alnotor.IntegrationsLib.Sunmi
{
    public class SunmiM2MaxMobileComputer : Alnotor.Warehouse.Compact.MobileComputer
    {
        protected override string GetModelAndCode()
        {
            return "M2MAX-" + GetDeviceCode();
        }

        protected BarcodeScanner scanner = new SunmiM2MaxScanner();

        public override BarcodeScanner Scanner  { get { return scanner; } }

        public override bool HasArrows { get { return false; } }

        public override bool HasKeyboard { get { return false; } }

        public override bool HasNumericKeyboard { get { return false; } }
    }
}
