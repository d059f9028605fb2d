using System;
using Java.Lang;
using Java.Lang.Reflect;

namespace Alnotor.Compact.Hardware.Atol.SmartTouch.Receivers
{
    /// <summary>
    /// Shared codes for the scan wedge service. Nothing here runs; the class only names values that
    /// go into intents and engine parameter calls. The sender and the receiving service must agree
    /// on every string and number exactly. Renaming a member is safe, but changing its value breaks
    /// that agreement. The string members are const, so their values are compiled into each caller,
    /// and a change only takes effect once callers are rebuilt.
    /// </summary>
    public static class ScanWedgeIntentsAPI
    {
        /// <summary>
        /// Numeric codes for reading engine properties. Each value is the code itself, not an index
        /// into a list. The numbers jump from 7 to 11 and then to 99, so they cannot be looped over
        /// or used to size an array.
        /// </summary>
        public static class PropertyNum
        {
            /// <summary>
            /// These fields are public static but neither const nor readonly. Any code can reassign
            /// one, and the new value then applies to the whole process. For the same reason they
            /// cannot be used as case labels or attribute arguments.
            /// </summary>
            public static int MODEL_NUMBER = 1;
            public static int SERIAL_NUM = 2;
            public static int MAX_FRAME_BUFFER_SIZE = 3;
            public static int HORIZONTAL_RES = 4;
            public static int VERTICAL_RES = 5;
            public static int IMGKIT_VER = 6;
            public static int ENGINE_VER = 7;
            /// <summary>
            /// There is no code for 8, 9 or 10, and nothing should be derived from position in this
            /// list.
            /// </summary>
            public static int BTLD_FW_VER = 11;
            /// <summary>
            /// This is far outside the 1..11 run of the other properties. Keep it exactly as
            /// written.
            /// </summary>
            public static int SDL_VER = 99;
        }
#pragma warning disable CS1591
        /// <summary>
        /// Byte values written into engine parameters. The same number means different things
        /// depending on which ParamNum it is paired with. For example, 0x01 is SUPP_ONLY, AIM_ON,
        /// UPC_ALWAYS, MIRROR_ALWAYS and INVERSE_ONLY in turn, so a bare byte read back cannot be
        /// mapped to a name without knowing its parameter.
        /// </summary>
        public static class ParamVal
        {
            /// <summary>
            /// The supplemental settings form a contiguous run from 0x00 to 0x0C. A value outside
            /// that run has no name here.
            /// </summary>
            public static byte SUPP_NONE = 0;
            public static byte SUPP_ONLY = 0x01;
            public static byte SUPP_AUTOD = 0x02;
            public static byte SUPP_SMART = 0x03;
            public static byte SUPP_378_379 = 0x04;
            public static byte SUPP_978_979 = 0x05;
            public static byte SUPP_414_419_434_439 = 0x06;
            public static byte SUPP_977 = 0x07;
            public static byte SUPP_491 = 0x08;
            /// <summary>
            /// The programmable variants come after the fixed prefix pairs. Their order follows the
            /// numbers, not any grouping in the names.
            /// </summary>
            public static byte SUPP_PROG_1 = 0x09;
            public static byte SUPP_PROG_1_AND_2 = 0x0A;
            public static byte SUPP_SMART_PLUS_1 = 0x0B;
            public static byte SUPP_SMART_PLUS_1_2 = 0x0C;

            /// <summary>
            /// These aiming modes are not contiguous: 0x00, 0x07 and 0x09. Codes 1 to 6 and 8 have
            /// no name here.
            /// </summary>
            public static byte LEVEL = 0x00;
            public static byte HANDSFREE = 0x07;
            public static byte AUTO_AIM = 0x09;

            /// <summary>
            /// These are encoded selectors, not bit counts. IMG_BPP_8 is 0x02, not 8, so a depth
            /// value must be mapped rather than passed straight through.
            /// </summary>
            public static byte IMG_BPP_1 = 0x00;
            public static byte IMG_BPP_4 = 0x01;
            public static byte IMG_BPP_8 = 0x02;
            /// <summary>
            /// The file formats use 0x01, 0x03 and 0x04. 0x02 has no name here. These values
            /// overlap the bits-per-pixel codes above, so keep each value with its own parameter.
            /// </summary>
            public static byte IMG_FORMAT_JPEG = 0x01;
            public static byte IMG_FORMAT_BMP = 0x03;
            public static byte IMG_FORMAT_TIFF = 0x04;
            /// <summary>
            /// The subsample factor is stored as factor minus one. Factor 1 is 0x00 and factor 4 is
            /// 0x03. Passing the factor itself would select the next larger step, or go out of
            /// range for 4.
            /// </summary>
            public static byte IMG_SUBSAMPLE_FACTOR_1 = 0x00;
            public static byte IMG_SUBSAMPLE_FACTOR_2 = 0x01;
            public static byte IMG_SUBSAMPLE_FACTOR_3 = 0x02;
            public static byte IMG_SUBSAMPLE_FACTOR_4 = 0x03;
            /// <summary>
            /// Aim mode runs from 0x00 to 0x02. AIM_ON_ALWAYS is the highest named value.
            /// </summary>
            public static byte AIM_OFF = 0x00;
            public static byte AIM_ON = 0x01;
            public static byte AIM_ON_ALWAYS = 0x02;

            /// <summary>
            /// The UPC options use the same never/always/auto pattern as the mirror and ISBT
            /// concatenation groups below: 0x00 is never, 0x01 is always and 0x02 is auto.
            /// </summary>
            public static byte UPC_NEVER = 0x00;
            public static byte UPC_ALWAYS = 0x01;
            public static byte UPC_AUTOD = 0x02;

            public static byte PICKLIST_NEVER = 0x00;
            public static byte PICKLIST_OUT_OF_SCANSTAND = 0x01;
            public static byte PICKLIST_ALWAYS = 0x02;

            public static byte MIRROR_NEVER = 0x00;
            public static byte MIRROR_ALWAYS = 0x01;
            public static byte MIRROR_AUTO = 0x02;

            /// <summary>
            /// Enhancement levels rise with the value from 0x00 to 0x03. CUSTOM is 0x04, so it is
            /// not a stronger level than HIGH.
            /// </summary>
            public static byte IMG_ENHANCE_OFF = 0x00;
            public static byte IMG_ENHANCE_LOW = 0x01;
            public static byte IMG_ENHANCE_MED = 0x02;
            public static byte IMG_ENHANCE_HIGH = 0x03;
            public static byte IMG_ENHANCE_CUSTOM = 0x04;

            public static byte ISBT_CONCAT_NONE = 0x00;
            public static byte ISBT_CONCAT_ONLY = 0x01;
            public static byte ISBT_CONCAT_AUTOD = 0x02;

            /// <summary>
            /// 0x00 reads only regular symbols, 0x01 reads only inverse symbols, and 0x02 detects
            /// which one is present.
            /// </summary>
            public static byte REGULAR_ONLY = 0x00;
            public static byte INVERSE_ONLY = 0x01;
            public static byte INVERSE_AUTOD = 0x02;

            /// <summary>
            /// Two PDF options with values 0x00 and 0x01.
            /// </summary>
            public static byte PDF_SECURITY_STRICT = 0x00;
            public static byte PDF_CWLEN_ZERO_OK = 0x01;
        }

        /// <summary>
        /// Engine parameter numbers. Each value is the engine's own code, and the list has many
        /// gaps, so numbers cannot be computed from neighbours or from position. They are short
        /// because codes above 255 occur, up to 1168 here, which does not fit in a byte. All of
        /// them stay far below the short maximum of 32767.
        /// </summary>
        public static class ParamNum
        {
            /// <summary>
            /// Codes 0 to 16 enable or disable whole symbologies. Each code's position matches the
            /// order of its symbology in this run.
            /// </summary>
            public static short CODE39 = 0;
            public static short UPCA = 1;
            public static short UPCE = 2;
            public static short EAN13 = 3;
            public static short EAN8 = 4;
            public static short D25 = 5;
            public static short I25 = 6;
            public static short CODABAR = 7;
            public static short CODE128 = 8;
            public static short CODE93 = 9;
            public static short CODE11 = 10;
            public static short MSI = 11;
            public static short UPCE1 = 12;
            public static short TRIOPTIC = 13;
            public static short EAN128 = 14;
            public static short PDF = 15;
            /// <summary>
            /// This is the parameter that the SUPP_* values in ParamVal describe by name.
            /// </summary>
            public static short SUPPS = 16;

            /** backup scanner id for full ASCII of CODE39. */
            public static short C39_FULL_ASCII = 17;

