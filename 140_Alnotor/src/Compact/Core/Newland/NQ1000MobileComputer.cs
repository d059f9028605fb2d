/*
 * Describes another handheld model that reports no hardware scanner, works as a price checker and
 * names its maker. It builds a placeholder scanner and a Bluetooth interface on first access and
 * keeps them. On Dispose it frees both, if they exist, before passing cleanup to the base class.
 */
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Alnotor.Warehouse.Compact;
using Bluetooth = Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Newland
{
	public class NQ1000MobileComputer : MobileComputer
	{
	    public NQ1000MobileComputer()
        {
        }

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
            return "Newland";
        }

        private BarcodeScanner scanner;
		public override BarcodeScanner Scanner
		{
			get
			{
				// Lazy creation means a device that never reads Scanner never allocates one.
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

		public override void Dispose()
		{
			// The null checks cover getters that were never read. Resetting the fields to null
			// lets Dispose run twice without disposing the same object again.
			if (scanner != null)
			{
				scanner.Dispose();
				scanner = null;
			}
			if (bluetooth != null)
			{
				bluetooth.Dispose();
				bluetooth = null;
			}
			// The base class is disposed last.
			base.Dispose();
		}
	}
}
