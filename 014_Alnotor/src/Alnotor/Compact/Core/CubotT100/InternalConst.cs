/*
 * Collects the broadcast action names, extra keys and integer symbology codes that
 * CubotT100Scanner sends to the scanner service and reads back from it. Two switch tables
 * translate between these codes and the app's BarcodeType. Codes run from 0 to 34, where 0 means
 * all types, and each code's preference key sits at the same index in SP_KEYS.
 * GetSymbologyCodeFromBarcodeType feeds the non-SE4710 enable and disable path and returns -1 for
 * types it cannot map.
 */
using Alnotor.Barcoding;

namespace Alnotor.Compact.Core.CubotT100
{
	//Скопировано из класса com.xcheng.scanner.BarCodeType, потому что он отсутствует где-то в API к рутованному топовому Ixvenor RT40

	static class InternalConst
	{
		/// <summary>
		/// Matched case-insensitively against the engine setting's text in the settings XML. Any
		/// other value leaves the scanner treated as SE1800.
		/// </summary>
		public const string SCANNER_SE4710_NAME = "SE4710";

		/// <summary>
		/// The name attribute of the string element in the preferences XML that holds the engine
		/// model.
		/// </summary>
		public const string SCANNER_ENGINE_SETTING_NAME = "scanner_engine";

		/// <summary>
		/// Neither action carries extras. The scanner waits a fixed 200 ms after sending either one
		/// before touching the file.
		/// </summary>
		public const string ACTION_SAVE_SETTINGS = "com.xcheng.scanner.action.SAVE_SETTINGS";
		public const string ACTION_LOAD_SETTINGS = "com.xcheng.scanner.action.LOAD_SETTINGS";
		/// <summary>
		/// The three symbology names that GetBarcodeTypeFromInternal maps to BarcodeType.EAN128.
		/// The comparison is exact and case-sensitive, so any other spelling yields NotRecognized.
		/// </summary>
		public const string EAN128_TYPE_NAME = "GS1 128";
		public const string EAN128_TYPE_NAME2 = "EAN-128";
		public const string GS1DATABAR_TYPE_NAME = "GS1 DataBar";

		/// <summary>
		/// Extras of the trigger control action: the key code as an int and its enabled state as a
		/// bool, sent once for each entry of TRIGGER_KEYS.
		/// </summary>
		public const string EXTRA_SCANKEY_CODE = "extra_scankey_code";
		public const string EXTRA_SCANKEY_STATE = "extra_scankey_STATUS";
		public const string EXTRA_DATA_EVENT = "extra_data_event";
		/// <summary>
		/// Paired with EXTRA_DATA_EVENT. The scanner sends DATA_RECV_BROADCAST_EVENT with it so
		/// that decoded data arrives through the receiver.
		/// </summary>
		public const string ACTION_CONTROL_DATA_EVENT = "com.xcheng.scanner.action.CONTROL_DATA_EVENT";
		public const string ACTION_CONTROL_TRIGGER = "com.xcheng.scanner.action.ACTION_CONTROL_SCANKEY";
		/// <summary>
		/// Soft trigger actions, each sent with the first trigger key code under SCANKEY.
		/// </summary>
		public const string ACTION_OPEN_SCAN = "com.xcheng.scanner.action.OPEN_SCAN_BROADCAST";
		public const string ACTION_CLOSE_SCAN = "com.xcheng.scanner.action.CLOSE_SCAN_BROADCAST";
		public const string SCANKEY = "scankey";
		/// <summary>
		/// Used only on the non-SE4710 path, with the integer symbology code carried under
		/// SCANTYPE.
		/// </summary>
		public const string ACTION_ENABLE_TYPE = "com.xcheng.scanner.action.ENABLE_SCANTYPE_BROADCAST";
		public const string ACTION_DISABLE_TYPE = "com.xcheng.scanner.action.DISABLE_SCANTYPE_BROADCAST";
		public const string SCANTYPE = "scantype";

		/// <summary>
		/// Of these output modes, the scanner class sends only DATA_RECV_BROADCAST_EVENT.
		/// </summary>
		public const string DATA_RECV_NONE = "NONE";
		public const string DATA_RECV_BROADCAST_EVENT = "BROADCAST_EVENT";
		public const string DATA_RECV_KEYBOARD_EVENT = "KEYBOARD_EVENT";
		public const string DATA_RECV_KEYBOARD_BROADCAST_EVENT = "KEYBOARD/BORADCAST";

