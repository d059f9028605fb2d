using Android.OS;

namespace App.Torrador.Barcodetray
{
    /// <summary>
    /// BarcodeInterface definition. <br></br>
    /// 
    /// This software development kit is used to control BARtray aids.<br />
    ///  The format of the barcode scanning data through the BARtray uses the
    /// default TXT format. The default value is STDTXT. <br />
    /// 
    /// * STDTXT type - If a barcode is scanned, the barcode data is displayed as
    /// soon as the barcode is scanned. That is, the RecvTYPE value is '0'(default
    /// value).<br />
    /// 
    /// * Keyboard Wedge type - If a barcode is scanned, this is a barcode reading
    /// method in which the keyboard consumption method maintains compatibility
    /// with the PC environment. That is, the RecvTYPE value is '1'.<br />
    /// 
    /// * Intent type - This is a method of delivering barcode data immediately
    /// after a barcode scan. In this way, the barcode manufacturer transmits
    /// independently. That is, the value of RecvTYPE is '2'.<br />
    /// 
    /// Each interface must be performed after successful connection using
    /// 'IBarcodeInterface.AsInterface' method in
    /// 'ServiceConnection::OnServiceConnected() ". <br />
    /// </summary>
    public interface IBarcodeInterface :Android.OS.IInterface
	{
        /// <summary>
        /// Counterpart of Close. The return code is an int whose meaning is defined by the service.
        /// </summary>
        int Open();

        /// <summary>
        /// End communication processing works. Called when exiting the app.
        /// </summary>
        /// <returns></returns>
        int Close();

        /// <summary>
        /// Return the closing state of the barcode.
        /// </summary>
        /// <returns></returns>
        bool IsBarcodeOpened();

        /// <summary>
        /// Execute SCAN_START command. Outputs a scanning laser.
        /// </summary>
        /// <returns></returns>
        int ScanStart();
       
        /// <summary>
        /// Execute SCAN_STOP command. Stops the scanning laser output.
        /// </summary>
        /// <returns></returns>
        int ScanStop();

        /// <summary>
        /// Checks the scanner's operating status.
        /// </summary>
        /// <returns>If scanner is ON returns true. <br />
        /// If scanner is OFF returns false.</returns>
        bool IsScanEnable();

        /// <summary>
        /// Sets to turn on / off scanner. <br />
        /// In case of turn on/off the scanner, Hardware power will be on/off.
        /// </summary>
        /// <param name="bEnable">If true ON else OFF.</param>
        void SetScanEnable(bool bEnable);

        /// <summary>
        /// Return the library version of the Java interface library
        /// Can be used in executing applications.
        /// </summary>
        /// <returns></returns>
        string GetVersionInfo();

        /// <summary>
        /// Sets the scan timeout used in the decoder hardware.
        /// </summary>
        /// <param name="nTimeout"></param>
        /// <returns></returns>
        bool SetScanTimeout(float nTimeout);

        /// <summary>
        /// Gets the scan timeout used by the decoder hardware.
        /// </summary>
        /// <returns></returns>
        float GetScanTimeout();

        /// <summary>
        /// SDK’s RecvType setting retrieval
        /// </summary>
        /// <returns></returns>
        int GetRecvType();

        /// <summary>
        /// Sets the SDK’s RecvType setting. (STDTXT : 0, Keyboardwedge : 1, Intent : 2).
        /// </summary>
        /// <param name="nRecvType"></param>
        void SetRecvType(int nRecvType);

        /// <summary>
        /// Set the SDK’s Prefix setting. 
        /// (It must also be enabled on the barcodetry application).
        /// </summary>
        /// <param name="strPrefix1"></param>
        /// <returns></returns>
        bool SetPrefix1(string strPrefix1);

        /// <summary>
        /// Searches for SDK’s Prefix setting.
        /// </summary>
        /// <returns></returns>
        string GetPrefix1();
        /// <summary>
        /// Prefix and suffix settings come in two slots each. Setters report success as bool and
        /// getters return the stored string.
        /// </summary>
        bool SetPrefix2(string strPrefix2);
        string GetPrefix2();
        bool SetSuffix1(string strSuffix1);
        string GetSuffix1();
        /// <summary>
        /// The parameter is named strPrefix2 but it sets the second suffix.
        /// </summary>
        bool SetSuffix2(string strPrefix2);
        string GetSuffix2();

        /// <summary>
        /// Keeps the scanning laser output only while the scan button is pressed.
        /// </summary>
        /// <returns></returns>
        bool GetEnableKeyupStop();

