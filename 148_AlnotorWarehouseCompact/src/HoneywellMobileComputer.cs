/*
 * Provides one mobile-computer implementation: a scanner created once in the constructor and
 * returned by Scanner, and a Bluetooth interface built on first access and reused afterwards.
 */
using Alnotor.Compact;

namespace Alnotor.Warehouse.Compact {

	public class HoneywellMobileComputer : MobileComputer {

		private HoneywellScanner scanner;

		public HoneywellMobileComputer() {
			scanner = new HoneywellScanner();
		}

		public override BarcodeScanner Scanner {
			get { return scanner; }
		}

		BluetoothInterface _bluetooth;
		public override BluetoothInterface Bluetooth {
			get {
				if (_bluetooth == null)
					_bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
				return _bluetooth;
			}
		}

	}

}
