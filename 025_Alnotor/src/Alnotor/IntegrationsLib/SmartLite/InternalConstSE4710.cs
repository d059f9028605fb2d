/*
 * Translates between the scanner engine's numeric symbology codes and the application's
 * BarcodeType values, and between parameter names and those codes. The constants hold the command
 * intent action and extra names, the base symbology codes and the extended option codes. A
 * name-to-code dictionary serves name lookups. AllSymbologiesCodes lists the 25 codes that
 * GetBarcodeTypeFromCode recognises, and GetInternalCodeByBarcodeType mirrors that switch in
 * reverse. Lookups that find nothing return -1 or BarcodeType.Unknown.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.OS;
using Android.Util;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Java.Lang;

namespace Alnotor.IntegrationsLib.SmartLite
{
    internal static class InternalConstSE4710
    {
        //Action and parameters for sending commands
        public const string ACTION_SEND_COMMAND = "com.xcheng.scanner.action.SEND_COMMAND";
        public const string EXTRA_PARM = "extra_parm";
        public const string EXTRA_PARM_VALUE = "extra_parm_value";

        /// <summary>
        /// Base symbology codes. The values are neither contiguous nor ordered. Those used as case
        /// labels in the two switches must stay distinct or the switches will not compile.
        /// </summary>
        public const int Type_Aztec = 574;            // Aztec
        public const int Type_Codabar = 7;            // Codabar
        public const int Type_Code11 = 10;            // Code 11
        /// <summary>
        /// Code 39 has code 0, so 0 is a valid code; the lookups here use -1 for "not found".
        /// </summary>
        public const int Type_Code39 = 0;             // Code 39
        public const int Type_Code93 = 9;             // Code 93
        public const int Type_Code128 = 8;            // Code 128
        public const int Type_Datamatrix = 292;       // Data Matrix
        /// <summary>
        /// Maps to BarcodeType.Discrete25 in both directions.
        /// </summary>
        public const int Type_Discrete20f5 = 5;       // 25 Discrete
        public const int Type_EAN8 = 4;               // EAN/JAN 8
        public const int Type_EAN13 = 3;              // EAN/JAN 13
        /// <summary>
        /// This code pairs with BarcodeType.RSSLimited, while the separate Type_gs1_limited code
        /// (339) pairs with BarcodeType.GS1_Limited.
        /// </summary>
        public const int Type_GS1128_Databar = 338;   // GS1 Databar
        public const int Type_HanXin = 1167;		  // HanXin
        public const int Type_Interleaved2of5 = 6;    // 25 Interleaved
        public const int Type_Matrix2of5 = 618;		  // Matrix 2 of 5
        public const int Type_MaxiCode = 294;		  // MaxiCode
        public const int Type_MSI = 11;				  // MSI.
        public const int Type_MicroPdf417 = 227;	  // Micro PDF417.
        public const int Type_PDF417 = 15;			  // PDF417.
        public const int Type_MicroQR = 573;  		  // Micro QR.
        public const int Type_QR = 293;				  // QR.
        public const int Type_UPCA = 1;               // UPC-A
        public const int Type_UPCE = 2;               // UPC-E

        //Extended types, available over ACTION_SEND_COMMAND
        public const int Type_aztec_inverce = 589;
        /// <summary>
        /// Option codes. None equals a base code. Only Type_code128_gs1_128, Type_gs1_limited and
        /// Type_gs1_expanded from this group have a BarcodeType mapping; the rest resolve only
        /// through their names.
        /// </summary>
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
        /// Code 14 is the value GetBarcodeTypeFromCode turns into BarcodeType.GS1_128.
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
        /// <summary>
        /// Unlike 339 and 340 next to it, code 728 has no BarcodeType mapping, so
        /// GetBarcodeTypeFromCode(728) gives Unknown.
        /// </summary>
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
        /// Keys use the default ordinal, case-sensitive comparer, so spellings such as "upc_A",
        /// "EanJan8_extend" and "aztec_inverce" must be passed exactly as written. The initializer
        /// calls Add for each pair, so a duplicate key throws while the class initializes and makes
        /// every member unusable.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> _paramNameToCode = new System.Collections.Generic.Dictionary<string, int>()
        {
            {"aztec_code", Type_Aztec},
            {"codabar", Type_Codabar},
            {"code11", Type_Code11},
            {"code39", Type_Code39},
            {"code93", Type_Code93},
            {"code128", Type_Code128},
            {"data_matrix", Type_Datamatrix},
            {"discrete_25", Type_Discrete20f5},
            {"ean_jan8", Type_EAN8},
            {"ean_jan13", Type_EAN13},
            {"gs1_databar", Type_GS1128_Databar},
            {"han_xin", Type_HanXin},
            {"interleaved_25", Type_Interleaved2of5},
            {"matrix_25", Type_Matrix2of5},
            {"maxicode", Type_MaxiCode},
            {"msi", Type_MSI},
            {"micro_pdf417", Type_MicroPdf417},
            {"pdf417", Type_PDF417},
            {"micro_qr", Type_MicroQR},
            {"qr_code", Type_QR},
            {"upc_A", Type_UPCA},
            {"upc_E", Type_UPCE},

            {"aztec_inverce", Type_aztec_inverce},
            {"code11_check_digit", Type_code11_check_digit},
            {"code11_transmit", Type_code11_transmit},
            {"code11_min", Type_code11_min},
            {"code11_max", Type_code11_max},
            {"code39_transmit", Type_code39_transmit},
            {"code39_verify", Type_code39_verify},
            {"code39_full_asc", Type_code39_full_asc},
            {"code39_trioptic", Type_code39_trioptic},
            {"code39_convert_to_code32", Type_code39_convert_to_code32},
            {"code39_min", Type_code39_min},
            {"code39_max", Type_code39_max},
            {"code93_min", Type_code93_min},
            {"code93_max", Type_code93_max},
            {"code128_gs1_128", Type_code128_gs1_128},
            {"code128_isbt_128", Type_code128_isbt_128},
            {"code128_min", Type_code128_min},
            {"code128_max", Type_code128_max},
            {"codebar_clsi_edit", Type_codebar_clsi_edit},
            {"codebar_min", Type_codebar_min},
            {"codebar_max", Type_codebar_max},
            {"datamatrix_inverse", Type_datamatrix_inverse},
            {"datamatrix_mirror_image", Type_datamatrix_mirror_image},
            {"discrete2of5_min", Type_discrete2of5_min},
            {"discrete2of5_max", Type_discrete2of5_max},
            {"EanJan8_extend", Type_EanJan8_extend},
            {"decode_supplemental", Type_decode_supplemental},
            {"gs1_limited", Type_gs1_limited},
            {"gs1_limited_security_level", Type_gs1_limited_security_level},
            {"gs1_expanded", Type_gs1_expanded},
            {"hanxin_inverce", Type_hanxin_inverce},
            {"interleaved2of5_verify", Type_interleaved2of5_verify},
            {"interleaved2of5_transmit", Type_interleaved2of5_transmit},
            {"interleaved2of5_min", Type_interleaved2of5_min},
            {"interleaved2of5_max", Type_interleaved2of5_max},
            {"matrix2of5_transmit", Type_matrix2of5_transmit},
            {"matrix2of5_check_digit", Type_matrix2of5_check_digit},
            {"matrix2of5_redundancy", Type_matrix2of5_redundancy},
            {"matrix2of5_min", Type_matrix2of5_min},
            {"matrix2of5_max", Type_matrix2of5_max},
            {"msi_check_digit", Type_msi_check_digit},
            {"msi_transmit", Type_msi_transmit},
            {"msi_min", Type_msi_min},
            {"msi_max", Type_msi_max},
            {"qrcode_inverce", Type_qrcode_inverce},
            {"upc_a_transmit", Type_upc_a_transmit},
            {"upc_e_transmit", Type_upc_e_transmit},
            {"upc_e_convert", Type_upc_e_convert}
        };

        /// <summary>
        /// Lists the 22 base codes plus the GS1-128, GS1 Limited and GS1 Expanded option codes.
        /// These are the same 25 codes that GetBarcodeTypeFromCode recognises, so each maps to a
        /// BarcodeType other than Unknown.
        /// </summary>
        public static int[] AllSymbologiesCodes = new[]
        {
            Type_Aztec,
            Type_Codabar,
            Type_Code11,
            Type_Code39,
            Type_Code93,
            Type_Code128,
            Type_Datamatrix,
            Type_Discrete20f5,
            Type_EAN8,
            Type_EAN13,
            Type_GS1128_Databar,
            Type_HanXin,
            Type_Interleaved2of5,
            Type_Matrix2of5,
            Type_MaxiCode,
            Type_MSI,
            Type_MicroQR,
            Type_PDF417,
            Type_MicroPdf417,
            Type_QR,
            Type_UPCA,
            Type_UPCE,
            Type_code128_gs1_128,
            Type_gs1_limited,
            Type_gs1_expanded
        };

        /// <summary>
        /// A direct switch over the 25 codes in AllSymbologiesCodes. For example, 8 gives Code128,
        /// 14 gives GS1_128 and 338 gives RSSLimited. Code 10 (Code 11) comes back as PlesseyCode.
        /// </summary>
        public static BarcodeType GetBarcodeTypeFromCode(int code)
        {
            switch (code)
            {
                case Type_Aztec:
                    return BarcodeType.Aztec;
                case Type_Codabar:
                    return BarcodeType.Codabar;
                case Type_Code11:
                    return BarcodeType.PlesseyCode;
                case Type_Code39:
                    return BarcodeType.Code39;
                case Type_Code93:
                    return BarcodeType.Code93;
                case Type_Code128:
                    return BarcodeType.Code128;
                case Type_Datamatrix:
                    return BarcodeType.DataMatrix;
                case Type_Discrete20f5:
                    return BarcodeType.Discrete25;
                case Type_EAN8:
                    return BarcodeType.Ean8;
                case Type_EAN13:
                    return BarcodeType.Ean13;
                case Type_GS1128_Databar:
                    return BarcodeType.RSSLimited;
                case Type_HanXin:
                    return BarcodeType.HanXin;
                case Type_Interleaved2of5:
                    return BarcodeType.Interleaved25;
                case Type_Matrix2of5:
                    return BarcodeType.Matrix25;
                case Type_MaxiCode:
                    return BarcodeType.MaxiCode;
                case Type_MSI:
                    return BarcodeType.Msi;
                case Type_MicroQR:
                    return BarcodeType.MicroQR;
                case Type_PDF417:
                    return BarcodeType.PDF417;
                case Type_MicroPdf417:
                    return BarcodeType.MicroPdf417;
                case Type_QR:
                    return BarcodeType.QRCode;
                case Type_UPCA:
                    return BarcodeType.UpcA;
                case Type_UPCE:
                    return BarcodeType.UpcE;
                case Type_code128_gs1_128: //14
                    return BarcodeType.GS1_128;
                case Type_gs1_limited:
                    return BarcodeType.GS1_Limited;
                case Type_gs1_expanded:
                    return BarcodeType.GS1_Expanded;
                // Any other number, such as an option code like 52 or a negative value, yields
                // Unknown rather than an exception.
                default:
                    return BarcodeType.Unknown;
            }
        }

        /// <summary>
        /// Exact, case-sensitive lookup: "upc_A" returns 1, but "upc_a" returns -1. A null name
        /// makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static int GetInternalCodeByName(string name)
        {
            if (_paramNameToCode.ContainsKey(name))
            {
                return _paramNameToCode[name];
            }
            else return -1;
        }

        /// <summary>
        /// The reverse of GetBarcodeTypeFromCode. For every code c in AllSymbologiesCodes,
        /// GetInternalCodeByBarcodeType(GetBarcodeTypeFromCode(c)) returns c; for example Ean13
        /// gives 3 and back. Adding a mapping in one switch needs the mirror case in the other to
        /// keep this round trip.
        /// </summary>
        public static int GetInternalCodeByBarcodeType(BarcodeType bType)
        {
            switch (bType)
            {
                case BarcodeType.Aztec:
                    return Type_Aztec;
                case BarcodeType.Codabar:
                    return Type_Codabar;
                case BarcodeType.PlesseyCode:
                    return Type_Code11;
                case BarcodeType.Code39:
                    return Type_Code39;
                case BarcodeType.Code93:
                    return Type_Code93;
                case BarcodeType.Code128:
                    return Type_Code128;
                case BarcodeType.DataMatrix:
                    return Type_Datamatrix;
                case BarcodeType.Discrete25:
                    return Type_Discrete20f5;
                case BarcodeType.Ean8:
                    return Type_EAN8;
                case BarcodeType.Ean13:
                    return Type_EAN13;
                case BarcodeType.RSSLimited:
                    return Type_GS1128_Databar;
                case BarcodeType.HanXin:
                    return Type_HanXin;
                case BarcodeType.Interleaved25:
                    return Type_Interleaved2of5;
                case BarcodeType.Matrix25:
                    return Type_Matrix2of5;
                case BarcodeType.MaxiCode:
                    return Type_MaxiCode;
                case BarcodeType.Msi:
                    return Type_MSI;
                case BarcodeType.MicroQR:
                    return Type_MicroQR;
                case BarcodeType.PDF417:
                    return Type_PDF417;
                case BarcodeType.MicroPdf417:
                    return Type_MicroPdf417;
                case BarcodeType.QRCode:
                    return Type_QR;
                case BarcodeType.UpcA:
                    return Type_UPCA;
                case BarcodeType.UpcE:
                    return Type_UPCE;
                case BarcodeType.GS1_128:
                    return Type_code128_gs1_128;
                case BarcodeType.GS1_Limited:
                    return Type_gs1_limited;
                case BarcodeType.GS1_Expanded:
                    return Type_gs1_expanded;
                // Types without an engine code, including Unknown, give -1, the same "not found"
                // value that GetInternalCodeByName uses.
                default:
                    return -1;
            }
        }
    }
}