        /// <summary>
        /// Sets to scanning laser output only while the scan button is pressed.
        /// </summary>
        /// <param name="bSetEnableKeyupStop"></param>
        void SetEnableKeyupStop(bool bSetEnableKeyupStop);

        /// <summary>
        /// Searches for MultiScan enabled.
        /// </summary>
        /// <returns></returns>
        bool GetMultiScan();

        /// <summary>
        /// Sets the MultiScan enabled.
        /// </summary>
        /// <param name="bEnable"></param>
        void SetMultiScan(bool bEnable);


        /// <summary>
        /// Searches for LED or notification type when scanning is successful.
        /// </summary>
        /// <returns></returns>
        int GetScanSuccessNoti();

        /// <summary>
        /// Sets the LED of notification type when scanning is successful.
        /// </summary>
        /// <param name="nNoti"></param>
        void SetScanSuccessNoti(int nNoti);

        /// <summary>
        /// Searches for LED or notification type when scanning fails.
        /// </summary>
        /// <returns></returns>
        int GetScanFailNoti();

        /// <summary>
        /// Sets the LED of notification type when scanning fails.
        /// </summary>
        /// <param name="nNoti"></param>
        void SetScanFailNoti(int nNoti);

        /// <summary>
        /// Searches for information of delay type between barcodes.
        /// </summary>
        /// <returns></returns>
        int GetDelayMode();

        /// <summary>
        /// Sets the information of delay type between barcodes.
        /// </summary>
        /// <param name="nMode"></param>
        void SetDelayMode(int nMode);

        /// <summary>
        /// Searches for the user setting time according to the kind of delay.
        /// </summary>
        /// <returns></returns>
        int GetCustomDelayTime();


        /// <summary>
        /// Sets the time according to the kind of delay.
        /// </summary>
        /// <param name="nDelayTime"></param>
        void SetCustomDelayTime(int nDelayTime);

        /// <summary>
        /// Searches for the delay time of the user is set on the app.
        /// </summary>
        /// <returns></returns>
        int GetDelayTime();


        /// <summary>
        /// Searches for current IntentName information.
        /// </summary>
        /// <returns></returns>
        string GetIntentName();


        /// <summary>
        /// Sets the IntentName.
        /// </summary>
        /// <param name="IntentName"></param>
        void SetIntentName(string IntentName);

        /// <summary>
        /// Searches for current IntentBarcodeData.
        /// </summary>
        /// <returns></returns>
        string GetIntentBarcodeData();

        /// <summary>
        /// Sets the IntentBarcodeData.
        /// </summary>
        /// <param name="BarcodeData"></param>
        void SetIntentBarcodeData(string BarcodeData);

        /// <summary>
        /// Searches for current IntentSymData.
        /// </summary>
        /// <returns></returns>
        string GetIntentSymData();

        /// <summary>
        /// Sets the IntentSymData.
        /// </summary>
        /// <param name="SymData"></param>
        void SetIntentSymData(string SymData);

        /// <summary>
        /// Searches for the Character-Set of current passed data.
        /// </summary>
        /// <returns></returns>
        string GetDecodingCharset();

        /// <summary>
        /// Sets the Character-Set of current passed data.
        /// </summary>
        /// <param name="strCharset"></param>
        /// <returns></returns>
        bool SetDecodingCharset(string strCharset);

        /// <summary>
        /// Sets the SendURLDirection flag if true reverses the order
        /// of output in every first character of data "http, https".
        /// </summary>
        /// <param name="bEnable"></param>
        /// <returns></returns>
        bool SetURLDirection(bool bEnable);

        /// <summary>
        /// Retrieves the execution status of SendURLDirection.
        /// </summary>
        /// <returns></returns>
        bool GetURLDirection();

        /// <summary>
        /// Starts the video scan service. <br />
        /// After activation, start a laser output and capture screen.
        /// </summary>
        void SE4750_StartVideo();

        /// <summary>
        /// Stops the video scan service.
        /// </summary>
        void SE4750_StopVideo();

        /// <summary>
        /// Scans a barcode and intent immediately send barcode data.
        /// </summary>
        void SE4750_TakeSnap();

        /// <summary>
        /// Sets the laser power option in stages.
        /// </summary>
        /// <param name="nPWLevel"></param>
        /// <returns></returns>
        bool SE4750_SetIllumiationPowerLevel(int nPWLevel);

        /// <summary>
        /// Searches for current laser output levels.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetIllumiationPowerLevel();

        /// <summary>
        /// PickList Only option setting.
        /// </summary>
        /// <param name="bEnable"></param>
        /// <returns></returns>
        bool SE4750_SetPicklistMode(bool bEnable);

