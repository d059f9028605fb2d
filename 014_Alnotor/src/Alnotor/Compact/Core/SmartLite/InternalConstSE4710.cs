/*
 * Holds integer codes for barcode symbologies and their option parameters, and translates between
 * those codes, the app's BarcodeType values and parameter name strings. The static constructor
 * fills AllSymbologiesCodes with the 25 codes that have a BarcodeType. It also fills a table from
 * parameter names to codes. GetBarcodeTypeFromCode and GetInternalCodeByBarcodeType are inverse
 * switches over those same 25 codes. Each lookup that finds nothing returns -1, or -1 cast to
 * BarcodeType.
 */
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using System.Collections.Generic;

namespace Alnotor.Compact.Core.SmartLite
{
    static class InternalConstSE4710
    {
        /// <summary>
        /// The action string and the two extra key names are declared for use by other classes;
        /// nothing in this class reads them.
        /// </summary>
        public const string ACTION_SEND_COMMAND = "com.xcheng.scanner.action.SEND_COMMAND";
        public const string EXTRA_PARM = "extra_parm";
        public const string EXTRA_PARM_VALUE = "extra_parm_value";

        /// <summary>
        /// These are the base symbology codes. Code39 is 0, so 0 is a valid code, and -1 is the
        /// only not-found value the lookups use.
        /// </summary>
        public const int Type_Aztec = 574;
        public const int Type_Codabar = 7;
        public const int Type_Code11 = 10;
        public const int Type_Code39 = 0;
        public const int Type_Code93 = 9;
        public const int Type_Code128 = 8;
        public const int Type_Datamatrix = 292;
        public const int Type_Discrete20f5 = 5;
        public const int Type_EAN8 = 4;
        public const int Type_EAN13 = 3;
        /// <summary>
        /// This code maps to BarcodeType.Rss14 in both switches; the Ean128Aka type goes with
        /// Type_code128_gs1_128 instead.
        /// </summary>
        public const int Type_GS1128_Databar = 338;
        public const int Type_HanXin = 1167;
        public const int Type_Interleaved2of5 = 6;
        public const int Type_Matrix2of5 = 618;
        public const int Type_MaxiCode = 294;
        public const int Type_MSI = 11;
        public const int Type_MicroPdf417 = 227;
        public const int Type_PDF417 = 15;
        public const int Type_MicroQR = 573;
        public const int Type_QR = 293;
        public const int Type_UPCA = 1;
        public const int Type_UPCE = 2;
        /// <summary>
        /// From here on, most constants are option codes. Apart from code128_gs1_128, gs1_limited
        /// and gs1_expanded, none of them is in AllSymbologiesCodes or either switch, so they are
        /// reachable only by name through GetInternalCodeByName.
        /// </summary>
        public const int Type_aztec_inverce = 589;
        public const int Type_code11_check_digit = 52;
        public const int Type_code11_transmit = 47;
        public const int Type_code11_min = 28;
        public const int Type_code11_max = 29;
        public const int Type_code39_transmit = 43;
        public const int Type_code39_verify = 48;
        public const int Type_code39_full_asc = 17;
        public const int Type_code39_trioptic = 13;
        public const int Type_code39_convert_to_code32 = 86;
        public const int Type_code39_min = 18;
        public const int Type_code39_max = 19;
        public const int Type_code93_min = 26;
        public const int Type_code93_max = 27;
        /// <summary>
        /// Code 14 is what Ean128Aka maps to in both directions, not Code128's 8.
        /// </summary>
        public const int Type_code128_gs1_128 = 14;
        public const int Type_code128_isbt_128 = 84;
        public const int Type_code128_min = 209;
        public const int Type_code128_max = 210;
        public const int Type_codebar_clsi_edit = 54;
        public const int Type_codebar_notis_edit = 55;
        public const int Type_codebar_min = 24;
        public const int Type_codebar_max = 25;
        public const int Type_datamatrix_inverse = 588;
        public const int Type_datamatrix_mirror_image = 537;
        public const int Type_discrete2of5_min = 20;
        public const int Type_discrete2of5_max = 21;
        public const int Type_EanJan8_extend = 39;
        public const int Type_decode_supplemental = 16;
        public const int Type_gs1_limited = 339;
        public const int Type_gs1_limited_security_level = 728;
        public const int Type_gs1_expanded = 340;
        public const int Type_hanxin_inverce = 1168;
        public const int Type_interleaved2of5_verify = 49;
        public const int Type_interleaved2of5_transmit = 44;
        public const int Type_interleaved2of5_min = 22;
        public const int Type_interleaved2of5_max = 23;
        public const int Type_matrix2of5_transmit = 623;
        public const int Type_matrix2of5_check_digit = 622;
        public const int Type_matrix2of5_redundancy = 621;
        public const int Type_matrix2of5_min = 619;
        public const int Type_matrix2of5_max = 620;
        public const int Type_msi_check_digit = 50;
        public const int Type_msi_transmit = 46;
        public const int Type_msi_min = 30;
        public const int Type_msi_max = 31;
        public const int Type_qrcode_inverce = 587;
        public const int Type_upc_a_transmit = 40;
        public const int Type_upc_e_transmit = 41;
        public const int Type_upc_e_convert = 37;

