/*
 * Names and numbers of the broadcast protocol that AtolSmartLiteScanner speaks to the scanner
 * service. They cover intent actions, extra keys, symbology display names, numeric symbology codes
 * 0x00 to 0x22, preference key names and data-delivery modes. Two switch functions translate
 * between those codes and the app's BarcodeType; the scanner calls GetSymbologyCodeFromBarcodeType
 * when enabling or disabling a type. The Type_ codes, the KEY_SP_ names and SP_KEYS line up by
 * index, so a code added or moved has to change all three together.
 */
using Alnotor.Barcoding;

namespace Alnotor.Compact.Core.SmartLite
{
    internal static class InternalConst
    {
        /// <summary>
        /// Compared, ignoring case, with the text of the scanner_engine setting in the saved XML to
        /// choose the SE4710 protocol.
        /// </summary>
        public const string SCANNER_SE4710_NAME = "SE4710";
        public const string SCANNER_ENGINE_SETTING_NAME = "scanner_engine";

        /// <summary>
        /// Ask the service to write its settings to, or reread them from, the XML file on external
        /// storage. No reply comes back, so the scanner waits a fixed time after each.
        /// </summary>
        public const string ACTION_SAVE_SETTINGS = "com.xcheng.scanner.action.SAVE_SETTINGS";
        public const string ACTION_LOAD_SETTINGS = "com.xcheng.scanner.action.LOAD_SETTINGS";

        /// <summary>
        /// Symbology names as they arrive in the decode broadcast; GetBarcodeTypeFromInternal
        /// treats all three as EAN128.
        /// </summary>
        public const string EAN128_TYPE_NAME = "GS1 128";
        public const string EAN128_TYPE_NAME2 = "EAN-128";
        public const string GS1DATABAR_TYPE_NAME = "GS1 DataBar";

        /// <summary>
        /// Extras for the trigger-key action: the key code as an int and its enabled state as a
        /// bool.
        /// </summary>
        public const string EXTRA_SCANKEY_CODE = "extra_scankey_code";
        public const string EXTRA_SCANKEY_STATE = "extra_scankey_STATUS";
        public const string EXTRA_DATA_EVENT = "extra_data_event";

        /// <summary>
        /// Action that chooses how decoded data is delivered, with EXTRA_DATA_EVENT holding one of
        /// the DATA_RECV_ values.
        /// </summary>
        public const string ACTION_CONTROL_DATA_EVENT = "com.xcheng.scanner.action.CONTROL_DATA_EVENT";
        public const string ACTION_CONTROL_TRIGGER = "com.xcheng.scanner.action.ACTION_CONTROL_SCANKEY";

        public const string ACTION_OPEN_SCAN = "com.xcheng.scanner.action.OPEN_SCAN_BROADCAST";
        public const string ACTION_CLOSE_SCAN = "com.xcheng.scanner.action.CLOSE_SCAN_BROADCAST";

        public const string SCANKEY = "scankey";

        /// <summary>
        /// Enable and disable a single symbology, with SCANTYPE carrying the numeric Type_ code as
        /// an int. The scanner sends code 0 with the disable action to switch all of them off.
        /// </summary>
        public const string ACTION_ENABLE_TYPE = "com.xcheng.scanner.action.ENABLE_SCANTYPE_BROADCAST";
        public const string ACTION_DISABLE_TYPE = "com.xcheng.scanner.action.DISABLE_SCANTYPE_BROADCAST";
        public const string SCANTYPE = "scantype";

        /// <summary>
        /// Delivery modes for EXTRA_DATA_EVENT. The scanner selects BROADCAST_EVENT so that decodes
        /// reach its receiver.
        /// </summary>
        public const string DATA_RECV_NONE = "NONE";
        public const string DATA_RECV_BROADCAST_EVENT = "BROADCAST_EVENT";
        public const string DATA_RECV_KEYBOARD_EVENT = "KEYBOARD_EVENT";
        public const string DATA_RECV_KEYBOARD_BROADCAST_EVENT = "KEYBOARD/BORADCAST";

