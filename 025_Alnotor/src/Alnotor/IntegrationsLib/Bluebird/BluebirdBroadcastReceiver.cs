/*
 * Listens for the barcode service's callback broadcasts and turns decoded data into scans on the
 * given BarcodeScanner. Register adds an IntentReceiver for the three callback actions, and a flag
 * stops it from registering twice. Unregister removes it, and both methods log errors instead of
 * throwing. OnIntentReceive records the first nonzero handle and logs request success and failure.
 * For decoded data it switches the scanner off, then passes the text and the mapped barcode type
 * to OnScan, so each turn-on gives at most one scan. SymbologyIdToBarcodeType translates the
 * service's numeric symbology ids.
 */
using System;
using System.Text;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using BarcodeType = Alnotor.Barcoding.BarcodeType;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse;

namespace Alnotor.IntegrationsLib.Bluebird
{
    internal class BluebirdBroadcastReceiver : Warehouse.Compact.IIntentReceiverCallback
    {
		private readonly IntentFilter _filter;
		private readonly Context _context;
        private readonly BarcodeScanner _scanner;

        /// <summary>
        /// True only after a registration succeeded. It is used to skip a second Register and to
        /// unregister only what was registered.
        /// </summary>
        private bool _isReceiverRegistered;
        private IntentReceiver _receiver;


        /// <summary>
        /// Zero means no handle yet. It is filled from the first callback that carries a nonzero
        /// EXTRA_HANDLE.
        /// </summary>
        internal int Handle { get; set; }

        internal BluebirdBroadcastReceiver(Context context, BarcodeScanner scanner) 
        {
            _context = context;
            _scanner = scanner;
            _isReceiverRegistered = false;

            _filter = new IntentFilter();
            // The receiver forwards each broadcast that matches the filter to OnIntentReceive on
            // this object.
            _receiver = new IntentReceiver(this);

            _filter.AddAction(BluebirdConstants.ACTION_BARCODE_CALLBACK_DECODING_DATA);
            _filter.AddAction(BluebirdConstants.ACTION_BARCODE_CALLBACK_REQUEST_SUCCESS);
            _filter.AddAction(BluebirdConstants.ACTION_BARCODE_CALLBACK_REQUEST_FAILED);

        }

		internal void Register()
		{
			try
			{
                if (!_isReceiverRegistered)
                {
                    // If this throws, the flag stays false, so a later Register call tries again.
                    _context.SafeRegisterReceiver(_receiver, _filter, true);
                    _isReceiverRegistered = true;
                }
			}
			catch (Exception e)
            {
                Log.LogCat("Error register BBSettings receiver - " + e.Message, "BluebirdIntegration", Log.LogType.Error);
            }
		}

        internal void Unregister()
        {
            try
            {
                // If unregistering fails, the flag stays true and the error is only logged.
                if (_isReceiverRegistered)
                {
                    _context.UnregisterReceiver(_receiver);
                    _isReceiverRegistered = false;
                }
            }
            catch (Exception e)
            {
                Log.LogCat("Error unregister BBSettings receiver - " + e.Message, "BluebirdIntegration", Log.LogType.Error);
            }
        }

        #region IIntentReceiverCallback implementation