            /** back up scanner id enabled lengths 1&2 of C39. */
            public static short C39_LEN1 = 18;
            /// <summary>
            /// Each LEN1/LEN2 pair sits on consecutive codes, and LEN2 is always LEN1 plus one in
            /// this list.
            /// </summary>
            public static short C39_LEN2 = 19;

            /** back up scanner id enabled lengths 1&2 of D25. */
            public static short D25_LEN1 = 20;
            /// <summary>
            /// D25 length pair on codes 20 and 21.
            /// </summary>
            public static short D25_LEN2 = 21;

            /** back up scanner id enabled lengths 1&2 of I25. */
            public static short I25_LEN1 = 22;
            /// <summary>
            /// I25 length pair on codes 22 and 23.
            /// </summary>
            public static short I25_LEN2 = 23;

            /** back up scanner id enabled lengths 1&2 of CODEBAR. */
            public static short CBR_LEN1 = 24;
            /// <summary>
            /// Codabar length pair on codes 24 and 25.
            /// </summary>
            public static short CBR_LEN2 = 25;

            /** back up scanner id enabled lengths 1&2 of CODE93. */
            public static short C93_LEN1 = 26;
            /// <summary>
            /// Code 93 length pair on codes 26 and 27.
            /// </summary>
            public static short C93_LEN2 = 27;

            /** back up scanner id enabled lengths 1&2 of CODE11. */
            public static short C11_LEN1 = 28;
            /// <summary>
            /// Code 11 length pair on codes 28 and 29.
            /// </summary>
            public static short C11_LEN2 = 29;

            /** back up scanner id enabled lengths 1&2 of MSI. */
            public static short MSI_LEN1 = 30;
            /// <summary>
            /// MSI length pair on codes 30 and 31. Codes 32 and 33 have no name here.
            /// </summary>
            public static short MSI_LEN2 = 31;

            /// <summary>
            /// The preamble, conversion and check-digit options run from 34 to 52 with no gaps,
            /// except that 53 has no name.
            /// </summary>
            public static short UPCA_PREAM = 34;
            public static short UPCE_PREAM = 35;
            public static short UPCE1_PREAM = 36;
            public static short UPCE_TO_A = 37;
            public static short UPCE1_TO_A = 38;
            public static short EAN8_TO_13 = 39;
            /// <summary>
            /// UPC_SEC_LEV and related settings come later. These three codes only cover the UPC
            /// check digits.
            /// </summary>
            public static short UPCA_CHK = 40;
            public static short UPCE_CHK = 41;
            public static short UPCE1_CHK = 42;
            public static short XMIT_C39_CHK = 43;
            public static short XMIT_I25_CHK = 44;

            /** transmits the data with code id as prefix. */
            public static short XMIT_CODE_ID = 45;
            public static short XMIT_MSI_CHK = 46;
            public static short XMIT_C11_CHK = 47;
            public static short C39_CHK_EN = 48;
            /// <summary>
            /// I25 check type and the MSI and Code 11 check settings follow on consecutive codes.
            /// </summary>
            public static short I25_CHK_TYPE = 49;

            /** select msi check digit 1st and 2nd. */
            public static short MSI_CHK_1_2 = 50;

            /** select msi check digit scheme. */
            public static short MSI_CHK_SCHEME = 51;

            /// <summary>
            /// The next code used is 54; 53 has no name here.
            /// </summary>
            public static short C11_CHK_TYPE = 52;
            public static short CLSI = 54;
            public static short NOTIS = 55;
            /// <summary>
            /// Security levels for UPC and linear codes are separate parameters, 77 and 78.
            /// </summary>
            public static short UPC_SEC_LEV = 77;
            public static short LIN_SEC_LEV = 78;
            public static short SUPP_REDUN = 80;
            public static short I25_TO_EAN13 = 82;
            public static short BOOKLAND = 83;
            public static short ISBT_128 = 84;
            public static short COUPON = 85;
            public static short CODE32 = 86;
            /// <summary>
            /// The US postal codes are not adjacent. POST_US1 and POST_US2 are 89 and 90, while
            /// POST_US3 and POST_US4 are 592 and 611.
            /// </summary>
            public static short POST_US1 = 89;
            public static short POST_US2 = 90;
            public static short POST_UK = 91;
            public static short SIGNATURE = 93;

            /** backup scanner id for disabling transmit no read operation. */
            public static short XMIT_NO_READ = 94;

            /** backup scanner id for decode the data for USPS with parity calculation enabled. */
            public static short POST_US_PARITY = 95;

            /** backup scanner id for decode the data for UKPOST with parity calculation enabled. */
            public static short POST_UK_PARITY = 96;
            /// <summary>
            /// From here on the codes become sparse. Check each value against the engine rather
            /// than guessing from a neighbour.
            /// </summary>
            public static short EMUL_EAN128 = 123;
            public static short LASER_ON_PRIM = 136;
            public static short LASER_OFF_PRIM = 137;
            public static short PRIM_TRIG_MODE = 138;
            /// <summary>
            /// The Code 128 lengths use codes 209 and 210, not the 18..31 range used by the older
            /// length pairs.
            /// </summary>
            public static short C128_LEN1 = 209;
            public static short C128_LEN2 = 210;
            public static short ISBT_MAX_TRY = 223;
            public static short UPDF = 227;

            /** code-32 prefix. */
            public static short C32_PREFIX = 231;
            /// <summary>
            /// Postal and 2D symbologies from 290 to 294. QRCODE, DATAMATRIX and MAXICODE are
            /// adjacent.
            /// </summary>
            public static short POSTAL_JAP = 290;
            public static short POSTAL_AUS = 291;
            public static short DATAMATRIX = 292;
            public static short QRCODE = 293;
            public static short MAXICODE = 294;
            /// <summary>
            /// The imaging parameters cluster between 298 and 324. They take the IMG_* byte values
            /// from ParamVal.
            /// </summary>
            public static short IMG_ILLUM = 298;
            public static short IMG_AIM_SNAPSHOT = 300;
            public static short IMG_CROP = 301;
            /// <summary>
            /// Takes the IMG_SUBSAMPLE_FACTOR_* values, which are stored as factor minus one.
            /// </summary>
            public static short IMG_SUBSAMPLE = 302;
            /// <summary>
            /// Takes IMG_BPP_* selectors, not a bit count.
            /// </summary>
            public static short IMG_BPP = 303;
            /// <summary>
            /// Takes the IMG_FORMAT_* values.
            /// </summary>
            public static short IMG_FILE_FORMAT = 304;
            public static short IMG_JPEG_QUAL = 305;
            /// <summary>
            /// Takes the AIM_* values.
            /// </summary>
            public static short IMG_AIM_MODE = 306;
            public static short IMG_SIG_FMT = 313;
            public static short IMG_SIG_BPP = 314;
            /// <summary>
            /// The crop edges use four consecutive codes in the order top, left, bottom, right,
            /// from 315 to 318.
            /// </summary>
            public static short IMG_CROP_TOP = 315;
            public static short IMG_CROP_LEFT = 316;
            public static short IMG_CROP_BOT = 317;
            public static short IMG_CROP_RIGHT = 318;
            public static short IMG_SNAPTIMEOUT = 323;
            public static short IMG_VIDEOVF = 324;
            public static short POSTAL_DUTCH = 326;
            /// <summary>
            /// The RSS symbologies use consecutive codes 338 to 340. The composite enables at 341
            /// and 342 follow them directly.
            /// </summary>
            public static short RSS_14 = 338;
            public static short RSS_LIM = 339;
            public static short RSS_EXP = 340;
            public static short CCC_ENABLE = 341;
            public static short CCAB_ENABLE = 342;
            public static short UPC_COMPOSITE = 344;
            public static short IMG_IMAGE_ILLUM = 361;
            /// <summary>
            /// Signature capture width and height use consecutive codes 366 and 367.
            /// </summary>
            public static short SIGCAP_WIDTH = 366;
            public static short SIGCAP_HEIGHT = 367;
            public static short TCIF = 371;
            public static short MARGIN_RATIO = 381;

            /** back up scanner id for enabling rss code as secondary in composite and also as first preference.
         *  only when the composite code is decoded external symbol will be decoded before composite code even
         *  though the external symbol is kept in reverse order. */
            public static short DEMOTE_RSS = 397;
            /// <summary>
            /// Takes the PICKLIST_* values.
            /// </summary>
            public static short PICKLIST_MODE = 402;
            public static short C25 = 408;
            public static short IMAGE_SIG_JPEG_QUALITY = 421;

