/*
 * Scanner for the S45 GRIP. It loads the S45grip preferences asset and switches four trigger keys
 * (front, left, SytaTo and PoGo) to the same state.
 */
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Com.Xcheng.Scanner;
using Boolean = System.Boolean;
using Console = System.Console;

namespace Alnotor.Compact.Hardware.MertechMovfast.S45
{
    class MertechMovfastS45GRIPBarcodeScanner : MertechMovfastBarcodeScanner
    {
        private const string ASSET_NAME = "comXchengScannere3PreferencesS45grip.xml";


        public MertechMovfastS45GRIPBarcodeScanner(Context context)
            : base(context, preferencesFileName: ASSET_NAME)
        {

        }

        public override bool SwitchScannerTriggersState(bool enable)
        {
            Log.LogCat("SwitchScannerTriggersState", "MertechMovfastIntegration", Log.LogType.Debug);
            XcBarcodeScanner.SetFrontScanKeyEnable(enable);
            XcBarcodeScanner.SetLeftScanKeyEnable(enable);
            XcBarcodeScanner.SetSytaToKeyEnable(enable);
            // The PoGo key is the one this model adds over the S40 set. The call results are
            // ignored and true is always returned.
            XcBarcodeScanner.SetPoGoScanKeyEnable(enable);
            return true;
        }
    }
}
