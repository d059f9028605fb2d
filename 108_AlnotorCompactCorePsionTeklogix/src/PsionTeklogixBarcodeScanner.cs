/*
 * Adapts the PsionTeklogix scanner to the BarcodeScanner base. The constructor builds the driver
 * and scanner, enables five symbologies and applies them. Each completed scan disables the scanner
 * before passing its text to OnScan, so callers must call TurnOn again for the next read.
 */
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.PsionTeklogix {
    public partial class PsionTeklogixBarcodeScanner : BarcodeScanner {
        global::PsionTeklogix.Barcode.ScannerServices.ScannerServicesDriver driver;
        global::PsionTeklogix.Barcode.Scanner scanner;

        public PsionTeklogixBarcodeScanner() {
            driver = new global::PsionTeklogix.Barcode.ScannerServices.ScannerServicesDriver();
            scanner = new global::PsionTeklogix.Barcode.Scanner( driver );
            driver.EAN8Enabled = true;
            driver.EAN13Enabled = true;
            driver.Code11Enabled = true;
            driver.Code128Enabled = true;
            driver.Code39Enabled = true;
            driver.SendDoubleClickDataAsScannerData = false;
            driver.ScanIndicator = false;
            // Settings assigned above take effect only after this call, so any new driver setting
            // must be set before it.
            driver.ApplySettingChanges();
            scanner.ScanCompleteEvent += new global::PsionTeklogix.Barcode.ScanCompleteEventHandler( scanner_ScanCompleteEvent );
        }

        private void scanner_ScanCompleteEvent( object sender, global::PsionTeklogix.Barcode.ScanCompleteEventArgs e ) {
            TurnOff();
            OnScan( e.Text );
        }

        /// <summary>
        /// Reads the device state directly, so it also reflects the automatic turn-off after each
        /// scan.
        /// </summary>
        public override bool IsTurnedOn {
            get { return scanner.Enabled; }
        }

        public override void TurnOn() {
            scanner.Enabled = true;
        }

        public override void TurnOff() {
            scanner.Enabled = false;
        }

    }
}
