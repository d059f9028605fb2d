/*
 * Receives a broadcast intent carrying a scanned barcode, turns its raw bytes into text and passes
 * the text, with a symbology type, to the callback supplied at construction. The symbology integer
 * from the intent goes through the second supplied function, and the receiver holds no state
 * beyond those two delegates.
 */
using System;
using System.Text;
using Android.Content;
using Alnotor.Barcoding;

namespace Alnotor.Compact.Hardware.Bluebird
{
    internal class DefaultBluebirdBroadcastReceiver : BroadcastReceiver
    {
        private const string EXTRA_BARCODE_DECODING_DATA = "EXTRA_BARCODE_DECODING_DATA";
        private const string EXTRA_INT_DATA2 = "EXTRA_INT_DATA2";

        private readonly Action<string, BarcodeType> _onScanCallback;
        private readonly Func<int, BarcodeType> _convertIntentToBarcodeType;


        public DefaultBluebirdBroadcastReceiver(Action<string, BarcodeType> onScanCallback, Func<int, BarcodeType> convertIntentToBarcodeType)
        {
            _onScanCallback = onScanCallback;
            _convertIntentToBarcodeType = convertIntentToBarcodeType;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            var rawBarcodeData = intent.GetByteArrayExtra(EXTRA_BARCODE_DECODING_DATA);
            // When the extra is absent, -1 reaches the converter unchanged, so the converter must
            // handle it.
            var symbologyId = intent.GetIntExtra(EXTRA_INT_DATA2, -1);

            // Stays empty when the intent has no byte array, and the callback still fires with it.
            var barcodeData = "";

            if (rawBarcodeData != null)
            {
                barcodeData = Encoding.Default.GetString(rawBarcodeData);
                // The replacement character means some bytes did not decode in the default
                // encoding, so the same bytes are decoded again as Shift-JIS.
                if (barcodeData.Contains("�"))
                {
                    try
                    {
                        barcodeData = Encoding.GetEncoding("Shift-JIS")    //!!! some devices have CP932, but not the opposite..
                            .GetString(rawBarcodeData);
                    }
                    catch (ArgumentException ex)
                    {
                        // If Shift-JIS is not available, the default-decoded text with its
                        // replacement characters is kept.
                        Log.Write(ex);
                    }
                }
            }

            var barcodeType = _convertIntentToBarcodeType(symbologyId);

            _onScanCallback(barcodeData, barcodeType);
        }
    }
}
