namespace Alnotor.Barcoding
{
    /// <summary>
    /// Numbers are explicit and do not follow declaration order; 30 has no name and UNKNOWN_TYPE is
    /// -1. Most values have several names (GS1_128 shares 25 with EAN128; the callers' names below), so ToString may
    /// return any of a value's names.
    /// </summary>
    public enum BarcodeType
    {
        AustraliaPost = 0, Aztec = 1, BooklandEAN = 2, BPO = 3, CanadaPost = 4, ChinaPost = 5, Codabar = 6, Codablock = 7, Code11 = 8,
        Code128 = 9, Code128Emultion = 10, Code16k = 11, Code32 = 12, Code32_PARAF = 13, Code39 = 14, Code49 = 15, Code93 = 16, Composite_CCAB = 17,
        Composite_CCC = 18, Composite_TLC39 = 19, CompositeCode = 20, CouponCode = 21, DataMatrix = 22, Discrete2of5 = 23, DutchPost = 24, EAN128 = 25,
        EAN13 = 26, EAN13_2Supps = 27, EAN13_5Supps = 28, EAN8 = 29, GS1_128 = EAN128, GS1_DATABAR_Expanded = 32, GS1_DATABAR_Limited = 33,
        GS1_DATABAR_OMNIDIRECTIONAL = 34, GS1_Databar14 = 31, HANXIN = 35, IDTag = 36, Interleaved2of5 = 37, ISBT128 = 38, JapanPost = 39, KoreanPost = 40,
        Matrix2of5 = 41, MaxiCode = 42, MESA = 43, MicroPDF = 44, MicroQR = 45, MSI = 46, Mx25 = 49, NEC2OF5 = 50, NetherlandKIX = 48, OCR = 47, PDF417 = 51,
        Planet = 52, Plessey = 53, PosiCode = 54, Postals = 55, Postnet = 56, QR = 57, RSS = 58, RSS14 = 59, RSSExpanded = 60, RSSLimited = 61, Straight2of5 = 62,
        Straight2of5_IATA = 63, Straight2of5_Industrial = 64, Telepen = 65, TLC39 = 67, TriopticCode39 = 66, UKPostal = 68, UNKNOWN_TYPE = -1, UPCA = 69,
        UPCA_2Supps = 70, UPCA_5Supps = 71, UPCE0 = 72, UPCE0_2Supps = 73, UPCE0_5Supps = 74, UPCE1 = 75, UPCE1_2Supps = 76, UPCE1_5Supps = 77, UPUFICS = 78,
        US_Postal1 = 79, US_Postnet = 80, USPlanet = 81, USPSS4CB = 82, GS1_DATAMATRIX = 83, DOTCODE = 84, HK25 = 85, GRIDMATRIX = 86, GS1_QR = 87, GS1_DATABAR = 88,
        // the names the callers give the unknown type
        None = UNKNOWN_TYPE, Unknown = UNKNOWN_TYPE,
        // the names the CE drivers give the types (117's Honeywell 5100 settings, 069's Datalogic Memor, ...); those with no
        // type above get numbers of their own
        ALL_BARCODES = 100, ALL_MAGSTRIPE_AND_SMARTCARDS = 101, BOOKLAND_EAN = BooklandEAN, CANADIANPOST = CanadaPost, CHINESEPOST = ChinaPost,
        CHINESE_2_OF_5 = 102, CODABAR = Codabar, CODABLOCK = Codablock, CODE_11 = Code11, CODE_128 = Code128, CODE_16k = Code16k, CODE_32 = Code32,
        CODE_32_PHARMA = Code32_PARAF, CODE_39 = Code39, CODE_49 = Code49, CODE_93 = Code93, COMPOSITE = CompositeCode, COUPON = CouponCode,
        COUPON_CODE = 103, DISCRETE_2_OF_5 = Discrete2of5, DUTCHPOST = DutchPost, EAN_128 = EAN128, EAN_13 = EAN13, EAN_8 = EAN8, Ean128 = EAN128,
        GS1_DATABAR_EXPANDED = GS1_DATABAR_Expanded, GS1_DATABAR_LIMITED = GS1_DATABAR_Limited, IDTAG = IDTag, INTERLEAVED_2_OF_5 = Interleaved2of5,
        ISBT_128 = ISBT128, JAPANESEPOST_KIX = JapanPost, KOREANPOST = KoreanPost, MATRIX_2_OF_5 = Matrix2of5, MAXICODE = MaxiCode,
        MICROPDF417 = MicroPDF, MSI_PLESSEY = 104, NEC_2_OF_5 = NEC2OF5, NONE = UNKNOWN_TYPE, PHARMACODE = 105, PLANET = Planet, PLESSEY = Plessey,
        POSTNET = Postnet, QR_CODE = QR, RSS_14 = RSS14, STANDARD_2_OF_5 = Straight2of5, TELEPEN = Telepen, TLCODE_39 = TLC39,
        TRIOPTIC_CODE_39 = TriopticCode39, UPC_A = UPCA, UPC_E = UPCE0, UPC_E1 = UPCE1, USPOSTNET = US_Postnet,
        AustraliaPostal = AustraliaPost, AztecCode = Aztec, Bookland = BooklandEAN, Code128Isbt = ISBT128, Code128_E2E2C = 106, Code2of5 = Straight2of5,
        Code2of5Interleaved = Interleaved2of5, CompCode = CompositeCode, CompLinear = 107, DutchPC = DutchPost, Ean13 = EAN13, Ean8 = EAN8,
        Gs1 = GS1_DATABAR, Gs1Lim = GS1_DATABAR_Limited, Gs1Omni = GS1_DATABAR_OMNIDIRECTIONAL, Han_Sin = HANXIN, I2of5 = Interleaved2of5,
        Interleaved25 = Interleaved2of5, Jap = JapanPost, Msi = MSI, Pdf417 = PDF417, Pdf417Micro = MicroPDF, Plnet = Planet, PostNet = Postnet,
        QRCode = QR, QrCodeMicro = MicroQR, Uk = UKPostal, UpcA = UPCA, UpcE = UPCE0, UsPostNet = US_Postnet, Uspc = USPSS4CB, GS1128 = EAN128,
        // 105's Point Mobile names
        EAN13Plus2 = EAN13_2Supps, EAN13Plus5 = EAN13_5Supps, UPCAPlus2 = UPCA_2Supps, UPCAPlus5 = UPCA_5Supps, UpcE0 = UPCE0,
        UpcE0Plus2 = UPCE0_2Supps, UpcE1 = UPCE1, GS1DataBar14 = GS1_Databar14, GS1DataBarExpanded = GS1_DATABAR_Expanded,
        GS1DataBarLimited = GS1_DATABAR_Limited, HanXin = HANXIN, IATA2of5 = Straight2of5_IATA, Industrial2of5 = Straight2of5_Industrial,
        KoreanPostal = KoreanPost, MicroPdf417 = MicroPDF, MicroQrCode = MicroQR, MsiPlessey = MSI_PLESSEY, QrCode = QR, Tlc39 = TLC39,
        UkPostal = UKPostal, UsPlanet = USPlanet, UspsIntelligentMail = USPSS4CB, CodeTrioptic = TriopticCode39, CodeDotCode = DOTCODE,
        Dutch4State = DutchPost, CodablockA = Codablock, UPCE = 110, UPCEPlus2 = 111, UPCEPlus5 = 112, CIP = 113, COOP2of5 = 114, CodablockF = 115,
        Code128SubsetA = 116, Code128SubsetB = 117, Code128_Mod43 = 118, Code32_FullAscii = 119, Code39Pharmacode = 120, Code39Tcif = 121,
        Code39_FullASCII = 122, Code39_Mod43 = 123, Code39e = 124, Code39e43 = 125, Code93_Mod47 = 126, EAN128Cc = 127, EAN128Ccb = 128,
        EAN128Ccc = 129, EAN8Plus2 = 130, EAN8Plus5 = 131, FullAsciiUpcA = 132, FullAsciiUpcE = 133, GS1128Cca = 134, ITF14 = 135, Multipacket = 136,
        RssCc = 137, RssCca = 138, RssExpandedStacked = 139,
        // 155's Unitech driver: a read whose type it does not map
        NotSure = UNKNOWN_TYPE,
        // 090's CipherLab 9200 names
        TYPE_EAN_8 = EAN8, TYPE_EAN_13 = EAN13, TYPE_DATAMATRIX = DataMatrix, TYPE_PDF417 = PDF417, TYPE_QR_CODE = QR, TYPE_EAN_128 = EAN128,
        TYPE_UNKNOWN = UNKNOWN_TYPE,
        // 090's CipherLab 9200 and 132's Ixvenor SDL scanners' names
        Australia_Post = AustraliaPost, Composite_CC_AB = Composite_CCAB, Composite_CC_C = Composite_CCC, Discrete_2of5 = Discrete2of5,
        Dutch_Post = DutchPost, GS1_DataBar14 = GS1_Databar14, GS1_DataBar_Expanded = GS1_DATABAR_Expanded, GS1_DataBar_Limited = GS1_DATABAR_Limited,
        Int_2of5 = Interleaved2of5, Japan_Post = JapanPost, AustralianPost = AustraliaPost, CompositeAB = Composite_CCAB, CompositeC = Composite_CCC,
        Coupon = CouponCode, Isbt128 = ISBT128, MicroPDF417 = MicroPDF, Trioptic39 = TriopticCode39, UsPostnet = US_Postnet, Undefined = UNKNOWN_TYPE,
        // 123's DS5 scanner's names
        IATATwoOfFive = Straight2of5_IATA, InterleavedTwoOfFive = Interleaved2of5, IndustrialTwoOfFive = Straight2of5_Industrial,
        BorderlessMatrix = Aztec, INVALID = UNKNOWN_TYPE,
        // 072's CipherLab name
        INDUSTRIAL_25 = Straight2of5_Industrial,
        // 149's CP30 settings' names; the stacked omnidirectional DataBar has no type above: a number of its own
        AustralianPostal = AustraliaPost, BookLandEAN = BooklandEAN, Chinese25 = CHINESE_2_OF_5, CodaBar = Codabar, CompositeTLC39 = Composite_TLC39,
        Datamatrix = DataMatrix, DutchPostal = DutchPost, GS1DatabarLimited = GS1_DATABAR_Limited, GS1DatabarStacked = GS1_Databar_Stacked,
        GS1DatabarStackedOmnidirectional = 140, MicroQRCode = MicroQR, NotSupported = UNKNOWN_TYPE, PlanetCode = Planet,
        // the names the Android plug-ins give the same types (164's UnitechScanner)
        GS1Composite = CompositeCode, CodabarNW7 = Codabar, Code128GS1128 = Code128,
        MicroPdf = MicroPDF, MSICheckCharacter = MSI, Straight25 = Straight2of5, IATA25 = Straight2of5_IATA,
        Matrix25 = Matrix2of5, Trioptic = TriopticCode39, Discrete25 = Discrete2of5,
        // 110's CipherLab 9500: a tag read by the reader's RFID head (no part gives its number)
        CipherLab_RFID = 89,
        // 163's Jalrilor scanner; the stacked DataBar has no type above: a number of its own
        ChinaPostal = ChinaPost, GS1_Databar_Stacked = 108,
        GridMatrix = GRIDMATRIX, DotCode = DOTCODE, BooklandEan = BooklandEAN, Chinese2of5 = CHINESE_2_OF_5,
        GS1_Databar_ExpOmni = GS1_DATABAR_Expanded, GS1_Databar_Limited = GS1_DATABAR_Limited, GS1_Databar_Omni = GS1_DATABAR_OMNIDIRECTIONAL,
        JapanesePostal = JapanPost, NetherlandsKixPostal = NetherlandKIX, OcrTemplate = OCR, Trioptic_Code39 = TriopticCode39,
        UPU_FICS_Postal = UPUFICS, USPostnet = US_Postnet,
        // 014's Android drivers (Kozen L200, Atol OS)
        UNKNOWN = UNKNOWN_TYPE, EAN13_2 = EAN13_2Supps, EAN13_5 = EAN13_5Supps, CODE11 = Code11, CODE39 = Code39, CODE93 = Code93,
        CODE128 = Code128, DATAMATRIX = DataMatrix, UPCA_2 = UPCA_2Supps, UPCA_5 = UPCA_5Supps, UPCE_2 = UPCEPlus2, UPCE_5 = UPCEPlus5,
        AZTEC = Aztec, HONGKONG_2OF5 = HK25, I2OF5 = Interleaved2of5, MATRIX_2OF5 = Matrix2of5, POSTAL = Postals,
        INDUSTRIAL_2OF5 = Straight2of5_Industrial, TRIOPTIC = TriopticCode39, GRID_MATRIX = GRIDMATRIX,
        MICROPDF = MicroPDF,
        // 014's Newland intent scanners; the signature, UPC-A with GS1-128 and UPC/EAN types have no type above
        UccEan128 = EAN128, Isbn = BooklandEAN, Upc_E = UPCE0, Upc_A = UPCA, Itf = Interleaved2of5, IndustrialM25 = Straight2of5_Industrial,
        RsExpanded = RSSExpanded, RsLimited = RSSLimited, RsOmni = GS1_DATABAR_OMNIDIRECTIONAL, RsStacked = GS1_Databar_Stacked,
        MicroQr = MicroQR, Composite = CompositeCode, Maxicode = MaxiCode, Gm = GRIDMATRIX, KpCode = KoreanPost, JapanPostal = JapanPost,
        Imp = USPSS4CB, Bpo = BPO, Signature = 144, UpcAGs1128 = 141, UpcEan = 142,
        // 014's Seuic scanner parameters (the IMEI type has no type above)
        CanadianPostal = CanadaPost, Code39FullAscii = Code39_FullASCII,
        Discrete2Of5 = Discrete2of5,
        Ean13AddOn2 = EAN13_2Supps, Ean13AddOn5 = EAN13_5Supps, GS1DataBar = GS1_DATABAR, Interleaved2Of5 = Interleaved2of5,
        Itf14 = ITF14, Matrix2Of5 = Matrix2of5, PharmacodeOneTrack = PHARMACODE,
        UpcAAddOn2 = UPCA_2Supps, UpcAAddOn5 = UPCA_5Supps, UpcE0AddOn2 = UPCE0_2Supps, UpcE0AddOn5 = UPCE0_5Supps, Imei = 143,
        // 014's Cubot T100 and Atol Smart Lite symbology tables
        GS1DataBarOmnidirectional = GS1_DATABAR_OMNIDIRECTIONAL, HanXinCode = HANXIN, M2o5 = Matrix2of5, MSIPlessey = MSI_PLESSEY,
        NEC2of5 = NEC2OF5, NotRecognized = UNKNOWN_TYPE, S2o5 = Straight2of5, S2o5IATA = Straight2of5_IATA,
        CHINA_POST = ChinaPost, CODABLOCKA = Codablock, ITF = Interleaved2of5, KOREAPOST = KoreanPost, MATRIX25 = Matrix2of5,
        ME2D = MaxiCode, NEC25 = NEC2OF5, QRCODE = QR, RSS14STACKED = GS1_Databar_Stacked, RSSLIMITED = RSSLimited,
        STANDARD25 = Straight2of5, DiscreteOf2of5 = Discrete2of5, Ean128Aka = EAN128, MatrixOf2of5 = Matrix2of5, Rss14 = RSS14,
        RssExpanded = RSSExpanded, RssLimited = RSSLimited,
        // 014's DataWedge label types
        AUSTRALIAN_POSTAL = AustraliaPost, CANADIAN_POSTAL = CanadaPost, CODE128_GS1 = EAN128, COMPOSITE_AB = Composite_CCAB,
        COMPOSITE_C = Composite_CCC, Code25Chinese = CHINESE_2_OF_5, Code25Interleaved = Interleaved2of5, Code25Matrix = Matrix2of5,
        Code25Vertical = Matrix2of5, DUTCH_POSTAL = DutchPost, GS1_DATABAR_EXP = GS1_DATABAR_Expanded, GS1_DATABAR_LIM = GS1_DATABAR_Limited,
        GS1_NOSTACK = GS1_Databar14, JAPANESE_POSTAL = JapanPost, KOREAN_3OF5 = KoreanPost, MICROQR = MicroQR, TRIOPTIC39 = TriopticCode39,
        UK_POSTAL = UKPostal,
        // 025's Newland intent scanners and API, Atol Smart Prime; China's CSC, the truncated GS1 DataBar, the DataBar
        // patterns, NEC's Code 93, Standard 3 of 5, Datalogic 2 of 5 and Code One have no type above: numbers of their own
        Gs128 = EAN128, Isbn10 = BooklandEAN, Isbn13 = BooklandEAN, Industrial25 = Straight2of5_Industrial,
        GSDBarUnlimited = GS1_Databar14, GSDBarOmni = GS1_DATABAR_OMNIDIRECTIONAL, GSDBarLimited = GS1_DATABAR_Limited,
        GSDBarExpanded = GS1_DATABAR_Expanded, GsDBarStackedOmni = GS1DatabarStackedOmnidirectional, Dotcode = DOTCODE,
        UnknownBarcode = UNKNOWN_TYPE, NA = UNKNOWN_TYPE, GS1_DataBarLimited = GS1_DATABAR_Limited,
        GS1_DataBarOmniDirectional = GS1_DATABAR_OMNIDIRECTIONAL, GS1_DataBarStacked = GS1_Databar_Stacked,
        GS1_DataMatrix = GS1_DATAMATRIX, GS1DataMatrix = GS1_DATAMATRIX, EAN13_DopCode2 = EAN13_2Supps, EAN13_DopCode5 = EAN13_5Supps,
        UPCA_DopCode2 = UPCA_2Supps, UPCA_DopCode5 = UPCA_5Supps, UPCE_DopCode2 = UPCEPlus2, UPCE_DopCode5 = UPCEPlus5,
        UPCE1_DopCode2 = UPCE1_2Supps, UPCE1_DopCode5 = UPCE1_5Supps, MSI_Plessey = MSI_PLESSEY, Coop2of5 = COOP2of5,
        UKPlessey = UkPlessey, KoreaPostCode = KoreanPost, Csc = 198, GSDBarTruncated = 199, GSDPatternUnlimited = 200,
        GSDPatternLimited = 201, GSDPatternOmni = 202, NecCode93 = 203, Standard3of5 = 204, DataLogic2of5 = 205, CodeOne = 206,
        // 025's Seuic scanner parameters and Cruise GE2 scanner: the scanner's map keys each of its settings by type, so
        // the settings the types above already key (UPC-E0 beside UPC-E, UCC-128 beside EAN-128) and those no type above
        // names (the check-digit, add-on ("extanded"), converted-tail, hex composite and embedded-liner variants) have
        // numbers of their own
        INDUSTRIAL25 = Straight2of5_Industrial, I25 = Interleaved2of5, TLC_39 = TLC39, TRIOPTIC_39 = TriopticCode39,
        RSS_14_EXPANDED = RSSExpanded, RSS_14_LIMITED = RSSLimited, RSS_14_OMNIDIRECTIONAL = GS1_DATABAR_OMNIDIRECTIONAL,
        RSS_14_TRUNCATED = GSDBarTruncated, RSS_14_STACKED = GS1_Databar_Stacked,
        RSS_14_STACKED_OMNIDIRECTIONAL = GS1DatabarStackedOmnidirectional, UPCa = UPCA, UPC_E0 = 207, UCC_128 = 208,
        IATA25_CHECK = 209, COMPOSITE_HEXA = 210, UPC_E0_EXTANDED = 211, RSS_14_EXPANDED_CONVERT_TAIL = 212,
        RSS_14_STACKED_CONVERT_TAIL = 213, UPC_A_EXTANDED = 214, EAN_8_EXTANDED = 215, CHINESE_2_OF_5_CHECK = 216,
        INDUSTRIAL25_CHECK = 217, MATRIX25_CHECK = 218, MATRIX25_CHECK_CONVERT = 219, GS1_128_COMPOSITE_EMBEDDED_LINER = 220,
        // 025's Poscenter scanner
        unknown = UNKNOWN_TYPE,
        // 025's Atol OS scanner and its type mapper (a map keyed by type: each name its own type; its UPCA2, UPC-A with
        // two add-on digits, is the name 148's EDA50 gives UPC-E0, below)
        UPCEAN2 = EAN13_2Supps, UPCEAN5 = EAN13_5Supps, UPCA5 = UPCA_5Supps, UPCE2 = UPCEPlus2,
        UPCE5 = UPCEPlus5, GS1_DatabarLimited = GS1_DATABAR_Limited, GS1_DatabarExpanded = GS1_DATABAR_Expanded,
        GS1_Databar_Expanded = GS1_DATABAR_Expanded, GS1_Databar = GS1_DATABAR, Codabar19 = Codabar, Haxin = HANXIN,
        Postal = Postals, IATA = Straight2of5_IATA,
        // 025's Newland, Bluebird and Smart Lite drivers; the two- and three-track Pharmacode, RSS 36, rMQR, Bluebird's
        // BCG PDF417, the GS1 DataBar composites and HIBC Codablock F have no type above: numbers of their own
        UnknownCode = UNKNOWN_TYPE, GS1_Expanded = GS1_DATABAR_Expanded, GS1_Limited = GS1_DATABAR_Limited, PlesseyCode = Plessey,
        Gs1DataMatrix = GS1_DATAMATRIX, Gs1_128 = EAN128, IataTwoOfFive = Straight2of5_IATA, MatrixTwoOfFive = Matrix2of5,
        Nec25 = NEC2OF5, Pharmacode = PHARMACODE, Rss_14 = RSS14, Rss_14Stacked = GS1_Databar_Stacked, Rss_Expanded = RSSExpanded,
        Rss_ExpandedStacked = RssExpandedStacked, StandardTwoOfFive = Straight2of5, Pharmacode2TrackLeftToRight = 190,
        Pharmacode3TrackLeftToRight = 191, Rss_36 = 192, GS1DataBarStacked = GS1_Databar_Stacked,
        GS1DataBarStackedOmni = GS1DatabarStackedOmnidirectional, IntelligentMail = USPSS4CB, MSICode = MSI, SSCC18 = EAN128,
        RMQR = 193, BCGPdf417 = 194, GS1DBExpandedComposite = 195, GS1DBLimitedComposite = 196, HIBCCodablockF = 197,
        // 014's Zebra DataWedge decoders (Compact/Core/Zebra/EmdkX); BarcodeTypeGs1 is the GS1 DataBar they report for each
        // DataBar decoder
        BarcodeTypeUpcA = UPCA, BarcodeTypeUpcE0 = UPCE0, BarcodeTypeUpcE1 = UPCE1, BarcodeTypeEan13 = EAN13, BarcodeTypeEan8 = EAN8,
        BarcodeTypeCode128 = Code128, BarcodeTypeCode39 = Code39, BarcodeTypeInterleaved2of5 = Interleaved2of5,
        BarcodeTypeGS1Databar = GS1_Databar14, BarcodeTypeGS1DatabarLim = GS1_DATABAR_Limited,
        BarcodeTypeGS1DatabarExpanded = GS1_DATABAR_Expanded, BarcodeTypeGs1 = GS1_DATABAR, BarcodeTypeDataMatrix = DataMatrix,
        BarcodeTypeQrCode = QR, BarcodeTypePdf417 = PDF417, BarcodeTypeCompositeAB = Composite_CCAB, BarcodeTypeCompositeC = Composite_CCC,
        BarcodeTypeMicroQr = MicroQR, BarcodeTypeAztec = Aztec, BarcodeTypeMaxiCode = MaxiCode, BarcodeTypeMicroPdf = MicroPDF,
        BarcodeTypePostnet = US_Postnet, BarcodeTypePlanet = USPlanet, BarcodeTypeUkPostal = UKPostal, BarcodeTypeJapanesePostal = JapanPost,
        BarcodeTypeAustralianPostal = AustraliaPost, BarcodeTypeCanadianPostal = CanadaPost, BarcodeTypeDutchPostal = DutchPost,
        BarcodeTypeCodabar = Codabar, BarcodeTypeMsi = MSI, BarcodeTypeCode93 = Code93, BarcodeTypeTriOptic39 = TriopticCode39,
        BarcodeTypeD2of5 = Discrete2of5, BarcodeTypeChinese2of5 = CHINESE_2_OF_5, BarcodeTypeKorean3of5 = KoreanPost,
        BarcodeTypeCode11 = Code11, BarcodeTypeTlc39 = TLC39, BarcodeTypeHanXin = HANXIN, BarcodeTypeMatrix2of5 = Matrix2of5,
        // 148's Honeywell EDA50 reader switches (DEC_*_ENABLED): UPCA2 is UPC-E0's, UPCA2CheckDigitPreamble UPC-E1's;
        // EAN13CheckDigitTransmit (the EAN-13 check digit sent) is a switch of no type: a number of its own
        EAN13CheckDigitTransmit = 221, UPCA2 = UPCE0, UPCA2CheckDigitPreamble = UPCE1, Gs1_128Indentification = EAN128, Hk25 = HK25,
        GS1Databar = GS1_Databar14, Hanxin = HANXIN, GS1DatabarExpanded = GS1_DATABAR_Expanded, CodaBlockA = Codablock,
        // 014's Newland NQ700 symbology ids; ITF-6 and Telepen's numeric mode are their base types; Newland's MSE has no type above: a
        // number of its own
        Mse = 222, Standard25 = Straight2of5, Itf6 = Interleaved2of5, Upc_E0 = UPCE0,
        UpcA_2Addon = UPCA_2Supps, Gs1_OmnidirectionalRss = GS1_DATABAR_OMNIDIRECTIONAL, Gs1_Datamatrix = GS1_DATAMATRIX,
        DataBar_Limited = GS1_DATABAR_Limited, Gs1_Stacked = GS1_Databar_Stacked, Gs1_StackedOmnidirectional = GS1DatabarStackedOmnidirectional,
        Gs1_Expanded = GS1_DATABAR_Expanded, TelepenNumeric = Telepen,
        // 014's Ixvenor SDK scanner: the EAN composites with two- and five-digit add-ons have no type above: numbers of their own
        DATABAR_EXP = GS1_DATABAR_Expanded, MISPOST = UPUFICS, GSCompositeTLC39 = Composite_TLC39, EanComposite_2 = 223,
        EanComposite_5 = 224,
        // 014's Dorvator decoder: AUTO, the type it reports every read as (the SDK gives none), is the unknown type; the UPC/EAN
        // add-ons (UPC_EXT) have no type above: a number of its own
        AUTO = UNKNOWN_TYPE, UPC_EXT = 225, Code_128 = Code128, Code_39 = Code39, Code_39_Full_ASCII = Code39_FullASCII, Code_32 = Code32,
        Matrix_2of5 = Matrix2of5, Interleaved_2of5 = Interleaved2of5, Code_93 = Code93, CodaBlock = Codablock,
        GS1_Databar_Lim = GS1_DATABAR_Limited, Code_11 = Code11, Composite_AB = Composite_CCAB, Composite_C = Composite_CCC,
        // 014's Zebra EMDK scanners (their symbology switches, a map keyed by type: each name its own type) and DataWedge's
        // Invalid (a label type its table lacks: the unknown type); the UPC/EAN add-on switches (Supplemental2/5) and the
        // two Intelligent Mail names the driver keys its Postnet and Planet decoders by have no type above: numbers of their own
        D2of5 = Discrete2of5, Gs1Databar = GS1_Databar14, Gs1DatabarEnhanced = GS1_DATABAR_Expanded, Gs1DatabarLim = GS1_DATABAR_Limited,
        Korean3of5 = KoreanPost, TriOptic39 = TriopticCode39, Australian_Postal = AustraliaPost, Canadian_Postal = CanadaPost,
        CODA_BAR = Codabar, Dutch_Postal = DutchPost, Han_Xin = HANXIN, Japanese_Postal = JapanPost, UK_Postal = UKPostal, PDF_417 = PDF417,
        QR_Code = QR, US4State = USPSS4CB, US4StateFICS = UPUFICS, Invalid = UNKNOWN_TYPE, Supplemental2 = 260, Supplemental5 = 261,
        USPS_Intelligent_Mail = 262, USPS_Intelligent_Mail_Zip = 263,
        // 025's Point Mobile scanner (its SDK's symbology ids, a map keyed by type: each name its own type); the D 2 of 5 is
        // Discrete 2 of 5, its postal group (PostalPointMobile) the Postals type; Royal Mail's Infomail, UK Plessey beside
        // Plessey (Newland's UKPlessey too) and USPS IMB beside the 4-state code have no type of their own above: numbers of their own
        BritishPost = BPO, Code16K = Code16k, UccCoupon = CouponCode, DMatrix2of5 = Discrete2of5, RSSStackedOmni = GS1DatabarStackedOmnidirectional,
        KoreaPost = KoreanPost, Mesa = MESA, Nec2of5 = NEC2OF5, Ocr = OCR, Plessy = Plessey, RSSStacked = GS1_Databar_Stacked,
        UPU_FICS = UPUFICS, USPS_4CB = USPSS4CB, Infomail = 241, UkPlessey = 242, USPS_IMB = USPS_Intelligent_Mail, PostalPointMobile = Postals,
        // 025's Bluebird scanner (a map keyed by type); its Industrial 2 of 5 is the one of that name above
        AUSTRALIAN_POST = AustraliaPost, AZTEC_CODE = Aztec, EAN8_BOOKLANDS = BooklandEAN, CODE32 = Code32, COMPOSITE_CC_AB = Composite_CCAB,
        COMPOSITE_CC_C = Composite_CCC, COMPOSITE_TLC39_OLD = Composite_TLC39, INDUSTRIAL2OF5 = Straight2of5_Industrial, GS1_QRCODE = GS1_QR,
        INTERLEAVED2OF5 = Interleaved2of5, JAPANESE_POST = JapanPost, KOREAN_POST = KoreanPost, MATRIX2OF5 = Matrix2of5,
        NETHERLANDS_KIX_POST = NetherlandKIX, USPLANET = USPlanet, UK_POSTBAR = UKPostal, USPS4CB = USPSS4CB,
        // 014's Meferi scanner (the SDK's engine names mapped to these; lists of entries, several may share a type)
        BarcodeEAN8 = EAN8, BarcodeEAN13 = EAN13, BarcodeCode11 = Code11, BarcodeCode39 = Code39, BarcodeCode128 = Code128, BarcodeQR = QR,
        BarcodePDF417 = PDF417, BarcodeUPCA = UPCA, BarcodeDataMatrix = DataMatrix, BarcodeCode93 = Code93, BarcodeMicroPDF = MicroPDF,
        BarcodeMicroQR = MicroQR, BarcodeGS1_128 = EAN128, BarcodeGS1Databar = GS1_DATABAR, BarcodeGS1Databar14 = GS1_Databar14,
        BarcodeGS1DatabarLimited = GS1_DATABAR_Limited, BarcodeGS1DatabarExpandedStacked = RssExpandedStacked,
        BarcodeEAN13WithTwoDigit = EAN13_2Supps, BarcodeEAN13WithFiveDigit = EAN13_5Supps, BarcodeUPCAWithTwoDigits = UPCA_2Supps,
        BarcodeUPCAWithFiveDigits = UPCA_5Supps, BarcodeInt25 = Interleaved2of5,
        // 162's Datalogic Skorpio 4 plug-in (the SDK's ids mapped by type); MonitoremComplex is the type it gives the Trioptic id
        Ean13Supp2 = EAN13_2Supps, Ean13Supp5 = EAN13_5Supps, Gs1_14 = GS1_Databar14, Gs1_128Exp = GS1_DATABAR_Expanded,
        Gs1Limited = GS1_DATABAR_Limited, Maxi = MaxiCode, _MicroPDF417 = MicroPDF, KixCode = NetherlandKIX, MonitoremComplex = TriopticCode39,
        UPC_ASupp2 = UPCA_2Supps, UPC_ASupp5 = UPCA_5Supps, UPC_ESupp2 = UPCE0_2Supps, UPC_ESupp5 = UPCE0_5Supps,
        // 014's CheckWay ID1101 scanner (its serial engine gives no symbology): the unknown type
        Unspecified = UNKNOWN_TYPE,
        // 014's Nordic ID scanner commands (each command keyed to the type it switches); as the names read: R_SSCC (Reduced
        // Space Symbology) is GS1 DataBar, KoreanKID the Korean postal code, the add-ons (Addendum2/5) those of each type
        AUKIX_AUPost = AustraliaPost, Codablock_F = CodablockF, EAN13_Addendum2 = EAN13_2Supps, EAN13_Addendum5 = EAN13_5Supps,
        GS1_128_CompositeAB = Composite_CCAB, GS1_128_CompositeC = Composite_CCC, JapPost = JapanPost, KoreanKID = KoreanPost,
        NetherlandsKIXCode = NetherlandKIX, R_SSCC = GS1_DATABAR, TriOptic = TriopticCode39, UPCA_Addendum2 = UPCA_2Supps,
        UPCA_Addendum5 = UPCA_5Supps, UPCE_Addendum2 = UPCE0_2Supps, UPCE_Addendum5 = UPCE0_5Supps, UPCE1_Addendum2 = UPCE1_2Supps,
        UPCE1_Addendum5 = UPCE1_5Supps,
        // 014's iData scanner (its device codes: ean is EAN-8's, upc UPC-A's)
        ean = EAN8, ean13 = EAN13, ean128 = EAN128, aztec = Aztec, Micropdf = MicroPDF, upc = UPCA,
        // 014's Honeywell EDA50 scanner (its AIDC switch names: ChinesePost20FiveMatrix is the Hong Kong 2 of 5, DEC_HK25)
        CanadianPost = CanadaPost, ChinesePost20FiveMatrix = HK25, JapanesePost = JapanPost, InterleavedOfDigits = Interleaved2of5,
        IATAOfDigits = Straight2of5_IATA, MatrixOfDigits = Matrix2of5, KorealPost = KoreanPost, S25 = Straight2of5,
        // 025's Cilico IoT symbology table (its GS1 DataBar-14 is the "OnLimited" one)
        GS1_DataBarOnLimited = GS1_Databar14, GS1_DataBarExpanded = GS1_DATABAR_Expanded,
        // 014's Bluebird BB settings and ST103 symbology ids (Micro QR's types 2 and 3 and QR's model 1 are those codes; the
        // 4-state code with ZIP is the Intelligent Mail with ZIP above) and Unitech scanner (dictionaries and switches keyed
        // by type: each name its own type); the 9-digit 4-state code, the Chinese Sensible, European and French lottery
        // codes, ISMN, ISSN, compressed PDF417, LOGMARS, AIM, AIM-128 and DPD have no type above: numbers of their own
        HANXIN_CODE = HANXIN, US_4STATE_FICS = UPUFICS, MICRO_QR_CODE = MicroQR, MICRO_QR_CODE_TYPE_2 = MicroQR,
        MICRO_QR_CODE_TYPE_3 = MicroQR, TELEPEN_NUMERIC = Telepen, MAXI_CODE = MaxiCode, US_4STATE = USPSS4CB,
        US_4STATE_4ZIP = USPS_Intelligent_Mail_Zip, KIX_CODE = NetherlandKIX, ISBN = BooklandEAN, DATA_MATRIX = DataMatrix,
        KOREA_POST = KoreanPost, JAPAN_POST = JapanPost, PHARMA_CODE = PHARMACODE, QR_CODE_MODEL_1 = QR, US_PLANET = USPlanet,
        US_POSTNET = US_Postnet, CODE39_FULL_ASCII = Code39_FullASCII, AUSTRALIA_POST = AustraliaPost, BOOKLAND = BooklandEAN,
        INTERLEAVED_2_5 = Interleaved2of5, DISCRETE_2_5 = Discrete2of5, MATRIX_2_5 = Matrix2of5, UK_POST = UKPostal,
        AUSPOST = AustraliaPost, KIX = NetherlandKIX, CHINAPOST = ChinaPost, MICRO_PDF417 = MicroPDF, MICRO_QR = MicroQR,
        UPC_A_2 = UPCA_2Supps, UPC_A_5 = UPCA_5Supps, UPC_E_2 = UPCEPlus2, UPC_E_5 = UPCEPlus5, UPC_E1_2 = UPCE1_2Supps,
        EAN_13_2 = EAN13_2Supps, EAN_13_5 = EAN13_5Supps, COUPON_CODE1 = CouponCode, GS1_DATABAR_OMNI = GS1_DATABAR_OMNIDIRECTIONAL,
        RSS_LIMITED = RSSLimited, RSS_EXPANDED = RSSExpanded, US_4STATE_9DIGIT = 270, CHINESE_SENSIBLE_POST = 271,
        EUROPEAN_POST = 272, FRENCH_LOTTERY = 273, FRENCH_LOTTERY_2 = 274, ISMN = 275, ISSN = 276, PDF417_COMPRESSED = 277,
        LOGMARS = 278, AIM = 279, AIM_128 = 280, DPD = 281,
        // 014's Atol Smart Touch receiver: Any, the type of every read (its intent gives none), is the unknown type
        Any = UNKNOWN_TYPE,
        // 014's Unitech EA630 scanner (dictionaries and a switch keyed by type; its UPC-E is the UPCE above, so are its add-ons)
        NetherlandsKIX = NetherlandKIX, CompositeCCC = Composite_CCC, CompositeCCAB = Composite_CCAB, UPCAAdd2 = UPCA_2Supps,
        UPCAAdd5 = UPCA_5Supps, UPCEAdd2 = UPCEPlus2, UPCEAdd5 = UPCEPlus5, EAN13Add2 = EAN13_2Supps, EAN13Add5 = EAN13_5Supps,
        UPCE1Add2 = UPCE1_2Supps, UCCComposite = CompositeCode, Standard2of5 = Straight2of5,
        // 014's CipherLab scanner (its decoder switches, a switch keyed by type: BritishPostal is the UK postal code, its
        // decoder EnableUKPostal); NoEncoding, the type of a read of any other code type than GS1-128, is the unknown type
        AustrailianPostal = AustraliaPost, BritishPostal = UKPostal, EAN_JAN13 = EAN13, EAN_JAN8 = EAN8, UPUFICSPostal = UPUFICS,
        USPS4StateCustomerBarcode = USPSS4CB, USPostNet = US_Postnet, NoEncoding = UNKNOWN_TYPE,
        // 014's Unitech HT330 scanner
        Usps4Cb = USPSS4CB,
        // 025's Emdoor RT42G and Space M85 scanners
        GS1_QRCode = GS1_QR, UNKNOWN_BARCODE = UNKNOWN_TYPE,
        // 025's M3 scanners (their type names and codes; "UPC-A" is UPCAll, its +2 and +5 add-ons UPCAllWithAddOn and
        // UPCAllWithAddOn2, the interleaved 2 of 5 code CODE25, as their maps pair them)
        Gs1128 = EAN128, EAN13WithAddOn2 = EAN13_2Supps, EAN13WithAddOn5 = EAN13_5Supps, UPCAll = UPCA, UPCAllWithAddOn = UPCA_2Supps,
        UPCAllWithAddOn2 = UPCA_5Supps, RSS14Expanded = RSSExpanded, CODE25 = Interleaved2of5,
        // 025's Ralsano (barcode-tray) scanner; Royal Mail's Mailmark has no type above: a number of its own
        US_Planet = USPlanet, Netherlands_KIX = NetherlandKIX, CompositeCodeC = Composite_CCC, CompositeCodeAB = Composite_CCAB,
        CompositeCodeTLC39 = Composite_TLC39, Code128Emulation = Code128Emultion, Mailmark = 282, GS1_DataBar14Stacked = GS1_Databar_Stacked,
        GS1_DataBarStackedOmnidirectional = GS1DatabarStackedOmnidirectional, GS1_DataBarExpandedStacked = RssExpandedStacked,
        UPCE0_2 = UPCE0_2Supps, UPCE1_2 = UPCE1_2Supps, UPCE0_5 = UPCE0_5Supps, UPCE1_5 = UPCE1_5Supps,
        // 025's Unitech default scanner (maps keyed by type; its UPC/EAN add-ons are the add-on switches above)
        UPCAAddon2 = UPCA_2Supps, UPCAAddon5 = UPCA_5Supps, UPCEAddon2 = UPCEPlus2, UPCEAddon5 = UPCEPlus5, UPCE1Addon2 = UPCE1_2Supps,
        EAN13Addon2 = EAN13_2Supps, EAN13Addon5 = EAN13_5Supps, UPCEANAddon2 = Supplemental2, UPCEANAddon5 = Supplemental5,
        NetherlandsKix = NetherlandKIX,
        // 014's Jalrilor (default and HDMS engine) scanners' names, each the symbology above that its engine setting or
        // type name gives: the EAN-13 add-ons, Bookland (EAN-13_BOOKLAND_EAN), composite TLC-39, Code 128 emulation
        // (EMUL_EAN128), GS1-128 ("GS1-128 (UCC/EAN-128)"), ISBT 128, industrial ("Industrial 2 of 5") and interleaved 2 of
        // 5, the GS1 DataBar kinds ("GS1 DataBar", the omnidirectional DataBar-14, GsDatabar: the default scanner also lists
        // Gs1Databar and Gs1, distinct labels), GS1 QR, (micro) QR, Codablock F, Code 32, the postal codes (US_PLANET_ENABLE: Planet)
        Ean13Digit2 = EAN13_2Supps, Ean13Digit5 = EAN13_5Supps, Ean13_2SuppsEnabled = EAN13_2Supps, Ean13_5SuppsEnabled = EAN13_5Supps,
        Composite_EAN13 = BooklandEAN, Composite_CC_C_TLC39 = Composite_TLC39, EmulationEan128 = Code128Emultion,
        Code128_1SuppsEnabled = EAN128, IsbtEnabled = ISBT128, I2Of5 = Straight2of5_Industrial, Int2of5 = Interleaved2of5,
        Descrete2of5 = Discrete2of5, GsDatabar = GS1_DATABAR_OMNIDIRECTIONAL, Databar14 = GS1_Databar14, Gs1Expanded = GS1_DATABAR_Expanded,
        ExpandedGS1 = GS1_DATABAR_Expanded, GsDatabarLimited = GS1_DATABAR_Limited, Gs1LimitedDatabar = GS1_DATABAR_Limited,
        Gs1OmniDirectionalDatabar = GS1_DATABAR_OMNIDIRECTIONAL, GsQr = GS1_QR, GS1QR = GS1_QR, Qr = QR, QrMicro = MicroQR,
        CodaBlockF = CodablockF, Code32Enabled = Code32, AztecEnabled = Aztec, AustraliaPostalEnabled = AustraliaPost,
        Japanpostal = JapanPost, Neth = NetherlandKIX, NetherlandsKixCode = NetherlandKIX, PostnetPlanet = USPlanet,
        TrioptiCode39 = TriopticCode39, UpuFics = UPUFICS, UpuFicsPostal = UPUFICS,
        // 025's Atol Smart Lite scanner's names, each the symbology its engine's type code pairs it with both ways (Codablock
        // A and F as Code16KBarcode: Codablock, GS1 Composite as Code3Of9CheckDigitBarcode, GS1 DataBar Limited as its "truncated" type)
        AztecBarcode = Aztec, ChinaPostBarcode = ChinaPost, CodabarBarcode = Codabar, Code16KBarcode = Codablock, Code128Barcode = Code128,
        Code39Barcode = Code39, Code93Barcode = Code93, Code11Barcode = Code11, Code3Of9CheckDigitBarcode = CompositeCode,
        DataMatrixBarcode = DataMatrix, EAN128Barcode = EAN128, EAN8Barcode = EAN8, EAN13Barcode = EAN13,
        GS1DataBarExpandedBarcode = GS1_DATABAR_Expanded, GS1DataBarTruncatedBarcode = GS1_DATABAR_Limited,
        GS1DataBarOmnidirectionalBarcode = GS1_DATABAR_OMNIDIRECTIONAL, HanXinBarcode = HANXIN, Interleaved2of5Barcode = Interleaved2of5,
        PDF417Barcode = PDF417, Matrix2of5Barcode = Matrix2of5, MaxiCodeBarcode = MaxiCode, MSIPlesseyBarcode = MSI_PLESSEY,
        MicroPDF417Barcode = MicroPDF, KoreaPost13Barcode = KoreanPost, QRCodeBarcode = QR, IndustrialStraightBarcode = Straight2of5_Industrial,
        IATA25Barcode = Straight2of5_IATA, NEC25Barcode = NEC2OF5, TelepenBarcode = Telepen, TrioptBarcode = TriopticCode39,
        UPCABarcode = UPCA, UPCE0Barcode = UPCE0,
        // 014's DorlaNo (Ralsano) scanner's name of no type
        NullType = UNKNOWN_TYPE,
        // 013's Zebra TC8000 scanner (the EMDK decoders it switches: US4State the USPS 4-state code, US4State FICS the UPU FICS one)
        Upca = UPCA, Upce0 = UPCE0, Upce1 = UPCE1, d2of5 = Discrete2of5, CompositeAb = Composite_CCAB, USSplanet = USPlanet,
        USStatePostal = USPSS4CB, Us4StateFics = UPUFICS
}

