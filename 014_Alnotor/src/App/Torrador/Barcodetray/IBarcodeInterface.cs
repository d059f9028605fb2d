/*
 * Declares a single contract for driving a barcode reader: opening and closing it, starting and
 * stopping scans, and reading or writing a long list of decoding and output settings, exposed as
 * Set/Get pairs or as lone setters. Unprefixed general members come first. Groups follow whose
 * names carry a prefix such as SE4750_, N4313_, SE655_, EX25_, SE1524_, SE965_ or SE4500_, and the
 * same setting often appears in several groups under different names or parameter types. The
 * declarations hold no state and enforce no call order. Because the contract extends
 * Android.OS.IInterface and IDisposable, an implementer must also supply AsBinder and Dispose.
 */
using System;
using Android.OS;
using Android.Views;

namespace App.Torrador.Barcodetray
{
   /// <summary>
   /// Inheriting Android.OS.IInterface means every implementer must provide AsBinder, so the object
   /// can be handed over as a Binder. IDisposable adds Dispose, so a caller can scope an instance
   /// with a using block. The // headings inside the body only group the text for readers; C# gives
   /// them no meaning. A member's prefix, not its position, shows which group it belongs to, which
   /// matters for the few unprefixed members placed inside a prefixed block.
   /// </summary>
   public interface IBarcodeInterface : IInterface, IDisposable
   {
        //common
        int Open();
        /// <summary>
        /// Close returns an int status, as Open does, while IsBarcodeOpened below answers with a
        /// bool. A caller that only needs to know whether the reader is open can use that bool
        /// instead of interpreting codes whose values this interface does not fix. Close and the
        /// inherited Dispose are separate members, and nothing in the declaration ties one to the
        /// other.
        /// </summary>
        int Close();
        bool IsBarcodeOpened();
        /// <summary>
        /// ScanStart and ScanStop also report an int rather than a bool or an exception type, so
        /// any success or failure rule for a scan lives with the implementer and the caller must
        /// know its codes.
        /// </summary>
        int ScanStart();
        int ScanStop();
        /// <summary>
        /// SetScanEnable returns void, so the caller gets no result from the call itself. To
        /// confirm a change, read it back: SetScanEnable(false) followed by IsScanEnable() shows
        /// what the implementation actually holds.
        /// </summary>
        bool IsScanEnable();
        void SetScanEnable(bool bEnable);
        /// <summary>
        /// Read-only string; it has no setter and takes no argument.
        /// </summary>
        String GetVersionInfo();

        /// <summary>
        /// The timeout is a float in both directions, and its unit is not stated here. The setter
        /// reports a bool, so a rejected value can be detected, and GetScanTimeout returns whatever
        /// value the implementation kept.
        /// </summary>
        bool SetScanTimeout(float nTimeout);
        float GetScanTimeout();

        /// <summary>
        /// The receive type is a bare int with a void setter. Valid values are not listed in this
        /// interface, and SetRecvType cannot signal a rejected value, so reading it back with
        /// GetRecvType is the only check offered.
        /// </summary>
        int GetRecvType();
        void SetRecvType(int nRecvType);

        /// <summary>
        /// Unlike SetScanEnable or SetRecvType, this setter returns bool. Across this interface,
        /// setters mix bool and void results, so whether a caller can detect failure from the call
        /// depends on the individual member.
        /// </summary>
        bool SetAIMIDUse(bool bAIMIDUse);
        bool GetAIMIDUse();

        /// <summary>
        /// Prefix1 and Prefix2, with Suffix1 and Suffix2 below and Prefix3 and Suffix3 further
        /// down, make six independent string slots. Each setter returns bool and each getter
        /// returns the stored String.
        /// </summary>
        bool SetPrefix1(String strPrefix1);
        String GetPrefix1();

        bool SetPrefix2(String strPrefix2);
        String GetPrefix2();

        /// <summary>
        /// The suffix setters take a String and return bool, mirroring the prefix setters, and each
        /// pairs with a String getter of the same number.
        /// </summary>
        bool SetSuffix1(String strSuffix1);
        String GetSuffix1();

        bool SetSuffix2(String strPrefix2);
        String GetSuffix2();

        /// <summary>
        /// A bool option whose setter returns void, so its state can only be confirmed through
        /// GetEnableKeyupStop.
        /// </summary>
        bool GetEnableKeyupStop();
        void SetEnableKeyupStop(bool bSetEnableKeyupStop);

        /// <summary>
        /// MultiScan follows the same bool-with-void-setter shape. It is a general option, separate
        /// from the SE4500_ multiple barcode members near the end of the interface.
        /// </summary>
        bool GetMultiScan();
        void SetMultiScan(bool bEnable);

        /// <summary>
        /// Success and fail notifications are separate ints, each with a void setter, so the two
        /// can be set to different values. Their allowed values are not defined here.
        /// </summary>
        int GetScanSuccessNoti();
        void SetScanSuccessNoti(int nNoti);

        int GetScanFailNoti();
        void SetScanFailNoti(int nNoti);

        /// <summary>
        /// Volume is a plain int with a void setter. No range is declared, so what a caller passes
        /// is bounded only by what the implementation accepts.
        /// </summary>
        int GetSoundVolume();
        void SetSoundVolume(int volume);

        /// <summary>
        /// DelayMode and CustomDelayTime are both writable ints with void setters.
        /// </summary>
        int GetDelayMode();
        void SetDelayMode(int nMode);

        int GetCustomDelayTime();
        void SetCustomDelayTime(int nDelayTime);

        /// <summary>
        /// GetDelayTime has no setter of its own. The nearby writable values are DelayMode and
        /// CustomDelayTime, and this interface does not state how the three relate.
        /// </summary>
        int GetDelayTime();

        /// <summary>
        /// The intent name, barcode data and symbology data members are String pairs, and all of
        /// their setters return void, so a change can only be checked by reading it back.
        /// </summary>
        String GetIntentName();
        void SetIntentName(String IntentName);

        String GetIntentBarcodeData();
        void SetIntentBarcodeData(String BarcodeData);

        String GetIntentSymData();
        void SetIntentSymData(String SymData);

        /// <summary>
        /// The ByString variants are separate members from GetIntentSymData and SetIntentSymData.
        /// The declarations do not link them, so setting one pair is not shown to affect the other.
        /// </summary>
        String GetIntentSymDataByString();
        void SetIntentSymDataByString(String SymData);

        /// <summary>
        /// Here the getter is declared before the setter, and the setter returns bool, so an
        /// unsupported charset name can be reported to the caller.
        /// </summary>
        String GetDecodingCharset();
        bool SetDecodingCharset(String strCharset);

        /// <summary>
        /// Letter case is passed as an int, with a bool result from the setter. The meaning of each
        /// int value is left to the implementation.
        /// </summary>
        bool SetLetterCase(int letter_case);
        int GetLetterCase();

        /// <summary>
        /// URL direction, floating scan button, modify-character and RDP key all follow one shape:
        /// a bool setter that returns bool and a bool getter.
        /// </summary>
        bool SetURLDirection(bool bEnable);
        bool GetURLDirection();

        bool SetFloatingScanButtonEnable(bool bEnable);
        bool GetFloatingScanButtonEnable();

        /// <summary>
        /// The modify-character switch and the GS character string are separate members, so
        /// enabling the modification and choosing the replacement text take two calls.
        /// </summary>
        bool SetModifyCharacterEnable(bool bModifiy);
        bool GetModifyCharacterEnable();

        bool SetModifiyGSCharacter(String strCharacter);
        String GetModifiyGSCharacter();

        bool SetRDPKeyEnable(bool enable);
        bool GetRDPKeyEnable();

        /// <summary>
        /// SetAllSymbologyEnable and SetAllSymbologyDisable take no argument and return void, so
        /// the caller gets no per-symbology outcome from them.
        /// </summary>
        void SetAllSymbologyEnable();

        void SetAllSymbologyDisable();

        /// <summary>
        /// One symbology is addressed by an int identifier. This interface does not define the
        /// identifier values, and the bool result is the only feedback on the change.
        /// </summary>
        bool SetSymbologyEnable(int nIdentifier, bool bEnable);

        /// <summary>
        /// Together with GetVersionInfo, these are the read-only strings that describe the reader
        /// and device rather than a scan setting.
        /// </summary>
        String GetBarcodeType();
        String GetPDAModel();

        /// <summary>
        /// Scan key enablement is stored per key, selected by the int key_name. GetScanKeyEnable
        /// takes the same int, so SetScanKeyEnable(k, false) and then GetScanKeyEnable(k) reads
        /// back that one key only.
        /// </summary>
        bool SetScanKeyEnable(int key_name, bool enable);

        bool GetScanKeyEnable(int key_name);
        /// <summary>
        /// SetNotiIconEnable returns bool and has no matching getter declared in this interface.
        /// </summary>
        bool SetNotiIconEnable(bool enable);

        /// <summary>
        /// The three SE4750_ video and snapshot calls return void and take no arguments, so they
        /// report nothing to the caller.
        /// </summary>
        void SE4750_StartVideo();
        void SE4750_StopVideo();
        void SE4750_TakeSnap();

        /// <summary>
        /// The illumination power level is an int. The setter returns bool, and the getter name
        /// keeps the spelling Illumiation.
        /// </summary>
        bool SE4750_SetIllumiationPowerLevel(int nPWLevel);
        int SE4750_GetIllumiationPowerLevel();

        bool SE4750_SetPicklistMode(bool bEnable);
        bool SE4750_GetPicklistMode();

        /// <summary>
        /// The same-symbol decode timeout is a float, like the general scan timeout, and its unit
        /// is likewise not stated.
        /// </summary>
        bool SE4750_SetTimeoutDecodeSameSymbol(float fTimeout);
        float SE4750_GetTimeoutDecodeSameSymbol();