        /// <summary>
        /// PickList Only option retrieval.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetPicklistMode();

        /// <summary>
        /// Sets the timeout value for decoding the same symbol option.
        /// </summary>
        /// <param name="fTimeout"></param>
        /// <returns></returns>
        bool SE4750_SetTimeoutDecodeSameSymbol(float fTimeout);

        /// <summary>
        /// Gets the timeout value for decoding the same symbol option.
        /// </summary>
        /// <returns></returns>
        float SE4750_GetTimeoutDecodeSameSymbol();

        /// <summary>
        /// Sets the option to transmit the code type information.
        /// </summary>
        /// <param name="nChar"></param>
        /// <returns></returns>
        bool SE4750_SetTransmitCodeIDCharacter(int nChar);

        /// <summary>
        /// Searches for the option to transmit the code type information.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetTransmitCodeIDCharacter();

        /// <summary>
        /// Sets the option to send a no read message for the non-recognized barcode.
        /// </summary>
        /// <param name="bTrasmit"></param>
        /// <returns></returns>
        bool SE4750_SetTransmitNoReadMessage(bool bTrasmit);

        /// <summary>
        /// Search for the option to send a no read message for the non-recognized
        /// barcode.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetTransmitNoReadMessage();

        /// <summary>
        /// Sets to decode visibility in 1D-Barcode environment that are difficult to
        /// detect.
        /// </summary>
        /// <param name="bProcessing"></param>
        /// <returns></returns>
        bool SE4750_SetFuzzy1DProcessing(bool bProcessing);

        /// <summary>
        /// Searches for the option to decode visibility in 1D-Barcode environment
        /// that are difficult to detect.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetFuzzy1DProcessing();

        /// <summary>
        /// Sets the option to increase the detection rate of 1D on the mobile phone
        /// display.
        /// </summary>
        /// <param name="bEnable"></param>
        /// <returns></returns>
        bool SE4750_SetMobilePhoneDisplayMode(bool bEnable);

        /// <summary>
        /// Search for the option to increase the detection rate of 1D on the mobile
        /// phone display.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetMobilePhoneDisplayMode();

        /// <summary>
        /// Sets the image cropping option.
        /// </summary>
        /// <param name="bEnable"></param>
        /// <returns></returns>
        bool SE4750_SetImageCropping(bool bEnable);

        /// <summary>
        /// Retrieves the image cropping option.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetImageCropping();

        /// <summary>
        /// Sets the top address of the pixel to be captured up to 742 pixels
        /// before configuring cropping.
        /// </summary>
        /// <param name="nTop"></param>
        /// <returns></returns>
        bool SE4750_SetCropToPixelTopAddresses(int nTop);

        /// <summary>
        /// Searches for the top address of the pixel to be captured up to 742 pixels
        /// before configuring cropping.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCropToPixelTopAddresses();

        /// <summary>
        /// Sets the bottom address of the pixel to be captured up to 742 pixels
        /// before configuring cropping.
        /// </summary>
        /// <param name="nBottom"></param>
        /// <returns></returns>
        bool SE4750_SetCropToPixelBottomAddresses(int nBottom);

        /// <summary>
        /// Searches for the bottom address of the pixel to be captured up to 742
        /// pixels
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCropToPixelnBottomAddresses();

        /// <summary>
        /// Sets the left-most address of the pixel to be captured up to 960 pixels
        /// before configuring cropping.
        /// </summary>
        /// <param name="nLeft"></param>
        /// <returns></returns>
        bool SE4750_SetCropToPixelLeftAddresses(int nLeft);

        /// <summary>
        /// Searches for the left-most address of the pixel to be captured up to 960
        /// pixels before configuring cropping.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCropToPixelnLeftAddresses();

        /// <summary>
        /// Sets the right-most address of the pixel to be captured up to 960 pixels
        /// before configuring cropping.
        /// </summary>
        /// <param name="nRight"></param>
        /// <returns></returns>
        bool SE4750_SetCropToPixelRightAddresses(int nRight);

        /// <summary>
        /// Searches for the right-most address of the pixel to be captured up to 960
        /// pixels before configuring cropping
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCropToPixelnRightAddresses();

        /// <summary>
        /// Execut command of Enables all symbology option.
        /// </summary>
        void SE4750_SetAllEnable();

        /// <summary>
        /// Execut command of Disables all symbology option.
        /// </summary>
        void SE4750_SetAllDisable();

