/*
 * Exposes a PsionTeklogixBarcodeScanner that is created on the first access of Scanner.
 */
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using PsionTeklogix.Barcode;

namespace Alnotor.Compact.Core.PsionTeklogix {
    public class PsionTeklogixMobileComputer : MobileComputer {

        public override BarcodeScanner Scanner {
            get {
                if ( scanner == null && !disposing )
                    scanner = new PsionTeklogixBarcodeScanner();
                return scanner;
            }
        }

        public override void Dispose() {
            // Set before base disposal so that a Scanner access during or after disposal does not
            // create a new device.
            disposing = true;
            base.Dispose();
        }
    }
}
