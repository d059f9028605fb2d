/*
 * Scanner for the S40 model. It passes the S40 preferences asset to the base constructor. When
 * triggers are switched, it sets the front, left and SytaTo scan keys together.
 */
using Android.Content;
using Android.Locations;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using Com.Xcheng.Scanner;
using Android.Runtime;
using Java.Lang;
using Java.Lang.Reflect;
using Boolean = System.Boolean;
using Console = System.Console;

namespace Alnotor.Compact.Hardware.MertechMovfast.S40
{
    class MertechMovfastS40BarcodeScanner : MertechMovfastBarcodeScanner
    {
        private const string ASSET_NAME = "comXchengScannere3PreferencesS40.xml";


        public MertechMovfastS40BarcodeScanner(Context context)
            : base(context, preferencesFileName: ASSET_NAME)
        {
        }

        public override bool SwitchScannerTriggersState(bool enable)
        {
            Log.LogCat("SwitchScannerTriggersState", "MertechMovfastIntegration", Log.LogType.Debug);
            // All three keys receive the same state, and the method returns true without checking
            // the results of the SDK calls.
            XcBarcodeScanner.SetFrontScanKeyEnable(enable);
            XcBarcodeScanner.SetLeftScanKeyEnable(enable);
            XcBarcodeScanner.SetSytaToKeyEnable(enable);
            return true;
        }
    }
}