        /// <summary>
        /// Interface for each barcode.
        /// </summary>
        /// <param name="nIdent"></param>
        /// <param name="bEnable"></param>
        /// <returns></returns>
        bool SE4750_SetSymbologyEnable(int nIdent, bool bEnable);//전체 Identifier Object를 가리킴

        /// <summary>
        /// Sets the option for supplemental characters in UPC/EAN/JAN.
        /// </summary>
        /// <param name="nSupplement"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_Supplementals(int nSupplement);

        /// <summary>
        /// Sets the option for supplemental redundancy within UPC/EAN/JAN.
        /// </summary>
        /// <param name="nSupplementalsRedundancy"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_SupplementalsRedundancy(int nSupplementalsRedundancy);

        /// <summary>
        /// Sets the option for Supplemental AIM ID format within UPC/EAN/JAN.
        /// </summary>
        /// <param name="nAIMIDFormat"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format(int nAIMIDFormat);

        /// <summary>
        /// Transmits data in UPC/EAN/JAN to UPCA with/without the check digit.
        /// </summary>
        /// <param name="bTransmitUPCACheckDigit"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit(bool bTransmitUPCACheckDigit);

        /// <summary>
        /// Transmits data in UPC/EAN/JAN to UPCE with/without the check digit.
        /// </summary>
        /// <param name="bTransmitUPCECheckDigit"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit(bool bTransmitUPCECheckDigit);

        /// <summary>
        /// Transmits data in UPC/EAN/JAN to UPCE1 with/without the check digit.
        /// </summary>
        /// <param name="bTransmitUPCE1CheckDigit"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit(bool bTransmitUPCE1CheckDigit);

        /// <summary>
        /// Sets the preamble for converted UPC-A data.
        /// </summary>
        /// <param name="nUPCAPreamble"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_UPCA_Preamble(int nUPCAPreamble);

        /// <summary>
        /// Sets the preamble for converted UPC-E data.
        /// </summary>
        /// <param name="nUPCEPreamble"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_UPCE_Preamble(int nUPCEPreamble);

        /// <summary>
        /// Sets the preamble for converted UPC-E1 data.
        /// </summary>
        /// <param name="nUPCE1Preamble"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_UPCE1_Preamble(int nUPCE1Preamble);

        /// <summary>
        /// Sets the conversion from UPC-E to UPC-A.
        /// </summary>
        /// <param name="bConvertUPCEToA"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_ConvertUPCEToA(bool bConvertUPCEToA);

        /// <summary>
        /// Sets the conversion from UPC-E1 to UPC-A.
        /// </summary>
        /// <param name="bConvertUPCE1ToA"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA(bool bConvertUPCE1ToA);

        /// <summary>
        /// Sets the EAN-8/JAN 8 extend option.
        /// </summary>
        /// <param name="bExtend"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend(bool bExtend);

        /// <summary>
        /// Sets the ISBN format of Bookland EAN.
        /// </summary>
        /// <param name="nFormat"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_BooklandISBNFormat(int nFormat);

        /// <summary>
        /// Sets the UPC/EAN/JAN of UCC Coupon Extended Code.
        /// </summary>
        /// <param name="bUCCCouponExtendedCode"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code(bool bUCCCouponExtendedCode);

        /// <summary>
        /// Sets the coupon report option of UCC Coupon Extended Code.
        /// </summary>
        /// <param name="nCouponReport"></param>
        /// <returns></returns>
        bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Report(int nCouponReport);

        /// <summary>
        /// Searches for the current state of the UPC/EAN/JAN supplemental option.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetUPC_EAN_JAN_Supplementals();

        /// <summary>
        /// Searches for the current state of the UPC/EAN/JAN supplemental redundancy
        /// option.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetUPC_EAN_JAN_SupplementalsRedundancy();

        /// <summary>
        /// Searches for the current state of the UPC/EAN/JAN Supplemental AIM ID
        /// format option.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format();

        /// <summary>
        /// Searches for the current state of UPC/EAN/JAN UPCA Transmit check Digit.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit();

        /// <summary>
        /// Searches for the current state of UPC/EAN/JAN UPCE Transmit Check Digit.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit();

        /// <summary>
        /// Searches for the current state of UPC/EAN/JAN UPCE1 Transmit Check Digit.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit();

        /// <summary>
        /// Searches for the current state of the preamble for conversion of UPC/EAN/
        /// JAN UPCA.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetUPC_EAN_JAN_UPCA_Preamble();

        /// <summary>
        /// Searches for the current state of the preamble for conversion of UPC/EAN/
        /// JAN UPCE.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetUPC_EAN_JAN_UPCE_Preamble();

