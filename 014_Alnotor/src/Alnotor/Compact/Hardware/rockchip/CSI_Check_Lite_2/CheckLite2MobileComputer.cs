/*
 * Describes a landscape price-checker device that has ScannerEmulateKeyboard set to true and a
 * NullScanner as its Scanner, built lazily and cached. Construction stores autoRun as true in the
 * default shared preferences every time an instance is created. Its identity is fixed:
 * manufacturer "CSI" and a model code ending in a placeholder serial.
 */
using Android.Content;
using Android.Content.PM;
using Android.Preferences;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.rockchip.CSI_Check_Lite_2
{
    public class CheckLite2MobileComputer : AndroidMobileComputer
    {
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetooth;

        public CheckLite2MobileComputer(Context context)
        {
            SetAutoRun(context);
        }

        public override bool IsPriceChecker => true;

        public override bool IsHardwareScanner => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;

        public override bool ScannerEmulateKeyboard => true;

        public override BarcodeScanner Scanner
        {
            get
            {
                // Created on first access and reused afterwards.
                if (_scanner == null)
                {
                    _scanner = new NullScanner();
                }
                return _scanner;
            }
        }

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

        protected override string GetManufacturer() => "CSI";

        protected override string GetModelAndCode() => "CHECKLITE2" + "-#DEFAULTSERIALNEEDED#";

        private void SetAutoRun(Context context)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            // Commit writes synchronously, so the value read back and logged on the next line is
            // already the stored true.
            prefs.Edit().PutBoolean("autoRun", true).Commit();
            Log.Write($"autoRunState is - {prefs.GetBoolean("autoRun", false)}", Log.LogType.Info);
        }
    }
}