            /** backup scanner id for enabling ucceanxx for 2 dimension composites */
            public static short EMUL_UCCEAN128 = 427;
            /// <summary>
            /// Takes the MIRROR_* values.
            /// </summary>
            public static short MIRROR_IMAGE = 537;
            /// <summary>
            /// Takes the IMG_ENHANCE_* values.
            /// </summary>
            public static short IMG_ENHANCEMENT = 564;
            public static short UQR_EN = 573;
            public static short AZTEC = 574;
            public static short BOOKLAND_FORMAT = 576;
            /// <summary>
            /// Takes the ISBT_CONCAT_* values.
            /// </summary>
            public static short ISBT_CONCAT_MODE = 577;
            public static short CHECK_ISBT_TABLE = 578;
            /// <summary>
            /// The user-defined supplement codes use 579 and 580. They go with the SUPP_PROG_*
            /// settings of the supplements parameter.
            /// </summary>
            public static short SUPP_USER_1 = 579;
            public static short SUPP_USER_2 = 580;
            public static short K35 = 581;
            /// <summary>
            /// The inverse-reading parameters use consecutive codes 586 to 589. Each takes
            /// REGULAR_ONLY, INVERSE_ONLY or INVERSE_AUTOD.
            /// </summary>
            public static short ONE_D_INVERSE = 586;
            public static short QR_INVERSE = 587;
            public static short DATAMATRIX_INVERSE = 588;
            public static short AZTEC_INVERSE = 589;
            public static short AIMMODEHANDSFREE = 590;
            public static short POST_US3 = 592;
            public static short POST_US4 = 611;
            public static short ISSN_EAN_EN = 617;
            public static short MATRIX_25_EN = 618;
            /// <summary>
            /// The Matrix 2 of 5 settings use consecutive codes 618 to 623, with the length pair at
            /// 619 and 620.
            /// </summary>
            public static short MATRIX_25_LEN1 = 619;
            public static short MATRIX_25_LEN2 = 620;
            public static short MATRIX_25_REDUN = 621;
            public static short MATRIX_25_CHK_EN = 622;
            public static short MATRIX_25_XMIT_CHK = 623;
            public static short AIMID_SUPP_FORMAT = 672;
            public static short CELL_DISPLAY_MODE = 716;
            public static short POST_AUS_FMT = 718;
            public static short DATABAR_LIM_SEC_LEV = 728;
            public static short COUPON_REPORT = 730;
            /// <summary>
            /// Use this name as spelled; callers refer to it exactly as written.
            /// </summary>
            public static short VIDEO_SUBSMAPLE = 761;
            public static short IMG_MOTIONILLUM = 762;
            /// <summary>
            /// The multi-decode controls are at 900, 901 and 902, and the last-decode retrieval is
            /// at 905. 903 and 904 have no name here.
            /// </summary>
            public static short MULTI_DECODE = 900;
            public static short FULL_READ_MODE = 901;
            public static short NUM_BR_TO_READ = 902;
            public static short RETRIEVE_LAST_DECODE = 905;
            /// <summary>
            /// 1121 is one of the codes that needs a short rather than a byte.
            /// </summary>
            public static short SECURITY_LEVEL = 1121;
            /// <summary>
            /// The Han Xin enable and inverse settings use consecutive codes 1167 and 1168, the
            /// highest codes listed.
            /// </summary>
            public static short ENABLE_HANXIN = 1167;
            public static short HANXIN_INVERSE = 1168;
        }
#pragma warning restore CS1591

        /// <summary>
        /// Intent for enabling preview feature.
        /// </summary>
        public const string ENABLE_SDC_PREVIEW = "ENABLE_SDC_PREVIEW";

        /// <summary>
        /// Intent for disabling preview feature.
        /// </summary>
        public const string DISABLE_SDC_PREVIEW = "DISABLE_SDC_PREVIEW";

        /// <summary>
        /// Intent action to set license key. (null as data value to reset license key)
        /// </summary>
        public const string SET_SDC_LICENSE = "SET_SDC_LICENSE";

        /// <summary>
        /// argument for auto focus mode.
        /// </summary>
        public const string FOCUS_MODE_AUTO = "auto";

        /// <summary>
        /// argument for infinity focus mode.
        /// </summary>
        public const string FOCUS_MODE_INFINITY = "infinity";

        /// <summary>
        /// argument for macro focus mode.
        /// </summary>
        public const string FOCUS_MODE_MACRO = "macro";

        /// <summary>
        /// argument for fixed focus mode.
        /// </summary>
        public const string FOCUS_MODE_FIXED = "fixed";

        /// <summary>
        /// argument for EDOF focus mode.
        /// </summary>
        public const string FOCUS_MODE_EDOF = "edof";

        /// <summary>
        /// argument for continuous video focus mode.
        /// </summary>
        public const string FOCUS_MODE_CONTINUOUS_VIDEO = "continuous-video";

        /// <summary>
        /// Intent action to set focus mode.
        /// </summary>
        public const string SET_SDC_FOCUSMODE = "SET_SDC_FOCUSMODE";

        /// <summary>
        /// Intent action to turn on LED light.
        /// </summary>
        public const string ENABLE_SDC_FLASH = "ENABLE_SDC_FLASH";

        /// <summary>
        /// Intent action to turn off LED light.
        /// </summary>
        public const string DISABLE_SDC_FLASH = "DISABLE_SDC_FLASH";

        /// <summary>
        /// dummy value if the intent data is blank.
        /// </summary>
        public const string PARAM = "PARAM";

        /// <summary>
        /// Action of the scanner input plugin.
        /// </summary>
        public const string SCANNERINPUTPLUGIN = "com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN";

        /// <summary>
        /// Extra with the scanned data as a string.
        /// </summary>
        public const string DATA_string = "com.hht.emdk.datawedge.data_string";

        /// <summary>
        /// Extra with the type of the scanned data.
        /// </summary>
        public const string DATA_TYPE = "com.hht.emdk.datawedge.data_type";

        /// <summary>
        /// Extra with the length of the scanned data.
        /// </summary>
        public const string DATA_LENGTH = "com.hht.emdk.datawedge.data_length";

        /// <summary>
        /// The argument for soft scan trigger api.
        /// </summary>
        public const string SOFTSCANTRIGGER = "com.hht.emdk.datawedge.api.ACTION_SOFTSCANTRIGGER";

        /// <summary>
        /// Extra passing by scan trigger.
        /// </summary>
        public const string EXTRA_PARAMETER = "com.hht.emdk.datawedge.api.EXTRA_PARAMETER";

        /// <summary>
        /// Extra passing by get scanner setting API for scanner setting parameters which may be same as
        /// that of barcode setting param, tailored profile needs to be enabled to make use of this feature.
        /// </summary>
        public const string EXTRA_PARAMETERS = "com.hht.emdk.datawedge.api.EXTRA_PARAMETERS";

        /// <summary>
        /// Extra parameter required to retrieve a specific parameters value alone, to be passed as part of
        /// bundle.
        /// </summary>
        public const string CODE_PARAMETER = "com.hht.emdk.datawedge.api.CODE_PARAMETER";

        /// <summary>
        /// To start scanning immediately in a new thread.
        /// </summary>
        public const string START_SCANNING = "START_SCANNING";

        /// <summary>
        /// To stop current scanning.
        /// </summary>
        public const string STOP_SCANNING = "STOP_SCANNING";

        /// <summary>
        /// To disable the datawedge. no barcode will be scanned until this profile is enabled.
        /// </summary>
        public const string DISABLE_PLUGIN = "DISABLE_PLUGIN";

        /// <summary>
        /// To enable the datawedge. barcodes will be scanned until this profile is enabled.
        /// </summary>
        public const string ENABLE_PLUGIN = "ENABLE_PLUGIN";

        /// <summary>
        /// To disable the beep.
        /// </summary>
        public const string DISABLE_BEEP = "DISABLE_BEEP";

        /// <summary>
        /// To enable the beep.
        /// </summary>
        public const string ENABLE_BEEP = "ENABLE_BEEP";

        /// <summary>
        /// To disable the led in camera based(not laser) instrument.
        /// </summary>
        public const string DISABLE_LED = "DISABLE_LED";

        /// <summary>
        /// To enable the led in camera based(not laser) instrument.
        /// </summary>
        public const string ENABLE_LED = "ENABLE_LED";

        /// <summary>
        /// To disable the vibrate.
        /// </summary>
        public const string DISABLE_VIBRATE = "DISABLE_VIBRATE";

        /// <summary>
        /// To enable the vibrate.
        /// </summary>
        public const string ENABLE_VIBRATE = "ENABLE_VIBRATE";

        /// <summary>
        /// To disable the hardware trigger button.
        /// </summary>
        public const string DISABLE_TRIGGERBUTTON = "DISABLE_TRIGGERBUTTON";

        /// <summary>
        /// To enable the hardware trigger button.
        /// </summary>
        public const string ENABLE_TRIGGERBUTTON = "ENABLE_TRIGGERBUTTON";

        /// <summary>
        /// To enable/disable only the passed symbologies. all the other symbologies will be disabled.
        /// </summary>
        public const string SCANNERSETTING = "SCANNER_SETTING";

