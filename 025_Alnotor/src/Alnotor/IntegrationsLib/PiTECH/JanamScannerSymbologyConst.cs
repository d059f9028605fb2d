/*
 * Lists property name strings for scanner symbology settings. Each value is Scanner_ followed by a
 * symbology name and, for an option, a suffix. The class holds only constants and keeps no state.
 * Options sit directly after the symbology they refine.
 */
namespace Alnotor.IntegrationsLib.PiTECH
{
    /// <summary>
    /// JANAM Scanner Symbology Constants (v3.01)
    /// http://www.janam-wiki.com/index.php/Guide/API/SymbologyConstants_v3.01
    /// </summary>
    public static class JanamScannerSymbologyConst
    {
        /// <summary>
        /// Code 128 has no option entries next to it.
        /// </summary>
        public const string PROPERTY_SCANNER_CODE128 = "Scanner_CODE128";
        /// <summary>
        /// The Code 39 options that follow cover a C32 prefix, Code 32, full ASCII, and reporting
        /// or verifying the check digit.
        /// </summary>
        public const string PROPERTY_SCANNER_CODE39 = "Scanner_CODE39";
        public const string PROPERTY_SCANNER_CODE39_C32_PREFIX = "Scanner_CODE39_C32_PREFIX";
        public const string PROPERTY_SCANNER_CODE39_CODE32 = "Scanner_CODE39_CODE32";
        public const string PROPERTY_SCANNER_CODE39_FULL_ASCII = "Scanner_CODE39_FULL_ASCII";
        public const string PROPERTY_SCANNER_CODE39_REPORT_CHECK_DIGIT = "Scanner_CODE39_REPORT_CHECK_DIGIT";
        public const string PROPERTY_SCANNER_CODE39_VERIFY_CHECK_DIGIT = "Scanner_CODE39_VERIFY_CHECK_DIGIT";
        /// <summary>
        /// Codabar adds CLSI and NOTIS options after its base property.
        /// </summary>
        public const string PROPERTY_SCANNER_CODABAR = "Scanner_CODABAR";
        public const string PROPERTY_SCANNER_CODABAR_CLSI = "Scanner_CODABAR_CLSI";
        public const string PROPERTY_SCANNER_CODABAR_NOTIS = "Scanner_CODABAR_NOTIS";
        public const string PROPERTY_SCANNER_D25 = "Scanner_D25";
        /// <summary>
        /// The I25 options cover EAN13 and reporting or verifying the check digit.
        /// </summary>
        public const string PROPERTY_SCANNER_I25 = "Scanner_I25";
        public const string PROPERTY_SCANNER_I25_EAN13 = "Scanner_I25_EAN13";
        public const string PROPERTY_SCANNER_I25_REPORT_CHECK_DIGIT = "Scanner_I25_REPORT_CHECK_DIGIT";
        /// <summary>
        /// The field name reads I255, but its value is Scanner_I25_VERIFY_CHECK_DIGIT, which
        /// matches the I25 prefix of the entries around it.
        /// </summary>
        public const string PROPERTY_SCANNER_I255_VERIFY_CHECK_DIGIT = "Scanner_I25_VERIFY_CHECK_DIGIT";
        public const string PROPERTY_SCANNER_CODE93 = "Scanner_CODE93";
        /// <summary>
        /// UPCA, UPCE and UPCE1 each have a report-check-digit option. The two UPCE forms also have
        /// a conversion to UPCA.
        /// </summary>
        public const string PROPERTY_SCANNER_UPCA = "Scanner_UPCA";
        public const string PROPERTY_SCANNER_UPCA_REPORT_CHECK_DIGIT = "Scanner_UPCA_REPORT_CHECK_DIGIT";
        public const string PROPERTY_SCANNER_UPCE = "Scanner_UPCE";
        public const string PROPERTY_SCANNER_UPCE_REPORT_CHECK_DIGIT = "Scanner_UPCE_REPORT_CHECK_DIGIT";
        public const string PROPERTY_SCANNER_UPCE_TO_UPCA = "Scanner_UPCE_TO_UPCA";
        public const string PROPERTY_SCANNER_UPCE1 = "Scanner_UPCE1";
        public const string PROPERTY_SCANNER_UPCE1_REPORT_CHECK_DIGIT = "Scanner_UPCE1_REPORT_CHECK_DIGIT";
        public const string PROPERTY_SCANNER_UPCE1_TO_UPCA = "Scanner_UPCE1_TO_UPCA";
        /// <summary>
        /// EAN8 has a zero-extend option, while EAN13 has none here.
        /// </summary>
        public const string PROPERTY_SCANNER_EAN8 = "Scanner_EAN8";
        public const string PROPERTY_SCANNER_EAN8_ZERO_EXTEND = "Scanner_EAN8_ZERO_EXTEND";
        public const string PROPERTY_SCANNER_EAN13 = "Scanner_EAN13";
        public const string PROPERTY_SCANNER_EAN128 = "Scanner_EAN128";
        public const string PROPERTY_SCANNER_BOOKLAND = "Scanner_BOOKLAND";
        public const string PROPERTY_SCANNER_ISSNEAN = "Scanner_ISSNEAN";
        public const string PROPERTY_SCANNER_TRIOPTIC = "Scanner_TRIOPTIC";
        public const string PROPERTY_SCANNER_UCC_EXT_CODE = "Scanner_UCC_EXT_CODE";
        /// <summary>
        /// ISBT 128 adds concatenation and check-table options.
        /// </summary>
        public const string PROPERTY_SCANNER_ISBT_128 = "Scanner_ISBT_128";
        public const string PROPERTY_SCANNER_ISBT_128_CONCAT = "Scanner_ISBT_128_CONCAT";
        public const string PROPERTY_SCANNER_ISBT_128_CHECK_TABLE = "Scanner_ISBT_128_CHECK_TABLE";
        /// <summary>
        /// Code 11 has both report and verify check-digit options, while MSI has only report.
        /// </summary>
        public const string PROPERTY_SCANNER_CODE11 = "Scanner_CODE11";
        public const string PROPERTY_SCANNER_CODE11_REPORT_CHECK_DIGIT = "Scanner_CODE11_REPORT_CHECK_DIGIT";
        public const string PROPERTY_SCANNER_CODE11_VERIFY_CHECK_DIGIT = "Scanner_CODE11_VERIFY_CHECK_DIGIT";
        public const string PROPERTY_SCANNER_MSI = "Scanner_MSI";
        public const string PROPERTY_SCANNER_MSI_REPORT_CHECK_DIGIT = "Scanner_MSI_REPORT_CHECK_DIGIT";
        /// <summary>
        /// The RSS 14 group has limited, expanded and to-UPC variants.
        /// </summary>
        public const string PROPERTY_SCANNER_RSS_14 = "Scanner_RSS_14";
        public const string PROPERTY_SCANNER_RSS_14_LIMITED = "Scanner_RSS_14_LIMITED";
        public const string PROPERTY_SCANNER_RSS_14_EXPANDED = "Scanner_RSS_14_EXPANDED";
        public const string PROPERTY_SCANNER_RSS_14_TO_UPC = "Scanner_RSS_14_TO_UPC";
        /// <summary>
        /// The four composite fields leave RSS out of their names, yet each value starts with
        /// Scanner_RSS_COMPOSITE.
        /// </summary>
        public const string PROPERTY_SCANNER_COMPOSITE_CCC = "Scanner_RSS_COMPOSITE_CCC";
        public const string PROPERTY_SCANNER_COMPOSITE_CCAB = "Scanner_RSS_COMPOSITE_CCAB";
        public const string PROPERTY_SCANNER_COMPOSITE_TLC39 = "Scanner_RSS_COMPOSITE_TLC39";
        public const string PROPERTY_SCANNER_COMPOSITE_RSS = "Scanner_RSS_COMPOSITE_RSS";
        public const string PROPERTY_SCANNER_CHINA = "Scanner_CHINA";
        public const string PROPERTY_SCANNER_KOREAN = "Scanner_KOREAN";
        public const string PROPERTY_SCANNER_MATRIX = "Scanner_MATRIX";
        /// <summary>
        /// The MATRIX_DEDUN field holds Scanner_MATRIX_REDUN, so the value differs from the field
        /// name by one letter.
        /// </summary>
        public const string PROPERTY_SCANNER_MATRIX_DEDUN = "Scanner_MATRIX_REDUN";
        public const string PROPERTY_SCANNER_MATRIX_REPORT_CHECK_DIGIT = "Scanner_MATRIX_REPORT_CHECK_DIGIT";
        public const string PROPERTY_SCANNER_MATRIX_VERIFY_CHECK_DIGIT = "Scanner_MATRIX_VERIFY_CHECK_DIGIT";
        /// <summary>
        /// US POSTNET and PLANET share one report-check-digit option, and UK postal has its own.
        /// </summary>
        public const string PROPERTY_SCANNER_US_POSTNET = "Scanner_US_POSTNET";
        public const string PROPERTY_SCANNER_US_PLANET = "Scanner_US_PLANET";
        public const string PROPERTY_SCANNER_US_POSTAL_REPORT_CHECK_DIGIT = "Scanner_US_POSTAL_REPORT_CHECK_DIGIT";
        public const string PROPERTY_SCANNER_UK_POSTAL = "Scanner_UK_POSTAL";
        public const string PROPERTY_SCANNER_UK_POSTAL_REPORT_CHECK_DIGIT = "Scanner_UK_POSTAL_REPORT_CHECK_DIGIT";
        public const string PROPERTY_SCANNER_JAPAN = "Scanner_JAPAN";
        /// <summary>
        /// The AUSTRALIA field's value carries an RSS_ infix that the field name lacks.
        /// </summary>
        public const string PROPERTY_SCANNER_AUSTRALIA = "Scanner_RSS_AUSTRALIA";
        public const string PROPERTY_SCANNER_KIXCODE = "Scanner_KIXCODE";
        public const string PROPERTY_SCANNER_ONECODE = "Scanner_ONECODE";
        public const string PROPERTY_SCANNER_UPUFICS = "Scanner_UPUFICS";
        /// <summary>
        /// From PDF417 to HANXIN, each symbology has a single property and no option entries.
        /// </summary>
        public const string PROPERTY_SCANNER_PDF417 = "Scanner_PDF417";
        public const string PROPERTY_SCANNER_MICROPDF417 = "Scanner_MICROPDF417";
        public const string PROPERTY_SCANNER_CODE128EML = "Scanner_CODE128EML";
        public const string PROPERTY_SCANNER_DATAMATRIX = "Scanner_DATAMATRIX";
        public const string PROPERTY_SCANNER_MAXICODE = "Scanner_MAXICODE";
        public const string PROPERTY_SCANNER_QRCODE = "Scanner_QRCODE";
        public const string PROPERTY_SCANNER_MICROQR = "Scanner_MICROQR";
        public const string PROPERTY_SCANNER_AZTEC = "Scanner_AZTEC";
        public const string PROPERTY_SCANNER_HANXIN = "Scanner_HANXIN";
    }
}
