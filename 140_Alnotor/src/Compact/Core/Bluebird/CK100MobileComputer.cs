/*
 * Describes one handheld model to the rest of the app. It reports that it has no hardware scanner,
 * that it runs as a price checker, and who its maker is. It creates its scanner and Bluetooth
 * objects on first read and returns those same instances on every later read.
 */
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Alnotor.Warehouse.Compact;
using Bluetooth = Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Bluebird
{
	public class CK100MobileComputer : MobileComputer
	{
        public override bool IsHardwareScanner
        {
            get { return false; }
        }

        public override bool IsPriceChecker
        {
            get { return true; }
        }

        protected override string GetManufacturer()
        {
            return "Bluebird";
        }

        public CK100MobileComputer()
        {
        }

        private BarcodeScanner scanner;
		public override BarcodeScanner Scanner
		{
			get
			{
				// The first read stores a NullScanner, so this property never returns null.
				if (scanner == null)
					scanner = new NullScanner();
				return scanner;
			}
		}

		private Alnotor.Warehouse.Compact.BluetoothInterface bluetooth;
		public override Alnotor.Warehouse.Compact.BluetoothInterface Bluetooth
		{
			get
			{
				if (bluetooth == null)
					bluetooth = new Alnotor.Warehouse.Compact.BluetoothInterface();
				return bluetooth;
			}
		}
	}
}