        /// <summary>
        /// To set the default settings.
        /// </summary>
        public const string SET_DEFAULT_SETTING = "SET_DEFAULT_SETTING";

        /// <summary>
        /// To enable the all barcode symbologies.
        /// </summary>
        public const string ENABLE_ALL = "ENABLE_ALL";

        /// <summary>
        /// To disable the all barcode symbologies.
        /// </summary>
        public const string DISABLE_ALL = "DISABLE_ALL";

        /// <summary>
        /// To enable the code39 symbologies.
        /// </summary>
        public const string CODE39_ENABLED = "CODE39_ENABLED";

        /// <summary>
        /// To disable the code39 barcode symbologies.
        /// </summary>
        public const string DISABLE_CODE39 = "DISABLE_CODE39";

        /// <summary>
        /// To enable the code39 barcode symbologies.
        /// </summary>
        public const string ENABLE_CODE39 = "ENABLE_CODE39";

        /// <summary>
        /// To enable the code39 convert to code32.
        /// </summary>
        public const string CNVT_CODE39_TO_32_ENABLED = "CNVT_CODE39_TO_32_ENABLED";

        /// <summary>
        /// To disable the code39 convert to code32.
        /// </summary>
        public const string DISABLE_CNVT_CODE39_TO_32 = "DISABLE_CNVT_CODE39_TO_32";

        /// <summary>
        /// To enable the code39 convert to code32.
        /// </summary>
        public const string ENABLE_CNVT_CODE39_TO_32 = "ENABLE_CNVT_CODE39_TO_32";

        /// <summary>
        /// To enable the code32 prefix.
        /// </summary>
        public const string CODE32_PREFIX_ENABLED = "CODE32_PREFIX_ENABLED";

        /// <summary>
        /// To disable the code32 prefix.
        /// </summary>
        public const string DISABLE_CODE32_PREFIX = "DISABLE_CODE32_PREFIX";

        /// <summary>
        /// To enable the code32 prefix.
        /// </summary>
        public const string ENABLE_CODE32_PREFIX = "ENABLE_CODE32_PREFIX";

        /// <summary>
        /// To enable the code39 verify checkdigit.
        /// </summary>
        public const string CODE39_VER_CHK_DGT_ENABLED = "CODE39_VER_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the code39 verify checkdigit.
        /// </summary>
        public const string DISABLE_CODE39_VER_CHK_DGT = "DISABLE_CODE39_VER_CHK_DGT";

        /// <summary>
        /// To enable the code39 verify checkdigit.
        /// </summary>
        public const string ENABLE_CODE39_VER_CHK_DGT = "ENABLE_CODE39_VER_CHK_DGT";

        /// <summary>
        /// To enable the code39 report checkdigit.
        /// </summary>
        public const string CODE39_REPORT_CHK_DGT_ENABLED = "CODE39_REPORT_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the code39 report checkdigit.
        /// </summary>
        public const string DISABLE_CODE39_REPORT_CHK_DGT = "DISABLE_CODE39_REPORT_CHK_DGT";

        /// <summary>
        /// To enable the code39 report checkdigit.
        /// </summary>
        public const string ENABLE_CODE39_REPORT_CHK_DGT = "ENABLE_CODE39_REPORT_CHK_DGT";

        /// <summary>
        /// To enable the code39 full ascii symbologies.
        /// </summary>
        public const string CODE39_FULL_ASCII_ENABLED = "CODE39_FULL_ASCII_ENABLED";

        /// <summary>
        /// To disable the code39 full ascii barcode symbologies.
        /// </summary>
        public const string DISABLE_CODE39_FULL_ASCII = "DISABLE_CODE39_FULL_ASCII";

        /// <summary>
        /// To enable the code39 full ascii barcode symbologies.
        /// </summary>
        public const string ENABLE_CODE39_FULL_ASCII = "ENABLE_CODE39_FULL_ASCII";

        /// <summary>
        /// To disable the code39 trioptic.
        /// </summary>
        public const string DISABLE_TRIOPTIC = "DISABLE_TRIOPTIC";

        /// <summary>
        /// To enable the code39 trioptic.
        /// </summary>
        public const string ENABLE_TRIOPTIC = "ENABLE_TRIOPTIC";

        /// <summary>
        /// To enable the code39 trioptic symbologies.
        /// </summary>
        public const string TRIOPTIC_ENABLED = "TRIOPTIC_ENABLED";

        /// <summary>
        /// To enable the codabar symbologies.
        /// </summary>
        public const string CODABAR_ENABLED = "CODABAR_ENABLED";

        /// <summary>
        /// To disable the codabar barcode symbologies.
        /// </summary>
        public const string DISABLE_CODABAR = "DISABLE_CODABAR";

        /// <summary>
        /// To enable the codabar barcode symbologies.
        /// </summary>
        public const string ENABLE_CODABAR = "ENABLE_CODABAR";

        /// <summary>
        /// To enable the codabar clsi symbologies.
        /// </summary>
        public const string CODABAR_CLSI_ENABLED = "CODABAR_CLSI_ENABLED";

        /// <summary>
        /// To disable the codabar clsi barcode symbologies.
        /// </summary>
        public const string DISABLE_CODABAR_CLSI = "DISABLE_CODABAR_CLSI";

        /// <summary>
        /// To enable the codabar clsi barcode symbologies.
        /// </summary>
        public const string ENABLE_CODABAR_CLSI = "ENABLE_CODABAR_CLSI";

        /// <summary>
        /// To enable the codabar notis symbologies.
        /// </summary>
        public const string CODABAR_NOTIS_ENABLED = "CODABAR_NOTIS_ENABLED";

        /// <summary>
        /// To disable the codabar notis barcode symbologies.
        /// </summary>
        public const string DISABLE_CODABAR_NOTIS = "DISABLE_CODABAR_NOTIS";

        /// <summary>
        /// To enable the codabar notis barcode symbologies.
        /// </summary>
        public const string ENABLE_CODABAR_NOTIS = "ENABLE_CODABAR_NOTIS";

        /// <summary>
        /// To disable the code128 barcode symbologies.
        /// </summary>
        public const string DISABLE_CODE128 = "DISABLE_CODE128";

        /// <summary>
        /// To enable the code128 barcode symbologies.
        /// </summary>
        public const string ENABLE_CODE128 = "ENABLE_CODE128";

        /// <summary>
        /// To enable the code128 symbologies.
        /// </summary>
        public const string CODE128_ENABLED = "CODE128_ENABLED";

        /// <summary>
        /// To disable the ean128 barcode symbologies.
        /// </summary>
        public const string DISABLE_EAN128 = "DISABLE_EAN128";

        /// <summary>
        /// To enable the ean128 barcode symbologies.
        /// </summary>
        public const string ENABLE_EAN128 = "ENABLE_EAN128";

        /// <summary>
        /// To enable the ean128 symbologies.
        /// </summary>
        public const string EAN128_ENABLED = "EAN128_ENABLED";

        /// <summary>
        /// To disable the isbt128 barcode symbologies.
        /// </summary>
        public const string DISABLE_ISBT_128 = "DISABLE_ISBT_128";

        /// <summary>
        /// To enable the isbt128 barcode symbologies.
        /// </summary>
        public const string ENABLE_ISBT_128 = "ENABLE_ISBT_128";

        /// <summary>
        /// To enable the isbt128 symbologies.
        /// </summary>
        public const string ISBT_128_ENABLED = "ISBT_128_ENABLED";

        /// <summary>
        /// To disable the isbt concat barcode symbologies.
        /// </summary>
        public const string DISABLE_ISBT_CONCAT = "DISABLE_ISBT_CONCAT";

        /// <summary>
        /// To enable the isbt concat barcode symbologies.
        /// </summary>
        public const string ENABLE_ISBT_CONCAT = "ENABLE_ISBT_CONCAT";

        /// <summary>
        /// To enable the isbt concat symbologies.
        /// </summary>
        public const string ISBT_CONCAT_ENABLED = "ISBT_CONCAT_ENABLED";

        /// <summary>
        /// To disable the isbt table barcode symbologies.
        /// </summary>
        public const string DISABLE_ISBT_TABLE = "DISABLE_ISBT_TABLE";

        /// <summary>
        /// To enable the isbt table barcode symbologies.
        /// </summary>
        public const string ENABLE_ISBT_TABLE = "ENABLE_TABLE_REDUN";

        /// <summary>
        /// To enable the isbt table symbologies.
        /// </summary>
        public const string ISBT_TABLE_ENABLED = "ISBT_TABLE_ENABLED";

        /// <summary>
        /// To disable the code11 barcode symbologies.
        /// </summary>
        public const string DISABLE_CODE11 = "DISABLE_CODE11";

