/*
 * Serves as the generic Zebra device. Its scanner switcher pairs a plain EmdkXScannerBase factory
 * with a DataWedge factory, and Scanner reads from the switcher on each access. Bluetooth is
 * created on first access and then reused. Models MC92N0 and MC2700 always report arrows, a
 * keyboard and a numeric keyboard; other models defer to MobileComputer. On API level 29 and
 * above, the model code is built from the model and a resolved serial, then cached.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Symbol.XamarinEMDK;

namespace Alnotor.Compact.Core.Zebra
{
    public class ZebraMobileComputer : MobileComputer
    {
        protected Context context;
        private readonly ScannerConnectionSwitcher<EmdkXScannerBase, DataWedgeScannerBase> scannerSwitcher;
        private BluetoothInterface _bluetooth;
        /// <summary>
        /// Holds the first non-empty model code computed on API level 29 and above; an empty value
        /// counts as not cached.
        /// </summary>
        private string _cashedModelAndCode;

        public ZebraMobileComputer(Context context)
        {
            this.context = context;
            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context,
                () => new EmdkXScannerBase(context, false),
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

        public override bool HasArrows
        {
            get
            {
                // MC92N0 must match exactly, while MC2700 matches in any letter case; the same
                // test repeats in the two properties below.
                if (Build.Model == "MC92N0" || Build.Model.Equals("MC2700", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                return base.HasArrows;
            }
        }

        public override bool HasKeyboard
        {
            get
            {
                if (Build.Model == "MC92N0" || Build.Model.Equals("MC2700", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                return base.HasKeyboard;
            }
        }

        public override bool HasNumericKeyboard
        {
            get
            {
                if (Build.Model == "MC92N0" || Build.Model.Equals("MC2700", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                return base.HasNumericKeyboard;
            }
        }

        protected override string GetModelAndCode()
        {
            // Below API level 29 the base result is returned directly and never stored in the
            // cache.
            if ((int)Build.VERSION.SdkInt < 29)
            {
                return base.GetModelAndCode();
            }

            if (!string.IsNullOrEmpty(_cashedModelAndCode))
            {
                return _cashedModelAndCode;
            }

            string serial = GetSerial();

            // An empty serial, or one containing "error" in any letter case, falls back to the
            // base model code, which is then cached just like a good result.
            if (string.IsNullOrEmpty(serial) || serial.Contains("error", StringComparison.OrdinalIgnoreCase))
            {
                _cashedModelAndCode = base.GetModelAndCode();
            }
            else
            {
                // Both parts lose hyphens, underscores and spaces before they are joined; e.g.
                // model "MC 33-X" and serial "AB_12-3" give "MC33X-AB123".
                string s = ReplaceNeedlessSymbols(serial);
                string m = ReplaceNeedlessSymbols(Build.Model);

                _cashedModelAndCode = m + "-" + s;
            }

            return _cashedModelAndCode;
        }
        /// <summary>
        /// Returns the base device code when ZebraAxis accepts it; otherwise it waits synchronously
        /// for the SerialNumber lookup, blocking the calling thread.
        /// </summary>
        private string GetSerial()
        {
            string serial = base.GetDeviceCode();
            string result;

            if (ZebraAxis.CheckLicenseGrantedSerialAxi(serial))
            {
                result = serial;
            }
            else
            {
                result = SerialNumber.GetSerialNumber(context, 5000).GetAwaiter().GetResult();
            }

            return result;
        }
        
        private string ReplaceNeedlessSymbols(string str)
        {
            return str.Replace("-", "").Replace("_", "").Replace(" ", "");
        }
    }
}
