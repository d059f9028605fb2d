/*
 * Describes a TC55 device and is the base class for the TC51 and TC56 classes. Its switcher pairs
 * a TC55Scanner factory with a DataWedge factory. Unlike the other switchers here, it passes
 * ConnectionMethod.Emdk. Scanner asks the switcher on each read, and Bluetooth is created once on
 * first access.
 */
using System;
using Android.Content;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Zebra
{
    public class TC55MobileComputer : MobileComputer
    {
        /// <summary>
        /// Protected so the TC51 and TC56 subclasses can reach the context; the switcher field is
        /// private, so each subclass builds and reads its own.
        /// </summary>
        protected Context context;
        private readonly ScannerConnectionSwitcher<TC55Scanner, DataWedgeScannerBase> scannerSwitcher;
        private BluetoothInterface _bluetooth;

        public TC55MobileComputer(Context context)
        {
            this.context = context;

            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context,
                () => new TC55Scanner(context),
                () =>
                {
                    var scanner = new DataWedgeScannerBase(context, false);
                    System.Threading.Tasks.Task.Factory.StartNew(async () => await scanner.Initialize()).Wait();
                    return scanner;
                }, false, ConnectionMethod.Emdk);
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
