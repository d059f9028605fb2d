using Android.Content;
using Alnotor.Barcoding;

namespace Alnotor.Compact.Hardware.Atol.SmartTouch.Receivers
{
    public class AtolSmartTouchBarcodeReceiver : BroadcastReceiver
    {
        private AtolSmartTouchBarcodeScanner _scanner;
       
        public AtolSmartTouchBarcodeReceiver(AtolSmartTouchBarcodeScanner scanner)
        {
            _scanner = scanner;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            var dataLength = intent.GetIntExtra("com.hht.emdk.datawedge.data_length", 0);
            // A length of 0 or a missing extra means no usable data, so no scan is reported.
            if (dataLength > 0)
            {
                var barcode = intent.GetStringExtra("com.hht.emdk.datawedge.data_string");
                // The barcode type is not read from the intent, so scans are always reported as
                // Any.
                _scanner.OnScan(barcode, BarcodeType.Any);
            }
        }
    }
}