        /// <summary>
        /// Filled once in the static constructor and only read afterwards; keys are compared
        /// case-sensitively by the default comparer.
        /// </summary>
        static Dictionary<string, int> _paramNameToCode;

        /// <summary>
        /// Holds the 25 codes the two switch methods handle, not in numeric order (574 first, 0
        /// fourth). Because it is a public field, a write to an element is seen by every caller.
        /// </summary>
        public static int[] AllSymbologiesCodes;
        /// <summary>
        /// Runs once before the class is first used. If any line here throws, for example an Add
        /// with a duplicate key, every later use of the class fails with
        /// TypeInitializationException.
        /// </summary>
        static InternalConstSE4710()
        {
            AllSymbologiesCodes = new int[] {
                Type_Aztec, //574
                Type_Codabar,//7
                Type_Code11,//10
                Type_Code39,//0
                Type_Code93,//9
                Type_Code128,//8
                Type_Datamatrix,//292
                Type_Discrete20f5,//5
                Type_EAN8,//4
                Type_EAN13,//3
                Type_GS1128_Databar,//338
                Type_HanXin,//1167
                Type_Interleaved2of5,//6
                Type_Matrix2of5,//618
                Type_MaxiCode,//294
                Type_MSI,//11
                Type_MicroQR,//573
                Type_PDF417,//15
                Type_MicroPdf417,//227
                Type_QR,//293
                Type_UPCA,//1
                Type_UPCE,//2
                Type_code128_gs1_128,//14
                Type_gs1_limited,//339
                Type_gs1_expanded};//340

            // Callers must pass names spelled exactly as here, including case; upc_A is registered
            // with a capital A, so GetInternalCodeByName("upc_a") returns -1.
            _paramNameToCode = new Dictionary<string, int>();
            _paramNameToCode.Add("aztec_code", Type_Aztec); //574,
            _paramNameToCode.Add("codabar", Type_Codabar); //7
            _paramNameToCode.Add("code11", Type_Code11); //10
            _paramNameToCode.Add("code39", Type_Code39); //0
            _paramNameToCode.Add("code93", Type_Code93); //9
            _paramNameToCode.Add("code128", Type_Code128); //8
            _paramNameToCode.Add("data_matrix", Type_Datamatrix); //292
            _paramNameToCode.Add("discrete_25", Type_Discrete20f5); //5
            _paramNameToCode.Add("ean_jan8", Type_EAN8); //4
            _paramNameToCode.Add("ean_jan13", Type_EAN13) ; //3
            // Chaining works: the name gs1_databar gives 338, and GetBarcodeTypeFromCode(338)
            // gives Rss14.
            _paramNameToCode.Add("gs1_databar", Type_GS1128_Databar); //338
            _paramNameToCode.Add("han_xin", Type_HanXin); //1167
            _paramNameToCode.Add("interleaved_25", Type_Interleaved2of5); //6
            _paramNameToCode.Add("matrix_25", Type_Matrix2of5); //618
            _paramNameToCode.Add("maxicode", Type_MaxiCode); //294
            _paramNameToCode.Add("msi", Type_MSI); //11
            _paramNameToCode.Add("micro_pdf417", Type_MicroPdf417); //227
            _paramNameToCode.Add("pdf417", Type_PDF417); //15
            _paramNameToCode.Add("micro_qr", Type_MicroQR); //573
            _paramNameToCode.Add("qr_code", Type_QR); //293
            _paramNameToCode.Add("upc_A", Type_UPCA); //1
            _paramNameToCode.Add("upc_E", Type_UPCE); //2
            // Names from here on are option parameters. Their codes give (BarcodeType)(-1) from
            // GetBarcodeTypeFromCode, except code128_gs1_128, gs1_limited and gs1_expanded.
            _paramNameToCode.Add("aztec_inverce", Type_aztec_inverce); //589
            _paramNameToCode.Add("code11_check_digit", Type_code11_check_digit); //52
            _paramNameToCode.Add("code11_transmit", Type_code11_transmit); //47
            _paramNameToCode.Add("code11_min", Type_code11_min); //28
            _paramNameToCode.Add("code11_max", Type_code11_max); //29
            _paramNameToCode.Add("code39_transmit", Type_code39_transmit); //43
            _paramNameToCode.Add("code39_verify", Type_code39_verify); //48
            _paramNameToCode.Add("code39_full_asc", Type_code39_full_asc); //17
            _paramNameToCode.Add("code39_trioptic", Type_code39_trioptic); //13
            _paramNameToCode.Add("code39_convert_to_code32", Type_code39_convert_to_code32); //86
            _paramNameToCode.Add("code39_min", Type_code39_min); //18
            _paramNameToCode.Add("code39_max", Type_code39_max); //19
            _paramNameToCode.Add("code93_min", Type_code93_min); //26
            _paramNameToCode.Add("code93_max", Type_code93_max); //27
            _paramNameToCode.Add("code128_gs1_128", Type_code128_gs1_128); //14
            _paramNameToCode.Add("code128_isbt_128", Type_code128_isbt_128); //84
            _paramNameToCode.Add("code128_min", Type_code128_min); //209
            _paramNameToCode.Add("code128_max", Type_code128_max); //210
            _paramNameToCode.Add("codebar_clsi_edit", Type_codebar_clsi_edit); //54
            _paramNameToCode.Add("codebar_min", Type_codebar_min); //24
            _paramNameToCode.Add("codebar_max", Type_codebar_max); //25
            _paramNameToCode.Add("datamatrix_inverse", Type_datamatrix_inverse); //588
            _paramNameToCode.Add("datamatrix_mirror_image", Type_datamatrix_mirror_image); //537
            _paramNameToCode.Add("discrete2of5_min", Type_discrete2of5_min); //20
            _paramNameToCode.Add("discrete2of5_max", Type_discrete2of5_max); //21
            _paramNameToCode.Add("EanJan8_extend", Type_EanJan8_extend); //39
            _paramNameToCode.Add("decode_supplemental", Type_decode_supplemental); //16
            _paramNameToCode.Add("gs1_limited", Type_gs1_limited); //339
            _paramNameToCode.Add("gs1_limited_security_level", Type_gs1_limited_security_level); //728
            _paramNameToCode.Add("gs1_expanded", Type_gs1_expanded); //340
            _paramNameToCode.Add("hanxin_inverce", Type_hanxin_inverce); //1168
            _paramNameToCode.Add("interleaved2of5_verify", Type_interleaved2of5_verify); //49,
            _paramNameToCode.Add("interleaved2of5_transmit", Type_interleaved2of5_transmit); //44
            _paramNameToCode.Add("interleaved2of5_min", Type_interleaved2of5_min); //22
            _paramNameToCode.Add("interleaved2of5_max", Type_interleaved2of5_max); //23
            _paramNameToCode.Add("matrix2of5_transmit", Type_matrix2of5_transmit); //623
            _paramNameToCode.Add("matrix2of5_check_digit", Type_matrix2of5_check_digit); //622
            _paramNameToCode.Add("matrix2of5_redundancy", Type_matrix2of5_redundancy); //621
            _paramNameToCode.Add("matrix2of5_min", Type_matrix2of5_min); //619
            _paramNameToCode.Add("matrix2of5_max", Type_matrix2of5_max); //620
            _paramNameToCode.Add("msi_check_digit", Type_msi_check_digit); //50
            _paramNameToCode.Add("msi_transmit", Type_msi_transmit); //46
            _paramNameToCode.Add("msi_min", Type_msi_min); //30
            _paramNameToCode.Add("msi_max", Type_msi_max); //31
            _paramNameToCode.Add("qrcode_inverce", Type_qrcode_inverce); //587
            _paramNameToCode.Add("upc_a_transmit", Type_upc_a_transmit); //40
            _paramNameToCode.Add("upc_e_transmit", Type_upc_e_transmit); //41
            _paramNameToCode.Add("upc_e_convert", Type_upc_e_convert); //37

        }

