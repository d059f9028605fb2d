using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.PsionTeklogix {

	public class PsionTeklogixMobileComputer : MobileComputer {

		/// <summary>
		/// Obtains barcode scanner class instance
		/// </summary>
		public override BarcodeScanner Scanner {
			get {

				// Created lazily on first use; once Dispose starts this returns whatever exists,
				// possibly null.
				if (scanner == null && !disposing)
					scanner = new PsionTeklogixBarcodeScanner();

				return scanner;
			}
		}
		
		// A flag - are we disposing an object now or not
		// used to prevent new instances creation while disposing
		bool disposing;
		BarcodeScanner scanner;

		public override void Dispose() {
			// Set before base.Dispose so a Scanner read during disposal creates no new reader.
			disposing = true;
			base.Dispose();
		}

		public PsionTeklogixMobileComputer() {
			disposing = false;
		}
	}
}