    /// <summary>
    /// Numbers are fixed bit patterns, not the AI digits read as a number: AI10 is 80 and AI00 is
    /// 8. AIx and AIy are special entries, and None is 0, the default.
    /// </summary>
    public enum Ean128AI
    {
        None = 0,
        // Special AIs
        AIx = 1,
        AIy = 2,

        // Regular AIs
        AI00 = 8,
        AI01 = 72,
        AI02 = 16,
        AI11 = 88,
        AI13 = 104,
        AI30 = 240,
        AI37 = 296,
        // Custom bitmasks for ANSI F2 compatibility.
        AI10 = 80,
        AI15 = 120,
        AI17 = 136,
        AI20 = 160,
        AI21 = 168,
        AI23x = 185,
        AI240 = 1920,
        AI250 = 2000,
        AI310y = 2482,
        AI320y = 2562,
        AI330y = 2642,
        AI311y = 2490,
        AI315y = 2522,
        AI390y = 3122,
        AI391y = 3130,
        AI392y = 3138,
        AI393y = 3146,
        AI422 = 3376,
        AI7003 = 56024,
        AI8005 = 64040,
        AI8006 = 64048,
        AI90 = 720,
        AI91 = 728,
        AI92 = 736,
        AI93 = 744,
        AI94 = 752,
        AI95 = 760,
        AI96 = 768,
        AI97 = 776,
        AI98 = 784,
        AI99 = 792,
    }

    /// <summary>
    /// Auto is 0, so an unset field means Auto.
    /// </summary>
    public enum ExtendedProductSearchMode
    {
        Auto = 0,
        OriginalBarcodeOnly = 1,
        // The handheld client's search by the cleared barcode alone (140's SQLiteBaseProductsManager); no part gives its
        // number.
        TryPerfectMatch = 2
    }

}
