/*
 * Describes a PiTECH terminal to the app. It reports both keyboard kinds as present and creates
 * the JanamScanner and the BluetoothInterface lazily on first access, keeping one of each until
 * Dispose releases them and clears the fields, so a later access creates new ones.
 */
using Android.OS;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Warehouse.Compact.PiTECH
{
	public class PiTECHMobileComputer : MobileComputer
	{
		BarcodeScanner scanner;
		BluetoothInterface bluetooth;

		public override bool HasKeyboard
		{
			get { return true; }
		}

		public override bool HasNumericKeyboard
		{
			get { return true; }
		}

		public override BarcodeScanner Scanner
		{
			get
			{
				if (scanner == null)
					scanner = new JanamScanner();
				return scanner;
			}
		}

		public override BluetoothInterface Bluetooth
		{
			get
			{
				if (bluetooth == null)
					bluetooth = new BluetoothInterface();
				return bluetooth;
			}
		}

		public override void Dispose()
		{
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
		}
	}
}
