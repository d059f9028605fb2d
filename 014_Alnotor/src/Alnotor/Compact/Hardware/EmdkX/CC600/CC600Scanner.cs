/*
 * EMDK scanner for the CC600 that requires initialization and, besides the base switch, enables
 * decoding and drives the kiosk soft trigger.
 */
using Android.Content;
using Alnotor.Compact.Core.Zebra;

namespace Alnotor.Compact.Hardware.EmdkX.CC600
{
    public class CC600Scanner : EmdkXScannerBase
    { 
        public CC600Scanner(Context context) : base(context, requireInitialization: true)
        {
        }
        protected override void TurnOnInternal()
        {
            // The base state changes first, then the decoder is enabled and the kiosk soft trigger
            // started; turning off disables first, then stops the trigger.
            base.TurnOnInternal();
            Enable();
            SoftTriggerStartKiosk();
        }

        protected override void TurnOffInternal()
        {
            base.TurnOffInternal();
            Disable();
            SoftTriggerStopKiosk();
        }
    }
}