        /// <summary>
        /// The code ID character setting is an int here, while the SE655_, SE1524_ and SE965_
        /// groups each declare a TransmitCodeID member taking int.
        /// </summary>
        bool SE4750_SetTransmitCodeIDCharacter(int nChar);
        int SE4750_GetTransmitCodeIDCharacter();

        /// <summary>
        /// No-read message, fuzzy 1D processing, mobile phone display mode and image cropping are
        /// bool switches, each with a bool getter.
        /// </summary>
        bool SE4750_SetTransmitNoReadMessage(bool bTrasmit);
        bool SE4750_GetTransmitNoReadMessage();

        bool SE4750_SetFuzzy1DProcessing(bool bProcessing);
        bool SE4750_GetFuzzy1DProcessing();

        bool SE4750_SetMobilePhoneDisplayMode(bool bEnable);
        bool SE4750_GetMobilePhoneDisplayMode();

        bool SE4750_SetImageCropping(bool bEnable);
        bool SE4750_GetImageCropping();

        /// <summary>
        /// The four crop edges are independent int settings. Only the top getter matches its
        /// setter's spelling; the bottom, left and right getters are named
        /// SE4750_GetCropToPixelnBottomAddresses, SE4750_GetCropToPixelnLeftAddresses and
        /// SE4750_GetCropToPixelnRightAddresses.
        /// </summary>
        bool SE4750_SetCropToPixelTopAddresses(int nTop);
        int SE4750_GetCropToPixelTopAddresses();

        bool SE4750_SetCropToPixelBottomAddresses(int nBottom);
        int SE4750_GetCropToPixelnBottomAddresses();

        bool SE4750_SetCropToPixelLeftAddresses(int nLeft);
        int SE4750_GetCropToPixelnLeftAddresses();

        bool SE4750_SetCropToPixelRightAddresses(int nRight);
        int SE4750_GetCropToPixelnRightAddresses();

        /// <summary>
        /// SE4750_SetAllEnable, SE4750_SetAllDisable and SE4750_SetSymbologyEnable have the same
        /// shapes as the general symbology members. They are separate members, so calling one set
        /// does not invoke the other through the interface.
        /// </summary>
        void SE4750_SetAllEnable();

        void SE4750_SetAllDisable();

        bool SE4750_SetSymbologyEnable(int nIdent, bool bEnable);

        /// <summary>
        /// The UPC_EAN_JAN setters are declared first. Their getters follow from
        /// SE4750_GetUPC_EAN_JAN_Supplementals onward in the same order, with int settings paired
        /// to int getters and bool settings to bool getters.
        /// </summary>
        bool SE4750_SetUPC_EAN_JAN_Supplementals(int nSupplement);

        bool SE4750_SetUPC_EAN_JAN_SupplementalsRedundancy(int nSupplementalsRedundancy);

        bool SE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format(int nAIMIDFormat);

        /// <summary>
        /// The check digit transmit flags for UPC-A, UPC-E and UPC-E1 are three independent bools.
        /// </summary>
        bool SE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit(bool bTransmitUPCACheckDigit);

        bool SE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit(bool bTransmitUPCECheckDigit);

        bool SE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit(bool bTransmitUPCE1CheckDigit);

        /// <summary>
        /// The three preamble settings are ints. The same three settings appear in the SE655_,
        /// SE1524_ and SE965_ groups under the UPCEAN prefix, also as ints.
        /// </summary>
        bool SE4750_SetUPC_EAN_JAN_UPCA_Preamble(int nUPCAPreamble);

        bool SE4750_SetUPC_EAN_JAN_UPCE_Preamble(int nUPCEPreamble);

        bool SE4750_SetUPC_EAN_JAN_UPCE1_Preamble(int nUPCE1Preamble);

        bool SE4750_SetUPC_EAN_JAN_ConvertUPCEToA(bool bConvertUPCEToA);

        bool SE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA(bool bConvertUPCE1ToA);

        bool SE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend(bool bExtend);

        bool SE4750_SetUPC_EAN_JAN_BooklandISBNFormat(int nFormat);

        bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code(bool bUCCCouponExtendedCode);

        bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Report(int nCouponReport);

        /// <summary>
        /// The EAN-8 and EAN-13 check digit switches take a bool named enable and pair with the
        /// bool getters at the end of this block.
        /// </summary>
        bool SE4750_SetUPC_EAN_JAN_8_CheckDigit(bool enable);

        bool SE4750_SetUPC_EAN_JAN_13_CheckDigit(bool enable);

        int SE4750_GetUPC_EAN_JAN_Supplementals();

        int SE4750_GetUPC_EAN_JAN_SupplementalsRedundancy();

        int SE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format();

        bool SE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit();

        bool SE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit();

        bool SE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit();

        int SE4750_GetUPC_EAN_JAN_UPCA_Preamble();

        int SE4750_GetUPC_EAN_JAN_UPCE_Preamble();

        int SE4750_GetUPC_EAN_JAN_UPCE1_Preamble();

        bool SE4750_GetUPC_EAN_JAN_ConvertUPCEToA();

        bool SE4750_GetUPC_EAN_JAN_ConvertUPCE1ToA();

        bool SE4750_GetUPC_EAN_JAN_EAN8_JAN8_Extend();

        int SE4750_GetUPC_EAN_JAN_BooklandISBNFormat();

        bool SE4750_GetUPC_EAN_JAN_UCC_Coupon_Extended_Code();

        int SE4750_GetUPC_EAN_JAN_UCC_Coupon_Report();

        bool SE4750_GetUPC_EAN_JAN_8_CheckDigit();

        bool SE4750_GetUPC_EAN_JAN_13_CheckDigit();

        /// <summary>
        /// Code 128 length limits are set as Length1 and Length2 here. The N4313_ group expresses
        /// the same idea as MinLength and MaxLength, so moving a setting between groups means
        /// mapping by name, not by position.
        /// </summary>
        bool SE4750_SetCode128Length1(int nLength);

        bool SE4750_SetCode128Length2(int nLength);

        /// <summary>
        /// The getter for this setting is SE4750_GetISBTConcatencation, with the same spelling. The
        /// SE655_ and SE965_ groups call the equivalent member ISBT128Concatenation.
        /// </summary>
        bool SE4750_SetISBTConcatencation(int nConcatenation);

        bool SE4750_SetCheckISBTTable(bool bCheck);

        bool SE4750_SetISBTConcatenationRedundancy(int nRedundancy);

        int SE4750_GetCode128Length1();

        int SE4750_GetCode128Length2();

        int SE4750_GetISBTConcatencation();

        bool SE4750_GetCheckISBTTable();

        int SE4750_GetISBTConcatenationRedundancy();

        /// <summary>
        /// Code 39 to Code 32 conversion and the Code 32 prefix are named under Code39 here. The
        /// SE655_, SE1524_ and SE965_ groups name them SetCode32ConvertCode39ToCode32 and
        /// SetCode32Prefix.
        /// </summary>
        bool SE4750_SetCode39ConvertCode39ToCode32(bool bSet);

        bool SE4750_SetCode39ConvertCode32Prefix(bool bSet);

        bool SE4750_SetCode39Length1(int nLength);

        bool SE4750_SetCode39Length2(int nLength);

        /// <summary>
        /// Check digit verification for Code 39 is a bool in this group, but the SE655_, SE1524_
        /// and SE965_ versions take an int. A value cannot be copied across groups without
        /// translating it.
        /// </summary>
        bool SE4750_SetCode39CheckDigitVerification(bool bCheckDigit);

        bool SE4750_SetCode39TransmitCheckDigit(bool bTransmit);

        /// <summary>
        /// Full ASCII conversion is a bool here and in every other group that declares it,
        /// including N4313_SetCode39FullASCII.
        /// </summary>
        bool SE4750_SetCode39FullASCIIConversion(bool bFullASCII);

        bool SE4750_GetCode39ConvertCode39ToCode32();

        bool SE4750_GetCode39ConvertCode32Prefix();

        int SE4750_GetCode39Length1();

        int SE4750_GetCode39Length2();

        bool SE4750_GetCode39CheckDigitVerification();

        bool SE4750_GetCode39TransmitCheckDigit();

        bool SE4750_GetCode39FullASCIIConversion();

        bool SE4750_SetCode93Length1(int nLength);

        bool SE4750_SetCode93Length2(int nLength);

        int SE4750_GetCode93Length1();

        int SE4750_GetCode93Length2();

        /// <summary>
        /// Code 11 check digit verification is an int, while its transmit flag is a bool. The
        /// SE655_ and SE965_ groups keep the same types.
        /// </summary>
        bool SE4750_SetCode11Length1(int nLength);

        bool SE4750_SetCode11Length2(int nLength);

        bool SE4750_SetCode11CheckDigitVerification(int nCheckDigit);

        bool SE4750_SetCode11TransmitCheckDigits(bool bSet);

        int SE4750_GetCode11Length1();

        int SE4750_GetCode11Length2();

        int SE4750_GetCode11CheckDigitVerification();

        bool SE4750_GetCode11TransmitCheckDigits();

        /// <summary>
        /// The Interleaved 2 of 5 members include a security level int and an EAN-13 conversion
        /// bool, alongside the usual two lengths and check digit settings.
        /// </summary>
        bool SE4750_SetInterleaved2of5Length1(int nLength);

        bool SE4750_SetInterleaved2of5Length2(int nLength);

        bool SE4750_SetInterleaved2of5CheckDigitVerification(int nCheckDigit);

        bool SE4750_SetInterleaved2of5TransmitCheckDigits(bool bSet);

        bool SE4750_SetInterleaved2of5ConvertI25ToEAN13(bool bConvert);

        bool SE4750_SetInterleaved2of5SecurityLevel(int nSecurityLevel);

        int SE4750_GetInterleaved2of5Length1();

        int SE4750_GetInterleaved2of5Length2();

        int SE4750_GetInterleaved2of5CheckDigitVerification();

        bool SE4750_GetInterleaved2of5TransmitCheckDigits();

        bool SE4750_GetInterleaved2of5ConvertI25ToEAN13();

