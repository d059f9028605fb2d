/*
 * Describes the EC30 device. Barcode scanning goes through a connection switcher that is given one
 * factory for an EMDK-based EC30Scanner and one for a DataWedge scanner, with DataWedge as the
 * connection method. Bluetooth is created only when first asked for.
 */
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;
using System;
using System.Threading.Tasks;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Zebra
{
    public class EC30MobileComputer : MobileComputer
    {
        private Android.Content.Context context;
        private readonly ScannerConnectionSwitcher<EC30Scanner, DataWedgeScannerBase> scannerSwitcher;
        private BluetoothInterface _bluetooth;

        public EC30MobileComputer(Android.Content.Context context)
        {
            this.context = context;
            // Both scanners are supplied as delegates rather than instances, and the DataWedge
            // delegate runs Initialize before handing its scanner back.
            scannerSwitcher = ScannerConnectionSwitcher.Create(context,
                () => new EC30Scanner(context),
                () =>
                {
                    var scanner = new DataWedgeScannerBase(context, false);
                    Task.Factory.StartNew(async () => { await scanner.Initialize(); }).Wait();
                    return scanner;
                },
                false,
                ConnectionMethod.DataWedge);
        }

        /// <summary>
        /// Nothing is cached here, so every read of Scanner goes back to the switcher.
        /// </summary>
        public override BarcodeScanner Scanner => scannerSwitcher.GetScanner();

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetooth == null) _bluetooth = new BluetoothInterface();
                return _bluetooth;
            }
        }
    }
}
