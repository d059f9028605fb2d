/*
 * Declares a flat table of named integer constants, grouped by name prefix, each giving one option
 * a fixed numeric identifier. The class holds no state and no methods, so nothing here runs;
 * callers only read the values. C# inlines const values at each point of use, so a changed number
 * only reaches other assemblies when they are rebuilt.
 */
using Android.Content;

namespace Alnotor.Compact.Hardware.Ixvenor
{
    /// <summary>
    /// The members are public const int fields, not enum values, so each one can be passed directly
    /// wherever an int identifier is expected, with no cast.
    /// </summary>
    public class PropertyID
    {
        /// <summary>
        /// The first six identifiers are consecutive, 8 through 13, and the next six run 37 through
        /// 42. No two values in the class are equal, which matters if they are used as switch case
        /// labels, since duplicate case labels do not compile.
        /// </summary>
        public const int TRIGGERING_MODES = 8;
        public const int GOOD_READ_BEEP_ENABLE = 9;
        public const int GOOD_READ_VIBRATE_ENABLE = 10;
        public const int LABEL_APPEND_ENTER = 11;
        public const int IMAGE_PICKLIST_MODE = 12;
        public const int TRIGGERING_LOCK = 13;
        public const int SEND_LABEL_PREFIX_SUFFIX = 37;
        public const int LABEL_PREFIX = 38;
        public const int LABEL_SUFFIX = 39;
        public const int LASER_ON_TIME = 40;
        public const int TIMEOUT_BETWEEN_SAME_SYMBOL = 41;
        public const int LINEAR_CODE_TYPE_SECURITY_LEVEL = 42;
        /// <summary>
        /// Declaration order does not follow numeric order here: 264 is listed before 256. Code
        /// must not assume the fields are sorted by value, for instance when it reflects over them.
        /// </summary>
        public const int TRIOPTIC_ENABLE = 264;
        public const int CODE39_ENABLE = 256;
        public const int CODE39_ENABLE_CHECK = 258;
        public const int CODE39_SEND_CHECK = 259;
        public const int CODE39_FULL_ASCII = 261;
        public const int CODE32_ENABLE = 272;
        public const int CODE32_SEND_START = 275;
        public const int C25_ENABLE = 276;
        /// <summary>
        /// Each LENGTH1 and LENGTH2 pair sits on consecutive numbers, such as 288 and 289 here or
        /// 2848 and 2849 further down. In this table the second value of a pair is always the first
        /// plus one.
        /// </summary>
        public const int CODE39_LENGTH1 = 288;
        public const int CODE39_LENGTH2 = 289;
        public const int D25_ENABLE = 512;
        public const int M25_ENABLE = 520;
        public const int CODE11_ENABLE = 522;
        public const int CODE11_ENABLE_CHECK = 523;
        public const int CODE11_SEND_CHECK = 524;
        public const int I25_ENABLE = 528;
        public const int I25_ENABLE_CHECK = 530;
        public const int I25_SEND_CHECK = 531;
        public const int D25_LENGTH1 = 544;
        public const int D25_LENGTH2 = 545;
        public const int CODE11_LENGTH1 = 548;
        public const int CODE11_LENGTH2 = 549;
        public const int I25_LENGTH1 = 552;
        public const int I25_LENGTH2 = 553;
        public const int I25_TO_EAN13 = 554;
        public const int CODABAR_ENABLE = 768;
        public const int CODABAR_NOTIS = 773;
        public const int CODABAR_CLSI = 774;
        public const int CODABAR_LENGTH1 = 800;
        public const int CODABAR_LENGTH2 = 801;
        public const int CODE93_ENABLE = 1024;
        public const int CODE128_ENABLE = 1032;
        public const int CODE128_GS1_ENABLE = 1036;
        public const int CODE93_LENGTH1 = 1056;
        public const int CODE93_LENGTH2 = 1057;
        public const int CODE128_LENGTH1 = 1060;
        public const int CODE128_LENGTH2 = 1061;
        public const int CODE_ISBT_128 = 1062;
        public const int UPCA_ENABLE = 1280;
        public const int UPCA_SEND_CHECK = 1282;
        public const int UPCA_SEND_SYS = 1283;
        public const int UPCE_ENABLE = 1288;
        public const int UPCE_SEND_CHECK = 1289;
        public const int UPCE_SEND_SYS = 1290;
        public const int UPCE_TO_UPCA = 1291;
        public const int UPCE1_ENABLE = 1292;
        public const int UPCE1_SEND_CHECK = 1293;
        public const int UPCE1_SEND_SYS = 1294;
        public const int UPCE1_TO_UPCA = 1295;
        public const int EAN13_ENABLE = 1296;
        public const int EAN13_BOOKLANDEAN = 1300;
        public const int EAN13_BOOKLAND_FORMAT = 1301;
        public const int EAN8_ENABLE = 1304;
        public const int EAN8_TO_EAN13 = 1307;
        public const int EAN_EXT_ENABLE_2_5_DIGIT = 1308;
        public const int UPC_EAN_SECURITY_LEVEL = 1309;
        public const int UCC_COUPON_EXT_CODE = 1311;
        public const int MSI_ENABLE = 1544;
        public const int MSI_REQUIRE_2_CHECK = 1546;
        public const int MSI_SEND_CHECK = 1547;
        public const int MSI_CHECK_2_MOD_11 = 1548;
        public const int MSI_LENGTH1 = 1572;
        public const int MSI_LENGTH2 = 1573;
        public const int GS1_14_ENABLE = 2048;
        public const int GS1_14_TO_UPC_EAN = 2049;
        public const int GS1_LIMIT_ENABLE = 2056;
        public const int GS1_EXP_ENABLE = 2064;
        public const int GS1_EXP_LENGTH1 = 2084;
        public const int GS1_EXP_LENGTH2 = 2085;
        /// <summary>
        /// The names from here through JAPANESE_POST_ENABLE take ten consecutive values, 2320 to
        /// 2329, one per line.
        /// </summary>
        public const int US_POSTNET_ENABLE = 2320;
        public const int US_PLANET_ENABLE = 2321;
        public const int US_POSTAL_SEND_CHECK = 2322;
        public const int USPS_4STATE_ENABLE = 2323;
        public const int UPU_FICS_ENABLE = 2324;
        public const int ROYAL_MAIL_ENABLE = 2325;
        public const int ROYAL_MAIL_SEND_CHECK = 2326;
        public const int AUSTRALIAN_POST_ENABLE = 2327;
        public const int KIX_CODE_ENABLE = 2328;
        public const int JAPANESE_POST_ENABLE = 2329;
        public const int PDF417_ENABLE = 2560;
        public const int MICROPDF417_ENABLE = 2568;
        public const int COMPOSITE_CC_AB_ENABLE = 2608;
        public const int COMPOSITE_CC_C_ENABLE = 2624;
        public const int DATAMATRIX_ENABLE = 2816;
        public const int MAXICODE_ENABLE = 2824;
        public const int QRCODE_ENABLE = 2832;
        public const int MICROQRCODE_ENABLE = 2836;
        public const int AZTEC_ENABLE = 2840;
        public const int DATAMATRIX_LENGTH1 = 2848;
        public const int DATAMATRIX_LENGTH2 = 2849;
        /// <summary>
        /// The last two identifiers, 70000 and 70001, lie far above the rest, whose highest value
        /// is 2849. Code that sizes a lookup array by the largest identifier must allow for them.
        /// </summary>
        public const int WEDGE_KEYBOARD_ENABLE = 70000;
        public const int WEDGE_KEYBOARD_TYPE = 70001;

    }
}