        int SE4750_GetInterleaved2of5SecurityLevel();

        /// <summary>
        /// Discrete lengths are named without "2of5" in this group. SE655_, SE1524_ and SE965_ use
        /// Discrete2of5Length1 and Discrete2of5Length2.
        /// </summary>
        bool SE4750_SetDiscreteLength1(int nLength);

        bool SE4750_SetDiscreteLength2(int nLength);

        int SE4750_GetDiscreteLength1();

        int SE4750_GetDiscreteLength2();

        /// <summary>
        /// Codabar has two lengths plus CLSI and NOTIS editing bools, which matches SE1524_. SE655_
        /// and SE965_ add an upper or lower case start/stop detection int.
        /// </summary>
        bool SE4750_SetCodabarLength1(int nLength);

        bool SE4750_SetCodabarLength2(int nLength);

        bool SE4750_SetCodabarCLSIEditing(bool bEditing);

        bool SE4750_SetCodabarNOTISEditing(bool bEditing);

        int SE4750_GetCodabarLength1();

        int SE4750_GetCodabarLength2();

        bool SE4750_GetCodabarCLSIEditing();

        bool SE4750_GetCodabarNOTISEditing();

        bool SE4750_SetMSILength1(int nLength);

        bool SE4750_SetMSILength2(int nLength);

        /// <summary>
        /// The MSI check digit setting is an int here, but a bool in SE655_, SE1524_ and SE965_.
        /// The check digit algorithm is an int in all four groups.
        /// </summary>
        bool SE4750_SetMSICheckDigit(int nDigits);

        bool SE4750_SetMSITransmitCheckDigit(bool bTransmit);

        bool SE4750_SetMSICheckDigitAlgorithm(int nDigits);

        int SE4750_GetMSILength1();

        int SE4750_GetMSILength2();

        int SE4750_GetMSICheckDigit();

        bool SE4750_GetMSITransmitCheckDigit();

        int SE4750_GetMSICheckDigitAlgorithm();

        /// <summary>
        /// The getter for Length1 is SE4750_GetMatrix2of5ILength1. Redundancy is a bool in this
        /// group, while N4313_SetMatrix2of5Redundancy takes an int.
        /// </summary>
        bool SE4750_SetMatrix2of5Length1(int nLength);

        bool SE4750_SetMatrix2of5Length2(int nLength);

        bool SE4750_SetMatrix2of5Redundancy(bool bRedundancy);

        bool SE4750_SetMatrix2of5CheckDigit(bool bCheckDigit);

        bool SE4750_SetMatrix2of5TransmitCheckDigit(bool bTransmit);

        int SE4750_GetMatrix2of5ILength1();

        int SE4750_GetMatrix2of5Length2();

        bool SE4750_GetMatrix2of5Redundancy();

        bool SE4750_GetMatrix2of5CheckDigit();

        bool SE4750_GetMatrix2of5TransmitCheckDigit();

        /// <summary>
        /// Inverse 1D is an int here, but SE655_SetInverse1D and SE965_SetInverse1D take a bool.
        /// </summary>
        bool SE4750_SetInverse1D(int nInverse);

        int SE4750_GetInverse1D();

        /// <summary>
        /// The US and UK postal check digit settings are separate bool pairs, while the Australia
        /// Post format below is an int.
        /// </summary>
        bool SE4750_SetUSPostalTransmitCheckDigit(bool bCheckDigit);

        bool SE4750_GetUSPostalTransmitCheckDigit();

        bool SE4750_SetUKPostalTransmitCheckDigit(bool bCheckDigit);

        bool SE4750_GetUKPostalTransmitCheckDigit();

        bool SE4750_SetAustraliaPostFormat(int nFormat);

        int SE4750_GetAustraliaPostFormat();

        /// <summary>
        /// The GS1 DataBar limited security level is an int, and conversion to UPC/EAN is a bool.
        /// SE655_ and SE965_ declare the same conversion as GS1DatabarConvertToUPCEAN.
        /// </summary>
        bool SE4750_SetGS1DatabarLimitedSecurityLevel(int nLevel);

        bool SE4750_SetGS1DatabarConvertToUPC_EAN(bool bConvert);

        int SE4750_GetGS1DatabarLimitedSecurityLevel();

        bool SE4750_GetGS1DatabarConvertToUPC_EAN();

        /// <summary>
        /// The UPC composite mode is an int. GS1-128 emulation for composite codes is a bool.
        /// </summary>
        bool SE4750_SetUPCCompositeMode(int nMode);

        bool SE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes(bool bEmulation);

        int SE4750_GetUPCCompositeMode();

        bool SE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes();

        bool SE4750_SetMicroPDFCode128Emulation(bool bEmulation);

        bool SE4750_GetMicroPDFCode128Emulation();

        /// <summary>
        /// DataMatrix inverse and mirror image decoding are both ints. The QR, Aztec and Han Xin
        /// inverse settings below use the same int shape.
        /// </summary>
        bool SE4750_SetDataMatrixInverse(int nInverse);

        bool SE4750_SetDataMatrixDecodeMirrorImage(int nDecode);

        int SE4750_GetDataMatrixInverse();

        int SE4750_GetDataMatrixDecodeMirrorImage();

        bool SE4750_SetQRInverse(int nInverse);

        int SE4750_GetQRInverse();

        bool SE4750_SetAztecInverse(int nInverse);

        int SE4750_GetAztecInverse();

        bool SE4750_SetHanXinInverse(int nInverse);

        int SE4750_GetHanXinInverse();

        /// <summary>
        /// Redundancy, security, intercharacter gap and illumination current limit are four
        /// independent int settings, each with an int getter.
        /// </summary>
        bool SE4750_SetRedundancyLevel(int nLevel);

        bool SE4750_SetSecurityLevel(int nLevel);

        bool SE4750_SetIntercharacterGapSize(int nGapSize);

        bool SE4750_SetIlluminationCurrentLimit(int nLimit);

        int SE4750_GetRedundancyLevel();

        int SE4750_GetSecurityLevel();

        int SE4750_GetIntercharacterGapSize();

        int SE4750_GetIlluminationCurrentLimit();

        /// <summary>
        /// Export, import and default carry no prefix and return bool. Export and import take the
        /// target path as a String, while DefaultSetting takes no argument.
        /// </summary>
        bool ExportSetting(String strTargetPath);
        bool ImportSetting(String strTargetPath);
        bool DefaultSetting();


