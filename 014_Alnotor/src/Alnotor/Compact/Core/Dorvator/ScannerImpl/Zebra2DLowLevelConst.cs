/*
 * Integer parameter numbers for enabling symbologies on a 2D scan engine, held as compile-time
 * constants that are copied into each caller. The values are neither sequential nor sorted, so
 * each must be kept exactly as written. All of them differ from one another, running from 0 to
 * 1167. Because they are const, a changed value reaches other assemblies only after those
 * assemblies are rebuilt.
 */
namespace Alnotor.Compact.Core.Dorvator.ScannerImpl
{
    public static class Zebra2DLowLevelConst
    {
        /// <summary>
        /// The UPC and EAN entries use the small numbers 1 to 4 and 12.
        /// </summary>
        public const int UPCA_ENABLE = 1;
        public const int UPCE_ENABLE = 2;
        public const int UPCE1_ENABLE = 12;
        public const int EAN8_ENABLE = 4;
        public const int EAN13_ENABLE = 3;
        public const int BOOKLAND_ENABLE = 83;
        public const int DECODE_SUPLEMENTALS_25 = 16;
        public const int USER_SUPLEMENTALS_1 = 579;
        public const int USER_SUPLEMENTALS_2 = 580;
        public const int CODE128_ENABLE = 8;
        public const int EAN128_ENABLE = 14;
        /// <summary>
        /// CODE39_ENABLED is 0, which is also the value of an int that was never assigned, so an
        /// unset parameter number reads as this one.
        /// </summary>
        public const int CODE39_ENABLED = 0;
        public const int CODE93_ENABLED = 9;
        public const int CODE11_ENABLED = 10;
        public const int ITF_ENABLED = 6;
        public const int DTF_ENABLED = 5;
        public const int CODABAR_ENABLED = 7;
        public const int MSI_ENABLED = 11;
        public const int CHINESE25_ENABLED = 408;
        public const int KOREAN35_ENABLED = 581;
        public const int MATRIX25_ENABLED = 618;
        public const int USPOSTNET_ENABLED = 89;
        public const int USPLANET_ENABLED = 90;
        public const int UKPOSTAL_ENABLED = 91;
        public const int JAPAN_ENABLED = 290;
        public const int AUSTRALIA_ENABLED = 291;
        /// <summary>
        /// The three GS1 DataBar parameters take the consecutive numbers 338, 339 and 340.
        /// </summary>
        public const int GS1DATABAR14_ENABLED = 338;
        public const int GS1DATABAR_LIMITED_ENABLED = 339;
        public const int GS1DATABAR_EXPANDED_ENABLED = 340;
        public const int PDF417_ENABLED = 15;
        public const int MICROPDF_ENABLED = 227;
        public const int DATAMATRIX_ENABLED = 292;
        public const int MAXICODE_ENABLED = 294;
        public const int QRCODE_ENABLED = 293;
        public const int MICROQR_ENABLED = 573;
        public const int AZTEC_ENABLED = 574;
        public const int HANXIN_ENABLED = 1167;
    }
}