		/// <summary>
		/// Code 0 addresses every symbology at once. The scanner sends it with a disable to clear
		/// all types before an exclusive enable, and the single-type enable and disable methods
		/// skip codes of 0 or below.
		/// </summary>
		public const int Type_Code_All = 0;
		public const int Type_Aztec_Code = 1;
		public const int Type_China_Post = 2;
		public const int Type_Codabar = 3;
		public const int Type_Codablock_A = 4;
		public const int Type_Codablock_F = 5;
		public const int Type_Code_11 = 6;
		public const int Type_Code_39 = 7;
		public const int Type_Code_93 = 8;
		public const int Type_Code_128 = 9;
		public const int Type_Data_Matrix = 10;
		public const int Type_EAN_JAN_8 = 11;
		public const int Type_EAN_JAN_13 = 12;
		public const int Type_GS1_128 = 13;
		public const int Type_GS1_Composite = 14;
		public const int Type_GS1_DataBar_Expanded = 15;
		public const int Type_GS1_DataBar_Limited = 16;
		public const int Type_GS1_DataBar_Omnidiretional = 17;
		public const int Type_Han_Xin = 18;
		public const int Type_Interleaved_2_5 = 19;
		public const int Type_Korea_Post = 20;
		public const int Type_Matrix_2_5 = 21;
		/// <summary>
		/// On the non-SE4710 path, MaxiCode is switched whenever DataMatrix is.
		/// </summary>
		public const int Type_MaxiCode = 22;
		public const int Type_MSI_Plessey = 23;
		public const int Type_Micro_PDF417 = 24;
		public const int Type_NEC_2_5 = 25;
		public const int Type_PDF417 = 26;
		public const int Type_QR_Code = 27;
		public const int Type_Straight_2_5 = 28;
		public const int Type_Straight_2_5_IATA = 29;
		public const int Type_Telepen = 30;
		public const int Type_TCIF_Linked_Code_39 = 31;
		public const int Type_Trioptic_Code = 32;
		public const int Type_UPC_A = 33;
		public const int Type_UPC_E0 = 34;
		/// <summary>
		/// One past the last code, and equal to the length of SP_KEYS (35).
		/// </summary>
		public const int MAX_TYPE = 35;

		/// <summary>
		/// Preference keys in code order: KEY_SP_n names the setting for code n, with KEY_SP_0
		/// standing for all types.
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
		/// The action the receiver is registered for. Its extras carry the decoded text and the
		/// symbology name.
		/// </summary>
		public const string SCAN_DECODING_BROADCAST = "com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST";
		public const string SCAN_DECODING_DATA = "EXTRA_BARCODE_DECODING_DATA";
		public const string SCAN_SYMBOLOGY_TYPE = "EXTRA_BARCODE_DECODING_SYMBOLE";

		/// <summary>
		/// Indexed by symbology code, so SP_KEYS[Type_PDF417] is "pdf417". The entries must stay in
		/// the same order as codes 0 to 34.
		/// </summary>
		public static string[] SP_KEYS =
		{
			KEY_SP_0, KEY_SP_1, KEY_SP_2, KEY_SP_3, KEY_SP_4, KEY_SP_5, KEY_SP_6, KEY_SP_7, KEY_SP_8, KEY_SP_9,
			KEY_SP_10, KEY_SP_11, KEY_SP_12, KEY_SP_13, KEY_SP_14, KEY_SP_15, KEY_SP_16, KEY_SP_17, KEY_SP_18, KEY_SP_19,
			KEY_SP_20, KEY_SP_21, KEY_SP_22, KEY_SP_23, KEY_SP_24, KEY_SP_25, KEY_SP_26, KEY_SP_27, KEY_SP_28, KEY_SP_29,
			KEY_SP_30, KEY_SP_31, KEY_SP_32, KEY_SP_33, KEY_SP_34
		};

		public const string ACTION_NAME_KEY = "pref_action_name";
		public const string BARCODE_DATA_KEY = "pref_barcode_data";
		public const string SYMBOLOGY_TYPE_KEY = "pref_symbology_type";

		/// <summary>
		/// The file name shared by the service's preferences file at the storage root and by the
		/// backup and .default copies under MainPath.
		/// </summary>
		public const string XML_FILE_NAME = "com.xcheng.scanner_preferences.xml";