        /// <summary>
        /// Resume and pause return void and take no arguments, so the caller cannot learn from the
        /// call whether the module changed state.
        /// </summary>
        void N4313_ResumeModule();
        void N4313_PauseModule();
        /// <summary>
        /// China Post and most later N4313_ symbologies use Redundancy, MinLength and MaxLength
        /// ints. This differs from the Length1 and Length2 naming in the SE-prefixed groups.
        /// </summary>
        bool N4313_SetChinaPostRedundancy(int nRange);
        bool N4313_SetChinaPostMinLength(int nMin);
        bool N4313_SetChinaPostMaxLength(int nMax);
        int N4313_GetChinaPostRedundancy();
        int N4313_GetChinaPostMinLength();
        int N4313_GetChinaPostMaxLength();
        /// <summary>
        /// Codabar start/stop transmission is a bool, while the check character, concatenation and
        /// length settings are ints.
        /// </summary>
        bool N4313_SetCodabarTransmitStartStopChar(bool bUse);
        bool N4313_SetCodabarCheckChar(int nCheckChar);
        bool N4313_SetCodabarConcatenation(int nConcatenation);
        bool N4313_SetCodabarRedundancy(int nRedundancy);
        bool N4313_SetCodabarMinLength(int nMinLength);
        bool N4313_SetCodabarMaxLength(int nMaxLength);
        bool N4313_GetCodabarTransmitStartStopChar();
        int N4313_GetCodabarCheckChar();
        int N4313_GetCodabarConcatenation();
        int N4313_GetCodabarRedundancy();
        int N4313_GetCodabarMinLength();
        int N4313_GetCodabarMaxLength();
        /// <summary>
        /// The getter for this setting is N4313_GetCode11SetCode11CheckDigitRequired, which returns
        /// the int passed here.
        /// </summary>
        bool N4313_SetCode11CheckDigitRequired(int nRequired);
        bool N4313_SetCode11Redundancy(int nRedundancy);
        bool N4313_SetCode11MinLength(int nMinLength);
        bool N4313_SetCode11MaxLength(int nMaxLength);
        int N4313_GetCode11SetCode11CheckDigitRequired();
        int N4313_GetCode11Redundancy();
        int N4313_GetCode11MinLength();
        int N4313_GetCode11MaxLength();
        bool N4313_SetCode39TransmitStartStopChar(bool bUse);
        bool N4313_SetCode39CheckChar(int nCheckChar);
        bool N4313_SetCode39Redundancy(int nRedundancy);
        bool N4313_SetCode39MinLength(int nMinLength);
        bool N4313_SetCode39MaxLength(int nMaxLength);
        bool N4313_SetCode39FullASCII(bool bOn);
        bool N4313_GetCode39TransmitStartStopChar();
        int N4313_GetCode39CheckChar();
        int N4313_GetCode39Redundancy();
        int N4313_GetCode39MinLength();
        int N4313_GetCode39MaxLength();
        bool N4313_GetCode39FullASCII();
        bool N4313_SetCode93Redundancy(int nRedundancy);
        bool N4313_SetCode93MinLength(int nMinLength);
        bool N4313_SetCode93MaxLength(int nMaxLength);
        int N4313_GetCode93Redundancy();
        int N4313_GetCode93MinLength();
        int N4313_GetCode93MaxLength();
        /// <summary>
        /// Group separator output is the only bool among the N4313_ Code 128 settings; the rest are
        /// ints.
        /// </summary>
        bool N4313_SetCode128GroupSeparatorOutput(bool bUse);
        bool N4313_SetCode128Redundancy(int nRedundancy);
        bool N4313_SetCode128MinLength(int nMinLength);
        bool N4313_SetCode128MaxLength(int nMaxLength);
        bool N4313_GetCode128GroupSeparatorOutput();
        int N4313_GetCode128Redundancy();
        int N4313_GetCode128MinLength();
        int N4313_GetCode128MaxLength();
        /// <summary>
        /// The EAN-8 members are all bools except redundancy, which is an int.
        /// </summary>
        bool N4313_SetEAN8CheckDigit(bool bUse);
        bool N4313_SetEAN8_2CheckAddenda(bool bUse);
        bool N4313_SetEAN8_5CheckAddenda(bool bUse);
        bool N4313_SetEAN8AddendaRequired(bool bUse);
        bool N4313_SetEAN8AddendaSeparator(bool bUse);
        bool N4313_SetEAN8Redundancy(int nRedundancy);
        bool N4313_GetEAN8CheckDigit();
        bool N4313_GetEAN8_2CheckAddenda();
        bool N4313_GetEAN8_5CheckAddenda();
        bool N4313_GetEAN8AddendaRequired();
        bool N4313_GetEAN8AddendaSeparator();
        int N4313_GetEAN8Redundancy();
        /// <summary>
        /// Among the EAN-13 members, most addenda-required settings are bools. The 378_379, 414_419
        /// and 434_439 variants take an int, so they accept more than an on/off value.
        /// </summary>
        bool N4313_SetEAN13CheckDigit(bool bUse);
        bool N4313_SetEAN13_2CheckAddenda(bool bUse);
        bool N4313_SetEAN13_5CheckAddenda(bool bUse);
        bool N4313_SetEAN13AddendaRequired(bool bUse);
        bool N4313_SetEAN13BeginningWith2AddendaRequired(bool bUse);
        bool N4313_SetEAN13BeginningWith290AddendaRequired(bool bUse);
        bool N4313_SetEAN13BeginningWith378_379AddendaRequired(int nAddenda);
        bool N4313_SetEAN13BeginningWith414_419AddendaRequired(int nAddenda);
        bool N4313_SetEAN13BeginningWith434_439AddendaRequired(int nAddenda);
        bool N4313_SetEAN13BeginningWith977AddendaRequired(bool bUse);
        bool N4313_SetEAN13BeginningWith978AddendaRequired(bool bUse);
        bool N4313_SetEAN13BeginningWith979AddendaRequired(bool bUse);
        bool N4313_SetEAN13AddendaSeparator(bool bUse);
        bool N4313_SetEAN13Redundancy(int nRedundancy);
        /// <summary>
        /// The ISBN and ISSN translate and reformat switches are bools and can be changed
        /// independently of the addenda settings above.
        /// </summary>
        bool N4313_SetEAN13ISBNTranslate(bool bUse);
        bool N4313_SetEAN13ISBNConvertTo13Digit(bool bUse);
        bool N4313_SetEAN13ISBNReformat(bool bUse);
        bool N4313_SetEAN13ISSNTranslate(bool bUse);
        bool N4313_SetEAN13ISSNReformat(bool bUse);
        bool N4313_GetEAN13CheckDigit();
        bool N4313_GetEAN13_2CheckAddenda();
        bool N4313_GetEAN13_5CheckAddenda();
        bool N4313_GetEAN13AddendaRequired();
        bool N4313_GetEAN13BeginningWith2AddendaRequired();
        bool N4313_GetEAN13BeginningWith290AddendaRequired();
        int N4313_GetEAN13BeginningWith378_379AddendaRequired();
        int N4313_GetEAN13BeginningWith414_419AddendaRequired();
        int N4313_GetEAN13BeginningWith434_439AddendaRequired();
        bool N4313_GetEAN13BeginningWith977AddendaRequired();
        bool N4313_GetEAN13BeginningWith978AddendaRequired();
        bool N4313_GetEAN13BeginningWith979AddendaRequired();
        bool N4313_GetEAN13AddendaSeparator();
        int N4313_GetEAN13Redundancy();
        bool N4313_GetEAN13ISBNTranslate();
        bool N4313_GetEAN13ISBNConvertTo13Digit();
        bool N4313_GetEAN13ISSNTranslate();
        bool N4313_GetEAN13ISSNReformat();
        /// <summary>
        /// GS1-128 application identifier parsing is an int, not a bool, and sits beside the usual
        /// redundancy and length ints.
        /// </summary>
        bool N4313_SetGS1_128ApplicationIdentifierParsing(int nParsing);
        bool N4313_SetGS1_128Redundancy(int nRedundancy);
        bool N4313_SetGS1_128MinLength(int nMinLength);
        bool N4313_SetGS1_128MaxLength(int nMaxLength);
        int N4313_GetGS1_128ApplicationIdentifierParsing();
        int N4313_GetGS1_128Redundancy();
        int N4313_GetGS1_128MinLength();
        int N4313_GetGS1_128MaxLength();
        /// <summary>
        /// The redundancy setter is spelled GS1DatabarExpanded, while its getter and both length
        /// members use GS1_DatabarExpanded. The Limited and Omnidirectional pairs below follow the
        /// same split.
        /// </summary>
        bool N4313_SetGS1DatabarExpandedRedundancy(int nRedundancy);
        bool N4313_SetGS1_DatabarExpandedMinLength(int nMinLength);
        bool N4313_SetGS1_DatabarExpandedMaxLength(int nMaxLength);
        int N4313_GetGS1_DatabarExpandedRedundancy();
        int N4313_GetGS1_DatabarExpandedMinLength();
        int N4313_GetGS1_DatabarExpandedMaxLength();
        bool N4313_SetGS1DatabarLimitedRedundancy(int nRedundancy);
        int N4313_GetGS1_DatabarLimitedRedundancy();
        bool N4313_SetGS1DatabarOmnidirectionalRedundancy(int nRedundancy);
        int N4313_GetGS1_DatabarOmnidirectionalRedundancy();
        /// <summary>
        /// Follett formatting and NULL characters are bools. The Interleaved 2 of 5 check digit is
        /// an int in this group.
        /// </summary>
        bool N4313_SetInterleaved2of5FollettFormatting(bool bUse);
        bool N4313_SetInterleaved2of5NULLCharacters(bool bUse);
        bool N4313_SetInterleaved2of5CheckDigit(int nCheckDigit);
        bool N4313_SetInterleaved2of5Redundancy(int nRedundancy);
        bool N4313_SetInterleaved2of5MinLength(int nMinLength);
        bool N4313_SetInterleaved2of5MaxLength(int nMaxLength);
        bool N4313_GetInterleaved2of5FollettFormatting();
        bool N4313_GetInterleaved2of5NULLCharacters();
        int N4313_GetInterleaved2of5CheckDigit();
        int N4313_GetInterleaved2of5Redundancy();
        int N4313_GetInterleaved2of5MinLength();
        int N4313_GetInterleaved2of5MaxLength();
        /// <summary>
        /// ISBT 128 predefined sequences and their on/off switch are both ints. Content
        /// verification, identifier transmission and flag conversion are bools.
        /// </summary>
        bool N4313_SetISBT128PredefinedConcatenatioSequences(int nIDS);
        bool N4313_SetISBT128PredefinedConcatenationSequencesOnOff(int nOnOff);
        /// <summary>
        /// ASCIICode is an int, so a C# char can be passed directly through the implicit
        /// char-to-int conversion: 'A' arrives as 65.
        /// </summary>
        bool N4313_SetISBT128UserDefinedConcatenationSequences1stLeftIdent(int ASCIICode);
        bool N4313_SetISBT128UserDefinedConcatenationSequences2ndLeftIdent(int ASCIICode);
        bool N4313_SetISBT128UserDefinedConcatenationSequences1stRightIdent(int ASCIICode);
        bool N4313_SetISBT128UserDefinedConcatenationSequences2ndRightIdent(int ASCIICode);
        bool N4313_SetISBT128UserDefinedConcatenationSequencesOnOff(int nOnOff);
        bool N4313_SetISBT128ContentVerification(bool bUse);
        bool N4313_SetISBT128TransmitIdentifiers(bool bUse);
        bool N4313_SetISBT128FlagConversion(bool bUse);
        int N4313_GetISBT128PredefinedConcatenatioSequences();
        int N4313_GetISBT128PredefinedConcatenationSequencesOnOff();
        int N4313_GetISBT128UserDefinedConcatenationSequences1stLeftIdent();
        int N4313_GetISBT128UserDefinedConcatenationSequences2ndLeftIdent();
        int N4313_GetISBT128UserDefinedConcatenationSequences1stRightIdent();
        int N4313_GetISBT128UserDefinedConcatenationSequences2ndRightIdent();
        int N4313_GetISBT128UserDefinedConcatenationSequencesOnOff();
        bool N4313_GetISBT128ContentVerification();
        bool N4313_GetISBT128TransmitIdentifiers();
        bool N4313_GetISBT128FlagConversion();
        /// <summary>
        /// Matrix 2 of 5 redundancy is an int here. The check character is also an int, while
        /// SE4750_ uses bools for both.
        /// </summary>
        bool N4313_SetMatrix2of5Redundancy(int nRedundancy);
        bool N4313_SetMatrix2of5MinLength(int nMinLength);
        bool N4313_SetMatrix2of5MaxLength(int nMaxLength);
        bool N4313_SetMatrix2of5CheckChar(int CheckChar);
        int N4313_GetMatrix2of5Redundancy();
        int N4313_GetMatrix2of5MinLength();
        int N4313_GetMatrix2of5MaxLength();
        int N4313_GetMatrix2of5CheckChar();
        bool N4313_SetMSIRedundancy(int nRedundancy);
        bool N4313_SetMSIMinLength(int nMinLength);
        bool N4313_SetMSIMaxLength(int nMaxLength);
        bool N4313_SetMSICheckChar(int CheckChar);
        int N4313_GetMSIRedundancy();
        int N4313_GetMSIMinLength();
        int N4313_GetMSIMaxLength();
        int N4313_GetMSICheckChar();
        /// <summary>
        /// NEC 2 of 5, Plessy, Straight 2 of 5 IATA and Industrial, and Telepen each repeat the
        /// redundancy and length int pattern. Some of them add one check or output int.
        /// </summary>
        bool N4313_SetNEC2of5Redundancy(int nRedundancy);
        bool N4313_SetNEC2of5MinLength(int nMinLength);
        bool N4313_SetNEC2of5MaxLength(int nMaxLength);
        bool N4313_SetNEC2of5CheckDigit(int nDigit);
        int N4313_GetNEC2of5Redundancy();
        int N4313_GetNEC2of5MinLength();
        int N4313_GetNEC2of5MaxLength();
        int N4313_GetNEC2of5CheckDigit();
        bool N4313_SetPlessyRedundancy(int nRedundancy);
        bool N4313_SetPlessyMinLength(int nMinLength);
        bool N4313_SetPlessyMaxLength(int nMaxLength);
        bool N4313_SetPlessyCheckChar(int CheckChar);
        int N4313_GetPlessyRedundancy();
        int N4313_GetPlessyMinLength();
        int N4313_GetPlessyMaxLength();
        int N4313_GetPlessyCheckChar();
        bool N4313_SetStraight2of5IATARedundancy(int nRedundancy);
        bool N4313_SetStraight2of5IATAMinLength(int nMinLength);
        bool N4313_SetStraight2of5IATAMaxLength(int nMaxLength);
        int N4313_GetStraight2of5IATARedundancy();
        int N4313_GetStraight2of5IATAMinLength();
        int N4313_GetStraight2of5IATAMaxLength();
        bool N4313_SetStraight2of5IndustrialRedundancy(int nRedundancy);
        bool N4313_SetStraight2of5IndustrialMinLength(int nMinLength);
        bool N4313_SetStraight2of5IndustrialMaxLength(int nMaxLength);
        int N4313_GetStraight2of5IndustrialRedundancy();
        int N4313_GetStraight2of5IndustrialMinLength();
        int N4313_GetStraight2of5IndustrialMaxLength();
        bool N4313_SetTelepenOutput(int nOutput);
        bool N4313_SetTelepenRedundancy(int nRedundancy);
        bool N4313_SetTelepenMinLength(int nMinLength);
        bool N4313_SetTelepenMaxLength(int nMaxLength);
        int N4313_GetTelepenOutput();
        int N4313_GetTelepenRedundancy();
        int N4313_GetTelepenMinLength();
        int N4313_GetTelepenMaxLength();
        /// <summary>
        /// Trioptic has only a redundancy setting in this group.
        /// </summary>
        bool N4313_SetTriopticCodeRedundancy(int nRedundancy);
        int N4313_GetTriopticCodeRedundancy();
        /// <summary>
        /// UPC-A to EAN-13 conversion is an int here, while EX25_SetUPCA_TransmittedToEAN13 takes a
        /// bool, so the two are not set the same way.
        /// </summary>
        bool N4313_SetUPCAConvertUPCAtoEAN13(int nConvert);
        bool N4313_SetUPCANumberSystem(bool bUse);
        bool N4313_SetUPCACheckDigit(bool bUse);
        bool N4313_SetUPCA2DigitAddenda(bool bUse);
        bool N4313_SetUPCA5DigitAddenda(bool bUse);
        bool N4313_SetUPCAAddendaRequired(bool bUse);
        bool N4313_SetUPCAAddendaSeparator(bool bUse);
        bool N4313_SetUPCARedundancy(int nRedundancy);
        /// <summary>
        /// The coupon-related UPC-A settings, including extended coupon concatenation, Code 128
        /// coupon output and the number system 4 and 5 addenda requirements, are ints.
        /// </summary>
        bool N4313_SetUPCA_EAN13withExtendedCouponCode(int nConcatenation);
        bool N4313_SetUPCA_Code128CouponCodeOutput(int nCodeOutput);
        bool N4313_SetUPCA_NumberSystem4AddendaRequired(int nRequiredCouponCode);
        bool N4313_SetUPCA_NumberSystem5AddendaRequired(int nRequiredCouponCode);
        int N4313_GetUPCAConvertUPCAtoEAN13();
        bool N4313_GetUPCANumberSystem();
        bool N4313_GetUPCACheckDigit();
        bool N4313_GetUPCA2DigitAddenda();
        bool N4313_GetUPCA5DigitAddenda();
        bool N4313_GetUPCAAddendaRequired();
        bool N4313_GetUPCAAddendaSeparator();
        int N4313_GetUPCARedundancy();
        int N4313_GetUPCA_EAN13withExtendedCouponCode();
        int N4313_GetUPCA_Code128CouponCodeOutput();
        int N4313_GetUPCA_NumberSystem4AddendaRequired();
        int N4313_GetUPCA_NumberSystem5AddendaRequired();
        /// <summary>
        /// The UPC-E0 members are bools except redundancy. They pair one-to-one with the getters
        /// that follow.
        /// </summary>
        bool N4313_SetUPCE0Expand(bool bUse);
        bool N4313_SetUPCE0NumberSystem(bool bUse);
        bool N4313_SetUPCE0CheckDigit(bool bUse);
        bool N4313_SetUPCE0LeadingZero(bool bUse);
        bool N4313_SetUPCE0_2DigitAddenda(bool bUse);
        bool N4313_SetUPCE0_5DigitAddenda(bool bUse);
        bool N4313_SetUPCE0AddendaRequired(bool bUse);
        bool N4313_SetUPCE0AddendaSeparator(bool bUse);
        bool N4313_SetUPCE0Redundancy(int nRedundancy);
        bool N4313_GetUPCE0Expand();
        bool N4313_GetUPCE0NumberSystem();
        bool N4313_GetUPCE0CheckDigit();
        bool N4313_GetUPCE0LeadingZero();
        bool N4313_GetUPCE0_2DigitAddenda();
        bool N4313_GetUPCE0_5DigitAddenda();
        bool N4313_GetUPCE0AddendaRequired();
        bool N4313_GetUPCE0AddendaSeparator();
        int N4313_GetUPCE0Redundancy();