        /// <summary>
        /// To enable the code11 barcode symbologies.
        /// </summary>
        public const string ENABLE_CODE11 = "ENABLE_CODE11";

        /// <summary>
        /// To enable the code11 symbologies.
        /// </summary>
        public const string CODE11_ENABLED = "CODE11_ENABLED";

        /// <summary>
        /// To enable the code11 verify checkdigit.
        /// </summary>
        public const string CODE11_VER_CHK_DGT_ENABLED = "CODE11_VER_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the code11 verify checkdigit.
        /// </summary>
        public const string DISABLE_CODE11_VER_CHK_DGT = "DISABLE_CODE11_VER_CHK_DGT";

        /// <summary>
        /// To enable the code11 verify checkdigit.
        /// </summary>
        public const string ENABLE_CODE11_VER_CHK_DGT = "ENABLE_CODE11_VER_CHK_DGT";

        /// <summary>
        /// To enable the code11 report checkdigit.
        /// </summary>
        public const string CODE11_REPORT_CHK_DGT_ENABLED = "CODE11_REPORT_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the code11 report checkdigit.
        /// </summary>
        public const string DISABLE_CODE11_REPORT_CHK_DGT = "DISABLE_CODE11_REPORT_CHK_DGT";

        /// <summary>
        /// To enable the code11 report checkdigit.
        /// </summary>
        public const string ENABLE_CODE11_REPORT_CHK_DGT = "ENABLE_CODE11_REPORT_CHK_DGT";

        /// <summary>
        /// To disable the d25 barcode symbologies.
        /// </summary>
        public const string DISABLE_D25 = "DISABLE_D25";

        /// <summary>
        /// To enable the d25 barcode symbologies.
        /// </summary>
        public const string ENABLE_D25 = "ENABLE_D25";

        /// <summary>
        /// To enable the d25 symbologies.
        /// </summary>
        public const string D25_ENABLED = "D25_ENABLED";

        /// <summary>
        /// To disable the i25 barcode symbologies.
        /// </summary>
        public const string DISABLE_I25 = "DISABLE_I25";

        /// <summary>
        /// To enable the i25 barcode symbologies.
        /// </summary>
        public const string ENABLE_I25 = "ENABLE_I25";

        /// <summary>
        /// To enable the i25 symbologies.
        /// </summary>
        public const string I25_ENABLED = "I25_ENABLED";

        /// <summary>
        /// To disable the nec25 barcode symbologies.
        /// </summary>
        public const string DISABLE_NEC25 = "DISABLE_NEC25";

        /// <summary>
        /// To enable the nec25 barcode symbologies.
        /// </summary>
        public const string ENABLE_NEC25 = "ENABLE_NEC25";

        /// <summary>
        /// To enable the nec25 symbologies.
        /// </summary>
        public const string NEC25_ENABLED = "NEC25_ENABLED";

        /// <summary>
        /// To disable the s25iata barcode symbologies.
        /// </summary>
        public const string DISABLE_S25IATA = "DISABLE_S25IATA";

        /// <summary>
        /// To enable the s25iata barcode symbologies.
        /// </summary>
        public const string ENABLE_S25IATA = "ENABLE_S25IATA";

        /// <summary>
        /// To enable the s25iata symbologies.
        /// </summary>
        public const string S25IATA_ENABLED = "S25IATA_ENABLED";

        /// <summary>
        /// To disable the s25industrial barcode symbologies.
        /// </summary>
        public const string DISABLE_S25INDUSTRIAL = "DISABLE_S25INDUSTRIAL";

        /// <summary>
        /// To enable the s25industrial barcode symbologies.
        /// </summary>
        public const string ENABLE_S25INDUSTRIAL = "ENABLE_S25INDUSTRIAL";

        /// <summary>
        /// To enable the s25industrial symbologies.
        /// </summary>
        public const string S25INDUSTRIA_ENABLED = "S25INDUSTRIA_ENABLED";

        /// <summary>
        /// To enable the i25 verify checkdigit.
        /// </summary>
        public const string I25_VER_CHK_DGT_ENABLED = "I25_VER_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the i25 verify checkdigit.
        /// </summary>
        public const string DISABLE_I25_VER_CHK_DGT = "DISABLE_I25_VER_CHK_DGT";

        /// <summary>
        /// To enable the i25 verify checkdigit.
        /// </summary>
        public const string ENABLE_I25_VER_CHK_DGT = "ENABLE_I25_VER_CHK_DGT";

        /// <summary>
        /// To enable the i25 report checkdigit.
        /// </summary>
        public const string I25_REPORT_CHK_DGT_ENABLED = "I25_REPORT_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the i25 report checkdigit.
        /// </summary>
        public const string DISABLE_I25_REPORT_CHK_DGT = "DISABLE_I25_REPORT_CHK_DGT";

        /// <summary>
        /// To enable the i25 report checkdigit.
        /// </summary>
        public const string ENABLE_I25_REPORT_CHK_DGT = "ENABLE_I25_REPORT_CHK_DGT";

        /// <summary>
        /// To enable the i25 convert to ean13.
        /// </summary>
        public const string CNVT_I25_TO_EAN13_ENABLED = "CNVT_I25_TO_EAN13_ENABLED";

        /// <summary>
        /// To disable the i25 convert to ean13.
        /// </summary>
        public const string DISABLE_CNVT_I25_TO_EAN13 = "DISABLE_CNVT_I25_TO_EAN13";

        /// <summary>
        /// To enable the i25 convert to ean13.
        /// </summary>
        public const string ENABLE_CNVT_I25_TO_EAN13 = "ENABLE_CNVT_I25_TO_EAN13";

        /// <summary>
        /// To disable the code93 barcode symbologies.
        /// </summary>
        public const string DISABLE_CODE93 = "DISABLE_CODE93";

        /// <summary>
        /// To enable the code93 barcode symbologies.
        /// </summary>
        public const string ENABLE_CODE93 = "ENABLE_CODE93";

        /// <summary>
        /// To enable the code93 symbologies.
        /// </summary>
        public const string CODE93_ENABLED = "CODE93_ENABLED";

        /// <summary>
        /// To disable the upca barcode symbologies.
        /// </summary>
        public const string DISABLE_UPCA = "DISABLE_UPCA";

        /// <summary>
        /// To enable the upca barcode symbologies.
        /// </summary>
        public const string ENABLE_UPCA = "ENABLE_UPCA";

        /// <summary>
        /// To enable the upca symbologies.
        /// </summary>
        public const string UPCA_ENABLED = "UPCA_ENABLED";

        /// <summary>
        /// To enable the upca report checkdigit.
        /// </summary>
        public const string UPCA_REPORT_CHK_DGT_ENABLED = "UPCA_REPORT_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the upca report checkdigit.
        /// </summary>
        public const string DISABLE_UPCA_REPORT_CHK_DGT = "DISABLE_UPCA_REPORT_CHK_DGT";

        /// <summary>
        /// To enable the upca report checkdigit.
        /// </summary>
        public const string ENABLE_UPCA_REPORT_CHK_DGT = "ENABLE_UPCA_REPORT_CHK_DGT";

        /// <summary>
        /// To disable the upca preamble.
        /// </summary>
        public const string DISABLE_UPCA_PREAMBLE = "DISABLE_UPCA_PREAMBLE";

        /// <summary>
        /// To enable the upca preamble.
        /// </summary>
        public const string ENABLE_UPCA_PREAMBLE = "ENABLE_UPCA_PREAMBLE";

        /// <summary>
        /// To enable the upca preamble.
        /// </summary>
        public const string ENABLE_UPCA_PREAMBLE_COUNTSYS = "ENABLE_UPCA_PREAMBLE_COUNTSYS";

        /// <summary>
        /// To enable the upca preamble.
        /// </summary>
        public const string UPCA_PREAMBLE_ENABLED = "UPCA_PREAMBLE_ENABLED";

        /// <summary>
        /// To disable the upce barcode symbologies.
        /// </summary>
        public const string DISABLE_UPCE = "DISABLE_UPCE";

        /// <summary>
        /// To enable the upce barcode symbologies.
        /// </summary>
        public const string ENABLE_UPCE = "ENABLE_UPCE";

        /// <summary>
        /// To enable the upce symbologies.
        /// </summary>
        public const string UPCE_ENABLED = "UPCE_ENABLED";

        /// <summary>
        /// To enable the upce report checkdigit.
        /// </summary>
        public const string UPCE_REPORT_CHK_DGT_ENABLED = "UPCE_REPORT_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the upce report checkdigit.
        /// </summary>
        public const string DISABLE_UPCE_REPORT_CHK_DGT = "DISABLE_UPCE_REPORT_CHK_DGT";

