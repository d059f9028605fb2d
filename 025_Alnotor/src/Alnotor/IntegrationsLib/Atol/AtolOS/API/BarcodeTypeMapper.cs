/*
 * Translates between the app's BarcodeType values and the Atol OS SDK names for barcode decodings.
 * TypeToString gives each supported type its SDK name. StringToType is built from that dictionary,
 * with each name lowercased under the fixed en-US culture, so the keys do not depend on the device
 * culture. To look up a name in StringToType, lowercase it the same way first. TypeToString must
 * stay declared above StringToType, because static field initializers run in textual order and the
 * reverse map reads the forward one.
 */
using Alnotor.Barcoding;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.IntegrationsLib.Atol.AtolOS.API
{
    /// <summary>
    /// Maps compact barcode types to Atol OS SDK barcode decoding names and back.
    /// </summary>
    internal static class BarcodeTypeMapper
    {
        /// <summary>
        /// Each constant is the exact text TypeToString returns for its type. The reverse map keeps
        /// only its lowercased form, so capitals matter for output but not for lookup.
        /// </summary>
        internal const string CODE_AZTEC = "AZTEC";
        internal const string CODE_CODE11 = "C11";
        /// <summary>
        /// Maps from BarcodeType.Code39 despite the spelling of the constant name.
        /// </summary>
        internal const string CODE_CDOE39 = "C39";
        internal const string CODE_CODE93 = "C93";
        internal const string CODE_CODE128 = "C128";
        internal const string CODE_CODABAR = "Codabar";
        internal const string CODE_CODEBLOCK = "CODEBLOCK F";
        internal const string CODE_DATA_MATRIX = "DATA MATRIX";
        /// <summary>
        /// This key is distinct from "DATA MATRIX", and lookups match whole keys, so "gs1 data
        /// matrix" resolves to GS1_DataMatrix rather than DataMatrix.
        /// </summary>
        internal const string CODE_GS1_DATA_MATRIX = "GS1 DATA MATRIX";
        internal const string CODE_EAN8 = "EAN-8";
        internal const string CODE_EAN13 = "EAN-13";
        /// <summary>
        /// The EAN-13 add-on names are keyed by BarcodeType.UPCEAN2 and UPCEAN5, so a reverse
        /// lookup of "ean-13 +2" yields UPCEAN2.
        /// </summary>
        internal const string CODE_EAN13_2 = "EAN-13 +2";
        internal const string CODE_EAN13_5 = "EAN-13 +5";
        /// <summary>
        /// Lowercased to "gs1 databar", which differs from "gs1 databar limited" and "gs1 databar
        /// expanded", so the three remain separate keys.
        /// </summary>
        internal const string CODE_GS1_DATABAR = "GS1 DATABAR";
        internal const string CODE_HAXIN = "HAXIN";
        internal const string CODE_HK25 = "HK25";
        /// <summary>
        /// Keyed by BarcodeType.Interleaved25.
        /// </summary>
        internal const string CODE_I25 = "I25";
        internal const string CODE_MATRIX_25 = "MATRIX 25";
        internal const string CODE_MAXICODE = "MAXICODE";
        internal const string CODE_MSI = "MSI";
        internal const string CODE_MICROPDF = "MICROPDF";
        internal const string CODE_PDF417 = "PDF417";
        internal const string CODE_POSTAL = "POSTAL";
        internal const string CODE_QR_CODE = "QR CODE";
        internal const string CODE_INDUSTRIAL_25 = "INDUSTRIAL 25";
        internal const string CODE_TELEPEN = "TELEPEN";
        internal const string CODE_TRIOPTIC = "TRIOPTIC";
        /// <summary>
        /// The UPC-A and UPC-E add-on variants each map to their own BarcodeType, for example
        /// "upc-e +5" to UPCE5.
        /// </summary>
        internal const string CODE_UPC_A = "UPC-A";
        internal const string CODE_UPC_A_2 = "UPC-A +2";
        internal const string CODE_UPC_A_5 = "UPC-A +5";
        internal const string CODE_UPC_E = "UPC-E";
        internal const string CODE_UPC_E_2 = "UPC-E +2";
        internal const string CODE_UPC_E_5 = "UPC-E +5";
        internal const string CODE_GS1_128 = "GS1-128";
        /// <summary>
        /// Mixed-case names like this become all-lowercase keys, here "gs1 databar limited".
        /// </summary>
        internal const string CODE_GS1_DATABAR_LIMITED = "GS1 DataBar Limited";
        internal const string CODE_GS1_DATABAR_EXPANDED = "GS1 DataBar Expanded";
        /// <summary>
        /// Keyed by BarcodeType.IATA.
        /// </summary>
        internal const string CODE_IATA25 = "IATA25";
        /// <summary>
        /// A new mapping needs both a constant and a TypeToString entry, while the reverse entry is
        /// derived automatically. If two names collide after lowercasing, or a BarcodeType is
        /// listed twice, type initialization throws on first use of the class.
        /// </summary>
        internal const string CODE_GRID_MATRIX = "Grid Matrix";
        /// <summary>
        /// The dictionary that determines the conformity between <see cref="BarcodeType"/> values
        /// and corresponding Atol OS SDK barcode decoding names in string format. 
        /// </summary>
        internal static readonly Dictionary<BarcodeType, string> TypeToString = new Dictionary<BarcodeType, string>() {
            { BarcodeType.EAN8, CODE_EAN8 },
            { BarcodeType.EAN13, CODE_EAN13 },
            { BarcodeType.UPCEAN2, CODE_EAN13_2 },
            { BarcodeType.UPCEAN5, CODE_EAN13_5 },
            { BarcodeType.Code11, CODE_CODE11 },
            { BarcodeType.Code39, CODE_CDOE39 },
            { BarcodeType.Code93, CODE_CODE93 },
            { BarcodeType.Code128, CODE_CODE128 },
            { BarcodeType.DataMatrix, CODE_DATA_MATRIX },
            { BarcodeType.GS1_DataMatrix, CODE_GS1_DATA_MATRIX },
            { BarcodeType.QR, CODE_QR_CODE },
            { BarcodeType.PDF417, CODE_PDF417 },
            { BarcodeType.UPCA, CODE_UPC_A },
            { BarcodeType.UPCA2, CODE_UPC_A_2 },
            { BarcodeType.UPCA5, CODE_UPC_A_5 },
            { BarcodeType.UPCE, CODE_UPC_E },
            { BarcodeType.UPCE2, CODE_UPC_E_2 },
            { BarcodeType.UPCE5, CODE_UPC_E_5 },
            { BarcodeType.GS1_128, CODE_GS1_128 },
            { BarcodeType.GS1_DatabarLimited, CODE_GS1_DATABAR_LIMITED },
            { BarcodeType.GS1_DatabarExpanded, CODE_GS1_DATABAR_EXPANDED },
            { BarcodeType.Aztec, CODE_AZTEC },
            { BarcodeType.Codabar19, CODE_CODABAR },
            { BarcodeType.GS1_Databar, CODE_GS1_DATABAR },
            { BarcodeType.Haxin, CODE_HAXIN },
            { BarcodeType.HK25, CODE_HK25 },
            { BarcodeType.Interleaved25, CODE_I25 },
            { BarcodeType.Matrix25, CODE_MATRIX_25 },
            { BarcodeType.Maxicode, CODE_MAXICODE },
            { BarcodeType.MSI, CODE_MSI },
            { BarcodeType.MicroPDF417, CODE_MICROPDF },
            { BarcodeType.Postal, CODE_POSTAL },
            { BarcodeType.Industrial25, CODE_INDUSTRIAL_25 },
            { BarcodeType.Telepen, CODE_TELEPEN },
            { BarcodeType.Trioptic, CODE_TRIOPTIC },
            { BarcodeType.IATA, CODE_IATA25 },
            { BarcodeType.GridMatrix, CODE_GRID_MATRIX }
        };

        /// <summary>
        /// The dictionary that determines the conformity between Atol OS SDK barcode decoding names
        /// in string format and corresponding <see cref="BarcodeType"/> values.
        /// </summary>
        internal static readonly Dictionary<string, BarcodeType> StringToType = TypeToString
            .ToDictionary(
                (pair) => pair.Value.ToLower(new System.Globalization.CultureInfo("en-US")), 
                (pair) => pair.Key);
    }
}
