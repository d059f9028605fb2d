/*
 * Describes a TC52 device. Its scanner switcher is built from a TC52Scanner factory and a
 * DataWedgeScannerBase factory with ConnectionMethod.DataWedge, and Scanner asks the switcher on
 * every read. Bluetooth is created on first access and then reused, while the keyboard flags and
 * model code are inherited from MobileComputer.
 */
using System;
using Android.Content;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Zebra
{
	public class TC52MobileComputer : MobileComputer
	{
		protected Context context;
		private readonly ScannerConnectionSwitcher<TC52Scanner, DataWedgeScannerBase> scannerSwitcher;
        private BluetoothInterface _bluetooth;

		public TC52MobileComputer(Context context)
		{
			this.context = context;
			this.scannerSwitcher = ScannerConnectionSwitcher.Create(context,
				() => new TC52Scanner(context),
				() =>
				{
					var scanner = new DataWedgeScannerBase(context, false);
					System.Threading.Tasks.Task.Factory.StartNew(async () => await scanner.Initialize()).Wait();
					return scanner;
				}, false, ConnectionMethod.DataWedge);
		}

		public override BarcodeScanner Scanner => scannerSwitcher.GetScanner();

		public override BluetoothInterface Bluetooth
        {
            get
            {
                if(_bluetooth == null)
                {
                    _bluetooth = new BluetoothInterface();
                }
                return _bluetooth;
            }
        }
	}
}