        //SE655
        bool SE655_SetBooklandISBNFormat(int format);
        /// <summary>
        /// The SE655_ group starts with the Bookland ISBN format int. Later groups reuse many of
        /// its names: SE965_ repeats this block member for member with the same parameter types and
        /// adds three more.
        /// </summary>
        int SE655_GetBooklandISBNFormat();
        bool SE655_SetCodabarLength1(int nLength);
        bool SE655_SetCodabarLength2(int nLength);
        bool SE655_SetCodabarCLSIEditing(bool bUse);
        bool SE655_SetCodabarNOTISEditing(bool bUse);
        /// <summary>
        /// Codabar case detection for start and stop characters is an int, unlike the CLSI and
        /// NOTIS bools beside it.
        /// </summary>
        bool SE655_SetCodabarUpperOrLowerCaseStartStopCharactersDetection(int nCase);
        int SE655_GetCodabarLength1();
        int SE655_GetCodabarLength2();
        bool SE655_GetCodabarCLSIEditing();
        bool SE655_GetCodabarNOTISEditing();
        int SE655_GetCodabarUpperOrLowerCaseStartStopCharactersDetection();
        bool SE655_SetCode11Length1(int nLength);
        bool SE655_SetCode11Length2(int nLength);
        /// <summary>
        /// Code 11 and Code 39 check digit verification are ints in this group, while their
        /// transmit flags are bools.
        /// </summary>
        bool SE655_SetCode11CheckDigitVerification(int nVerification);
        bool SE655_SetCode11TransmitCheckDigit(bool bTranslate);
        int SE655_GetCode11Length1();
        int SE655_GetCode11Length2();
        int SE655_GetCode11CheckDigitVerification();
        bool SE655_GetCode11TransmitCheckDigit();
        bool SE655_SetCode128Length1(int nLength);
        bool SE655_SetCode128Length2(int nLength);
        int SE655_GetCode128Length1();
        int SE655_GetCode128Length2();
        bool SE655_SetCode39Length1(int nLength);
        bool SE655_SetCode39Length2(int nLength);
        bool SE655_SetCode39CheckDigitVerification(int nVerification);
        bool SE655_SetCode39TransmitCheckDigit(bool bTranslate);
        bool SE655_SetCode39FullAsciiConversion(bool bFullAsciiConversion);
        int SE655_GetCode39Length1();
        int SE655_GetCode39Length2();
        int SE655_GetCode39CheckDigitVerification();
        bool SE655_GetCode39TransmitCheckDigit();
        bool SE655_GetCode39FullAsciiConversion();
        /// <summary>
        /// Code 32 conversion and prefix are named under Code32 here rather than under Code39 as in
        /// SE4750_.
        /// </summary>
        bool SE655_SetCode32ConvertCode39ToCode32(bool bConvert);
        bool SE655_SetCode32Prefix(bool bPrefix);
        bool SE655_GetCode32ConvertCode39ToCode32();
        bool SE655_GetCode32Prefix();
        bool SE655_SetCode93Length1(int nLength);
        bool SE655_SetCode93Length2(int nLength);
        int SE655_GetCode93Length1();
        int SE655_GetCode93Length2();
        bool SE655_SetDiscrete2of5Length1(int nLength);
        bool SE655_SetDiscrete2of5Length2(int nLength);
        int SE655_GetDiscrete2of5Length1();
        int SE655_GetDiscrete2of5Length2();
        /// <summary>
        /// The UPCEAN block runs setters first, from supplementals to ISSN EAN, then the getters in
        /// the same order. Only the supplementals, redundancy, AIM ID format, preambles, security
        /// level and coupon report are ints.
        /// </summary>
        bool SE655_SetUPCEANDecodeSupplementals(int nSupplemental);
        bool SE655_SetUPCEANDecodeSupplementalsRedundancy(int nRedundancy);
        bool SE655_SetUPCEANSupplementalAIMIDformat(int nFormat);
        bool SE655_SetUPCEANTransmitUPCACheckDigit(bool bTranslate);
        bool SE655_SetUPCEANTransmitUPCECheckDigit(bool bTranslate);
        bool SE655_SetUPCEANTransmitUPCE1CheckDigit(bool bTranslate);
        bool SE655_SetUPCEANUPCAPreamble(int nPreamble);
        bool SE655_SetUPCEANUPCEPreamble(int nPreamble);
        bool SE655_SetUPCEANUPCE1Preamble(int nPreamble);
        bool SE655_SetUPCEANConvertUPCEToA(bool bConvert);
        bool SE655_SetUPCEANConvertUPCE1ToA(bool bConvert);
        bool SE655_SetUPCEANEAN8ZeroExtend(bool bExtend);
        bool SE655_SetUPCEANSecurityLevel(int nSecurityLevel);
        bool SE655_SetUPCEANUCCCouponExtendedCode(bool bEnable);
        bool SE655_SetUPCEANCouponReport(int nReport);
        bool SE655_SetUPCEANISSNEAN(bool bEnable);
        int SE655_GetUPCEANDecodeSupplementals();
        int SE655_GetUPCEANDecodeSupplementalsRedundancy();
        int SE655_GetUPCEANSupplementalAIMIDformat();
        bool SE655_GetUPCEANTransmitUPCACheckDigit();
        bool SE655_GetUPCEANTransmitUPCECheckDigit();
        bool SE655_GetUPCEANTransmitUPCE1CheckDigit();
        int SE655_GetUPCEANUPCAPreamble();
        int SE655_GetUPCEANUPCEPreamble();
        int SE655_GetUPCEANUPCE1Preamble();
        bool SE655_GetUPCEANConvertUPCEToA();
        bool SE655_GetUPCEANConvertUPCE1ToA();
        bool SE655_GetUPCEANEAN8ZeroExtend();
        int SE655_GetUPCEANSecurityLevel();
        bool SE655_GetUPCEANUCCCouponExtendedCode();
        int SE655_GetUPCEANCouponReport();
        bool SE655_GetUPCEANISSNEAN();
        /// <summary>
        /// GS1 DataBar conversion to UPC/EAN is a bool and the only GS1 DataBar member in this
        /// group.
        /// </summary>
        bool SE655_SetGS1DatabarConvertToUPCEAN(bool bConvert);
        bool SE655_GetGS1DatabarConvertToUPCEAN();
        bool SE655_SetInterleaved2of5Length1(int nLength);
        bool SE655_SetInterleaved2of5Length2(int nLength);
        bool SE655_SetInterleaved2of5CheckDigitVerification(int nVerification);
        bool SE655_SetInterleaved2of5TransmitCheckDigit(bool bTranslate);
        bool SE655_SetInterleaved2of5ConvertI2of5ToEAN13(bool bConvert);
        int SE655_GetInterleaved2of5Length1();
        int SE655_GetInterleaved2of5Length2();
        int SE655_GetInterleaved2of5CheckDigitVerification();
        bool SE655_GetInterleaved2of5TransmitCheckDigit();
        bool SE655_GetInterleaved2of5ConvertI2of5ToEAN13();
        /// <summary>
        /// ISBT 128 concatenation and its redundancy are ints, while the table check is a bool.
        /// </summary>
        bool SE655_SetISBT128Concatenation(int nConcatenation);
        bool SE655_SetISBT128CheckISBTTable(bool bChecked);
        bool SE655_SetISBT128ConcatenationRedundancy(int nRedundancy);
        int SE655_GetISBT128Concatenation();
        bool SE655_GetISBT128CheckISBTTable();
        int SE655_GetISBT128ConcatenationRedundancy();
        bool SE655_SetMatrix2of5Length1(int nLength);
        bool SE655_SetMatrix2of5Length2(int nLength);
        /// <summary>
        /// Matrix 2 of 5 redundancy is a bool in this group, and the Length1 getter is again named
        /// with ILength1.
        /// </summary>
        bool SE655_SetMatrix2of5Redundancy(bool bRedundancy);
        bool SE655_SetMatrix2of5CheckDigit(bool bCheckDigit);
        bool SE655_SetMatrix2of5TransmitCheckDigit(bool bTransmit);
        int SE655_GetMatrix2of5ILength1();
        int SE655_GetMatrix2of5Length2();
        bool SE655_GetMatrix2of5Redundancy();
        bool SE655_GetMatrix2of5CheckDigit();
        bool SE655_GetMatrix2of5TransmitCheckDigit();
        bool SE655_SetMSILength1(int nLength);
        bool SE655_SetMSILength2(int nLength);
        /// <summary>
        /// The MSI check digit is a bool here, while the algorithm stays an int.
        /// </summary>
        bool SE655_SetMSICheckDigit(bool bChecked);
        bool SE655_SetMSITransmitCheckDigit(bool bTranslate);
        bool SE655_SetMSICheckDigitAlgorithm(int nAlgorithm);
        int SE655_GetMSILength1();
        int SE655_GetMSILength2();
        bool SE655_GetMSICheckDigit();
        bool SE655_GetMSITransmitCheckDigit();
        int SE655_GetMSICheckDigitAlgorithm();
        /// <summary>
        /// Inverse 1D is a bool in this group and in SE965_, but an int in SE4750_.
        /// </summary>
        bool SE655_SetInverse1D(bool bInverse);
        bool SE655_GetInverse1D();
        bool SE655_SetLinearSecurityLevel(int nLevel);
        int SE655_GetLinearSecurityLevel();
        /// <summary>
        /// Reset returns void, so the caller gets no confirmation that the module was reset.
        /// </summary>
        void SE655_ResetModule();
        bool SE655_SetTransmitCodeID(int id);
        int SE655_GetTransmitCodeID();
        /// <summary>
        /// SetClearPreviousData and GetClearPreviousData carry no prefix even though they sit under
        /// the SE655 heading. By name they belong with the general members.
        /// </summary>
        bool SetClearPreviousData(bool clear);
        bool GetClearPreviousData();


