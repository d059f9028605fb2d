/*
 * Passes text from a broadcast's "scannerdata" extra to the given scanner as an Unknown barcode
 * type. When the scanner is not turned on, the broadcast is dropped and an error is shown instead.
 */
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Seuic
{
    public class BarcodeReceiver : BroadcastReceiver
    {
        private readonly BarcodeScanner _scanner;

        public BarcodeReceiver(BarcodeScanner scanner)
        {
            _scanner = scanner;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (!_scanner.IsTurnedOn)
            {
                Baloon.ShowErrorAnyway(LR.Get("This window does not support scanning!"));
                return;
            }

            // Turned off before OnScan so that a broadcast arriving during processing is rejected;
            // nothing here turns it back on.
            _scanner.TurnOff();
            var data = intent.GetStringExtra("scannerdata");
            _scanner.OnScan(data, BarcodeType.Unknown, true);
        }
    }
}