        /// <summary>
        /// Searches for the current state of the preamble for conversion of UPC/EAN/
        /// JAN UPCE1.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetUPC_EAN_JAN_UPCE1_Preamble();

        /// <summary>
        /// Searches for the current state of the conversion from UPCE to UPCA.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetUPC_EAN_JAN_ConvertUPCEToA();

        /// <summary>
        /// Searches for the current state of the conversion from UPCE1 to UPCA.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetUPC_EAN_JAN_ConvertUPCE1ToA();

        /// <summary>
        /// Searches for the current state of the extend option for UPC/EAN/JAN
        /// EAN8/JAN8.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetUPC_EAN_JAN_EAN8_JAN8_Extend();

        /// <summary>
        /// Searches for the current state of the ISBN format option for UPC/EAN/JAN
        /// Bookland EAN.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetUPC_EAN_JAN_BooklandISBNFormat();

        /// <summary>
        /// Searches for the current state of the UPC/EAN/JAN UCC Coupon Extended
        /// Code.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetUPC_EAN_JAN_UCC_Coupon_Extended_Code();

        /// <summary>
        /// Searches for the current state of the coupon report option for UPC/EAN/
        /// JAN UCC Coupon ExtendedCode.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetUPC_EAN_JAN_UCC_Coupon_Report();

        /// <summary>
        /// Code 128 Length 1 Setting option. The barcode scanner will only
        /// scan the specified length value of Code 128.
        /// Must be same or less than the Length 2, and other than 0.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetCode128Length1(int nLength);

        /// <summary>
        /// Code128 Length 2 Setting option. The barcode scanner will only
        /// scan the specified length value of Code 128.
        /// Must be same or greater than the Length 1, and other than 0.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetCode128Length2(int nLength);

        /// <summary>
        /// Code 128 ISBT Concatenation option setting.
        /// </summary>
        /// <param name="nConcatenation"></param>
        /// <returns></returns>
        bool SE4750_SetISBTConcatencation(int nConcatenation);

        /// <summary>
        /// Code 128 ISBT checkTable option setting.
        /// </summary>
        /// <param name="bCheck"></param>
        /// <returns></returns>
        bool SE4750_SetCheckISBTTable(bool bCheck);

        /// <summary>
        /// Code 128 ISBT repeat number of reads option setting.
        /// </summary>
        /// <param name="nRedundancy"></param>
        /// <returns></returns>
        bool SE4750_SetISBTConcatenationRedundancy(int nRedundancy);

        /// <summary>
        /// Search for the current status of Code 128 Length 1's valid length figures.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCode128Length1();

        /// <summary>
        /// Search for the current status of Code 128 Length 2's valid length figures.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCode128Length2();

        /// <summary>
        /// Search for the current state of the Code 128 ISBT Concatenation option.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetISBTConcatencation();

        /// <summary>
        /// Search for the current status of the Code 128 ISBT checkTable option.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetCheckISBTTable();


        /// <summary>
        /// Search for the current status of the Code 128 number of ISBT Repeat Reads
        /// options.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetISBTConcatenationRedundancy();

        /// <summary>
        /// Sets the option to convert Code39 to Code32.
        /// </summary>
        /// <param name="bSet"></param>
        /// <returns></returns>
        bool SE4750_SetCode39ConvertCode39ToCode32(bool bSet);

        /// <summary>
        /// Sets the option of Code32 Prefix option. True Converts all characters with
        /// two characters starting with A, ASCII 3110 34610.
        /// </summary>
        /// <param name="bSet"></param>
        /// <returns></returns>
        bool SE4750_SetCode39ConvertCode32Prefix(bool bSet);

        /// <summary>
        /// Sets the number of first valid characters for Code 39.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetCode39Length1(int nLength);

        /// <summary>
        /// Sets the length of the second valid length in Code 39.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetCode39Length2(int nLength);

        /// <summary>
        /// Sets the option to check the check digit for Code 39.
        /// </summary>
        /// <param name="bCheckDigit"></param>
        /// <returns></returns>
        bool SE4750_SetCode39CheckDigitVerification(bool bCheckDigit);

        /// <summary>
        /// Sets the option to send data with / without a check digit for Code 39.
        /// </summary>
        /// <param name="bTransmit"></param>
        /// <returns></returns>
        bool SE4750_SetCode39TransmitCheckDigit(bool bTransmit);

        /// <summary>
        /// Sets the full ASCII conversion option of Code 39 comment character.
        /// </summary>
        /// <param name="bFullASCII"></param>
        /// <returns></returns>
        bool SE4750_SetCode39FullASCIIConversion(bool bFullASCII);

