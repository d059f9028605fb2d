/*
 * Wraps the Psion Teklogix scanner driver as a BarcodeScanner: the constructor enables five
 * symbologies and applies them, and each completed scan switches the scanner off and then passes
 * its text to OnScan.
 */
using PsionTeklogix.Barcode;
using PsionTeklogix.Barcode.ScannerServices;

namespace Alnotor.Compact.Core.PsionTeklogix {
	public partial class PsionTeklogixBarcodeScanner : Alnotor.Warehouse.Compact.BarcodeScanner {

		public PsionTeklogixBarcodeScanner() {

			this.driver = new ScannerServicesDriver();
			this.scanner = new global::PsionTeklogix.Barcode.Scanner(this.driver);

			this.driver.EAN8Enabled = true;
			this.driver.EAN13Enabled = true;
			this.driver.Code11Enabled = true;
			this.driver.Code128Enabled = true;
			this.driver.Code39Enabled = true;

			this.driver.SendDoubleClickDataAsScannerData = false;
			this.driver.ScanIndicator = false;

			this.driver.ApplySettingChanges();
			
			this.scanner.ScanCompleteEvent += new ScanCompleteEventHandler(this.scanner_ScanCompleteEvent);
		}

		private void scanner_ScanCompleteEvent(object sender, ScanCompleteEventArgs e) {

			// Switching off before OnScan means each TurnOn yields one read, and an OnScan handler
			// may call TurnOn to scan again.
			TurnOff();

			string text = e.Text;

			OnScan(text);
		}

	
		public override bool IsTurnedOn {
			get {
				// This reads false after every completed scan.
				return scanner.Enabled;
			}
		}

		public override void TurnOn() {
			scanner.Enabled = true;
		}

		public override void TurnOff() {
			scanner.Enabled = false;
		}
	}
}
