/*
 * Describes a TC75 device. Its scanner switcher is built from a TC75Scanner factory and a
 * DataWedgeScannerBase factory with ConnectionMethod.DataWedge, and Scanner asks the switcher on
 * each read. Bluetooth is created on first access and then reused, and keyboard flags and the
 * model code are left to MobileComputer. Unlike the protected field in several sibling classes,
 * the context here is private.
 */
using System;
using Android.Content;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Zebra
{
    public class TC75MobileComputer : MobileComputer
    {
        private Context context;
        private readonly ScannerConnectionSwitcher<TC75Scanner, DataWedgeScannerBase> scannerSwitcher;
        private BluetoothInterface _bluetooth;

        public TC75MobileComputer(Context context)
        {
            this.context = context;
            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context,
                () => new TC75Scanner(context),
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
