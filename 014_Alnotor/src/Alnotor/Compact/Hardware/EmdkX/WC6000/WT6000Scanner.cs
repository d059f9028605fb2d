/*
 * Tracks the scanner's on/off state only as an in-memory flag that the turn-on and turn-off
 * overrides flip and IsTurnedOn reports; ShowScanButton always returns false.
 */
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.EmdkX.WC6000
{
    class WT6000Scanner : BarcodeScanner
    {
        /// <summary>
        /// Starts false, so IsTurnedOn reports off until TurnOnInternal runs.
        /// </summary>
        private bool isTurnedOn = false;

        public override bool ShowScanButton
        {
            get { return false; }
        }

        public override bool IsTurnedOn
        {
            get { return isTurnedOn; }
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
