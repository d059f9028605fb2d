using System;
using System.Runtime.InteropServices;

namespace BCD2D.net
{
    /// <summary>
    /// Static P/Invoke declarations into the native BCS.dll, with no managed state of their own.
    /// Every call crosses into native code on the device, so on a platform without that library the
    /// first call to any member fails when the runtime tries to load it. Where EntryPoint differs
    /// from the managed name, the EntryPoint is the exported symbol that is bound; renaming the
    /// managed method is harmless, but changing EntryPoint changes which native function runs.
    /// </summary>
    public class BCS
    {
        #region Function Key

        /// <summary>
        /// Query the hardware has FN&
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll")]
        public static extern bool GetFnKeyEnable();

        /// <summary>
        /// Enable/Disable FN&
        /// </summary>
        /// <param name="blRet"></param>
        /// <returns></returns>
        [DllImport("BCS.dll")]
        public static extern bool Enable_FnKey(bool blRet);

        /// <summary>
        /// Set FN key down state
        /// </summary>
        /// <param name="blRet"></param>
        [DllImport("BCS.dll")]
        public static extern void SetFuncKey(bool blRet);

        /// <summary>
        /// Get FN key up/down state
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll")]
        public static extern bool GetFuncKey();

        /// <summary>
        /// Set scan key status
        /// </summary>
        /// <param name="blRet"></param>
        [DllImport("BCS.dll")]
        public static extern void SetScanKey(bool blRet);

        /// <summary>
        /// Get scan key status
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll")]
        public static extern bool GetScanKey();

        /// <summary>
        /// Get the definition of AWAKEN KEY that enable to set/modify other definition through the Keypad by definition the key to prepare to change Keypad definition within 8 seconds standby with the power cover on after pressing in the Keypad
        /// </summary>
        /// <returns>TRUE: BACKSPACE, FALSE: Scan key</returns>
        [DllImport("BCS.dll")]
        public static extern int GetWakeupKey();

        /// <summary>
        /// Set the definition of AWAKEN KEY that enable to set/modify other definition through the Keypad by definition the key to prepare to change Keypad definition within 8 seconds standby with the power cover on after pressing in the Keypad
        /// </summary>
        /// <param name="iVal">TRUE: BACKSPACE, FALSE: Scan key</param>
        [DllImport("BCS.dll")]
        public static extern void SetWakeupKey(int iVal);

        /// <summary>
        /// Get the keyboard message key
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetKeybdMessageKey")]
        public static extern int GetKeybdwedgeExKey();

        /// <summary>
        /// Set the keyboard message key
        /// </summary>
        /// <param name="iVal"></param> 
        [DllImport("BCS.dll", EntryPoint = "BCS_SetKeybdMessageKey")]
        public static extern void SetKeybdwedgeExKey(int iVal);
        #endregion
        #region Bar code process
        /// <summary>
        /// Get the setting of time out
        /// </summary>
        /// <returns></returns>
		[DllImport("BCS.dll", EntryPoint = "BCS_GetTriggerTimeOut")]
		public static extern int GetTriggerTimeOut();

        /// <summary>
        /// Set the time out to give up the barcode reading?N.B. If not set, it will wait for response from barcode scanner until  timeout occurs
        /// </summary>
        /// <param name="iVal">Time out value</param>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetTriggerTimeOut")]
        public static extern void SetTriggerTimeOut(int iVal);

        /// <summary>
        /// Get the ASCII code of terminate character that combined with FN&
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetTCode")]
        public static extern int GetTerminateCode();

        /// <summary>
        /// Set the ASCII code of terminate character that combined with FN&
        /// </summary>
        /// <param name="iVal">The ASCII code of terminate character that combined with FN&
        /// 13: Enter, 10: New Line</param>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetTCode")]
        public static extern void SetTerminateCode(int iVal);

        /// <summary>
        /// Get beep times when barcode scanner scanned a barcode correctly.
        /// </summary>
        /// <returns>beep times</returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetBeepTimes")]
        public static extern int GetBeepTimes();

        /// <summary>
        /// Set beep times when barcode scanner scanned a barcode correctly.
        /// </summary>
        /// <param name="iVal">times</param>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetBeepTimes")]
        public static extern void SetBeepTimes(int iVal);


        /// <summary>
        /// Get interval time with millisecond when scan the barcode for the Auto_ScanTimes
        /// </summary>
        /// <returns>interval time</returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetAutoScanTimeInterval")]
        public static extern int GetAutoScanTimeInterval();

        /// <summary>
        /// Set interval time with millisecond when scan the barcode for the Auto_ScanTimes
        /// </summary>
        /// <param name="iVal">interval time</param>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetAutoScanTimeInterval")]
        public static extern void SetAutoScanTimeInterval(int iVal);


        /// <summary>
        /// Get prefix string
        /// </summary>
        /// <returns>prefix string</returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetPrefix")]
        public static extern char GetPrefix();

        /// <summary>
        /// Set prefix string
        /// </summary>
        /// <param name="szVal">prefix string</param>
        [DllImport("BCS.dll", EntryPoint = "BCS_BCSetPrefix")]
        public static extern void SetPrefix(char szVal);


