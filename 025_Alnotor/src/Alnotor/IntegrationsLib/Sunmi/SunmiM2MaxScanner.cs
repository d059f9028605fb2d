/*
 * Keeps only an on/off flag for the base scanner class. The flag starts off, and no receiver is
 * registered and nothing is sent to hardware, so turning the scanner on or off changes IsTurnedOn
 * alone.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Core.DeviceDependency;
using Android.OS;
using Java.Util;
using Android.Views;

namespace Alnotor.IntegrationsLib.Sunmi
{
    class SunmiM2MaxScanner : BarcodeScanner
    {
        private bool enabled = false;

        public override bool IsTurnedOn
        {
            get { return enabled; }
        }

        protected override void TurnOnInternal()
        {
            enabled = true;
        }

        protected override void TurnOffInternal()
        {
            enabled = false;
        }
    }
}
