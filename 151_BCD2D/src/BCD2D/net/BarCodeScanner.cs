/*
 * Exposes a handheld terminal's barcode reader, keypad, display, power and radio controls through
 * one object, CBScanner. Most methods forward directly to static calls on BCS, and a few first
 * check that the argument is in range. Persisted settings such as prefix, suffix, scan-key flag
 * and hot-key assignments are read and written through BarcodeRegistry. After a successful write,
 * the setters notify the BodyWindow created in the constructor that key or barcode info has
 * changed. Decoded barcode text and type are taken from the registry and deleted as they are read,
 * while MessageEventArgs wraps window messages and PortAccess imports a port-output call.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.Threading;

namespace BCD2D.net
{
    #region  CBScanner
/////////////////////////////////////////////////////////////////////////////
// BarCodeScanner

    public class CBScanner
    {
        

        #region  DLLImport

        /// <summary>
        /// Windows CE kernel I/O control from coredll.dll. SetLastError=true lets a caller read the
        /// failure code with Marshal.GetLastWin32Error after a false return. The output buffer is a
        /// managed byte array, and lpBytesReturned reports how many bytes were filled.
        /// </summary>
        [DllImport ("coredll.dll", SetLastError=true)]
        public static extern bool KernelIoControl(int dwIoControlCode, 
            IntPtr lpInBuf, int nInBufSize, 
            byte[] lpOutBuf, int nOutBufSize,   
            ref int lpBytesReturned); 

        /// <summary>
        /// EntryPoint maps the private name CECreateFileW to the Unicode CreateFileW export, so
        /// lpFileName is marshalled as UTF-16. A failed open returns a handle value of -1
        /// (INVALID_HANDLE) instead of throwing.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "CreateFileW", SetLastError = true)]
        private static extern IntPtr CECreateFileW(
            string lpFileName, 
            uint dwDesiredAccess, 
            uint dwShareMode, 
            IntPtr lpSecurityAttributes, 
            uint dwCreationDisposition, 
            uint dwFlagsAndAttributes, 
            IntPtr hTemplateFile);

        /// <summary>
        /// Closes a handle obtained from CECreateFileW and returns nonzero on success.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern Int32 CECloseHandle(IntPtr hObject);
 
        /// <summary>
        /// Unlike KernelIoControl, both buffers here are raw IntPtr values, so the caller must
        /// allocate that memory and keep it alive for the length of the call.
        /// </summary>
        [DllImport("coredll.dll",SetLastError = true)]
        public static extern bool DeviceIoControl(IntPtr hDevice, 
            uint dwIoControlCode, 
            IntPtr lpInBuffer,
            int  nInBufferSize, 
            IntPtr lpOutBuffer,
            int  nOutBufferSize,
            ref int  lpBytesReturned,
            IntPtr lpOverlapped);
        #endregion

        #region Hotkey

        /// <summary>
        /// Twelve registry subkeys, indexed by hot-key ID 0 to 11, with hex suffixes 4000 to 400B.
        /// GetHotKeyInfo and SetHotKeyInfo index this array directly, so an ID outside 0..11 throws
        /// IndexOutOfRangeException. Entry 4 is the same key as strScannerKey.
        /// </summary>
        private string[] strHotKey = new string[]{
            @"ControlPanel\keybd\4000",
            @"ControlPanel\keybd\4001", 
            @"ControlPanel\keybd\4002", 
            @"ControlPanel\keybd\4003", 
            @"ControlPanel\keybd\4004", 
            @"ControlPanel\keybd\4005",
            @"ControlPanel\keybd\4006", 
            @"ControlPanel\keybd\4007", 
            @"ControlPanel\keybd\4008", 
            @"ControlPanel\keybd\4009", 
            @"ControlPanel\keybd\400A", 
            @"ControlPanel\keybd\400B"};

        #endregion

        /// <summary>
        /// Event window built in the constructor. The registry setters call its notify methods only
        /// after a successful write.
        /// </summary>
        BodyWindow ScannerEventWnd;

        /// <summary>
        /// Single-bit masks, each twice the previous (0x04 through 0x40), so several keys can be
        /// combined with OR and tested with AND.
        /// </summary>
        const int F1KeyCode = 0x00000004;
        const int F2KeyCode = 0x00000008;
        const int F3KeyCode = 0x00000010;
        const int F4KeyCode = 0x00000020;
        const int ScanKeyCode = 0x00000040;

        /// <summary>
        /// Public selectors 0, 1 and 2 for barcode, function-key and scanner information.
        /// </summary>
        public const int BARCODE_INFO = 0;
        public const int FUNCKEY_INFO = 1;
        public const int SCANNER_INFO= 2;

        /// <summary>
        /// Registry accessor behind every persisted setting in this class; each of its calls
        /// reports success as a bool.
        /// </summary>
        BarcodeRegistry reg;
        /// <summary>
        /// Key under which prefix, suffix, the keyboard-wedge event and the last BarcodeData and
        /// BarcodeType values are stored.
        /// </summary>
        string strBarcodeKey;
        string strKeybdEvent;
        /// <summary>
        /// Result of the most recent registry call, shared by all methods and overwritten by each
        /// one. Several getters set it but return the value they read, so this field is the only
        /// place a failed read shows up.
        /// </summary>
        bool bReturn;
        string strBarcodeData;
        string strBarcodeType;
        /// <summary>
        /// Value names stored under strScannerKey are EnKeyCtl, for laser masking, and IsScanner,
        /// for the scan-key flag.
        /// </summary>
        string strScannerKey;
        string strUserAssignApp;
        string strUserAssignParam;
        string strCtrlKey;
        string strIsScanner; 
        string strSetPrefix;
        string strSetSuffix;

        public CBScanner()
        {
            // Created first so the setters below always have a window to notify. The
            // ManualResetEvent starts unsignalled.
            ScannerEventWnd = new BodyWindow(this,new ManualResetEvent(false),"Hello From Thread");

            new Thread(new ThreadStart(ScannerEventWnd.Run));
            // The key and value names assigned below are fixed for the life of the instance and
            // used by the getters and setters.
            reg = new BarcodeRegistry();

            strBarcodeKey ="\\ControlPanel\\Keybd\\barcode";
            strKeybdEvent = "KeybdEvent";
            strBarcodeData="BarcodeData";
            strBarcodeType ="BarcodeType";

            strScannerKey = @"ControlPanel\keybd\4004";
            strCtrlKey = "EnKeyCtl";
            strIsScanner = "IsScanner";

            strUserAssignApp ="UserAssignApplication";
            strUserAssignParam = "UserAssignParam";
            strSetPrefix = "Prefix";
            strSetSuffix = "Suffix";
        }

        ~CBScanner()
        {
        }

        /// <summary>
        /// Inputs to CTL_CODE. FILE_ANY_ACCESS is a static field rather than a const, and static
        /// initializers run in textual order, so it is set before the IOCTL fields below read it.
        /// </summary>
        const int FILE_DEVICE_KEYBOARD = 0x0000000b;
        const uint METHOD_NEITHER = 3 ;
        const uint METHOD_BUFFERED = 0 ;
        internal static uint FILE_ANY_ACCESS = 0;//FILE_SPECIAL_ACCESS
        const uint FUNCTION = 0x800;
        /// <summary>
        /// Worked values with Access 0: Start2Scan = (0xB&lt;&lt;16)|(0x800&lt;&lt;2)|0 = 0xB2000.
        /// Stop2Scan uses function 0x809 and gives 0xB2024, MaskKey uses 0x808 and gives 0xB2020,
        /// and ReadBarCode uses 0x80B and gives 0xB202C.
        /// </summary>
        public static uint IOCTL_Start2Scan = CTL_CODE( FILE_DEVICE_KEYBOARD, FUNCTION , METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static uint IOCTL_Stop2Scan = CTL_CODE(FILE_DEVICE_KEYBOARD, FUNCTION+9, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static uint IOC_MaskKey = CTL_CODE(FILE_DEVICE_KEYBOARD, FUNCTION+8, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static uint IOC_ReadBarCode = CTL_CODE(FILE_DEVICE_KEYBOARD, FUNCTION+11, METHOD_BUFFERED, FILE_ANY_ACCESS);

        /// <summary>
        /// Access rights and creation disposition for CECreateFileW. A disposition of 3 opens only
        /// an existing device and fails if there is none.
        /// </summary>
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint EXISTING = 3;
        private const int INVALID_HANDLE = -1;

        /// <summary>
        /// Packs an I/O control code: device type from bit 16 up, access in bits 14-15, function in
        /// bits 2-13 and transfer method in bits 0-1. The fields are not masked, so a function
        /// above 0xFFF or a method above 3 would spill into the neighbouring field.
        /// </summary>
        public static uint CTL_CODE(uint DeviceType, uint Function, uint Method, uint Access)
        {
            return ((DeviceType) << 16) | ((Access) << 14)| ((Function) <<2) | (Method) ;
        }
        private void Initialize()
        {
        }

        public bool SetLaserMask(bool blVal)
        {
            // Writes 130 to EnKeyCtl to mask and 0 to unmask. The result is only the registry
            // write status, and unlike SetScannerKey no notification is sent.
            bReturn = reg.SetValue(this.strScannerKey,this.strCtrlKey, blVal == true?130:0);
            return bReturn;
        }
        /// <summary>
        /// This and the following LED, brightness and WLAN setters return true whatever BCS does,
        /// so the outcome of the call is not reported.
        /// </summary>
        public bool SetBarcodeLedCS(byte LedStatus)
        {
            BCS.SetBCLed(LedStatus);
            return true;
        }

        public bool SetKeyPadLED(bool LedStatus)
        {
            BCS.SetKPLed(LedStatus);
            return true;
        }

        public bool SetBrightness(int light)
        {
            BCS.SetBKLight(light);
            return true;
        }
        /// <summary>
        /// Returns the BCS value as is, with no range check.
        /// </summary>
        public int GetBrightness()
        {
            return BCS.GetBKLight();
        }
        public bool SetWlanOnOff(byte OnOffWlan)
        {
            BCS.SetWLNOnOff(OnOffWlan);

            return true;
        }
        public byte GetBatteryPercent()
        {
            return BCS.GetBatPcnt();
        }
        public byte GetBatteryStatus()
        {
            return BCS.GetBatSts();
        }
        public byte GetMacAddressByte(int indxMac)
        {
            return BCS.GetMacaddrByte(indxMac);
        }

        public byte GetBkLTimeOutVal(int BATorAC)
        {
            return BCS.GetBkLTimeOut(BATorAC);
        }
        /// <summary>
        /// BATorAC and the index are passed through unchecked, and true is returned regardless of
        /// the BCS outcome; SetSuspend follows the same pattern.
        /// </summary>
        public bool SetBkLTimeOutValue(int BATorAC , byte BKLTTimeoutSetIndex)
        {
            BCS.SetBkLTimeOut(BATorAC, BKLTTimeoutSetIndex);
            return true;
        }

        public byte GetSuspend(int BATorAC)
        {
            return BCS.GetSuspendTimeOut(BATorAC);
        }
        public bool SetSuspend(int BATorAC , byte SuspendTimeoutIndex)
        {
            BCS.SetSuspendTimeOut(BATorAC, SuspendTimeoutIndex);
            return true;
        }
        /// <summary>
        /// Stores 1 or 0 under IsScanner. Only a successful write notifies the event window, so
        /// after a failed write the window keeps its old key info.
        /// </summary>
        public bool SetScannerKey(bool blVal)
        {
            bReturn = reg.SetValue( this.strScannerKey,this.strIsScanner, Convert.ToInt32(blVal ==true?1:0));

            if (bReturn)
            {
                ScannerEventWnd.SetNotifyKeyInfoChanged();        
            }

            return bReturn;
        }

        /// <summary>
        /// Any nonzero stored value counts as true. val starts at 0 and the read status is not
        /// checked, so the result reflects whatever GetValue leaves in val.
        /// </summary>
        public bool GetScannerKey()
        {
            int val = 0;
            bReturn = reg.GetValue(this.strScannerKey,this.strIsScanner,ref val);
            return Convert.ToBoolean(val);
        }
        /// <summary>
        /// SetWakeupKey stores the value shifted left two bits, so shifting right recovers it; for
        /// example, a stored 20 returns 5.
        /// </summary>
        public int GetWakeupKey()
        {
            return BCS.GetWakeupKey()>>2;
        }

        public bool SetWakeupKey(int iVal)
        {
            // Values outside 0..31 (five bits) are rejected without calling BCS. After the shift,
            // the largest value sent is 31<<2 = 124.
            if (iVal >31 || iVal <0)
            {
                return false;
            }
            else
            {
                iVal<<=2;
                BCS.SetWakeupKey(iVal);
                return true;
            }
            
        }

        /// <summary>
        /// The prefix goes to the registry, not through BCS. The event window is told the barcode
        /// info changed only when the write succeeded.
        /// </summary>
        public bool SetPrefix(string strPrefix)
        {
            bReturn = reg.SetValue(this.strBarcodeKey,this.strSetPrefix, strPrefix);
            if (bReturn)
            {
               
                ScannerEventWnd.SetNotifyBarcodeInfoChanged();
            }

            return bReturn;
        }

        /// <summary>
        /// strVal starts as null, and the method returns whatever GetValue leaves in it; the read
        /// status is kept only in bReturn.
        /// </summary>
        public string GetPrefix()
        {
            string strVal=null;
            bReturn = reg.GetValue(this.strBarcodeKey,this.strSetPrefix,ref strVal);
            return strVal;
            
        }

        /// <summary>
        /// Mirrors SetPrefix for the Suffix value, including notifying only after a successful
        /// write.
        /// </summary>
        public bool SetSuffix(string strSuffix)
        {
            bReturn = reg.SetValue(this.strBarcodeKey, this.strSetSuffix, strSuffix);
            if (bReturn)
            {
                
                ScannerEventWnd.SetNotifyBarcodeInfoChanged();
            }
            return bReturn;
        }

        public string GetSuffix()
        {
            string strVal=null;
            bReturn = reg.GetValue(this.strBarcodeKey,this.strSetSuffix,ref strVal);
            return strVal;
        }

        /// <summary>
        /// Both reads run whatever the first one returned, and bReturn keeps only the second
        /// result. The method returns whether strKeyInfo ends with a nonzero length, so an empty
        /// application string gives false.
        /// </summary>
        public bool GetHotKeyInfo(int iKeyID, ref string strKeyInfo, ref string strAppParm)
        {

            bReturn = reg.GetValue( strHotKey[iKeyID],this.strUserAssignApp, ref strKeyInfo);
            bReturn = reg.GetValue( strHotKey[iKeyID],this.strUserAssignParam, ref strAppParm);
            return Convert.ToBoolean(strKeyInfo.Length);

        }
        /// <summary>
        /// The parameter is written only if the application write succeeded. A failure can
        /// therefore leave the new application paired with the old parameter, but never the
        /// reverse.
        /// </summary>
        public bool SetHotKeyInfo(int iKeyID, string strKeyInfo, string strAppParm)
        {
            bReturn = reg.SetValue( strHotKey[iKeyID],this.strUserAssignApp, strKeyInfo);
            if (bReturn)
            {
                bReturn = reg.SetValue(strHotKey[iKeyID],this.strUserAssignParam,strAppParm);
            }
            return bReturn;
        }

        /// <summary>
        /// Accepts 3 to 10 inclusive; for example, 2 or 11 returns false without touching BCS.
        /// </summary>
        public bool SetTriggerTimeOut(int iVal)
        {
            if (iVal < 3 || iVal > 10)
            {
                return false;
            }
            BCS.SetTriggerTimeOut(iVal);
            return true;
        }

        public int GetTriggerTimeOut()
        {
            return BCS.GetTriggerTimeOut();
        }
    
        /// <summary>
        /// Accepts 0 to 3 inclusive; anything else returns false before BCS is called.
        /// </summary>
        public bool SetTerminateCode(int iVal)
        {
            if (iVal < 0 || iVal > 3)
            {
                return false;
            }
            BCS.SetTerminateCode(iVal);
            return true;
        }
  
        public int GetTerminateCode()
        {
            return BCS.GetTerminateCode();
        }

        /// <summary>
        /// Accepts 0 to 2 inclusive; anything else returns false before BCS is called.
        /// </summary>
        public bool SetKeybdwedgeExKey(int iVal)
        {
            if (iVal > 2 || iVal < 0)
            {
                return false;
            }

            BCS.SetKeybdwedgeExKey(iVal);
            return true;
        }

        /// <summary>
        /// Unlike the setter, this reads the KeybdEvent registry value under the barcode key
        /// instead of asking BCS. iVal starts at 0, and the read status goes only into bReturn.
        /// </summary>
        public int GetKeybdwedgeExKey()
        {
            int iVal=0;
            bReturn = reg.GetValue(this.strBarcodeKey,this.strKeybdEvent,ref iVal);
            return iVal;
        }
        /// <summary>
        /// Accepts 0 to 3 inclusive; anything else returns false before BCS is called.
        /// </summary>
        public bool SetBeepTimes(int iVal)
        {
            if (iVal > 3 || iVal < 0)
            {
                return false;
            }
            BCS.SetBeepTimes(iVal);
            return true;
        }

        public int GetBeepTimes()
        {
            return BCS.GetBeepTimes();
        }

        /// <summary>
        /// Accepts 0 to 6 inclusive; anything else returns false before BCS is called.
        /// </summary>
        public bool SetAutoScanInterval(int iVal)
        {
            if (iVal < 0 || iVal > 6)
            {
                return false;
            }

            BCS.SetAutoScanTimeInterval(iVal);
            return true;
        }

        public int GetAutoScanInterval()
        {
            return BCS.GetAutoScanTimeInterval();
        }

        /// <summary>
        /// This call returns no data itself; code bytes are fetched by index through
        /// GetBarCodeByte.
        /// </summary>
        public void GetBarCode()
        {
            BCS.GetBarCode();
        }

        public byte GetBarCodeByte(int iVal)
        {
            return BCS.GetBarCodeByte(iVal);
        }
        /// <summary>
        /// Delegates to the static BodyWindow.ByteToString and uses no instance state.
        /// </summary>
        public string ByteToStr(byte[] InBytes)
        {
            return BodyWindow.ByteToString(InBytes);
        }
        
        /// <summary>
        /// Calls InitBarCode and then GetVersion, in that order, and returns neither result.
        /// </summary>
        public void BarCodeEnable()
        {
            BCS.InitBarCode();
            BCS.GetVersion();
        }

        public void BarcodeDisable()
        {
            BCS.DisableBarCode();
        }

        public byte GetBCVersionByte(int iVal)
        {
            return BCS.GetVersionByte(iVal);
        }

        /// <summary>
        /// The setting load/store pair and the per-symbology Enable getters and setters that follow
        /// forward directly to BCS, with no range check and no registry write.
        /// </summary>
        public void GetBarCodeSetting()
        {
            BCS.GetBCSetting();
        }

        public void SetBarCodeSetting()
        {
            BCS.SetBCSetting();
        }

        public void SetBCSettingDefault()
        {
            BCS.SetBCSettingDefault();
        }

        public bool GetCode39Enable()
        {
            return BCS.GetCode39Enable();
        }

        public void SetCode39Enable(bool blEnable)
        {
            BCS.SetCode39Enable(blEnable);
        }

        public bool GetInd25Enable ()
        {
            return BCS.GetInd25Enable ();
        }

        public void SetInd25Enable(bool blEnable)
        {
            BCS.SetInd25Enable(blEnable);
        }

        public bool GetChPostEnable ()
        {
            return BCS.GetChPostEnable ();
        }

        public void SetChPostEnable(bool blEnable)
        {
            BCS.SetChPostEnable(blEnable);
        }

        public bool GetCode93Enable ()
        {
            return BCS.GetCode93Enable ();
        }

        public void SetCode93Enable(bool blEnable)
        {
            BCS.SetCode93Enable(blEnable);
        }

        public bool GetMatrix25Enable ()
        {
            return BCS.GetMatrix25Enable ();
        }

        public void SetMatrix25Enable(bool blEnable)
        {
            BCS.SetMatrix25Enable(blEnable);
        }

        public bool GetIATAEnable ()
        {
            return BCS.GetIATAEnable ();
        }

        public void SetIATAEnable(bool blEnable)
        {
            BCS.SetIATAEnable(blEnable);
        }

        public bool GetCode128Enable ()
        {
            return BCS.GetCode128Enable ();
        }

        public void SetCode128Enable(bool blEnable)
        {
            BCS.SetCode128Enable(blEnable);
        }

        public bool GetCode11Enable ()
        {
            return BCS.GetCode11Enable ();
        }

        public void SetCode11Enable(bool blEnable)
        {
            BCS.SetCode11Enable(blEnable);
        }

        public bool GetMSIPLESSEYEnable ()
        {
            return BCS.GetMSIPLESSEYEnable ();
        }

        public void SetMSIPLESSEYEnable(bool blEnable)
        {
            BCS.SetMSIPLESSEYEnable(blEnable);
        }

        public bool GetEAN13Enable ()
        {
            return BCS.GetEAN13Enable ();
        }

        public void SetEAN13Enable(bool blEnable)
        {
            BCS.SetEAN13Enable(blEnable);
        }

        public bool GetUPCEEnable ()
        {
            return BCS.GetUPCEEnable ();
        }


        public void SetUPCEEnable(bool blEnable)
        {
            BCS.SetUPCEEnable(blEnable);
        }

        public bool GetInt25Enable ()
        {
            return BCS.GetInt25Enable ();
        }

        public void SetInt25Enable(bool blEnable)
        {
            BCS.SetInt25Enable(blEnable);
        }

        public bool GetCodabarEnable ()
        {
            return BCS.GetCodabarEnable ();
        }

        public void SetCodabarEnable(bool blEnable)
        {
            BCS.SetCodabarEnable(blEnable);
        }

        public bool GetEAN8Enable ()
        {
            return BCS.GetEAN8Enable ();
        }

        public void SetEAN8Enable(bool blEnable)
        {
            BCS.SetEAN8Enable(blEnable);
        }

        public bool GetCode4Enable ()
        {
            return BCS.GetCode4Enable ();
        }

        public void SetCode4Enable(bool blEnable)
        {
            BCS.SetCode4Enable(blEnable);
        }

        public bool GetISBNEnable ()
        {
            return BCS.GetISBNEnable ();
        }

        public void SetISBNEnable(bool blEnable)
        {
            BCS.SetISBNEnable(blEnable);
        }

        public bool GetKoreaCode35Enable ()
        {
            return BCS.GetKoreaCode35Enable ();
        }

        public void SetKoreaCode35Enable(bool blEnable)
        {
            BCS.SetKoreaCode35Enable(blEnable);
        }

        public bool GetGTINEnable ()
        {
            return BCS.GetGTINEnable ();
        }

        public void SetGTINEnable(bool blEnable)
        {
            BCS.SetGTINEnable(blEnable);
        }

        public bool GetUPCEAN25Enable ()
        {
            return BCS.GetUPCEAN25Enable ();
        }

        public void SetUPCEAN25Enable(bool blEnable)
        {
            BCS.SetUPCEAN25Enable(blEnable);
        }

        /// <summary>
        /// Like GetBarCode, this returns nothing itself; bytes are fetched by index through
        /// GetSerialNumberByte.
        /// </summary>
        public void GetSerialNumber()
        {
            BCS.GetSerialNo();
        }

        public byte GetSerialNumberByte(int iVal)
        {
            return BCS.GetSerialNoByte(iVal);
        }

        /// <summary>
        /// Unlike SetBarcodeLedCS, this passes the BCS result back to the caller.
        /// </summary>
        public bool SetBarcodeLed(byte LedStatus)
        {

            return BCS.SetBarcodeLED(LedStatus);
        }

        public void RadioDisable()
        {
            BCS.DisableRadio();
        }

        public void RadioEnable()
        {
            BCS.EnableRadio();
        }

        public byte GetWlanSignal()
        {
            return BCS.GetWLANSignal();
        }

        public void SetGPRSPower(bool OnOffGPRS)
        {
            BCS.SetGPRSPower(OnOffGPRS);
        }

        public void SetVMDCOMX(int comx)
        {
            BCS.SetVMDComX(comx);
        }

        public byte GetLibraryVersionByte(int iVal)
        {
            return BCS.GetLibVersionByte(iVal);
        }

        public byte GetBCSVersionByte(int iVal)
        {
            return BCS.GetBCSVersionByte(iVal);
        }
        
        /// <summary>
        /// Returns the fixed string held in strVersion and does not query the device, unlike
        /// GetLibraryVersionByte and GetBCSVersionByte.
        /// </summary>
        public string GetBCDVersion()
        {
            return strVersion;
        }
        
        private string strVersion="V2.01";

        /// <summary>
        /// These symbology getters, and the setters in SETCODEx, map one to one onto the uppercase
        /// BCS names.
        /// </summary>
        public bool GetUPCA()
        {
            return BCS.GETUPCA();
        }

        public bool GetUPCE()
        {
            return BCS.GETUPCE();
        }

        public bool GetUPCE1 ()
        {
            return BCS.GETUPCE1 ();
        }

        public bool GetEAN8 ()
        {
            return BCS.GETEAN8 ();
        }

        public bool GetEAN13()
        {
            return BCS.GETEAN13();
        }

        public bool GetBooklandEAN()
        {
            return BCS.GETBooklandEAN();
        }

        public bool GetCouponCode()
        {
            return BCS.GETCouponCode ();
        }

        public bool GetCode128 ()
        {
            return BCS.GETCode128 ();
        }

        public bool GetUCCEAN128 ()
        {
            return BCS.GETUCCEAN128 ();
        }

        public bool GetISBT128()
        {
            return BCS.GETISBT128();
        }

        public bool GetCode39 ()
        {
            return BCS.GETCode39();
        }

        public bool GetTriopticCode39 ()
        {
            return BCS.GETTriopticCode39 ();
        }

        public bool GetCode93 ()
        {
            return BCS.GETCode93();
        }

        public bool GetCode11 ()
        {
            return BCS.GETCode11 ();
        }

        public bool GetInterleaved2of5 ()
        {
            return BCS.GETInterleaved2of5();
        }

        public bool GetDiscrete2of5 ()
        {
            return BCS.GETDiscrete2of5();
        }

        public bool GetChinese2of5 ()
        {
            return BCS.GETChinese2of5 ();
        }

        public bool GetCodabar()
        {
            return BCS.GETCodabar ();
        }

        public bool GetMSI()
        {
            return BCS.GETMSI();
        }

        public bool GetRSS14 ()
        {
            return BCS.GETRSS14();
        }

        public bool GetRSSLimited ()
        {
            return BCS.GETRSSLimited();
        }

        public bool GetRSSExpanded ()
        {
            return BCS.GETRSSExpanded();
        }

        #region      SETCODEx

        public void SetUPCA (bool state)
        {
            BCS.SETUPCA(state);
        }

        public void SetUPCE (bool state)
        {
            BCS.SETUPCE(state);
        }

        public void SetUPCE1 (bool state)
        {
            BCS.SETUPCE1(state);
        }

        public void SetEAN8 (bool state)
        {
            BCS.SETEAN8(state);
        }

        public void SetEAN13 (bool state)
        {
            BCS.SETEAN13(state);
        }

        public void SetBooklandEAN (bool state)
        {
            BCS.SETBooklandEAN(state);
        }

        public void SetCouponCode (bool state)
        {
            BCS.SETCouponCode(state);
        }

        public void SetCode128 (bool state)
        {
            BCS.SETCode128(state);
        }

        public void SetUCCEAN128 (bool state)
        {
            BCS.SETUCCEAN128(state);
        }

        public void  SetISBT128(bool state)
        {
            BCS.SETISBT128(state);
        }
	
        public void  SetCode39(bool state)
        {
            BCS.SETCode39(state);
        }	

        public void  SetTriopticCode39(bool state)
        {
            BCS.SETTriopticCode39(state);
        }	

        public void  SetCode93(bool state)
        {
            BCS.SETCode93(state);
        }	

        public void  SetCode11(bool state)
        {
            BCS.SETCode11(state);
        }
	
        public void  SetInterleaved2of5(bool state)
        {
            BCS.SETInterleaved2of5(state);
        }

	
        public void  SetDiscrete2of5(bool state)
        {
            BCS.SETDiscrete2of5(state);
        }

        public void  SetChinese2of5(bool state)
        {
            BCS.SETChinese2of5(state);
        }

        public void  SetCodabar(bool state)
        {
            BCS.SETCodabar(state);
        }	

        public void  SetMSI(bool state)
        {
            BCS.SETMSI(state);
        }

        public void  SetRSS14(bool state)
        {
            BCS.SETRSS14(state);
        }

        public void  SetRSSLimited(bool state)
        {
            BCS.SETRSSLimited(state);
        }

        public void  SetRSSExpanded(bool state)
        {
            BCS.SETRSSExpanded(state);
        }
        #endregion SETCODEx


        /// <summary>
        /// Returns the BCS start result directly; StopBarcodeScan reports nothing.
        /// </summary>
        public bool StartBarcodeScan()
        {
            return BCS.BCS_StartBarcodeScan();
        }

        public void StopBarcodeScan()
        {
            BCS.BCS_StopBarcodeScan();
        }
	
        public void AppControlBarcode(byte OnOff)
        {
            BCS.BCS_AppControlBarcode(OnOff);
        } 

        public bool GetSoftwareHandshaking()
        {
            return BCS.BCS_GetSoftwareHandshaking();
        }

        public bool GetPacketFormat()
        {
            return BCS.BCS_GetPacketFormat();
        }

        public void SetSoftwareHandshaking(bool state)
        {
            BCS.BCS_SetSoftwareHandshaking(state);
        }

        public void SetPacketFormat(bool state)
        {
            BCS.BCS_SetPacketFormat(state);
        }
	
        public byte[] GetBuffer()
        {
            return BCS.BCS_GetBuffer();
        }

        /// <summary>
        /// Open and close results come straight from BCS.
        /// </summary>
        public bool InitBarcode()
        {
            return BCS.BCS_InitBarcode();
        }

        public bool CloseBarcode()
        {
            return BCS.BCS_CloseBarcode();
        }


        /// <summary>
        /// The local strBarcodeData shadows the field of the same name, so the value name
        /// "BarcodeData" is reached through this. The value is deleted right after it is read, so
        /// each stored scan is returned once. bReturn keeps only the delete status.
        /// </summary>
        public string GetBarcodeData()
        {
            string strBarcodeData=null;

            bReturn = reg.GetValue(this.strBarcodeKey,this.strBarcodeData,ref strBarcodeData);
            bReturn = reg.DeleteValue( this.strBarcodeKey,this.strBarcodeData);

            return strBarcodeData;
        }

        /// <summary>
        /// Same read-then-delete pattern for BarcodeType; the delete runs even if the read failed.
        /// </summary>
        public string GetBarcodeType()
        {
            string strBarcodeType=null;

            bReturn = reg.GetValue(this.strBarcodeKey,this.strBarcodeType,ref strBarcodeType);
            bReturn = reg.DeleteValue( this.strBarcodeKey,this.strBarcodeType);

            return strBarcodeType;
        }


        /// <summary>
        /// The key-mode getters and setters below return BCS results unchanged.
        /// </summary>
        public bool GetFnKey()
        {  
            return BCS.BCS_GetFnKey();
        }

        public bool SetFnKey(bool fnOnOff)
        {  
            return BCS.BCS_SetFnKey(fnOnOff);
        }

        public byte GetAlphaKey()
        {  
            return BCS.BCS_GetAlphaKey();
        }

        public byte GetFN1Key()
        {  
            return BCS.BCS_GetFN1Key();
        }

        public byte GetFN2Key()
        {  
            return BCS.BCS_GetFN2Key();
        }

        public byte GetShiftKey()
        {  
            return BCS.BCS_GetShiftKey();
        }

        public byte GetNumberMode()
        {  
            return BCS.BCS_GetNumberMode();
        }

        public bool SetNumberMode()
        {  
            return BCS.BCS_SetNumberMode();
        }

        public byte GetAlphaMode()
        {  
            return BCS.BCS_GetAlphaMode();
        }

        public bool SetAlphaMode(byte  keymode)
        {  
            return BCS.BCS_SetAlphaMode(keymode);
        }

        public byte GetFuncMode()
        {  
            return BCS.BCS_GetFuncMode();
        }

        public bool SetFuncMode(byte keymode)
        {  
            return BCS.BCS_SetFuncMode(keymode);
        }

        public byte GetFunc1Mode()
        {  
            return BCS.BCS_GetFunc1Mode();
        }

        public bool SetFunc1Mode(byte keymode)
        {  
            return BCS.BCS_SetFunc1Mode(keymode);
        }

        public byte GetEnableAlphaStatus()
        {
            return BCS.BCS_GetEnableAlphaStatus();
        }

        public bool EnableAlphaKey(byte byValue)
        {
            return BCS.BCS_EnableAlphaKey(byValue);
        }

        public byte GetEnableFuncStatus()
        {  
            return BCS.BCS_GetEnableFuncStatus();
        }

        public bool EnableFuncKey(byte byValue)
        {  
            return BCS.BCS_EnableFuncKey(byValue);
        }

        public byte GetEnableFunc1Status()
        {  
            return BCS.BCS_GetEnableFunc1Status();
        }

        public bool EnableFunc1Key(byte byValue)
        {  
            return BCS.BCS_EnableFunc1Key(byValue);
        }

        public byte GetCodeIDCharacter()
        {  
            return BCS.BCS_GetCodeIDCharacter();
        }

        public void SetCodeIDCharacter(byte state)
        {  
            BCS.BCS_SetCodeIDCharacter(state);
        }

        public byte GetVibrator()
        {  
            return BCS.BCS_GetVibrator();
        }

        public bool SetVibrator(byte byVibrate)
        {  
            return BCS.BCS_SetVibrator(byVibrate);
        }

        /// <summary>
        /// The window handle is passed as a 32-bit UInt32 value.
        /// </summary>
        public bool RegAPHandle(UInt32 hwndAP)
        {  
            return BCS.BCS_RegAPHandle(hwndAP);
        }

        public bool DeregAPHandle()
        {  
            return BCS.BCS_DeregAPHandle();
        }

        public void DisableSpecialKey(bool keystatus)
        {  
            BCS.BCS_DisableSpecialKey(keystatus);
        }

        public bool SetScreenRotation(byte byEnable)
        {  
            return BCS.BCS_SetScreenRotation(byEnable);
        }

        public bool SetKBLock(byte byEnable)
        {  
            return BCS.BCS_SetKBLock(byEnable);
        }

        public void SetBlueToothOnOff(bool OnOffBT)
        {  
            BCS.BCS_SetBlueToothOnOff(OnOffBT);
        }

        /// <summary>
        /// Both resets forward to BCS, and nothing else is done here first.
        /// </summary>
        public void WarmReset()
        {  
            BCS.BCS_WarmReset();
        }

        public void ColdReset()
        {  
            BCS.BCS_ColdReset();
        }

        /// <summary>
        /// Exception type nested in CBScanner that carries only a message.
        /// </summary>
        public class CBScannerException : ApplicationException
        {
            //Custom exception
            public CBScannerException(string aMessage) :base(aMessage) 
            {
            }
        }
    }
    #endregion CBScanner

    /// <summary>
    /// Copies the four fields of a Windows CE Forms Message into an EventArgs so they can travel
    /// through an event. Message is a struct passed by value, so setting Result here does not
    /// change the original message.
    /// </summary>
    internal class MessageEventArgs : EventArgs
    {
        private int msg;
        public int Msg
        {
            get { return msg;} 
            set { msg = value; }
        }

        private IntPtr wParam;
        public IntPtr WParam
        {
            get { return wParam;} 
            set { wParam = value; }
        }

        private IntPtr lParam;
        public IntPtr LParam
        {
            get { return lParam;} 
            set { lParam = value; }
        }

        private IntPtr result;
        public IntPtr Result
        {
            get { return result;} 
            set { result = value; }
        }

        /// <summary>
        /// The parameter msg shadows the field, so this.msg names the field and msg.Msg reads the
        /// struct.
        /// </summary>
        public MessageEventArgs(Microsoft.WindowsCE.Forms.Message msg)
        {
            this.msg = msg.Msg;
            this.wParam = msg.WParam;
            this.lParam = msg.LParam;
            this.result = msg.Result;
        }
    }
    ///////////////////////////////////////////////////////////////////////////////////////////
    public class PortAccess
    {
        /// <summary>
        /// Binds Output to the Out32 export of inpout32.dll, passing the address and value as ints.
        /// SetLastError is not set, so failures cannot be read through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("inpout32.dll", EntryPoint="Out32")]
        public static extern void Output(int adress, int value);
    }
}