        /// <summary>
        ///  Retrieve Code 39 to Convert Code 39 Code 32.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetCode39ConvertCode39ToCode32();

        /// <summary>
        /// Searches for the current state of the Code32 PREFIX option.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetCode39ConvertCode32Prefix();

        /// <summary>
        /// Searches for the number of valid first length of the Code 39.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCode39Length1();

        /// <summary>
        /// Searches for the number of valid lengths of the Code 39.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCode39Length2();

        /// <summary>
        /// Retrieves the Code 39's Check Digit Verification option.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetCode39CheckDigitVerification();

        /// <summary>
        /// Retrieves the Code 39's TransmitCheckDigit option.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetCode39TransmitCheckDigit();

        /// <summary>
        /// Retrieves the full ASCII conversion for Code 39.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetCode39FullASCIIConversion();

        /// <summary>
        /// Code93 Length 1 Setting option. The barcode scanner will only
        /// scan the specified length value of Code 93.
        /// Must be same or less than the Length 2, and other than 0.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetCode93Length1(int nLength);

        /// <summary>
        /// Code 93 Length 2's valid length options.
        /// Must be greater than Length 1.(Not equal with Length 1)
        /// Must be other than 0.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetCode93Length2(int nLength);

        /// <summary>
        /// Search for the number of valid first length of the Code 93.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCode93Length1();

        /// <summary>
        /// Searches for the number of valid lengths of the Code 93.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCode93Length2();

        /// <summary>
        /// Sets the number of the first valid length of the Code 11.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetCode11Length1(int nLength);

        /// <summary>
        /// Sets the number of valid lengths for Code 11.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetCode11Length2(int nLength);

        /// <summary>
        /// Code 11 Set the option to check the check digit.
        /// </summary>
        /// <param name="nCheckDigit"></param>
        /// <returns></returns>
        bool SE4750_SetCode11CheckDigitVerification(int nCheckDigit);

        /// <summary>
        /// Code 11 Check the option to check the digits/without.
        /// </summary>
        /// <param name="bSet"></param>
        /// <returns></returns>
        bool SE4750_SetCode11TransmitCheckDigits(bool bSet);

        /// <summary>
        ///  Searches for the number of valid first length of the Code 11.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCode11Length1();

        /// <summary>
        /// Searches for the number of valid lengths of the Code 11.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCode11Length2();

        /// <summary>
        /// Retrieves the Check Digit Verification option for Code 11.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCode11CheckDigitVerification();

        /// <summary>
        /// Retrieves the Transmit Check Digits option for Code 11.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetCode11TransmitCheckDigits();

        /// <summary>
        /// Sets the number of the first valid length for Interleaved 2 of 5.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetInterleaved2of5Length1(int nLength);

        /// <summary>
        /// Sets the number of the second valid length for Interleaved 2 of 5 .
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetInterleaved2of5Length2(int nLength);

        /// <summary>
        /// Set the option(s) to check the check digit.
        /// </summary>
        /// <param name="nCheckDigit"></param>
        /// <returns></returns>
        bool SE4750_SetInterleaved2of5CheckDigitVerification(int nCheckDigit);

        /// <summary>
        /// Sets the Transmit Check Digits option for Interleaved 2 of 5.
        /// </summary>
        /// <param name="bSet"></param>
        /// <returns></returns>
        bool SE4750_SetInterleaved2of5TransmitCheckDigits(bool bSet);

        /// <summary>
        /// Sets the option to convert I25 to EAN13.
        /// </summary>
        /// <param name="bConvert"></param>
        /// <returns></returns>
        bool SE4750_SetInterleaved2of5ConvertI25ToEAN13(bool bConvert);

        /// <summary>
        /// Sets the option for the Security Level for Interleaved 2 of 5.
        /// </summary>
        /// <param name="nSecurityLevel"></param>
        /// <returns></returns>
        bool SE4750_SetInterleaved2of5SecurityLevel(int nSecurityLevel);

        /// <summary>
        /// Searches for the number of valid first length of the Interleaved 2 of 5.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetInterleaved2of5Length1();

        /// <summary>
        /// Searches for the number of valid lengths of the Interleaved 2 of 5.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetInterleaved2of5Length2();

        /// <summary>
        /// Retrieves the Check Digit Verification option for Interleaved 2 of 5.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetInterleaved2of5CheckDigitVerification();

        /// <summary>
        ///  Retrieves the Transmit Check Digits option for Interleaved 2 of 5.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetInterleaved2of5TransmitCheckDigits();

        /// <summary>
        /// Retrieves the Convert I25 to EAN13 option for Interleaved 2 of 5.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetInterleaved2of5ConvertI25ToEAN13();

