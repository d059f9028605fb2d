/*
 * Turns a scanner broadcast into a scan event for a CSIMobileOneScanner. It reads the raw barcode
 * bytes and a one-byte type code from the intent and decodes the bytes to text. It then maps three
 * known codes to BarcodeType values and passes the text and type to OnScan.
 */
using Android.Content;
using Android.Media;
using Android.Views;
using Alnotor.Barcoding;
using System.Text;

namespace Alnotor.Compact.Hardware.CSI
{
    class Receiver : BroadcastReceiver
    {
        CSIMobileOneScanner _scanner;

        public Receiver(CSIMobileOneScanner scanner)
        {
            _scanner = scanner;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            var barcodeData = intent.GetByteArrayExtra("barocode");
            var barcodeLen = intent.GetByteExtra("barcodeType", 0);

            string barcodeString = new string(Encoding.Default.GetChars(barcodeData));

            // This stays at -1, a value outside the named types, whenever the code matches none of
            // the three cases below.
            BarcodeType barcodeTypeNew = (BarcodeType)(-1);

            if (barcodeLen == 0x49)
            {
                barcodeTypeNew = BarcodeType.Gs1;
            }
            else if (barcodeLen == 0x6A)
            {
                barcodeTypeNew = BarcodeType.Code128;
            }
            else if (barcodeLen == 0x7D)
            {
                barcodeTypeNew = BarcodeType.Gs1Expanded;
            }
            _scanner.OnScan(barcodeString, barcodeTypeNew, true);
        }
    }
}
