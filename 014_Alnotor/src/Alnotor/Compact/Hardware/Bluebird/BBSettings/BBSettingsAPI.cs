/*
 * Connects the app's barcode scanner abstraction to the device's barcode service, which is driven
 * only through Android broadcast intents. The scanner owns a receiver that it registers on resume
 * and unregisters on pause; on resume it also sends two set-parameter broadcasts. A decode
 * broadcast is accepted only while the scanner is turned on: the scanner is turned off, the bytes
 * are read as UTF-8, and the numeric symbology is mapped to a BarcodeType before OnScan gets them.
 * The mobile computer creates that scanner lazily, and the constants hold the action names, extra
 * keys and error codes that both directions share.
 */
using System.Collections.Generic;
using Android.Content.PM;
using Alnotor.Barcoding.Hardware;
using Alnotor.CompactForms;
using System;
using Android.Content;
using Alnotor.Barcoding;
using System.Text;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Bluebird.BBSettings
{
    /// <summary>
    /// On/off state lives only in a local flag: turning on or off sends nothing to the device, so
    /// the flag alone decides whether the receiver accepts a decode.
    /// </summary>
    public class BBSettings_BarcodeScanner : BarcodeScanner
    {
        private readonly Context _context;
        private readonly BBSettings_BroadcastReceiver _receiver;
        /// <summary>
        /// Starts false, so decodes are rejected until the scanner is first turned on; the receiver
        /// reads it through IsTurnedOn.
        /// </summary>
        private bool _isTurnedOn;

        public BBSettings_BarcodeScanner(Context context)
        {
            _context = context;
            // The receiver is created here but not registered; registration waits for OnResume, so
            // no callbacks arrive before the first resume.
            _receiver = new BBSettings_BroadcastReceiver(context, this);
        }

        public override bool IsTurnedOn => _isTurnedOn;

        protected override void OnResume()
        {
            base.OnResume();
            // Registering before the parameter broadcasts lets the receiver hear the success or
            // failure callbacks that those requests can produce.
            _receiver.Register();
            // Both parameter values are sent again on every resume, passed through as given.
            SetParameter(547, "2");
            SetParameter(502, "0");
        }

        protected override void OnPause()
        {
            base.OnPause();
            _receiver.Unregister();
        }

        protected override void TurnOnInternal()
        {
            _isTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            _isTurnedOn = false;
        }

        /// <summary>
        /// Broadcasts one set-parameter request, with the numeric ID in EXTRA_INT_DATA2 and the
        /// value as a string in EXTRA_STR_DATA1. Nothing is returned; any outcome comes back as a
        /// REQUEST_SUCCESS or REQUEST_FAILED broadcast that the receiver handles.
        /// </summary>
        private void SetParameter(int parameterId, string value)
        {
            var intent = new Intent(Constants.ACTION_BARCODE_SET_PARAMETER);
            intent.PutExtra(Constants.EXTRA_INT_DATA2, parameterId);
            intent.PutExtra(Constants.EXTRA_STR_DATA1, value);
            _context.SendBroadcast(intent);
        }
    }

    /// <summary>
    /// Routes the service's callbacks for one scanner: decoded data goes to the scanner, and
    /// request results are only logged.
    /// </summary>
    class BBSettings_BroadcastReceiver : BroadcastReceiver
    {
        private readonly IntentFilter _filter;
        private readonly Context _context;
        private readonly BarcodeScanner _scanner;

        internal BBSettings_BroadcastReceiver(Context context, BarcodeScanner scanner)
        {
            _context = context;
            _scanner = scanner;

            // The filter matches exactly the three actions that OnReceive switches on.
            _filter = new IntentFilter();
            _filter.AddAction(Constants.ACTION_BARCODE_CALLBACK_DECODING_DATA);
            _filter.AddAction(Constants.ACTION_BARCODE_CALLBACK_REQUEST_SUCCESS);
            _filter.AddAction(Constants.ACTION_BARCODE_CALLBACK_REQUEST_FAILED);
        }

        /// <summary>
        /// A registration failure is logged and not thrown, so OnResume still goes on to send its
        /// parameters.
        /// </summary>
        internal void Register()
        {
            try
            {
                _context.RegisterReceiver(this, _filter);
            }
            catch (Exception exc)
            {
                Console.WriteLine("Error register BBSettings receiver\n" + exc);
                Log.Write("Error register BBSettings receiver", exc);
            }
        }

        /// <summary>
        /// Android throws IllegalArgumentException when a receiver that is not registered is
        /// unregistered, for example after a failed Register. That case is logged at debug level
        /// and any other failure at the default level.
        /// </summary>
        internal void Unregister()
        {
            try
            {
                _context.UnregisterReceiver(this);
            }
            catch (Java.Lang.IllegalArgumentException exc)
            {
                Console.WriteLine("Error unregister BBSettings receiver\n" + exc);
                Log.Write("Error unregister BBSettings receiver", exc, Log.LogType.Debug);
            }
            catch (Exception exc)
            {
                Console.WriteLine("Error unregister BBSettings receiver\n" + exc);
                Log.Write("Error unregister BBSettings receiver", exc);
            }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            string action = intent.Action;
            intent.GetIntExtra(Constants.EXTRA_HANDLE, 0);
            intent.GetIntExtra(Constants.EXTRA_INT_DATA3, 0);

            switch (action)
            {
                case Constants.ACTION_BARCODE_CALLBACK_DECODING_DATA:
                    // A decode that arrives while the scanner is off is never delivered; the user
                    // sees an error balloon instead.
                    if (!_scanner.IsTurnedOn)
                    {
                        Baloon.ShowError("This window does not support scanning!");
                        return;
                    }

                    _scanner.TurnOff();

                    // The symbology arrives under the same EXTRA_INT_DATA2 key that set-parameter
                    // requests use for the parameter ID. A missing extra reads as 0, which maps to
                    // Unknown.
                    int nSymbologyId = intent.GetIntExtra(Constants.EXTRA_INT_DATA2, 0);
                    var barcodeData = intent.GetByteArrayExtra(Constants.EXTRA_BARCODE_DECODING_DATA);
                    // Bytes that are not valid UTF-8 become replacement characters instead of
                    // raising an error.
                    string strResult = Encoding.UTF8.GetString(barcodeData);


                    var barcodeType = SymbologyIdToBarcodeType(nSymbologyId);
                    Console.WriteLine($"OnScan: barcode: {strResult}; barcodeType: {nSymbologyId} - {barcodeType}");
                    AudioPlayer.PlayBarcode();
                    _scanner.OnScan(strResult, barcodeType);
                    return;
                case Constants.ACTION_BARCODE_CALLBACK_REQUEST_SUCCESS:
                    Console.WriteLine("BBSettings request success");
                    Log.Write("BBSettings request success", Log.LogType.Debug);
                    return;
                case Constants.ACTION_BARCODE_CALLBACK_REQUEST_FAILED:
                    // A missing extra reads as 0, and 0 counts as no error, so nothing is logged.
                    // Any non-zero code, such as the negative values in Constants, is logged.
                    int errorType = intent.GetIntExtra(Constants.EXTRA_INT_DATA2, 0);

                    if (errorType != 0)
                    {
                        Console.WriteLine("BBSettings return error: " + errorType);
                        Log.Write("BBSettings return error: " + errorType);
                    }

                    return;
            }
        }

        /// <summary>
        /// Maps the service's symbology ID to a BarcodeType with a fixed switch. Several IDs share
        /// a type: 20 and 87 both give MAXI_CODE, 22 and 106 give CODE128, and 134 and 135 give
        /// QR_CODE. Any ID without a case, such as 0 or 7, returns Unknown.
        /// </summary>
        public BarcodeType SymbologyIdToBarcodeType(int symbologyId)
        {
            switch (symbologyId)
            {
                case 1: return BarcodeType.UPCA;
                case 2: return BarcodeType.UPCE;
                case 3: return BarcodeType.UPCE1;
                case 4: return BarcodeType.PDF417;
                case 5: return BarcodeType.MSI_PLESSEY;
                case 6: return BarcodeType.CODE39;
                case 8: return BarcodeType.HANXIN_CODE;
                case 9: return BarcodeType.INTERLEAVED_2_OF_5;
                case 10: return BarcodeType.EAN8;
                case 11: return BarcodeType.TELEPEN;
                case 12: return BarcodeType.CODE93;
                case 13: return BarcodeType.EAN13;
                case 14: return BarcodeType.US_4STATE_FICS;
                case 15: return BarcodeType.MICRO_QR_CODE_TYPE_2;
                case 16: return BarcodeType.TRIOPTIC;
                case 17: return BarcodeType.TELEPEN_NUMERIC;
                case 18: return BarcodeType.ITF14;
                case 19: return BarcodeType.UPC_E1;
                case 20: return BarcodeType.MAXI_CODE;
                case 21: return BarcodeType.US_4STATE;
                case 22: return BarcodeType.CODE128;
                case 23: return BarcodeType.US_4STATE_4ZIP;
                case 24: return BarcodeType.CHINESE_SENSIBLE_POST;
                case 25: return BarcodeType.PLESSEY;
                case 26: return BarcodeType.MICRO_QR_CODE;
                case 27: return BarcodeType.KIX_CODE;
                case 28: return BarcodeType.CODABAR;
                case 29: return BarcodeType.POSTNET;
                case 30: return BarcodeType.CODE11;
                case 33: return BarcodeType.UPC_E0;
                case 34: return BarcodeType.FRENCH_LOTTERY;
                case 35: return BarcodeType.FRENCH_LOTTERY_2;
                case 84: return BarcodeType.ISBN;
                case 85: return BarcodeType.ISMN;
                case 87: return BarcodeType.MAXI_CODE;
                case 92: return BarcodeType.CHINESE_SENSIBLE_POST;
                case 104: return BarcodeType.EUROPEAN_POST;
                case 106: return BarcodeType.CODE128;
                case 113: return BarcodeType.US_4STATE_9DIGIT;
                case 119: return BarcodeType.GS1_DATABAR_LIMITED;
                case 134: return BarcodeType.QR_CODE;
                case 135: return BarcodeType.QR_CODE;
                case 137: return BarcodeType.MICRO_QR_CODE_TYPE_2;
            }
            return BarcodeType.Unknown;
        }
    }

    /// <summary>
    /// Describes the device to the rest of the app: portrait preferred, keyboard settings keyed by
    /// model string, and one lazily created scanner.
    /// </summary>
    public class BBSettings_MobileComputer : ExtendedMobileComputer
    {
        private BarcodeScanner _barcodeScanner;

        public BBSettings_MobileComputer(Context context) : base(context) { }

        /// <summary>
        /// The property is expression-bodied, so each read builds a new dictionary with the same
        /// two entries.
        /// </summary>
        protected override IReadOnlyDictionary<string, KeyboardModel> devicesWithKeyboardFields =>
            new Dictionary<string, KeyboardModel>
            {
                {"EK430", new KeyboardModel(true, false, true)},
                {"EF551", new KeyboardModel(false, false, false) }
            };

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;

        /// <summary>
        /// The scanner is created on first access and then reused, so every caller shares one
        /// scanner and its single receiver. It is given the base class's context.
        /// </summary>
        public override BarcodeScanner Scanner => _barcodeScanner ??= new BBSettings_BarcodeScanner(context);
    }

    /// <summary>
    /// Holds the broadcast protocol's action names, extra keys and error codes. Intents are matched
    /// by these exact strings, so each value must equal the service's own.
    /// </summary>
    class Constants
    {
        //Actions
        internal const string ACTION_BARCODE_OPEN = "kr.co.bluebird.android.bbapi.action.BARCODE_OPEN";
        internal const string ACTION_BARCODE_CLOSE = "kr.co.bluebird.android.bbapi.action.BARCODE_CLOSE";
        internal const string ACTION_BARCODE_SET_TRIGGER = "kr.co.bluebird.android.bbapi.action.BARCODE_SET_TRIGGER";
        internal const string ACTION_BARCODE_CALLBACK_REQUEST_SUCCESS = "kr.co.bluebird.android.bbapi.action.BARCODE_CALLBACK_REQUEST_SUCCESS";
        internal const string ACTION_BARCODE_CALLBACK_REQUEST_FAILED = "kr.co.bluebird.android.bbapi.action.BARCODE_CALLBACK_REQUEST_FAILED";
        internal const string ACTION_BARCODE_CALLBACK_DECODING_DATA = "kr.co.bluebird.android.bbapi.action.BARCODE_CALLBACK_DECODING_DATA";
        internal const string ACTION_BARCODE_SET_PARAMETER = "kr.co.bluebird.android.bbapi.action.BARCODE_SET_PARAMETER";
        internal const string ACTION_BARCODE_GET_PARAMETER = "kr.co.bluebird.android.bbapi.action.BARCODE_GET_PARAMETER";
        internal const string ACTION_BARCODE_CALLBACK_PARAMETER = "kr.co.bluebird.android.bbapi.action.BARCODE_CALLBACK_PARAMETER";
        /// <summary>
        /// These two status actions use a different prefix from the other actions.
        /// </summary>
        internal const string ACTION_BARCODE_GET_STATUS = "kr.co.bluebird.android.action.BARCODE_GET_STATUS";
        internal const string ACTION_BARCODE_CALLBACK_GET_STATUS = "kr.co.bluebird.android.action.BARCODE_CALLBACK_GET_STATUS";

        //Extras
        internal const string EXTRA_BARCODE_DECODING_DATA = "EXTRA_BARCODE_DECODING_DATA";
        internal const string EXTRA_HANDLE = "EXTRA_HANDLE";
        internal const string EXTRA_INT_DATA2 = "EXTRA_INT_DATA2";
        internal const string EXTRA_STR_DATA1 = "EXTRA_STR_DATA1";
        internal const string EXTRA_INT_DATA3 = "EXTRA_INT_DATA3";

        //Errors
        internal const int ERROR_FAILED = -1;
        internal const int ERROR_NOT_SUPPORTED = -2;
        internal const int ERROR_NO_RESPONSE = -4;
        internal const int ERROR_BATTERY_LOW = -5;
        internal const int ERROR_BARCODE_DECODING_TIMEOUT = -6;
        internal const int ERROR_BARCODE_ERROR_USE_TIMEOUT = -7;
        internal const int ERROR_BARCODE_ERROR_ALREADY_OPENED = -8;
        internal const int ERROR_BARCODE_EXCEED_ASCII_CODE = -10;

    }
}