        /// <summary>
        /// Search for Interleaved 2 of 5's Security Level option.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetInterleaved2of5SecurityLevel();

        /// <summary>
        /// Set the number of valid first length of the Discrete 2 of 5.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetDiscreteLength1(int nLength);

        /// <summary>
        /// Sets the number of the second valid Discrete 2 of 5.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetDiscreteLength2(int nLength);

        /// <summary>
        /// Searches for the first valid length of Discrete 2 of 5.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetDiscreteLength1();

        /// <summary>
        /// Searches for the second valid length of Discrete 2 of 5.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetDiscreteLength2();

        /// <summary>
        /// Sets the number of the first valid length for Codabar.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetCodabarLength1(int nLength);

        /// <summary>
        /// Sets the number of the second valid length for Codabar.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetCodabarLength2(int nLength);

        /// <summary>
        /// Sets the option for the CLSI Editing for Codabar.
        /// </summary>
        /// <param name="bEditing"></param>
        /// <returns></returns>
        bool SE4750_SetCodabarCLSIEditing(bool bEditing);

        /// <summary>
        /// Sets the option for the NOTIS Editing for Codabar.
        /// </summary>
        /// <param name="bEditing"></param>
        /// <returns></returns>
        bool SE4750_SetCodabarNOTISEditing(bool bEditing);

        /// <summary>
        /// Searches for the number of valid first length of the Codabar.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCodabarLength1();

        /// <summary>
        /// Searches for the number of valid lengths of the Codabar.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetCodabarLength2();

        /// <summary>
        /// Searches for the CLSI Editing option of Codabar.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetCodabarCLSIEditing();

        /// <summary>
        /// Retrieves the NOTIS Editing option of Codabar, paired with
        /// SE4750_SetCodabarNOTISEditing.
        /// </summary>
        bool SE4750_GetCodabarNOTISEditing();

        /// <summary>
        /// Sets the number of valid first length of the MSI.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetMSILength1(int nLength);

        /// <summary>
        /// Sets the number of valid second length of the MSI.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetMSILength2(int nLength);

        /// <summary>
        /// Sets the option of the MSI check digit.
        /// </summary>
        /// <param name="nDigits"></param>
        /// <returns></returns>
        bool SE4750_SetMSICheckDigit(int nDigits);

        /// <summary>
        /// Sets the option to transmit MSI Check Digits.
        /// </summary>
        /// <param name="bTransmit"></param>
        /// <returns></returns>
        bool SE4750_SetMSITransmitCheckDigit(bool bTransmit);


        /// <summary>
        /// Sets the option for the algorithm used in verifying MSI check digits.
        /// </summary>
        /// <param name="nDigits"></param>
        /// <returns></returns>
        bool SE4750_SetMSICheckDigitAlgorithm(int nDigits);

        /// <summary>
        /// Searches for the number of valid first length of the MSI.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetMSILength1();

        /// <summary>
        /// Searches for the number of valid lengths of the MSI.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetMSILength2();

        /// <summary>
        /// Searches for the MSI's Check Digit option.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetMSICheckDigit();

        /// <summary>
        /// Searches for the TransmitCheckDigit option for MSI.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetMSITransmitCheckDigit();

        /// <summary>
        /// Search for the algorithm used in verifying MSI check digits option.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetMSICheckDigitAlgorithm();

        /// <summary>
        /// Set the number of valid first length of the Matrix 2 of 5.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetMatrix2of5Length1(int nLength);

        /// <summary>
        /// Sets the number of the second valid Matrix 2 of 5.
        /// </summary>
        /// <param name="nLength"></param>
        /// <returns></returns>
        bool SE4750_SetMatrix2of5Length2(int nLength);

        /// <summary>
        /// Set the option for reading of double identification symbols in Matrix 2 of
        /// 5.
        /// </summary>
        /// <param name="bRedundancy"></param>
        /// <returns></returns>
        bool SE4750_SetMatrix2of5Redundancy(bool bRedundancy);

        /// <summary>
        /// Sets the check digit checking option for Matrix 2 of 5.
        /// </summary>
        /// <param name="bCheckDigit"></param>
        /// <returns></returns>
        bool SE4750_SetMatrix2of5CheckDigit(bool bCheckDigit);

        /// <summary>
        /// Sets the option to send data with or without Matrix 2 of 5 check digits.
        /// </summary>
        /// <param name="bTransmit"></param>
        /// <returns></returns>
        bool SE4750_SetMatrix2of5TransmitCheckDigit(bool bTransmit);

