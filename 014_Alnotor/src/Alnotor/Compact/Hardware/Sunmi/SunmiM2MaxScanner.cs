/*
 * A scanner that only keeps an enabled flag, set by TurnOnInternal and cleared by TurnOffInternal;
 * this class has no receiver and no key handling of its own.
 */
using Android.Content;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Sunmi
{
    class SunmiM2MaxScanner : BarcodeScanner
    {
        private bool enabled = false;
        public override bool IsTurnedOn => enabled;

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
