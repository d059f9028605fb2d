/*
 * Holds the broadcast action names, extra keys and result codes. BluebirdAPI uses them to send
 * requests, and BluebirdBroadcastReceiver uses them to filter and read callbacks.
 */
namespace Alnotor.IntegrationsLib.Bluebird
{
    /// <summary>
    /// Action strings must match the service's text exactly. They are compared as raw strings, both
    /// in IntentFilter matching and in the receiver's switch.
    /// </summary>
    internal class BluebirdConstants
    {
        //https://www.bbapi.co.kr/sdk_guide/SDK_Programming_guide.pdf

        internal const string ACTION_BARCODE_OPEN                        = "kr.co.bluebird.android.bbapi.action.BARCODE_OPEN";
        internal const string ACTION_BARCODE_CLOSE                       = "kr.co.bluebird.android.bbapi.action.BARCODE_CLOSE";
        internal const string ACTION_BARCODE_SET_TRIGGER                 = "kr.co.bluebird.android.bbapi.action.BARCODE_SET_TRIGGER";
        /// <summary>
        /// Only the three CALLBACK actions for request success, request failure and decoded data go
        /// into the receiver's filter. The parameter and status callbacks are not added.
        /// </summary>
        internal const string ACTION_BARCODE_CALLBACK_REQUEST_SUCCESS    = "kr.co.bluebird.android.bbapi.action.BARCODE_CALLBACK_REQUEST_SUCCESS";
        internal const string ACTION_BARCODE_CALLBACK_REQUEST_FAILED     = "kr.co.bluebird.android.bbapi.action.BARCODE_CALLBACK_REQUEST_FAILED";
        internal const string ACTION_BARCODE_CALLBACK_DECODING_DATA      = "kr.co.bluebird.android.bbapi.action.BARCODE_CALLBACK_DECODING_DATA";

        internal const string ACTION_BARCODE_SET_PARAMETER               = "kr.co.bluebird.android.bbapi.action.BARCODE_SET_PARAMETER";
        internal const string ACTION_BARCODE_GET_PARAMETER               = "kr.co.bluebird.android.bbapi.action.BARCODE_GET_PARAMETER";
        internal const string ACTION_BARCODE_CALLBACK_PARAMETER          = "kr.co.bluebird.android.bbapi.action.BARCODE_CALLBACK_PARAMETER";

        /// <summary>
        /// This status pair uses a different action prefix from the other actions.
        /// </summary>
        internal const string ACTION_BARCODE_GET_STATUS                  = "kr.co.bluebird.android.action.BARCODE_GET_STATUS";
        internal const string ACTION_BARCODE_CALLBACK_GET_STATUS         = "kr.co.bluebird.android.action.BARCODE_CALLBACK_GET_STATUS";

        internal const string EXTRA_BARCODE_DECODING_DATA                = "EXTRA_BARCODE_DECODING_DATA";
        internal const string EXTRA_HANDLE                               = "EXTRA_HANDLE";
        /// <summary>
        /// EXTRA_INT_DATA2 means different things per action: the trigger flag or parameter id on
        /// requests, the symbology id on decoded data, and the result code on a failed request.
        /// </summary>
        internal const string EXTRA_INT_DATA2                            = "EXTRA_INT_DATA2";
        internal const string EXTRA_STR_DATA1                            = "EXTRA_STR_DATA1";
        internal const string EXTRA_INT_DATA3                            = "EXTRA_INT_DATA3";

        /// <summary>
        /// These are negative result codes. The receiver logs failure results as raw numbers and
        /// does not compare them with these constants.
        /// </summary>
        internal const int ERROR_FAILED                                  = -1;
        internal const int ERROR_NOT_SUPPORTED                           = -2;
        internal const int ERROR_NO_RESPONSE                             = -4;
        internal const int ERROR_BATTERY_LOW                             = -5;
        internal const int ERROR_BARCODE_DECODING_TIMEOUT                = -6;
        internal const int ERROR_BARCODE_ERROR_USE_TIMEOUT               = -7;
        internal const int ERROR_BARCODE_ERROR_ALREADY_OPENED            = -8;
        internal const int ERROR_BARCODE_EXCEED_ASCII_CODE               = -10;
    }
}