        /// <summary>
        /// Searches for the number of valid first length of the Matrix 2 of 5.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetMatrix2of5ILength1();


        /// <summary>
        /// Searches for the number of valid lengths of the Matrix 2 of 5.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetMatrix2of5Length2();

        /// <summary>
        /// Searches for the option to check the redundancy of Matrix 2 of 5.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetMatrix2of5Redundancy();

        /// <summary>
        /// Searches for the option check the check digit of Matrix 2 of 5.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetMatrix2of5CheckDigit();

        /// <summary>
        /// Searches for the option to send data with or without Matrix 2 of 5 check
        /// digits.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetMatrix2of5TransmitCheckDigit();

        /// <summary>
        /// Sets the option to inverse of 1D barcode.
        /// </summary>
        /// <param name="nInverse"></param>
        /// <returns></returns>
        bool SE4750_SetInverse1D(int nInverse);

        /// <summary>
        /// Search the option to inverse of 1D barcode.
        /// </summary>
        /// <returns></returns>
        int SE4750_GetInverse1D();

        /// <summary>
        /// Sets the option to send the United State Postal Check Digit data.
        /// </summary>
        /// <param name="bCheckDigit"></param>
        /// <returns></returns>
        bool SE4750_SetUSPostalTransmitCheckDigit(bool bCheckDigit);

        /// <summary>
        /// Searches for the option to send US Postnet check digit data.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetUSPostalTransmitCheckDigit();

        /// <summary>
        /// Sets the option to send Postnet check digit data for United Kingdom.
        /// </summary>
        /// <param name="bCheckDigit"></param>
        /// <returns></returns>
        bool SE4750_SetUKPostalTransmitCheckDigit(bool bCheckDigit);


        /// <summary>
        /// Searches for Postal Check Digit data transmission format option.
        /// </summary>
        /// <returns></returns>
        bool SE4750_GetUKPostalTransmitCheckDigit();

        /// <summary>
        /// Australia Post format setter and getter. The format is an int code defined by the
        /// service.
        /// </summary>
        bool SE4750_SetAustraliaPostFormat(int nFormat);
        int SE4750_GetAustraliaPostFormat();
        /// <summary>
        /// GS1 DataBar Limited security level and conversion to UPC/EAN. Setters return bool
        /// success; the getters return the current values.
        /// </summary>
        bool SE4750_SetGS1DatabarLimitedSecurityLevel(int nLevel);
        bool SE4750_SetGS1DatabarConvertToUPC_EAN(bool bConvert);
        int SE4750_GetGS1DatabarLimitedSecurityLevel();
        bool SE4750_GetGS1DatabarConvertToUPC_EAN();
        /// <summary>
        /// UPC composite mode and GS1-128 emulation for UCC/EAN composite codes, each with a
        /// matching getter.
        /// </summary>
        bool SE4750_SetUPCCompositeMode(int nMode);
        bool SE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes(bool bEmulation);
        int SE4750_GetUPCCompositeMode();
        bool SE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes();
        /// <summary>
        /// MicroPDF Code 128 emulation flag, set and read.
        /// </summary>
        bool SE4750_SetMicroPDFCode128Emulation(bool bEmulation);
        bool SE4750_GetMicroPDFCode128Emulation();
        /// <summary>
        /// Data Matrix inverse and mirror-image decoding options take int codes. The setters return
        /// bool and the getters return the current codes.
        /// </summary>
        bool SE4750_SetDataMatrixInverse(int nInverse);
        bool SE4750_SetDataMatrixDecodeMirrorImage(int nDecode);
        int SE4750_GetDataMatrixInverse();
        int SE4750_GetDataMatrixDecodeMirrorImage();
        /// <summary>
        /// Inverse options for QR, Aztec and Han Xin, each an int code with a setter returning bool
        /// and a getter.
        /// </summary>
        bool SE4750_SetQRInverse(int nInverse);
        int SE4750_GetQRInverse();
        bool SE4750_SetAztecInverse(int nInverse);
        int SE4750_GetAztecInverse();
        bool SE4750_SetHanXinInverse(int nInverse);
        int SE4750_GetHanXinInverse();
        /// <summary>
        /// General decoder redundancy, security, intercharacter gap and illumination current limit.
        /// Each is set as an int with a bool result and read back as an int.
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
        /// Settings export and import take a target path. The result reports success as bool.
        /// </summary>
        bool ExportSetting(string strTargetPath);
        bool ImportSetting(string strTargetPath);
        /// <summary>
        /// Restores default settings and reports success as bool.
        /// </summary>
        bool DefaultSetting();
    }
}
