/*
 * Describes a TC21 device. Its scanner switcher is built from a TC21Scanner factory and a
 * DataWedge factory, and Scanner asks the switcher on each read. Bluetooth is created on first
 * access and then reused. On API level 29 and above, the model code joins the build model with a
 * serial that GetSerial resolves once and caches; older levels use the base implementation.
 */
using System;
using Android.Content;
using Android.OS;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Symbol.XamarinEMDK;

namespace Alnotor.Compact.Core.Zebra
{
    public class TC21MobileComputer : MobileComputer
    {
        protected Context context;
        private readonly ScannerConnectionSwitcher<TC21Scanner, DataWedgeScannerBase> scannerSwitcher;
        private BluetoothInterface _bluetooth;
        private string cachedSerial;

        public TC21MobileComputer(Context context)
        {
            this.context = context;
            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context,
                () => new TC21Scanner(context),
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
                return _bluetooth ?? (_bluetooth = new BluetoothInterface());
            }
        }

        /// <summary>
        /// Prefers the base device code when ZebraAxis accepts it; otherwise it blocks the caller
        /// until the asynchronous SerialNumber lookup completes.
        /// </summary>
        private string GetSerial()
        {
            string serial = base.GetDeviceCode();

            if (ZebraAxis.CheckLicenseGrantedSerialAxi(serial))
            {
                return serial;
            }

            return SerialNumber.GetSerialNumber(context, 5000).GetAwaiter().GetResult();
        }


        protected override string GetModelAndCode()
        {
            if ((int)Build.VERSION.SdkInt < 29)
            {
                return base.GetModelAndCode();
            }
            // The null-coalescing assignment caches only a non-null serial, so a null result is
            // looked up again on the next call.
            return Build.Model + "-" + (cachedSerial ?? (cachedSerial = GetSerial()));
        }
    }
}