        /// <summary>
        /// Examples: 338 gives Rss14, 14 gives Ean128Aka, and an option code such as 589 falls to
        /// the default and gives -1 cast to BarcodeType.
        /// </summary>
        public static BarcodeType GetBarcodeTypeFromCode(int code)
        {
            // Each case label must be a distinct constant, so two symbology constants sharing a
            // value would stop this switch from compiling.
            switch (code)
            {
                case Type_Aztec: return BarcodeType.Aztec;
                case Type_Codabar: return BarcodeType.Codabar;
                case Type_Code11: return BarcodeType.Code11;
                case Type_Code39: return BarcodeType.Code39;
                case Type_Code93: return BarcodeType.Code93;
                case Type_Code128: return BarcodeType.Code128;
                case Type_Datamatrix: return BarcodeType.DataMatrix;
                case Type_Discrete20f5: return BarcodeType.DiscreteOf2of5;
                case Type_EAN8: return BarcodeType.Ean8;
                case Type_EAN13: return BarcodeType.Ean13;
                case Type_GS1128_Databar: return BarcodeType.Rss14;
                case Type_HanXin: return BarcodeType.HanXin;
                case Type_Interleaved2of5: return BarcodeType.Itf;
                case Type_Matrix2of5: return BarcodeType.MatrixOf2of5;
                case Type_MaxiCode: return BarcodeType.MaxiCode;
                case Type_MSI: return BarcodeType.Msi;
                case Type_MicroQR: return BarcodeType.MicroQr;
                case Type_PDF417: return BarcodeType.Pdf417;
                case Type_MicroPdf417: return BarcodeType.Pdf417Micro;
                case Type_QR: return BarcodeType.QrCode;
                case Type_UPCA: return BarcodeType.UpcA;
                case Type_UPCE: return BarcodeType.UpcE;
                case Type_code128_gs1_128: return BarcodeType.Ean128Aka;
                case Type_gs1_limited: return BarcodeType.RssLimited;
                case Type_gs1_expanded: return BarcodeType.RssExpanded;
                // The default covers option codes and any integer not listed, so callers should
                // compare against (BarcodeType)(-1) to detect an unknown code.
                default: return (BarcodeType)(-1);
            }
        }