        //EX25
        bool EX25_SetAztecEAN128Emulation(bool enable);
        /// <summary>
        /// Every member with the EX25_ prefix, here and under the later EXMINI heading, is a setter
        /// returning bool. No EX25_ getter is declared, so a caller that needs the current value
        /// must keep its own record of what it set.
        /// </summary>
        bool EX25_SetAztecRuneUse(bool use);
        bool EX25_SetAztecStructuredAppend(bool use);
        bool EX25_SetAztecStructuredAppendHeaderTransmission(bool use);
        bool EX25_SetBPOCheckDigitTransmission(bool use);
        /// <summary>
        /// Codabar start/stop transmission is an int here, while N4313_ uses a bool for the same
        /// idea. Concatenation and its mode are separate ints.
        /// </summary>
        bool EX25_SetCodabarStartStopTransmission(int start_stop_transmission);
        bool EX25_SetCodabarCheckDigitVerification(bool use);
        bool EX25_SetCodabarCheckDigitTransmission(bool use);
        bool EX25_SetCodabarCLSI_LibrarySystem(bool use);
        bool EX25_SetCodabarConcatenation(int concatenation);
        bool EX25_SetCodabarConcatenationMode(int concatenation_mode);
        bool EX25_SetCode11CheckDigitTransmission(bool use);
        /// <summary>
        /// Code 39 reading range, reading tolerance, check digit verification and accepted start
        /// character are ints. The remaining Code 39 switches are bools.
        /// </summary>
        bool EX25_SetCode39ReadingRange(int reading_range);
        bool EX25_SetCode39ReadingTolerance(int reading_tolerance);
        bool EX25_SetCode39StartStopTransmission(bool use);
        bool EX25_SetCode39UnconventionalCode(bool use);
        bool EX25_SetCode39FullASCIIConversion(bool use);
        bool EX25_SetCode39CheckDigitVerification(int value);
        bool EX25_SetCode39CheckDigitTransmission(bool use);
        bool EX25_SetCode39AcceptedStartCharacter(int value);
        bool EX25_SetCode93OutputMode(int output_mode);
        bool EX25_SetCode128CheckDigitVerification(bool use);
        bool EX25_SetGS1_128UnconventionalCode(bool use);
        bool EX25_SetGS1_128Identifier(int identifier);
        bool EX25_SetGS1_128GTIN_Processing(bool use);
        bool EX25_SetISBT_Concatenation(int concatenation);
        bool EX25_SetISBT_ConcatenationTransmission(int concatenation_transmission);
        /// <summary>
        /// The separator is an sbyte, so it holds -128 to 127. A char variable c holding code 200
        /// cast with (sbyte)c gives -56 in an unchecked context and throws OverflowException in a
        /// checked one.
        /// </summary>
        bool EX25_SetCode128_GS1_128_ISBT_FNC1SeparatorCharacter(sbyte separator_character);
        bool EX25_SetCode128_GS1_128_ISBT_ReadingRange(int reading_range);
        bool EX25_SetCode128_GS1_128_ISBT_ReadingTolerance(int reading_tolerance);
        bool EX25_SetCode128_GS1_128_ISBT_OutputMode(int output_mode);
        bool EX25_SetDataMatrixMirroredLabelsActivation(bool use);
        bool EX25_SetDataMatrixStructuredAppend(bool use);
        bool EX25_SetDataMatrixStructuredAppendHeaderTransmission(bool use);
        bool EX25_SetUPCA_CheckDigitTransmission(bool use);
        bool EX25_SetUPCA_NumberSystemTransmission(bool use);
        bool EX25_SetUPCA_TransmittedToEAN13(bool use);
        bool EX25_SetUPCE_CheckDigitTransmission(bool use);
        bool EX25_SetUPCE_NumberSystemTransmission(bool use);
        bool EX25_SetUPCE_TransmittedToUPCA(bool use);
        bool EX25_SetEAN13CheckDigitTransmission(bool use);
        bool EX25_SetEAN13ISBNConversion(bool use);
        bool EX25_SetEAN13ISMNConversion(bool use);
        bool EX25_SetEAN13ISSNConversion(bool use);
        bool EX25_SetEAN8CheckDigitTransmission(bool use);
        bool EX25_SetEAN8TransmittedToEAN13(bool use);
        bool EX25_SetUPC_EAN_GTIN_Processing(bool use);
        /// <summary>
        /// Add-on digits is an int, while add-on digit security is an sbyte with the same -128 to
        /// 127 range as the FNC1 separator.
        /// </summary>
        bool EX25_SetUPC_EAN_AddOnDigits(int addon_digits);
        bool EX25_SetUPC_EAN_AddOn2(bool use);
        bool EX25_SetUPC_EAN_AddOn5(bool use);
        bool EX25_SetUPC_EAN_AddOnDigitSecurity(sbyte addon_digit_security);
        bool EX25_SetUPC_EAN_ReadingRange(int reading_range);
        bool EX25_SetGS1_Composite_UCC_GS1_128_Emulation(bool use);
        bool EX25_SetGS1_Composite_LinearOnlyTransmissionMode(bool use);
        bool EX25_SetInterleaved2of5ReadingTolerance(int reading_tolerance);
        bool EX25_SetInterleaved2of5CheckDigitVerification(int checkdigit_verification);
        bool EX25_SetInterleaved2of5CheckDigitTransmission(bool use);
        bool EX25_SetMatrix2of5StartStopTransmission(int start_stop_transmission);
        bool EX25_SetMSICodeCheckDigitTransmission(bool use);
        bool EX25_SetPDF417IrregularPDF(bool use);
        bool EX25_SetPDF417StructuredAppend(bool use);
        bool EX25_SetPDF417StructuredAppendHeaderTransmission(bool use);
        bool EX25_SetMICROPDFCode128Emulation(bool use);
        bool EX25_SetPlanetCheckDigitTransmission(bool use);
        bool EX25_SetPlesseyCheckDigitTransmission(bool use);
        bool EX25_SetPlesseyUnconventionalStop(bool use);
        bool EX25_SetPostnetChekDigitTransmission(bool use);
        bool EX25_SetQRCodeStructuredAppend(bool use);
        bool EX25_SetQRCodeStructuredAppendHeaderTransmission(bool use);
        bool EX25_SetStandard2of5Format(int format);
        bool EX25_SetStandard2of5CheckDigitVerification(int checkdigit_verification);
        bool EX25_SetStandard2of5CheckDigitTransmission(bool use);
        bool EX25_SetTelepenFormat(int format);
        bool EX25_SetTLC39LinearOnlyTransmissionMode(bool use);
        /// <summary>
        /// ECI security is also an sbyte, unlike the int decoding security below.
        /// </summary>
        bool EX25_SetTLC39ECI_Security(sbyte ECI_security);
        /// <summary>
        /// Decoding security, cell phone reading, illumination level, rotation, flip, decode mode,
        /// search area and lighting goal are all int settings with no declared ranges.
        /// </summary>
        bool EX25_SetDecodingSecurity(int decoding_security);
        bool EX25_SetCellPhoneReading(int cell_phone_reading);
        bool EX25_SetDamaged1DCodes(bool use);
        bool EX25_SetExtensiveBarcodeSearch(bool use);
        bool EX25_SetIlluminationLevel(int illumination_level);
        bool EX25_SetImageRotation(int rotation);
        bool EX25_SetImageFlip(int flip);
        bool EX25_SetImagerDecodeMode(int decode_mode);
        bool EX25_SetInitial1DSearchArea(int search_area);
        bool EX25_SetLightingGoal(int light_goal);


