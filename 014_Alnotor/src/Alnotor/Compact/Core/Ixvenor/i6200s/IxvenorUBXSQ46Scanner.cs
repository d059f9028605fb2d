/*
 * Barcode scanner whose on/off state is an in-memory flag: TurnOnInternal and TurnOffInternal set
 * or clear it, and IsTurnedOn reports it back unchanged.
 */
using Android.Views;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Ixvenor.i6200s
{
    public class IxvenorUBXSQ46Scanner : BarcodeScanner
    {

        public IxvenorUBXSQ46Scanner()
        {
        }

        private bool _isTurnedOn;
        public override bool IsTurnedOn
        {
            get
            {
                return _isTurnedOn;
            }
        }

        protected override void TurnOffInternal()
        {
            _isTurnedOn = false;
        }

        protected override void TurnOnInternal()
        {
            _isTurnedOn = true;
        }
    }
}
