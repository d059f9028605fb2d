/*
 * Reuses TC55MobileComputer for Bluetooth and the other members but replaces its scanner. The base
 * constructor runs first, then this one builds a second switcher from a TC56Scanner factory and a
 * DataWedgeOldScanner factory. Scanner reads only from this class's switcher.
 */
using Android.Content;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Zebra
{
    public class TC51MobileComputer : TC55MobileComputer
    {
        private readonly ScannerConnectionSwitcher<TC56Scanner, DataWedgeOldScanner> scannerSwitcher;

        public TC51MobileComputer(Context context)
            : base(context)
        {
            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context,
                () => new TC56Scanner(context),
                () =>
                {
                    var scanner = new DataWedgeOldScanner(context, false);

                    scanner.InitializeConnection();

                    return scanner;
                }, false, ConnectionMethod.DataWedge);
        }

        public override BarcodeScanner Scanner => scannerSwitcher.GetScanner();
    }
}