       // SE1524
        bool SE1524_SetCodabarLength1(int nLength);
        bool SE1524_SetCodabarLength2(int nLength);
        bool SE1524_SetCodabarCLSIEditing(bool bUse);
        bool SE1524_SetCodabarNOTISEditing(bool bUse);
        int SE1524_GetCodabarLength1();
        int SE1524_GetCodabarLength2();
        bool SE1524_GetCodabarCLSIEditing();
        bool SE1524_GetCodabarNOTISEditing();
        bool SE1524_SetCode39Length1(int nLength);
        bool SE1524_SetCode39Length2(int nLength);
        bool SE1524_SetCode39CheckDigitVerification(int nVerification);
        bool SE1524_SetCode39TransmitCheckDigit(bool bTranslate);
        bool SE1524_SetCode39FullAsciiConversion(bool bFullAsciiConversion);
        int SE1524_GetCode39Length1();
        int SE1524_GetCode39Length2();
        int SE1524_GetCode39CheckDigitVerification();
        bool SE1524_GetCode39TransmitCheckDigit();
        bool SE1524_GetCode39FullAsciiConversion();
        bool SE1524_SetCode32ConvertCode39ToCode32(bool bConvert);
        bool SE1524_SetCode32Prefix(bool bPrefix);
        bool SE1524_GetCode32ConvertCode39ToCode32();
        bool SE1524_GetCode32Prefix();
        bool SE1524_SetCode93Length1(int nLength);
        bool SE1524_SetCode93Length2(int nLength);
        int SE1524_GetCode93Length1();
        int SE1524_GetCode93Length2();
        bool SE1524_SetDiscrete2of5Length1(int nLength);
        bool SE1524_SetDiscrete2of5Length2(int nLength);
        int SE1524_GetDiscrete2of5Length1();
        int SE1524_GetDiscrete2of5Length2();
        /// <summary>
        /// SE1524_ UPCEAN settings match the SE655_ ones by name and type, but do not include the
        /// AIM ID format, coupon report or ISSN EAN members.
        /// </summary>
        bool SE1524_SetUPCEANDecodeSupplementals(int nSupplemental);
        bool SE1524_SetUPCEANDecodeSupplementalsRedundancy(int nRedundancy);
        bool SE1524_SetUPCEANTransmitUPCACheckDigit(bool bTranslate);
        bool SE1524_SetUPCEANTransmitUPCECheckDigit(bool bTranslate);
        bool SE1524_SetUPCEANTransmitUPCE1CheckDigit(bool bTranslate);
        bool SE1524_SetUPCEANUPCAPreamble(int nPreamble);
        bool SE1524_SetUPCEANUPCEPreamble(int nPreamble);
        bool SE1524_SetUPCEANUPCE1Preamble(int nPreamble);
        bool SE1524_SetUPCEANConvertUPCEToA(bool bConvert);
        bool SE1524_SetUPCEANConvertUPCE1ToA(bool bConvert);
        bool SE1524_SetUPCEANEAN8ZeroExtend(bool bExtend);
        bool SE1524_SetUPCEANSecurityLevel(int nSecurityLevel);
        bool SE1524_SetUPCEANUCCCouponExtendedCode(bool bEnable);
        int SE1524_GetUPCEANDecodeSupplementals();
        int SE1524_GetUPCEANDecodeSupplementalsRedundancy();
        bool SE1524_GetUPCEANTransmitUPCACheckDigit();
        bool SE1524_GetUPCEANTransmitUPCECheckDigit();
        bool SE1524_GetUPCEANTransmitUPCE1CheckDigit();
        int SE1524_GetUPCEANUPCAPreamble();
        int SE1524_GetUPCEANUPCEPreamble();
        int SE1524_GetUPCEANUPCE1Preamble();
        bool SE1524_GetUPCEANConvertUPCEToA();
        bool SE1524_GetUPCEANConvertUPCE1ToA();
        bool SE1524_GetUPCEANEAN8ZeroExtend();
       int SE1524_GetUPCEANSecurityLevel();
        bool SE1524_GetUPCEANUCCCouponExtendedCode();
        bool SE1524_SetInterleaved2of5Length1(int nLength);
        bool SE1524_SetInterleaved2of5Length2(int nLength);
        bool SE1524_SetInterleaved2of5CheckDigitVerification(int nVerification);
        bool SE1524_SetInterleaved2of5TransmitCheckDigit(bool bTranslate);
        bool SE1524_SetInterleaved2of5ConvertI2of5ToEAN13(bool bConvert);
        int SE1524_GetInterleaved2of5Length1();
        int SE1524_GetInterleaved2of5Length2();
        int SE1524_GetInterleaved2of5CheckDigitVerification();
        bool SE1524_GetInterleaved2of5TransmitCheckDigit();
        bool SE1524_GetInterleaved2of5ConvertI2of5ToEAN13();
        bool SE1524_SetMSILength1(int nLength);
        bool SE1524_SetMSILength2(int nLength);
        bool SE1524_SetMSICheckDigit(bool bChecked);
        bool SE1524_SetMSITransmitCheckDigit(bool bTranslate);
        bool SE1524_SetMSICheckDigitAlgorithm(int nAlgorithm);
        int SE1524_GetMSILength1();
        int SE1524_GetMSILength2();
        bool SE1524_GetMSICheckDigit();
        bool SE1524_GetMSITransmitCheckDigit();
        int SE1524_GetMSICheckDigitAlgorithm();
        bool SE1524_SetLinearSecurityLevel(int nLevel);
        int SE1524_GetLinearSecurityLevel();
        /// <summary>
        /// Bidirectional redundancy is a bool pair found only in this group.
        /// </summary>
        bool SE1524_SetBiDirectionalRedundancy(bool use);
        bool SE1524_GetBiDirectionalRedundancy();
        bool SE1524_SetTransmitCodeID(int id);
        int SE1524_GetTransmitCodeID();
        /// <summary>
        /// Reset, resume and pause all return void, as in the N4313_ and SE655_ groups, so none
        /// reports whether the module changed state.
        /// </summary>
        void SE1524_ResetModule();
        void SE1524_ResumeModule();
        void SE1524_PauseModule();