        public void OnIntentReceive(Context context, Intent intent)
        {
            try
            {
                var action = intent.Action;
                var extraint = intent.GetIntExtra(BluebirdConstants.EXTRA_INT_DATA3, 0);
                var extraHandle = intent.GetIntExtra(BluebirdConstants.EXTRA_HANDLE, 0);

                // Example: the first intent carries handle 0, so Handle stays 0. The next carries
                // 7, so Handle becomes 7, and any later value is ignored.
                if (Handle == 0)
                {
                    Handle = extraHandle;
                }

                switch (action)
                {
                    case BluebirdConstants.ACTION_BARCODE_CALLBACK_REQUEST_SUCCESS:
                        Log.LogCat("BBSettings request success", "BluebirdIntegration");
                        break;
                    case BluebirdConstants.ACTION_BARCODE_CALLBACK_REQUEST_FAILED:
                        // For a failed request, the result code comes in EXTRA_INT_DATA2. A
                        // missing extra reads as 0 and is not logged.
                        int RESULT = intent.GetIntExtra(BluebirdConstants.EXTRA_INT_DATA2, 0);
                        if (RESULT != 0)
                        {
                            Log.LogCat("BBSettings return error: " + RESULT, "BluebirdIntegration");
                        }
                        break;
                    case BluebirdConstants.ACTION_BARCODE_CALLBACK_DECODING_DATA:
                        // Data that arrives while the scanner is off is dropped without logging.
                        if (!_scanner.IsTurnedOn)
                            return;

                        // Turning off before delivery means any further decode broadcast is
                        // dropped by the check above until the scanner is turned on again.
                        _scanner.TurnOff();

                        var symbologyId = intent.GetIntExtra(BluebirdConstants.EXTRA_INT_DATA2, 0);
                        // A missing byte-array extra comes back null and makes the UTF-8 decode
                        // throw. The catch below logs it, and no scan is delivered.
                        var dataArray = intent.GetByteArrayExtra(BluebirdConstants.EXTRA_BARCODE_DECODING_DATA);
                        var barcode = Encoding.UTF8.GetString(dataArray);
                        var barcodeType = SymbologyIdToBarcodeType(symbologyId);

                        Log.LogCat($"OnScan: barcode: {barcode}; barcodeType: {symbologyId} - {barcodeType}", "BluebirdIntegration");

                        _scanner.OnScan(barcode, barcodeType);

                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception while handling, including one thrown inside OnScan, ends up here
                // and is only logged together with the intent.
                Log.Write($"Error receiving intent: {intent}", e);
            }
            
        }

        #endregion
        //I keep this public as we may need this in the future
        public BarcodeType SymbologyIdToBarcodeType(int symbologyId)
        {
            // Maps each listed id to a BarcodeType. Several ids share a type: 20 and 87 both give
            // GS1DataBarLimited, and 134 and 135 both give HIBCCodablockF. Any unlisted id, such
            // as 7 or 31, gives Unknown. A decode intent with no symbology extra reads as 0, so it
            // is reported as Unknown.
            switch (symbologyId)
            {
                // see https://www.bbapi.co.kr/sdk_guide/SDK_BBAPI_Programming_guide.pdf - Barcode Type
                case 1:
                    return BarcodeType.Code128;
                case 2:
                    return BarcodeType.Code2of5;
                case 3:
                    return BarcodeType.Matrix2of5;
                case 4:
                    return BarcodeType.DataMatrix;
                case 5:
                    return BarcodeType.QRCode;
                case 6:
                    return BarcodeType.SSCC18;
                case 8:
                    return BarcodeType.EAN8;
                case 9:
                    return BarcodeType.UPCA;
                case 10:
                    return BarcodeType.UPCE;
                case 11:
                    return BarcodeType.UPCE1;
                case 12:
                    return BarcodeType.MicroQRCode;
                case 13:
                    return BarcodeType.RSSExpanded;
                case 14:
                    return BarcodeType.ITF14;
                case 15:
                    return BarcodeType.GS1DataBarStacked;
                case 16:
                    return BarcodeType.GS1DataBarStackedOmni;
                case 17:
                    return BarcodeType.MaxiCode;
                case 18:
                    return BarcodeType.GS1DataBar;
                case 19:
                    return BarcodeType.Aztec;
                case 20:
                    return BarcodeType.GS1DataBarLimited;
                case 21:
                    return BarcodeType.Composite;
                case 22:
                    return BarcodeType.PostNet;
                case 23:
                    return BarcodeType.MicroPDF;
                case 24:
                    return BarcodeType.IntelligentMail;
                case 25:
                    return BarcodeType.EAN13;
                case 26:
                    return BarcodeType.Code93;
                case 27:
                    return BarcodeType.RMQR;
                case 28:
                    return BarcodeType.Codabar;
                case 29:
                    return BarcodeType.Code39;
                case 30:
                    return BarcodeType.Code11;
                case 33:
                    return BarcodeType.PDF417;
                case 34:
                    return BarcodeType.GS1DBExpandedComposite;
                case 35:
                    return BarcodeType.GS1DBLimitedComposite;
                case 84:
                    return BarcodeType.DotCode;
                case 85:
                    return BarcodeType.HanXin;
                case 87:
                    return BarcodeType.GS1DataBarLimited;
                case 92:
                    return BarcodeType.IntelligentMail;
                case 104:
                    return BarcodeType.BCGPdf417;
                case 106:
                    return BarcodeType.PostNet;
                case 113:
                    return BarcodeType.MSICode;
                case 119:
                    return BarcodeType.GridMatrix;
                case 134:
                    return BarcodeType.HIBCCodablockF;
                case 135:
                    return BarcodeType.HIBCCodablockF;
                case 137:
                    return BarcodeType.GS1DataBarStacked;
                default:
                    return BarcodeType.Unknown;
            }
        }
    }
}