        /// <summary>
        /// Codes run without gaps from 0x00 to 0x22. 0x00 addresses all symbologies at once, so
        /// callers treat a result of 0 or less from GetSymbologyCodeFromBarcodeType as nothing to
        /// send for a single type.
        /// </summary>
        public const int Type_Code_All = 0x00;
        public const int Type_Aztec_Code = 0x01;
        public const int Type_China_Post = 0x02;
        public const int Type_Codabar = 0x03;
        public const int Type_Codablock_A = 0x04;
        public const int Type_Codablock_F = 0x05;
        public const int Type_Code_11 = 0x06;
        public const int Type_Code_39 = 0x07;
        public const int Type_Code_93 = 0x08;
        public const int Type_Code_128 = 0x09;
        public const int Type_Data_Matrix = 0x0A;
        public const int Type_EAN_JAN_8 = 0x0B;
        public const int Type_EAN_JAN_13 = 0x0C;
        public const int Type_GS1_128 = 0x0D;
        public const int Type_GS1_Composite = 0x0E;
        public const int Type_GS1_DataBar_Expanded = 0x0F;
        public const int Type_GS1_DataBar_Limited = 0x10;
        public const int Type_GS1_DataBar_Omnidiretional = 0x11;
        public const int Type_Han_Xin = 0x12;
        public const int Type_Interleaved_2_5 = 0x13;
        public const int Type_Korea_Post = 0x14;
        public const int Type_Matrix_2_5 = 0x15;
        public const int Type_MaxiCode = 0x16;
        public const int Type_MSI_Plessey = 0x17;
        public const int Type_Micro_PDF417 = 0x18;
        public const int Type_NEC_2_5 = 0x19;
        public const int Type_PDF417 = 0x1A;
        public const int Type_QR_Code = 0x1B;
        public const int Type_Straight_2_5 = 0x1C;
        public const int Type_Straight_2_5_IATA = 0x1D;
        public const int Type_Telepen = 0x1E;
        public const int Type_TCIF_Linked_Code_39 = 0x1F;
        public const int Type_Trioptic_Code = 0x20;
        public const int Type_UPC_A = 0x21;
        public const int Type_UPC_E0 = 0x22;

        /// <summary>
        /// One past the last code: 0x23 is 35, matching the 35 entries of SP_KEYS from KEY_SP_0 to
        /// KEY_SP_34.
        /// </summary>
        public const int MAX_TYPE = 0x23;

        /// <summary>
        /// Preference key names, one per code. KEY_SP_n names the symbology whose Type_ code is n,
        /// for example KEY_SP_10 "data_matrix" and Type_Data_Matrix 0x0A.
        /// </summary>
        public const string KEY_SP_0 = "all_type";
        public const string KEY_SP_1 = "aztec_code";
        public const string KEY_SP_2 = "china_post";
        public const string KEY_SP_3 = "codabar";
        public const string KEY_SP_4 = "codablock_A";
        public const string KEY_SP_5 = "codablock_F";
        public const string KEY_SP_6 = "code11";
        public const string KEY_SP_7 = "code39";
        public const string KEY_SP_8 = "code93";
        public const string KEY_SP_9 = "code128";
        public const string KEY_SP_10 = "data_matrix";
        public const string KEY_SP_11 = "ean_jan8";
        public const string KEY_SP_12 = "ean_jan13";
        public const string KEY_SP_13 = "gs1_128";
        public const string KEY_SP_14 = "gs1_composite";
        public const string KEY_SP_15 = "gs1_expanded";
        public const string KEY_SP_16 = "gs1_limited";
        public const string KEY_SP_17 = "gs1_omnidiretional";
        public const string KEY_SP_18 = "han_xin";
        public const string KEY_SP_19 = "interleaved_25";
        public const string KEY_SP_20 = "korea_post";
        public const string KEY_SP_21 = "matrix_25";
        public const string KEY_SP_22 = "maxicode";
        public const string KEY_SP_23 = "msi_plessey";
        public const string KEY_SP_24 = "micro_pdf417";
        public const string KEY_SP_25 = "nec_25";
        public const string KEY_SP_26 = "pdf417";
        public const string KEY_SP_27 = "qr_code";
        public const string KEY_SP_28 = "straight_25";
        public const string KEY_SP_29 = "straight_25_iata";
        public const string KEY_SP_30 = "telepen";
        public const string KEY_SP_31 = "tcif_linked_code39";
        public const string KEY_SP_32 = "trioptic";
        public const string KEY_SP_33 = "upc_A";
        public const string KEY_SP_34 = "upc_E0";

