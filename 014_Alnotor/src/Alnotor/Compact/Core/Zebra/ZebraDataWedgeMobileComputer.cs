/*
 * Zebra computer that scans only through DataWedge. The constructor creates the scanner with true
 * and starts its initialization, and Scanner always returns that one instance. Bluetooth is built
 * on first use, and from API level 29 the model-and-code string appends a cached serial number.
 */
using System;
using System.Threading.Tasks;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Threading = System.Threading;

namespace Alnotor.Compact.Core.Zebra
{
    public class ZebraDataWedgeMobileComputer : MobileComputer
    {
        private readonly Android.Content.Context _context;

        private readonly DataWedgeScannerBase _scanner;

        private BluetoothInterface _bluetooth;

        private string _cachedSerialNumber;

        public ZebraDataWedgeMobileComputer(Android.Content.Context context)
        {
            _context = context;

            _scanner = new DataWedgeScannerBase(context, true);

            // Waits on the task that starts Initialize before the constructor returns.
            Task.Factory.StartNew(async () => { await _scanner.Initialize(); }).Wait();
        }

        public override bool HasArrows => false;
        public override bool HasKeyboard => false;
        public override bool HasNumericKeyboard => false;
        public override BluetoothInterface Bluetooth => _bluetooth ?? (_bluetooth = new BluetoothInterface());

        public override BarcodeScanner Scanner => _scanner;

        protected override string GetModelAndCode()
        {
            if ((int)Android.OS.Build.VERSION.SdkInt < 29) return base.GetModelAndCode();

            return Android.OS.Build.Model + "-" + GetSerialNumber();
        }

        private string GetSerialNumber()
        {
            // Only a non-empty value counts as cached, so an empty result is looked up again on
            // the next call.
            if (!string.IsNullOrEmpty(_cachedSerialNumber))
                return _cachedSerialNumber;

            var deviceCode = GetDeviceCode();
            // A device code that passes the license check becomes the serial. Otherwise
            // SerialNumber is queried with 5000 and the call blocks until it finishes. There is no
            // catch here, so errors reach the caller.
            if (ZebraAxis.CheckLicenseGrantedSerialAxi(deviceCode))
            {
                _cachedSerialNumber = deviceCode;
            }
            else
            {
                _cachedSerialNumber = SerialNumber.GetSerialNumber(_context, 5000).GetAwaiter().GetResult();
            }

            return _cachedSerialNumber;
        }
    }
}