        /// <summary>
        /// Get suffix string
        /// </summary>
        /// <returns>suffix string</returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetSuffix")]
        public static extern char GetSuffix();

        /// <summary>
        /// Set suffix string
        /// </summary>
        /// <param name="szVal">suffix string</param>
        [DllImport("BCS.dll", EntryPoint = "BCS_BCSetSuffix")]
        public static extern void SetSuffix(char szVal);
        #endregion
        #region Bar code function

        /// <summary>
        /// get barcode data
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetBarCode")]
        public static extern void GetBarCode();
        
        /// <summary>
        /// Returns one byte at index i of the barcode data. GetBarCode takes no buffer and returns
        /// nothing, so the data only reaches managed code through this call, one byte per index.
        /// Call GetBarCode first, then read bytes. i is passed straight through with no bounds
        /// check here, so the valid range depends on the native side.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetBarCodeByte")]
        public static extern byte GetBarCodeByte(int i);

        /// <summary>
        /// Stop scanning
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "StopScan")]
        public static extern void StopScan();


        /// <summary>
        /// Start scanning
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "StartScan")]
        public static extern void StartScan();

        /// <summary>
        /// Set the mask.
        /// LMask will mask/unmask the Scan LED
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetLMask")]
        public static extern void SetLMask(bool blSet);
        #endregion
        #region Bar code setting function
        /// <summary>
        /// Initial barcode status information
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "InitBarCode")]
        public static extern void InitBarCode();
        /// <summary>
        /// Enable barcode function
        /// </summary>
        /// <returns></returns>  
        [DllImport("BCS.dll", EntryPoint = "EnableBarCode")]
        public static extern bool EnableBarCode();


        /// <summary>
        /// Get barcode firmware version information
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetVersion")]
        public static extern void GetVersion();
        
        /// <summary>
        /// Reads one byte at index i of the firmware version. GetVersion has no output, so it must
        /// run first to make a version available. This wrapper does not limit i, and the length is
        /// not reported through this class.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetVersionByte")]
        public static extern byte GetVersionByte(int i);
        
        /// <summary>
        /// Disable barcode function
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "DisableBarCode")]
        public static extern void DisableBarCode();


        /// <summary>
        /// Get barcode setting
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetBCSetting")]
        public static extern void GetBCSetting();

        /// <summary>
        /// Set barcode setting
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetBCSetting")]
        public static extern void SetBCSetting();


        /// <summary>
        /// Set barcode setting to default.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetBCSettingDefault")]
        public static extern void SetBCSettingDefault();
        #endregion
        #region Function for Code39

        /// <summary>
        /// Get Code39 option setting, 
        /// Result bit 0: 1:  Enable   0: Disable 
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode39Enable")]
        public static extern bool GetCode39Enable();
        
        /// <summary>
        /// Get Code39 format
        /// result 0：Standard	1：FullAscii
        /// </summary>	
        [DllImport("BCS.dll", EntryPoint = "GetCode39Format")]
        public static extern int GetCode39Format();

        /// <summary>
        /// Get Code39 Length Setting
        /// Length	Length Status
        /// 0	Any length
        /// 1	Fixed length
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode39Length")]
        public static extern bool GetCode39Length();
        
        /// <summary>
        /// Get Maximized Length of Code39
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode39LengthMax")]
        public static extern byte GetCode39LengthMax();

        /// <summary>
        /// Get minimized Length of Code39
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode39LengthMin")]
        public static extern byte GetCode39LengthMin();


        /// <summary>
        /// Get Code39 Start/Stop Setting
        /// Start/Stop	
        /// 1	Yes/Trans character*
        /// 0	No
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode39StartStop")]
        public static extern bool GetCode39StartStop();

        /// <summary>
        /// Get Code39 Checksum,	
        /// Result	
        /// 1	disable Modulo 43 transmission
        /// 0	enable Modulo 43 transmission
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode39Chksum")]
        public static extern bool GetCode39Chksum();

        /// <summary>
        /// Get Code39 Verification and Transmission Setting
        /// Value	Checksum Result	Output Data
        /// 0	Correct	Data without Check Digit
        /// 1	Correct	Data with Check Digit
        /// 2	Correct	Data without Check Digit, check digit
        /// 3	Error Discard Data
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode39VChksum")]
        public static extern bool GetCode39VChksum();

        /// <summary>
        /// Get Code39Verify, 0 only pass valid information, 1: convert error as space, 2: pass invalid
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode39Verify")]
        public static extern int GetCode39Verify();

        /// <summary>
        /// Get Code32 Setting
        /// Value: 0	Code32 is disabled. 	
        /// 1	Code32 is enabled.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode32Enable")]
        public static extern bool GetCode32Enable();

        /// <summary>
        /// Set Code39 Setting
        /// 0: Disable	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetCode39Enable")]
        public static extern void SetCode39Enable(bool blEnable);


        /// <summary>
        /// Set Code32 Setting
        /// blVal
        /// 0	Code32 is disabled.	
        /// 1	Code32 is enabled.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetCode32Enable")]
        public static extern void SetCode32Enable(bool blEnable);



        #endregion
        #region Function for Interleaved 2 of 5

        /// <summary>
        /// Function for Interleaved 2 of 5
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetInd25Enable")]
        public static extern bool GetInd25Enable();

        /// <summary>
        /// Set Interleaved 2 of 5 enable/Disable, 
        /// blEnable 0: Disable,1: Enable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetInd25Enable")]
        public static extern void SetInd25Enable(bool blEnable);
        #endregion
        #region Function for Chinese 2 of 5

        /// <summary>
        /// Function for Chinese 2 of 5
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetChPostEnable")]
        public static extern bool GetChPostEnable();

        /// <summary>
        /// Set Chinese 2 of 5 Enable/Disable
        /// 0: Disable	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetChPostEnable")]
        public static extern void SetChPostEnable(bool blEnable);
        #endregion
        #region Function for Code93

        /// <summary>
        /// Function for Code93
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode93Enable")]
        public static extern bool GetCode93Enable();

        /// <summary>
        /// Set Code93 Enable/Disable
        /// 0: Disable,	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetCode93Enable")]
        public static extern void SetCode93Enable(bool blEnable);
        #endregion
        #region Function for Matrix 2 of 5 code

        /// <summary>
        /// Function for Matrix 2 of 5
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetMatrix25Enable")]
        public static extern bool GetMatrix25Enable();

        /// <summary>
        /// Set Matrix 2 of 5 Enable/ Disable
        /// 0: Disable	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetMatrix25Enable")]
        public static extern void SetMatrix25Enable(bool blEnable);
        #endregion
        #region Function for IATA 2 of 5

        /// <summary>
        /// Function for IATA 2 of 5
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetIATAEnable")]
        public static extern bool GetIATAEnable();

        /// <summary>
        /// Set IATA Enable/Disable, 
        /// blEnable TRUE: Enable, FALSE: Disable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetIATAEnable")]
        public static extern void SetIATAEnable(bool blEnable);
        #endregion
        #region Function for Code128

        /// <summary>
        /// Function for Code128
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode128Enable")]
        public static extern bool GetCode128Enable();

        /// <summary>
        /// Set Code128 Enable/Disable
        /// blEnable TRUE: Enable, FALSE: Disable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetCode128Enable")]
        public static extern void SetCode128Enable(bool blEnable);

        /// <summary>
        /// Function for Code11
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode11Enable")]
        public static extern bool GetCode11Enable();

        /// <summary>
        /// Set Code11 Enable/Disable, 
        /// 0: Disable,	1: Enable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetCode11Enable")]
        public static extern void SetCode11Enable(bool blEnable);
        #endregion
        #region Function for MSI Plessey

        /// <summary>
        /// Function for MSI Plessey
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetMSIPLESSEYEnable")]
        public static extern bool GetMSIPLESSEYEnable();

        /// <summary>
        /// Set MSI Plessey Enable/Disable
        /// 0: Disable,	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetMSIPLESSEYEnable")]
        public static extern void SetMSIPLESSEYEnable(bool blEnable);
        #endregion
        #region Function for EAN 13

        /// <summary>
        /// Function for “EAN 13”, 
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetEAN13Enable")]
        public static extern bool GetEAN13Enable();

        /// <summary>
        /// Set EAN 13 Enable/Disable, 
        /// 0: Disable	1: Enable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetEAN13Enable")]
        public static extern void SetEAN13Enable(bool blEnable);
        #endregion
        #region Function of UPC E

        /// <summary>
        /// Function of UPC E
        /// Value	Setting	reference symbol option
        /// 0	Disable UPC -E	
        /// 1	Convert UPC -E to UPC - A	
        /// 2	Transmit UPC -E	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetUPCEEnable")]
        public static extern bool GetUPCEEnable();

        /// <summary>
        /// Function of Set UPC E
        /// 0: Disable UPC -E	1: Convert UPC -E to UPC - A	2: Transmit UPC -E
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetUPCEEnable")]
        public static extern void SetUPCEEnable(bool blEnable);
        #endregion
        #region Function for Interleaved 2 of 5

        /// <summary>
        /// Function for Interleaved 2 of 5
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetInt25Enable")]
        public static extern bool GetInt25Enable();

        /// <summary>
        /// Set Interleaved 2 of 5 Enable/Disable, 
        /// 0: Disable	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetInt25Enable")]
        public static extern void SetInt25Enable(bool blEnable);
        #endregion
        #region Function for Function for Codabar

        /// <summary>
        /// Function for Codabar
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCodabarEnable")]
        public static extern bool GetCodabarEnable();

        /// <summary>
        /// Set Codabar Enable/Disable
        /// 0: Disable,Value	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetCodabarEnable")]
        public static extern void SetCodabarEnable(bool blEnable);
        #endregion
        #region Function for EAN 8

        /// <summary>
        /// Function for EAN 8
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetEAN8Enable")]
        public static extern bool GetEAN8Enable();

        /// <summary>
        /// Set EAN 8 Enable/Disable
        /// 0: Disable	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetEAN8Enable")]
        public static extern void SetEAN8Enable(bool blEnable);
        #endregion
        #region Function for China 22 bit

        /// <summary>
        /// Function for China 22 bit
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetCode4Enable")]
        public static extern bool GetCode4Enable();

        /// <summary>
        /// Set Code4 Enable/Disable
        /// 0: Disable	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetCode4Enable")]
        public static extern void SetCode4Enable(bool blEnable);
        #endregion
        #region Function for ISBN

        /// <summary>
        /// Function for ISBN
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetISBNEnable")]
        public static extern bool GetISBNEnable();

        /// <summary>
        /// Set ISBN Enable / Disable
        /// 0: Disable,Value	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetISBNEnable")]
        public static extern void SetISBNEnable(bool blEnable);
        #endregion
        #region Function for Korea Code3 of 5

        /// <summary>
        /// Function for Korea Code3 of 5
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetKoreaCode35Enable")]
        public static extern bool GetKoreaCode35Enable();

        /// <summary>
        /// Set Korea Code3 of 5 Enable/Disable
        /// 0: Disable	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetKoreaCode35Enable")]
        public static extern void SetKoreaCode35Enable(bool blEnable);
        #endregion
        #region Function for GTIN14

        /// <summary>
        /// Function for GTIN14
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetGTINEnable")]
        public static extern bool GetGTINEnable();

        /// <summary>
        /// Set GTIM14 Enable/Disable
        /// 0: Disable       1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetGTINEnable")]
        public static extern void SetGTINEnable(bool blEnable);
        #endregion
        #region Function for UPCEAN 2-digit&5-digit

        /// <summary>
        /// Function for UPCEAN 2-digit&5-digit
        /// Value	Setting	reference symbol option
        /// 0	Disable	
        /// 1	Enable	
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetUPCEAN25Enable")]
        public static extern bool GetUPCEAN25Enable();

        /// <summary>
        /// Set UPCEAN 2-digit& 5-digit Enable/ Disable
        /// 0: Disable	1: Enable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetUPCEAN25Enable")]
        public static extern void SetUPCEAN25Enable(bool blEnable);
        #endregion
        #region Function for Barcode Cmd

        /// <summary>
        /// Return Serial number of Scanner， when 0x59，the scanner returns serial number Error in Script version.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetSerialNo")]
        public static extern void GetSerialNo();
        
        /// <summary>
        /// Returns one byte at index i of the scanner serial number, after GetSerialNo has been
        /// called. This uses the same one-byte-per-call pattern as GetBarCodeByte, so reading n
        /// bytes makes n native calls. Nothing here checks i.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetSerialNoByte")]
        public static extern byte GetSerialNoByte(int i);


        /// <summary>
        /// Switch on/off Scan LED, BarcodeLedStatus Bit 0: On 1: Off
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetBarcodeLED")]
        public static extern bool SetBarcodeLED(byte LedStatus);
        #endregion
        #region Function。DisableWiFi

        /// <summary>
        /// Off WiFi Device
        /// </summary>
		[DllImport("BCS.dll", EntryPoint = "DisableRadio")]
		public static extern void DisableRadio();

        /// <summary>
        /// On WiFi Device
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "EnableRadio")]
        public static extern void EnableRadio();
        #endregion
        #region Function of Wlan and GPRS
        /// <returns>Get Wlan Signal</returns>
        [DllImport("BCS.dll", EntryPoint = "GetWLANSignal")]
        public static extern byte GetWLANSignal();

        /// <summary>
        /// GPRS On or Off, OnOffGPRS   0: OFF          1: On
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetGPRSPower")]
        public static extern void SetGPRSPower(bool OnOffGPRS);

        /// <summary>
        /// Set GPRS Com port,comx: Com Port Number
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetVMDComX")]
        public static extern void SetVMDComX(int comx);
        #endregion
        #region Lib and Version
        /// <summary>
        /// Returns one byte at index i of the library version. No separate fetch call is declared
        /// for it, unlike GetVersion and GetVersionByte. The caller must decide how many bytes to
        /// read, because no length is exposed here.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetLibVersionByte")]
        public static extern byte GetLibVersionByte(int i);
        
        /// <summary>
        /// Returns one byte at index i of the BCS version, in the same indexed form as
        /// GetLibVersionByte. The index goes to native code as is.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetBCSVersionByte")]
        public static extern byte GetBCSVersionByte(int i);
        #endregion
        #region Alpha Mode
        /// <summary>
        /// Get Alpha Mode
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetAlpha")]
        public static extern bool GetAlpha();
        
        /// <summary>
        /// Enable or Diable Alpha Mode
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "EnableAlpha")]
        public static extern bool EnableAlpha(bool AlphaOnOff);
        #endregion
        #region GETUPCA
        /// <summary>
        /// Reads the UPC-A on/off state. Each GETxxx query here is paired with a SETxxx(bool state)
        /// call further down for the same symbology.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETUPCA")]
        public static extern bool GETUPCA();
        #endregion

        #region GETUPCE
        /// <summary>
        /// Reads the UPC-E state. SETUPCE writes it.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETUPCE")]
        public static extern bool GETUPCE();
        #endregion

        #region GETUPCE1
        /// <summary>
        /// Reads the UPC-E1 state. SETUPCE1 writes it.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETUPCE1")]
        public static extern bool GETUPCE1();
        #endregion

        #region GETEAN8
        /// <summary>
        /// Reads the EAN-8 state. This is a separate export from GetEAN8Enable, so the two are
        /// bound to different native functions.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETEAN8")]
        public static extern bool GETEAN8();
        #endregion

        #region GETEAN13
        /// <summary>
        /// Reads the EAN-13 state. This is a separate export from GetEAN13Enable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETEAN13")]
        public static extern bool GETEAN13();
        #endregion

        #region GETBooklandEAN
        /// <summary>
        /// Reads the Bookland EAN state. SETBooklandEAN writes it.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETBooklandEAN")]
        public static extern bool GETBooklandEAN();
        #endregion

        #region GETCouponCode
        /// <summary>
        /// Reads the coupon code state. SETCouponCode writes it.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETCouponCode")]
        public static extern bool GETCouponCode();
        #endregion

        #region GETCode128
        /// <summary>
        /// Reads the Code 128 state. This is a separate export from GetCode128Enable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETCode128")]
        public static extern bool GETCode128();
        #endregion

        #region GETUCCEAN128
        /// <summary>
        /// Reads the UCC/EAN-128 state. SETUCCEAN128 writes it.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETUCCEAN128")]
        public static extern bool GETUCCEAN128();
        #endregion

        #region GETISBT128
        /// <summary>
        /// Default enable function for GETCode39
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "GETCode39")]
        public static extern bool GETCode39();

        /// <summary>
        /// Default enable function for GETISBT128
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "GETISBT128")]
        public static extern bool GETISBT128();
        #endregion

        #region GETTriopticCode39
        /// <summary>
        /// Reads the Trioptic Code 39 state. SETTriopticCode39 writes it.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETTriopticCode39")]
        public static extern bool GETTriopticCode39();
        #endregion

        #region GETCode93
        /// <summary>
        /// Reads the Code 93 state. This is a separate export from GetCode93Enable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETCode93")]
        public static extern bool GETCode93();
        #endregion

        #region GETCode11
        /// <summary>
        /// Reads the Code 11 state. This is a separate export from GetCode11Enable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETCode11")]
        public static extern bool GETCode11();
        #endregion

        #region GETInterleaved2of5
        /// <summary>
        /// Reads the Interleaved 2 of 5 state through the GETInterleaved2of5 export. GetInd25Enable
        /// and GetInt25Enable are different exports again.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETInterleaved2of5")]
        public static extern bool GETInterleaved2of5();
        #endregion

        #region GETDiscrete2of5
        /// <summary>
        /// Reads the Discrete 2 of 5 state. SETDiscrete2of5 writes it.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETDiscrete2of5")]
        public static extern bool GETDiscrete2of5();
        #endregion

        #region GETChinese2of5
        /// <summary>
        /// Reads the Chinese 2 of 5 state. This is a separate export from GetChPostEnable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETChinese2of5")]
        public static extern bool GETChinese2of5();
        #endregion

        #region GETCodabar
        /// <summary>
        /// Reads the Codabar state. This is a separate export from GetCodabarEnable.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETCodabar")]
        public static extern bool GETCodabar();
        #endregion

        #region GETMSI
        /// <summary>
        /// Fuction for MSI Plessey
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "GETMSI")]
        public static extern bool GETMSI();
        #endregion

        #region GETRSS14
        /// <summary>
        /// Reads the RSS-14 state. SETRSS14 writes it.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETRSS14")]
        public static extern bool GETRSS14();

        #endregion

        #region GETRSSLimited
        /// <summary>
        /// Reads the RSS Limited state. SETRSSLimited writes it.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETRSSLimited")]
        public static extern bool GETRSSLimited();
        #endregion

        #region GETRSSExpanded
        /// <summary>
        /// Reads the RSS Expanded state. SETRSSExpanded writes it.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GETRSSExpanded")]
        public static extern bool GETRSSExpanded();
        #endregion

        #region Barcode GET

        #region SETUPCA
        /// <summary>
        /// Turns UPC-A on or off. state is marshaled as a native bool.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETUPCA")]
        public static extern void SETUPCA(bool state);
        #endregion

        #region SETUPCE
        /// <summary>
        /// Turns UPC-E on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETUPCE")]
        public static extern void SETUPCE(bool state);
        #endregion

        #region SETUPCE1
        /// <summary>
        /// Turns UPC-E1 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETUPCE1")]
        public static extern void SETUPCE1(bool state);
        #endregion

        #region SETEAN8
        /// <summary>
        /// Turns EAN-8 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETEAN8")]
        public static extern void SETEAN8(bool state);
        #endregion

        #region SETEAN13
        /// <summary>
        /// Turns EAN-13 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETEAN13")]
        public static extern void SETEAN13(bool state);
        #endregion

        #region SETBooklandEAN
        /// <summary>
        /// Turns Bookland EAN on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETBooklandEAN")]
        public static extern void SETBooklandEAN(bool state);
        #endregion

        #region SETCouponCode
        /// <summary>
        /// Turns coupon code on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETCouponCode")]
        public static extern void SETCouponCode(bool state);
        #endregion

        #region SETCode128
        /// <summary>
        /// Turns Code 128 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETCode128")]
        public static extern void SETCode128(bool state);
        #endregion

        #region SETUCCEAN128
        /// <summary>
        /// Turns UCC/EAN-128 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETUCCEAN128")]
        public static extern void SETUCCEAN128(bool state);
        #endregion

        #region SETISBT128
        /// <summary>
        /// Turns ISBT 128 on or off, bound to the SETISBT128 export.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETISBT128")]
        public static extern void SETISBT128(bool state);
        #endregion

        #region SETCode39
        /// <summary>
        /// Turns Code 39 on or off, bound to the SETCode39 export.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETCode39")]
        public static extern void SETCode39(bool state);
        #endregion

        #region SETTriopticCode39
        /// <summary>
        /// Turns Trioptic Code 39 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETTriopticCode39")]
        public static extern void SETTriopticCode39(bool state);
        #endregion

        #region SETCode93
        /// <summary>
        /// Turns Code 93 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETCode93")]
        public static extern void SETCode93(bool state);
        #endregion

        #region SETCode11
        /// <summary>
        /// Turns Code 11 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETCode11")]
        public static extern void SETCode11(bool state);
        #endregion

        #region SETInterleaved2of5
        /// <summary>
        /// Turns Interleaved 2 of 5 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETInterleaved2of5")]
        public static extern void SETInterleaved2of5(bool state);
        #endregion

        #region SETDiscrete2of5
        /// <summary>
        /// Turns Discrete 2 of 5 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETDiscrete2of5")]
        public static extern void SETDiscrete2of5(bool state);
        #endregion

        #region SETChinese2of5
        /// <summary>
        /// Turns Chinese 2 of 5 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETChinese2of5")]
        public static extern void SETChinese2of5(bool state);
        #endregion

        #region SETCodabar
        /// <summary>
        /// Turns Codabar on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETCodabar")]
        public static extern void SETCodabar(bool state);
        #endregion

        #region SETMSI
        /// <summary>
        /// Turns MSI on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETMSI")]
        public static extern void SETMSI(bool state);
        #endregion

        #region SETRSS14
        /// <summary>
        /// Turns RSS-14 on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETRSS14")]
        public static extern void SETRSS14(bool state);
        #endregion

        #region SETRSSLimited
        /// <summary>
        /// Turns RSS Limited on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETRSSLimited")]
        public static extern void SETRSSLimited(bool state);
        #endregion

        #region SETRSSExpanded
        /// <summary>
        /// Turns RSS Expanded on or off.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SETRSSExpanded")]
        public static extern void SETRSSExpanded(bool state);
        #endregion

        #endregion

        #region Barcode LED
        /// <summary>
        /// Sets the barcode LED from a byte, not a bool, so more than on/off can be passed.
        /// SetBarcodeLED takes the same byte type but is a different export and returns a result,
        /// while this one returns nothing.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetBCLed")]
        public static extern void SetBCLed(byte LedStatus);
        #endregion

        #region Keypad LED
        /// <summary>
        /// Switches the keypad LED. A bool here is marshaled as a native BOOL.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetKPLed")]
        public static extern void SetKPLed(bool LedStatus);
        #endregion

        #region BackLight LED
        /// <param name="light">Value:1-10" can be set  If setting a value that is out of range, 10 is used</param>
        [DllImport("BCS.dll", EntryPoint = "SetBKLight")]
        public static extern void SetBKLight(int light);

        /// <summary>
        /// get BackLight LED
        /// </summary>
        /// <returns>Value:1-10</returns>
        [DllImport("BCS.dll", EntryPoint = "GetBKLight")]
        public static extern int GetBKLight();
        #endregion

        #region WLanOnOff
        /// <summary>
        /// BackDefination: 0: OFF，1:on
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetWLNOnOff")]
        public static extern void SetWLNOnOff(byte OnOffWlan);

        /// <summary>
        /// get wLAN Signal
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetWLNSignal")]
        public static extern byte GetWLNSignal();
        #endregion

        #region BAT
        ///<summary>
        /// Return Battery Voltage Level, Percentage value between 0 - 100
        ///</summary>
        [DllImport("BCS.dll", EntryPoint = "GetBatPcnt")]
        public static extern byte GetBatPcnt();

        ///<summary>
        /// Return Battery Voltage Level, Between 0 - 5  
        ///</summary>
        [DllImport("BCS.dll", EntryPoint = "GetBatSts")]
        public static extern byte GetBatSts();
        #endregion

        #region SerialNum and Mac
        /// <summary>
        /// Returns one byte at index idx of the device serial number. This is a different export
        /// from GetSerialNoByte, which reads the scanner serial. idx is not range-checked here.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetSerialNumByte")]
        public static extern byte GetSerialNumByte(int idx);

        /// <summary>
        /// Returns one byte at index idxMac of the MAC address. Read the indexes one by one to
        /// build the full address. No length is exposed, so the caller fixes how many bytes to
        /// read.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetMacaddrByte")]
        public static extern byte GetMacaddrByte(int idxMac); 
        #endregion

        #region GPRSOnOff
        /// <summary>
        /// Onoff is defination: 0: OFF，1:on
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetGPRSOnOff")]
        public static extern void SetGPRSOnOff(byte Onoff);
        #endregion

        #region Suspend and BkL Time Out

        /// <summary>
        /// BATorAC is defination：0 or 1 (0：BAT  1：AC)
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetBkLTimeOut")]
        public static extern byte GetBkLTimeOut(int BATorAC);

        /// <summary>
        /// BATorAC is defination：0 or 1 (0：BAT  1：AC)
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetBkLTimeOut")]
        public static extern bool SetBkLTimeOut(int BATorAC, byte BKLTTimeoutIndex);


        /// <summary>
        /// BATorAC is defination：0 or 1 (0：BAT  1：AC)
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "GetSuspendTimeOut")]
        public static extern byte GetSuspendTimeOut(int BATorAC);

        /// <summary>
        /// BATorAC is defination：0 or 1 (0：BAT  1：AC)
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "SetSuspendTimeOut")]
        public static extern bool SetSuspendTimeOut(int BATorAC, byte SuspendTimeoutIndex);
        #endregion

        #region BCSCANAPI
        /// <summary>
        /// Start scanning and wait to trigger state. The trigger button down can triger scanning.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_StartBarcodeScan")]
        public static extern bool BCS_StartBarcodeScan();

        /// <summary>
        /// Stop scanning. The following function start to scane barcode automatically (running the thread to package data)
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_StopBarcodeScan")]
        public static extern void BCS_StopBarcodeScan();
        
        /// <summary>
        /// OnOff 0：Off   1：On
        /// If deliver On, it will execute BCS_StartBarcodeScan() function
        /// If deliver Off, it will execute BCS_StopBarcodeScan() function
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_AppControlBarcode")]
        public static extern void BCS_AppControlBarcode(byte OnOff);

        /// <summary>
        /// Get SoftwareHandshaking status
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetSoftwareHandshaking")]
        public static extern bool BCS_GetSoftwareHandshaking();

        /// <summary>
        /// Get packet format, true: barcode packet，false: stream type
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetPacketFormat")]
        public static extern bool BCS_GetPacketFormat();

        /// <summary>
        /// Set software handshaking
        /// state: true: enable  false: disable
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetSoftwareHandshaking")]
        public static extern void BCS_SetSoftwareHandshaking(bool state);

        /// <summary>
        /// Set package format
        /// state: true: barcode packet  false: stream type
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetPacketFormat")]
        public static extern void BCS_SetPacketFormat(bool state);

        /// <summary>
        /// Check the buffer whether the barcode packet or byte stream in the buffer or not for packet format is stream type.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetBuffer")]
        public static extern byte[] BCS_GetBuffer();
        #endregion

        #region Other Step

        #region InitBarcode

        /// <summary>
        /// Open Barcode Engine,To initiate barcode setting and enable hardware handshaking
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_InitBarcode")]
        public static extern bool BCS_InitBarcode();

        /// <summary>
        /// Close Barcode Engine,To disable hardware handshaking
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_CloseBarcode")]
        public static extern bool BCS_CloseBarcode();

        /// <summary>
        /// Returns the scanned data as a managed string marshaled from the native return value.
        /// BCS_InitBarcode is documented above as opening the engine, so read this only while the
        /// engine is open.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetBarcodeData")]
        public static extern string BCS_GetBarcodeData();

        /// <summary>
        /// Returns the symbology name of the scan as a string, marshaled in the same way as
        /// BCS_GetBarcodeData.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetBarcodeType")]
        public static extern string BCS_GetBarcodeType();
        #endregion

        #region FN Key
        /// <summary>
        /// Reads the FN key state through the BCS_ export. This is separate from GetFnKeyEnable and
        /// GetFuncKey.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetFnKey")]
        public static extern bool BCS_GetFnKey();

        /// <summary>
        /// Sets the FN key state. The bool result is the native function's return, passed through
        /// unchanged.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetFnKey")]
        public static extern bool BCS_SetFnKey(bool fnOnOff);

        /// <summary>
        /// Returns the alpha key value as a byte. Its meaning is defined by the native library.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetAlphaKey")]
        public static extern byte BCS_GetAlphaKey();

        /// <summary>
        /// Returns the FN1 key value as a byte.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetFN1Key")]
        public static extern byte BCS_GetFN1Key();

        /// <summary>
        /// Returns the FN2 key value as a byte.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetFN2Key")]
        public static extern byte BCS_GetFN2Key();

        /// <summary>
        /// Returns the shift key value as a byte.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetShiftKey")]
        public static extern byte BCS_GetShiftKey();

        /// <summary>
        /// Returns the current number mode.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetNumberMode")]
        public static extern byte BCS_GetNumberMode();

        /// <summary>
        /// Switches to number mode. It takes no argument, unlike the other mode setters, which take
        /// a byte keymode.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetNumberMode")]
        public static extern bool BCS_SetNumberMode();

        /// <summary>
        /// Returns the alpha mode as a byte. It is paired with BCS_SetAlphaMode.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetAlphaMode")]
        public static extern byte BCS_GetAlphaMode();

        /// <summary>
        /// Sets alpha mode from keymode. The bool result reports the native outcome.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetAlphaMode")]
        public static extern bool BCS_SetAlphaMode(byte keymode);

        /// <summary>
        /// Returns the function mode as a byte. It is paired with BCS_SetFuncMode.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetFuncMode")]
        public static extern byte BCS_GetFuncMode();

        /// <summary>
        /// Sets function mode from keymode.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetFuncMode")]
        public static extern bool BCS_SetFuncMode(byte keymode);

        /// <summary>
        /// Returns the function-1 mode as a byte. It is paired with BCS_SetFunc1Mode.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetFunc1Mode")]
        public static extern byte BCS_GetFunc1Mode();

        /// <summary>
        /// Sets function-1 mode from keymode.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetFunc1Mode")]
        public static extern bool BCS_SetFunc1Mode(byte keymode);


        /// <summary>
        /// Get Enable Alpha Key Status, return value:
        /// 0: Enable, 1: Disable, 0xFF Error  
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetEnableAlphaStatus")]
        public static extern byte BCS_GetEnableAlphaStatus();

        /// <summary>
        /// To enable Alpha key or disable for debugger
        /// </summary>
        /// <param name="byValue">0: Enable, 1: Disable</param>
        [DllImport("BCS.dll", EntryPoint = "BCS_EnableAlphaKey")]
        public static extern bool BCS_EnableAlphaKey(byte byValue);


        /// <summary>
        /// Get Enable Func Key Status, return value:
        /// 0: Enable, 1: Disable, 0xFF Error  
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetEnableFuncStatus")]
        public static extern byte BCS_GetEnableFuncStatus();

        /// <summary>
        /// To enable Func key or disable for debugger
        /// </summary>
        /// <param name="byValue">0: Enable, 1: Disable</param>
        [DllImport("BCS.dll", EntryPoint = "BCS_EnableFuncKey")]
        public static extern bool BCS_EnableFuncKey(byte byValue);


        /// <summary>
        /// Get Enable Func1 Key Status, return value:
        /// 0: Enable, 1: Disable, 0xFF Error  
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetEnableFunc1Status")]
        public static extern byte BCS_GetEnableFunc1Status();

        /// <summary>
        /// To enable Func1 key or disable for debugger
        /// </summary>
        /// <param name="byValue">0: Enable, 1: Disable</param>
        [DllImport("BCS.dll", EntryPoint = "BCS_EnableFunc1Key")]
        public static extern bool BCS_EnableFunc1Key(byte byValue);
        #endregion

        #region CodeIDCharacter

        /// <summary>
        /// Returns the code ID character setting as a byte.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetCodeIDCharacter")]
        public static extern byte BCS_GetCodeIDCharacter();

        /// <summary>
        /// Sets the code ID character setting. state is a byte, so it is not limited to on/off
        /// here.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetCodeIDCharacter")]
        public static extern void BCS_SetCodeIDCharacter(byte state);
        #endregion

        #region BCS_SetVibrator
        /// <summary>
        /// Get Vibrator time
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetVibrator")]
        public static extern byte BCS_GetVibrator();

        /// <summary>
        /// Set Vibrator time, deliver parameter, finish function
        /// </summary>
        /// <param name="byVibrate"></param>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetVibrator")]
        public static extern bool BCS_SetVibrator(byte byVibrate);
        #endregion

        #region BCS_RegAPHandle
        /// <summary>
        /// AP must register hWnd. Once barcode is scanned, this API will send messages to hWnd.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_RegAPHandle")]
        public static extern bool BCS_RegAPHandle(uint hwndAP);
        #endregion

        #region BCS_DeregAPHandle
        /// <summary>
        /// De-registration
        /// </summary>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_DeregAPHandle")]
        public static extern bool BCS_DeregAPHandle();
        #endregion

        #region BCS_DisableSpecialKey
        /// <summary>
        /// Passes keystatus straight to the native export. There is no result to check.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_DisableSpecialKey")]
        public static extern void BCS_DisableSpecialKey(bool keystatus);
        #endregion

        #region BCS_SetScreenRotation
        /// <summary>
        /// Set Screen Rotation, Rotation setting-"left"  byEnable=0xFE "default"  byEnable=0xFF
        /// </summary>
        /// <param name="byEnable"></param>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetScreenRotation")]
        public static extern bool BCS_SetScreenRotation(byte byEnable);
        #endregion

        #region BCS_SetKBLock
        /// <summary>
        /// Set KBLock,true: enable keyboard lock, false: disable keyboard lock
        /// </summary>
        /// <param name="byEnable"></param>
        /// <returns></returns>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetKBLock")]
        public static extern bool BCS_SetKBLock(byte byEnable);

        #endregion

        #region BCS_SetBlueToothOnOff
        /// <summary>
        /// Switch on or off Bluetooth Device, OnOffBT -> False：off，True：on
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_SetBlueToothOnOff")]
        public static extern void BCS_SetBlueToothOnOff(bool OnOffBT);
        #endregion

        #region BCS_WarmReset

        /// <summary>
        /// Asks the native library for a warm reset of the device. Code after this call may not
        /// run, so persist any state first.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_WarmReset")]
        public static extern void BCS_WarmReset();
        #endregion

        #region BCS_ColdReset
        /// <summary>
        /// Asks the native library for a cold reset. As with a warm reset, save anything needed
        /// before calling, because control may not return.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_ColdReset")]
        public static extern void BCS_ColdReset();
        #endregion
        #endregion
    }
}
