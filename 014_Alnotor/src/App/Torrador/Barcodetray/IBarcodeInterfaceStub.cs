/*
 * Declares the base class for the receiving side of an Android Binder service that drives a
 * barcode scanner. It extends Binder, implements IBarcodeInterface, and pairs 937 integer
 * transaction codes with 937 abstract methods. The codes run from 1 to 937 without gaps, and the
 * methods are declared in the same order, so the method at position n is the one code n selects:
 * Open is 1 and EX25_SetCenterDecodingTolerance is 937. The first 67 codes and a few later ones
 * have no prefix; the rest are grouped by prefixes such as SE4750, N4313, SE655, EX25, SE1524,
 * SE965 and SE4500. The members here hold no state, and a concrete subclass must override every
 * abstract method before it can be instantiated.
 */
using Android.OS;
using Android.Runtime;
using Java.Lang;
using System;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Binder, IInterface, IJavaObject, IDisposable, Java.Interop.IJavaPeerable, IBarcodeInterface
    {
        /// <summary>
        /// Codes start at 1, the value of Android's IBinder.FIRST_CALL_TRANSACTION, which is the
        /// lowest code Binder leaves for user-defined calls. The highest code here, 937, is far
        /// below LAST_CALL_TRANSACTION (0x00ffffff). Each constant is exactly one more than the
        /// constant before it. A Binder transaction only works when the sending and receiving
        /// processes use the same number for a call, so changing any value, or inserting a name in
        /// the middle and shifting the rest, breaks every peer built with the old numbers.
        /// </summary>
        internal const int TransactionOpen = 1;
        /// <summary>
        /// These are plain consts, so the compiler checks neither that the values are unique nor
        /// that they form an unbroken sequence. If two names were given the same number, the code
        /// would still compile and one transaction code would stand for two different calls. Being
        /// compile-time constants, they can also be used directly as case labels.
        /// </summary>
        internal const int TransactionClose = 2;
        /// <summary>
        /// IsBarcodeOpened (3) is the first query code. Its method returns bool, while the methods
        /// for Open (1) and Close (2) return int, so the lifecycle calls and the state query do not
        /// share a result type.
        /// </summary>
        internal const int TransactionIsBarcodeOpened = 3;
        /// <summary>
        /// ScanStart (4) and ScanStop (5) have consecutive codes. Their methods take no arguments
        /// and return int, the same as Open and Close, rather than the bool returned by most
        /// setters further down.
        /// </summary>
        internal const int TransactionScanStart = 4;
        internal const int TransactionScanStop = 5;
        /// <summary>
        /// In this pair the query comes first: IsScanEnable is 6 and SetScanEnable is 7. By
        /// contrast, the AIM ID pair at 13/14 puts the setter first. Within a get/set pair the
        /// setter is therefore not reliably the lower or the odd number, so read each code from its
        /// own constant instead of deriving it from its partner with a fixed plus or minus one.
        /// </summary>
        internal const int TransactionIsScanEnable = 6;
        internal const int TransactionSetScanEnable = 7;
        /// <summary>
        /// GetVersionInfo (8) is the first code whose method returns a string rather than a number
        /// or a flag.
        /// </summary>
        internal const int TransactionGetVersionInfo = 8;
        /// <summary>
        /// The scan timeout pair, 9 (set) and 10 (get), is the only unprefixed setting typed as
        /// float. SetScanTimeout returns bool, and GetScanTimeout returns the float itself, so a
        /// fractional value such as 2.5 can be passed in and read back.
        /// </summary>
        internal const int TransactionSetScanTimeout = 9;
        internal const int TransactionGetScanTimeout = 10;
        /// <summary>
        /// The receive type pair is ordered get (11) then set (12). The value is an int, and the
        /// setter's method returns void, so a caller of code 12 gets no result back.
        /// </summary>
        internal const int TransactionGetRecvType = 11;
        internal const int TransactionSetRecvType = 12;
        /// <summary>
        /// AIM ID use is a boolean setting at 13 (set) and 14 (get). The setter returns bool as
        /// well, so both methods of the pair have the same result type even though only one of them
        /// returns the setting.
        /// </summary>
        internal const int TransactionSetAIMIDUse = 13;
        internal const int TransactionGetAIMIDUse = 14;
        /// <summary>
        /// Prefixes and suffixes occupy 15 to 22 as set/get string pairs: Prefix1 15/16, Prefix2
        /// 17/18, Suffix1 19/20 and Suffix2 21/22. A third prefix and suffix use codes 795 to 798,
        /// far from this range, so anything that handles every prefix or suffix must cover both
        /// ranges.
        /// </summary>
        internal const int TransactionSetPrefix1 = 15;
        internal const int TransactionGetPrefix1 = 16;
        internal const int TransactionSetPrefix2 = 17;
        internal const int TransactionGetPrefix2 = 18;
        internal const int TransactionSetSuffix1 = 19;
        internal const int TransactionGetSuffix1 = 20;
        internal const int TransactionSetSuffix2 = 21;
        internal const int TransactionGetSuffix2 = 22;
        /// <summary>
        /// The order flips again here: GetEnableKeyupStop is 23 and SetEnableKeyupStop is 24, the
        /// reverse of the AIM ID pair at 13/14.
        /// </summary>
        internal const int TransactionGetEnableKeyupStop = 23;
        internal const int TransactionSetEnableKeyupStop = 24;
        /// <summary>
        /// Multi-scan is a boolean pair, 25 (get) and 26 (set). Its setter returns void, like
        /// SetScanEnable.
        /// </summary>
        internal const int TransactionGetMultiScan = 25;
        internal const int TransactionSetMultiScan = 26;
        /// <summary>
        /// The success and failure notification settings (27 to 30) are ints, each pair ordered get
        /// then set. Because they are ints rather than bools, they can carry more than an on/off
        /// choice. Their setters return void.
        /// </summary>
        internal const int TransactionGetScanSuccessNoti = 27;
        internal const int TransactionSetScanSuccessNoti = 28;
        internal const int TransactionGetScanFailNoti = 29;
        internal const int TransactionSetScanFailNoti = 30;
        /// <summary>
        /// Sound volume is an int pair: 31 (get) and 32 (set). The declarations put no bound on the
        /// value, so any range limit comes only from the override.
        /// </summary>
        internal const int TransactionGetSoundVolume = 31;
        internal const int TransactionSetSoundVolume = 32;
        /// <summary>
        /// The delay settings span 33 to 37: the mode (33/34), a custom delay time (35/36) and a
        /// single GetDelayTime at 37. GetDelayTime and GetCustomDelayTime are separate codes, so
        /// reading one does not read the other, and code 37 has no matching set code.
        /// </summary>
        internal const int TransactionGetDelayMode = 33;
        internal const int TransactionSetDelayMode = 34;
        internal const int TransactionGetCustomDelayTime = 35;
        internal const int TransactionSetCustomDelayTime = 36;
        internal const int TransactionGetDelayTime = 37;
        /// <summary>
        /// The intent settings run from 38 to 45 as four string get/set pairs: intent name, barcode
        /// data, sym data and sym data by string. Each pair puts the getter first, so in this range
        /// each setter's code is its getter's plus one; for example, GetIntentName is 38 and
        /// SetIntentName is 39.
        /// </summary>
        internal const int TransactionGetIntentName = 38;
        internal const int TransactionSetIntentName = 39;
        internal const int TransactionGetIntentBarcodeData = 40;
        internal const int TransactionSetIntentBarcodeData = 41;
        internal const int TransactionGetIntentSymData = 42;
        internal const int TransactionSetIntentSymData = 43;
        internal const int TransactionGetIntentSymDataByString = 44;
        internal const int TransactionSetIntentSymDataByString = 45;
        /// <summary>
        /// Decoding charset: the getter is 46 and the setter is 47. The setter returns bool, unlike
        /// the void setters of the intent group just before it, and the getter returns the charset
        /// name as a string.
        /// </summary>
        internal const int TransactionGetDecodingCharset = 46;
        internal const int TransactionSetDecodingCharset = 47;
        /// <summary>
        /// Letter case reverses the order again: SetLetterCase is 48 and GetLetterCase is 49, with
        /// the value passed as an int.
        /// </summary>
        internal const int TransactionSetLetterCase = 48;
        internal const int TransactionGetLetterCase = 49;
        /// <summary>
        /// From 50 to 59 every pair puts the setter first and the getter second: URL direction, the
        /// floating scan button, the modify-character switch, the GS character string and the RDP
        /// key flag.
        /// </summary>
        internal const int TransactionSetURLDirection = 50;
        internal const int TransactionGetURLDirection = 51;
        internal const int TransactionSetFloatingScanButtonEnable = 52;
        internal const int TransactionGetFloatingScanButtonEnable = 53;
        internal const int TransactionSetModifyCharacterEnable = 54;
        internal const int TransactionGetModifyCharacterEnable = 55;
        /// <summary>
        /// SetModifiyGSCharacter (56) and its getter (57) carry a string, unlike the boolean
        /// modify-character switch beside them at 54/55. The two settings have separate codes, so
        /// turning the switch on does not send a character.
        /// </summary>
        internal const int TransactionSetModifiyGSCharacter = 56;
        internal const int TransactionGetModifiyGSCharacter = 57;
        internal const int TransactionSetRDPKeyEnable = 58;
        internal const int TransactionGetRDPKeyEnable = 59;
        /// <summary>
        /// Codes 60 and 61 take no arguments and act on every symbology at once. Code 62 carries an
        /// int identifier and a flag, so it selects a single symbology.
        /// </summary>
        internal const int TransactionSetAllSymbologyEnable = 60;
        internal const int TransactionSetAllSymbologyDisable = 61;
        internal const int TransactionSetSymbologyEnable = 62;
        /// <summary>
        /// GetBarcodeType (63) and GetPDAModel (64) are read-only string queries; no set code
        /// exists for either.
        /// </summary>
        internal const int TransactionGetBarcodeType = 63;
        internal const int TransactionGetPDAModel = 64;
        /// <summary>
        /// The scan key pair (65 set, 66 get) is keyed by an int key name. A value written for one
        /// key is read back only by passing the same key number to the getter.
        /// </summary>
        internal const int TransactionSetScanKeyEnable = 65;
        internal const int TransactionGetScanKeyEnable = 66;
        /// <summary>
        /// SetNotiIconEnable (67) is the last unprefixed code before the SE4750 block, and it has
        /// no matching get code.
        /// </summary>
        internal const int TransactionSetNotiIconEnable = 67;
        /// <summary>
        /// The SE4750 block covers 68 to 247, which is 180 consecutive codes. It opens with three
        /// actions, start video (68), stop video (69) and take snap (70), whose methods take
        /// nothing and return void.
        /// </summary>
        internal const int TransactionSE4750_StartVideo = 68;
        internal const int TransactionSE4750_StopVideo = 69;
        internal const int TransactionSE4750_TakeSnap = 70;
        /// <summary>
        /// Illumination power level is an int pair, 71 (set) and 72 (get). From here to 94, each
        /// SE4750 setter is followed directly by its getter, so the getter's code is the setter's
        /// plus one.
        /// </summary>
        internal const int TransactionSE4750_SetIllumiationPowerLevel = 71;
        internal const int TransactionSE4750_GetIllumiationPowerLevel = 72;
        internal const int TransactionSE4750_SetPicklistMode = 73;
        internal const int TransactionSE4750_GetPicklistMode = 74;
        /// <summary>
        /// The timeout for decoding the same symbol is the only SE4750 value passed as float: 75
        /// (set) and 76 (get).
        /// </summary>
        internal const int TransactionSE4750_SetTimeoutDecodeSameSymbol = 75;
        internal const int TransactionSE4750_GetTimeoutDecodeSameSymbol = 76;
        /// <summary>
        /// The transmit code ID character (77/78) travels as an int, not as a char. It is followed
        /// by the boolean no-read message (79/80), fuzzy 1D processing (81/82) and mobile phone
        /// display mode (83/84) pairs.
        /// </summary>
        internal const int TransactionSE4750_SetTransmitCodeIDCharacter = 77;
        internal const int TransactionSE4750_GetTransmitCodeIDCharacter = 78;
        internal const int TransactionSE4750_SetTransmitNoReadMessage = 79;
        internal const int TransactionSE4750_GetTransmitNoReadMessage = 80;
        internal const int TransactionSE4750_SetFuzzy1DProcessing = 81;
        internal const int TransactionSE4750_GetFuzzy1DProcessing = 82;
        internal const int TransactionSE4750_SetMobilePhoneDisplayMode = 83;
        internal const int TransactionSE4750_GetMobilePhoneDisplayMode = 84;
        /// <summary>
        /// Image cropping is switched at 85/86. Codes 87 to 94 set and read the four crop edges as
        /// ints, in the order top, bottom, left, right. The bottom, left and right getters are
        /// named GetCropToPixeln…, so searching for a setter's name finds only half of each pair.
        /// </summary>
        internal const int TransactionSE4750_SetImageCropping = 85;
        internal const int TransactionSE4750_GetImageCropping = 86;
        internal const int TransactionSE4750_SetCropToPixelTopAddresses = 87;
        internal const int TransactionSE4750_GetCropToPixelTopAddresses = 88;
        internal const int TransactionSE4750_SetCropToPixelBottomAddresses = 89;
        internal const int TransactionSE4750_GetCropToPixelnBottomAddresses = 90;
        internal const int TransactionSE4750_SetCropToPixelLeftAddresses = 91;
        internal const int TransactionSE4750_GetCropToPixelnLeftAddresses = 92;
        internal const int TransactionSE4750_SetCropToPixelRightAddresses = 93;
        internal const int TransactionSE4750_GetCropToPixelnRightAddresses = 94;
        /// <summary>
        /// Codes 95 and 96 enable or disable everything for this engine with no argument; they are
        /// the SE4750 counterparts of the unprefixed codes 60 and 61. Code 97 switches a single
        /// identifier.
        /// </summary>
        internal const int TransactionSE4750_SetAllEnable = 95;
        internal const int TransactionSE4750_SetAllDisable = 96;
        internal const int TransactionSE4750_SetSymbologyEnable = 97;
        /// <summary>
        /// The UPC/EAN/JAN settings are split into 17 setters (98 to 114) followed by 17 getters
        /// (115 to 131) in the same order, so each getter is its setter plus 17. For example,
        /// SetUPC_EAN_JAN_BooklandISBNFormat is 110 and its getter is 127;
        /// SetUPC_EAN_JAN_13_CheckDigit is 114 and its getter is 131.
        /// </summary>
        internal const int TransactionSE4750_SetUPC_EAN_JAN_Supplementals = 98;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_SupplementalsRedundancy = 99;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format = 100;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit = 101;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit = 102;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit = 103;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_UPCA_Preamble = 104;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_UPCE_Preamble = 105;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_UPCE1_Preamble = 106;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_ConvertUPCEToA = 107;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA = 108;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend = 109;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_BooklandISBNFormat = 110;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code = 111;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_UCC_Coupon_Report = 112;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_8_CheckDigit = 113;
        internal const int TransactionSE4750_SetUPC_EAN_JAN_13_CheckDigit = 114;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_Supplementals = 115;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_SupplementalsRedundancy = 116;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format = 117;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit = 118;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit = 119;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit = 120;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_UPCA_Preamble = 121;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_UPCE_Preamble = 122;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_UPCE1_Preamble = 123;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_ConvertUPCEToA = 124;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_ConvertUPCE1ToA = 125;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_EAN8_JAN8_Extend = 126;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_BooklandISBNFormat = 127;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_UCC_Coupon_Extended_Code = 128;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_UCC_Coupon_Report = 129;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_8_CheckDigit = 130;
        internal const int TransactionSE4750_GetUPC_EAN_JAN_13_CheckDigit = 131;
        /// <summary>
        /// Code 128 and ISBT: five setters (132 to 136) are followed by five getters (137 to 141)
        /// in the same order, an offset of 5. For example, Code128Length1 is 132 to set and 137 to
        /// read.
        /// </summary>
        internal const int TransactionSE4750_SetCode128Length1 = 132;
        internal const int TransactionSE4750_SetCode128Length2 = 133;
        internal const int TransactionSE4750_SetISBTConcatencation = 134;
        internal const int TransactionSE4750_SetCheckISBTTable = 135;
        internal const int TransactionSE4750_SetISBTConcatenationRedundancy = 136;
        internal const int TransactionSE4750_GetCode128Length1 = 137;
        internal const int TransactionSE4750_GetCode128Length2 = 138;
        internal const int TransactionSE4750_GetISBTConcatencation = 139;
        internal const int TransactionSE4750_GetCheckISBTTable = 140;
        internal const int TransactionSE4750_GetISBTConcatenationRedundancy = 141;
        /// <summary>
        /// Code 39: seven setters (142 to 148) are followed by seven getters (149 to 155) in the
        /// same order, an offset of 7. FullASCIIConversion, for example, is 148 to set and 155 to
        /// read.
        /// </summary>
        internal const int TransactionSE4750_SetCode39ConvertCode39ToCode32 = 142;
        internal const int TransactionSE4750_SetCode39ConvertCode32Prefix = 143;
        internal const int TransactionSE4750_SetCode39Length1 = 144;
        internal const int TransactionSE4750_SetCode39Length2 = 145;
        internal const int TransactionSE4750_SetCode39CheckDigitVerification = 146;
        internal const int TransactionSE4750_SetCode39TransmitCheckDigit = 147;
        internal const int TransactionSE4750_SetCode39FullASCIIConversion = 148;
        internal const int TransactionSE4750_GetCode39ConvertCode39ToCode32 = 149;
        internal const int TransactionSE4750_GetCode39ConvertCode32Prefix = 150;
        internal const int TransactionSE4750_GetCode39Length1 = 151;
        internal const int TransactionSE4750_GetCode39Length2 = 152;
        internal const int TransactionSE4750_GetCode39CheckDigitVerification = 153;
        internal const int TransactionSE4750_GetCode39TransmitCheckDigit = 154;
        internal const int TransactionSE4750_GetCode39FullASCIIConversion = 155;
        /// <summary>
        /// Code 93 has only the two length values: set at 156/157 and read at 158/159, an offset of
        /// 2.
        /// </summary>
        internal const int TransactionSE4750_SetCode93Length1 = 156;
        internal const int TransactionSE4750_SetCode93Length2 = 157;
        internal const int TransactionSE4750_GetCode93Length1 = 158;
        internal const int TransactionSE4750_GetCode93Length2 = 159;
        /// <summary>
        /// Code 11: setters 160 to 163 and getters 164 to 167, an offset of 4. Check digit
        /// verification is an int (162/166), while transmitting check digits is a flag (163/167).
        /// </summary>
        internal const int TransactionSE4750_SetCode11Length1 = 160;
        internal const int TransactionSE4750_SetCode11Length2 = 161;
        internal const int TransactionSE4750_SetCode11CheckDigitVerification = 162;
        internal const int TransactionSE4750_SetCode11TransmitCheckDigits = 163;
        internal const int TransactionSE4750_GetCode11Length1 = 164;
        internal const int TransactionSE4750_GetCode11Length2 = 165;
        internal const int TransactionSE4750_GetCode11CheckDigitVerification = 166;
        internal const int TransactionSE4750_GetCode11TransmitCheckDigits = 167;
        /// <summary>
        /// Interleaved 2 of 5: six setters (168 to 173) and six getters (174 to 179), an offset of
        /// 6. The security level pair, for example, is 173 and 179.
        /// </summary>
        internal const int TransactionSE4750_SetInterleaved2of5Length1 = 168;
        internal const int TransactionSE4750_SetInterleaved2of5Length2 = 169;
        internal const int TransactionSE4750_SetInterleaved2of5CheckDigitVerification = 170;
        internal const int TransactionSE4750_SetInterleaved2of5TransmitCheckDigits = 171;
        internal const int TransactionSE4750_SetInterleaved2of5ConvertI25ToEAN13 = 172;
        internal const int TransactionSE4750_SetInterleaved2of5SecurityLevel = 173;
        internal const int TransactionSE4750_GetInterleaved2of5Length1 = 174;
        internal const int TransactionSE4750_GetInterleaved2of5Length2 = 175;
        internal const int TransactionSE4750_GetInterleaved2of5CheckDigitVerification = 176;
        internal const int TransactionSE4750_GetInterleaved2of5TransmitCheckDigits = 177;
        internal const int TransactionSE4750_GetInterleaved2of5ConvertI25ToEAN13 = 178;
        internal const int TransactionSE4750_GetInterleaved2of5SecurityLevel = 179;
        /// <summary>
        /// The Discrete lengths are set at 180/181 and read at 182/183, an offset of 2.
        /// </summary>
        internal const int TransactionSE4750_SetDiscreteLength1 = 180;
        internal const int TransactionSE4750_SetDiscreteLength2 = 181;
        internal const int TransactionSE4750_GetDiscreteLength1 = 182;
        internal const int TransactionSE4750_GetDiscreteLength2 = 183;
        /// <summary>
        /// SE4750 Codabar: setters 184 to 187 and getters 188 to 191, an offset of 4. Codabar
        /// Length1 for other engines uses other codes (SE655 502, SE1524 710, SE965 801), so a code
        /// from one engine never reaches another engine's setting.
        /// </summary>
        internal const int TransactionSE4750_SetCodabarLength1 = 184;
        internal const int TransactionSE4750_SetCodabarLength2 = 185;
        internal const int TransactionSE4750_SetCodabarCLSIEditing = 186;
        internal const int TransactionSE4750_SetCodabarNOTISEditing = 187;
        internal const int TransactionSE4750_GetCodabarLength1 = 188;
        internal const int TransactionSE4750_GetCodabarLength2 = 189;
        internal const int TransactionSE4750_GetCodabarCLSIEditing = 190;
        internal const int TransactionSE4750_GetCodabarNOTISEditing = 191;
        /// <summary>
        /// MSI: five setters (192 to 196) are followed by five getters (197 to 201), an offset of
        /// 5.
        /// </summary>
        internal const int TransactionSE4750_SetMSILength1 = 192;
        internal const int TransactionSE4750_SetMSILength2 = 193;
        internal const int TransactionSE4750_SetMSICheckDigit = 194;
        internal const int TransactionSE4750_SetMSITransmitCheckDigit = 195;
        internal const int TransactionSE4750_SetMSICheckDigitAlgorithm = 196;
        internal const int TransactionSE4750_GetMSILength1 = 197;
        internal const int TransactionSE4750_GetMSILength2 = 198;
        internal const int TransactionSE4750_GetMSICheckDigit = 199;
        internal const int TransactionSE4750_GetMSITransmitCheckDigit = 200;
        internal const int TransactionSE4750_GetMSICheckDigitAlgorithm = 201;
        /// <summary>
        /// Matrix 2 of 5: setters 202 to 206 and getters 207 to 211, an offset of 5. The getter for
        /// Length1 is named TransactionSE4750_GetMatrix2of5ILength1 (207), which is spelled
        /// differently from its setter.
        /// </summary>
        internal const int TransactionSE4750_SetMatrix2of5Length1 = 202;
        internal const int TransactionSE4750_SetMatrix2of5Length2 = 203;
        internal const int TransactionSE4750_SetMatrix2of5Redundancy = 204;
        internal const int TransactionSE4750_SetMatrix2of5CheckDigit = 205;
        internal const int TransactionSE4750_SetMatrix2of5TransmitCheckDigit = 206;
        internal const int TransactionSE4750_GetMatrix2of5ILength1 = 207;
        internal const int TransactionSE4750_GetMatrix2of5Length2 = 208;
        internal const int TransactionSE4750_GetMatrix2of5Redundancy = 209;
        internal const int TransactionSE4750_GetMatrix2of5CheckDigit = 210;
        internal const int TransactionSE4750_GetMatrix2of5TransmitCheckDigit = 211;
        /// <summary>
        /// Inverse 1D (212 set, 213 get) is followed by the postal check digit flags: US at 214/215
        /// and UK at 216/217, each ordered set then get.
        /// </summary>
        internal const int TransactionSE4750_SetInverse1D = 212;
        internal const int TransactionSE4750_GetInverse1D = 213;
        internal const int TransactionSE4750_SetUSPostalTransmitCheckDigit = 214;
        internal const int TransactionSE4750_GetUSPostalTransmitCheckDigit = 215;
        internal const int TransactionSE4750_SetUKPostalTransmitCheckDigit = 216;
        internal const int TransactionSE4750_GetUKPostalTransmitCheckDigit = 217;
        /// <summary>
        /// The Australia Post format is an int pair: 218 (set) and 219 (get).
        /// </summary>
        internal const int TransactionSE4750_SetAustraliaPostFormat = 218;
        internal const int TransactionSE4750_GetAustraliaPostFormat = 219;
        /// <summary>
        /// GS1 DataBar uses two setters (220/221) followed by two getters (222/223). The composite
        /// settings repeat that shape at 224 to 227.
        /// </summary>
        internal const int TransactionSE4750_SetGS1DatabarLimitedSecurityLevel = 220;
        internal const int TransactionSE4750_SetGS1DatabarConvertToUPC_EAN = 221;
        internal const int TransactionSE4750_GetGS1DatabarLimitedSecurityLevel = 222;
        internal const int TransactionSE4750_GetGS1DatabarConvertToUPC_EAN = 223;
        internal const int TransactionSE4750_SetUPCCompositeMode = 224;
        internal const int TransactionSE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes = 225;
        internal const int TransactionSE4750_GetUPCCompositeMode = 226;
        internal const int TransactionSE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes = 227;
        /// <summary>
        /// MicroPDF Code 128 emulation: 228 (set) and 229 (get).
        /// </summary>
        internal const int TransactionSE4750_SetMicroPDFCode128Emulation = 228;
        internal const int TransactionSE4750_GetMicroPDFCode128Emulation = 229;
        /// <summary>
        /// The 2D inverse and mirror settings: Data Matrix uses two setters followed by two getters
        /// (230 to 233), while QR, Aztec and Han Xin are single set/get pairs at 234 to 239.
        /// </summary>
        internal const int TransactionSE4750_SetDataMatrixInverse = 230;
        internal const int TransactionSE4750_SetDataMatrixDecodeMirrorImage = 231;
        internal const int TransactionSE4750_GetDataMatrixInverse = 232;
        internal const int TransactionSE4750_GetDataMatrixDecodeMirrorImage = 233;
        internal const int TransactionSE4750_SetQRInverse = 234;
        internal const int TransactionSE4750_GetQRInverse = 235;
        internal const int TransactionSE4750_SetAztecInverse = 236;
        internal const int TransactionSE4750_GetAztecInverse = 237;
        internal const int TransactionSE4750_SetHanXinInverse = 238;
        internal const int TransactionSE4750_GetHanXinInverse = 239;
        /// <summary>
        /// The last SE4750 group has four setters (240 to 243) and their four getters (244 to 247)
        /// in the same order, an offset of 4. The illumination current limit, for example, is 243
        /// to set and 247 to read. Code 247 closes the SE4750 block.
        /// </summary>
        internal const int TransactionSE4750_SetRedundancyLevel = 240;
        internal const int TransactionSE4750_SetSecurityLevel = 241;
        internal const int TransactionSE4750_SetIntercharacterGapSize = 242;
        internal const int TransactionSE4750_SetIlluminationCurrentLimit = 243;
        internal const int TransactionSE4750_GetRedundancyLevel = 244;
        internal const int TransactionSE4750_GetSecurityLevel = 245;
        internal const int TransactionSE4750_GetIntercharacterGapSize = 246;
        internal const int TransactionSE4750_GetIlluminationCurrentLimit = 247;
        /// <summary>
        /// Export, import and default settings (248 to 250) carry no prefix even though they sit
        /// between the SE4750 and N4313 blocks. Code that groups by prefix must not assume that all
        /// unprefixed codes form one contiguous range.
        /// </summary>
        internal const int TransactionExportSetting = 248;
        internal const int TransactionImportSetting = 249;
        internal const int TransactionDefaultSetting = 250;
        /// <summary>
        /// The N4313 block covers 251 to 499, which is 249 codes. It starts with two argument-free
        /// actions, resume (251) and pause (252). Unlike the SE engines, N4313 expresses lengths as
        /// min and max values rather than Length1 and Length2.
        /// </summary>
        internal const int TransactionN4313_ResumeModule = 251;
        internal const int TransactionN4313_PauseModule = 252;
        /// <summary>
        /// China Post: setters 253 to 255 and getters 256 to 258, an offset of 3, covering
        /// redundancy, min length and max length.
        /// </summary>
        internal const int TransactionN4313_SetChinaPostRedundancy = 253;
        internal const int TransactionN4313_SetChinaPostMinLength = 254;
        internal const int TransactionN4313_SetChinaPostMaxLength = 255;
        internal const int TransactionN4313_GetChinaPostRedundancy = 256;
        internal const int TransactionN4313_GetChinaPostMinLength = 257;
        internal const int TransactionN4313_GetChinaPostMaxLength = 258;
        /// <summary>
        /// N4313 Codabar: six setters (259 to 264) followed by six getters (265 to 270), an offset
        /// of 6.
        /// </summary>
        internal const int TransactionN4313_SetCodabarTransmitStartStopChar = 259;
        internal const int TransactionN4313_SetCodabarCheckChar = 260;
        internal const int TransactionN4313_SetCodabarConcatenation = 261;
        internal const int TransactionN4313_SetCodabarRedundancy = 262;
        internal const int TransactionN4313_SetCodabarMinLength = 263;
        internal const int TransactionN4313_SetCodabarMaxLength = 264;
        internal const int TransactionN4313_GetCodabarTransmitStartStopChar = 265;
        internal const int TransactionN4313_GetCodabarCheckChar = 266;
        internal const int TransactionN4313_GetCodabarConcatenation = 267;
        internal const int TransactionN4313_GetCodabarRedundancy = 268;
        internal const int TransactionN4313_GetCodabarMinLength = 269;
        internal const int TransactionN4313_GetCodabarMaxLength = 270;
        /// <summary>
        /// Code 11: setters 271 to 274 and getters 275 to 278, an offset of 4. The getter for
        /// CheckDigitRequired is named TransactionN4313_GetCode11SetCode11CheckDigitRequired (275).
        /// </summary>
        internal const int TransactionN4313_SetCode11CheckDigitRequired = 271;
        internal const int TransactionN4313_SetCode11Redundancy = 272;
        internal const int TransactionN4313_SetCode11MinLength = 273;
        internal const int TransactionN4313_SetCode11MaxLength = 274;
        internal const int TransactionN4313_GetCode11SetCode11CheckDigitRequired = 275;
        internal const int TransactionN4313_GetCode11Redundancy = 276;
        internal const int TransactionN4313_GetCode11MinLength = 277;
        internal const int TransactionN4313_GetCode11MaxLength = 278;
        /// <summary>
        /// Code 39: six setters (279 to 284) and six getters (285 to 290), an offset of 6.
        /// FullASCII, for example, is 284 to set and 290 to read.
        /// </summary>
        internal const int TransactionN4313_SetCode39TransmitStartStopChar = 279;
        internal const int TransactionN4313_SetCode39CheckChar = 280;
        internal const int TransactionN4313_SetCode39Redundancy = 281;
        internal const int TransactionN4313_SetCode39MinLength = 282;
        internal const int TransactionN4313_SetCode39MaxLength = 283;
        internal const int TransactionN4313_SetCode39FullASCII = 284;
        internal const int TransactionN4313_GetCode39TransmitStartStopChar = 285;
        internal const int TransactionN4313_GetCode39CheckChar = 286;
        internal const int TransactionN4313_GetCode39Redundancy = 287;
        internal const int TransactionN4313_GetCode39MinLength = 288;
        internal const int TransactionN4313_GetCode39MaxLength = 289;
        internal const int TransactionN4313_GetCode39FullASCII = 290;
        /// <summary>
        /// Code 93: setters 291 to 293 and getters 294 to 296, an offset of 3.
        /// </summary>
        internal const int TransactionN4313_SetCode93Redundancy = 291;
        internal const int TransactionN4313_SetCode93MinLength = 292;
        internal const int TransactionN4313_SetCode93MaxLength = 293;
        internal const int TransactionN4313_GetCode93Redundancy = 294;
        internal const int TransactionN4313_GetCode93MinLength = 295;
        internal const int TransactionN4313_GetCode93MaxLength = 296;
        /// <summary>
        /// Code 128: setters 297 to 300 and getters 301 to 304, an offset of 4.
        /// </summary>
        internal const int TransactionN4313_SetCode128GroupSeparatorOutput = 297;
        internal const int TransactionN4313_SetCode128Redundancy = 298;
        internal const int TransactionN4313_SetCode128MinLength = 299;
        internal const int TransactionN4313_SetCode128MaxLength = 300;
        internal const int TransactionN4313_GetCode128GroupSeparatorOutput = 301;
        internal const int TransactionN4313_GetCode128Redundancy = 302;
        internal const int TransactionN4313_GetCode128MinLength = 303;
        internal const int TransactionN4313_GetCode128MaxLength = 304;
        /// <summary>
        /// EAN-8: six setters (305 to 310) and six getters (311 to 316), an offset of 6.
        /// </summary>
        internal const int TransactionN4313_SetEAN8CheckDigit = 305;
        internal const int TransactionN4313_SetEAN8_2CheckAddenda = 306;
        internal const int TransactionN4313_SetEAN8_5CheckAddenda = 307;
        internal const int TransactionN4313_SetEAN8AddendaRequired = 308;
        internal const int TransactionN4313_SetEAN8AddendaSeparator = 309;
        internal const int TransactionN4313_SetEAN8Redundancy = 310;
        internal const int TransactionN4313_GetEAN8CheckDigit = 311;
        internal const int TransactionN4313_GetEAN8_2CheckAddenda = 312;
        internal const int TransactionN4313_GetEAN8_5CheckAddenda = 313;
        internal const int TransactionN4313_GetEAN8AddendaRequired = 314;
        internal const int TransactionN4313_GetEAN8AddendaSeparator = 315;
        internal const int TransactionN4313_GetEAN8Redundancy = 316;
        /// <summary>
        /// EAN-13 is the one N4313 group where a single fixed offset does not hold. It has 19
        /// setters (317 to 335) but 18 getters (336 to 353), and the getter list skips ISBNReformat
        /// (333). The offset is therefore 19 through ISBNConvertTo13Digit (332 set, 351 get) and 18
        /// for the ISSN pair (334/352 and 335/353).
        /// </summary>
        internal const int TransactionN4313_SetEAN13CheckDigit = 317;
        internal const int TransactionN4313_SetEAN13_2CheckAddenda = 318;
        internal const int TransactionN4313_SetEAN13_5CheckAddenda = 319;
        internal const int TransactionN4313_SetEAN13AddendaRequired = 320;
        internal const int TransactionN4313_SetEAN13BeginningWith2AddendaRequired = 321;
        internal const int TransactionN4313_SetEAN13BeginningWith290AddendaRequired = 322;
        internal const int TransactionN4313_SetEAN13BeginningWith378_379AddendaRequired = 323;
        internal const int TransactionN4313_SetEAN13BeginningWith414_419AddendaRequired = 324;
        internal const int TransactionN4313_SetEAN13BeginningWith434_439AddendaRequired = 325;
        internal const int TransactionN4313_SetEAN13BeginningWith977AddendaRequired = 326;
        internal const int TransactionN4313_SetEAN13BeginningWith978AddendaRequired = 327;
        internal const int TransactionN4313_SetEAN13BeginningWith979AddendaRequired = 328;
        internal const int TransactionN4313_SetEAN13AddendaSeparator = 329;
        internal const int TransactionN4313_SetEAN13Redundancy = 330;
        internal const int TransactionN4313_SetEAN13ISBNTranslate = 331;
        internal const int TransactionN4313_SetEAN13ISBNConvertTo13Digit = 332;
        internal const int TransactionN4313_SetEAN13ISBNReformat = 333;
        internal const int TransactionN4313_SetEAN13ISSNTranslate = 334;
        internal const int TransactionN4313_SetEAN13ISSNReformat = 335;
        internal const int TransactionN4313_GetEAN13CheckDigit = 336;
        internal const int TransactionN4313_GetEAN13_2CheckAddenda = 337;
        internal const int TransactionN4313_GetEAN13_5CheckAddenda = 338;
        internal const int TransactionN4313_GetEAN13AddendaRequired = 339;
        internal const int TransactionN4313_GetEAN13BeginningWith2AddendaRequired = 340;
        internal const int TransactionN4313_GetEAN13BeginningWith290AddendaRequired = 341;
        internal const int TransactionN4313_GetEAN13BeginningWith378_379AddendaRequired = 342;
        internal const int TransactionN4313_GetEAN13BeginningWith414_419AddendaRequired = 343;
        internal const int TransactionN4313_GetEAN13BeginningWith434_439AddendaRequired = 344;
        internal const int TransactionN4313_GetEAN13BeginningWith977AddendaRequired = 345;
        internal const int TransactionN4313_GetEAN13BeginningWith978AddendaRequired = 346;
        internal const int TransactionN4313_GetEAN13BeginningWith979AddendaRequired = 347;
        internal const int TransactionN4313_GetEAN13AddendaSeparator = 348;
        internal const int TransactionN4313_GetEAN13Redundancy = 349;
        internal const int TransactionN4313_GetEAN13ISBNTranslate = 350;
        internal const int TransactionN4313_GetEAN13ISBNConvertTo13Digit = 351;
        internal const int TransactionN4313_GetEAN13ISSNTranslate = 352;
        internal const int TransactionN4313_GetEAN13ISSNReformat = 353;
        /// <summary>
        /// GS1-128: setters 354 to 357 and getters 358 to 361, an offset of 4. Application
        /// identifier parsing is an int (354/358).
        /// </summary>
        internal const int TransactionN4313_SetGS1_128ApplicationIdentifierParsing = 354;
        internal const int TransactionN4313_SetGS1_128Redundancy = 355;
        internal const int TransactionN4313_SetGS1_128MinLength = 356;
        internal const int TransactionN4313_SetGS1_128MaxLength = 357;
        internal const int TransactionN4313_GetGS1_128ApplicationIdentifierParsing = 358;
        internal const int TransactionN4313_GetGS1_128Redundancy = 359;
        internal const int TransactionN4313_GetGS1_128MinLength = 360;
        internal const int TransactionN4313_GetGS1_128MaxLength = 361;
        /// <summary>
        /// GS1 DataBar Expanded: setters 362 to 364 and getters 365 to 367. The names mix the
        /// spellings GS1Databar and GS1_Databar, for example SetGS1DatabarExpandedRedundancy (362)
        /// and GetGS1_DatabarExpandedRedundancy (365), so search for both forms.
        /// </summary>
        internal const int TransactionN4313_SetGS1DatabarExpandedRedundancy = 362;
        internal const int TransactionN4313_SetGS1_DatabarExpandedMinLength = 363;
        internal const int TransactionN4313_SetGS1_DatabarExpandedMaxLength = 364;
        internal const int TransactionN4313_GetGS1_DatabarExpandedRedundancy = 365;
        internal const int TransactionN4313_GetGS1_DatabarExpandedMinLength = 366;
        internal const int TransactionN4313_GetGS1_DatabarExpandedMaxLength = 367;
        /// <summary>
        /// DataBar Limited (368/369) and DataBar Omnidirectional (370/371) each have only a
        /// redundancy pair, ordered set then get.
        /// </summary>
        internal const int TransactionN4313_SetGS1DatabarLimitedRedundancy = 368;
        internal const int TransactionN4313_GetGS1_DatabarLimitedRedundancy = 369;
        internal const int TransactionN4313_SetGS1DatabarOmnidirectionalRedundancy = 370;
        internal const int TransactionN4313_GetGS1_DatabarOmnidirectionalRedundancy = 371;
        /// <summary>
        /// N4313 Interleaved 2 of 5: six setters (372 to 377) and six getters (378 to 383), an
        /// offset of 6.
        /// </summary>
        internal const int TransactionN4313_SetInterleaved2of5FollettFormatting = 372;
        internal const int TransactionN4313_SetInterleaved2of5NULLCharacters = 373;
        internal const int TransactionN4313_SetInterleaved2of5CheckDigit = 374;
        internal const int TransactionN4313_SetInterleaved2of5Redundancy = 375;
        internal const int TransactionN4313_SetInterleaved2of5MinLength = 376;
        internal const int TransactionN4313_SetInterleaved2of5MaxLength = 377;
        internal const int TransactionN4313_GetInterleaved2of5FollettFormatting = 378;
        internal const int TransactionN4313_GetInterleaved2of5NULLCharacters = 379;
        internal const int TransactionN4313_GetInterleaved2of5CheckDigit = 380;
        internal const int TransactionN4313_GetInterleaved2of5Redundancy = 381;
        internal const int TransactionN4313_GetInterleaved2of5MinLength = 382;
        internal const int TransactionN4313_GetInterleaved2of5MaxLength = 383;
        /// <summary>
        /// ISBT 128: ten setters (384 to 393) and ten getters (394 to 403), an offset of 10. The
        /// four user-defined identifier setters sit at 386 to 389, and their getters at 396 to 399.
        /// </summary>
        internal const int TransactionN4313_SetISBT128PredefinedConcatenatioSequences = 384;
        internal const int TransactionN4313_SetISBT128PredefinedConcatenationSequencesOnOff = 385;
        internal const int TransactionN4313_SetISBT128UserDefinedConcatenationSequences1stLeftIdent = 386;
        internal const int TransactionN4313_SetISBT128UserDefinedConcatenationSequences2ndLeftIdent = 387;
        internal const int TransactionN4313_SetISBT128UserDefinedConcatenationSequences1stRightIdent = 388;
        internal const int TransactionN4313_SetISBT128UserDefinedConcatenationSequences2ndRightIdent = 389;
        internal const int TransactionN4313_SetISBT128UserDefinedConcatenationSequencesOnOff = 390;
        internal const int TransactionN4313_SetISBT128ContentVerification = 391;
        internal const int TransactionN4313_SetISBT128TransmitIdentifiers = 392;
        internal const int TransactionN4313_SetISBT128FlagConversion = 393;
        internal const int TransactionN4313_GetISBT128PredefinedConcatenatioSequences = 394;
        internal const int TransactionN4313_GetISBT128PredefinedConcatenationSequencesOnOff = 395;
        internal const int TransactionN4313_GetISBT128UserDefinedConcatenationSequences1stLeftIdent = 396;
        internal const int TransactionN4313_GetISBT128UserDefinedConcatenationSequences2ndLeftIdent = 397;
        internal const int TransactionN4313_GetISBT128UserDefinedConcatenationSequences1stRightIdent = 398;
        internal const int TransactionN4313_GetISBT128UserDefinedConcatenationSequences2ndRightIdent = 399;
        internal const int TransactionN4313_GetISBT128UserDefinedConcatenationSequencesOnOff = 400;
        internal const int TransactionN4313_GetISBT128ContentVerification = 401;
        internal const int TransactionN4313_GetISBT128TransmitIdentifiers = 402;
        internal const int TransactionN4313_GetISBT128FlagConversion = 403;
        /// <summary>
        /// From 404 to 435, four symbologies share one shape: redundancy, min length, max length
        /// and a check setting as four setters, then the same four getters, an offset of 4. The
        /// ranges are Matrix 2 of 5 (404 to 411), MSI (412 to 419), NEC 2 of 5 (420 to 427) and
        /// Plessy (428 to 435).
        /// </summary>
        internal const int TransactionN4313_SetMatrix2of5Redundancy = 404;
        internal const int TransactionN4313_SetMatrix2of5MinLength = 405;
        internal const int TransactionN4313_SetMatrix2of5MaxLength = 406;
        internal const int TransactionN4313_SetMatrix2of5CheckChar = 407;
        internal const int TransactionN4313_GetMatrix2of5Redundancy = 408;
        internal const int TransactionN4313_GetMatrix2of5MinLength = 409;
        internal const int TransactionN4313_GetMatrix2of5MaxLength = 410;
        internal const int TransactionN4313_GetMatrix2of5CheckChar = 411;
        internal const int TransactionN4313_SetMSIRedundancy = 412;
        internal const int TransactionN4313_SetMSIMinLength = 413;
        internal const int TransactionN4313_SetMSIMaxLength = 414;
        internal const int TransactionN4313_SetMSICheckChar = 415;
        internal const int TransactionN4313_GetMSIRedundancy = 416;
        internal const int TransactionN4313_GetMSIMinLength = 417;
        internal const int TransactionN4313_GetMSIMaxLength = 418;
        internal const int TransactionN4313_GetMSICheckChar = 419;
        internal const int TransactionN4313_SetNEC2of5Redundancy = 420;
        internal const int TransactionN4313_SetNEC2of5MinLength = 421;
        internal const int TransactionN4313_SetNEC2of5MaxLength = 422;
        internal const int TransactionN4313_SetNEC2of5CheckDigit = 423;
        internal const int TransactionN4313_GetNEC2of5Redundancy = 424;
        internal const int TransactionN4313_GetNEC2of5MinLength = 425;
        internal const int TransactionN4313_GetNEC2of5MaxLength = 426;
        internal const int TransactionN4313_GetNEC2of5CheckDigit = 427;
        internal const int TransactionN4313_SetPlessyRedundancy = 428;
        internal const int TransactionN4313_SetPlessyMinLength = 429;
        internal const int TransactionN4313_SetPlessyMaxLength = 430;
        internal const int TransactionN4313_SetPlessyCheckChar = 431;
        internal const int TransactionN4313_GetPlessyRedundancy = 432;
        internal const int TransactionN4313_GetPlessyMinLength = 433;
        internal const int TransactionN4313_GetPlessyMaxLength = 434;
        internal const int TransactionN4313_GetPlessyCheckChar = 435;
        /// <summary>
        /// Straight 2 of 5 IATA (436 to 441) and Industrial (442 to 447) each have three setters
        /// followed by three getters, an offset of 3.
        /// </summary>
        internal const int TransactionN4313_SetStraight2of5IATARedundancy = 436;
        internal const int TransactionN4313_SetStraight2of5IATAMinLength = 437;
        internal const int TransactionN4313_SetStraight2of5IATAMaxLength = 438;
        internal const int TransactionN4313_GetStraight2of5IATARedundancy = 439;
        internal const int TransactionN4313_GetStraight2of5IATAMinLength = 440;
        internal const int TransactionN4313_GetStraight2of5IATAMaxLength = 441;
        internal const int TransactionN4313_SetStraight2of5IndustrialRedundancy = 442;
        internal const int TransactionN4313_SetStraight2of5IndustrialMinLength = 443;
        internal const int TransactionN4313_SetStraight2of5IndustrialMaxLength = 444;
        internal const int TransactionN4313_GetStraight2of5IndustrialRedundancy = 445;
        internal const int TransactionN4313_GetStraight2of5IndustrialMinLength = 446;
        internal const int TransactionN4313_GetStraight2of5IndustrialMaxLength = 447;
        /// <summary>
        /// Telepen: four setters (448 to 451) and four getters (452 to 455), an offset of 4.
        /// Trioptic has only a redundancy pair, at 456/457.
        /// </summary>
        internal const int TransactionN4313_SetTelepenOutput = 448;
        internal const int TransactionN4313_SetTelepenRedundancy = 449;
        internal const int TransactionN4313_SetTelepenMinLength = 450;
        internal const int TransactionN4313_SetTelepenMaxLength = 451;
        internal const int TransactionN4313_GetTelepenOutput = 452;
        internal const int TransactionN4313_GetTelepenRedundancy = 453;
        internal const int TransactionN4313_GetTelepenMinLength = 454;
        internal const int TransactionN4313_GetTelepenMaxLength = 455;
        internal const int TransactionN4313_SetTriopticCodeRedundancy = 456;
        internal const int TransactionN4313_GetTriopticCodeRedundancy = 457;
        /// <summary>
        /// UPC-A: twelve setters (458 to 469) and twelve getters (470 to 481), an offset of 12.
        /// ConvertUPCAtoEAN13, for example, is 458 to set and 470 to read.
        /// </summary>
        internal const int TransactionN4313_SetUPCAConvertUPCAtoEAN13 = 458;
        internal const int TransactionN4313_SetUPCANumberSystem = 459;
        internal const int TransactionN4313_SetUPCACheckDigit = 460;
        internal const int TransactionN4313_SetUPCA2DigitAddenda = 461;
        internal const int TransactionN4313_SetUPCA5DigitAddenda = 462;
        internal const int TransactionN4313_SetUPCAAddendaRequired = 463;
        internal const int TransactionN4313_SetUPCAAddendaSeparator = 464;
        internal const int TransactionN4313_SetUPCARedundancy = 465;
        internal const int TransactionN4313_SetUPCA_EAN13withExtendedCouponCode = 466;
        internal const int TransactionN4313_SetUPCA_Code128CouponCodeOutput = 467;
        internal const int TransactionN4313_SetUPCA_NumberSystem4AddendaRequired = 468;
        internal const int TransactionN4313_SetUPCA_NumberSystem5AddendaRequired = 469;
        internal const int TransactionN4313_GetUPCAConvertUPCAtoEAN13 = 470;
        internal const int TransactionN4313_GetUPCANumberSystem = 471;
        internal const int TransactionN4313_GetUPCACheckDigit = 472;
        internal const int TransactionN4313_GetUPCA2DigitAddenda = 473;
        internal const int TransactionN4313_GetUPCA5DigitAddenda = 474;
        internal const int TransactionN4313_GetUPCAAddendaRequired = 475;
        internal const int TransactionN4313_GetUPCAAddendaSeparator = 476;
        internal const int TransactionN4313_GetUPCARedundancy = 477;
        internal const int TransactionN4313_GetUPCA_EAN13withExtendedCouponCode = 478;
        internal const int TransactionN4313_GetUPCA_Code128CouponCodeOutput = 479;
        internal const int TransactionN4313_GetUPCA_NumberSystem4AddendaRequired = 480;
        internal const int TransactionN4313_GetUPCA_NumberSystem5AddendaRequired = 481;
        /// <summary>
        /// UPC-E0: nine setters (482 to 490) and nine getters (491 to 499), an offset of 9. Code
        /// 499 closes the N4313 block.
        /// </summary>
        internal const int TransactionN4313_SetUPCE0Expand = 482;
        internal const int TransactionN4313_SetUPCE0NumberSystem = 483;
        internal const int TransactionN4313_SetUPCE0CheckDigit = 484;
        internal const int TransactionN4313_SetUPCE0LeadingZero = 485;
        internal const int TransactionN4313_SetUPCE0_2DigitAddenda = 486;
        internal const int TransactionN4313_SetUPCE0_5DigitAddenda = 487;
        internal const int TransactionN4313_SetUPCE0AddendaRequired = 488;
        internal const int TransactionN4313_SetUPCE0AddendaSeparator = 489;
        internal const int TransactionN4313_SetUPCE0Redundancy = 490;
        internal const int TransactionN4313_GetUPCE0Expand = 491;
        internal const int TransactionN4313_GetUPCE0NumberSystem = 492;
        internal const int TransactionN4313_GetUPCE0CheckDigit = 493;
        internal const int TransactionN4313_GetUPCE0LeadingZero = 494;
        internal const int TransactionN4313_GetUPCE0_2DigitAddenda = 495;
        internal const int TransactionN4313_GetUPCE0_5DigitAddenda = 496;
        internal const int TransactionN4313_GetUPCE0AddendaRequired = 497;
        internal const int TransactionN4313_GetUPCE0AddendaSeparator = 498;
        internal const int TransactionN4313_GetUPCE0Redundancy = 499;
        /// <summary>
        /// The SE655 block covers 500 to 622, which is 123 codes, and opens with the Bookland ISBN
        /// format pair (500/501). The SE965 block later repeats this layout name for name, 299
        /// codes higher.
        /// </summary>
        internal const int TransactionSE655_SetBooklandISBNFormat = 500;
        internal const int TransactionSE655_GetBooklandISBNFormat = 501;
        /// <summary>
        /// SE655 Codabar: five setters (502 to 506) and five getters (507 to 511), an offset of 5.
        /// That is one member more than the SE4750 Codabar group, because of the upper or lower
        /// case start/stop detection setting at 506/511.
        /// </summary>
        internal const int TransactionSE655_SetCodabarLength1 = 502;
        internal const int TransactionSE655_SetCodabarLength2 = 503;
        internal const int TransactionSE655_SetCodabarCLSIEditing = 504;
        internal const int TransactionSE655_SetCodabarNOTISEditing = 505;
        internal const int TransactionSE655_SetCodabarUpperOrLowerCaseStartStopCharactersDetection = 506;
        internal const int TransactionSE655_GetCodabarLength1 = 507;
        internal const int TransactionSE655_GetCodabarLength2 = 508;
        internal const int TransactionSE655_GetCodabarCLSIEditing = 509;
        internal const int TransactionSE655_GetCodabarNOTISEditing = 510;
        internal const int TransactionSE655_GetCodabarUpperOrLowerCaseStartStopCharactersDetection = 511;
        /// <summary>
        /// Code 11: setters 512 to 515 and getters 516 to 519, an offset of 4.
        /// </summary>
        internal const int TransactionSE655_SetCode11Length1 = 512;
        internal const int TransactionSE655_SetCode11Length2 = 513;
        internal const int TransactionSE655_SetCode11CheckDigitVerification = 514;
        internal const int TransactionSE655_SetCode11TransmitCheckDigit = 515;
        internal const int TransactionSE655_GetCode11Length1 = 516;
        internal const int TransactionSE655_GetCode11Length2 = 517;
        internal const int TransactionSE655_GetCode11CheckDigitVerification = 518;
        internal const int TransactionSE655_GetCode11TransmitCheckDigit = 519;
        /// <summary>
        /// The Code 128 lengths are set at 520/521 and read at 522/523.
        /// </summary>
        internal const int TransactionSE655_SetCode128Length1 = 520;
        internal const int TransactionSE655_SetCode128Length2 = 521;
        internal const int TransactionSE655_GetCode128Length1 = 522;
        internal const int TransactionSE655_GetCode128Length2 = 523;
        /// <summary>
        /// Code 39: five setters (524 to 528) and five getters (529 to 533), an offset of 5.
        /// </summary>
        internal const int TransactionSE655_SetCode39Length1 = 524;
        internal const int TransactionSE655_SetCode39Length2 = 525;
        internal const int TransactionSE655_SetCode39CheckDigitVerification = 526;
        internal const int TransactionSE655_SetCode39TransmitCheckDigit = 527;
        internal const int TransactionSE655_SetCode39FullAsciiConversion = 528;
        internal const int TransactionSE655_GetCode39Length1 = 529;
        internal const int TransactionSE655_GetCode39Length2 = 530;
        internal const int TransactionSE655_GetCode39CheckDigitVerification = 531;
        internal const int TransactionSE655_GetCode39TransmitCheckDigit = 532;
        internal const int TransactionSE655_GetCode39FullAsciiConversion = 533;
        /// <summary>
        /// Code 32 conversion and prefix: set at 534/535 and read at 536/537.
        /// </summary>
        internal const int TransactionSE655_SetCode32ConvertCode39ToCode32 = 534;
        internal const int TransactionSE655_SetCode32Prefix = 535;
        internal const int TransactionSE655_GetCode32ConvertCode39ToCode32 = 536;
        internal const int TransactionSE655_GetCode32Prefix = 537;
        /// <summary>
        /// The Code 93 lengths (538 to 541) and Discrete 2 of 5 lengths (542 to 545) each have two
        /// setters followed by two getters.
        /// </summary>
        internal const int TransactionSE655_SetCode93Length1 = 538;
        internal const int TransactionSE655_SetCode93Length2 = 539;
        internal const int TransactionSE655_GetCode93Length1 = 540;
        internal const int TransactionSE655_GetCode93Length2 = 541;
        internal const int TransactionSE655_SetDiscrete2of5Length1 = 542;
        internal const int TransactionSE655_SetDiscrete2of5Length2 = 543;
        internal const int TransactionSE655_GetDiscrete2of5Length1 = 544;
        internal const int TransactionSE655_GetDiscrete2of5Length2 = 545;
        /// <summary>
        /// UPC/EAN: sixteen setters (546 to 561) and sixteen getters (562 to 577) in the same
        /// order, an offset of 16. The security level, for example, is 558 to set and 574 to read.
        /// </summary>
        internal const int TransactionSE655_SetUPCEANDecodeSupplementals = 546;
        internal const int TransactionSE655_SetUPCEANDecodeSupplementalsRedundancy = 547;
        internal const int TransactionSE655_SetUPCEANSupplementalAIMIDformat = 548;
        internal const int TransactionSE655_SetUPCEANTransmitUPCACheckDigit = 549;
        internal const int TransactionSE655_SetUPCEANTransmitUPCECheckDigit = 550;
        internal const int TransactionSE655_SetUPCEANTransmitUPCE1CheckDigit = 551;
        internal const int TransactionSE655_SetUPCEANUPCAPreamble = 552;
        internal const int TransactionSE655_SetUPCEANUPCEPreamble = 553;
        internal const int TransactionSE655_SetUPCEANUPCE1Preamble = 554;
        internal const int TransactionSE655_SetUPCEANConvertUPCEToA = 555;
        internal const int TransactionSE655_SetUPCEANConvertUPCE1ToA = 556;
        internal const int TransactionSE655_SetUPCEANEAN8ZeroExtend = 557;
        internal const int TransactionSE655_SetUPCEANSecurityLevel = 558;
        internal const int TransactionSE655_SetUPCEANUCCCouponExtendedCode = 559;
        internal const int TransactionSE655_SetUPCEANCouponReport = 560;
        internal const int TransactionSE655_SetUPCEANISSNEAN = 561;
        internal const int TransactionSE655_GetUPCEANDecodeSupplementals = 562;
        internal const int TransactionSE655_GetUPCEANDecodeSupplementalsRedundancy = 563;
        internal const int TransactionSE655_GetUPCEANSupplementalAIMIDformat = 564;
        internal const int TransactionSE655_GetUPCEANTransmitUPCACheckDigit = 565;
        internal const int TransactionSE655_GetUPCEANTransmitUPCECheckDigit = 566;
        internal const int TransactionSE655_GetUPCEANTransmitUPCE1CheckDigit = 567;
        internal const int TransactionSE655_GetUPCEANUPCAPreamble = 568;
        internal const int TransactionSE655_GetUPCEANUPCEPreamble = 569;
        internal const int TransactionSE655_GetUPCEANUPCE1Preamble = 570;
        internal const int TransactionSE655_GetUPCEANConvertUPCEToA = 571;
        internal const int TransactionSE655_GetUPCEANConvertUPCE1ToA = 572;
        internal const int TransactionSE655_GetUPCEANEAN8ZeroExtend = 573;
        internal const int TransactionSE655_GetUPCEANSecurityLevel = 574;
        internal const int TransactionSE655_GetUPCEANUCCCouponExtendedCode = 575;
        internal const int TransactionSE655_GetUPCEANCouponReport = 576;
        internal const int TransactionSE655_GetUPCEANISSNEAN = 577;
        /// <summary>
        /// DataBar to UPC/EAN conversion: 578 (set) and 579 (get).
        /// </summary>
        internal const int TransactionSE655_SetGS1DatabarConvertToUPCEAN = 578;
        internal const int TransactionSE655_GetGS1DatabarConvertToUPCEAN = 579;
        internal const int TransactionSE655_SetInterleaved2of5Length1 = 580;
        internal const int TransactionSE655_SetInterleaved2of5Length2 = 581;
        internal const int TransactionSE655_SetInterleaved2of5CheckDigitVerification = 582;
        internal const int TransactionSE655_SetInterleaved2of5TransmitCheckDigit = 583;
        /// <summary>
        /// Interleaved 2 of 5: setters 580 to 584 and getters 585 to 589, an offset of 5.
        /// </summary>
        internal const int TransactionSE655_SetInterleaved2of5ConvertI2of5ToEAN13 = 584;
        internal const int TransactionSE655_GetInterleaved2of5Length1 = 585;
        internal const int TransactionSE655_GetInterleaved2of5Length2 = 586;
        internal const int TransactionSE655_GetInterleaved2of5CheckDigitVerification = 587;
        internal const int TransactionSE655_GetInterleaved2of5TransmitCheckDigit = 588;
        internal const int TransactionSE655_GetInterleaved2of5ConvertI2of5ToEAN13 = 589;
        /// <summary>
        /// ISBT 128: setters 590 to 592 and getters 593 to 595, an offset of 3.
        /// </summary>
        internal const int TransactionSE655_SetISBT128Concatenation = 590;
        internal const int TransactionSE655_SetISBT128CheckISBTTable = 591;
        internal const int TransactionSE655_SetISBT128ConcatenationRedundancy = 592;
        internal const int TransactionSE655_GetISBT128Concatenation = 593;
        internal const int TransactionSE655_GetISBT128CheckISBTTable = 594;
        internal const int TransactionSE655_GetISBT128ConcatenationRedundancy = 595;
        /// <summary>
        /// Matrix 2 of 5: setters 596 to 600 and getters 601 to 605, an offset of 5. The Length1
        /// getter again uses the ILength1 spelling (601).
        /// </summary>
        internal const int TransactionSE655_SetMatrix2of5Length1 = 596;
        internal const int TransactionSE655_SetMatrix2of5Length2 = 597;
        internal const int TransactionSE655_SetMatrix2of5Redundancy = 598;
        internal const int TransactionSE655_SetMatrix2of5CheckDigit = 599;
        internal const int TransactionSE655_SetMatrix2of5TransmitCheckDigit = 600;
        internal const int TransactionSE655_GetMatrix2of5ILength1 = 601;
        internal const int TransactionSE655_GetMatrix2of5Length2 = 602;
        internal const int TransactionSE655_GetMatrix2of5Redundancy = 603;
        internal const int TransactionSE655_GetMatrix2of5CheckDigit = 604;
        internal const int TransactionSE655_GetMatrix2of5TransmitCheckDigit = 605;
        /// <summary>
        /// MSI: setters 606 to 610 and getters 611 to 615, an offset of 5.
        /// </summary>
        internal const int TransactionSE655_SetMSILength1 = 606;
        internal const int TransactionSE655_SetMSILength2 = 607;
        internal const int TransactionSE655_SetMSICheckDigit = 608;
        internal const int TransactionSE655_SetMSITransmitCheckDigit = 609;
        internal const int TransactionSE655_SetMSICheckDigitAlgorithm = 610;
        internal const int TransactionSE655_GetMSILength1 = 611;
        internal const int TransactionSE655_GetMSILength2 = 612;
        internal const int TransactionSE655_GetMSICheckDigit = 613;
        internal const int TransactionSE655_GetMSITransmitCheckDigit = 614;
        internal const int TransactionSE655_GetMSICheckDigitAlgorithm = 615;
        /// <summary>
        /// Inverse 1D (616/617) and the linear security level (618/619) are simple set/get pairs.
        /// </summary>
        internal const int TransactionSE655_SetInverse1D = 616;
        internal const int TransactionSE655_GetInverse1D = 617;
        internal const int TransactionSE655_SetLinearSecurityLevel = 618;
        internal const int TransactionSE655_GetLinearSecurityLevel = 619;
        /// <summary>
        /// ResetModule (620) is an action without arguments. The transmit code ID pair follows at
        /// 621/622 and ends the SE655 block.
        /// </summary>
        internal const int TransactionSE655_ResetModule = 620;
        internal const int TransactionSE655_SetTransmitCodeID = 621;
        internal const int TransactionSE655_GetTransmitCodeID = 622;
        /// <summary>
        /// Clear-previous-data, 623 (set) and 624 (get), is an unprefixed pair placed between the
        /// SE655 and EX25 blocks.
        /// </summary>
        internal const int TransactionSetClearPreviousData = 623;
        internal const int TransactionGetClearPreviousData = 624;
        /// <summary>
        /// The first EX25 block covers 625 to 709, which is 85 codes, and every one of them is a
        /// setter. Four more EX25 setters sit at 934 to 937, after the SE4500 codes, so a search
        /// for EX25 must cover both ranges.
        /// </summary>
        internal const int TransactionEX25_SetAztecEAN128Emulation = 625;
        internal const int TransactionEX25_SetAztecRuneUse = 626;
        internal const int TransactionEX25_SetAztecStructuredAppend = 627;
        internal const int TransactionEX25_SetAztecStructuredAppendHeaderTransmission = 628;
        internal const int TransactionEX25_SetBPOCheckDigitTransmission = 629;
        internal const int TransactionEX25_SetCodabarStartStopTransmission = 630;
        internal const int TransactionEX25_SetCodabarCheckDigitVerification = 631;
        internal const int TransactionEX25_SetCodabarCheckDigitTransmission = 632;
        internal const int TransactionEX25_SetCodabarCLSI_LibrarySystem = 633;
        internal const int TransactionEX25_SetCodabarConcatenation = 634;
        internal const int TransactionEX25_SetCodabarConcatenationMode = 635;
        internal const int TransactionEX25_SetCode11CheckDigitTransmission = 636;
        /// <summary>
        /// Code 39 takes up 637 to 644: reading range and tolerance, start/stop transmission,
        /// unconventional code, full ASCII, check digit verification, check digit transmission and
        /// the accepted start character.
        /// </summary>
        internal const int TransactionEX25_SetCode39ReadingRange = 637;
        internal const int TransactionEX25_SetCode39ReadingTolerance = 638;
        internal const int TransactionEX25_SetCode39StartStopTransmission = 639;
        internal const int TransactionEX25_SetCode39UnconventionalCode = 640;
        internal const int TransactionEX25_SetCode39FullASCIIConversion = 641;
        internal const int TransactionEX25_SetCode39CheckDigitVerification = 642;
        internal const int TransactionEX25_SetCode39CheckDigitTransmission = 643;
        internal const int TransactionEX25_SetCode39AcceptedStartCharacter = 644;
        internal const int TransactionEX25_SetCode93OutputMode = 645;
        internal const int TransactionEX25_SetCode128CheckDigitVerification = 646;
        internal const int TransactionEX25_SetGS1_128UnconventionalCode = 647;
        internal const int TransactionEX25_SetGS1_128Identifier = 648;
        internal const int TransactionEX25_SetGS1_128GTIN_Processing = 649;
        internal const int TransactionEX25_SetISBT_Concatenation = 650;
        internal const int TransactionEX25_SetISBT_ConcatenationTransmission = 651;
        /// <summary>
        /// The FNC1 separator character (652) is the first code whose method parameter is an sbyte.
        /// The addon digit security (675) and TLC39 ECI security (699) codes are the only other two
        /// with that parameter type.
        /// </summary>
        internal const int TransactionEX25_SetCode128_GS1_128_ISBT_FNC1SeparatorCharacter = 652;
        internal const int TransactionEX25_SetCode128_GS1_128_ISBT_ReadingRange = 653;
        internal const int TransactionEX25_SetCode128_GS1_128_ISBT_ReadingTolerance = 654;
        internal const int TransactionEX25_SetCode128_GS1_128_ISBT_OutputMode = 655;
        internal const int TransactionEX25_SetDataMatrixMirroredLabelsActivation = 656;
        internal const int TransactionEX25_SetDataMatrixStructuredAppend = 657;
        internal const int TransactionEX25_SetDataMatrixStructuredAppendHeaderTransmission = 658;
        internal const int TransactionEX25_SetUPCA_CheckDigitTransmission = 659;
        internal const int TransactionEX25_SetUPCA_NumberSystemTransmission = 660;
        internal const int TransactionEX25_SetUPCA_TransmittedToEAN13 = 661;
        internal const int TransactionEX25_SetUPCE_CheckDigitTransmission = 662;
        internal const int TransactionEX25_SetUPCE_NumberSystemTransmission = 663;
        internal const int TransactionEX25_SetUPCE_TransmittedToUPCA = 664;
        internal const int TransactionEX25_SetEAN13CheckDigitTransmission = 665;
        /// <summary>
        /// Reading range recurs across symbologies with a separate code each: Code 39 at 637, Code
        /// 128/GS1-128/ISBT at 653 and UPC/EAN at 676.
        /// </summary>
        internal const int TransactionEX25_SetEAN13ISBNConversion = 666;
        internal const int TransactionEX25_SetEAN13ISMNConversion = 667;
        internal const int TransactionEX25_SetEAN13ISSNConversion = 668;
        internal const int TransactionEX25_SetEAN8CheckDigitTransmission = 669;
        internal const int TransactionEX25_SetEAN8TransmittedToEAN13 = 670;
        internal const int TransactionEX25_SetUPC_EAN_GTIN_Processing = 671;
        internal const int TransactionEX25_SetUPC_EAN_AddOnDigits = 672;
        internal const int TransactionEX25_SetUPC_EAN_AddOn2 = 673;
        internal const int TransactionEX25_SetUPC_EAN_AddOn5 = 674;
        internal const int TransactionEX25_SetUPC_EAN_AddOnDigitSecurity = 675;
        internal const int TransactionEX25_SetUPC_EAN_ReadingRange = 676;
        internal const int TransactionEX25_SetGS1_Composite_UCC_GS1_128_Emulation = 677;
        internal const int TransactionEX25_SetGS1_Composite_LinearOnlyTransmissionMode = 678;
        internal const int TransactionEX25_SetInterleaved2of5ReadingTolerance = 679;
        internal const int TransactionEX25_SetInterleaved2of5CheckDigitVerification = 680;
        internal const int TransactionEX25_SetInterleaved2of5CheckDigitTransmission = 681;
        internal const int TransactionEX25_SetMatrix2of5StartStopTransmission = 682;
        internal const int TransactionEX25_SetMSICodeCheckDigitTransmission = 683;
        internal const int TransactionEX25_SetPDF417IrregularPDF = 684;
        internal const int TransactionEX25_SetPDF417StructuredAppend = 685;
        internal const int TransactionEX25_SetPDF417StructuredAppendHeaderTransmission = 686;
        internal const int TransactionEX25_SetMICROPDFCode128Emulation = 687;
        internal const int TransactionEX25_SetPlanetCheckDigitTransmission = 688;
        internal const int TransactionEX25_SetPlesseyCheckDigitTransmission = 689;
        internal const int TransactionEX25_SetPlesseyUnconventionalStop = 690;
        internal const int TransactionEX25_SetPostnetChekDigitTransmission = 691;
        internal const int TransactionEX25_SetQRCodeStructuredAppend = 692;
        internal const int TransactionEX25_SetQRCodeStructuredAppendHeaderTransmission = 693;
        internal const int TransactionEX25_SetStandard2of5Format = 694;
        internal const int TransactionEX25_SetStandard2of5CheckDigitVerification = 695;
        internal const int TransactionEX25_SetStandard2of5CheckDigitTransmission = 696;
        internal const int TransactionEX25_SetTelepenFormat = 697;
        internal const int TransactionEX25_SetTLC39LinearOnlyTransmissionMode = 698;
        internal const int TransactionEX25_SetTLC39ECI_Security = 699;
        /// <summary>
        /// Codes 700 to 709 (decoding security through lighting goal) carry no symbology name,
        /// unlike the EX25 codes before them. They end the first EX25 block.
        /// </summary>
        internal const int TransactionEX25_SetDecodingSecurity = 700;
        internal const int TransactionEX25_SetCellPhoneReading = 701;
        internal const int TransactionEX25_SetDamaged1DCodes = 702;
        internal const int TransactionEX25_SetExtensiveBarcodeSearch = 703;
        internal const int TransactionEX25_SetIlluminationLevel = 704;
        internal const int TransactionEX25_SetImageRotation = 705;
        internal const int TransactionEX25_SetImageFlip = 706;
        internal const int TransactionEX25_SetImagerDecodeMode = 707;
        internal const int TransactionEX25_SetInitial1DSearchArea = 708;
        internal const int TransactionEX25_SetLightingGoal = 709;
        /// <summary>
        /// The SE1524 block covers 710 to 794, which is 85 codes. Its Codabar group has four
        /// setters (710 to 713) and four getters (714 to 717), an offset of 4, without the case
        /// detection member that SE655 and SE965 have.
        /// </summary>
        internal const int TransactionSE1524_SetCodabarLength1 = 710;
        internal const int TransactionSE1524_SetCodabarLength2 = 711;
        internal const int TransactionSE1524_SetCodabarCLSIEditing = 712;
        internal const int TransactionSE1524_SetCodabarNOTISEditing = 713;
        internal const int TransactionSE1524_GetCodabarLength1 = 714;
        internal const int TransactionSE1524_GetCodabarLength2 = 715;
        internal const int TransactionSE1524_GetCodabarCLSIEditing = 716;
        internal const int TransactionSE1524_GetCodabarNOTISEditing = 717;
        /// <summary>
        /// Code 39: setters 718 to 722 and getters 723 to 727, an offset of 5.
        /// </summary>
        internal const int TransactionSE1524_SetCode39Length1 = 718;
        internal const int TransactionSE1524_SetCode39Length2 = 719;
        internal const int TransactionSE1524_SetCode39CheckDigitVerification = 720;
        internal const int TransactionSE1524_SetCode39TransmitCheckDigit = 721;
        internal const int TransactionSE1524_SetCode39FullAsciiConversion = 722;
        internal const int TransactionSE1524_GetCode39Length1 = 723;
        internal const int TransactionSE1524_GetCode39Length2 = 724;
        internal const int TransactionSE1524_GetCode39CheckDigitVerification = 725;
        internal const int TransactionSE1524_GetCode39TransmitCheckDigit = 726;
        internal const int TransactionSE1524_GetCode39FullAsciiConversion = 727;
        /// <summary>
        /// Code 32 (728 to 731), Code 93 (732 to 735) and Discrete 2 of 5 (736 to 739) each have
        /// two setters followed by two getters.
        /// </summary>
        internal const int TransactionSE1524_SetCode32ConvertCode39ToCode32 = 728;
        internal const int TransactionSE1524_SetCode32Prefix = 729;
        internal const int TransactionSE1524_GetCode32ConvertCode39ToCode32 = 730;
        internal const int TransactionSE1524_GetCode32Prefix = 731;
        internal const int TransactionSE1524_SetCode93Length1 = 732;
        internal const int TransactionSE1524_SetCode93Length2 = 733;
        internal const int TransactionSE1524_GetCode93Length1 = 734;
        internal const int TransactionSE1524_GetCode93Length2 = 735;
        internal const int TransactionSE1524_SetDiscrete2of5Length1 = 736;
        internal const int TransactionSE1524_SetDiscrete2of5Length2 = 737;
        internal const int TransactionSE1524_GetDiscrete2of5Length1 = 738;
        internal const int TransactionSE1524_GetDiscrete2of5Length2 = 739;
        /// <summary>
        /// SE1524 UPC/EAN has thirteen setters (740 to 752) and thirteen getters (753 to 765), an
        /// offset of 13. It has no AIM ID format, coupon report or ISSN EAN members, which is why
        /// its offset differs from the 16 used by the SE655 and SE965 groups.
        /// </summary>
        internal const int TransactionSE1524_SetUPCEANDecodeSupplementals = 740;
        internal const int TransactionSE1524_SetUPCEANDecodeSupplementalsRedundancy = 741;
        internal const int TransactionSE1524_SetUPCEANTransmitUPCACheckDigit = 742;
        internal const int TransactionSE1524_SetUPCEANTransmitUPCECheckDigit = 743;
        internal const int TransactionSE1524_SetUPCEANTransmitUPCE1CheckDigit = 744;
        internal const int TransactionSE1524_SetUPCEANUPCAPreamble = 745;
        internal const int TransactionSE1524_SetUPCEANUPCEPreamble = 746;
        internal const int TransactionSE1524_SetUPCEANUPCE1Preamble = 747;
        internal const int TransactionSE1524_SetUPCEANConvertUPCEToA = 748;
        internal const int TransactionSE1524_SetUPCEANConvertUPCE1ToA = 749;
        internal const int TransactionSE1524_SetUPCEANEAN8ZeroExtend = 750;
        internal const int TransactionSE1524_SetUPCEANSecurityLevel = 751;
        internal const int TransactionSE1524_SetUPCEANUCCCouponExtendedCode = 752;
        internal const int TransactionSE1524_GetUPCEANDecodeSupplementals = 753;
        internal const int TransactionSE1524_GetUPCEANDecodeSupplementalsRedundancy = 754;
        internal const int TransactionSE1524_GetUPCEANTransmitUPCACheckDigit = 755;
        internal const int TransactionSE1524_GetUPCEANTransmitUPCECheckDigit = 756;
        internal const int TransactionSE1524_GetUPCEANTransmitUPCE1CheckDigit = 757;
        internal const int TransactionSE1524_GetUPCEANUPCAPreamble = 758;
        internal const int TransactionSE1524_GetUPCEANUPCEPreamble = 759;
        internal const int TransactionSE1524_GetUPCEANUPCE1Preamble = 760;
        internal const int TransactionSE1524_GetUPCEANConvertUPCEToA = 761;
        internal const int TransactionSE1524_GetUPCEANConvertUPCE1ToA = 762;
        internal const int TransactionSE1524_GetUPCEANEAN8ZeroExtend = 763;
        internal const int TransactionSE1524_GetUPCEANSecurityLevel = 764;
        internal const int TransactionSE1524_GetUPCEANUCCCouponExtendedCode = 765;
        /// <summary>
        /// Interleaved 2 of 5: setters 766 to 770 and getters 771 to 775, an offset of 5.
        /// </summary>
        internal const int TransactionSE1524_SetInterleaved2of5Length1 = 766;
        internal const int TransactionSE1524_SetInterleaved2of5Length2 = 767;
        internal const int TransactionSE1524_SetInterleaved2of5CheckDigitVerification = 768;
        internal const int TransactionSE1524_SetInterleaved2of5TransmitCheckDigit = 769;
        internal const int TransactionSE1524_SetInterleaved2of5ConvertI2of5ToEAN13 = 770;
        internal const int TransactionSE1524_GetInterleaved2of5Length1 = 771;
        internal const int TransactionSE1524_GetInterleaved2of5Length2 = 772;
        internal const int TransactionSE1524_GetInterleaved2of5CheckDigitVerification = 773;
        internal const int TransactionSE1524_GetInterleaved2of5TransmitCheckDigit = 774;
        internal const int TransactionSE1524_GetInterleaved2of5ConvertI2of5ToEAN13 = 775;
        /// <summary>
        /// MSI: setters 776 to 780 and getters 781 to 785, an offset of 5.
        /// </summary>
        internal const int TransactionSE1524_SetMSILength1 = 776;
        internal const int TransactionSE1524_SetMSILength2 = 777;
        internal const int TransactionSE1524_SetMSICheckDigit = 778;
        internal const int TransactionSE1524_SetMSITransmitCheckDigit = 779;
        internal const int TransactionSE1524_SetMSICheckDigitAlgorithm = 780;
        internal const int TransactionSE1524_GetMSILength1 = 781;
        internal const int TransactionSE1524_GetMSILength2 = 782;
        internal const int TransactionSE1524_GetMSICheckDigit = 783;
        internal const int TransactionSE1524_GetMSITransmitCheckDigit = 784;
        internal const int TransactionSE1524_GetMSICheckDigitAlgorithm = 785;
        /// <summary>
        /// The linear security level (786/787), bidirectional redundancy (788/789) and transmit
        /// code ID (790/791) are set/get pairs.
        /// </summary>
        internal const int TransactionSE1524_SetLinearSecurityLevel = 786;
        internal const int TransactionSE1524_GetLinearSecurityLevel = 787;
        internal const int TransactionSE1524_SetBiDirectionalRedundancy = 788;
        internal const int TransactionSE1524_GetBiDirectionalRedundancy = 789;
        internal const int TransactionSE1524_SetTransmitCodeID = 790;
        internal const int TransactionSE1524_GetTransmitCodeID = 791;
        /// <summary>
        /// Reset (792), resume (793) and pause (794) are actions without arguments, and they close
        /// the SE1524 block. SE1524 is the only prefix with all three: N4313 has only resume and
        /// pause, and SE655 and SE965 have only reset.
        /// </summary>
        internal const int TransactionSE1524_ResetModule = 792;
        internal const int TransactionSE1524_ResumeModule = 793;
        internal const int TransactionSE1524_PauseModule = 794;
        /// <summary>
        /// The third prefix and suffix, 795 to 798, are each ordered set then get. They carry no
        /// prefix and belong with the prefix and suffix codes at 15 to 22, even though they are
        /// numbered here.
        /// </summary>
        internal const int TransactionSetPrefix3 = 795;
        internal const int TransactionGetPrefix3 = 796;
        internal const int TransactionSetSuffix3 = 797;
        internal const int TransactionGetSuffix3 = 798;
        /// <summary>
        /// The SE965 block covers 799 to 927, which is 129 codes. Its first 123 codes repeat the
        /// SE655 names in the same order, each exactly 299 higher: Bookland 500 becomes 799,
        /// ResetModule 620 becomes 919 and GetTransmitCodeID 622 becomes 921.
        /// </summary>
        internal const int TransactionSE965_SetBooklandISBNFormat = 799;
        internal const int TransactionSE965_GetBooklandISBNFormat = 800;
        internal const int TransactionSE965_SetCodabarLength1 = 801;
        internal const int TransactionSE965_SetCodabarLength2 = 802;
        internal const int TransactionSE965_SetCodabarCLSIEditing = 803;
        internal const int TransactionSE965_SetCodabarNOTISEditing = 804;
        internal const int TransactionSE965_SetCodabarUpperOrLowerCaseStartStopCharactersDetection = 805;
        internal const int TransactionSE965_GetCodabarLength1 = 806;
        internal const int TransactionSE965_GetCodabarLength2 = 807;
        internal const int TransactionSE965_GetCodabarCLSIEditing = 808;
        internal const int TransactionSE965_GetCodabarNOTISEditing = 809;
        internal const int TransactionSE965_GetCodabarUpperOrLowerCaseStartStopCharactersDetection = 810;
        /// <summary>
        /// Code 11 (811 to 818), Code 128 (819 to 822), Code 39 (823 to 832) and Code 32 (833 to
        /// 836) each list their setters before their getters, with the getters in the same order as
        /// the setters.
        /// </summary>
        internal const int TransactionSE965_SetCode11Length1 = 811;
        internal const int TransactionSE965_SetCode11Length2 = 812;
        internal const int TransactionSE965_SetCode11CheckDigitVerification = 813;
        internal const int TransactionSE965_SetCode11TransmitCheckDigit = 814;
        internal const int TransactionSE965_GetCode11Length1 = 815;
        internal const int TransactionSE965_GetCode11Length2 = 816;
        internal const int TransactionSE965_GetCode11CheckDigitVerification = 817;
        internal const int TransactionSE965_GetCode11TransmitCheckDigit = 818;
        internal const int TransactionSE965_SetCode128Length1 = 819;
        internal const int TransactionSE965_SetCode128Length2 = 820;
        internal const int TransactionSE965_GetCode128Length1 = 821;
        internal const int TransactionSE965_GetCode128Length2 = 822;
        internal const int TransactionSE965_SetCode39Length1 = 823;
        internal const int TransactionSE965_SetCode39Length2 = 824;
        internal const int TransactionSE965_SetCode39CheckDigitVerification = 825;
        internal const int TransactionSE965_SetCode39TransmitCheckDigit = 826;
        internal const int TransactionSE965_SetCode39FullAsciiConversion = 827;
        internal const int TransactionSE965_GetCode39Length1 = 828;
        internal const int TransactionSE965_GetCode39Length2 = 829;
        internal const int TransactionSE965_GetCode39CheckDigitVerification = 830;
        internal const int TransactionSE965_GetCode39TransmitCheckDigit = 831;
        internal const int TransactionSE965_GetCode39FullAsciiConversion = 832;
        internal const int TransactionSE965_SetCode32ConvertCode39ToCode32 = 833;
        internal const int TransactionSE965_SetCode32Prefix = 834;
        internal const int TransactionSE965_GetCode32ConvertCode39ToCode32 = 835;
        internal const int TransactionSE965_GetCode32Prefix = 836;
        internal const int TransactionSE965_SetCode93Length1 = 837;
        internal const int TransactionSE965_SetCode93Length2 = 838;
        internal const int TransactionSE965_GetCode93Length1 = 839;
        internal const int TransactionSE965_GetCode93Length2 = 840;
        /// <summary>
        /// The Code 93 lengths (837 to 840) and Discrete 2 of 5 lengths (841 to 844) each have two
        /// setters followed by two getters.
        /// </summary>
        internal const int TransactionSE965_SetDiscrete2of5Length1 = 841;
        internal const int TransactionSE965_SetDiscrete2of5Length2 = 842;
        internal const int TransactionSE965_GetDiscrete2of5Length1 = 843;
        internal const int TransactionSE965_GetDiscrete2of5Length2 = 844;
        /// <summary>
        /// UPC/EAN: sixteen setters (845 to 860) and sixteen getters (861 to 876), an offset of 16.
        /// This is the same member list as SE655's 546 to 577, shifted by 299.
        /// </summary>
        internal const int TransactionSE965_SetUPCEANDecodeSupplementals = 845;
        internal const int TransactionSE965_SetUPCEANDecodeSupplementalsRedundancy = 846;
        internal const int TransactionSE965_SetUPCEANSupplementalAIMIDformat = 847;
        internal const int TransactionSE965_SetUPCEANTransmitUPCACheckDigit = 848;
        internal const int TransactionSE965_SetUPCEANTransmitUPCECheckDigit = 849;
        internal const int TransactionSE965_SetUPCEANTransmitUPCE1CheckDigit = 850;
        internal const int TransactionSE965_SetUPCEANUPCAPreamble = 851;
        internal const int TransactionSE965_SetUPCEANUPCEPreamble = 852;
        internal const int TransactionSE965_SetUPCEANUPCE1Preamble = 853;
        internal const int TransactionSE965_SetUPCEANConvertUPCEToA = 854;
        internal const int TransactionSE965_SetUPCEANConvertUPCE1ToA = 855;
        internal const int TransactionSE965_SetUPCEANEAN8ZeroExtend = 856;
        internal const int TransactionSE965_SetUPCEANSecurityLevel = 857;
        internal const int TransactionSE965_SetUPCEANUCCCouponExtendedCode = 858;
        internal const int TransactionSE965_SetUPCEANCouponReport = 859;
        internal const int TransactionSE965_SetUPCEANISSNEAN = 860;
        internal const int TransactionSE965_GetUPCEANDecodeSupplementals = 861;
        internal const int TransactionSE965_GetUPCEANDecodeSupplementalsRedundancy = 862;
        internal const int TransactionSE965_GetUPCEANSupplementalAIMIDformat = 863;
        internal const int TransactionSE965_GetUPCEANTransmitUPCACheckDigit = 864;
        internal const int TransactionSE965_GetUPCEANTransmitUPCECheckDigit = 865;
        internal const int TransactionSE965_GetUPCEANTransmitUPCE1CheckDigit = 866;
        internal const int TransactionSE965_GetUPCEANUPCAPreamble = 867;
        internal const int TransactionSE965_GetUPCEANUPCEPreamble = 868;
        internal const int TransactionSE965_GetUPCEANUPCE1Preamble = 869;
        internal const int TransactionSE965_GetUPCEANConvertUPCEToA = 870;
        internal const int TransactionSE965_GetUPCEANConvertUPCE1ToA = 871;
        internal const int TransactionSE965_GetUPCEANEAN8ZeroExtend = 872;
        internal const int TransactionSE965_GetUPCEANSecurityLevel = 873;
        internal const int TransactionSE965_GetUPCEANUCCCouponExtendedCode = 874;
        internal const int TransactionSE965_GetUPCEANCouponReport = 875;
        internal const int TransactionSE965_GetUPCEANISSNEAN = 876;
        /// <summary>
        /// DataBar conversion (877/878), Interleaved 2 of 5 (879 to 888) and ISBT 128 (889 to 894)
        /// each list their setters before their getters.
        /// </summary>
        internal const int TransactionSE965_SetGS1DatabarConvertToUPCEAN = 877;
        internal const int TransactionSE965_GetGS1DatabarConvertToUPCEAN = 878;
        internal const int TransactionSE965_SetInterleaved2of5Length1 = 879;
        internal const int TransactionSE965_SetInterleaved2of5Length2 = 880;
        internal const int TransactionSE965_SetInterleaved2of5CheckDigitVerification = 881;
        internal const int TransactionSE965_SetInterleaved2of5TransmitCheckDigit = 882;
        internal const int TransactionSE965_SetInterleaved2of5ConvertI2of5ToEAN13 = 883;
        internal const int TransactionSE965_GetInterleaved2of5Length1 = 884;
        internal const int TransactionSE965_GetInterleaved2of5Length2 = 885;
        internal const int TransactionSE965_GetInterleaved2of5CheckDigitVerification = 886;
        internal const int TransactionSE965_GetInterleaved2of5TransmitCheckDigit = 887;
        internal const int TransactionSE965_GetInterleaved2of5ConvertI2of5ToEAN13 = 888;
        internal const int TransactionSE965_SetISBT128Concatenation = 889;
        internal const int TransactionSE965_SetISBT128CheckISBTTable = 890;
        internal const int TransactionSE965_SetISBT128ConcatenationRedundancy = 891;
        internal const int TransactionSE965_GetISBT128Concatenation = 892;
        internal const int TransactionSE965_GetISBT128CheckISBTTable = 893;
        internal const int TransactionSE965_GetISBT128ConcatenationRedundancy = 894;
        /// <summary>
        /// Matrix 2 of 5 (895 to 904) and MSI (905 to 914) each have five setters followed by five
        /// getters. Code 900 is GetMatrix2of5ILength1.
        /// </summary>
        internal const int TransactionSE965_SetMatrix2of5Length1 = 895;
        internal const int TransactionSE965_SetMatrix2of5Length2 = 896;
        internal const int TransactionSE965_SetMatrix2of5Redundancy = 897;
        internal const int TransactionSE965_SetMatrix2of5CheckDigit = 898;
        internal const int TransactionSE965_SetMatrix2of5TransmitCheckDigit = 899;
        internal const int TransactionSE965_GetMatrix2of5ILength1 = 900;
        internal const int TransactionSE965_GetMatrix2of5Length2 = 901;
        internal const int TransactionSE965_GetMatrix2of5Redundancy = 902;
        internal const int TransactionSE965_GetMatrix2of5CheckDigit = 903;
        internal const int TransactionSE965_GetMatrix2of5TransmitCheckDigit = 904;
        internal const int TransactionSE965_SetMSILength1 = 905;
        internal const int TransactionSE965_SetMSILength2 = 906;
        internal const int TransactionSE965_SetMSICheckDigit = 907;
        internal const int TransactionSE965_SetMSITransmitCheckDigit = 908;
        internal const int TransactionSE965_SetMSICheckDigitAlgorithm = 909;
        internal const int TransactionSE965_GetMSILength1 = 910;
        internal const int TransactionSE965_GetMSILength2 = 911;
        internal const int TransactionSE965_GetMSICheckDigit = 912;
        internal const int TransactionSE965_GetMSITransmitCheckDigit = 913;
        internal const int TransactionSE965_GetMSICheckDigitAlgorithm = 914;
        /// <summary>
        /// Inverse 1D (915/916), linear security (917/918), ResetModule (919) and transmit code ID
        /// (920/921) complete the part that mirrors SE655.
        /// </summary>
        internal const int TransactionSE965_SetInverse1D = 915;
        internal const int TransactionSE965_GetInverse1D = 916;
        internal const int TransactionSE965_SetLinearSecurityLevel = 917;
        internal const int TransactionSE965_GetLinearSecurityLevel = 918;
        internal const int TransactionSE965_ResetModule = 919;
        internal const int TransactionSE965_SetTransmitCodeID = 920;
        internal const int TransactionSE965_GetTransmitCodeID = 921;
        /// <summary>
        /// Adaptive scanning (922/923), scan angle (924/925) and continuous scan (926/927) appear
        /// only under SE965. Each is an int pair ordered set then get.
        /// </summary>
        internal const int TransactionSE965_SetAdaptiveScanning = 922;
        internal const int TransactionSE965_GetAdaptiveScanning = 923;
        internal const int TransactionSE965_SetScanAngle = 924;
        internal const int TransactionSE965_GetScanAngle = 925;
        internal const int TransactionSE965_SetContinuousScan = 926;
        internal const int TransactionSE965_GetContinuousScan = 927;
        /// <summary>
        /// SE4500 has six codes, 928 to 933, and puts each getter before its setter: multiple
        /// barcode scan at 928/929, its range at 930/931 and sorting at 932/933.
        /// </summary>
        internal const int TransactionSE4500_GetMultipleBarcodeScan = 928;
        internal const int TransactionSE4500_SetMultipleBarcodeScan = 929;
        internal const int TransactionSE4500_GetMultipleBarcodeScanRange = 930;
        internal const int TransactionSE4500_SetMultipleBarcodeScanRange = 931;
        internal const int TransactionSE4500_GetMultipleBarcodeSortingUse = 932;
        internal const int TransactionSE4500_SetMultipleBarcodeSortingUse = 933;
        /// <summary>
        /// The second EX25 block, 934 to 937, adds aiming beam and center decoding setters after
        /// SE4500. Code 937 is the highest code in the class.
        /// </summary>
        internal const int TransactionEX25_SetAimingBeam = 934;
        internal const int TransactionEX25_SetAimingBeamDuration = 935;
        internal const int TransactionEX25_SetCenterDecoding = 936;
        internal const int TransactionEX25_SetCenterDecodingTolerance = 937;

        /// <summary>
        /// Open (1) and Close (2) return int rather than bool, so their result is a number instead
        /// of a yes/no. The declarations do not define what the numbers mean; an override decides.
        /// </summary>
        public abstract int Open();
        public abstract int Close();
        /// <summary>
        /// IsBarcodeOpened (3) reports the opened state as bool, separately from the int that Open
        /// returns.
        /// </summary>
        public abstract bool IsBarcodeOpened();
        /// <summary>
        /// ScanStart (4) and ScanStop (5) take no arguments and return int, the same shape as Open
        /// and Close.
        /// </summary>
        public abstract int ScanStart();
        public abstract int ScanStop();
        /// <summary>
        /// IsScanEnable (6) returns bool, and SetScanEnable (7) returns void. A caller can
        /// therefore confirm the change only by calling IsScanEnable afterwards.
        /// </summary>
        public abstract bool IsScanEnable();
        public abstract void SetScanEnable(bool bEnable);
        /// <summary>
        /// GetVersionInfo (8) takes no input and returns the version as a string.
        /// </summary>
        public abstract string GetVersionInfo();
        /// <summary>
        /// SetScanTimeout (9) takes a float and returns bool, and GetScanTimeout (10) returns the
        /// float. Because both use float, a fractional timeout such as 1.5 is not truncated by the
        /// signature.
        /// </summary>
        public abstract bool SetScanTimeout(float nTimeout);
        public abstract float GetScanTimeout();
        /// <summary>
        /// GetRecvType (11) and SetRecvType (12) exchange an int. The setter returns void, so no
        /// success value comes back.
        /// </summary>
        public abstract int GetRecvType();
        public abstract void SetRecvType(int nRecvType);
        /// <summary>
        /// SetAIMIDUse (13) and GetAIMIDUse (14) both return bool. The setter's result is not the
        /// setting itself; only the parameterless getter returns the stored flag.
        /// </summary>
        public abstract bool SetAIMIDUse(bool bAIMIDUse);
        public abstract bool GetAIMIDUse();
        /// <summary>
        /// The prefix and suffix methods (15 to 22) pass strings, and each setter returns bool. The
        /// getters take no argument and return the stored string.
        /// </summary>
        public abstract bool SetPrefix1(string strPrefix1);
        public abstract string GetPrefix1();
        public abstract bool SetPrefix2(string strPrefix2);
        public abstract string GetPrefix2();
        public abstract bool SetSuffix1(string strSuffix1);
        public abstract string GetSuffix1();
        public abstract bool SetSuffix2(string strPrefix2);
        public abstract string GetSuffix2();
        /// <summary>
        /// GetEnableKeyupStop (23) returns the flag, and SetEnableKeyupStop (24) returns void.
        /// </summary>
        public abstract bool GetEnableKeyupStop();
        public abstract void SetEnableKeyupStop(bool bSetEnableKeyupStop);
        /// <summary>
        /// GetMultiScan (25) and SetMultiScan (26); the setter returns void.
        /// </summary>
        public abstract bool GetMultiScan();
        public abstract void SetMultiScan(bool bEnable);
        /// <summary>
        /// The notification methods (27 to 30) and volume methods (31/32) use int values, and all
        /// of their setters return void, so none reports success to the caller.
        /// </summary>
        public abstract int GetScanSuccessNoti();
        public abstract void SetScanSuccessNoti(int nNoti);
        public abstract int GetScanFailNoti();
        public abstract void SetScanFailNoti(int nNoti);
        public abstract int GetSoundVolume();
        public abstract void SetSoundVolume(int volume);
        /// <summary>
        /// The delay mode and custom delay time methods (33 to 36) use ints and have void setters.
        /// GetDelayTime (37) takes no parameter and has no setter.
        /// </summary>
        public abstract int GetDelayMode();
        public abstract void SetDelayMode(int nMode);
        public abstract int GetCustomDelayTime();
        public abstract void SetCustomDelayTime(int nDelayTime);
        public abstract int GetDelayTime();
        /// <summary>
        /// The intent string methods (38 to 45) all have void setters, so none of them tells the
        /// caller whether the new value was taken.
        /// </summary>
        public abstract string GetIntentName();
        public abstract void SetIntentName(string IntentName);
        public abstract string GetIntentBarcodeData();
        public abstract void SetIntentBarcodeData(string BarcodeData);
        public abstract string GetIntentSymData();
        public abstract void SetIntentSymData(string SymData);
        public abstract string GetIntentSymDataByString();
        public abstract void SetIntentSymDataByString(string SymData);
        /// <summary>
        /// GetDecodingCharset (46) returns the charset name, and SetDecodingCharset (47) takes a
        /// name string and returns bool, unlike the void intent setters before it.
        /// </summary>
        public abstract string GetDecodingCharset();
        public abstract bool SetDecodingCharset(string strCharset);
        /// <summary>
        /// SetLetterCase (48) takes an int and returns bool, and GetLetterCase (49) returns the
        /// int.
        /// </summary>
        public abstract bool SetLetterCase(int letter_case);
        public abstract int GetLetterCase();
        /// <summary>
        /// The URL direction, floating button, modify-character and RDP key methods (50 to 59) are
        /// boolean setters that also return bool. The getter of each pair is the one without a
        /// parameter.
        /// </summary>
        public abstract bool SetURLDirection(bool bEnable);
        public abstract bool GetURLDirection();
        public abstract bool SetFloatingScanButtonEnable(bool bEnable);
        public abstract bool GetFloatingScanButtonEnable();
        public abstract bool SetModifyCharacterEnable(bool bModifiy);
        public abstract bool GetModifyCharacterEnable();
        /// <summary>
        /// SetModifiyGSCharacter (56) takes a string and returns bool, and its getter (57) returns
        /// the string.
        /// </summary>
        public abstract bool SetModifiyGSCharacter(string strCharacter);
        public abstract string GetModifiyGSCharacter();
        public abstract bool SetRDPKeyEnable(bool enable);
        public abstract bool GetRDPKeyEnable();
        /// <summary>
        /// SetAllSymbologyEnable (60) and SetAllSymbologyDisable (61) take nothing and return void,
        /// so they give no result for any single symbology.
        /// </summary>
        public abstract void SetAllSymbologyEnable();
        public abstract void SetAllSymbologyDisable();
        /// <summary>
        /// SetSymbologyEnable (62) names one symbology by an int identifier and returns bool.
        /// SE4750_SetSymbologyEnable (97) is a separate method with its own code, so calling one
        /// never runs the other.
        /// </summary>
        public abstract bool SetSymbologyEnable(int nIdentifier, bool bEnable);
        /// <summary>
        /// GetBarcodeType (63) and GetPDAModel (64) take no input and return strings.
        /// </summary>
        public abstract string GetBarcodeType();
        public abstract string GetPDAModel();
        /// <summary>
        /// SetScanKeyEnable (65) and GetScanKeyEnable (66) both take the int key_name. To read back
        /// a key's state, pass the getter the same key number that was given to the setter.
        /// </summary>
        public abstract bool SetScanKeyEnable(int key_name, bool enable);
        public abstract bool GetScanKeyEnable(int key_name);
        /// <summary>
        /// SetNotiIconEnable (67) takes a flag and returns bool.
        /// </summary>
        public abstract bool SetNotiIconEnable(bool enable);
        /// <summary>
        /// The SE4750 video and snapshot methods (68 to 70) take nothing and return void.
        /// </summary>
        public abstract void SE4750_StartVideo();
        public abstract void SE4750_StopVideo();
        public abstract void SE4750_TakeSnap();
        /// <summary>
        /// SE4750_SetIllumiationPowerLevel (71) takes an int level and returns bool, and the getter
        /// (72) returns the int.
        /// </summary>
        public abstract bool SE4750_SetIllumiationPowerLevel(int nPWLevel);
        public abstract int SE4750_GetIllumiationPowerLevel();
        /// <summary>
        /// From 73 to 94, each SE4750 setter returns bool and is declared directly before its
        /// getter. Picklist mode, for example, is 73 to set and 74 to read.
        /// </summary>
        public abstract bool SE4750_SetPicklistMode(bool bEnable);
        public abstract bool SE4750_GetPicklistMode();
        /// <summary>
        /// SE4750_SetTimeoutDecodeSameSymbol (75) takes a float, and its getter (76) returns a
        /// float.
        /// </summary>
        public abstract bool SE4750_SetTimeoutDecodeSameSymbol(float fTimeout);
        public abstract float SE4750_GetTimeoutDecodeSameSymbol();
        /// <summary>
        /// The code ID character is passed as an int (77) and read back as an int (78).
        /// </summary>
        public abstract bool SE4750_SetTransmitCodeIDCharacter(int nChar);
        public abstract int SE4750_GetTransmitCodeIDCharacter();
        public abstract bool SE4750_SetTransmitNoReadMessage(bool bTrasmit);
        public abstract bool SE4750_GetTransmitNoReadMessage();
        public abstract bool SE4750_SetFuzzy1DProcessing(bool bProcessing);
        public abstract bool SE4750_GetFuzzy1DProcessing();
        public abstract bool SE4750_SetMobilePhoneDisplayMode(bool bEnable);
        public abstract bool SE4750_GetMobilePhoneDisplayMode();
        public abstract bool SE4750_SetImageCropping(bool bEnable);
        public abstract bool SE4750_GetImageCropping();
        /// <summary>
        /// The crop edges are ints: top at 87/88, bottom at 89/90, left at 91/92 and right at
        /// 93/94. The bottom, left and right getters use the GetCropToPixeln… names.
        /// </summary>
        public abstract bool SE4750_SetCropToPixelTopAddresses(int nTop);
        public abstract int SE4750_GetCropToPixelTopAddresses();
        public abstract bool SE4750_SetCropToPixelBottomAddresses(int nBottom);
        public abstract int SE4750_GetCropToPixelnBottomAddresses();
        public abstract bool SE4750_SetCropToPixelLeftAddresses(int nLeft);
        public abstract int SE4750_GetCropToPixelnLeftAddresses();
        public abstract bool SE4750_SetCropToPixelRightAddresses(int nRight);
        public abstract int SE4750_GetCropToPixelnRightAddresses();
        /// <summary>
        /// SE4750_SetAllEnable (95) and SE4750_SetAllDisable (96) take nothing and return void,
        /// like the unprefixed pair at 60/61.
        /// </summary>
        public abstract void SE4750_SetAllEnable();
        public abstract void SE4750_SetAllDisable();
        /// <summary>
        /// SE4750_SetSymbologyEnable (97) takes nIdent and a flag and returns bool.
        /// </summary>
        public abstract bool SE4750_SetSymbologyEnable(int nIdent, bool bEnable);
        /// <summary>
        /// The seventeen SE4750 UPC/EAN/JAN setters (98 to 114) each return bool. Supplementals,
        /// their redundancy, the AIM ID format, the three preambles, the Bookland format and the
        /// coupon report take an int; the other options take a bool.
        /// </summary>
        public abstract bool SE4750_SetUPC_EAN_JAN_Supplementals(int nSupplement);
        public abstract bool SE4750_SetUPC_EAN_JAN_SupplementalsRedundancy(int nSupplementalsRedundancy);
        public abstract bool SE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format(int nAIMIDFormat);
        public abstract bool SE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit(bool bTransmitUPCACheckDigit);
        public abstract bool SE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit(bool bTransmitUPCECheckDigit);
        public abstract bool SE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit(bool bTransmitUPCE1CheckDigit);
        public abstract bool SE4750_SetUPC_EAN_JAN_UPCA_Preamble(int nUPCAPreamble);
        public abstract bool SE4750_SetUPC_EAN_JAN_UPCE_Preamble(int nUPCEPreamble);
        public abstract bool SE4750_SetUPC_EAN_JAN_UPCE1_Preamble(int nUPCE1Preamble);
        public abstract bool SE4750_SetUPC_EAN_JAN_ConvertUPCEToA(bool bConvertUPCEToA);
        public abstract bool SE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA(bool bConvertUPCE1ToA);
        public abstract bool SE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend(bool bExtend);
        public abstract bool SE4750_SetUPC_EAN_JAN_BooklandISBNFormat(int nFormat);
        public abstract bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code(bool bUCCCouponExtendedCode);
        public abstract bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Report(int nCouponReport);
        public abstract bool SE4750_SetUPC_EAN_JAN_8_CheckDigit(bool enable);
        public abstract bool SE4750_SetUPC_EAN_JAN_13_CheckDigit(bool enable);
        /// <summary>
        /// The UPC/EAN/JAN getters (115 to 131) are declared in the same order as the setters, and
        /// each returns the type its setter takes.
        /// </summary>
        public abstract int SE4750_GetUPC_EAN_JAN_Supplementals();
        public abstract int SE4750_GetUPC_EAN_JAN_SupplementalsRedundancy();
        public abstract int SE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format();
        public abstract bool SE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit();
        public abstract bool SE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit();
        public abstract bool SE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit();
        public abstract int SE4750_GetUPC_EAN_JAN_UPCA_Preamble();
        public abstract int SE4750_GetUPC_EAN_JAN_UPCE_Preamble();
        public abstract int SE4750_GetUPC_EAN_JAN_UPCE1_Preamble();
        public abstract bool SE4750_GetUPC_EAN_JAN_ConvertUPCEToA();
        public abstract bool SE4750_GetUPC_EAN_JAN_ConvertUPCE1ToA();
        public abstract bool SE4750_GetUPC_EAN_JAN_EAN8_JAN8_Extend();
        public abstract int SE4750_GetUPC_EAN_JAN_BooklandISBNFormat();
        public abstract bool SE4750_GetUPC_EAN_JAN_UCC_Coupon_Extended_Code();
        public abstract int SE4750_GetUPC_EAN_JAN_UCC_Coupon_Report();
        public abstract bool SE4750_GetUPC_EAN_JAN_8_CheckDigit();
        public abstract bool SE4750_GetUPC_EAN_JAN_13_CheckDigit();
        /// <summary>
        /// The SE4750 Code 128 lengths (132/133, read at 137/138), the ISBT concatenation and its
        /// redundancy are ints, while CheckISBTTable is a flag.
        /// </summary>
        public abstract bool SE4750_SetCode128Length1(int nLength);
        public abstract bool SE4750_SetCode128Length2(int nLength);
        public abstract bool SE4750_SetISBTConcatencation(int nConcatenation);
        public abstract bool SE4750_SetCheckISBTTable(bool bCheck);
        public abstract bool SE4750_SetISBTConcatenationRedundancy(int nRedundancy);
        public abstract int SE4750_GetCode128Length1();
        public abstract int SE4750_GetCode128Length2();
        public abstract int SE4750_GetISBTConcatencation();
        public abstract bool SE4750_GetCheckISBTTable();
        public abstract int SE4750_GetISBTConcatenationRedundancy();
        /// <summary>
        /// SE4750 Code 39 takes the two Code 32 options and the check digit options as bool. The
        /// SE655, SE1524 and SE965 versions of CheckDigitVerification take an int instead, so a
        /// value cannot be passed from one engine's method to another's without conversion.
        /// </summary>
        public abstract bool SE4750_SetCode39ConvertCode39ToCode32(bool bSet);
        public abstract bool SE4750_SetCode39ConvertCode32Prefix(bool bSet);
        public abstract bool SE4750_SetCode39Length1(int nLength);
        public abstract bool SE4750_SetCode39Length2(int nLength);
        public abstract bool SE4750_SetCode39CheckDigitVerification(bool bCheckDigit);
        public abstract bool SE4750_SetCode39TransmitCheckDigit(bool bTransmit);
        public abstract bool SE4750_SetCode39FullASCIIConversion(bool bFullASCII);
        public abstract bool SE4750_GetCode39ConvertCode39ToCode32();
        public abstract bool SE4750_GetCode39ConvertCode32Prefix();
        public abstract int SE4750_GetCode39Length1();
        public abstract int SE4750_GetCode39Length2();
        public abstract bool SE4750_GetCode39CheckDigitVerification();
        public abstract bool SE4750_GetCode39TransmitCheckDigit();
        public abstract bool SE4750_GetCode39FullASCIIConversion();
        /// <summary>
        /// The Code 93 lengths are set at 156/157 and read at 158/159.
        /// </summary>
        public abstract bool SE4750_SetCode93Length1(int nLength);
        public abstract bool SE4750_SetCode93Length2(int nLength);
        public abstract int SE4750_GetCode93Length1();
        public abstract int SE4750_GetCode93Length2();
        public abstract bool SE4750_SetCode11Length1(int nLength);
        public abstract bool SE4750_SetCode11Length2(int nLength);
        /// <summary>
        /// SE4750 Code 11 check digit verification is an int, while its transmit option is a bool.
        /// </summary>
        public abstract bool SE4750_SetCode11CheckDigitVerification(int nCheckDigit);
        public abstract bool SE4750_SetCode11TransmitCheckDigits(bool bSet);
        public abstract int SE4750_GetCode11Length1();
        public abstract int SE4750_GetCode11Length2();
        public abstract int SE4750_GetCode11CheckDigitVerification();
        public abstract bool SE4750_GetCode11TransmitCheckDigits();
        /// <summary>
        /// For SE4750 Interleaved 2 of 5, the lengths, check digit verification and security level
        /// are ints, while transmit and EAN-13 conversion are bools.
        /// </summary>
        public abstract bool SE4750_SetInterleaved2of5Length1(int nLength);
        public abstract bool SE4750_SetInterleaved2of5Length2(int nLength);
        public abstract bool SE4750_SetInterleaved2of5CheckDigitVerification(int nCheckDigit);
        public abstract bool SE4750_SetInterleaved2of5TransmitCheckDigits(bool bSet);
        public abstract bool SE4750_SetInterleaved2of5ConvertI25ToEAN13(bool bConvert);
        public abstract bool SE4750_SetInterleaved2of5SecurityLevel(int nSecurityLevel);
        public abstract int SE4750_GetInterleaved2of5Length1();
        public abstract int SE4750_GetInterleaved2of5Length2();
        public abstract int SE4750_GetInterleaved2of5CheckDigitVerification();
        public abstract bool SE4750_GetInterleaved2of5TransmitCheckDigits();
        public abstract bool SE4750_GetInterleaved2of5ConvertI25ToEAN13();
        public abstract int SE4750_GetInterleaved2of5SecurityLevel();
        /// <summary>
        /// The Discrete and Codabar lengths are ints, while CLSI and NOTIS editing are flags.
        /// </summary>
        public abstract bool SE4750_SetDiscreteLength1(int nLength);
        public abstract bool SE4750_SetDiscreteLength2(int nLength);
        public abstract int SE4750_GetDiscreteLength1();
        public abstract int SE4750_GetDiscreteLength2();
        public abstract bool SE4750_SetCodabarLength1(int nLength);
        public abstract bool SE4750_SetCodabarLength2(int nLength);
        public abstract bool SE4750_SetCodabarCLSIEditing(bool bEditing);
        public abstract bool SE4750_SetCodabarNOTISEditing(bool bEditing);
        public abstract int SE4750_GetCodabarLength1();
        public abstract int SE4750_GetCodabarLength2();
        public abstract bool SE4750_GetCodabarCLSIEditing();
        public abstract bool SE4750_GetCodabarNOTISEditing();
        /// <summary>
        /// SE4750 MSI check digit (194) and algorithm (196) take ints, whereas the SE655, SE1524
        /// and SE965 MSI check digit setters take a bool.
        /// </summary>
        public abstract bool SE4750_SetMSILength1(int nLength);
        public abstract bool SE4750_SetMSILength2(int nLength);
        public abstract bool SE4750_SetMSICheckDigit(int nDigits);
        public abstract bool SE4750_SetMSITransmitCheckDigit(bool bTransmit);
        public abstract bool SE4750_SetMSICheckDigitAlgorithm(int nDigits);
        public abstract int SE4750_GetMSILength1();
        public abstract int SE4750_GetMSILength2();
        public abstract int SE4750_GetMSICheckDigit();
        public abstract bool SE4750_GetMSITransmitCheckDigit();
        public abstract int SE4750_GetMSICheckDigitAlgorithm();
        /// <summary>
        /// SE4750 Matrix 2 of 5 redundancy (204) is a bool here, whereas
        /// N4313_SetMatrix2of5Redundancy (404) takes an int.
        /// </summary>
        public abstract bool SE4750_SetMatrix2of5Length1(int nLength);
        public abstract bool SE4750_SetMatrix2of5Length2(int nLength);
        public abstract bool SE4750_SetMatrix2of5Redundancy(bool bRedundancy);
        public abstract bool SE4750_SetMatrix2of5CheckDigit(bool bCheckDigit);
        public abstract bool SE4750_SetMatrix2of5TransmitCheckDigit(bool bTransmit);
        /// <summary>
        /// The Length1 getter is SE4750_GetMatrix2of5ILength1 (207), which is spelled differently
        /// from its setter.
        /// </summary>
        public abstract int SE4750_GetMatrix2of5ILength1();
        public abstract int SE4750_GetMatrix2of5Length2();
        public abstract bool SE4750_GetMatrix2of5Redundancy();
        public abstract bool SE4750_GetMatrix2of5CheckDigit();
        public abstract bool SE4750_GetMatrix2of5TransmitCheckDigit();
        /// <summary>
        /// SE4750_SetInverse1D (212) takes an int, while the SE655 and SE965 methods of the same
        /// name take a bool.
        /// </summary>
        public abstract bool SE4750_SetInverse1D(int nInverse);
        public abstract int SE4750_GetInverse1D();
        /// <summary>
        /// The postal check digit flags: US at 214/215 and UK at 216/217.
        /// </summary>
        public abstract bool SE4750_SetUSPostalTransmitCheckDigit(bool bCheckDigit);
        public abstract bool SE4750_GetUSPostalTransmitCheckDigit();
        public abstract bool SE4750_SetUKPostalTransmitCheckDigit(bool bCheckDigit);
        public abstract bool SE4750_GetUKPostalTransmitCheckDigit();
        /// <summary>
        /// The Australia Post format is an int, set at 218 and read at 219.
        /// </summary>
        public abstract bool SE4750_SetAustraliaPostFormat(int nFormat);
        public abstract int SE4750_GetAustraliaPostFormat();
        /// <summary>
        /// The GS1 DataBar Limited security level is an int and the UPC/EAN conversion is a bool;
        /// their setters are 220/221 and their getters 222/223.
        /// </summary>
        public abstract bool SE4750_SetGS1DatabarLimitedSecurityLevel(int nLevel);
        public abstract bool SE4750_SetGS1DatabarConvertToUPC_EAN(bool bConvert);
        public abstract int SE4750_GetGS1DatabarLimitedSecurityLevel();
        public abstract bool SE4750_GetGS1DatabarConvertToUPC_EAN();
        /// <summary>
        /// UPC composite mode is an int (224/226), while GS1-128 emulation is a bool (225/227).
        /// </summary>
        public abstract bool SE4750_SetUPCCompositeMode(int nMode);
        public abstract bool SE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes(bool bEmulation);
        public abstract int SE4750_GetUPCCompositeMode();
        public abstract bool SE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes();
        /// <summary>
        /// The MicroPDF Code 128 emulation flag, 228/229.
        /// </summary>
        public abstract bool SE4750_SetMicroPDFCode128Emulation(bool bEmulation);
        public abstract bool SE4750_GetMicroPDFCode128Emulation();
        /// <summary>
        /// Data Matrix inverse and mirror decode take ints, and so do the QR, Aztec and Han Xin
        /// inverse methods.
        /// </summary>
        public abstract bool SE4750_SetDataMatrixInverse(int nInverse);
        public abstract bool SE4750_SetDataMatrixDecodeMirrorImage(int nDecode);
        public abstract int SE4750_GetDataMatrixInverse();
        public abstract int SE4750_GetDataMatrixDecodeMirrorImage();
        public abstract bool SE4750_SetQRInverse(int nInverse);
        public abstract int SE4750_GetQRInverse();
        public abstract bool SE4750_SetAztecInverse(int nInverse);
        public abstract int SE4750_GetAztecInverse();
        public abstract bool SE4750_SetHanXinInverse(int nInverse);
        public abstract int SE4750_GetHanXinInverse();
        /// <summary>
        /// Redundancy, security, intercharacter gap and illumination current limit are ints, set at
        /// 240 to 243 and read at 244 to 247.
        /// </summary>
        public abstract bool SE4750_SetRedundancyLevel(int nLevel);
        public abstract bool SE4750_SetSecurityLevel(int nLevel);
        public abstract bool SE4750_SetIntercharacterGapSize(int nGapSize);
        public abstract bool SE4750_SetIlluminationCurrentLimit(int nLimit);
        public abstract int SE4750_GetRedundancyLevel();
        public abstract int SE4750_GetSecurityLevel();
        public abstract int SE4750_GetIntercharacterGapSize();
        public abstract int SE4750_GetIlluminationCurrentLimit();
        /// <summary>
        /// ExportSetting (248) and ImportSetting (249) each take a path string and return bool.
        /// </summary>
        public abstract bool ExportSetting(string strTargetPath);
        public abstract bool ImportSetting(string strTargetPath);
        /// <summary>
        /// DefaultSetting (250) takes nothing and returns bool.
        /// </summary>
        public abstract bool DefaultSetting();
        /// <summary>
        /// N4313 resume (251) and pause (252) take nothing and return void.
        /// </summary>
        public abstract void N4313_ResumeModule();
        public abstract void N4313_PauseModule();
        /// <summary>
        /// The China Post setters (253 to 255) return bool, and the getters (256 to 258) return
        /// int.
        /// </summary>
        public abstract bool N4313_SetChinaPostRedundancy(int nRange);
        public abstract bool N4313_SetChinaPostMinLength(int nMin);
        public abstract bool N4313_SetChinaPostMaxLength(int nMax);
        public abstract int N4313_GetChinaPostRedundancy();
        public abstract int N4313_GetChinaPostMinLength();
        public abstract int N4313_GetChinaPostMaxLength();
        /// <summary>
        /// For N4313 Codabar, start/stop character transmission is a flag, while the check char,
        /// concatenation, redundancy and lengths are ints.
        /// </summary>
        public abstract bool N4313_SetCodabarTransmitStartStopChar(bool bUse);
        public abstract bool N4313_SetCodabarCheckChar(int nCheckChar);
        public abstract bool N4313_SetCodabarConcatenation(int nConcatenation);
        public abstract bool N4313_SetCodabarRedundancy(int nRedundancy);
        public abstract bool N4313_SetCodabarMinLength(int nMinLength);
        public abstract bool N4313_SetCodabarMaxLength(int nMaxLength);
        public abstract bool N4313_GetCodabarTransmitStartStopChar();
        public abstract int N4313_GetCodabarCheckChar();
        public abstract int N4313_GetCodabarConcatenation();
        public abstract int N4313_GetCodabarRedundancy();
        public abstract int N4313_GetCodabarMinLength();
        public abstract int N4313_GetCodabarMaxLength();
        /// <summary>
        /// The Code 11 check-digit-required setting is an int (271), and its getter is
        /// N4313_GetCode11SetCode11CheckDigitRequired (275).
        /// </summary>
        public abstract bool N4313_SetCode11CheckDigitRequired(int nRequired);
        public abstract bool N4313_SetCode11Redundancy(int nRedundancy);
        public abstract bool N4313_SetCode11MinLength(int nMinLength);
        public abstract bool N4313_SetCode11MaxLength(int nMaxLength);
        public abstract int N4313_GetCode11SetCode11CheckDigitRequired();
        public abstract int N4313_GetCode11Redundancy();
        public abstract int N4313_GetCode11MinLength();
        public abstract int N4313_GetCode11MaxLength();
        /// <summary>
        /// For N4313 Code 39, start/stop transmission and full ASCII are flags, while the check
        /// char, redundancy and lengths are ints.
        /// </summary>
        public abstract bool N4313_SetCode39TransmitStartStopChar(bool bUse);
        public abstract bool N4313_SetCode39CheckChar(int nCheckChar);
        public abstract bool N4313_SetCode39Redundancy(int nRedundancy);
        public abstract bool N4313_SetCode39MinLength(int nMinLength);
        public abstract bool N4313_SetCode39MaxLength(int nMaxLength);
        public abstract bool N4313_SetCode39FullASCII(bool bOn);
        public abstract bool N4313_GetCode39TransmitStartStopChar();
        public abstract int N4313_GetCode39CheckChar();
        public abstract int N4313_GetCode39Redundancy();
        public abstract int N4313_GetCode39MinLength();
        public abstract int N4313_GetCode39MaxLength();
        public abstract bool N4313_GetCode39FullASCII();
        /// <summary>
        /// The Code 93 redundancy and lengths are ints (291 to 296).
        /// </summary>
        public abstract bool N4313_SetCode93Redundancy(int nRedundancy);
        public abstract bool N4313_SetCode93MinLength(int nMinLength);
        public abstract bool N4313_SetCode93MaxLength(int nMaxLength);
        public abstract int N4313_GetCode93Redundancy();
        public abstract int N4313_GetCode93MinLength();
        public abstract int N4313_GetCode93MaxLength();
        /// <summary>
        /// Code 128 group separator output is a flag, while redundancy and lengths are ints.
        /// </summary>
        public abstract bool N4313_SetCode128GroupSeparatorOutput(bool bUse);
        public abstract bool N4313_SetCode128Redundancy(int nRedundancy);
        public abstract bool N4313_SetCode128MinLength(int nMinLength);
        public abstract bool N4313_SetCode128MaxLength(int nMaxLength);
        public abstract bool N4313_GetCode128GroupSeparatorOutput();
        public abstract int N4313_GetCode128Redundancy();
        public abstract int N4313_GetCode128MinLength();
        public abstract int N4313_GetCode128MaxLength();
        /// <summary>
        /// The EAN-8 settings are flags, except redundancy, which is an int (310/316).
        /// </summary>
        public abstract bool N4313_SetEAN8CheckDigit(bool bUse);
        public abstract bool N4313_SetEAN8_2CheckAddenda(bool bUse);
        public abstract bool N4313_SetEAN8_5CheckAddenda(bool bUse);
        public abstract bool N4313_SetEAN8AddendaRequired(bool bUse);
        public abstract bool N4313_SetEAN8AddendaSeparator(bool bUse);
        public abstract bool N4313_SetEAN8Redundancy(int nRedundancy);
        public abstract bool N4313_GetEAN8CheckDigit();
        public abstract bool N4313_GetEAN8_2CheckAddenda();
        public abstract bool N4313_GetEAN8_5CheckAddenda();
        public abstract bool N4313_GetEAN8AddendaRequired();
        public abstract bool N4313_GetEAN8AddendaSeparator();
        public abstract int N4313_GetEAN8Redundancy();
        /// <summary>
        /// Most EAN-13 settings take a bool. The exceptions are the three prefix-range addenda
        /// settings and redundancy, which take ints.
        /// </summary>
        public abstract bool N4313_SetEAN13CheckDigit(bool bUse);
        public abstract bool N4313_SetEAN13_2CheckAddenda(bool bUse);
        public abstract bool N4313_SetEAN13_5CheckAddenda(bool bUse);
        public abstract bool N4313_SetEAN13AddendaRequired(bool bUse);
        public abstract bool N4313_SetEAN13BeginningWith2AddendaRequired(bool bUse);
        public abstract bool N4313_SetEAN13BeginningWith290AddendaRequired(bool bUse);
        /// <summary>
        /// The 378-379, 414-419 and 434-439 addenda settings take ints, unlike the 2, 290, 977, 978
        /// and 979 ones, which take a bool. The matching getters return the same types.
        /// </summary>
        public abstract bool N4313_SetEAN13BeginningWith378_379AddendaRequired(int nAddenda);
        public abstract bool N4313_SetEAN13BeginningWith414_419AddendaRequired(int nAddenda);
        public abstract bool N4313_SetEAN13BeginningWith434_439AddendaRequired(int nAddenda);
        public abstract bool N4313_SetEAN13BeginningWith977AddendaRequired(bool bUse);
        public abstract bool N4313_SetEAN13BeginningWith978AddendaRequired(bool bUse);
        public abstract bool N4313_SetEAN13BeginningWith979AddendaRequired(bool bUse);
        public abstract bool N4313_SetEAN13AddendaSeparator(bool bUse);
        public abstract bool N4313_SetEAN13Redundancy(int nRedundancy);
        public abstract bool N4313_SetEAN13ISBNTranslate(bool bUse);
        public abstract bool N4313_SetEAN13ISBNConvertTo13Digit(bool bUse);
        public abstract bool N4313_SetEAN13ISBNReformat(bool bUse);
        public abstract bool N4313_SetEAN13ISSNTranslate(bool bUse);
        public abstract bool N4313_SetEAN13ISSNReformat(bool bUse);
        public abstract bool N4313_GetEAN13CheckDigit();
        public abstract bool N4313_GetEAN13_2CheckAddenda();
        public abstract bool N4313_GetEAN13_5CheckAddenda();
        public abstract bool N4313_GetEAN13AddendaRequired();
        public abstract bool N4313_GetEAN13BeginningWith2AddendaRequired();
        public abstract bool N4313_GetEAN13BeginningWith290AddendaRequired();
        public abstract int N4313_GetEAN13BeginningWith378_379AddendaRequired();
        public abstract int N4313_GetEAN13BeginningWith414_419AddendaRequired();
        public abstract int N4313_GetEAN13BeginningWith434_439AddendaRequired();
        public abstract bool N4313_GetEAN13BeginningWith977AddendaRequired();
        public abstract bool N4313_GetEAN13BeginningWith978AddendaRequired();
        public abstract bool N4313_GetEAN13BeginningWith979AddendaRequired();
        public abstract bool N4313_GetEAN13AddendaSeparator();
        public abstract int N4313_GetEAN13Redundancy();
        public abstract bool N4313_GetEAN13ISBNTranslate();
        public abstract bool N4313_GetEAN13ISBNConvertTo13Digit();
        public abstract bool N4313_GetEAN13ISSNTranslate();
        public abstract bool N4313_GetEAN13ISSNReformat();
        /// <summary>
        /// GS1-128 application identifier parsing, redundancy and lengths are ints.
        /// </summary>
        public abstract bool N4313_SetGS1_128ApplicationIdentifierParsing(int nParsing);
        public abstract bool N4313_SetGS1_128Redundancy(int nRedundancy);
        public abstract bool N4313_SetGS1_128MinLength(int nMinLength);
        public abstract bool N4313_SetGS1_128MaxLength(int nMaxLength);
        public abstract int N4313_GetGS1_128ApplicationIdentifierParsing();
        public abstract int N4313_GetGS1_128Redundancy();
        public abstract int N4313_GetGS1_128MinLength();
        public abstract int N4313_GetGS1_128MaxLength();
        /// <summary>
        /// DataBar Expanded redundancy and lengths: setters 362 to 364 and getters 365 to 367.
        /// </summary>
        public abstract bool N4313_SetGS1DatabarExpandedRedundancy(int nRedundancy);
        public abstract bool N4313_SetGS1_DatabarExpandedMinLength(int nMinLength);
        public abstract bool N4313_SetGS1_DatabarExpandedMaxLength(int nMaxLength);
        public abstract int N4313_GetGS1_DatabarExpandedRedundancy();
        public abstract int N4313_GetGS1_DatabarExpandedMinLength();
        public abstract int N4313_GetGS1_DatabarExpandedMaxLength();
        /// <summary>
        /// DataBar Limited (368/369) and DataBar Omnidirectional (370/371) each have an int
        /// redundancy setting.
        /// </summary>
        public abstract bool N4313_SetGS1DatabarLimitedRedundancy(int nRedundancy);
        public abstract int N4313_GetGS1_DatabarLimitedRedundancy();
        public abstract bool N4313_SetGS1DatabarOmnidirectionalRedundancy(int nRedundancy);
        public abstract int N4313_GetGS1_DatabarOmnidirectionalRedundancy();
        /// <summary>
        /// For N4313 Interleaved 2 of 5, Follett formatting and NULL characters are flags, while
        /// the check digit, redundancy and lengths are ints.
        /// </summary>
        public abstract bool N4313_SetInterleaved2of5FollettFormatting(bool bUse);
        public abstract bool N4313_SetInterleaved2of5NULLCharacters(bool bUse);
        public abstract bool N4313_SetInterleaved2of5CheckDigit(int nCheckDigit);
        public abstract bool N4313_SetInterleaved2of5Redundancy(int nRedundancy);
        public abstract bool N4313_SetInterleaved2of5MinLength(int nMinLength);
        public abstract bool N4313_SetInterleaved2of5MaxLength(int nMaxLength);
        public abstract bool N4313_GetInterleaved2of5FollettFormatting();
        public abstract bool N4313_GetInterleaved2of5NULLCharacters();
        public abstract int N4313_GetInterleaved2of5CheckDigit();
        public abstract int N4313_GetInterleaved2of5Redundancy();
        public abstract int N4313_GetInterleaved2of5MinLength();
        public abstract int N4313_GetInterleaved2of5MaxLength();
        /// <summary>
        /// The ISBT 128 sequence selection and on/off values are ints, not bools.
        /// </summary>
        public abstract bool N4313_SetISBT128PredefinedConcatenatioSequences(int nIDS);
        public abstract bool N4313_SetISBT128PredefinedConcatenationSequencesOnOff(int nOnOff);
        /// <summary>
        /// The four user-defined identifier setters take an int named ASCIICode, so a character is
        /// passed by its code, for example 65 for 'A'. The getters return that int.
        /// </summary>
        public abstract bool N4313_SetISBT128UserDefinedConcatenationSequences1stLeftIdent(int ASCIICode);
        public abstract bool N4313_SetISBT128UserDefinedConcatenationSequences2ndLeftIdent(int ASCIICode);
        public abstract bool N4313_SetISBT128UserDefinedConcatenationSequences1stRightIdent(int ASCIICode);
        public abstract bool N4313_SetISBT128UserDefinedConcatenationSequences2ndRightIdent(int ASCIICode);
        public abstract bool N4313_SetISBT128UserDefinedConcatenationSequencesOnOff(int nOnOff);
        /// <summary>
        /// Content verification, transmit identifiers and flag conversion are flags.
        /// </summary>
        public abstract bool N4313_SetISBT128ContentVerification(bool bUse);
        public abstract bool N4313_SetISBT128TransmitIdentifiers(bool bUse);
        public abstract bool N4313_SetISBT128FlagConversion(bool bUse);
        public abstract int N4313_GetISBT128PredefinedConcatenatioSequences();
        public abstract int N4313_GetISBT128PredefinedConcatenationSequencesOnOff();
        public abstract int N4313_GetISBT128UserDefinedConcatenationSequences1stLeftIdent();
        public abstract int N4313_GetISBT128UserDefinedConcatenationSequences2ndLeftIdent();
        public abstract int N4313_GetISBT128UserDefinedConcatenationSequences1stRightIdent();
        public abstract int N4313_GetISBT128UserDefinedConcatenationSequences2ndRightIdent();
        public abstract int N4313_GetISBT128UserDefinedConcatenationSequencesOnOff();
        public abstract bool N4313_GetISBT128ContentVerification();
        public abstract bool N4313_GetISBT128TransmitIdentifiers();
        public abstract bool N4313_GetISBT128FlagConversion();
        /// <summary>
        /// The Matrix 2 of 5, MSI, NEC 2 of 5 and Plessy methods (404 to 435) take ints for every
        /// setting, including the check setting.
        /// </summary>
        public abstract bool N4313_SetMatrix2of5Redundancy(int nRedundancy);
        public abstract bool N4313_SetMatrix2of5MinLength(int nMinLength);
        public abstract bool N4313_SetMatrix2of5MaxLength(int nMaxLength);
        public abstract bool N4313_SetMatrix2of5CheckChar(int CheckChar);
        public abstract int N4313_GetMatrix2of5Redundancy();
        public abstract int N4313_GetMatrix2of5MinLength();
        public abstract int N4313_GetMatrix2of5MaxLength();
        public abstract int N4313_GetMatrix2of5CheckChar();
        public abstract bool N4313_SetMSIRedundancy(int nRedundancy);
        public abstract bool N4313_SetMSIMinLength(int nMinLength);
        public abstract bool N4313_SetMSIMaxLength(int nMaxLength);
        public abstract bool N4313_SetMSICheckChar(int CheckChar);
        public abstract int N4313_GetMSIRedundancy();
        public abstract int N4313_GetMSIMinLength();
        public abstract int N4313_GetMSIMaxLength();
        public abstract int N4313_GetMSICheckChar();
        public abstract bool N4313_SetNEC2of5Redundancy(int nRedundancy);
        public abstract bool N4313_SetNEC2of5MinLength(int nMinLength);
        public abstract bool N4313_SetNEC2of5MaxLength(int nMaxLength);
        public abstract bool N4313_SetNEC2of5CheckDigit(int nDigit);
        public abstract int N4313_GetNEC2of5Redundancy();
        public abstract int N4313_GetNEC2of5MinLength();
        public abstract int N4313_GetNEC2of5MaxLength();
        public abstract int N4313_GetNEC2of5CheckDigit();
        public abstract bool N4313_SetPlessyRedundancy(int nRedundancy);
        public abstract bool N4313_SetPlessyMinLength(int nMinLength);
        public abstract bool N4313_SetPlessyMaxLength(int nMaxLength);
        public abstract bool N4313_SetPlessyCheckChar(int CheckChar);
        public abstract int N4313_GetPlessyRedundancy();
        public abstract int N4313_GetPlessyMinLength();
        public abstract int N4313_GetPlessyMaxLength();
        public abstract int N4313_GetPlessyCheckChar();
        /// <summary>
        /// The Straight 2 of 5 IATA and Industrial redundancy and lengths are ints.
        /// </summary>
        public abstract bool N4313_SetStraight2of5IATARedundancy(int nRedundancy);
        public abstract bool N4313_SetStraight2of5IATAMinLength(int nMinLength);
        public abstract bool N4313_SetStraight2of5IATAMaxLength(int nMaxLength);
        public abstract int N4313_GetStraight2of5IATARedundancy();
        public abstract int N4313_GetStraight2of5IATAMinLength();
        public abstract int N4313_GetStraight2of5IATAMaxLength();
        public abstract bool N4313_SetStraight2of5IndustrialRedundancy(int nRedundancy);
        public abstract bool N4313_SetStraight2of5IndustrialMinLength(int nMinLength);
        public abstract bool N4313_SetStraight2of5IndustrialMaxLength(int nMaxLength);
        public abstract int N4313_GetStraight2of5IndustrialRedundancy();
        public abstract int N4313_GetStraight2of5IndustrialMinLength();
        public abstract int N4313_GetStraight2of5IndustrialMaxLength();
        /// <summary>
        /// Telepen output, redundancy and lengths are ints.
        /// </summary>
        public abstract bool N4313_SetTelepenOutput(int nOutput);
        public abstract bool N4313_SetTelepenRedundancy(int nRedundancy);
        public abstract bool N4313_SetTelepenMinLength(int nMinLength);
        public abstract bool N4313_SetTelepenMaxLength(int nMaxLength);
        public abstract int N4313_GetTelepenOutput();
        public abstract int N4313_GetTelepenRedundancy();
        public abstract int N4313_GetTelepenMinLength();
        public abstract int N4313_GetTelepenMaxLength();
        /// <summary>
        /// Trioptic has only a redundancy setting, at 456/457.
        /// </summary>
        public abstract bool N4313_SetTriopticCodeRedundancy(int nRedundancy);
        public abstract int N4313_GetTriopticCodeRedundancy();
        /// <summary>
        /// N4313_SetUPCAConvertUPCAtoEAN13 (458) takes an int rather than a bool, while the number
        /// system, check digit and addenda options are flags.
        /// </summary>
        public abstract bool N4313_SetUPCAConvertUPCAtoEAN13(int nConvert);
        public abstract bool N4313_SetUPCANumberSystem(bool bUse);
        public abstract bool N4313_SetUPCACheckDigit(bool bUse);
        public abstract bool N4313_SetUPCA2DigitAddenda(bool bUse);
        public abstract bool N4313_SetUPCA5DigitAddenda(bool bUse);
        public abstract bool N4313_SetUPCAAddendaRequired(bool bUse);
        public abstract bool N4313_SetUPCAAddendaSeparator(bool bUse);
        public abstract bool N4313_SetUPCARedundancy(int nRedundancy);
        /// <summary>
        /// The extended coupon, Code 128 coupon output and number system 4/5 addenda options take
        /// ints.
        /// </summary>
        public abstract bool N4313_SetUPCA_EAN13withExtendedCouponCode(int nConcatenation);
        public abstract bool N4313_SetUPCA_Code128CouponCodeOutput(int nCodeOutput);
        public abstract bool N4313_SetUPCA_NumberSystem4AddendaRequired(int nRequiredCouponCode);
        public abstract bool N4313_SetUPCA_NumberSystem5AddendaRequired(int nRequiredCouponCode);
        /// <summary>
        /// The UPC-A getters (470 to 481) return the same types their setters take, in the same
        /// order.
        /// </summary>
        public abstract int N4313_GetUPCAConvertUPCAtoEAN13();
        public abstract bool N4313_GetUPCANumberSystem();
        public abstract bool N4313_GetUPCACheckDigit();
        public abstract bool N4313_GetUPCA2DigitAddenda();
        public abstract bool N4313_GetUPCA5DigitAddenda();
        public abstract bool N4313_GetUPCAAddendaRequired();
        public abstract bool N4313_GetUPCAAddendaSeparator();
        public abstract int N4313_GetUPCARedundancy();
        public abstract int N4313_GetUPCA_EAN13withExtendedCouponCode();
        public abstract int N4313_GetUPCA_Code128CouponCodeOutput();
        public abstract int N4313_GetUPCA_NumberSystem4AddendaRequired();
        public abstract int N4313_GetUPCA_NumberSystem5AddendaRequired();
        /// <summary>
        /// The UPC-E0 options are flags, except redundancy (490/499).
        /// </summary>
        public abstract bool N4313_SetUPCE0Expand(bool bUse);
        public abstract bool N4313_SetUPCE0NumberSystem(bool bUse);
        public abstract bool N4313_SetUPCE0CheckDigit(bool bUse);
        public abstract bool N4313_SetUPCE0LeadingZero(bool bUse);
        public abstract bool N4313_SetUPCE0_2DigitAddenda(bool bUse);
        public abstract bool N4313_SetUPCE0_5DigitAddenda(bool bUse);
        public abstract bool N4313_SetUPCE0AddendaRequired(bool bUse);
        public abstract bool N4313_SetUPCE0AddendaSeparator(bool bUse);
        public abstract bool N4313_SetUPCE0Redundancy(int nRedundancy);
        public abstract bool N4313_GetUPCE0Expand();
        public abstract bool N4313_GetUPCE0NumberSystem();
        public abstract bool N4313_GetUPCE0CheckDigit();
        public abstract bool N4313_GetUPCE0LeadingZero();
        public abstract bool N4313_GetUPCE0_2DigitAddenda();
        public abstract bool N4313_GetUPCE0_5DigitAddenda();
        public abstract bool N4313_GetUPCE0AddendaRequired();
        public abstract bool N4313_GetUPCE0AddendaSeparator();
        public abstract int N4313_GetUPCE0Redundancy();
        /// <summary>
        /// SE655_SetBooklandISBNFormat (500) takes an int format, and its getter (501) returns it.
        /// </summary>
        public abstract bool SE655_SetBooklandISBNFormat(int format);
        public abstract int SE655_GetBooklandISBNFormat();
        /// <summary>
        /// The SE655 Codabar lengths are ints, while CLSI and NOTIS editing are flags.
        /// </summary>
        public abstract bool SE655_SetCodabarLength1(int nLength);
        public abstract bool SE655_SetCodabarLength2(int nLength);
        public abstract bool SE655_SetCodabarCLSIEditing(bool bUse);
        public abstract bool SE655_SetCodabarNOTISEditing(bool bUse);
        /// <summary>
        /// Upper or lower case start/stop detection takes an int (506) and is read back at 511.
        /// </summary>
        public abstract bool SE655_SetCodabarUpperOrLowerCaseStartStopCharactersDetection(int nCase);
        public abstract int SE655_GetCodabarLength1();
        public abstract int SE655_GetCodabarLength2();
        public abstract bool SE655_GetCodabarCLSIEditing();
        public abstract bool SE655_GetCodabarNOTISEditing();
        public abstract int SE655_GetCodabarUpperOrLowerCaseStartStopCharactersDetection();
        /// <summary>
        /// For SE655 Code 11, verification is an int and transmission is a flag.
        /// </summary>
        public abstract bool SE655_SetCode11Length1(int nLength);
        public abstract bool SE655_SetCode11Length2(int nLength);
        public abstract bool SE655_SetCode11CheckDigitVerification(int nVerification);
        public abstract bool SE655_SetCode11TransmitCheckDigit(bool bTranslate);
        public abstract int SE655_GetCode11Length1();
        public abstract int SE655_GetCode11Length2();
        public abstract int SE655_GetCode11CheckDigitVerification();
        public abstract bool SE655_GetCode11TransmitCheckDigit();
        /// <summary>
        /// The Code 128 lengths use codes 520 to 523.
        /// </summary>
        public abstract bool SE655_SetCode128Length1(int nLength);
        public abstract bool SE655_SetCode128Length2(int nLength);
        public abstract int SE655_GetCode128Length1();
        public abstract int SE655_GetCode128Length2();
        /// <summary>
        /// For SE655 Code 39, verification is an int, while transmission and full ASCII are flags.
        /// </summary>
        public abstract bool SE655_SetCode39Length1(int nLength);
        public abstract bool SE655_SetCode39Length2(int nLength);
        public abstract bool SE655_SetCode39CheckDigitVerification(int nVerification);
        public abstract bool SE655_SetCode39TransmitCheckDigit(bool bTranslate);
        public abstract bool SE655_SetCode39FullAsciiConversion(bool bFullAsciiConversion);
        public abstract int SE655_GetCode39Length1();
        public abstract int SE655_GetCode39Length2();
        public abstract int SE655_GetCode39CheckDigitVerification();
        public abstract bool SE655_GetCode39TransmitCheckDigit();
        public abstract bool SE655_GetCode39FullAsciiConversion();
        /// <summary>
        /// Code 32 conversion and prefix are flags.
        /// </summary>
        public abstract bool SE655_SetCode32ConvertCode39ToCode32(bool bConvert);
        public abstract bool SE655_SetCode32Prefix(bool bPrefix);
        public abstract bool SE655_GetCode32ConvertCode39ToCode32();
        public abstract bool SE655_GetCode32Prefix();
        /// <summary>
        /// The Code 93 and Discrete 2 of 5 lengths are ints.
        /// </summary>
        public abstract bool SE655_SetCode93Length1(int nLength);
        public abstract bool SE655_SetCode93Length2(int nLength);
        public abstract int SE655_GetCode93Length1();
        public abstract int SE655_GetCode93Length2();
        public abstract bool SE655_SetDiscrete2of5Length1(int nLength);
        public abstract bool SE655_SetDiscrete2of5Length2(int nLength);
        public abstract int SE655_GetDiscrete2of5Length1();
        public abstract int SE655_GetDiscrete2of5Length2();
        /// <summary>
        /// In SE655 UPC/EAN, supplementals, redundancy, AIM ID format, the preambles, security
        /// level and coupon report are ints; the remaining options are flags.
        /// </summary>
        public abstract bool SE655_SetUPCEANDecodeSupplementals(int nSupplemental);
        public abstract bool SE655_SetUPCEANDecodeSupplementalsRedundancy(int nRedundancy);
        public abstract bool SE655_SetUPCEANSupplementalAIMIDformat(int nFormat);
        public abstract bool SE655_SetUPCEANTransmitUPCACheckDigit(bool bTranslate);
        public abstract bool SE655_SetUPCEANTransmitUPCECheckDigit(bool bTranslate);
        public abstract bool SE655_SetUPCEANTransmitUPCE1CheckDigit(bool bTranslate);
        public abstract bool SE655_SetUPCEANUPCAPreamble(int nPreamble);
        public abstract bool SE655_SetUPCEANUPCEPreamble(int nPreamble);
        public abstract bool SE655_SetUPCEANUPCE1Preamble(int nPreamble);
        public abstract bool SE655_SetUPCEANConvertUPCEToA(bool bConvert);
        public abstract bool SE655_SetUPCEANConvertUPCE1ToA(bool bConvert);
        public abstract bool SE655_SetUPCEANEAN8ZeroExtend(bool bExtend);
        public abstract bool SE655_SetUPCEANSecurityLevel(int nSecurityLevel);
        public abstract bool SE655_SetUPCEANUCCCouponExtendedCode(bool bEnable);
        public abstract bool SE655_SetUPCEANCouponReport(int nReport);
        public abstract bool SE655_SetUPCEANISSNEAN(bool bEnable);
        /// <summary>
        /// The SE655 UPC/EAN getters (562 to 577) return the types their setters take, in the same
        /// order.
        /// </summary>
        public abstract int SE655_GetUPCEANDecodeSupplementals();
        public abstract int SE655_GetUPCEANDecodeSupplementalsRedundancy();
        public abstract int SE655_GetUPCEANSupplementalAIMIDformat();
        public abstract bool SE655_GetUPCEANTransmitUPCACheckDigit();
        public abstract bool SE655_GetUPCEANTransmitUPCECheckDigit();
        public abstract bool SE655_GetUPCEANTransmitUPCE1CheckDigit();
        public abstract int SE655_GetUPCEANUPCAPreamble();
        public abstract int SE655_GetUPCEANUPCEPreamble();
        public abstract int SE655_GetUPCEANUPCE1Preamble();
        public abstract bool SE655_GetUPCEANConvertUPCEToA();
        public abstract bool SE655_GetUPCEANConvertUPCE1ToA();
        public abstract bool SE655_GetUPCEANEAN8ZeroExtend();
        public abstract int SE655_GetUPCEANSecurityLevel();
        public abstract bool SE655_GetUPCEANUCCCouponExtendedCode();
        public abstract int SE655_GetUPCEANCouponReport();
        public abstract bool SE655_GetUPCEANISSNEAN();
        /// <summary>
        /// The DataBar conversion flag, 578/579.
        /// </summary>
        public abstract bool SE655_SetGS1DatabarConvertToUPCEAN(bool bConvert);
        public abstract bool SE655_GetGS1DatabarConvertToUPCEAN();
        /// <summary>
        /// For SE655 Interleaved 2 of 5, verification and lengths are ints, while transmission and
        /// EAN-13 conversion are flags.
        /// </summary>
        public abstract bool SE655_SetInterleaved2of5Length1(int nLength);
        public abstract bool SE655_SetInterleaved2of5Length2(int nLength);
        public abstract bool SE655_SetInterleaved2of5CheckDigitVerification(int nVerification);
        public abstract bool SE655_SetInterleaved2of5TransmitCheckDigit(bool bTranslate);
        public abstract bool SE655_SetInterleaved2of5ConvertI2of5ToEAN13(bool bConvert);
        public abstract int SE655_GetInterleaved2of5Length1();
        public abstract int SE655_GetInterleaved2of5Length2();
        public abstract int SE655_GetInterleaved2of5CheckDigitVerification();
        public abstract bool SE655_GetInterleaved2of5TransmitCheckDigit();
        public abstract bool SE655_GetInterleaved2of5ConvertI2of5ToEAN13();
        /// <summary>
        /// ISBT concatenation and its redundancy are ints, while the table check is a flag.
        /// </summary>
        public abstract bool SE655_SetISBT128Concatenation(int nConcatenation);
        public abstract bool SE655_SetISBT128CheckISBTTable(bool bChecked);
        public abstract bool SE655_SetISBT128ConcatenationRedundancy(int nRedundancy);
        public abstract int SE655_GetISBT128Concatenation();
        public abstract bool SE655_GetISBT128CheckISBTTable();
        public abstract int SE655_GetISBT128ConcatenationRedundancy();
        public abstract bool SE655_SetMatrix2of5Length1(int nLength);
        public abstract bool SE655_SetMatrix2of5Length2(int nLength);
        /// <summary>
        /// For SE655 Matrix 2 of 5, redundancy, check digit and transmission are flags.
        /// </summary>
        public abstract bool SE655_SetMatrix2of5Redundancy(bool bRedundancy);
        public abstract bool SE655_SetMatrix2of5CheckDigit(bool bCheckDigit);
        public abstract bool SE655_SetMatrix2of5TransmitCheckDigit(bool bTransmit);
        public abstract int SE655_GetMatrix2of5ILength1();
        public abstract int SE655_GetMatrix2of5Length2();
        public abstract bool SE655_GetMatrix2of5Redundancy();
        public abstract bool SE655_GetMatrix2of5CheckDigit();
        public abstract bool SE655_GetMatrix2of5TransmitCheckDigit();
        public abstract bool SE655_SetMSILength1(int nLength);
        public abstract bool SE655_SetMSILength2(int nLength);
        /// <summary>
        /// The SE655 MSI check digit is a flag, while the algorithm is an int.
        /// </summary>
        public abstract bool SE655_SetMSICheckDigit(bool bChecked);
        public abstract bool SE655_SetMSITransmitCheckDigit(bool bTranslate);
        public abstract bool SE655_SetMSICheckDigitAlgorithm(int nAlgorithm);
        public abstract int SE655_GetMSILength1();
        public abstract int SE655_GetMSILength2();
        public abstract bool SE655_GetMSICheckDigit();
        public abstract bool SE655_GetMSITransmitCheckDigit();
        public abstract int SE655_GetMSICheckDigitAlgorithm();
        /// <summary>
        /// SE655_SetInverse1D takes a bool.
        /// </summary>
        public abstract bool SE655_SetInverse1D(bool bInverse);
        public abstract bool SE655_GetInverse1D();
        /// <summary>
        /// The linear security level is an int.
        /// </summary>
        public abstract bool SE655_SetLinearSecurityLevel(int nLevel);
        public abstract int SE655_GetLinearSecurityLevel();
        /// <summary>
        /// SE655_ResetModule (620) takes nothing and returns void.
        /// </summary>
        public abstract void SE655_ResetModule();
        /// <summary>
        /// The transmit code ID is passed as an int id.
        /// </summary>
        public abstract bool SE655_SetTransmitCodeID(int id);
        public abstract int SE655_GetTransmitCodeID();
        /// <summary>
        /// SetClearPreviousData (623) returns bool, and GetClearPreviousData (624) returns the
        /// flag.
        /// </summary>
        public abstract bool SetClearPreviousData(bool clear);
        public abstract bool GetClearPreviousData();
        /// <summary>
        /// The EX25 methods are all setters that return bool, and no getter for them is declared,
        /// so settings sent through them cannot be read back through this class.
        /// </summary>
        public abstract bool EX25_SetAztecEAN128Emulation(bool enable);
        public abstract bool EX25_SetAztecRuneUse(bool use);
        public abstract bool EX25_SetAztecStructuredAppend(bool use);
        public abstract bool EX25_SetAztecStructuredAppendHeaderTransmission(bool use);
        public abstract bool EX25_SetBPOCheckDigitTransmission(bool use);
        /// <summary>
        /// Codabar start/stop transmission, concatenation and concatenation mode take ints, while
        /// the check digit and CLSI options are flags.
        /// </summary>
        public abstract bool EX25_SetCodabarStartStopTransmission(int start_stop_transmission);
        public abstract bool EX25_SetCodabarCheckDigitVerification(bool use);
        public abstract bool EX25_SetCodabarCheckDigitTransmission(bool use);
        public abstract bool EX25_SetCodabarCLSI_LibrarySystem(bool use);
        public abstract bool EX25_SetCodabarConcatenation(int concatenation);
        public abstract bool EX25_SetCodabarConcatenationMode(int concatenation_mode);
        public abstract bool EX25_SetCode11CheckDigitTransmission(bool use);
        /// <summary>
        /// The Code 39 reading range and tolerance are ints.
        /// </summary>
        public abstract bool EX25_SetCode39ReadingRange(int reading_range);
        public abstract bool EX25_SetCode39ReadingTolerance(int reading_tolerance);
        public abstract bool EX25_SetCode39StartStopTransmission(bool use);
        public abstract bool EX25_SetCode39UnconventionalCode(bool use);
        public abstract bool EX25_SetCode39FullASCIIConversion(bool use);
        /// <summary>
        /// EX25_SetCode39CheckDigitVerification takes an int named value, while check digit
        /// transmission is a flag.
        /// </summary>
        public abstract bool EX25_SetCode39CheckDigitVerification(int value);
        public abstract bool EX25_SetCode39CheckDigitTransmission(bool use);
        public abstract bool EX25_SetCode39AcceptedStartCharacter(int value);
        public abstract bool EX25_SetCode93OutputMode(int output_mode);
        public abstract bool EX25_SetCode128CheckDigitVerification(bool use);
        public abstract bool EX25_SetGS1_128UnconventionalCode(bool use);
        public abstract bool EX25_SetGS1_128Identifier(int identifier);
        public abstract bool EX25_SetGS1_128GTIN_Processing(bool use);
        public abstract bool EX25_SetISBT_Concatenation(int concatenation);
        public abstract bool EX25_SetISBT_ConcatenationTransmission(int concatenation_transmission);
        /// <summary>
        /// The FNC1 separator is an sbyte, whose range is -128 to 127. A character code above 127
        /// does not fit as written; for example, 200 would have to be passed as -56 to keep its bit
        /// pattern.
        /// </summary>
        public abstract bool EX25_SetCode128_GS1_128_ISBT_FNC1SeparatorCharacter(sbyte separator_character);
        public abstract bool EX25_SetCode128_GS1_128_ISBT_ReadingRange(int reading_range);
        public abstract bool EX25_SetCode128_GS1_128_ISBT_ReadingTolerance(int reading_tolerance);
        public abstract bool EX25_SetCode128_GS1_128_ISBT_OutputMode(int output_mode);
        public abstract bool EX25_SetDataMatrixMirroredLabelsActivation(bool use);
        public abstract bool EX25_SetDataMatrixStructuredAppend(bool use);
        public abstract bool EX25_SetDataMatrixStructuredAppendHeaderTransmission(bool use);
        public abstract bool EX25_SetUPCA_CheckDigitTransmission(bool use);
        public abstract bool EX25_SetUPCA_NumberSystemTransmission(bool use);
        public abstract bool EX25_SetUPCA_TransmittedToEAN13(bool use);
        public abstract bool EX25_SetUPCE_CheckDigitTransmission(bool use);
        public abstract bool EX25_SetUPCE_NumberSystemTransmission(bool use);
        public abstract bool EX25_SetUPCE_TransmittedToUPCA(bool use);
        public abstract bool EX25_SetEAN13CheckDigitTransmission(bool use);
        public abstract bool EX25_SetEAN13ISBNConversion(bool use);
        public abstract bool EX25_SetEAN13ISMNConversion(bool use);
        public abstract bool EX25_SetEAN13ISSNConversion(bool use);
        public abstract bool EX25_SetEAN8CheckDigitTransmission(bool use);
        public abstract bool EX25_SetEAN8TransmittedToEAN13(bool use);
        public abstract bool EX25_SetUPC_EAN_GTIN_Processing(bool use);
        /// <summary>
        /// The addon digits setting is an int, while AddOn2 and AddOn5 are flags.
        /// </summary>
        public abstract bool EX25_SetUPC_EAN_AddOnDigits(int addon_digits);
        public abstract bool EX25_SetUPC_EAN_AddOn2(bool use);
        public abstract bool EX25_SetUPC_EAN_AddOn5(bool use);
        /// <summary>
        /// Addon digit security is an sbyte, so it has the same -128 to 127 range as the FNC1
        /// separator.
        /// </summary>
        public abstract bool EX25_SetUPC_EAN_AddOnDigitSecurity(sbyte addon_digit_security);
        public abstract bool EX25_SetUPC_EAN_ReadingRange(int reading_range);
        public abstract bool EX25_SetGS1_Composite_UCC_GS1_128_Emulation(bool use);
        public abstract bool EX25_SetGS1_Composite_LinearOnlyTransmissionMode(bool use);
        public abstract bool EX25_SetInterleaved2of5ReadingTolerance(int reading_tolerance);
        public abstract bool EX25_SetInterleaved2of5CheckDigitVerification(int checkdigit_verification);
        public abstract bool EX25_SetInterleaved2of5CheckDigitTransmission(bool use);
        public abstract bool EX25_SetMatrix2of5StartStopTransmission(int start_stop_transmission);
        public abstract bool EX25_SetMSICodeCheckDigitTransmission(bool use);
        public abstract bool EX25_SetPDF417IrregularPDF(bool use);
        public abstract bool EX25_SetPDF417StructuredAppend(bool use);
        public abstract bool EX25_SetPDF417StructuredAppendHeaderTransmission(bool use);
        public abstract bool EX25_SetMICROPDFCode128Emulation(bool use);
        public abstract bool EX25_SetPlanetCheckDigitTransmission(bool use);
        public abstract bool EX25_SetPlesseyCheckDigitTransmission(bool use);
        public abstract bool EX25_SetPlesseyUnconventionalStop(bool use);
        public abstract bool EX25_SetPostnetChekDigitTransmission(bool use);
        public abstract bool EX25_SetQRCodeStructuredAppend(bool use);
        public abstract bool EX25_SetQRCodeStructuredAppendHeaderTransmission(bool use);
        public abstract bool EX25_SetStandard2of5Format(int format);
        public abstract bool EX25_SetStandard2of5CheckDigitVerification(int checkdigit_verification);
        public abstract bool EX25_SetStandard2of5CheckDigitTransmission(bool use);
        public abstract bool EX25_SetTelepenFormat(int format);
        public abstract bool EX25_SetTLC39LinearOnlyTransmissionMode(bool use);
        /// <summary>
        /// TLC39 ECI security is the third sbyte parameter.
        /// </summary>
        public abstract bool EX25_SetTLC39ECI_Security(sbyte ECI_security);
        /// <summary>
        /// Decoding security and cell phone reading are ints, while damaged 1D codes and extensive
        /// search are flags.
        /// </summary>
        public abstract bool EX25_SetDecodingSecurity(int decoding_security);
        public abstract bool EX25_SetCellPhoneReading(int cell_phone_reading);
        public abstract bool EX25_SetDamaged1DCodes(bool use);
        public abstract bool EX25_SetExtensiveBarcodeSearch(bool use);
        /// <summary>
        /// Illumination level, image rotation, image flip, imager decode mode, initial 1D search
        /// area and lighting goal are all ints.
        /// </summary>
        public abstract bool EX25_SetIlluminationLevel(int illumination_level);
        public abstract bool EX25_SetImageRotation(int rotation);
        public abstract bool EX25_SetImageFlip(int flip);
        public abstract bool EX25_SetImagerDecodeMode(int decode_mode);
        public abstract bool EX25_SetInitial1DSearchArea(int search_area);
        public abstract bool EX25_SetLightingGoal(int light_goal);
        /// <summary>
        /// The SE1524 Codabar lengths are ints, while CLSI and NOTIS editing are flags.
        /// </summary>
        public abstract bool SE1524_SetCodabarLength1(int nLength);
        public abstract bool SE1524_SetCodabarLength2(int nLength);
        public abstract bool SE1524_SetCodabarCLSIEditing(bool bUse);
        public abstract bool SE1524_SetCodabarNOTISEditing(bool bUse);
        public abstract int SE1524_GetCodabarLength1();
        public abstract int SE1524_GetCodabarLength2();
        public abstract bool SE1524_GetCodabarCLSIEditing();
        public abstract bool SE1524_GetCodabarNOTISEditing();
        /// <summary>
        /// For SE1524 Code 39, verification is an int, while transmission and full ASCII are flags.
        /// </summary>
        public abstract bool SE1524_SetCode39Length1(int nLength);
        public abstract bool SE1524_SetCode39Length2(int nLength);
        public abstract bool SE1524_SetCode39CheckDigitVerification(int nVerification);
        public abstract bool SE1524_SetCode39TransmitCheckDigit(bool bTranslate);
        public abstract bool SE1524_SetCode39FullAsciiConversion(bool bFullAsciiConversion);
        public abstract int SE1524_GetCode39Length1();
        public abstract int SE1524_GetCode39Length2();
        public abstract int SE1524_GetCode39CheckDigitVerification();
        public abstract bool SE1524_GetCode39TransmitCheckDigit();
        public abstract bool SE1524_GetCode39FullAsciiConversion();
        /// <summary>
        /// The Code 32 conversion and prefix are flags.
        /// </summary>
        public abstract bool SE1524_SetCode32ConvertCode39ToCode32(bool bConvert);
        public abstract bool SE1524_SetCode32Prefix(bool bPrefix);
        public abstract bool SE1524_GetCode32ConvertCode39ToCode32();
        public abstract bool SE1524_GetCode32Prefix();
        public abstract bool SE1524_SetCode93Length1(int nLength);
        public abstract bool SE1524_SetCode93Length2(int nLength);
        public abstract int SE1524_GetCode93Length1();
        public abstract int SE1524_GetCode93Length2();
        public abstract bool SE1524_SetDiscrete2of5Length1(int nLength);
        public abstract bool SE1524_SetDiscrete2of5Length2(int nLength);
        public abstract int SE1524_GetDiscrete2of5Length1();
        public abstract int SE1524_GetDiscrete2of5Length2();
        /// <summary>
        /// In SE1524 UPC/EAN, supplementals, redundancy, the preambles and security level are ints;
        /// the other options are flags.
        /// </summary>
        public abstract bool SE1524_SetUPCEANDecodeSupplementals(int nSupplemental);
        public abstract bool SE1524_SetUPCEANDecodeSupplementalsRedundancy(int nRedundancy);
        public abstract bool SE1524_SetUPCEANTransmitUPCACheckDigit(bool bTranslate);
        public abstract bool SE1524_SetUPCEANTransmitUPCECheckDigit(bool bTranslate);
        public abstract bool SE1524_SetUPCEANTransmitUPCE1CheckDigit(bool bTranslate);
        public abstract bool SE1524_SetUPCEANUPCAPreamble(int nPreamble);
        public abstract bool SE1524_SetUPCEANUPCEPreamble(int nPreamble);
        public abstract bool SE1524_SetUPCEANUPCE1Preamble(int nPreamble);
        public abstract bool SE1524_SetUPCEANConvertUPCEToA(bool bConvert);
        public abstract bool SE1524_SetUPCEANConvertUPCE1ToA(bool bConvert);
        public abstract bool SE1524_SetUPCEANEAN8ZeroExtend(bool bExtend);
        public abstract bool SE1524_SetUPCEANSecurityLevel(int nSecurityLevel);
        public abstract bool SE1524_SetUPCEANUCCCouponExtendedCode(bool bEnable);
        /// <summary>
        /// The SE1524 UPC/EAN getters (753 to 765) mirror the setters' order and types.
        /// </summary>
        public abstract int SE1524_GetUPCEANDecodeSupplementals();
        public abstract int SE1524_GetUPCEANDecodeSupplementalsRedundancy();
        public abstract bool SE1524_GetUPCEANTransmitUPCACheckDigit();
        public abstract bool SE1524_GetUPCEANTransmitUPCECheckDigit();
        public abstract bool SE1524_GetUPCEANTransmitUPCE1CheckDigit();
        public abstract int SE1524_GetUPCEANUPCAPreamble();
        public abstract int SE1524_GetUPCEANUPCEPreamble();
        public abstract int SE1524_GetUPCEANUPCE1Preamble();
        public abstract bool SE1524_GetUPCEANConvertUPCEToA();
        public abstract bool SE1524_GetUPCEANConvertUPCE1ToA();
        public abstract bool SE1524_GetUPCEANEAN8ZeroExtend();
        public abstract int SE1524_GetUPCEANSecurityLevel();
        public abstract bool SE1524_GetUPCEANUCCCouponExtendedCode();
        /// <summary>
        /// For SE1524 Interleaved 2 of 5, verification and lengths are ints.
        /// </summary>
        public abstract bool SE1524_SetInterleaved2of5Length1(int nLength);
        public abstract bool SE1524_SetInterleaved2of5Length2(int nLength);
        public abstract bool SE1524_SetInterleaved2of5CheckDigitVerification(int nVerification);
        public abstract bool SE1524_SetInterleaved2of5TransmitCheckDigit(bool bTranslate);
        public abstract bool SE1524_SetInterleaved2of5ConvertI2of5ToEAN13(bool bConvert);
        public abstract int SE1524_GetInterleaved2of5Length1();
        public abstract int SE1524_GetInterleaved2of5Length2();
        public abstract int SE1524_GetInterleaved2of5CheckDigitVerification();
        public abstract bool SE1524_GetInterleaved2of5TransmitCheckDigit();
        public abstract bool SE1524_GetInterleaved2of5ConvertI2of5ToEAN13();
        /// <summary>
        /// The SE1524 MSI check digit is a flag, while the algorithm is an int.
        /// </summary>
        public abstract bool SE1524_SetMSILength1(int nLength);
        public abstract bool SE1524_SetMSILength2(int nLength);
        public abstract bool SE1524_SetMSICheckDigit(bool bChecked);
        public abstract bool SE1524_SetMSITransmitCheckDigit(bool bTranslate);
        public abstract bool SE1524_SetMSICheckDigitAlgorithm(int nAlgorithm);
        public abstract int SE1524_GetMSILength1();
        public abstract int SE1524_GetMSILength2();
        public abstract bool SE1524_GetMSICheckDigit();
        public abstract bool SE1524_GetMSITransmitCheckDigit();
        public abstract int SE1524_GetMSICheckDigitAlgorithm();
        /// <summary>
        /// The linear security level is an int.
        /// </summary>
        public abstract bool SE1524_SetLinearSecurityLevel(int nLevel);
        public abstract int SE1524_GetLinearSecurityLevel();
        /// <summary>
        /// SE1524_SetBiDirectionalRedundancy takes a bool.
        /// </summary>
        public abstract bool SE1524_SetBiDirectionalRedundancy(bool use);
        public abstract bool SE1524_GetBiDirectionalRedundancy();
        /// <summary>
        /// The transmit code ID is an int.
        /// </summary>
        public abstract bool SE1524_SetTransmitCodeID(int id);
        public abstract int SE1524_GetTransmitCodeID();
        /// <summary>
        /// The SE1524 reset, resume and pause methods (792 to 794) take nothing and return void.
        /// </summary>
        public abstract void SE1524_ResetModule();
        public abstract void SE1524_ResumeModule();
        public abstract void SE1524_PauseModule();
        /// <summary>
        /// SetPrefix3 (795) and SetSuffix3 (797) take strings and return bool, like SetPrefix1.
        /// </summary>
        public abstract bool SetPrefix3(string strPrefix3);
        public abstract string GetPrefix3();
        public abstract bool SetSuffix3(string strSuffix3);
        public abstract string GetSuffix3();
        /// <summary>
        /// The SE965 methods repeat the SE655 signatures, so the parameter types match the SE655
        /// method of the same name.
        /// </summary>
        public abstract bool SE965_SetBooklandISBNFormat(int format);
        public abstract int SE965_GetBooklandISBNFormat();
        public abstract bool SE965_SetCodabarLength1(int nLength);
        public abstract bool SE965_SetCodabarLength2(int nLength);
        public abstract bool SE965_SetCodabarCLSIEditing(bool bUse);
        public abstract bool SE965_SetCodabarNOTISEditing(bool bUse);
        /// <summary>
        /// The case detection setting takes an int.
        /// </summary>
        public abstract bool SE965_SetCodabarUpperOrLowerCaseStartStopCharactersDetection(int nCase);
        public abstract int SE965_GetCodabarLength1();
        public abstract int SE965_GetCodabarLength2();
        public abstract bool SE965_GetCodabarCLSIEditing();
        public abstract bool SE965_GetCodabarNOTISEditing();
        public abstract int SE965_GetCodabarUpperOrLowerCaseStartStopCharactersDetection();
        public abstract bool SE965_SetCode11Length1(int nLength);
        public abstract bool SE965_SetCode11Length2(int nLength);
        public abstract bool SE965_SetCode11CheckDigitVerification(int nVerification);
        public abstract bool SE965_SetCode11TransmitCheckDigit(bool bTranslate);
        public abstract int SE965_GetCode11Length1();
        public abstract int SE965_GetCode11Length2();
        public abstract int SE965_GetCode11CheckDigitVerification();
        public abstract bool SE965_GetCode11TransmitCheckDigit();
        public abstract bool SE965_SetCode128Length1(int nLength);
        public abstract bool SE965_SetCode128Length2(int nLength);
        public abstract int SE965_GetCode128Length1();
        public abstract int SE965_GetCode128Length2();
        public abstract bool SE965_SetCode39Length1(int nLength);
        public abstract bool SE965_SetCode39Length2(int nLength);
        public abstract bool SE965_SetCode39CheckDigitVerification(int nVerification);
        public abstract bool SE965_SetCode39TransmitCheckDigit(bool bTranslate);
        public abstract bool SE965_SetCode39FullAsciiConversion(bool bFullAsciiConversion);
        public abstract int SE965_GetCode39Length1();
        public abstract int SE965_GetCode39Length2();
        public abstract int SE965_GetCode39CheckDigitVerification();
        public abstract bool SE965_GetCode39TransmitCheckDigit();
        public abstract bool SE965_GetCode39FullAsciiConversion();
        public abstract bool SE965_SetCode32ConvertCode39ToCode32(bool bConvert);
        public abstract bool SE965_SetCode32Prefix(bool bPrefix);
        public abstract bool SE965_GetCode32ConvertCode39ToCode32();
        public abstract bool SE965_GetCode32Prefix();
        public abstract bool SE965_SetCode93Length1(int nLength);
        public abstract bool SE965_SetCode93Length2(int nLength);
        public abstract int SE965_GetCode93Length1();
        public abstract int SE965_GetCode93Length2();
        public abstract bool SE965_SetDiscrete2of5Length1(int nLength);
        public abstract bool SE965_SetDiscrete2of5Length2(int nLength);
        public abstract int SE965_GetDiscrete2of5Length1();
        public abstract int SE965_GetDiscrete2of5Length2();
        /// <summary>
        /// The SE965 UPC/EAN setters (845 to 860) use the same int/bool split as SE655.
        /// </summary>
        public abstract bool SE965_SetUPCEANDecodeSupplementals(int nSupplemental);
        public abstract bool SE965_SetUPCEANDecodeSupplementalsRedundancy(int nRedundancy);
        public abstract bool SE965_SetUPCEANSupplementalAIMIDformat(int nFormat);
        public abstract bool SE965_SetUPCEANTransmitUPCACheckDigit(bool bTranslate);
        public abstract bool SE965_SetUPCEANTransmitUPCECheckDigit(bool bTranslate);
        public abstract bool SE965_SetUPCEANTransmitUPCE1CheckDigit(bool bTranslate);
        public abstract bool SE965_SetUPCEANUPCAPreamble(int nPreamble);
        public abstract bool SE965_SetUPCEANUPCEPreamble(int nPreamble);
        public abstract bool SE965_SetUPCEANUPCE1Preamble(int nPreamble);
        public abstract bool SE965_SetUPCEANConvertUPCEToA(bool bConvert);
        public abstract bool SE965_SetUPCEANConvertUPCE1ToA(bool bConvert);
        public abstract bool SE965_SetUPCEANEAN8ZeroExtend(bool bExtend);
        public abstract bool SE965_SetUPCEANSecurityLevel(int nSecurityLevel);
        public abstract bool SE965_SetUPCEANUCCCouponExtendedCode(bool bEnable);
        public abstract bool SE965_SetUPCEANCouponReport(int nReport);
        public abstract bool SE965_SetUPCEANISSNEAN(bool bEnable);
        /// <summary>
        /// The SE965 UPC/EAN getters (861 to 876) return the matching types.
        /// </summary>
        public abstract int SE965_GetUPCEANDecodeSupplementals();
        public abstract int SE965_GetUPCEANDecodeSupplementalsRedundancy();
        public abstract int SE965_GetUPCEANSupplementalAIMIDformat();
        public abstract bool SE965_GetUPCEANTransmitUPCACheckDigit();
        public abstract bool SE965_GetUPCEANTransmitUPCECheckDigit();
        public abstract bool SE965_GetUPCEANTransmitUPCE1CheckDigit();
        public abstract int SE965_GetUPCEANUPCAPreamble();
        public abstract int SE965_GetUPCEANUPCEPreamble();
        public abstract int SE965_GetUPCEANUPCE1Preamble();
        public abstract bool SE965_GetUPCEANConvertUPCEToA();
        public abstract bool SE965_GetUPCEANConvertUPCE1ToA();
        public abstract bool SE965_GetUPCEANEAN8ZeroExtend();
        public abstract int SE965_GetUPCEANSecurityLevel();
        public abstract bool SE965_GetUPCEANUCCCouponExtendedCode();
        public abstract int SE965_GetUPCEANCouponReport();
        public abstract bool SE965_GetUPCEANISSNEAN();
        public abstract bool SE965_SetGS1DatabarConvertToUPCEAN(bool bConvert);
        public abstract bool SE965_GetGS1DatabarConvertToUPCEAN();
        /// <summary>
        /// SE965 Interleaved 2 of 5 uses ints for verification.
        /// </summary>
        public abstract bool SE965_SetInterleaved2of5Length1(int nLength);
        public abstract bool SE965_SetInterleaved2of5Length2(int nLength);
        public abstract bool SE965_SetInterleaved2of5CheckDigitVerification(int nVerification);
        public abstract bool SE965_SetInterleaved2of5TransmitCheckDigit(bool bTranslate);
        public abstract bool SE965_SetInterleaved2of5ConvertI2of5ToEAN13(bool bConvert);
        public abstract int SE965_GetInterleaved2of5Length1();
        public abstract int SE965_GetInterleaved2of5Length2();
        public abstract int SE965_GetInterleaved2of5CheckDigitVerification();
        public abstract bool SE965_GetInterleaved2of5TransmitCheckDigit();
        public abstract bool SE965_GetInterleaved2of5ConvertI2of5ToEAN13();
        public abstract bool SE965_SetISBT128Concatenation(int nConcatenation);
        public abstract bool SE965_SetISBT128CheckISBTTable(bool bChecked);
        public abstract bool SE965_SetISBT128ConcatenationRedundancy(int nRedundancy);
        public abstract int SE965_GetISBT128Concatenation();
        public abstract bool SE965_GetISBT128CheckISBTTable();
        public abstract int SE965_GetISBT128ConcatenationRedundancy();
        public abstract bool SE965_SetMatrix2of5Length1(int nLength);
        public abstract bool SE965_SetMatrix2of5Length2(int nLength);
        /// <summary>
        /// SE965 Matrix 2 of 5 redundancy is a flag.
        /// </summary>
        public abstract bool SE965_SetMatrix2of5Redundancy(bool bRedundancy);
        public abstract bool SE965_SetMatrix2of5CheckDigit(bool bCheckDigit);
        public abstract bool SE965_SetMatrix2of5TransmitCheckDigit(bool bTransmit);
        public abstract int SE965_GetMatrix2of5ILength1();
        public abstract int SE965_GetMatrix2of5Length2();
        public abstract bool SE965_GetMatrix2of5Redundancy();
        public abstract bool SE965_GetMatrix2of5CheckDigit();
        public abstract bool SE965_GetMatrix2of5TransmitCheckDigit();
        public abstract bool SE965_SetMSILength1(int nLength);
        public abstract bool SE965_SetMSILength2(int nLength);
        public abstract bool SE965_SetMSICheckDigit(bool bChecked);
        public abstract bool SE965_SetMSITransmitCheckDigit(bool bTranslate);
        public abstract bool SE965_SetMSICheckDigitAlgorithm(int nAlgorithm);
        public abstract int SE965_GetMSILength1();
        public abstract int SE965_GetMSILength2();
        public abstract bool SE965_GetMSICheckDigit();
        public abstract bool SE965_GetMSITransmitCheckDigit();
        public abstract int SE965_GetMSICheckDigitAlgorithm();
        /// <summary>
        /// SE965_SetInverse1D takes a bool.
        /// </summary>
        public abstract bool SE965_SetInverse1D(bool bInverse);
        public abstract bool SE965_GetInverse1D();
        public abstract bool SE965_SetLinearSecurityLevel(int nLevel);
        public abstract int SE965_GetLinearSecurityLevel();
        /// <summary>
        /// SE965_ResetModule (919) takes nothing and returns void.
        /// </summary>
        public abstract void SE965_ResetModule();
        public abstract bool SE965_SetTransmitCodeID(int id);
        public abstract int SE965_GetTransmitCodeID();
        /// <summary>
        /// Adaptive scanning takes an int named status, and the getter returns an int.
        /// </summary>
        public abstract bool SE965_SetAdaptiveScanning(int status);
        public abstract int SE965_GetAdaptiveScanning();
        /// <summary>
        /// The scan angle is an int.
        /// </summary>
        public abstract bool SE965_SetScanAngle(int angle);
        public abstract int SE965_GetScanAngle();
        /// <summary>
        /// Continuous scan takes an int status rather than a bool.
        /// </summary>
        public abstract bool SE965_SetContinuousScan(int status);
        public abstract int SE965_GetContinuousScan();
        /// <summary>
        /// For SE4500, multiple barcode scan is a flag, and the getter is listed before the setter.
        /// </summary>
        public abstract bool SE4500_GetMultipleBarcodeScan();
        public abstract bool SE4500_SetMultipleBarcodeScan(bool bEnable);
        /// <summary>
        /// The scan range is an int.
        /// </summary>
        public abstract int SE4500_GetMultipleBarcodeScanRange();
        public abstract bool SE4500_SetMultipleBarcodeScanRange(int range);
        /// <summary>
        /// Sorting use is a flag.
        /// </summary>
        public abstract bool SE4500_GetMultipleBarcodeSortingUse();
        public abstract bool SE4500_SetMultipleBarcodeSortingUse(bool use);
        /// <summary>
        /// EX25_SetAimingBeam takes an int named type, and EX25_SetAimingBeamDuration takes an int.
        /// </summary>
        public abstract bool EX25_SetAimingBeam(int type);
        public abstract bool EX25_SetAimingBeamDuration(int duration);
        /// <summary>
        /// Center decoding is a flag, while its tolerance is an int; 1885 is the last method and
        /// corresponds to code 937.
        /// </summary>
        public abstract bool EX25_SetCenterDecoding(bool enable);
        public abstract bool EX25_SetCenterDecodingTolerance(int tolerance);
    }
}
