/*
 * Turns scan-complete broadcasts into scanner callbacks by reading the barcode text from the extra
 * named by BARCODE_VALUE_EXTRA and handing it to the owning BarcodeScanner. NewlandSpeedDataConst
 * holds the action, extra and property names that HT35BarcodeScanner also uses.
 */
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;

using Android.Content;

namespace Alnotor.Compact.Hardware.Newland
{
    public class NewlandSpeedDataBroadcastReceiver : BroadcastReceiver
    {
        BarcodeScanner _scanner;

        public NewlandSpeedDataBroadcastReceiver(BarcodeScanner scanner)
        {
            _scanner = scanner;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // The scanner is switched off before the result is passed on, so each broadcast ends
            // the current scan. The type is reported as Unknown because only the text extra is
            // read.
            _scanner.TurnOff();

            string barcode = intent.GetStringExtra(NewlandSpeedDataConst.BARCODE_VALUE_EXTRA);
            _scanner.OnScan(barcode, BarcodeType.Unknown, true);
        }
    }

    public class NewlandSpeedDataConst
    {
        public const string RECEIVE_DATA_ACTION = "com.se4500.onDecodeComplete";
        public const string START_SCAN_ACTION = "com.geomobile.se4500barcode";
        public const string STOP_SCAN = "com.geomobile.se4500barcode.poweroff";
        public const string BARCODE_VALUE_EXTRA = "se4500";
        public const string TRIGGER_BUTTONS_STATE_PROP = "persist.sys.keyreport";
    }
}