        /// <summary>
        /// To enable the upce report checkdigit.
        /// </summary>
        public const string ENABLE_UPCE_REPORT_CHK_DGT = "ENABLE_UPCE_REPORT_CHK_DGT";

        /// <summary>
        /// To disable the upce preamble.
        /// </summary>
        public const string DISABLE_UPCE_PREAMBLE = "DISABLE_UPCE_PREAMBLE";

        /// <summary>
        /// To enable the upce preamble.
        /// </summary>
        public const string ENABLE_UPCE_PREAMBLE = "ENABLE_UPCE_PREAMBLE";

        /// <summary>
        /// To enable the upce preamble.
        /// </summary>
        public const string UPCE_PREAMBLE_ENABLED = "UPCE_PREAMBLE_ENABLED";

        /// <summary>
        /// To enable the upce convert to upca.
        /// </summary>
        public const string CNVT_UPCE_TO_UPCA_ENABLED = "CNVT_UPCE_TO_UPCA_ENABLED";

        /// <summary>
        /// To disable the upce convert to upca.
        /// </summary>
        public const string DISABLE_CNVT_UPCE_TO_UPCA = "DISABLE_CNVT_UPCE_TO_UPCA";

        /// <summary>
        /// To enable the upce convert to upca.
        /// </summary>
        public const string ENABLE_CNVT_UPCE_TO_UPCA = "ENABLE_CNVT_UPCE_TO_UPCA";

        /// <summary>
        /// To disable the upce1 barcode symbologies.
        /// </summary>
        public const string DISABLE_UPCE1 = "DISABLE_UPCE1";

        /// <summary>
        /// To enable the upce1 barcode symbologies.
        /// </summary>
        public const string ENABLE_UPCE1 = "ENABLE_UPCE1";

        /// <summary>
        /// To enable the upce1 symbologies.
        /// </summary>
        public const string UPCE1_ENABLED = "UPCE1_ENABLED";

        /// <summary>
        /// To enable the upce1 report checkdigit.
        /// </summary>
        public const string UPCE1_REPORT_CHK_DGT_ENABLED = "UPCE1_REPORT_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the upce1 report checkdigit.
        /// </summary>
        public const string DISABLE_UPCE1_REPORT_CHK_DGT = "DISABLE_UPCE1_REPORT_CHK_DGT";

        /// <summary>
        /// To enable the upce1 report checkdigit.
        /// </summary>
        public const string ENABLE_UPCE1_REPORT_CHK_DGT = "ENABLE_UPCE1_REPORT_CHK_DGT";

        /// <summary>
        /// To disable the upce1 preamble.
        /// </summary>
        public const string DISABLE_UPCE1_PREAMBLE = "DISABLE_UPCE1_PREAMBLE";

        /// <summary>
        /// To enable the upce1 preamble.
        /// </summary>
        public const string ENABLE_UPCE1_PREAMBLE = "ENABLE_UPCE1_PREAMBLE";

        /// <summary>
        /// To enable the upce1 preamble.
        /// </summary>
        public const string UPCE1_PREAMBLE_ENABLED = "UPCE1_PREAMBLE_ENABLED";

        /// <summary>
        /// To enable the upce1 convert to upca.
        /// </summary>
        public const string CNVT_UPCE1_TO_UPCA_ENABLED = "CNVT_UPCE1_TO_UPCA_ENABLED";

        /// <summary>
        /// To disable the upce1 convert to upca.
        /// </summary>
        public const string DISABLE_CNVT_UPCE1_TO_UPCA = "DISABLE_CNVT_UPCE1_TO_UPCA";

        /// <summary>
        /// To enable the upce1 convert to upca.
        /// </summary>
        public const string ENABLE_CNVT_UPCE1_TO_UPCA = "ENABLE_CNVT_UPCE1_TO_UPCA";

        /// <summary>
        /// To disable the ean8 barcode symbologies.
        /// </summary>
        public const string DISABLE_EAN8 = "DISABLE_EAN8";

        /// <summary>
        /// To enable the ean8 barcode symbologies.
        /// </summary>
        public const string ENABLE_EAN8 = "ENABLE_EAN8";

        /// <summary>
        /// To enable the ean8 symbologies.
        /// </summary>
        public const string EAN8_ENABLED = "EAN8_ENABLED";

        /// <summary>
        /// To disable the ean8 zeroextend.
        /// </summary>
        public const string DISABLE_EAN8_ZEROEXTEND = "DISABLE_EAN8_ZEROEXTEND";

        /// <summary>
        /// To enable the ean8 zeroextend.
        /// </summary>
        public const string ENABLE_EAN8_ZEROEXTEND = "ENABLE_EAN8_ZEROEXTEND";

        /// <summary>
        /// To enable the ean8 zeroextend symbologies.
        /// </summary>
        public const string EAN8_ZEROEXTEND_ENABLED = "EAN8_ZEROEXTEND_ENABLED";

        /// <summary>
        /// To disable the ean13 barcode symbologies.
        /// </summary>
        public const string DISABLE_EAN13 = "DISABLE_EAN13";

        /// <summary>
        /// To enable the ean13 barcode symbologies.
        /// </summary>
        public const string ENABLE_EAN13 = "ENABLE_EAN13";

        /// <summary>
        /// To enable the ean13 symbologies.
        /// </summary>
        public const string EAN13_ENABLED = "EAN13_ENABLED";

        /// <summary>
        /// To disable the ean13 supplements.
        /// </summary>
        public const string DISABLE_EAN13_SUPP = "DISABLE_EAN13_SUPP";

        /// <summary>
        /// To enable the ean13 supplements.
        /// </summary>
        public const string ENABLE_EAN13_SUPP = "ENABLE_EAN13_SUPP";

        /// <summary>
        /// To disable the bookland isbn symbologies.
        /// </summary>
        public const string DISABLE_BOOKLAND_ISBN = "DISABLE_BOOKLAND_ISBN";

        /// <summary>
        /// To enable the bookland isbn symbologies.
        /// </summary>
        public const string ENABLE_BOOKLAND_ISBN = "ENABLE_BOOKLAND_ISBN";

        /// <summary>
        /// To enable the bookland isbn symbologies.
        /// </summary>
        public const string BOOKLAND_ISBN_ENABLED = "BOOKLAND_ISBN_ENABLED";

        /// <summary>
        /// To disable the bookland ean symbologies.
        /// </summary>
        public const string DISABLE_BOOKLAND_EAN = "DISABLE_BOOKLAND_EAN";

        /// <summary>
        /// To enable the bookland ean symbologies.
        /// </summary>
        public const string ENABLE_BOOKLAND_EAN = "ENABLE_BOOKLAND_EAN";

        /// <summary>
        /// To enable the bookland ean symbologies.
        /// </summary>
        public const string BOOKLAND_EAN_ENABLED = "BOOKLAND_EAN_ENABLED";

        /// <summary>
        /// To disable the ucc ext code symbologies.
        /// </summary>
        public const string DISABLE_UCC_EXT_CODE = "DISABLE_UCC_EXT_CODE";

        /// <summary>
        /// To enable the ucc ext code symbologies.
        /// </summary>
        public const string ENABLE_UCC_EXT_CODE = "ENABLE_UCC_EXT_CODE";

        /// <summary>
        /// To enable the ucc ext code symbologies.
        /// </summary>
        public const string UCC_EXT_CODE_ENABLED = "UCC_EXT_CODE_ENABLED";

        /// <summary>
        /// To disable the issn ean symbologies.
        /// </summary>
        public const string DISABLE_ISSN_EAN = "DISABLE_ISSN_EAN";

        /// <summary>
        /// To enable the issn ean symbologies.
        /// </summary>
        public const string ENABLE_ISSN_EAN = "ENABLE_ISSN_EAN";

        /// <summary>
        /// To enable the issn ean symbologies.
        /// </summary>
        public const string ISSN_EAN_ENABLED = "ISSN_EAN_ENABLED";

        /// <summary>
        /// To disable the msi barcode symbologies.
        /// </summary>
        public const string DISABLE_MSI = "DISABLE_MSI";

        /// <summary>
        /// To enable the msi barcode symbologies.
        /// </summary>
        public const string ENABLE_MSI = "ENABLE_MSI";

        /// <summary>
        /// To enable the msi symbologies.
        /// </summary>
        public const string MSI_ENABLED = "MSI_ENABLED";

        /// <summary>
        /// To disable the msi report checkdigit.
        /// </summary>
        public const string DISABLE_MSI_REPORT_CHK_DGT = "DISABLE_MSI_REPORT_CHK_DGT";

        /// <summary>
        /// To enable the msi report checkdigit.
        /// </summary>
        public const string ENABLE_MSI_REPORT_CHK_DGT = "ENABLE_MSI_REPORT_CHK_DGT";

