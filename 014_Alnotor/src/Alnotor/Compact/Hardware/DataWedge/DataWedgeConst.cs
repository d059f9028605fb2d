/*
 * Holds the fixed strings and lookup tables that the DataWedge code shares. They cover the intent
 * actions the app listens for, the extra keys read from or written into broadcast intents, a
 * default decoder configuration, and two tables that translate decoder setting names and received
 * label types into BarcodeType. The intent helper builds its IntentFilter from three of the ACTION
 * values. It routes incoming broadcasts by ACTION_SCANNED and EXTRA_RESULT_GET_CONFIG, and it tags
 * outgoing requests with EXTRA_SEND_RESULT. The tables are built once per process, and nothing in
 * this class changes them afterwards.
 */
using System;
using System.Collections.Generic;

using Alnotor.Barcoding;

namespace Alnotor.Compact.Hardware.DataWedge
{
    internal static class DataWedgeConst
    {
        /// <summary>
        /// Every request that uses this constant names the same profile, so changing the value
        /// points all of them at a different profile.
        /// </summary>
        public const string EXTRA_PROFILENAME = "ZalvaVik";

        /// <summary>
        /// Action of broadcasts that carry scan data. The helper's filter subscribes to it, and
        /// OnReceive forwards any intent with this action to the scanner before any command
        /// matching, so it must stay distinct from the result actions.
        /// </summary>
        public const string ACTION_SCANNED = "com.alnotor.android.ZalvaVik.v3.DWMSDataCapture1.ACTION";
        /// <summary>
        /// Shares its prefix with ACTION_SCANNED but ends differently, and it is not part of the
        /// helper's intent filter, so that receiver never gets broadcasts with this action.
        /// </summary>
        public const string ACTIVITY_ACTION_FROM_SERVICE = "com.alnotor.android.ZalvaVik.v3.DWMSDataCapture1.service.ACTION";

        /// <summary>
        /// Extra keys of a scan broadcast: the source of the capture, the label type of the decoded
        /// symbol and the decoded text.
        /// </summary>
        public const string DATAWEDGE_INTENT_KEY_SOURCE = "com.symbol.datawedge.source";
        public const string DATAWEDGE_INTENT_KEY_LABEL_TYPE = "com.symbol.datawedge.label_type";
        public const string DATAWEDGE_INTENT_KEY_KEY_DATA = "com.symbol.datawedge.data_string";

        //https://techdocs.zebra.com/datawedge/latest/guide/api/getversioninfo/
        public const string EXTRA_GET_VERSION_INFO = "com.symbol.datawedge.api.GET_VERSION_INFO";

        //https://techdocs.zebra.com/datawedge/latest/guide/api/createprofile/
        public const string EXTRA_CREATE_PROFILE = "com.symbol.datawedge.api.CREATE_PROFILE";
        /// <summary>
        /// Extra key naming an application inside a profile request.
        /// </summary>
        public const string EXTRA_KEY_APPLICATION_NAME = "com.symbol.datawedge.api.APPLICATION_NAME";

        //https://techdocs.zebra.com/datawedge/latest/guide/api/registerfornotification/
        public const string EXTRA_KEY_NOTIFICATION_TYPE = "com.symbol.datawedge.api.NOTIFICATION_TYPE";
        public const string EXTRA_SOFT_SCAN_TRIGGER = "com.symbol.datawedge.api.SOFT_SCAN_TRIGGER";
        /// <summary>
        /// OnReceive has no branch for this key, so a notification broadcast that has neither a
        /// COMMAND_IDENTIFIER nor a GET_CONFIG result ends up in the unmatched log.
        /// </summary>
        public const string EXTRA_RESULT_NOTIFICATION = "com.symbol.datawedge.api.NOTIFICATION";
        public const string EXTRA_REGISTER_NOTIFICATION = "com.symbol.datawedge.api.REGISTER_FOR_NOTIFICATION";
        public const string EXTRA_UNREGISTER_NOTIFICATION = "com.symbol.datawedge.api.UNREGISTER_FOR_NOTIFICATION";