        //advanced interface : 3
        bool SetPrefix3(String strPrefix3);
        /// <summary>
        /// Prefix3 and Suffix3 extend the general prefix and suffix slots with the same String and
        /// bool shapes as slots 1 and 2.
        /// </summary>
        String GetPrefix3();
        bool SetSuffix3(String strSuffix3);
        String GetSuffix3();


        //SE965
        bool SE965_SetBooklandISBNFormat(int format);
        /// <summary>
        /// The SE965_ members repeat the SE655_ block name for name, with matching parameter types.
        /// </summary>
        int SE965_GetBooklandISBNFormat();
        bool SE965_SetCodabarLength1(int nLength);
        bool SE965_SetCodabarLength2(int nLength);
        bool SE965_SetCodabarCLSIEditing(bool bUse);
        bool SE965_SetCodabarNOTISEditing(bool bUse);
        bool SE965_SetCodabarUpperOrLowerCaseStartStopCharactersDetection(int nCase);
        int SE965_GetCodabarLength1();
        int SE965_GetCodabarLength2();
        bool SE965_GetCodabarCLSIEditing();
        bool SE965_GetCodabarNOTISEditing();
        int SE965_GetCodabarUpperOrLowerCaseStartStopCharactersDetection();
        bool SE965_SetCode11Length1(int nLength);
        bool SE965_SetCode11Length2(int nLength);
        bool SE965_SetCode11CheckDigitVerification(int nVerification);
        bool SE965_SetCode11TransmitCheckDigit(bool bTranslate);
        int SE965_GetCode11Length1();
        int SE965_GetCode11Length2();
        int SE965_GetCode11CheckDigitVerification();
        bool SE965_GetCode11TransmitCheckDigit();
        bool SE965_SetCode128Length1(int nLength);
        bool SE965_SetCode128Length2(int nLength);
        int SE965_GetCode128Length1();
        int SE965_GetCode128Length2();
        bool SE965_SetCode39Length1(int nLength);
        bool SE965_SetCode39Length2(int nLength);
        bool SE965_SetCode39CheckDigitVerification(int nVerification);
        bool SE965_SetCode39TransmitCheckDigit(bool bTranslate);
        bool SE965_SetCode39FullAsciiConversion(bool bFullAsciiConversion);
        int SE965_GetCode39Length1();
        int SE965_GetCode39Length2();
        int SE965_GetCode39CheckDigitVerification();
        bool SE965_GetCode39TransmitCheckDigit();
        bool SE965_GetCode39FullAsciiConversion();
        bool SE965_SetCode32ConvertCode39ToCode32(bool bConvert);
        bool SE965_SetCode32Prefix(bool bPrefix);
        bool SE965_GetCode32ConvertCode39ToCode32();
        bool SE965_GetCode32Prefix();
        bool SE965_SetCode93Length1(int nLength);
        bool SE965_SetCode93Length2(int nLength);
        int SE965_GetCode93Length1();
        int SE965_GetCode93Length2();
        bool SE965_SetDiscrete2of5Length1(int nLength);
        bool SE965_SetDiscrete2of5Length2(int nLength);
        int SE965_GetDiscrete2of5Length1();
        int SE965_GetDiscrete2of5Length2();
        bool SE965_SetUPCEANDecodeSupplementals(int nSupplemental);
        bool SE965_SetUPCEANDecodeSupplementalsRedundancy(int nRedundancy);
        bool SE965_SetUPCEANSupplementalAIMIDformat(int nFormat);
        bool SE965_SetUPCEANTransmitUPCACheckDigit(bool bTranslate);
        bool SE965_SetUPCEANTransmitUPCECheckDigit(bool bTranslate);
        bool SE965_SetUPCEANTransmitUPCE1CheckDigit(bool bTranslate);
        bool SE965_SetUPCEANUPCAPreamble(int nPreamble);
        bool SE965_SetUPCEANUPCEPreamble(int nPreamble);
        bool SE965_SetUPCEANUPCE1Preamble(int nPreamble);
        bool SE965_SetUPCEANConvertUPCEToA(bool bConvert);
        bool SE965_SetUPCEANConvertUPCE1ToA(bool bConvert);
        bool SE965_SetUPCEANEAN8ZeroExtend(bool bExtend);
        bool SE965_SetUPCEANSecurityLevel(int nSecurityLevel);
        bool SE965_SetUPCEANUCCCouponExtendedCode(bool bEnable);
        bool SE965_SetUPCEANCouponReport(int nReport);
        bool SE965_SetUPCEANISSNEAN(bool bEnable);
        int SE965_GetUPCEANDecodeSupplementals();
        int SE965_GetUPCEANDecodeSupplementalsRedundancy();
        int SE965_GetUPCEANSupplementalAIMIDformat();
        bool SE965_GetUPCEANTransmitUPCACheckDigit();
        bool SE965_GetUPCEANTransmitUPCECheckDigit();
        bool SE965_GetUPCEANTransmitUPCE1CheckDigit();
        int SE965_GetUPCEANUPCAPreamble();
        int SE965_GetUPCEANUPCEPreamble();
        int SE965_GetUPCEANUPCE1Preamble();
        bool SE965_GetUPCEANConvertUPCEToA();
        bool SE965_GetUPCEANConvertUPCE1ToA();
        bool SE965_GetUPCEANEAN8ZeroExtend();
        int SE965_GetUPCEANSecurityLevel();
        bool SE965_GetUPCEANUCCCouponExtendedCode();
        int SE965_GetUPCEANCouponReport();
        bool SE965_GetUPCEANISSNEAN();
        bool SE965_SetGS1DatabarConvertToUPCEAN(bool bConvert);
        bool SE965_GetGS1DatabarConvertToUPCEAN();
        bool SE965_SetInterleaved2of5Length1(int nLength);
        bool SE965_SetInterleaved2of5Length2(int nLength);
        bool SE965_SetInterleaved2of5CheckDigitVerification(int nVerification);
        bool SE965_SetInterleaved2of5TransmitCheckDigit(bool bTranslate);
        bool SE965_SetInterleaved2of5ConvertI2of5ToEAN13(bool bConvert);
        int SE965_GetInterleaved2of5Length1();
        int SE965_GetInterleaved2of5Length2();
        int SE965_GetInterleaved2of5CheckDigitVerification();
        bool SE965_GetInterleaved2of5TransmitCheckDigit();
        bool SE965_GetInterleaved2of5ConvertI2of5ToEAN13();
        bool SE965_SetISBT128Concatenation(int nConcatenation);
        bool SE965_SetISBT128CheckISBTTable(bool bChecked);
        bool SE965_SetISBT128ConcatenationRedundancy(int nRedundancy);
        int SE965_GetISBT128Concatenation();
        bool SE965_GetISBT128CheckISBTTable();
        int SE965_GetISBT128ConcatenationRedundancy();
        bool SE965_SetMatrix2of5Length1(int nLength);
        bool SE965_SetMatrix2of5Length2(int nLength);
        bool SE965_SetMatrix2of5Redundancy(bool bRedundancy);
        bool SE965_SetMatrix2of5CheckDigit(bool bCheckDigit);
        bool SE965_SetMatrix2of5TransmitCheckDigit(bool bTransmit);
        int SE965_GetMatrix2of5ILength1();
        int SE965_GetMatrix2of5Length2();
        bool SE965_GetMatrix2of5Redundancy();
        bool SE965_GetMatrix2of5CheckDigit();
        bool SE965_GetMatrix2of5TransmitCheckDigit();
        bool SE965_SetMSILength1(int nLength);
        bool SE965_SetMSILength2(int nLength);
        bool SE965_SetMSICheckDigit(bool bChecked);
        bool SE965_SetMSITransmitCheckDigit(bool bTranslate);
        bool SE965_SetMSICheckDigitAlgorithm(int nAlgorithm);
        int SE965_GetMSILength1();
        int SE965_GetMSILength2();
        bool SE965_GetMSICheckDigit();
        bool SE965_GetMSITransmitCheckDigit();
        int SE965_GetMSICheckDigitAlgorithm();
        bool SE965_SetInverse1D(bool bInverse);
        bool SE965_GetInverse1D();
        bool SE965_SetLinearSecurityLevel(int nLevel);
        int SE965_GetLinearSecurityLevel();
        void SE965_ResetModule();
        bool SE965_SetTransmitCodeID(int id);
        int SE965_GetTransmitCodeID();
        /// <summary>
        /// Adaptive scanning, scan angle and continuous scan are the three ints added beyond the
        /// SE655_ set. Each has an int getter.
        /// </summary>
        bool SE965_SetAdaptiveScanning(int status);
        int SE965_GetAdaptiveScanning();
        bool SE965_SetScanAngle(int angle);
        int SE965_GetScanAngle();
        bool SE965_SetContinuousScan(int status);
        int SE965_GetContinuousScan();


        //SE4500
        bool SE4500_GetMultipleBarcodeScan();
        /// <summary>
        /// Multiple barcode scanning, its range and its sorting switch are three separate pairs.
        /// Enabling the scan and setting its range take two calls.
        /// </summary>
        bool SE4500_SetMultipleBarcodeScan(bool bEnable);
        int SE4500_GetMultipleBarcodeScanRange();
        /// <summary>
        /// The range is a plain int with no declared bounds, and the setter's bool is the only sign
        /// of a rejected value.
        /// </summary>
        bool SE4500_SetMultipleBarcodeScanRange(int range);
        bool SE4500_GetMultipleBarcodeSortingUse();
        bool SE4500_SetMultipleBarcodeSortingUse(bool use);


        // EXMINI
        bool EX25_SetAimingBeam(int type);
        /// <summary>
        /// Members under the EXMINI heading keep the EX25_ prefix and, like the rest of that
        /// prefix, are bool-returning setters. Aiming beam type and duration are ints; center
        /// decoding is a bool with a separate tolerance int.
        /// </summary>
        bool EX25_SetAimingBeamDuration(int duration);
        bool EX25_SetCenterDecoding(bool enable);
        bool EX25_SetCenterDecodingTolerance(int tolerance);

    }
}
