/*
 * Scanner that never scans. It hides the scan button and only records the on/off state set through
 * the base class's turn-on and turn-off hooks. Callers thus get a working BarcodeScanner object
 * with no device behind it.
 */
using Android.Content;
using Android.App;
using Alnotor.Barcoding;
using Android.OS;

namespace Alnotor.Warehouse.Compact
{
    public class NullScanner : BarcodeScanner
    {
        public override bool ShowScanButton
        {
            get
            {
                return false;
            }
        }

        private bool isTurnedOn;
        public override bool IsTurnedOn
        {
            get
            {
                return isTurnedOn;
            }
        }

        protected override void TurnOnInternal()
        {
            isTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            isTurnedOn = false;
        }

    }
}