        /// <summary>
        /// To enable the msi report checkdigit.
        /// </summary>
        public const string MSI_REPORT_CHK_DGT_ENABLED = "MSI_REPORT_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the rss 14 barcode symbologies.
        /// </summary>
        public const string DISABLE_RSS_14 = "DISABLE_RSS_14";

        /// <summary>
        /// To enable the rss 14 barcode symbologies.
        /// </summary>
        public const string ENABLE_RSS_14 = "ENABLE_RSS_14";

        /// <summary>
        /// To enable the rss 14 symbologies.
        /// </summary>
        public const string RSS_14_ENABLED = "RSS_14_ENABLED";

        /// <summary>
        /// To disable the rss lim barcode symbologies.
        /// </summary>
        public const string DISABLE_RSS_LIM = "DISABLE_RSS_LIM";

        /// <summary>
        /// To enable the rss lim barcode symbologies.
        /// </summary>
        public const string ENABLE_RSS_LIM = "ENABLE_RSS_LIM";

        /// <summary>
        /// To enable the rss lim symbologies.
        /// </summary>
        public const string RSS_LIM_ENABLED = "RSS_LIM_ENABLED";

        /// <summary>
        /// To disable the rss exp barcode symbologies.
        /// </summary>
        public const string DISABLE_RSS_EXP = "DISABLE_RSS_EXP";

        /// <summary>
        /// To enable the rss exp barcode symbologies.
        /// </summary>
        public const string ENABLE_RSS_EXP = "ENABLE_RSS_EXP";

        /// <summary>
        /// To enable the rss exp symbologies.
        /// </summary>
        public const string RSS_EXP_ENABLED = "RSS_EXP_ENABLED";

        /// <summary>
        /// To disable the rss to upc symbologies.
        /// </summary>
        public const string DISABLE_RSS_TO_UPC = "DISABLE_RSS_TO_UPC";

        /// <summary>
        /// To enable the rss to upc symbologies.
        /// </summary>
        public const string ENABLE_RSS_TO_UPC = "ENABLE_RSS_TO_UPC";

        /// <summary>
        /// To enable the rss to upc symbologies.
        /// </summary>
        public const string RSS_TO_UPC_ENABLED = "RSS_TO_UPC_ENABLED";

        /// <summary>
        /// To disable the composite ccc symbologies.
        /// </summary>
        public const string DISABLE_COMPOSITE_CCC = "DISABLE_COMPOSITE_CCC";

        /// <summary>
        /// To enable the composite ccc symbologies.
        /// </summary>
        public const string ENABLE_COMPOSITE_CCC = "ENABLE_COMPOSITE_CCC";

        /// <summary>
        /// To enable the composite ccc symbologies.
        /// </summary>
        public const string COMPOSITE_CCC_ENABLED = "COMPOSITE_CCC_ENABLED";

        /// <summary>
        /// To disable the composite ccab symbologies.
        /// </summary>
        public const string DISABLE_COMPOSITE_CCAB = "DISABLE_COMPOSITE_CCAB";

        /// <summary>
        /// To enable the composite ccab symbologies.
        /// </summary>
        public const string ENABLE_COMPOSITE_CCAB = "ENABLE_COMPOSITE_CCAB";

        /// <summary>
        /// To enable the composite ccab symbologies.
        /// </summary>
        public const string COMPOSITE_CCAB_ENABLED = "COMPOSITE_CCAB_ENABLED";

        /// <summary>
        /// To disable the composite tlc39 symbologies.
        /// </summary>
        public const string DISABLE_COMPOSITE_TLC39 = "DISABLE_COMPOSITE_TLC39";

        /// <summary>
        /// To enable the composite tlc39 symbologies.
        /// </summary>
        public const string ENABLE_COMPOSITE_TLC39 = "ENABLE_COMPOSITE_TLC39";

        /// <summary>
        /// To enable the composite tlc39 symbologies.
        /// </summary>
        public const string COMPOSITE_TLC39_ENABLED = "COMPOSITE_TLC39_ENABLED";

        /// <summary>
        /// To disable the composite rss symbologies.
        /// </summary>
        public const string DISABLE_COMPOSITE_RSS = "DISABLE_COMPOSITE_RSS";

        /// <summary>
        /// To enable the composite rss symbologies.
        /// </summary>
        public const string ENABLE_COMPOSITE_RSS = "ENABLE_COMPOSITE_RSS";

        /// <summary>
        /// To enable the composite rss symbologies.
        /// </summary>
        public const string COMPOSITE_RSS_ENABLED = "COMPOSITE_RSS_ENABLED";

        /// <summary>
        /// To disable the china symbologies.
        /// </summary>
        public const string DISABLE_CHINA = "DISABLE_CHINA";

        /// <summary>
        /// To enable the china symbologies.
        /// </summary>
        public const string ENABLE_CHINA = "ENABLE_CHINA";

        /// <summary>
        /// To enable the china symbologies.
        /// </summary>
        public const string CHINA_ENABLED = "CHINA_ENABLED";

        /// <summary>
        /// To disable the korean35 symbologies.
        /// </summary>
        public const string DISABLE_KOREAN35 = "DISABLE_KOREAN35";

        /// <summary>
        /// To enable the korean35 symbologies.
        /// </summary>
        public const string ENABLE_KOREAN35 = "ENABLE_KOREAN35";

        /// <summary>
        /// To enable the korean35 symbologies.
        /// </summary>
        public const string KOREAN35_ENABLED = "KOREAN35_ENABLED";

        /// <summary>
        /// To disable the matrix25 symbologies.
        /// </summary>
        public const string DISABLE_MATRIX25 = "DISABLE_MATRIX25";

        /// <summary>
        /// To enable the matrix25 symbologies.
        /// </summary>
        public const string ENABLE_MATRIX25 = "ENABLE_MATRIX25";

        /// <summary>
        /// To enable the matrix25 symbologies.
        /// </summary>
        public const string MATRIX25_ENABLED = "MATRIX25_ENABLED";

        /// <summary>
        /// To disable the matrix25 redun symbologies.
        /// </summary>
        public const string DISABLE_MATRIX25_REDUN = "DISABLE_MATRIX25_REDUN";

        /// <summary>
        /// To enable the matrix25 redun symbologies.
        /// </summary>
        public const string ENABLE_MATRIX25_REDUN = "ENABLE_MATRIX25_REDUN";

        /// <summary>
        /// To enable the matrix25 redun symbologies.
        /// </summary>
        public const string MATRIX25_REDUN_ENABLED = "MATRIX25_REDUN_ENABLED";

        /// <summary>
        /// To disable the matrix25 verify checkdigit.
        /// </summary>
        public const string DISABLE_MATRIX25_VER_CHK_DGT = "DISABLE_MATRIX25_VER_CHK_DGT";

        /// <summary>
        /// To enable the matrix25 verify checkdigit.
        /// </summary>
        public const string ENABLE_MATRIX25_VER_CHK_DGT = "ENABLE_MATRIX25_VER_CHK_DGT";

        /// <summary>
        /// To enable the matrix25 verify checkdigit.
        /// </summary>
        public const string MATRIX25_VER_CHK_DGT_ENABLED = "MATRIX25_VER_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the matrix25 report checkdigit.
        /// </summary>
        public const string DISABLE_MATRIX25_CHK_DGT = "DISABLE_MATRIX25_CHK_DGT";

        /// <summary>
        /// To enable the matrix25 report checkdigit.
        /// </summary>
        public const string ENABLE_MATRIX25_CHK_DGT = "ENABLE_MATRIX25_CHK_DGT";

        /// <summary>
        /// To enable the matrix25 report checkdigit.
        /// </summary>
        public const string MATRIX25_CHK_DGT_ENABLED = "MATRIX25_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the us postnet symbologies.
        /// </summary>
        public const string DISABLE_US_POSTNET = "DISABLE_US_POSTNET";

        /// <summary>
        /// To enable the us postnet symbologies.
        /// </summary>
        public const string ENABLE_US_POSTNET = "ENABLE_US_POSTNET";

        /// <summary>
        /// To enable the us postnet symbologies.
        /// </summary>
        public const string US_POSTNET_ENABLED = "US_POSTNET_ENABLED";

        /// <summary>
        /// To disable the us planet symbologies.
        /// </summary>
        public const string DISABLE_US_PLANET = "DISABLE_US_PLANET";

        /// <summary>
        /// To enable the us planet symbologies.
        /// </summary>
        public const string ENABLE_US_PLANET = "ENABLE_US_PLANET";

        /// <summary>
        /// To enable the us planet symbologies.
        /// </summary>
        public const string US_PLANET_ENABLED = "US_PLANET_ENABLED";