        /// <summary>
        /// Action and extras of the decode broadcast that the receiver filters on: the decoded text
        /// and the symbology name, both read as strings.
        /// </summary>
        public const string SCAN_DECODING_BROADCAST = "com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST";
        public const string SCAN_DECODING_DATA = "EXTRA_BARCODE_DECODING_DATA";
        public const string SCAN_SYMBOLOGY_TYPE = "EXTRA_BARCODE_DECODING_SYMBOLE";
        public const string ACTION_NAME_KEY = "pref_action_name";
        public const string BARCODE_DATA_KEY = "pref_barcode_data";
        public const string SYMBOLOGY_TYPE_KEY = "pref_symbology_type";
        /// <summary>
        /// The same file name the scanner's constructors use by default.
        /// </summary>
        public const string XML_FILE_NAME = "com.xcheng.scanner_preferences.xml";

        /// <summary>
        /// Maps a code back to BarcodeType. Type_Code_All (0x00), Type_TCIF_Linked_Code_39 (0x1F)
        /// and any value outside the table give NONE.
        /// </summary>
        public static BarcodeType GetTypeFromTypeCode(int symbologyCodeType)
        {
            switch (symbologyCodeType)
            {
                case Type_Aztec_Code: return BarcodeType.AZTEC;
                case Type_China_Post: return BarcodeType.CHINA_POST;
                case Type_Codabar: return BarcodeType.CODABAR;
                case Type_Codablock_A: return BarcodeType.CODABLOCKA;
                // Both Codablock codes, 0x04 and 0x05, yield CODABLOCKA, so this mapping is not
                // one-to-one.
                case Type_Codablock_F: return BarcodeType.CODABLOCKA;
                case Type_Code_11: return BarcodeType.CODE11;
                case Type_Code_39: return BarcodeType.CODE39;
                case Type_Code_93: return BarcodeType.CODE93;
                case Type_Code_128: return BarcodeType.CODE128;
                case Type_Data_Matrix: return BarcodeType.DATAMATRIX;
                case Type_EAN_JAN_8: return BarcodeType.EAN8;
                case Type_EAN_JAN_13: return BarcodeType.EAN13;
                case Type_GS1_128: return BarcodeType.EAN128;
                case Type_GS1_Composite: return BarcodeType.COMPOSITE;
                // The three DataBar codes pair with RSS14, RSSLIMITED and RSS14STACKED. The
                // reverse mapping uses the same pairs, so they round-trip.
                case Type_GS1_DataBar_Expanded: return BarcodeType.RSS14;
                case Type_GS1_DataBar_Limited: return BarcodeType.RSSLIMITED;
                case Type_GS1_DataBar_Omnidiretional: return BarcodeType.RSS14STACKED;
                case Type_Han_Xin: return BarcodeType.HANXIN;
                case Type_Interleaved_2_5: return BarcodeType.ITF;
                case Type_Korea_Post: return BarcodeType.KOREAPOST;
                case Type_Matrix_2_5: return BarcodeType.MATRIX25;
                // MaxiCode is represented by ME2D here and in the reverse mapping, which is why
                // enabling DATAMATRIX also sends code 0x16.
                case Type_MaxiCode: return BarcodeType.ME2D;
                case Type_MSI_Plessey: return BarcodeType.MSI;
                case Type_Micro_PDF417: return BarcodeType.MICROPDF417;
                case Type_NEC_2_5: return BarcodeType.NEC25;
                case Type_PDF417: return BarcodeType.PDF417;
                case Type_QR_Code: return BarcodeType.QRCODE;
                case Type_Straight_2_5: return BarcodeType.STANDARD25;
                case Type_Straight_2_5_IATA: return BarcodeType.IATA25;
                case Type_Telepen: return BarcodeType.TELEPEN;
                case Type_Trioptic_Code: return BarcodeType.TRIOPTIC;
                case Type_UPC_A: return BarcodeType.UPCA;
                case Type_UPC_E0: return BarcodeType.UPCE;
            }

            return BarcodeType.NONE;
        }

