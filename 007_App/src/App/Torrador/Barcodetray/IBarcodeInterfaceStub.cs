/*
 * Declares the service side of a barcode scanner interface reached over Android Binder, where
 * every operation is an abstract method that a concrete subclass must override and each has its
 * own integer transaction code. The operations cover opening and closing the scanner, starting and
 * stopping scans, output settings such as prefixes, suffixes, delays and intent strings, and many
 * SE4750_-prefixed engine and symbology options, plus settings export, import and reset. Most
 * settings come as Set/Get pairs whose value types match. Nothing here keeps state or checks
 * arguments; that is left to the subclass.
 */
using System;
using Android.OS;
namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, IBarcodeInterface
	{
		/// <summary>
		/// Open and Close return an int status rather than a bool. This contract fixes no meaning
		/// for the numbers, so callers depend on the implementing service to know which values mean
		/// success. IsBarcodeOpened reports its answer as a bool instead.
		/// </summary>
		public abstract int Open();
		public abstract int Close();
		public abstract bool IsBarcodeOpened();
		/// <summary>
		/// ScanStart and ScanStop also return int status codes. They are separate calls from the
		/// enable flag below, which has its own IsScanEnable/SetScanEnable pair.
		/// </summary>
		public abstract int ScanStart();
		public abstract int ScanStop();
		public abstract bool IsScanEnable();
		/// <summary>
		/// SetScanEnable returns void, unlike most setters here. A caller can confirm the change
		/// only by reading IsScanEnable afterwards.
		/// </summary>
		public abstract void SetScanEnable(bool bEnable);
		/// <summary>
		/// Version info can only be read; the contract has no setter for it.
		/// </summary>
		public abstract string GetVersionInfo();
		/// <summary>
		/// The scan timeout is a float in both directions. SetScanTimeout reports the outcome as a
		/// bool, so an implementation can signal a rejected value without throwing.
		/// </summary>
		public abstract bool SetScanTimeout(float nTimeout);
		public abstract float GetScanTimeout();
		/// <summary>
		/// The receive type is a plain int with no range enforced at this level. An override gets
		/// whatever integer the caller sends, and SetRecvType returns nothing.
		/// </summary>
		public abstract int GetRecvType();
		public abstract void SetRecvType(int nRecvType);
		/// <summary>
		/// There are two prefix slots and two suffix slots, all strings, and every setter returns
		/// bool. The four pairs take codes 13 to 20 with the setter first, so SetPrefix1 is 13 and
		/// GetPrefix1 is 14.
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
		/// In this run the getter comes before the setter (GetEnableKeyupStop is 21,
		/// SetEnableKeyupStop is 22). This is the reverse of the prefix block, which shows that
		/// each code follows declaration order rather than a Set-first pattern.
		/// </summary>
		public abstract bool GetEnableKeyupStop();
		public abstract void SetEnableKeyupStop(bool bSetEnableKeyupStop);
		/// <summary>
		/// Multi-scan and key-up stop are plain bool flags, and their setters return void.
		/// </summary>
		public abstract bool GetMultiScan();
		public abstract void SetMultiScan(bool bEnable);
		/// <summary>
		/// Success and failure notifications are separate int settings. The contract does not limit
		/// their range.
		/// </summary>
		public abstract int GetScanSuccessNoti();
		public abstract void SetScanSuccessNoti(int nNoti);
		public abstract int GetScanFailNoti();
		public abstract void SetScanFailNoti(int nNoti);
		/// <summary>
		/// Delay is set through a mode and a custom time, both ints with void setters.
		/// </summary>
		public abstract int GetDelayMode();
		public abstract void SetDelayMode(int nMode);
		public abstract int GetCustomDelayTime();
		public abstract void SetCustomDelayTime(int nDelayTime);
		/// <summary>
		/// GetDelayTime has no matching setter in this contract, so callers can only read it.
		/// </summary>
		public abstract int GetDelayTime();
		/// <summary>
		/// The intent name, barcode-data string and sym-data string are all strings with void
		/// setters. Nothing at this level checks for null or empty input before it reaches the
		/// override.
		/// </summary>
		public abstract string GetIntentName();
		public abstract void SetIntentName(string IntentName);
		public abstract string GetIntentBarcodeData();
		public abstract void SetIntentBarcodeData(string BarcodeData);
		public abstract string GetIntentSymData();
		public abstract void SetIntentSymData(string SymData);
		/// <summary>
		/// The decoding charset is passed by name as a string. SetDecodingCharset returns bool, so
		/// an implementation can report a name it cannot use.
		/// </summary>
		public abstract string GetDecodingCharset();
		public abstract bool SetDecodingCharset(string strCharset);
		/// <summary>
		/// For the URL direction flag the setter is declared before its getter, the reverse of the
		/// charset pair above. That order is why the setter's code is 42 and the getter's is 43.
		/// </summary>
		public abstract bool SetURLDirection(bool bEnable);
		public abstract bool GetURLDirection();
		/// <summary>
		/// From here on, members carry the SE4750_ prefix. Video start, video stop and snapshot
		/// return void, so the call itself gives no sign of success.
		/// </summary>
		public abstract void SE4750_StartVideo();
		public abstract void SE4750_StopVideo();
		public abstract void SE4750_TakeSnap();
		/// <summary>
		/// Illumination power level is an int in both directions, and its setter returns bool.
		/// </summary>
		public abstract bool SE4750_SetIllumiationPowerLevel(int nPWLevel);
		public abstract int SE4750_GetIllumiationPowerLevel();
		public abstract bool SE4750_SetPicklistMode(bool bEnable);
		public abstract bool SE4750_GetPicklistMode();
		/// <summary>
		/// The same-symbol decode timeout is a float like the scan timeout, but it is a separate
		/// setting with its own pair of codes (51 and 52).
		/// </summary>
		public abstract bool SE4750_SetTimeoutDecodeSameSymbol(float fTimeout);
		public abstract float SE4750_GetTimeoutDecodeSameSymbol();
		/// <summary>
		/// The code-ID character option is an int, while the no-read message option is a bool.
		/// </summary>
		public abstract bool SE4750_SetTransmitCodeIDCharacter(int nChar);
		public abstract int SE4750_GetTransmitCodeIDCharacter();
		public abstract bool SE4750_SetTransmitNoReadMessage(bool bTrasmit);
		public abstract bool SE4750_GetTransmitNoReadMessage();
		/// <summary>
		/// Fuzzy 1D processing, mobile phone display mode and image cropping are bool switches, and
		/// each setter returns bool.
		/// </summary>
		public abstract bool SE4750_SetFuzzy1DProcessing(bool bProcessing);
		public abstract bool SE4750_GetFuzzy1DProcessing();
		public abstract bool SE4750_SetMobilePhoneDisplayMode(bool bEnable);
		public abstract bool SE4750_GetMobilePhoneDisplayMode();
		public abstract bool SE4750_SetImageCropping(bool bEnable);
		public abstract bool SE4750_GetImageCropping();
		/// <summary>
		/// The four crop edges are independent int settings, each set by its own call. Nothing here
		/// ties them together, so any rule relating top to bottom or left to right belongs to the
		/// override.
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
		/// SetAllEnable and SetAllDisable take no argument and return void.
		/// SE4750_SetSymbologyEnable instead takes an int nIdent plus a bool and returns bool.
		/// </summary>
		public abstract void SE4750_SetAllEnable();
		public abstract void SE4750_SetAllDisable();
		/// <summary>
		/// No getter exists for the per-symbology enable state, so callers can change it through
		/// this contract but cannot read it back.
		/// </summary>
		public abstract bool SE4750_SetSymbologyEnable(int nIdent, bool bEnable);
		/// <summary>
		/// UPC/EAN/JAN options are declared as 15 setters followed by 15 getters in the same order,
		/// so each getter's code is its setter's code plus 15. For example, Supplementals is 74 to
		/// set and 89 to get, and UCC_Coupon_Report is 88 and 103.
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
		/// <summary>
		/// Each getter returns the type its setter takes. Supplementals, supplementals redundancy,
		/// AIM ID format, the three preambles, Bookland format and coupon report are ints; the rest
		/// are bools.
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
		/// <summary>
		/// Code 128 and ISBT use the same block layout of five setters then five getters, so each
		/// getter is five codes higher: SetCode128Length1 is 104 and GetCode128Length1 is 109.
		/// Here, as for the other symbologies, the Length1/Length2 pair is not ordered or bounded.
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
		/// Code 39 has seven setters then seven getters, offset by seven: SetCode39Length1 is 116
		/// and GetCode39Length1 is 123.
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
		/// Code 93 has only its two lengths, using codes 128 and 129 to set and 130 and 131 to
		/// read.
		/// </summary>
		public abstract bool SE4750_SetCode93Length1(int nLength);
		public abstract bool SE4750_SetCode93Length2(int nLength);
		public abstract int SE4750_GetCode93Length1();
		public abstract int SE4750_GetCode93Length2();
		/// <summary>
		/// Code 11 check-digit verification is an int option, while transmitting check digits is a
		/// bool. Its four getters sit four codes above the setters (132 to 135, then 136 to 139).
		/// </summary>
		public abstract bool SE4750_SetCode11Length1(int nLength);
		public abstract bool SE4750_SetCode11Length2(int nLength);
		public abstract bool SE4750_SetCode11CheckDigitVerification(int nCheckDigit);
		public abstract bool SE4750_SetCode11TransmitCheckDigits(bool bSet);
		public abstract int SE4750_GetCode11Length1();
		public abstract int SE4750_GetCode11Length2();
		public abstract int SE4750_GetCode11CheckDigitVerification();
		public abstract bool SE4750_GetCode11TransmitCheckDigits();
		/// <summary>
		/// Interleaved 2 of 5 has six setters (140 to 145) then six getters (146 to 151). Besides
		/// lengths and check digits, it adds a bool conversion to EAN-13 and an int security level.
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
		/// The Discrete lengths use codes 152 and 153 to set and 154 and 155 to read.
		/// </summary>
		public abstract bool SE4750_SetDiscreteLength1(int nLength);
		public abstract bool SE4750_SetDiscreteLength2(int nLength);
		public abstract int SE4750_GetDiscreteLength1();
		public abstract int SE4750_GetDiscreteLength2();
		/// <summary>
		/// Codabar pairs its two lengths with CLSI and NOTIS editing flags. Its setters are 156 to
		/// 159 and its getters 160 to 163.
		/// </summary>
		public abstract bool SE4750_SetCodabarLength1(int nLength);
		public abstract bool SE4750_SetCodabarLength2(int nLength);
		public abstract bool SE4750_SetCodabarCLSIEditing(bool bEditing);
		public abstract bool SE4750_SetCodabarNOTISEditing(bool bEditing);
		public abstract int SE4750_GetCodabarLength1();
		public abstract int SE4750_GetCodabarLength2();
		public abstract bool SE4750_GetCodabarCLSIEditing();
		public abstract bool SE4750_GetCodabarNOTISEditing();
		/// <summary>
		/// MSI has five setters then five getters (164 to 168, then 169 to 173). Both the
		/// check-digit setting and the check-digit algorithm are ints passed as nDigits; only
		/// transmitting the check digit is a bool.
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
		/// Matrix 2 of 5 has five setters (174 to 178) and five getters (179 to 183). Its
		/// first-length getter is declared as SE4750_GetMatrix2of5ILength1, so it does not follow
		/// the setter's name pattern.
		/// </summary>
		public abstract bool SE4750_SetMatrix2of5Length1(int nLength);
		public abstract bool SE4750_SetMatrix2of5Length2(int nLength);
		public abstract bool SE4750_SetMatrix2of5Redundancy(bool bRedundancy);
		public abstract bool SE4750_SetMatrix2of5CheckDigit(bool bCheckDigit);
		public abstract bool SE4750_SetMatrix2of5TransmitCheckDigit(bool bTransmit);
		public abstract int SE4750_GetMatrix2of5ILength1();
		public abstract int SE4750_GetMatrix2of5Length2();
		public abstract bool SE4750_GetMatrix2of5Redundancy();
		public abstract bool SE4750_GetMatrix2of5CheckDigit();
		public abstract bool SE4750_GetMatrix2of5TransmitCheckDigit();
		/// <summary>
		/// From here the options come as single Set/Get pairs or small groups. Each pair keeps one
		/// value type: an int for inverse modes, a bool for check-digit transmission.
		/// </summary>
		public abstract bool SE4750_SetInverse1D(int nInverse);
		public abstract int SE4750_GetInverse1D();
		public abstract bool SE4750_SetUSPostalTransmitCheckDigit(bool bCheckDigit);
		public abstract bool SE4750_GetUSPostalTransmitCheckDigit();
		public abstract bool SE4750_SetUKPostalTransmitCheckDigit(bool bCheckDigit);
		public abstract bool SE4750_GetUKPostalTransmitCheckDigit();
		/// <summary>
		/// The Australia Post format is an int whose valid values this contract does not bound.
		/// </summary>
		public abstract bool SE4750_SetAustraliaPostFormat(int nFormat);
		public abstract int SE4750_GetAustraliaPostFormat();
		/// <summary>
		/// GS1 DataBar options are declared as two setters then two getters, so
		/// SetGS1DatabarLimitedSecurityLevel is 192 and its getter is 194.
		/// </summary>
		public abstract bool SE4750_SetGS1DatabarLimitedSecurityLevel(int nLevel);
		public abstract bool SE4750_SetGS1DatabarConvertToUPC_EAN(bool bConvert);
		public abstract int SE4750_GetGS1DatabarLimitedSecurityLevel();
		public abstract bool SE4750_GetGS1DatabarConvertToUPC_EAN();
		/// <summary>
		/// The UPC composite options follow the same two-then-two layout and use codes 196 to 199.
		/// </summary>
		public abstract bool SE4750_SetUPCCompositeMode(int nMode);
		public abstract bool SE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes(bool bEmulation);
		public abstract int SE4750_GetUPCCompositeMode();
		public abstract bool SE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes();
		public abstract bool SE4750_SetMicroPDFCode128Emulation(bool bEmulation);
		public abstract bool SE4750_GetMicroPDFCode128Emulation();
		/// <summary>
		/// Data Matrix inverse and mirror-image decoding are both ints, declared as two setters
		/// then two getters at 202 to 205.
		/// </summary>
		public abstract bool SE4750_SetDataMatrixInverse(int nInverse);
		public abstract bool SE4750_SetDataMatrixDecodeMirrorImage(int nDecode);
		public abstract int SE4750_GetDataMatrixInverse();
		public abstract int SE4750_GetDataMatrixDecodeMirrorImage();
		/// <summary>
		/// QR, Aztec and Han Xin each have only an int inverse pair, with setter and getter on
		/// adjacent codes.
		/// </summary>
		public abstract bool SE4750_SetQRInverse(int nInverse);
		public abstract int SE4750_GetQRInverse();
		public abstract bool SE4750_SetAztecInverse(int nInverse);
		public abstract int SE4750_GetAztecInverse();
		public abstract bool SE4750_SetHanXinInverse(int nInverse);
		public abstract int SE4750_GetHanXinInverse();
		/// <summary>
		/// The four engine levels are declared as four setters then four getters, so each getter is
		/// four codes above its setter: SetRedundancyLevel is 212 and GetRedundancyLevel is 216.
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
		/// Export and import take a target path string and return bool. DefaultSetting takes no
		/// argument and also returns bool.
		/// </summary>
		public abstract bool ExportSetting(string strTargetPath);
		public abstract bool ImportSetting(string strTargetPath);
		public abstract bool DefaultSetting();
		/// <summary>
		/// Descriptor naming this interface on the Binder. It is private, so only this class can
		/// use it, and any peer that checks the interface token must send the same string.
		/// </summary>
		private const string descriptor = "app.dsic.barcodetray.IBarcodeInterface";
		/// <summary>
		/// Transaction codes numbered 1 to 222, one per abstract method in declaration order.
		/// Android keeps user codes between FIRST_CALL_TRANSACTION, which is 1, and
		/// LAST_CALL_TRANSACTION, so the range starts exactly at the first allowed value. The codes
		/// are internal, so other types in this assembly can share them instead of repeating the
		/// literals.
		/// </summary>
		internal const int TransactionOpen = 1;
		internal const int TransactionClose = 2;
		internal const int TransactionIsBarcodeOpened = 3;
		internal const int TransactionScanStart = 4;
		internal const int TransactionScanStop = 5;
		internal const int TransactionIsScanEnable = 6;
		internal const int TransactionSetScanEnable = 7;
		internal const int TransactionGetVersionInfo = 8;
		internal const int TransactionSetScanTimeout = 9;
		internal const int TransactionGetScanTimeout = 10;
		internal const int TransactionGetRecvType = 11;
		internal const int TransactionSetRecvType = 12;
		/// <summary>
		/// The prefix and suffix codes alternate setter and getter, so every odd code in 13 to 19
		/// writes and the following even code reads the same slot.
		/// </summary>
		internal const int TransactionSetPrefix1 = 13;
		internal const int TransactionGetPrefix1 = 14;
		internal const int TransactionSetPrefix2 = 15;
		internal const int TransactionGetPrefix2 = 16;
		internal const int TransactionSetSuffix1 = 17;
		internal const int TransactionGetSuffix1 = 18;
		internal const int TransactionSetSuffix2 = 19;
		internal const int TransactionGetSuffix2 = 20;
		internal const int TransactionGetEnableKeyupStop = 21;
		internal const int TransactionSetEnableKeyupStop = 22;
		internal const int TransactionGetMultiScan = 23;
		internal const int TransactionSetMultiScan = 24;
		internal const int TransactionGetScanSuccessNoti = 25;
		internal const int TransactionSetScanSuccessNoti = 26;
		internal const int TransactionGetScanFailNoti = 27;
		internal const int TransactionSetScanFailNoti = 28;
		internal const int TransactionGetDelayMode = 29;
		internal const int TransactionSetDelayMode = 30;
		internal const int TransactionGetCustomDelayTime = 31;
		internal const int TransactionSetCustomDelayTime = 32;
		internal const int TransactionGetDelayTime = 33;
		internal const int TransactionGetIntentName = 34;
		internal const int TransactionSetIntentName = 35;
		internal const int TransactionGetIntentBarcodeData = 36;
		internal const int TransactionSetIntentBarcodeData = 37;
		internal const int TransactionGetIntentSymData = 38;
		internal const int TransactionSetIntentSymData = 39;
		internal const int TransactionGetDecodingCharset = 40;
		internal const int TransactionSetDecodingCharset = 41;
		internal const int TransactionSetURLDirection = 42;
		internal const int TransactionGetURLDirection = 43;
		/// <summary>
		/// The SE4750_ members start at 44, and the numbering runs on without a gap from the
		/// general settings.
		/// </summary>
		internal const int TransactionSE4750_StartVideo = 44;
		internal const int TransactionSE4750_StopVideo = 45;
		internal const int TransactionSE4750_TakeSnap = 46;
		internal const int TransactionSE4750_SetIllumiationPowerLevel = 47;
		internal const int TransactionSE4750_GetIllumiationPowerLevel = 48;
		internal const int TransactionSE4750_SetPicklistMode = 49;
		internal const int TransactionSE4750_GetPicklistMode = 50;
		internal const int TransactionSE4750_SetTimeoutDecodeSameSymbol = 51;
		internal const int TransactionSE4750_GetTimeoutDecodeSameSymbol = 52;
		internal const int TransactionSE4750_SetTransmitCodeIDCharacter = 53;
		internal const int TransactionSE4750_GetTransmitCodeIDCharacter = 54;
		internal const int TransactionSE4750_SetTransmitNoReadMessage = 55;
		internal const int TransactionSE4750_GetTransmitNoReadMessage = 56;
		internal const int TransactionSE4750_SetFuzzy1DProcessing = 57;
		internal const int TransactionSE4750_GetFuzzy1DProcessing = 58;
		internal const int TransactionSE4750_SetMobilePhoneDisplayMode = 59;
		internal const int TransactionSE4750_GetMobilePhoneDisplayMode = 60;
		internal const int TransactionSE4750_SetImageCropping = 61;
		internal const int TransactionSE4750_GetImageCropping = 62;
		internal const int TransactionSE4750_SetCropToPixelTopAddresses = 63;
		internal const int TransactionSE4750_GetCropToPixelTopAddresses = 64;
		internal const int TransactionSE4750_SetCropToPixelBottomAddresses = 65;
		internal const int TransactionSE4750_GetCropToPixelnBottomAddresses = 66;
		internal const int TransactionSE4750_SetCropToPixelLeftAddresses = 67;
		internal const int TransactionSE4750_GetCropToPixelnLeftAddresses = 68;
		internal const int TransactionSE4750_SetCropToPixelRightAddresses = 69;
		internal const int TransactionSE4750_GetCropToPixelnRightAddresses = 70;
		/// <summary>
		/// These three codes (71 to 73) cover the bulk enable and disable calls and the
		/// single-symbology switch; no code is set aside for reading enable state.
		/// </summary>
		internal const int TransactionSE4750_SetAllEnable = 71;
		internal const int TransactionSE4750_SetAllDisable = 72;
		internal const int TransactionSE4750_SetSymbologyEnable = 73;
		/// <summary>
		/// In the UPC/EAN/JAN block, subtracting 15 from any getter code between 89 and 103 gives
		/// its setter's code.
		/// </summary>
		internal const int TransactionSE4750_SetUPC_EAN_JAN_Supplementals = 74;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_SupplementalsRedundancy = 75;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format = 76;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit = 77;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit = 78;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit = 79;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_UPCA_Preamble = 80;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_UPCE_Preamble = 81;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_UPCE1_Preamble = 82;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_ConvertUPCEToA = 83;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA = 84;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend = 85;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_BooklandISBNFormat = 86;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code = 87;
		internal const int TransactionSE4750_SetUPC_EAN_JAN_UCC_Coupon_Report = 88;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_Supplementals = 89;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_SupplementalsRedundancy = 90;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format = 91;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit = 92;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit = 93;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit = 94;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_UPCA_Preamble = 95;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_UPCE_Preamble = 96;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_UPCE1_Preamble = 97;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_ConvertUPCEToA = 98;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_ConvertUPCE1ToA = 99;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_EAN8_JAN8_Extend = 100;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_BooklandISBNFormat = 101;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_UCC_Coupon_Extended_Code = 102;
		internal const int TransactionSE4750_GetUPC_EAN_JAN_UCC_Coupon_Report = 103;
		/// <summary>
		/// The Code 128 and ISBT block spans 104 to 113, and the code for any getter minus five is
		/// its setter's.
		/// </summary>
		internal const int TransactionSE4750_SetCode128Length1 = 104;
		internal const int TransactionSE4750_SetCode128Length2 = 105;
		internal const int TransactionSE4750_SetISBTConcatencation = 106;
		internal const int TransactionSE4750_SetCheckISBTTable = 107;
		internal const int TransactionSE4750_SetISBTConcatenationRedundancy = 108;
		internal const int TransactionSE4750_GetCode128Length1 = 109;
		internal const int TransactionSE4750_GetCode128Length2 = 110;
		internal const int TransactionSE4750_GetISBTConcatencation = 111;
		internal const int TransactionSE4750_GetCheckISBTTable = 112;
		internal const int TransactionSE4750_GetISBTConcatenationRedundancy = 113;
		internal const int TransactionSE4750_SetCode39ConvertCode39ToCode32 = 114;
		internal const int TransactionSE4750_SetCode39ConvertCode32Prefix = 115;
		internal const int TransactionSE4750_SetCode39Length1 = 116;
		internal const int TransactionSE4750_SetCode39Length2 = 117;
		internal const int TransactionSE4750_SetCode39CheckDigitVerification = 118;
		internal const int TransactionSE4750_SetCode39TransmitCheckDigit = 119;
		internal const int TransactionSE4750_SetCode39FullASCIIConversion = 120;
		internal const int TransactionSE4750_GetCode39ConvertCode39ToCode32 = 121;
		internal const int TransactionSE4750_GetCode39ConvertCode32Prefix = 122;
		internal const int TransactionSE4750_GetCode39Length1 = 123;
		internal const int TransactionSE4750_GetCode39Length2 = 124;
		internal const int TransactionSE4750_GetCode39CheckDigitVerification = 125;
		internal const int TransactionSE4750_GetCode39TransmitCheckDigit = 126;
		internal const int TransactionSE4750_GetCode39FullASCIIConversion = 127;
		internal const int TransactionSE4750_SetCode93Length1 = 128;
		internal const int TransactionSE4750_SetCode93Length2 = 129;
		internal const int TransactionSE4750_GetCode93Length1 = 130;
		internal const int TransactionSE4750_GetCode93Length2 = 131;
		internal const int TransactionSE4750_SetCode11Length1 = 132;
		internal const int TransactionSE4750_SetCode11Length2 = 133;
		internal const int TransactionSE4750_SetCode11CheckDigitVerification = 134;
		internal const int TransactionSE4750_SetCode11TransmitCheckDigits = 135;
		internal const int TransactionSE4750_GetCode11Length1 = 136;
		internal const int TransactionSE4750_GetCode11Length2 = 137;
		internal const int TransactionSE4750_GetCode11CheckDigitVerification = 138;
		internal const int TransactionSE4750_GetCode11TransmitCheckDigits = 139;
		internal const int TransactionSE4750_SetInterleaved2of5Length1 = 140;
		internal const int TransactionSE4750_SetInterleaved2of5Length2 = 141;
		internal const int TransactionSE4750_SetInterleaved2of5CheckDigitVerification = 142;
		internal const int TransactionSE4750_SetInterleaved2of5TransmitCheckDigits = 143;
		internal const int TransactionSE4750_SetInterleaved2of5ConvertI25ToEAN13 = 144;
		internal const int TransactionSE4750_SetInterleaved2of5SecurityLevel = 145;
		internal const int TransactionSE4750_GetInterleaved2of5Length1 = 146;
		internal const int TransactionSE4750_GetInterleaved2of5Length2 = 147;
		internal const int TransactionSE4750_GetInterleaved2of5CheckDigitVerification = 148;
		internal const int TransactionSE4750_GetInterleaved2of5TransmitCheckDigits = 149;
		internal const int TransactionSE4750_GetInterleaved2of5ConvertI25ToEAN13 = 150;
		internal const int TransactionSE4750_GetInterleaved2of5SecurityLevel = 151;
		internal const int TransactionSE4750_SetDiscreteLength1 = 152;
		internal const int TransactionSE4750_SetDiscreteLength2 = 153;
		internal const int TransactionSE4750_GetDiscreteLength1 = 154;
		internal const int TransactionSE4750_GetDiscreteLength2 = 155;
		internal const int TransactionSE4750_SetCodabarLength1 = 156;
		internal const int TransactionSE4750_SetCodabarLength2 = 157;
		internal const int TransactionSE4750_SetCodabarCLSIEditing = 158;
		internal const int TransactionSE4750_SetCodabarNOTISEditing = 159;
		internal const int TransactionSE4750_GetCodabarLength1 = 160;
		internal const int TransactionSE4750_GetCodabarLength2 = 161;
		internal const int TransactionSE4750_GetCodabarCLSIEditing = 162;
		internal const int TransactionSE4750_GetCodabarNOTISEditing = 163;
		internal const int TransactionSE4750_SetMSILength1 = 164;
		internal const int TransactionSE4750_SetMSILength2 = 165;
		internal const int TransactionSE4750_SetMSICheckDigit = 166;
		internal const int TransactionSE4750_SetMSITransmitCheckDigit = 167;
		internal const int TransactionSE4750_SetMSICheckDigitAlgorithm = 168;
		internal const int TransactionSE4750_GetMSILength1 = 169;
		internal const int TransactionSE4750_GetMSILength2 = 170;
		internal const int TransactionSE4750_GetMSICheckDigit = 171;
		internal const int TransactionSE4750_GetMSITransmitCheckDigit = 172;
		internal const int TransactionSE4750_GetMSICheckDigitAlgorithm = 173;
		internal const int TransactionSE4750_SetMatrix2of5Length1 = 174;
		internal const int TransactionSE4750_SetMatrix2of5Length2 = 175;
		internal const int TransactionSE4750_SetMatrix2of5Redundancy = 176;
		internal const int TransactionSE4750_SetMatrix2of5CheckDigit = 177;
		internal const int TransactionSE4750_SetMatrix2of5TransmitCheckDigit = 178;
		internal const int TransactionSE4750_GetMatrix2of5ILength1 = 179;
		internal const int TransactionSE4750_GetMatrix2of5Length2 = 180;
		internal const int TransactionSE4750_GetMatrix2of5Redundancy = 181;
		internal const int TransactionSE4750_GetMatrix2of5CheckDigit = 182;
		internal const int TransactionSE4750_GetMatrix2of5TransmitCheckDigit = 183;
		/// <summary>
		/// Each inverse, postal and Australia Post pair here uses consecutive codes with the setter
		/// first, for example 184 for SetInverse1D and 185 for GetInverse1D.
		/// </summary>
		internal const int TransactionSE4750_SetInverse1D = 184;
		internal const int TransactionSE4750_GetInverse1D = 185;
		internal const int TransactionSE4750_SetUSPostalTransmitCheckDigit = 186;
		internal const int TransactionSE4750_GetUSPostalTransmitCheckDigit = 187;
		internal const int TransactionSE4750_SetUKPostalTransmitCheckDigit = 188;
		internal const int TransactionSE4750_GetUKPostalTransmitCheckDigit = 189;
		internal const int TransactionSE4750_SetAustraliaPostFormat = 190;
		internal const int TransactionSE4750_GetAustraliaPostFormat = 191;
		internal const int TransactionSE4750_SetGS1DatabarLimitedSecurityLevel = 192;
		internal const int TransactionSE4750_SetGS1DatabarConvertToUPC_EAN = 193;
		internal const int TransactionSE4750_GetGS1DatabarLimitedSecurityLevel = 194;
		internal const int TransactionSE4750_GetGS1DatabarConvertToUPC_EAN = 195;
		internal const int TransactionSE4750_SetUPCCompositeMode = 196;
		internal const int TransactionSE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes = 197;
		internal const int TransactionSE4750_GetUPCCompositeMode = 198;
		internal const int TransactionSE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes = 199;
		internal const int TransactionSE4750_SetMicroPDFCode128Emulation = 200;
		internal const int TransactionSE4750_GetMicroPDFCode128Emulation = 201;
		internal const int TransactionSE4750_SetDataMatrixInverse = 202;
		internal const int TransactionSE4750_SetDataMatrixDecodeMirrorImage = 203;
		internal const int TransactionSE4750_GetDataMatrixInverse = 204;
		internal const int TransactionSE4750_GetDataMatrixDecodeMirrorImage = 205;
		internal const int TransactionSE4750_SetQRInverse = 206;
		internal const int TransactionSE4750_GetQRInverse = 207;
		internal const int TransactionSE4750_SetAztecInverse = 208;
		internal const int TransactionSE4750_GetAztecInverse = 209;
		internal const int TransactionSE4750_SetHanXinInverse = 210;
		internal const int TransactionSE4750_GetHanXinInverse = 211;
		internal const int TransactionSE4750_SetRedundancyLevel = 212;
		internal const int TransactionSE4750_SetSecurityLevel = 213;
		internal const int TransactionSE4750_SetIntercharacterGapSize = 214;
		internal const int TransactionSE4750_SetIlluminationCurrentLimit = 215;
		internal const int TransactionSE4750_GetRedundancyLevel = 216;
		internal const int TransactionSE4750_GetSecurityLevel = 217;
		internal const int TransactionSE4750_GetIntercharacterGapSize = 218;
		internal const int TransactionSE4750_GetIlluminationCurrentLimit = 219;
		/// <summary>
		/// These are the last three codes. Adding a method after them as 223 keeps every earlier
		/// code unchanged, whereas inserting one in the middle would shift all later codes and any
		/// peer using the old numbers would reach the wrong method.
		/// </summary>
		internal const int TransactionExportSetting = 220;
		internal const int TransactionImportSetting = 221;
		internal const int TransactionDefaultSetting = 222;
	}
}
