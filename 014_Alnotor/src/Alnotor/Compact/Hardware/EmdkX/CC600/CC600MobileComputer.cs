/*
 * Describes the CC600 device: fixed landscape layout, a hidden left menu, price-checker mode and a
 * lazily created Bluetooth interface. The barcode scanner comes from a ScannerConnectionSwitcher
 * that builds either an EMDK-based CC600Scanner or a DataWedge scanner. Since runtimeSwitch is not
 * passed, the connection is chosen once, on the first Scanner access. That choice comes from the
 * saved preference, or DataWedge when no preference exists.
 */
using Android.Content;
using Android.Content.PM;
using Alnotor.Compact.Core.Zebra;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using System.Threading.Tasks;

namespace Alnotor.Compact.Hardware.EmdkX.CC600
{
    public class CC600MobileComputer : MobileComputer
    {
        private Context context;
        private CC600Scanner scanner;
        private BluetoothInterface bluetooth;
        private readonly ScannerConnectionSwitcher<CC600Scanner, DataWedgeScannerBase> scannerSwitcher;

        public CC600MobileComputer(Context context)
        {
            this.context = context;

            scannerSwitcher = ScannerConnectionSwitcher.Create(
                context,
                createEmdkScanner: () => new CC600Scanner(context),
                createDataWedgeScanner: () => 
                {
                    var scanner = new DataWedgeScannerBase(context, isNavigation: false);
                    // Starts Initialize on a thread-pool task and waits on that task before the
                    // factory returns the scanner.
                    Task.Factory.StartNew(async () => { await scanner.Initialize(); }).Wait();
                    return scanner;
                },
                defaultConnection: ConnectionMethod.DataWedge);
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // Created on first access and reused afterwards.
                if (bluetooth == null)
                {
                    bluetooth = new BluetoothInterface();
                }
                return bluetooth;
            }
        }
        public override BarcodeScanner Scanner
        {
            get
            {
                // Each read asks the switcher, which builds the scanner on the first call and
                // returns the cached one after that.
                return scannerSwitcher.GetScanner();
            }
        }
        public override ScreenOrientation? PreferredScreenOrientation
        {
            get
            {
                return ScreenOrientation.Landscape;
            }
        }
        public override bool? PreferredLeftMenuLandscapeHidden
        {
            get
            {
                return true;
            }
        }
        public override bool IsPriceChecker
        {
            get
            {
                return true;
            }
        }
    }
}