        /// <summary>
        /// Reverse of GetTypeFromTypeCode for the types it lists. CODABLOCKA always gives 0x04, so
        /// code 0x05 read back as CODABLOCKA comes out as 0x04.
        /// </summary>
        public static int GetSymbologyCodeFromBarcodeType(BarcodeType btype)
        {
            switch (btype)
            {
                case BarcodeType.AZTEC: return Type_Aztec_Code;
                case BarcodeType.CHINA_POST: return Type_China_Post;
                case BarcodeType.CODABAR: return Type_Codabar;
                case BarcodeType.CODABLOCKA: return Type_Codablock_A;
                case BarcodeType.CODE11: return Type_Code_11;
                case BarcodeType.CODE39: return Type_Code_39;
                case BarcodeType.CODE93: return Type_Code_93;
                case BarcodeType.CODE128: return Type_Code_128;
                case BarcodeType.DATAMATRIX: return Type_Data_Matrix;
                case BarcodeType.EAN8: return Type_EAN_JAN_8;
                case BarcodeType.EAN13: return Type_EAN_JAN_13;
                case BarcodeType.EAN128: return Type_GS1_128;
                case BarcodeType.COMPOSITE: return Type_GS1_Composite;
                case BarcodeType.RSS14: return Type_GS1_DataBar_Expanded;
                case BarcodeType.RSSLIMITED: return Type_GS1_DataBar_Limited;
                case BarcodeType.RSS14STACKED: return Type_GS1_DataBar_Omnidiretional;
                case BarcodeType.HANXIN: return Type_Han_Xin;
                case BarcodeType.ITF: return Type_Interleaved_2_5;
                case BarcodeType.KOREAPOST: return Type_Korea_Post;
                case BarcodeType.MATRIX25: return Type_Matrix_2_5;
                case BarcodeType.ME2D: return Type_MaxiCode;
                case BarcodeType.MSI: return Type_MSI_Plessey;
                case BarcodeType.MICROPDF417: return Type_Micro_PDF417;
                case BarcodeType.NEC25: return Type_NEC_2_5;
                case BarcodeType.PDF417: return Type_PDF417;
                case BarcodeType.QRCODE: return Type_QR_Code;
                case BarcodeType.STANDARD25: return Type_Straight_2_5;
                case BarcodeType.IATA25: return Type_Straight_2_5_IATA;
                case BarcodeType.TELEPEN: return Type_Telepen;
                case BarcodeType.TRIOPTIC: return Type_Trioptic_Code;
                case BarcodeType.UPCA: return Type_UPC_A;
                case BarcodeType.UPCE: return Type_UPC_E0;
            }

            // -1 for any BarcodeType without a case, including NONE. The scanner's enable and
            // disable methods then return without sending anything.
            return -1;
        }

        /// <summary>
        /// Indexed by symbology code: SP_KEYS[0x0A] is "data_matrix" and SP_KEYS[0x22] is "upc_E0",
        /// the last of 35 entries.
        /// </summary>
        public static string[] SP_KEYS = {
            KEY_SP_0, KEY_SP_1, KEY_SP_2, KEY_SP_3, KEY_SP_4, KEY_SP_5, KEY_SP_6, KEY_SP_7, KEY_SP_8, KEY_SP_9,
            KEY_SP_10, KEY_SP_11, KEY_SP_12, KEY_SP_13, KEY_SP_14, KEY_SP_15, KEY_SP_16, KEY_SP_17, KEY_SP_18, KEY_SP_19,
            KEY_SP_20, KEY_SP_21, KEY_SP_22, KEY_SP_23, KEY_SP_24, KEY_SP_25, KEY_SP_26, KEY_SP_27, KEY_SP_28, KEY_SP_29,
            KEY_SP_30, KEY_SP_31, KEY_SP_32, KEY_SP_33, KEY_SP_34 };
    }
}