        /// <summary>
        /// Looks the name up in the table; for example gs1_databar gives 338 and an unregistered
        /// name gives -1. A null name throws ArgumentNullException from the dictionary lookup.
        /// </summary>
        public static int GetInternalCodeByName(string name)
        {
            if (_paramNameToCode.ContainsKey(name)) return _paramNameToCode[name];
            else return -1;
        }

        /// <summary>
        /// Reverse of GetBarcodeTypeFromCode; for example Rss14 gives 338, and
        /// GetBarcodeTypeFromCode(338) gives Rss14 back.
        /// </summary>
        public static int GetInternalCodeByBarcodeType(BarcodeType bType)
        {
            switch (bType)
            {
                case BarcodeType.Aztec: return Type_Aztec;
                case BarcodeType.Codabar: return Type_Codabar;
                case BarcodeType.Code11: return Type_Code11;
                case BarcodeType.Code39: return Type_Code39;
                case BarcodeType.Code93: return Type_Code93;
                case BarcodeType.Code128: return Type_Code128;
                case BarcodeType.DataMatrix: return Type_Datamatrix;
                case BarcodeType.DiscreteOf2of5: return Type_Discrete20f5;
                case BarcodeType.Ean8: return Type_EAN8;
                case BarcodeType.Ean13: return Type_EAN13;
                case BarcodeType.Rss14: return Type_GS1128_Databar;
                case BarcodeType.HanXin: return Type_HanXin;
                case BarcodeType.Itf: return Type_Interleaved2of5;
                case BarcodeType.MatrixOf2of5: return Type_Matrix2of5;
                case BarcodeType.MaxiCode: return Type_MaxiCode;
                case BarcodeType.Msi: return Type_MSI;
                case BarcodeType.MicroQr: return Type_MicroQR;
                case BarcodeType.Pdf417: return Type_PDF417;
                case BarcodeType.Pdf417Micro: return Type_MicroPdf417;
                case BarcodeType.QrCode: return Type_QR;
                case BarcodeType.UpcA: return Type_UPCA;
                case BarcodeType.UpcE: return Type_UPCE;
                // Ean128Aka maps to 14, the code128_gs1_128 code, not to Code128's 8, which keeps
                // the round trip with GetBarcodeTypeFromCode consistent.
                case BarcodeType.Ean128Aka: return Type_code128_gs1_128;
                case BarcodeType.RssLimited: return Type_gs1_limited;
                case BarcodeType.RssExpanded: return Type_gs1_expanded;
                // Any BarcodeType without a case here, including (BarcodeType)(-1), returns -1.
                default: return -1;
            }
        }

    }
}