        //https://techdocs.zebra.com/datawedge/latest/guide/api/getconfig/
        public const string EXTRA_GET_CONFIG = "com.symbol.datawedge.api.GET_CONFIG";
        /// <summary>
        /// OnReceive checks for this extra to route a result that lacks COMMAND_IDENTIFIER to the
        /// callback registered under EXTRA_GET_CONFIG_GUID.
        /// </summary>
        public const string EXTRA_RESULT_GET_CONFIG = "com.symbol.datawedge.api.RESULT_GET_CONFIG";

        //https://techdocs.zebra.com/datawedge/latest/guide/api/setconfig/
        public const string EXTRA_SET_CONFIG = "com.symbol.datawedge.api.SET_CONFIG";

        /// <summary>
        /// Short keys without the package prefix, used inside notification data: the notification
        /// type and its possible values, plus the status and profile name fields.
        /// </summary>
        public const string EXTRA_RESULT_NOTIFICATION_TYPE = "NOTIFICATION_TYPE";
        public const string EXTRA_KEY_VALUE_SCANNER_STATUS = "SCANNER_STATUS";
        public const string EXTRA_KEY_VALUE_PROFILE_SWITCH = "PROFILE_SWITCH";
        public const string EXTRA_KEY_VALUE_CONFIGURATION_UPDATE = "CONFIGURATION_UPDATE";
        public const string EXTRA_KEY_VALUE_NOTIFICATION_STATUS = "STATUS";
        public const string EXTRA_KEY_VALUE_NOTIFICATION_PROFILE_NAME = "PROFILE_NAME";

        /// <summary>
        /// Set to "true" on every request sent through SendAndRecieveAsync; the awaiting task
        /// completes only when a matching result broadcast comes back.
        /// </summary>
        public const string EXTRA_SEND_RESULT = "SEND_RESULT";
        /// <summary>
        /// Generated once per process with Guid.NewGuid, so it differs on every run. GET_CONFIG
        /// results that arrive without COMMAND_IDENTIFIER are matched to this id, so a caller
        /// awaiting such a result must pass this value as the commandId of SendAndRecieveAsync.
        /// </summary>
        public static readonly Guid EXTRA_GET_CONFIG_GUID = Guid.NewGuid();
        public const string EXTRA_EMPTY = "";

        public const string EXTRA_RESULT_GET_VERSION_INFO = "com.symbol.datawedge.api.RESULT_GET_VERSION_INFO";
        /// <summary>
        /// The helper's logging reads COMMAND and RESULT as strings and RESULT_INFO as a bundle,
        /// whose entries it prints one per line.
        /// </summary>
        public const string EXTRA_RESULT = "RESULT";
        public const string EXTRA_RESULT_INFO = "RESULT_INFO";
        public const string EXTRA_COMMAND = "COMMAND";

        /// <summary>
        /// ACTION_DATAWEDGE is not in the receiver's filter; the two result actions below it are,
        /// together with ACTION_SCANNED.
        /// </summary>
        public const string ACTION_DATAWEDGE = "com.symbol.datawedge.api.ACTION";
        public const string ACTION_RESULT_NOTIFICATION = "com.symbol.datawedge.api.NOTIFICATION_ACTION";
        public const string ACTION_RESULT = "com.symbol.datawedge.api.RESULT_ACTION";