        /// <summary>
        /// To disable the us postal verify checkdigit.
        /// </summary>
        public const string DISABLE_US_POSTAL_CHK_DGT = "DISABLE_US_POSTAL_CHK_DGT";

        /// <summary>
        /// To enable the us postal verify checkdigit.
        /// </summary>
        public const string ENABLE_US_POSTAL_CHK_DGT = "ENABLE_US_POSTAL_CHK_DGT";

        /// <summary>
        /// To enable the us postal verify checkdigit.
        /// </summary>
        public const string US_POSTAL_CHK_DGT_ENABLED = "US_POSTAL_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the uk postal symbologies.
        /// </summary>
        public const string DISABLE_UK_POSTAL = "DISABLE_UK_POSTAL";

        /// <summary>
        /// To enable the uk postal symbologies.
        /// </summary>
        public const string ENABLE_UK_POSTAL = "ENABLE_UK_POSTAL";

        /// <summary>
        /// To enable the uk postal symbologies.
        /// </summary>
        public const string UK_POSTAL_ENABLED = "UK_POSTAL_ENABLED";

        /// <summary>
        /// To disable the uk postal verify checkdigit.
        /// </summary>
        public const string DISABLE_UK_POSTAL_CHK_DGT = "DISABLE_UK_POSTAL_CHK_DGT";

        /// <summary>
        /// To enable the uk postal verify checkdigit.
        /// </summary>
        public const string ENABLE_UK_POSTAL_CHK_DGT = "ENABLE_UK_POSTAL_CHK_DGT";

        /// <summary>
        /// To enable the uk postal verify checkdigit.
        /// </summary>
        public const string UK_POSTAL_CHK_DGT_ENABLED = "UK_POSTAL_CHK_DGT_ENABLED";

        /// <summary>
        /// To disable the japan postal symbologies.
        /// </summary>
        public const string DISABLE_JAPAN_POSTAL = "DISABLE_JAPAN_POSTAL";

        /// <summary>
        /// To enable the japan postal symbologies.
        /// </summary>
        public const string ENABLE_JAPAN_POSTAL = "ENABLE_JAPAN_POSTAL";

        /// <summary>
        /// To enable the japan postal symbologies.
        /// </summary>
        public const string JAPAN_POSTAL_ENABLED = "JAPAN_POSTAL_ENABLED";

        /// <summary>
        /// To disable the australia post symbologies.
        /// </summary>
        public const string DISABLE_AUSTRALIA_POST = "DISABLE_AUSTRALIA_POST";

        /// <summary>
        /// To enable the australia post symbologies.
        /// </summary>
        public const string ENABLE_AUSTRALIA_POST = "ENABLE_AUSTRALIA_POST";

        /// <summary>
        /// To enable the australia post symbologies.
        /// </summary>
        public const string AUSTRALIA_POST_ENABLED = "AUSTRALIA_POST_ENABLED";

        /// <summary>
        /// To disable the kix code symbologies.
        /// </summary>
        public const string DISABLE_KIX_CODE = "DISABLE_KIX_CODE";

        /// <summary>
        /// To enable the kix code symbologies.
        /// </summary>
        public const string ENABLE_KIX_CODE = "ENABLE_KIX_CODE";

        /// <summary>
        /// To enable the kix code symbologies.
        /// </summary>
        public const string KIX_CODE_ENABLED = "KIX_CODE_ENABLED";

        /// <summary>
        /// To disable the one code symbologies.
        /// </summary>
        public const string DISABLE_ONE_CODE = "DISABLE_ONE_CODE";

        /// <summary>
        /// To enable the one code symbologies.
        /// </summary>
        public const string ENABLE_ONE_CODE = "ENABLE_ONE_CODE";

        /// <summary>
        /// To enable the one code symbologies.
        /// </summary>
        public const string ONE_CODE_ENABLED = "ONE_CODE_ENABLED";

        /// <summary>
        /// To disable the upu fics postal symbologies.
        /// </summary>
        public const string DISABLE_UPU_FICS_POSTAL = "DISABLE_UPU_FICS_POSTAL";

        /// <summary>
        /// To enable the upu fics postal symbologies.
        /// </summary>
        public const string ENABLE_UPU_FICS_POSTAL = "ENABLE_UPU_FICS_POSTAL";

        /// <summary>
        /// To enable the upu fics postal symbologies.
        /// </summary>
        public const string UPU_FICS_POSTAL_ENABLED = "UPU_FICS_POSTAL_ENABLED";

        /// <summary>
        /// To disable the pdf417 symbologies.
        /// </summary>
        public const string DISABLE_PDF417 = "DISABLE_PDF417";

        /// <summary>
        /// To enable the pdf417 symbologies.
        /// </summary>
        public const string ENABLE_PDF417 = "ENABLE_PDF417";

        /// <summary>
        /// To enable the pdf417 symbologies.
        /// </summary>
        public const string PDF417_ENABLED = "PDF417_ENABLED";

        /// <summary>
        /// To disable the micropdf417 symbologies.
        /// </summary>
        public const string DISABLE_MICROPDF417 = "DISABLE_MICROPDF417";

        /// <summary>
        /// To enable the micropdf417 symbologies.
        /// </summary>
        public const string ENABLE_MICROPDF417 = "ENABLE_MICROPDF417";

        /// <summary>
        /// To enable the micropdf417 symbologies.
        /// </summary>
        public const string MICROPDF417_ENABLED = "MICROPDF417_ENABLED";

        /// <summary>
        /// To disable the code128eml symbologies.
        /// </summary>
        public const string DISABLE_CODE128EML = "DISABLE_CODE128EML";

        /// <summary>
        /// To enable the code128eml symbologies.
        /// </summary>
        public const string ENABLE_CODE128EML = "ENABLE_CODE128EML";

        /// <summary>
        /// To enable the code128eml symbologies.
        /// </summary>
        public const string CODE128EML_ENABLED = "CODE128EML_ENABLED";

        /// <summary>
        /// To disable the datamatrix symbologies.
        /// </summary>
        public const string DISABLE_DATAMATRIX = "DISABLE_DATAMATRIX";

        /// <summary>
        /// To enable the datamatrix symbologies.
        /// </summary>
        public const string ENABLE_DATAMATRIX = "ENABLE_DATAMATRIX";

        /// <summary>
        /// To enable the datamatrix symbologies.
        /// </summary>
        public const string DATAMATRIX_ENABLED = "DATAMATRIX_ENABLED";

        /// <summary>
        /// To disable the maxicode symbologies.
        /// </summary>
        public const string DISABLE_MAXICODE = "DISABLE_MAXICODE";

        /// <summary>
        /// To enable the maxicode symbologies.
        /// </summary>
        public const string ENABLE_MAXICODE = "ENABLE_MAXICODE";

        /// <summary>
        /// To enable the maxicode symbologies.
        /// </summary>
        public const string MAXICODE_ENABLED = "MAXICODE_ENABLED";

        /// <summary>
        /// To disable the qrcode symbologies.
        /// </summary>
        public const string DISABLE_QRCODE = "DISABLE_QRCODE";

        /// <summary>
        /// To enable the qrcode symbologies.
        /// </summary>
        public const string ENABLE_QRCODE = "ENABLE_QRCODE";

        /// <summary>
        /// To enable the qrcode symbologies.
        /// </summary>
        public const string QRCODE_ENABLED = "QRCODE_ENABLED";

        /// <summary>
        /// To disable the microqr symbologies.
        /// </summary>
        public const string DISABLE_MICROQR = "DISABLE_MICROQR";

        /// <summary>
        /// To enable the microqr symbologies.
        /// </summary>
        public const string ENABLE_MICROQR = "ENABLE_MICROQR";

        /// <summary>
        /// To enable the microqr symbologies.
        /// </summary>
        public const string MICROQR_ENABLED = "MICROQR_ENABLED";

        /// <summary>
        /// To disable the aztec symbologies.
        /// </summary>
        public const string DISABLE_AZTEC = "DISABLE_AZTEC";

        /// <summary>
        /// To enable the aztec symbologies.
        /// </summary>
        public const string ENABLE_AZTEC = "ENABLE_AZTEC";

        /// <summary>
        /// To enable the aztec symbologies.
        /// </summary>
        public const string AZTEC_ENABLED = "AZTEC_ENABLED";

        /// <summary>
        /// To disable the han_xin symbologies.
        /// </summary>
        public const string DISABLE_HAN_XIN = "DISABLE_HAN_XIN";

        /// <summary>
        /// To enable the han_xin symbologies.
        /// </summary>
        public const string ENABLE_HAN_XIN = "ENABLE_HAN_XIN";

        /// <summary>
        /// To enable the han_xin symbologies.
        /// </summary>
        public const string HAN_XIN_ENABLED = "HAN_XIN_ENABLED";
    }
}
