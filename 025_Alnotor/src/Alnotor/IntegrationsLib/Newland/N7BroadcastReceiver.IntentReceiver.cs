/*
 * Listens for the scan-result broadcast and passes each successful read to a BarcodeScanner that
 * it does not create. Register attaches an IntentReceiver filtered on the result action, and the
 * receiver calls back into OnIntentReceive. That method hands the intent to OnIntentBarcode, which
 * checks the state extra, reads the text and the numeric type, turns the scanner off and gives
 * both to OnScan. The _receiverRegistered flag ties Register and Unregister together so that
 * repeated calls do nothing, and every entry point logs exceptions instead of letting them leave a
 * broadcast callback.
 */
using System;
using Android.Content;
using Android.OS;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Compact.Core;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.Newland
{
    public class N7BroadcastReceiver : IIntentReceiverCallback
    {
        /// <summary>
        /// Extra names read from the result intent: OnIntentBarcode requires the state extra, then
        /// the text extra, and treats the type extra as optional.
        /// </summary>
        public const string barcodeReadIntentExtraState = "SCAN_STATE";
        public const string barcodeReadIntentExtraBarcode = "SCAN_BARCODE1";
        public const string barcodeReadIntentExtraBarcodeType = "SCAN_BARCODE_TYPE";
        /// <summary>
        /// The only action in the filter built by Register, so intents with any other action never
        /// reach OnIntentReceive.
        /// </summary>
        public const string barcodeReadIntent = "nlscan.action.SCANNER_RESULT";
        private Context _context;
        private IntentReceiver _receiver;
        private BarcodeScanner _barcodeScanner;
        /// <summary>
        /// True between a successful Register and Unregister; it keeps the receiver from being
        /// registered twice, or unregistered when it never was.
        /// </summary>
        private bool _receiverRegistered;

        public N7BroadcastReceiver(Context context, BarcodeScanner scanner)
        {
            _context = context;
            _barcodeScanner = scanner;
            // The receiver holds this object as its callback and is created once, so every
            // Register and Unregister pair works on the same instance.
            _receiver = new IntentReceiver(this);
            _receiverRegistered = false;
        }

        /// <summary>
        /// Callback from the IntentReceiver; any exception from handling is logged and swallowed,
        /// so it never propagates out of broadcast delivery.
        /// </summary>
        public void OnIntentReceive(Context context, Intent intent)
        {
            try
            {
                OnIntentBarcode(intent);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public void Register()
        {
            try
            {
                if (!_receiverRegistered)
                {
                    IntentFilter filter = new IntentFilter(barcodeReadIntent);
                    // The flag is set only after this call returns; if it throws, the exception is
                    // logged, the flag stays false and a later Register tries again.
                    _context.SafeRegisterReceiver(_receiver, filter, exported: true);
                    _receiverRegistered = true;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public void Unregister()
        {
            try
            {
                if (_receiverRegistered)
                {
                    // If unregistering throws, the flag stays true, so a later Unregister tries
                    // again.
                    _context.UnregisterReceiver(_receiver);
                    _receiverRegistered = false;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Maps the numeric type extra to a BarcodeType, and several codes fold into one type: 3, 4
        /// and 5 all give Code128, and 8, 11 and 12 all give UpcA. Any unlisted value, including
        /// the -1 used when the extra is missing, returns the cast (BarcodeType)(-1) instead of
        /// throwing.
        /// </summary>
        private BarcodeType ConvertIntentToBarcodeType(int value)
        {
            switch (value)
            {
                case 2:
                    return BarcodeType.Codabar;
                case 3:
                    return BarcodeType.Code128;
                case 4:
                    return BarcodeType.Code128;
                case 5:
                    return BarcodeType.Code128;
                case 6:
                    return BarcodeType.Code93;
                case 7:
                    return BarcodeType.Pdf417;
                case 8:
                    return BarcodeType.UpcA;
                case 9:
                    return BarcodeType.Msi;
                case 10:
                    return BarcodeType.InterleavedTwoOfFive;
                case 11:
                    return BarcodeType.UpcA;
                case 12:
                    return BarcodeType.UpcA;
                case 13:
                    return BarcodeType.Ean13;
                case 14:
                    return BarcodeType.Ean8;
                case 16:
                    return BarcodeType.Code39;
                case 22:
                    return BarcodeType.Aztec;
                case 23:
                    return BarcodeType.Gs1_128;
                case 25:
                    return BarcodeType.Gs1DataMatrix;
                case 24:
                    return BarcodeType.QrCode;
                case 27:
                    return BarcodeType.Isbn;
                case 28:
                    return BarcodeType.Rss_14;
                case 30:
                    return BarcodeType.Rss_14Stacked;
                case 31:
                    return BarcodeType.Rss_36;
                case 32:
                    return BarcodeType.Rss_Expanded;
                case 33:
                    return BarcodeType.Rss_ExpandedStacked;
                case 35:
                    return BarcodeType.IataTwoOfFive;
                case 37:
                    return BarcodeType.UpcE;
                case 38:
                    return BarcodeType.UpcE;
                case 39:
                    return BarcodeType.Code11;
                case 43:
                    return BarcodeType.Plessey;
                case 256:
                    return BarcodeType.StandardTwoOfFive;
                case 257:
                    return BarcodeType.MatrixTwoOfFive;
                case 258:
                    return BarcodeType.Itf14;
                case 259:
                    return BarcodeType.Nec25;
                case 260:
                    return BarcodeType.DataMatrix;
                case 261:
                    return BarcodeType.Composite;
                case 262:
                    return BarcodeType.Postnet;
                case 268:
                    return BarcodeType.Pharmacode;
                case 269:
                    return BarcodeType.Pharmacode2TrackLeftToRight;
                case 270:
                    return BarcodeType.Pharmacode3TrackLeftToRight;
                case 512:
                    return BarcodeType.MicroQr;
                case 515:
                    return BarcodeType.MaxiCode;
                case 516:
                    return BarcodeType.MicroPdf417;
                default:
                    return (BarcodeType)(-1);
            }
        }

        /// <summary>
        /// Only an intent whose state extra equals "ok" and which carries a non-empty barcode
        /// reaches the scanner; anything else is ignored without logging.
        /// </summary>
        private void OnIntentBarcode(Intent intent)
        {
            if (intent.HasExtra(barcodeReadIntentExtraState))
            {
                string state = intent.GetStringExtra(barcodeReadIntentExtraState);
                try
                {
                    if (!String.IsNullOrEmpty(state) && state == "ok" && intent.HasExtra(barcodeReadIntentExtraBarcode))
                    {
                        string barcode = intent.GetStringExtra(barcodeReadIntentExtraBarcode);
                        if (!String.IsNullOrEmpty(barcode))
                        {
                            // -1 means no type. It is kept when the extra is absent and is also
                            // GetIntExtra's fallback, so both cases end in the default branch of
                            // ConvertIntentToBarcodeType.
                            var symType = -1;
                            if (intent.HasExtra(barcodeReadIntentExtraBarcodeType))
                            {
                                symType = intent.GetIntExtra(barcodeReadIntentExtraBarcodeType, -1);
                            }
                            // TurnOff runs before OnScan, so the scanner is already off when the
                            // scan handlers run.
                            _barcodeScanner.TurnOff();
                            _barcodeScanner.OnScan(barcode, ConvertIntentToBarcodeType(symType));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                }
            }
        }
    }
}
