/*
 * Receives the Meferi decode broadcast and passes its "data" and "type" string extras to the
 * owning MeferiBarcodeScanner through OnScanBarcode.
 */
using Android.Content;
using System;

namespace Alnotor.Compact.Hardware.Meferi
{
    /// <summary>
    /// Handles the Meferi decode broadcast (android.intent.action.MEF_ACTION)
    /// and forwards the barcode and symbology type to the owning scanner.
    /// </summary>
    public class MeferiScanBarcodeReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Action string that the intent filter for this receiver must match.
        /// </summary>
        public const string INTENT_NAME = "android.intent.action.MEF_ACTION";

        /// <summary>
        /// Intent extra keys read in OnReceive; either can come back null if the broadcast lacks
        /// it, and the null is passed on as it is.
        /// </summary>
        protected const string INTENT_DATA_BARCODE = "data";
        protected const string INTENT_DATA_BARCODETYPE = "type";

        private readonly MeferiBarcodeScanner _barcodeScanner;

        public MeferiScanBarcodeReceiver(MeferiBarcodeScanner barcodeScanner)
        {
            _barcodeScanner = barcodeScanner;
        }

        /// <summary>
        /// An exception thrown while reading the extras or inside OnScanBarcode is logged as an
        /// error and not rethrown, so the broadcast is simply dropped.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                var barcode = intent.GetStringExtra(INTENT_DATA_BARCODE);
                var barcodeType = intent.GetStringExtra(INTENT_DATA_BARCODETYPE);
                _barcodeScanner.OnScanBarcode(barcode, barcodeType);
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }
    }
}