		/// <summary>
		/// Maps a service code back to BarcodeType. Codes 0 (all types) and 31 (TCIF linked Code
		/// 39), and any value outside 1 to 34, give NotRecognized. Example: 22 returns MaxiCode,
		/// and 26 returns PDF417.
		/// </summary>
		public static BarcodeType GetTypeFromTypeCode(int symbologyCodeType)
		{
			switch (symbologyCodeType)
			{
				case Type_Aztec_Code:
					return BarcodeType.Aztec;
				case Type_China_Post:
					return BarcodeType.ChinaPostal;
				case Type_Codabar:
					return BarcodeType.Codabar;
				// Codablock A and F both return Codablock, so this table is not one-to-one; the
				// reverse table picks the A variant.
				case Type_Codablock_A:
					return BarcodeType.Codablock;
				case Type_Codablock_F:
					return BarcodeType.Codablock;
				case Type_Code_11:
					return BarcodeType.Code11;
				case Type_Code_39:
					return BarcodeType.Code39;
				case Type_Code_93:
					return BarcodeType.Code93;
				case Type_Code_128:
					return BarcodeType.Code128;
				case Type_Data_Matrix:
					return BarcodeType.DataMatrix;
				case Type_EAN_JAN_8:
					return BarcodeType.EAN8;
				case Type_EAN_JAN_13:
					return BarcodeType.EAN13;
				case Type_GS1_128:
					return BarcodeType.GS1_128;
				case Type_GS1_Composite:
					return BarcodeType.Composite;
				case Type_GS1_DataBar_Expanded:
					return BarcodeType.GS1DataBarExpanded;
				case Type_GS1_DataBar_Limited:
					return BarcodeType.GS1DataBarLimited;
				case Type_GS1_DataBar_Omnidiretional:
					return BarcodeType.GS1DataBarOmnidirectional;
				case Type_Han_Xin:
					return BarcodeType.HanXinCode;
				case Type_Interleaved_2_5:
					return BarcodeType.I2of5;
				case Type_Korea_Post:
					return BarcodeType.KoreanPostal;
				case Type_Matrix_2_5:
					return BarcodeType.M2o5;
				case Type_MaxiCode:
					return BarcodeType.MaxiCode;
				case Type_MSI_Plessey:
					return BarcodeType.MSIPlessey;
				case Type_Micro_PDF417:
					return BarcodeType.MicroPDF417;
				case Type_NEC_2_5:
					return BarcodeType.NEC2of5;
				case Type_PDF417:
					return BarcodeType.PDF417;
				case Type_QR_Code:
					return BarcodeType.QRCode;
				case Type_Straight_2_5:
					return BarcodeType.S2o5;
				case Type_Straight_2_5_IATA:
					return BarcodeType.S2o5IATA;
				case Type_Telepen:
					return BarcodeType.Telepen;
				case Type_Trioptic_Code:
					return BarcodeType.Trioptic;
				case Type_UPC_A:
					return BarcodeType.UPCA;
				case Type_UPC_E0:
					return BarcodeType.UPCE0;
				default:
					return BarcodeType.NotRecognized;
			}
		}

		/// <summary>
		/// The reverse of GetTypeFromTypeCode, used on the non-SE4710 path. Example: QRCode gives
		/// 27 and DataMatrix gives 10. Any BarcodeType without a case falls to the default.
		/// </summary>
		public static int GetSymbologyCodeFromBarcodeType(BarcodeType btype)
		{
			switch (btype)
			{
				case BarcodeType.Aztec:
					return Type_Aztec_Code;
				case BarcodeType.ChinaPostal:
					return Type_China_Post;
				case BarcodeType.Codabar:
					return Type_Codabar;
				// Codablock always maps to the A variant, so the F variant cannot be chosen
				// through this method.
				case BarcodeType.Codablock:
					return Type_Codablock_A;
				case BarcodeType.Code128: return Type_Code_128;
				case BarcodeType.Code11:
					return Type_Code_11;
				case BarcodeType.Code39:
					return Type_Code_39;
				case BarcodeType.Code93:
					return Type_Code_93;
				case BarcodeType.DataMatrix:
					return Type_Data_Matrix;
				case BarcodeType.EAN8:
					return Type_EAN_JAN_8;
				case BarcodeType.EAN13:
					return Type_EAN_JAN_13;
				case BarcodeType.GS1_128:
					return Type_GS1_128;
				case BarcodeType.Composite:
					return Type_GS1_Composite;
				case BarcodeType.GS1DataBarExpanded:
					return Type_GS1_DataBar_Expanded;
				case BarcodeType.GS1DataBarLimited:
					return Type_GS1_DataBar_Limited;
				case BarcodeType.GS1DataBarOmnidirectional:
					return Type_GS1_DataBar_Omnidiretional;
				case BarcodeType.HanXinCode:
					return Type_Han_Xin;
				case BarcodeType.I2of5:
					return Type_Interleaved_2_5;
				case BarcodeType.KoreanPostal:
					return Type_Korea_Post;
				case BarcodeType.M2o5:
					return Type_Matrix_2_5;
				case BarcodeType.MaxiCode:
					return Type_MaxiCode;
				case BarcodeType.MSIPlessey:
					return Type_MSI_Plessey;
				case BarcodeType.MicroPDF417: return Type_Micro_PDF417;
				case BarcodeType.NEC2of5:
					return Type_NEC_2_5;
				case BarcodeType.PDF417:
					return Type_PDF417;
				case BarcodeType.QRCode:
					return Type_QR_Code;
				case BarcodeType.S2o5:
					return Type_Straight_2_5;
				case BarcodeType.S2o5IATA:
					return Type_Straight_2_5_IATA;
				case BarcodeType.Telepen:
					return Type_Telepen;
				case BarcodeType.Trioptic:
					return Type_Trioptic_Code;
				case BarcodeType.UPCA:
					return Type_UPC_A;
				case BarcodeType.UPCE0: return Type_UPC_E0;
				// -1 is below 0, so the callers' symb <= 0 check drops it before any broadcast is
				// sent.
				default: return -1;
			}
		}
	}
}
