/*
 * Inherits TC55MobileComputer but overrides Scanner. After the base constructor has built its own
 * switcher, this constructor builds another from a TC56Scanner factory and a DataWedgeScannerBase
 * factory with ConnectionMethod.DataWedge. Scanner reads from this second switcher, and Bluetooth
 * and the other members come from TC55MobileComputer.
 */
using System;
using Android.Content;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Zebra
{
    public class TC56MobileComputer : TC55MobileComputer
    {
        private readonly ScannerConnectionSwitcher<TC56Scanner, DataWedgeScannerBase> scannerSwitcher;

        public TC56MobileComputer(Context context)
            : base(context)
        {
            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context,
                () => new TC56Scanner(context),
                () =>
                {
                    var scanner = new DataWedgeScannerBase(context, false);
                    System.Threading.Tasks.Task.Factory.StartNew(async () => await scanner.Initialize()).Wait();
                    return scanner;
                }, false, ConnectionMethod.DataWedge);
        }

        public override BarcodeScanner Scanner => scannerSwitcher.GetScanner();
    }
}
