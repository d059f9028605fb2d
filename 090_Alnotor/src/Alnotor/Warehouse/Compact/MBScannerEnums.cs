/*
 * Declares scanner enumerations whose explicit numbers are the values each type carries. Renaming
 * a member changes no value, but changing a number changes one. For implicitly numbered enums,
 * inserting, removing or reordering members changes every value after that point. None is marked
 * Flags, and several have no member for 0, which is the default value of any enum field.
 */
namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Success is 1 and every failure is negative, in two runs from -1 to -13 and from -50 to -54.
    /// A failure can be tested as value &lt; 0, and 0 is not a named result.
    /// </summary>
    enum MB_RESULT
    {
        MBRES_SUCCESS = 1,
        MBRES_ERR = -1,
        MBRES_ERR_PARAMETER = -2,
        MBRES_ERR_NOT_PREVIEWING = -3,
        MBRES_ERR_NOT_PREVIEWPAUSE = -4,
        MBRES_ERR_PREVIEWING = -5,
        MBRES_ERR_OPENED = -6,
        MBRES_ERR_NOTOPENED = -7,
        MBRES_ERR_OEMOPENFAIL = -8,
        MBRES_ERR_OEMCLOSEFAIL = -9,
        MBRES_ERR_USING_CAMERA = -10,
        MBRES_ERR_CAMERARESPONSEFAIL = -11,
        MBRES_ERR_LACK_MEMORY = -12,
        MBRES_ERR_NOT_SUPPORT = -13,

        MBRES_ERR_DRIVER_NOT_LOAD = -50,
        MBRES_ERR_IOCTL = -51,
        MBRES_ERR_ATTACH_SCANNER = -52,

        MBRES_ERR_ON_DECORDING = -53,
        MBRES_ERR_ON_CAPTURE = -54,
    }

    /// <summary>
    /// Values run from 1 to 4 with no member for 0.
    /// </summary>
    enum MB_INTERRUPT_LPARAM
    {
        MBINTR_LPARAM_START_CAMERA = 1,
        MBINTR_LPARAM_END_CAMERA = 2,
        MBINTR_LPARAM_START_IMAGER = 3,
        MBINTR_LPARAM_END_IMAGER = 4
    }

    /// <summary>
    /// The values are distinct powers of two (1, 2, 4), though the enum carries no Flags attribute.
    /// </summary>
    enum MB_DECODE_MODE
    {
        MBMODE_STANDARD = 1,		// 标准模式 normal mode
        MBMODE_ADVANCED_LINEAR = 2,	// 高级一维码模式 Advanced Linear mode
        MBMODE_QUICK_OMNI = 4,		// 快速识别模式（如EAN8/EAN13/UPC-A/UPC-E) quick mode for EAN8/EAN13/UPC-A/UPC-E
    }

    enum MSICheckDigit
    {
        CHECKDIGIT_ONE = 0,
        CHECKDIGIT_TWO = 1,
    }

    enum MSICheckDigitAlgorithm
    {
        MOD10_MOD11 = 0,
        MOD10_MOD10 = 1,
    }

    enum IntercharacterGapSize
    {
        NormalIntercharacterGaps = 0x06,
        LargeIntercharacterGaps = 0x41,
    }

    enum Code11CheckDigitVerification
    {
        DisableCode11CheckDigitVerification = 0,

        /// <summary>
        /// Verify 1 check digit
        /// </summary>
        CheckDigit1 = 1,
        
        /// <summary>
        /// Verify both check digits
        /// </summary>
        CheckDigit2 = 2,
    }

    /// <summary>
    /// Members are listed out of numeric order; for example, ProductAddLeftToRight is 3 while
    /// ProductAddRightToLeft is 1. The values 7 and 8 are unused, so match on the name, not on
    /// position.
    /// </summary>
    enum OCR_CheckDigitValidation
    {
        NoCheckDigit = 0,
        ProductAddLeftToRight = 3,
        ProductAddRightToLeft = 1,

        DigitAddLeftToRight = 4,
        DigitAddRightToLeft = 2,

        ProductAddRightToLeftSimpleRemainder = 5,
        DigitAddRightToLeftSimpleRemainder = 6,

        HealthIndustry_HIBCC43 = 9,
    }

    enum OCR_Lines
    {
        OCR_1Line = 1,
        OCR_2Line = 2,
        OCR_3Line = 3,
    }

    /// <summary>
    /// The number does not follow the angle in the name: Degree_270 is 1 and Degree_90 is 3, so the
    /// value cannot be computed as degrees divided by 90.
    /// </summary>
    enum OCR_Orientation
    {
        Degree_0 = 0,
        Degree_270 = 1,
        Degree_180 = 2,
        Degree_90 = 3,
        Degree_Omnidirectional = 4,
    }

    enum OCRA_VARIANT
    {
        OCRA_FullASCII = 0,
        OCRA_Reserved1 = 1,
        OCRA_Reserved2 = 2,
        /// <summary>
        /// UPU S43, S44, S47 & S48
        /// </summary>
        OCRA_Banking = 3,
    }

    /// <summary>
    /// Values skip 5 and 11 to 19 and are declared out of order; the auto-detect travel document
    /// variant is 20.
    /// </summary>
    enum OCRB_VARIANT
    {
        OCRB_FullASCII = 0,
        OCRB_Banking = 1,
        OCRB_Limited = 2,
        OCRB_ISBN10DigitBookNumbers = 6,
        OCRB_ISBN10or13DigitBookNumbers = 7,
        OCRB_TravelDocumentVersion1_3LineIDCards = 3,
        OCRB_TravelDocumentVersion2_2LineIDCards = 8,
        OCRB_TravelDocument2or3LineIDCardAutoDetect = 20,
        OCRB_Passport = 4,
        OCRB_VisaTypeA = 9,
        OCRB_VisaTypeB = 10,
    }

    /// <summary>
    /// Numbered implicitly from TYPE_Unknown = 0, so TYPE_IDTag is 47 and TYPE_COUNT is 48. Members
    /// after TYPE_COUNT continue from 49 (TYPE_EAN128), so TYPE_COUNT is not the number of members.
    /// Adding or removing any member shifts every value below it.
    /// </summary>
    enum BARCODE_2DTYPE
    {
        TYPE_Unknown,
        TYPE_AusPost,
        TYPE_Aztec,
        TYPE_BPO,
        TYPE_CanPost,
        TYPE_ChinaPost,
        TYPE_Codabar,
        TYPE_Codablock,
        TYPE_Code11,
        TYPE_Code128,
        TYPE_Code16K,
        TYPE_Code32,
        TYPE_Code39,
        TYPE_Code49,
        TYPE_Code93,
        TYPE_Composite,
        TYPE_CouponCode,
        TYPE_DataMatrix,
        TYPE_DutchPost,
        TYPE_EAN8,
        TYPE_EAN13,
        TYPE_IATA25,
        TYPE_Int25,
        TYPE_ISBT,
        TYPE_Japost,
        TYPE_KoreanPost,
        TYPE_Maxicode,
        TYPE_Mesa,
        TYPE_MicroPDF,
        TYPE_MSI,
        TYPE_Mx25,
        TYPE_OCR,
        TYPE_PDF417,
        TYPE_Planet,
        TYPE_Plessey,
        TYPE_PosiCode,
        TYPE_Postnet,
        TYPE_QR,
        TYPE_RSS,
        TYPE_Strt25,
        TYPE_Telepen,
        TYPE_TLC39,
        TYPE_Trioptic,
        TYPE_UPCA,
        TYPE_UPCE,
        TYPE_UPCE1,
        TYPE_USPS4CB,
        TYPE_IDTag,
        TYPE_COUNT,

        TYPE_EAN128,
        TYPE_LABELCODE4,
        TYPE_LABELCODE5,
        TYPE_MATRIX25,
        TYPE_UPCE0,
        TYPE_UCCEAN128,
        TYPE_GS1_128,
        TYPE_Hanxin,
        TYPE_Postals,
        TYPE_USPostals1,
        TYPE_Discrete2of5,
        TYPE_Code39FullASCII,
        TYPE_UPCD,
        TYPE_Code39Trioptic,
        TYPE_Bookland,
        TYPE_NW7,
        TYPE_ISBT128,
        TYPE_MicroPDFCCA,
        TYPE_PostNetUS,
        TYPE_ISBT128Con,
        TYPE_CanadianPostal,
        TYPE_UKPostal,
        TYPE_MacroPDF,
        TYPE_MacroQR,
        TYPE_MicroQR,
        TYPE_AztecRune,
        TYPE_GS1DataBar14,
        TYPE_GS1DataBarLimited,
        TYPE_GS1DataBarExpanded,
        TYPE_UPU4State,
        TYPE_ISSN,
        TYPE_Scanlet,
        TYPE_CueCode,

        TYPE_UPCA_2Supplemental,
        TYPE_UPCE0_2Supplemental,
        TYPE_EAN8_2Supplemental,
        TYPE_EAN13_2Supplemental,
        TYPE_UPCE1_2Supplemental,
        TYPE_CCA_EAN128,
        TYPE_CCA_EAN13,
        TYPE_CCA_EAN8,
        TYPE_CCA_GS1DataBarExpanded,
        TYPE_CCA_GS1DataBarLimited,
        TYPE_CCA_GS1DataBar14,
        TYPE_CCA_UPCA,
        TYPE_CCA_UPCE,
        TYPE_CCC_EAN128,
        TYPE_CCB_EAN128,
        TYPE_CCB_EAN13,
        TYPE_CCB_EAN8,
        TYPE_CCB_GS1DataBarExpanded,
        TYPE_CCB_GS1DataBarLimited,
        TYPE_CCB_GS1DataBar14,
        TYPE_CCB_UPCA,
        TYPE_CCB_UPCE,
        TYPE_SignatureCapture,
        TYPE_UPCA_5Supplemental,
        TYPE_UPCE0_5Supplemental,
        TYPE_EAN8_5Supplemental,
        TYPE_EAN13_5Supplemental,
        TYPE_UPCE1_5Supplemental,
        TYPE_MacroMicroPDF,
        TYPE_GS1DatabarCoupon,
    }

    enum ITF2of5CheckDigitVerification
    {
        DisableITF2of5CheckDigitVerification = 0,
        USSCheckDigit = 1,
        OPCCCheckDigit = 2,
    }

    /// <summary>
    /// Implicit values run from NONE at 0 through CUSTOM at 4.
    /// </summary>
    enum DELAY_TYPE
    {
        NONE,
        LOW,
        MEDIUM,
        FAST,
        CUSTOM,
    }

    enum ISBTConcatenation
    {
        DisableISBTConcatenation = 0,
        EnableISBTConcatenation = 1,
        AutodiscriminateISBTConcatenation = 2,
    }

    /// <summary>
    /// Holds the same three values as InverseImage (0, 1, 2), yet the two are distinct types and
    /// need a cast to convert between them.
    /// </summary>
    enum INVERSE1D
    {
        REGULAR_ONLY,
        INVERSE_ONLY,
        INVERSE_AUTODETECT,
    }

    enum CouponSymbols
    {
        OldCouponSymbols = 0,
        NewCouponSymbols = 1,
        BothCouponSymbols = 2,
    }

    enum AustraliaPostFormat
    {
        Autodiscriminate = 0,
        RawFormat = 1,
        AlphanumericEncoding = 2,
        NumericEncoding = 3,
    }

    enum DataMatrixDecodeMirrorImages
    {
        Never = 0,
        Always = 1,
        Auto = 2,
    }

    enum BooklandISBNFormat
    {
        BooklandISBN_10 = 0,
        BooklandISBN_13 = 1,
    }

    /// <summary>
    /// Starts at 1, so a default-initialised RedundancyLevel is 0, which names no level.
    /// </summary>
    enum RedundancyLevel
    {
        RedundancyLevel1 = 1,
        RedundancyLevel2 = 2,
        RedundancyLevel3 = 3,
        RedundancyLevel4 = 4,
    }

    enum InverseImage
    {
        RegularOnly = 0,
        InverseOnly = 1,
        InverseAutodetect = 2,
    }

    /// <summary>
    /// Both-on (3) equals ILLUM_ONLY_ON (1) combined with AIMER_ONLY_ON (2) by bitwise or, and 0
    /// means both off.
    /// </summary>
    enum MBSCAN_ILLUMINATE
    {
        MBSCAN_ILLUM_AIMER_OFF = 0,
        MBSCAN_ILLUM_ONLY_ON = 1,
        MBSCAN_AIMER_ONLY_ON = 2,
        MBSCAN_ILLUM_AIMER_ON = 3,
    }
}
