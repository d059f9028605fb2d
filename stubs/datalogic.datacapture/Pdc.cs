// Stand-in for the Datalogic SDK's datalogic.pdc definitions (symbology identifiers of a read, reader engine types,
// the engines' symbology parameter numbers): only the names the Datalogic drivers (069, 113, 133) use; the parameter
// numbers are the stand-in's own, one per parameter.
namespace datalogic.pdc
{
    public enum BARCODE_Identifier
    {
        BARCODE_ID_UNKNOWN = 0,
        BARCODE_ID_QR = 2304
    }

    public enum ReaderTypeProductionID
    {
        READER_PROD_ID_UNKNOWN = 0,
        READER_PROD_ID_LASER_ENGINE = 1,
        READER_PROD_ID_CCD_ENGINE = 2,
        READER_PROD_ID_IMAGER_ENGINE = 3
    }

    public static class BBCR_Parameters
    {
        public const uint BBCR_PARAM_BOOKLAND_EAN = 0x2001;
        public const uint BBCR_PARAM_CODABAR = 0x2002;
        public const uint BBCR_PARAM_CODE11 = 0x2003;
        public const uint BBCR_PARAM_CODE128 = 0x2004;
        public const uint BBCR_PARAM_CODE39 = 0x2005;
        public const uint BBCR_PARAM_CODE93 = 0x2006;
        public const uint BBCR_PARAM_CODE_MSI = 0x2007;
        public const uint BBCR_PARAM_DISCRETE_2_OF_5 = 0x2008;
        public const uint BBCR_PARAM_EAN_13 = 0x2009;
        public const uint BBCR_PARAM_EAN_8 = 0x200A;
        public const uint BBCR_PARAM_INTERLEAVED_2_OF_5 = 0x200B;
        public const uint BBCR_PARAM_ISBT_128 = 0x200C;
        public const uint BBCR_PARAM_MATRIX_2_OF_5 = 0x200D;
        public const uint BBCR_PARAM_RSS_14 = 0x200E;
        public const uint BBCR_PARAM_RSS_EXPANDED = 0x200F;
        public const uint BBCR_PARAM_RSS_LIMITED = 0x2010;
        public const uint BBCR_PARAM_UCC_EAN_128 = 0x2011;
        public const uint BBCR_PARAM_UPC_A = 0x2012;
        public const uint BBCR_PARAM_UPC_E = 0x2013;
    }

    public static class BCD_Parameters
    {
        public const uint BCD_PARAM_CODABAR = 0x3001;
        public const uint BCD_PARAM_CODE_11 = 0x3002;
        public const uint BCD_PARAM_CODE_128_EAN = 0x3003;
        public const uint BCD_PARAM_CODE_128_STANDARD = 0x3004;
        public const uint BCD_PARAM_CODE_25_INDUSTRIAL = 0x3005;
        public const uint BCD_PARAM_CODE_25_INTERLEAVED = 0x3006;
        public const uint BCD_PARAM_CODE_25_MATRIX = 0x3007;
        public const uint BCD_PARAM_CODE_39_STANDARD = 0x3008;
        public const uint BCD_PARAM_CODE_93 = 0x3009;
        public const uint BCD_PARAM_CODE_MSI = 0x300A;
        public const uint BCD_PARAM_EAN_13 = 0x300B;
        public const uint BCD_PARAM_EAN_8 = 0x300C;
        public const uint BCD_PARAM_PLESSEY = 0x300D;
        public const uint BCD_PARAM_RSS_14 = 0x300E;
        public const uint BCD_PARAM_RSS_EXP = 0x300F;
        public const uint BCD_PARAM_RSS_LIM = 0x3010;
        public const uint BCD_PARAM_UPC_A = 0x3011;
        public const uint BCD_PARAM_UPC_E = 0x3012;
    }

    public static class IMAGER_Parameters
    {
        public const uint IMAGER_PARAM_AZTEC_CODE = 0x1001;
        public const uint IMAGER_PARAM_BOOKLAND_EAN = 0x1002;
        public const uint IMAGER_PARAM_CODABAR_ENABLED = 0x1003;
        public const uint IMAGER_PARAM_CODE11 = 0x1004;
        public const uint IMAGER_PARAM_CODE128 = 0x1005;
        public const uint IMAGER_PARAM_CODE93 = 0x1006;
        public const uint IMAGER_PARAM_CODE_25_DISCRETE = 0x1007;
        public const uint IMAGER_PARAM_CODE_25_INTERLEAVED = 0x1008;
        public const uint IMAGER_PARAM_CODE_25_MATRIX = 0x1009;
        public const uint IMAGER_PARAM_CODE_39_ENABLED = 0x100A;
        public const uint IMAGER_PARAM_COMPOSITE_CC_AB = 0x100B;
        public const uint IMAGER_PARAM_COMPOSITE_CC_C = 0x100C;
        public const uint IMAGER_PARAM_DATAMATRIX = 0x100D;
        public const uint IMAGER_PARAM_EAN128 = 0x100E;
        public const uint IMAGER_PARAM_EAN13 = 0x100F;
        public const uint IMAGER_PARAM_EAN8 = 0x1010;
        public const uint IMAGER_PARAM_GS1DATABAR_EXPANDED = 0x1011;
        public const uint IMAGER_PARAM_GS1DATABAR_GENERAL = 0x1012;
        public const uint IMAGER_PARAM_GS1DATABAR_LIMITED = 0x1013;
        public const uint IMAGER_PARAM_HAN_XIN = 0x1014;
        public const uint IMAGER_PARAM_ISBT128 = 0x1015;
        public const uint IMAGER_PARAM_MAXICODE = 0x1016;
        public const uint IMAGER_PARAM_MICROPDF417 = 0x1017;
        public const uint IMAGER_PARAM_MICROQR = 0x1018;
        public const uint IMAGER_PARAM_MSIP = 0x1019;
        public const uint IMAGER_PARAM_PDF417 = 0x101A;
        public const uint IMAGER_PARAM_POSTAL_AUSTRALIAN = 0x101B;
        public const uint IMAGER_PARAM_POSTAL_DUTCH = 0x101C;
        public const uint IMAGER_PARAM_POSTAL_JAP = 0x101D;
        public const uint IMAGER_PARAM_POSTAL_PLAN = 0x101E;
        public const uint IMAGER_PARAM_POSTAL_POSTN = 0x101F;
        public const uint IMAGER_PARAM_POSTAL_UK = 0x1020;
        public const uint IMAGER_PARAM_POSTAL_UPU = 0x1021;
        public const uint IMAGER_PARAM_POSTAL_USPS = 0x1022;
        public const uint IMAGER_PARAM_QRCODE = 0x1023;
        public const uint IMAGER_PARAM_UPCA = 0x1024;
        public const uint IMAGER_PARAM_UPCE = 0x1025;
    }
}
