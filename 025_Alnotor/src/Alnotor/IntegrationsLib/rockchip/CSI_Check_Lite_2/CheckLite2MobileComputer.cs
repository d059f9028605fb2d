/*
 * Describes a landscape price checker whose scanner input arrives as keyboard input, so the
 * scanner object is a NullScanner. The manufacturer and model strings are fixed. Each construction
 * writes the autoRun preference as true, not only on the first run, and logs the value read back.
 */
using Android.Content;
using Android.Content.PM;
using Android.Preferences;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.rockchip.CSI_Check_Lite_2 {
    public class CheckLite2MobileComputer : AndroidMobileComputer {
        BarcodeScanner _scanner;
        BluetoothInterface _bluetooth;

        public CheckLite2MobileComputer(Context context) {
            // Default app settings - run on reboot
            SetAutoRun(context);
        }

        public override bool IsPriceChecker => true;
        
        public override bool IsHardwareScanner => true;
        
        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;
        
        public override bool ScannerEmulateKeyboard {
            get { return true; }
        }

        public override BarcodeScanner Scanner {
            get {
                return _scanner ?? (_scanner = new NullScanner());
            }
        }

        public override BluetoothInterface Bluetooth {
            get {
                return _bluetooth ?? (_bluetooth = new BluetoothInterface());
            }
        }

        protected override string GetManufacturer() {
            return "CSI";
        }

        protected override string GetModelAndCode() {
            const string Manufacturer = "CHECKLITE2";

            // No serial is read; the model string is always "CHECKLITE2-#DEFAULTSERIALNEEDED#".
            return Manufacturer + "-#DEFAULTSERIALNEEDED#";
        }

        void SetAutoRun(Context context) {
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            const string AutoRunKey = "autoRun";

            // Commit writes synchronously, so the read-back in the log shows the stored value.
            pref.Edit().PutBoolean(AutoRunKey, true).Commit();
            Log.Write($"autoRunState is - {pref.GetBoolean(AutoRunKey, false)}", Log.LogType.Info);
        }
    }
}
