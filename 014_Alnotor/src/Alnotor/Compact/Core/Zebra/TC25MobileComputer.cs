/*
 * Describes a TC25 device. Its scanner switcher is built from a TC25Scanner factory and a
 * DataWedgeScannerBase factory with ConnectionMethod.DataWedge, and Scanner asks the switcher on
 * every read. Bluetooth is created on first access, and the same instance is returned afterwards.
 * Keyboard flags and the model code come unchanged from MobileComputer.
 */
using System;
using Android.Content;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Symbol.XamarinEMDK;

namespace Alnotor.Compact.Core.Zebra
{
    public class TC25MobileComputer : MobileComputer
    {
        protected Context context;
        private readonly ScannerConnectionSwitcher<TC25Scanner, DataWedgeScannerBase> scannerSwitcher;
        private BluetoothInterface _bluetooth;

        public TC25MobileComputer(Context context)
        {
            this.context = context;
            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context,
                () => new TC25Scanner(context),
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
                if (_bluetooth == null)
                {
                    _bluetooth = new BluetoothInterface();
                }
                return _bluetooth;
            }
        }

    }
}
