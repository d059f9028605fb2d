/*
 * Describes a second handheld model with the same profile: no hardware scanner, price-checker mode
 * and a fixed maker name. Its scanner and Bluetooth objects are created lazily and kept for reuse.
 * Dispose releases whichever of them were actually created and then runs the base cleanup.
 */
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Bluetooth = Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.CSI
{
	public class Z83MobileComputer : MobileComputer
	{
        public Z83MobileComputer()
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
            return "CSI";
        }

        private BarcodeScanner scanner;
		public override BarcodeScanner Scanner
		{
			get
			{
				// Created once and then shared, so every caller sees the same placeholder scanner.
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
			// Only objects that a getter created are disposed. Nulling the fields makes a repeated
			// Dispose skip them, and a later getter read builds new instances.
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
			// The base cleanup runs after this class's own objects are released.
			base.Dispose();
		}
	}
}
