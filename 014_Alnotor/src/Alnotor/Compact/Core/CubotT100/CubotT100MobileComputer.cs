/*
 * Represents a handheld whose scanner and Bluetooth objects are each created on first property
 * read and then reused, so every caller shares one scanner instance. The device reports a
 * keyboard, arrow keys and a numeric keypad.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.CubotT100
{
	public class CubotT100MobileComputer : MobileComputer
	{
		private CubotT100Scanner _scanner;
		private Context context;
		public CubotT100MobileComputer(Context context)
		{
			this.context = context;
		}

		public override BarcodeScanner Scanner
		{
			get
			{
				if (_scanner == null)
					_scanner = new CubotT100Scanner(context);
				return _scanner;
			}
		}

		private BluetoothInterface _bluetooth;

		public override BluetoothInterface Bluetooth
		{
			get
			{
				if (_bluetooth == null)
					_bluetooth = new BluetoothInterface();
				return _bluetooth;
			}
		}

		public override bool HasKeyboard => true;

		public override bool HasArrows => true;

		public override bool HasNumericKeyboard => true;
	}
}