        /// <summary>
        /// Decoder switches keyed by the same names as ZebraDecoderBarcodeTypes, with string values
        /// "true" or "false", compared case-sensitively. The last entry, upcean_supplemental_mode,
        /// is not a decoder and has no entry in the decoder table, so code that looks up these keys
        /// there must tolerate a miss.
        /// </summary>
        public static readonly Dictionary<string, string> ZebraDefaultBarcodeSettings = new Dictionary<string, string>
        {
            { "decoder_upca", "true" },
            { "decoder_upce0", "true" },
            { "decoder_ean13", "true" },
            { "decoder_ean8", "true" },
            { "decoder_code128", "true" },
            { "decoder_code39", "true" },
            { "decoder_i2of5", "true" },
            { "decoder_gs1_databar", "true" },
            { "decoder_gs1_databar_lim", "true" },
            { "decoder_gs1_databar_exp", "true" },
            { "decoder_datamatrix", "true" },
            { "decoder_qrcode", "true" },
            { "decoder_pdf417", "true" },
            { "decoder_composite_ab", "true" },
            { "decoder_composite_c", "true" },
            { "decoder_microqr", "true" },
            { "decoder_aztec", "true" },
            { "decoder_maxicode", "true" },
            { "decoder_micropdf", "true" },
            { "decoder_uspostnet", "true" },
            { "decoder_usplanet", "true" },
            { "decoder_uk_postal", "false" },
            { "decoder_japanese_postal", "false" },
            { "decoder_australian_postal", "false" },
            { "decoder_canadian_postal", "false" },
            { "decoder_dutch_postal", "true" },
            { "decoder_codabar", "true" },
            { "decoder_msi", "false" },
            { "decoder_code93", "false" },
            { "decoder_trioptic39", "false" },
            { "decoder_d2of5", "false" },
            { "decoder_chinese_2of5", "false" },
            { "decoder_korean_3of5", "false" },
            { "decoder_code11", "false" },
            { "decoder_tlc39", "false" },
            { "decoder_hanxin", "false" },
            { "decoder_matrix_2of5", "false" },
            { "decoder_upce1", "true" },
            { "upcean_supplemental_mode", "2" },
        };
        /// <summary>
        /// Maps decoder setting names to BarcodeType without regard to case because of
        /// InvariantCultureIgnoreCase, so "DECODER_EAN13" and "decoder_ean13" both give EAN13. It
        /// covers the same 38 decoder keys as the 39-entry defaults table; the one extra default
        /// key is upcean_supplemental_mode.
        /// </summary>
        public static readonly Dictionary<string, BarcodeType> ZebraDecoderBarcodeTypes = new Dictionary<string, BarcodeType>(StringComparer.InvariantCultureIgnoreCase)
        {
            { "decoder_upca", BarcodeType.UPCA },
            { "decoder_upce0", BarcodeType.UPCE0 },
            { "decoder_ean13", BarcodeType.EAN13 },
            { "decoder_ean8", BarcodeType.EAN8 },
            { "decoder_code128", BarcodeType.Code128 },
            { "decoder_code39", BarcodeType.Code39 },
            { "decoder_i2of5", BarcodeType.Code25Interleaved },
            { "decoder_gs1_databar", BarcodeType.Gs1 },
            { "decoder_gs1_databar_lim", BarcodeType.GS1_DATABAR_LIM },
            { "decoder_gs1_databar_exp", BarcodeType.GS1_DATABAR_EXP },
            { "decoder_datamatrix", BarcodeType.DataMatrix },
            { "decoder_qrcode", BarcodeType.QR },
            { "decoder_pdf417", BarcodeType.Pdf417 },
            { "decoder_composite_ab", BarcodeType.COMPOSITE_AB },
            { "decoder_composite_c", BarcodeType.COMPOSITE_C },
            { "decoder_microqr", BarcodeType.MICROQR },
            { "decoder_aztec", BarcodeType.Aztec },
            { "decoder_maxicode", BarcodeType.MAXICODE },
            { "decoder_micropdf", BarcodeType.MICROPDF },
            { "decoder_uspostnet", BarcodeType.POSTNET },
            { "decoder_usplanet", BarcodeType.PLANET },
            { "decoder_uk_postal", BarcodeType.UK_POSTAL },
            { "decoder_japanese_postal", BarcodeType.JAPANESE_POSTAL },
            { "decoder_australian_postal", BarcodeType.AUSTRALIAN_POSTAL },
            { "decoder_canadian_postal", BarcodeType.CANADIAN_POSTAL },
            { "decoder_dutch_postal", BarcodeType.DUTCH_POSTAL },
            { "decoder_codabar", BarcodeType.Codabar },
            { "decoder_msi", BarcodeType.MSI },
            { "decoder_code93", BarcodeType.Code93 },
            { "decoder_trioptic39", BarcodeType.TRIOPTIC39 },
            { "decoder_d2of5", BarcodeType.Code25Matrix },
            { "decoder_chinese_2of5", BarcodeType.Code25Chinese },
            { "decoder_korean_3of5", BarcodeType.KOREAN_3OF5 },
            { "decoder_code11", BarcodeType.Code11 },
            { "decoder_tlc39", BarcodeType.TLC39 },
            { "decoder_hanxin", BarcodeType.HANXIN },
            { "decoder_matrix_2of5", BarcodeType.Code25Vertical },
            { "decoder_upce1", BarcodeType.UPCE1 },
        };
        /// <summary>
        /// Maps label-type strings received with a scan to BarcodeType with the default
        /// case-sensitive comparer, so a label type that differs only in case is not found. It is
        /// not the inverse of ZebraDecoderBarcodeTypes: LABEL-TYPE-EAN128 maps to CODE128_GS1,
        /// which no decoder key yields, and LABEL-TYPE-GS1-DATABAR gives GS1_NOSTACK, while
        /// decoder_gs1_databar gives Gs1.
        /// </summary>
        public static readonly Dictionary<string, BarcodeType> ZebraScannerReceivedBarcodeTypes = new Dictionary<string, BarcodeType>()
        {
            { "LABEL-TYPE-UPCA", BarcodeType.UPCA },
            { "LABEL-TYPE-UPCE0", BarcodeType.UPCE0 },
            { "LABEL-TYPE-EAN13", BarcodeType.EAN13 },
            { "LABEL-TYPE-EAN128", BarcodeType.CODE128_GS1 },
            { "LABEL-TYPE-EAN8", BarcodeType.EAN8 },
            { "LABEL-TYPE-CODE128", BarcodeType.Code128 },
            { "LABEL-TYPE-CODE39", BarcodeType.Code39 },
            { "LABEL-TYPE-I2OF5", BarcodeType.Code25Interleaved },
            { "LABEL-TYPE-GS1-DATABAR", BarcodeType.GS1_NOSTACK },
            { "LABEL-TYPE-GS1-DATABAR-LIM", BarcodeType.GS1_DATABAR_LIM },
            { "LABEL-TYPE-GS1-DATABAR-EXP", BarcodeType.GS1_DATABAR_EXP },
            { "LABEL-TYPE-DATAMATRIX", BarcodeType.DataMatrix },
            { "LABEL-TYPE-QRCODE", BarcodeType.QR },
            { "LABEL-TYPE-PDF417", BarcodeType.Pdf417 },
            { "LABEL-TYPE-COMPOSITE-AB", BarcodeType.COMPOSITE_AB },
            { "LABEL-TYPE-COMPOSITE-C", BarcodeType.COMPOSITE_C },
            { "LABEL-TYPE-MICROQR", BarcodeType.MICROQR },
            { "LABEL-TYPE-AZTEC", BarcodeType.Aztec },
            { "LABEL-TYPE-MAXICODE", BarcodeType.MAXICODE },
            { "LABEL-TYPE-MICROPDF", BarcodeType.MICROPDF },
            { "LABEL-TYPE-USPOSTNET", BarcodeType.POSTNET },
            { "LABEL-TYPE-USPLANET", BarcodeType.PLANET },
            { "LABEL-TYPE-UKPOSTAL", BarcodeType.UK_POSTAL },
            { "LABEL-TYPE-JAPPOSTAL", BarcodeType.JAPANESE_POSTAL },
            { "LABEL-TYPE-AUSPOSTAL", BarcodeType.AUSTRALIAN_POSTAL },
            { "LABEL-TYPE-CANPOSTAL", BarcodeType.CANADIAN_POSTAL },
            { "LABEL-TYPE-DUTCHPOSTAL", BarcodeType.DUTCH_POSTAL },
            { "LABEL-TYPE-CODABAR", BarcodeType.Codabar },
            { "LABEL-TYPE-MSI", BarcodeType.MSI },
            { "LABEL-TYPE-CODE93", BarcodeType.Code93 },
            { "LABEL-TYPE-TRIOPTIC39", BarcodeType.TRIOPTIC39 },
            { "LABEL-TYPE-D2OF5", BarcodeType.Code25Matrix },
            { "LABEL-TYPE-CHINESE-2OF5", BarcodeType.Code25Chinese },
            { "LABEL-TYPE-KOREAN-3OF5", BarcodeType.KOREAN_3OF5 },
            { "LABEL-TYPE-CODE11", BarcodeType.Code11 },
            { "LABEL-TYPE-TLC39", BarcodeType.TLC39 },
            { "LABEL-TYPE-HANXIN", BarcodeType.HANXIN },
            { "LABEL-TYPE-MATRIX-2OF5", BarcodeType.Code25Vertical },
            { "LABEL-TYPE-UPCE1", BarcodeType.UPCE1 },
        };
    }
}
