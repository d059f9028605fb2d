/*
 * Barcode scanner that always reports itself as turned on; its turn-on and turn-off hooks are
 * empty, so that state never changes.
 */
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Amber
{
    public class AMBER_EM0xBarcodeScanner : BarcodeScanner
    {
        public AMBER_EM0xBarcodeScanner()
        {
        }

        public override bool IsTurnedOn
        {
            get
            {
                return true;
            }
        }

        protected override void TurnOffInternal()
        {
        }

        protected override void TurnOnInternal()
        {
        }
    }
}
