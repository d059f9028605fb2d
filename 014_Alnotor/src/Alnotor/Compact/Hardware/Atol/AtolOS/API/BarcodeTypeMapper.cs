/*
 * Gives a two-way lookup between BarcodeType and the text names the scan service uses for
 * symbologies. TypeToString is the source table, and the static constructor builds StringToType by
 * inverting it with every name lowercased under the en-US culture. Reverse lookups must therefore
 * pass lowercased text, which is what AtolOS_BroadcastReceiver.GetBarcodeType does before it looks
 * up. The scanner class sends the forward names as scan-type extras, so TypeToString also fixes
 * which types can be enabled or disabled at all. A type missing from the table is silently skipped
 * there.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Alnotor.Barcoding;

namespace Alnotor.Compact.Hardware.Atol.AtolOS.API
{
    static class BarcodeTypeMapper
    {
        /// <summary>
        /// These strings are sent to the service as it expects them and matched case-insensitively
        /// against decoded symbology names, so changing a value changes both what is toggled and
        /// what is recognized.
        /// </summary>
        internal const string CODE_AZTEC                   = "AZTEC";
        internal const string CODE_CODE11                  = "C11";
        internal const string CODE_CDOE39                  = "C39";
        internal const string CODE_CODE93                  = "C93";
        internal const string CODE_CODE128                 = "C128";
        internal const string CODE_CODABAR                 = "Codabar";
        internal const string CODE_CODEBLOCK               = "CODEBLOCK F";
        internal const string CODE_DATA_MATRIX             = "DATA MATRIX";
        internal const string CODE_GS1_DATA_MATRIX         = "GS1 DATA MATRIX";
        internal const string CODE_EAN8                    = "EAN-8";
        internal const string CODE_EAN13                   = "EAN-13";
        internal const string CODE_EAN13_2                 = "EAN-13 +2";
        internal const string CODE_EAN13_5                 = "EAN-13 +5";
        internal const string CODE_GS1_DATABAR             = "GS1 DATABAR";
        internal const string CODE_HAXIN                   = "HAXIN";
        internal const string CODE_HK25                    = "HK25";
        internal const string CODE_I25                     = "I25";        
        internal const string CODE_MATRIX_25               = "MATRIX 25";
        internal const string CODE_MAXICODE                = "MAXICODE";
        internal const string CODE_MSI                     = "MSI";
        internal const string CODE_MICROPDF                = "MICROPDF";
        internal const string CODE_PDF417                  = "PDF417";
        internal const string CODE_POSTAL                  = "POSTAL";        
        internal const string CODE_QR_CODE                 = "QR CODE";
        internal const string CODE_INDUSTRIAL_25           = "INDUSTRIAL 25";
        internal const string CODE_TELEPEN                 = "TELEPEN";
        internal const string CODE_TRIOPTIC                = "TRIOPTIC";
        internal const string CODE_UPC_A                   = "UPC-A";
        internal const string CODE_UPC_A_2                 = "UPC-A +2";
        internal const string CODE_UPC_A_5                 = "UPC-A +5";
        internal const string CODE_UPC_E                   = "UPC-E";
        internal const string CODE_UPC_E_2                 = "UPC-E +2";
        internal const string CODE_UPC_E_5                 = "UPC-E +5";
        internal const string CODE_GS1_128                 = "GS1-128";
        internal const string CODE_GS1_DATABAR_LIMITED     = "GS1 DataBar Limited";
        internal const string CODE_GS1_DATABAR_EXPANDED    = "GS1 DataBar Expanded";
        internal const string CODE_IATA25                  = "IATA25";
        internal const string CODE_GRID_MATRIX             = "Grid Matrix";

        /// <summary>
        /// Each key appears once. DisableAllBarcodeTpes walks exactly these keys, so adding an
        /// entry also adds it to the disable-all pass. A type left out can't be toggled and is only
        /// recognized on input through the enum-name fallback.
        /// </summary>
        internal static readonly Dictionary<BarcodeType, string> TypeToString = new Dictionary<BarcodeType, string>
        {
            [BarcodeType.EAN8] = CODE_EAN8,
            [BarcodeType.EAN13] = CODE_EAN13,
            [BarcodeType.EAN13_2] = CODE_EAN13_2,
            [BarcodeType.EAN13_5] = CODE_EAN13_5,
            [BarcodeType.CODE11] = CODE_CODE11,
            [BarcodeType.CODE39] = CODE_CDOE39,
            [BarcodeType.CODE93] = CODE_CODE93,
            [BarcodeType.CODE128] = CODE_CODE128,
            [BarcodeType.DATAMATRIX] = CODE_DATA_MATRIX,
            [BarcodeType.GS1_DATAMATRIX] = CODE_GS1_DATA_MATRIX,
            [BarcodeType.QR] = CODE_QR_CODE,
            [BarcodeType.PDF417] = CODE_PDF417,           
            [BarcodeType.UPCA] = CODE_UPC_A,
            [BarcodeType.UPCA_2] = CODE_UPC_A_2,
            [BarcodeType.UPCA_5] = CODE_UPC_A_5,
            [BarcodeType.UPCE] = CODE_UPC_E,
            [BarcodeType.UPCE_2] = CODE_UPC_E_2,
            [BarcodeType.UPCE_5] = CODE_UPC_E_5,
            [BarcodeType.GS1_128] = CODE_GS1_128,
            [BarcodeType.GS1_DATABAR_LIMITED] = CODE_GS1_DATABAR_LIMITED,
            [BarcodeType.GS1_DATABAR_EXPANDED] = CODE_GS1_DATABAR_EXPANDED,
            [BarcodeType.AZTEC] = CODE_AZTEC,
            [BarcodeType.CODABAR] = CODE_CODABAR,
            [BarcodeType.GS1_DATABAR] = CODE_GS1_DATABAR,
            [BarcodeType.HANXIN] = CODE_HAXIN,
            [BarcodeType.HONGKONG_2OF5] = CODE_HK25,
            [BarcodeType.I2OF5] = CODE_I25,            
            [BarcodeType.MATRIX_2OF5] = CODE_MATRIX_25,
            [BarcodeType.MAXICODE] = CODE_MAXICODE,
            [BarcodeType.MSI] = CODE_MSI,
            [BarcodeType.MICROPDF] = CODE_MICROPDF,            
            [BarcodeType.POSTAL] = CODE_POSTAL,            
            [BarcodeType.INDUSTRIAL_2OF5] = CODE_INDUSTRIAL_25,
            [BarcodeType.TELEPEN] = CODE_TELEPEN,
            [BarcodeType.TRIOPTIC] = CODE_TRIOPTIC,
            [BarcodeType.IATA25] = CODE_IATA25,
            [BarcodeType.GRID_MATRIX] = CODE_GRID_MATRIX,
        };

        /// <summary>
        /// Keys are the lowercased names, e.g. "GS1 DataBar Limited" becomes "gs1 databar limited"
        /// and "EAN-13 +2" becomes "ean-13 +2", both mapping back to their BarcodeType.
        /// </summary>
        internal static readonly Dictionary<string, BarcodeType> StringToType;

        static BarcodeTypeMapper()
        {            
            var culture = new CultureInfo("en-US");
            // ToDictionary throws on a duplicate key, so two names that differ only in case would
            // make type initialization fail on first use of this class.
            StringToType = TypeToString.ToDictionary(
                pair => pair.Value.ToLower(culture),
                pair => pair.Key);
        }
    }
}
