/*
 * Wraps a native barcode decoder library, PM_DecodeApi.dll, for .NET Compact Framework code and
 * turns its window-message notifications into .NET events. Nearly every setting goes through the
 * generic DecodeApiSet or DecodeApiGet calls. Each one is addressed by a packed index, where the
 * group number sits in bits 16 and up and the item number sits in the low 16 bits. The constructor
 * initializes the library, runs OEM setup and hands the handle of a hidden CScanMsgWnd to the
 * library as the result target. That window's WndProc then calls CallScanMsgEventHandle or
 * CallImageMsgEventHandle, which read the decode result into unmanaged memory, marshal it and
 * raise OnScanned or OnImage. Close switches the result type and shuts the library down.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace DecodeApi.net
{
  /// <summary>
  /// Every extern here is static, so all instances share the native library's single global state.
  /// Constructing a second instance calls DecodeApiInit again and points the result target at that
  /// instance's own message window.
  /// </summary>
  public class CDecodeApi
  {
    /// <summary>
    /// Passed unchanged as the dwSize argument for every string setting. Each caller-supplied char
    /// buffer is described to the native side as this size, whatever its real length.
    /// </summary>
    public const int MAX_PATH = 260;
    /// <summary>For internal use only.</summary>
    internal CDecodeApi.CScanMsgWnd scanMsgWnd;
    /// <summary>
    /// Holds the value DecodeApiInit returned in the constructor. It is true only when the native
    /// library reported a successful initialization.
    /// </summary>
    public bool bDecodeApi;
    /// <summary>
    /// Holds the last decode result marshalled by CallScanMsgEventHandle. It is overwritten on
    /// every WM_DECODE_DONE message, whether or not anyone handles OnScanned.
    /// </summary>
    public CDecodeApi.DECODE_RESULT m_decodeResult;

    /// <summary>
    /// Native start-up call. The constructor stores its result in bDecodeApi and runs the
    /// configuration steps only when it returns true.
    /// </summary>
    [DllImport("PM_DecodeApi.dll")]
    public static extern bool DecodeApiInit();

    /// <summary>
    /// Native shutdown call. Close uses it, and so does the constructor when initialization fails.
    /// </summary>
    [DllImport("PM_DecodeApi.dll")]
    public static extern bool DecodeApiDeinit();

    /// <summary>
    /// Generic setter. dwApiIndex is a packed group and item index such as
    /// DECODEAPI_CONFIG_TRIGGER_MODE. Structures and strings travel through pBuffer with their size
    /// in dwSize. Scalar settings travel in dwNumber, with IntPtr.Zero and 0 passed for the buffer.
    /// </summary>
    [DllImport("PM_DecodeApi.dll")]
    public static extern uint DecodeApiSet(
      uint dwApiIndex,
      IntPtr pBuffer,
      uint dwSize,
      uint dwNumber);

    /// <summary>
    /// Generic getter matching DecodeApiSet. Scalar results come back through pdwNumber. Structure
    /// and string results are written into pBuffer, whose size is given in dwSize, and wrappers
    /// that read structures pass a null pdwNumber.
    /// </summary>
    [DllImport("PM_DecodeApi.dll")]
    public static extern unsafe uint DecodeApiGet(
      uint dwApiIndex,
      IntPtr pBuffer,
      uint dwSize,
      uint dwNumber,
      uint* pdwNumber);

    /// <summary>
    /// Per-symbology setter. symIndex is a BAR_TYPE value, propIndex is a PROP_TYPE value, and n
    /// carries the scalar, such as an enable flag, a packed min/max or a local property index.
    /// </summary>
    [DllImport("PM_DecodeApi.dll")]
    public static extern uint aDecodeSetSymProp(
      uint symIndex,
      uint propIndex,
      IntPtr p,
      uint n);

    /// <summary>
    /// Per-symbology getter. The wrappers below pass a buffer through p for names, use n as a
    /// sub-index for local properties, and receive scalars through pn.
    /// </summary>
    [DllImport("PM_DecodeApi.dll")]
    public static extern unsafe uint aDecodeGetSymProp(
      uint symIndex,
      uint propIndex,
      IntPtr p,
      uint n,
      uint* pn);

    /// <summary>
    /// Batch form that takes a pointer to an array of n SYM_PROP entries, each pairing a property
    /// index with a string area and a number; keepGoing is passed to the library unchanged.
    /// </summary>
    [DllImport("PM_DecodeApi.dll")]
    public static extern unsafe uint aDecodeSetSymProps(
      CDecodeApi.SYM_PROP* pSymPropTable,
      int n,
      uint keepGoing);

    /// <summary>
    /// Batch read counterpart of aDecodeSetSymProps, using the same SYM_PROP table layout and
    /// argument order.
    /// </summary>
    [DllImport("PM_DecodeApi.dll")]
    public static extern unsafe uint aDecodeGetSymProps(
      CDecodeApi.SYM_PROP* pSymPropTable,
      int n,
      uint keepGoing);

    /// <summary>
    /// Builds a device-independent bitmap from the header, palette and pixel pointers in a
    /// BMP_FORMAT for an image w by h. It returns the native pointer as an IntPtr.
    /// </summary>
    [DllImport("PM_DecodeApi.dll")]
    public static extern unsafe IntPtr aDecodeImageCreateDib(
      CDecodeApi.BMP_FORMAT* pBmpFromat,
      int w,
      int h);

    /// <summary>
    /// Native call with the same five-argument shape as DecodeApiGet.
    /// aDecodeImageDestroyDibBMPFORMAT passes all five arguments through unchanged.
    /// </summary>
    [DllImport("PM_DecodeApi.dll")]
    public static extern unsafe uint aDecodeImageDestroyDib(
      uint dwApiIndex,
      IntPtr p1,
      IntPtr p2,
      uint n,
      uint* pn);

    /// <summary>
    /// Raised by CallScanMsgEventHandle with the decoded text, a constant 1, the symbology type
    /// from the result and the error code taken from the message's LParam.
    /// </summary>
    public event ScannerEventHandler OnScanned;
    
    /// <summary>
    /// Raised by CallImageMsgEventHandle with a constant 1 and the LParam error code. No image data
    /// is passed with it.
    /// </summary>
    public event ImageEventHandler OnImage;

    /// <summary>
    /// Runs on the message window's thread for each WM_DECODE_DONE message. It sizes an unmanaged
    /// block to the marshaled DECODE_RESULT and asks the library to fill it through
    /// aDecodeGetResult. It then copies the block into m_decodeResult and raises OnScanned. The
    /// return value of aDecodeGetResult is not examined, so the event fires with whatever the block
    /// holds.
    /// </summary>
    public void CallScanMsgEventHandle(int err)
    {
        // Marshal.SizeOf gives the unmanaged size, including the inline ByValTStr arrays, not the
        // managed size. aDecodeGetResult computes the same number for dwSize, so the block and the
        // size the library is told always agree.
        int sz = Marshal.SizeOf(typeof(CDecodeApi.DECODE_RESULT));
        // The finally block frees this block even when marshalling or an OnScanned handler throws,
        // so an exception out of a handler still reaches the caller without leaking memory.
        IntPtr m = Marshal.AllocHGlobal(sz);
        try
        {
            this.aDecodeGetResult(m);
            string barValue = "";

            // PtrToStructure copies every field into a new managed struct. The ByValTStr strings
            // are read only up to their first null character, so this copy stays valid after the
            // block is freed.
            this.m_decodeResult = (CDecodeApi.DECODE_RESULT)Marshal.PtrToStructure(m, typeof(CDecodeApi.DECODE_RESULT));
            barValue = this.m_decodeResult.wcsDecodeValue;
          
            // With no subscriber the result is still stored in m_decodeResult, so it can be read
            // afterwards without handling the event.
            if (this.OnScanned != null)
               this.OnScanned.Invoke(barValue, 1U, this.m_decodeResult.dwSymType, err);
        }
        finally
        {
           Marshal.FreeHGlobal(m);
        }
    }

    /// <summary>
    /// Runs for each WM_IMAGE message. It forwards only the LParam error code, and does nothing
    /// when nobody has subscribed to OnImage.
    /// </summary>
    public void CallImageMsgEventHandle(int err)
    {
      if (this.OnImage == null)
        return;
      this.OnImage.Invoke(1U, err);
    }

    /// <summary>
    /// Four pointer and size pairs describing, in order, a bitmap file header, a bitmap info
    /// header, the palette entries and the pixel data. It is passed by pointer to
    /// aDecodeImageCreateDib.
    /// </summary>
    public struct BMP_FORMAT
    {
      /// <summary>
      /// Each raw byte pointer is followed by its length in the next field. The native side reads
      /// the struct in this declared order, so fields must not be reordered.
      /// </summary>
      public unsafe byte* pBitmapFileHeader;
      public uint uBitmapFileHeaderSize;
      public unsafe byte* pBitmapInfoHeader;
      public uint uBitmapInfoHeaderSize;
      public unsafe byte* pRgbQuad;
      public uint uRgbQuadSize;
      public unsafe byte* pImageData;
      public uint uImageDataSize;
    }

    /// <summary>
    /// Mirrors the native decode result that aDecodeGetResult writes, field for field. Every offset
    /// depends on this order and on the SizeConst counts, so changing any field shifts all the
    /// later ones and misreads the native data.
    /// </summary>
    public struct DECODE_RESULT
    {
      /// <summary>
      /// ByValTStr embeds a fixed array of 260 characters inline. OnScanned receives this field as
      /// the decoded text.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string wcsDecodeValue;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string wcsSymName;
      /// <summary>
      /// These single characters sit inline between the larger fields, and their marshaled width
      /// affects the offsets of dwSymType and the fields after it.
      /// </summary>
      public char wcSymId;
      /// <summary>
      /// Compared against BAR_TYPE values and passed as the third OnScanned argument.
      /// </summary>
      public uint dwSymType;
      public char wcLetter;
      public char wcModifier;
      /// <summary>
      /// A separate length reported by the library. The marshalled string is cut at its first null,
      /// so its length can differ from this value.
      /// </summary>
      public uint dwDecodeLength;
      /// <summary>
      /// A larger inline text area of 3900 characters. It accounts for most of the struct's
      /// marshaled size.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3900)]
      public string wcsDecodeValueEx;
      public uint dwDecodeTimeMillisecond;
    }

    /// <summary>
    /// Read-only engine description filled by aDecodeGetEngineConfig. Its 17 uint fields give a
    /// marshaled size of 68 bytes, and that size is passed as dwSize.
    /// </summary>
    public struct ENGINE_CONFIG
    {
      public uint dwIlluminationType;
      public uint dwLedControlMode;
      public uint dwPixelFrequency;
      public uint dwEngineId;
      public uint dwFirmwareCksum;
      public uint dwFirmwareVersion;
      public uint dwAimerCenterX;
      public uint dwAimerCenterY;
      public uint dwEngineSensorID;
      public uint dwEngineID;
      public uint dwImagerRows;
      public uint dwImagerCols;
      public uint dwBitsPerPixel;
      public uint dwRotation;
      public uint dwAimerXoffset;
      public uint dwAimerYoffset;
      public uint dwYDepth;
    }

    /// <summary>
    /// Four uints, 16 bytes when marshalled. It is used with aDecodeSetExposureSettings and
    /// aDecodeGetExposureSettings, which pass that size.
    /// </summary>
    public struct EXPOSURE_SETTINGS
    {
      public uint dwMaxExposure;
      public uint dwMaxGain;
      public uint dwTargetWhite;
      public uint dwTargetWhiteWindow;
    }

    /// <summary>
    /// Implicit values 0 to 3, with 0 for the disabled state.
    /// </summary>
    public enum OCRFONT
    {
      DCD_OCRFONT_DISABLED,
      DCD_OCRFONT_A,
      DCD_OCRFONT_B,
      DCD_OCRFONT_MONEY,
    }

    /// <summary>
    /// Four inline 260-character strings used with the OCR settings calls. Marshal.SizeOf of this
    /// type is the dwSize both OCR wrappers send.
    /// </summary>
    public struct OCR_PROP
    {
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string wcsTemplate;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string wcsGroupG;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string wcsGroupH;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string wcsCheckChar;
    }

    /// <summary>
    /// Selects which symbology property aDecodeSetSymProp and aDecodeGetSymProp address. The
    /// numeric values are part of the native interface and must stay as declared.
    /// </summary>
    public enum PROP_TYPE : uint
    {
      DCD_PROP_NIL = 0,
      DCD_PROP_COUNT = 1,
      DCD_PROP_ENABLE = 2,
      DCD_PROP_ENABLE_ALL = 3,
      DCD_PROP_NAME = 4,
      DCD_PROP_MIN_MAX_ENABLE = 5,
      DCD_PROP_MIN_MAX = 6,
      DCD_PROP_DEFAULT_MIN_MAX = 7,
      DCD_PROP_SEND_SYMID_ENABLE = 8,
      DCD_PROP_SYMID = 9,
      DCD_PROP_LOCAL_PROP_COUNT = 10, // 0x0000000A
      DCD_PROP_LOCAL_PROP_NAME = 11, // 0x0000000B
      DCD_PROP_LOCAL_PROP_ENABLE = 12, // 0x0000000C
      DCD_PROP_REDUNDANCY = 13, // 0x0000000D
    }

    /// <summary>
    /// Four unsigned edges, 16 bytes when marshalled. It is exchanged through
    /// aDecodeSetCenterWindowRect and aDecodeGetCenterWindowRect.
    /// </summary>
    public struct RECT
    {
      public uint left;
      public uint top;
      public uint right;
      public uint bottom;
    }

    /// <summary>
    /// One entry of the table used by aDecodeSetSymProps and aDecodeGetSymProps. Each entry has a
    /// property index, a fixed string area and a scalar number.
    /// </summary>
    public struct SYM_PROP
    {
      public uint dwSymPropIndex;
      public CDecodeApi.SYM_PROP.a wcsString;
      public uint dwNumber;

      /// <summary>
      /// Size = 520 makes this struct 520 bytes although it declares a single char, which is room
      /// for 260 two-byte characters. The text is reached through the address of FixedElementField.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, Size = 520)]
      public struct a
      {
        public char FixedElementField;
      }
    }

    /// <summary>
    /// Symbology identifiers sent as symIndex and returned in DECODE_RESULT.dwSymType. DCD_SYM_NIL
    /// (0) also ends each symbology table below, so no real symbology may use 0. DCD_SYM_LAST (66)
    /// is one past the last real entry.
    /// </summary>
    public enum BAR_TYPE : uint
    {
      DCD_SYM_NIL = 0,
      DCD_SYM_AIRLINE_2OF5_13_DIGIT = 1,
      DCD_SYM_AIRLINE_2OF5_15_DIGIT = 2,
      DCD_SYM_AZTEC = 3,
      DCD_SYM_AUSTRALIAN_POSTAL = 4,
      DCD_SYM_BOOKLAND_EAN = 5,
      DCD_SYM_BPO = 6,
      DCD_SYM_CANPOST = 7,
      DCD_SYM_CHINAPOST = 8,
      DCD_SYM_CHINESE_2OF5 = 9,
      DCD_SYM_CODABAR = 10, // 0x0000000A
      DCD_SYM_CODABLOCK = 11, // 0x0000000B
      DCD_SYM_CODE11 = 12, // 0x0000000C
      DCD_SYM_CODE128 = 13, // 0x0000000D
      DCD_SYM_CODE16K = 14, // 0x0000000E
      DCD_SYM_CODE32 = 15, // 0x0000000F
      DCD_SYM_CODE39 = 16, // 0x00000010
      DCD_SYM_CODE49 = 17, // 0x00000011
      DCD_SYM_CODE93 = 18, // 0x00000012
      DCD_SYM_COMPOSITE = 19, // 0x00000013
      DCD_SYM_COUPON_CODE = 20, // 0x00000014
      DCD_SYM_DATAMATRIX = 21, // 0x00000015
      DCD_SYM_DISCRETE_2OF5 = 22, // 0x00000016
      DCD_SYM_DUTCH_POSTAL = 23, // 0x00000017
      DCD_SYM_EAN128 = 24, // 0x00000018
      DCD_SYM_EAN13 = 25, // 0x00000019
      DCD_SYM_EAN8 = 26, // 0x0000001A
      DCD_SYM_GS1_DATABAR_14 = 27, // 0x0000001B
      DCD_SYM_GS1_DATABAR_EXPANDED = 28, // 0x0000001C
      DCD_SYM_GS1_DATABAR_LIMITED = 29, // 0x0000001D
      DCD_SYM_HONGKONG_2OF5 = 30, // 0x0000001E
      DCD_SYM_IATA_2OF5 = 31, // 0x0000001F
      DCD_SYM_IDTAG = 32, // 0x00000020
      DCD_SYM_INTERLEAVED_2OF5 = 33, // 0x00000021
      DCD_SYM_ISBT128 = 34, // 0x00000022
      DCD_SYM_JAPANESE_POSTAL = 35, // 0x00000023
      DCD_SYM_KOREAN_POSTAL = 36, // 0x00000024
      DCD_SYM_MATRIX_2OF5 = 37, // 0x00000025
      DCD_SYM_MAXICODE = 38, // 0x00000026
      DCD_SYM_MESA = 39, // 0x00000027
      DCD_SYM_MICRO_PDF417 = 40, // 0x00000028
      DCD_SYM_MICRO_QR = 41, // 0x00000029
      DCD_SYM_MSI = 42, // 0x0000002A
      DCD_SYM_NEC_2OF5 = 43, // 0x0000002B
      DCD_SYM_OCR = 44, // 0x0000002C
      DCD_SYM_PDF417 = 45, // 0x0000002D
      DCD_SYM_PLESSEY = 46, // 0x0000002E
      DCD_SYM_POSICODE = 47, // 0x0000002F
      DCD_SYM_POST_US4 = 48, // 0x00000030
      DCD_SYM_QR = 49, // 0x00000031
      DCD_SYM_STRAIGHT_2OF5 = 50, // 0x00000032
      DCD_SYM_STANDARD_2OF5 = 51, // 0x00000033
      DCD_SYM_TELEPEN = 52, // 0x00000034
      DCD_SYM_TLCODE39 = 53, // 0x00000035
      DCD_SYM_TRIOPTIC = 54, // 0x00000036
      DCD_SYM_UK_POSTAL = 55, // 0x00000037
      DCD_SYM_UPCA = 56, // 0x00000038
      DCD_SYM_UPCE = 57, // 0x00000039
      DCD_SYM_UPCE1 = 58, // 0x0000003A
      DCD_SYM_US_PLANET = 59, // 0x0000003B
      DCD_SYM_US_POSTNET = 60, // 0x0000003C
      DCD_SYM_USPS_4CB = 61, // 0x0000003D
      DCD_SYM_RSS = 62, // 0x0000003E
      DCD_SYM_LABEL = 63, // 0x0000003F
      DCD_SYM_HANXIN = 64, // 0x00000040
      DCD_SYM_GRIDMATRIX = 65, // 0x00000041
      DCD_SYM_LAST = 66, // 0x00000042
    }

    /// <summary>
    /// A hidden Compact Framework MessageWindow. The constructor passes its Hwnd to the library as
    /// the result target, and this class turns the library's posted messages into calls on the
    /// owning CDecodeApi.
    /// </summary>
    internal class CScanMsgWnd : MessageWindow
    {
        /// <summary>
        /// Back reference to the owning instance, whose handler methods WndProc calls.
        /// </summary>
        private CDecodeApi _scanclass;

        /// <param name="scannerClass">Instance of the scanner class</param>
        public CScanMsgWnd(CDecodeApi scannerClass)
        {
            _scanclass = scannerClass;
        }

        /// <summary>
        /// Override MessageWindow.WndProc function
        /// </summary>
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            // Only WM_DECODE_DONE and WM_IMAGE are acted on. Any other message goes straight to
            // the base handler.
            switch (m.Msg)
            {
                case WM_DECODE_DONE:
                    {
                        // LParam carries the error code. Converting it to int and back to an
                        // IntPtr, then calling ToInt32, yields that 32-bit value for the handler.
                        _scanclass.CallScanMsgEventHandle(((IntPtr)(int)m.LParam).ToInt32());
                        break;
                    }
                case WM_IMAGE:
                    {
                        _scanclass.CallImageMsgEventHandle(((IntPtr)(int)m.LParam).ToInt32());
                        break;
                    }
            }

            // The base handler runs for every message, including the two handled above, after the
            // scanner callbacks have returned.
            base.WndProc(ref m);
        }
    }

    /// <summary>
    /// 2147418112 is 0x7FFF0000, which selects the group number in an API index. For example,
    /// DECODEAPI_CONFIG_TRIGGER_MODE is 196621, which is 0x0003000D: group 3 (CONFIG) and item 13
    /// (TRIGGER_MODE).
    /// </summary>
    public const uint DECODEAPI_MAJORI_MASK = 2147418112;
    /// <summary>
    /// 65535 is 0xFFFF, the item part of an index. The next two masks split it into its high byte
    /// (0xFF00) and its low byte (0xFF).
    /// </summary>
    public const uint DECODEAPI_MINORI_MASK = 65535;
    public const uint DECODEAPI_SYMI_MASK = 65280;
    public const uint DECODEAPI_PROPI_MASK = 255;
    /// <summary>
    /// Group numbers 1 to 5, with LAST (6) one past the end. Each group's base constant below is
    /// the group number shifted left by 16.
    /// </summary>
    public const uint DECODEAPI_MAJORI_ERROR = 1;
    public const uint DECODEAPI_MAJORI_INFO = 2;
    public const uint DECODEAPI_MAJORI_CONFIG = 3;
    public const uint DECODEAPI_MAJORI_IMAGE = 4;
    public const uint DECODEAPI_MAJORI_SYMPROP = 5;
    public const uint DECODEAPI_MAJORI_LAST = 6;
    /// <summary>
    /// 65536 is 1 &lt;&lt; 16, the ERROR group base. Adding an ERRORI item gives the full index,
    /// for example 65536 + 1 = 65537 for DECODEAPI_ERROR_LAST_ERRNO.
    /// </summary>
    public const uint DECODEAPI_ERROR = 65536;
    public const uint DECODEAPI_ERRORI_LAST_ERRNO = 1;
    public const uint DECODEAPI_ERRORI_MESSAGE = 2;
    public const uint DECODEAPI_ERRORI_LAST = 3;
    public const uint DECODEAPI_ERROR_LAST_ERRNO = 65537;
    public const uint DECODEAPI_ERROR_MESSAGE = 65538;
    /// <summary>
    /// 131072 is 2 &lt;&lt; 16, the INFO group base. Each DECODEAPI_INFO_* value below is this base
    /// plus the matching INFOI item.
    /// </summary>
    public const uint DECODEAPI_INFO = 131072;
    public const uint DECODEAPI_INFOI_COUNT = 0;
    public const uint DECODEAPI_INFOI_MODULE_TYPE = 1;
    public const uint DECODEAPI_INFOI_MODULE_NAME = 2;
    public const uint DECODEAPI_INFOI_MODULE_VERSION = 3;
    public const uint DECODEAPI_INFOI_DRIVER_VERSION = 4;
    public const uint DECODEAPI_INFOI_SUPPORT_2D = 5;
    public const uint DECODEAPI_INFOI_API_VERSION = 6;
    public const uint DECODEAPI_INFOI_LAST = 7;
    public const uint DECODEAPI_INFO_MODULE_TYPE = 131073;
    public const uint DECODEAPI_INFO_MODULE_NAME = 131074;
    public const uint DECODEAPI_INFO_MODULE_VERSION = 131075;
    public const uint DECODEAPI_INFO_DRIVER_VERSION = 131076;
    public const uint DECODEAPI_INFO_SUPPORT_2D = 131077;
    public const uint DECODEAPI_INFO_API_VERSION = 131078;
    /// <summary>
    /// 196608 is 3 &lt;&lt; 16, the CONFIG group base. The CONFIGI items run from 1 to 48, with
    /// LAST (49) one past the end.
    /// </summary>
    public const uint DECODEAPI_CONFIG = 196608;
    public const uint DECODEAPI_CONFIGI_OEM_INIT = 1;
    public const uint DECODEAPI_CONFIGI_DEFAULT_ALL = 2;
    public const uint DECODEAPI_CONFIGI_DECODE_ENABLE = 3;
    public const uint DECODEAPI_CONFIGI_RESULT_TARGET = 4;
    public const uint DECODEAPI_CONFIGI_RESULT_TYPE = 5;
    public const uint DECODEAPI_CONFIGI_RESULT_SYM_ID_ENABLE = 6;
    public const uint DECODEAPI_CONFIGI_RESULT = 7;
    public const uint DECODEAPI_CONFIGI_PREFIX_ENABLE = 8;
    public const uint DECODEAPI_CONFIGI_PREFIX = 9;
    public const uint DECODEAPI_CONFIGI_POSTFIX_ENABLE = 10;
    public const uint DECODEAPI_CONFIGI_POSTFIX = 11;
    public const uint DECODEAPI_CONFIGI_TERMINATOR = 12;
    public const uint DECODEAPI_CONFIGI_TRIGGER_MODE = 13;
    public const uint DECODEAPI_CONFIGI_TRIGGER_INTERVAL = 14;
    public const uint DECODEAPI_CONFIGI_TRIGGER_ON = 15;
    public const uint DECODEAPI_CONFIGI_TRIGGER_ENABLE = 16;
    public const uint DECODEAPI_CONFIGI_TRIGGER_TIMEOUT = 17;
    public const uint DECODEAPI_CONFIGI_LINEAR_SECURITY_LEVEL = 18;
    public const uint DECODEAPI_CONFIGI_BIDIRECTIONAL_MODE = 19;
    public const uint DECODEAPI_CONFIGI_CENTER_WINDOW_ENABLE = 20;
    public const uint DECODEAPI_CONFIGI_DECODE_MODE = 21;
    public const uint DECODEAPI_CONFIGI_DECODE_DELAY = 22;
    public const uint DECODEAPI_CONFIGI_LIGHT_MODE = 23;
    public const uint DECODEAPI_CONFIGI_AIM_ON = 24;
    public const uint DECODEAPI_CONFIGI_ILLUM_ON = 25;
    public const uint DECODEAPI_CONFIGI_ENGINE_CONFIG = 26;
    public const uint DECODEAPI_CONFIGI_LED_ENABLE = 27;
    public const uint DECODEAPI_CONFIGI_BEEP_ENABLE = 28;
    public const uint DECODEAPI_CONFIGI_BEEP_SCALE = 29;
    public const uint DECODEAPI_CONFIGI_BEEP_SUCCESS_FILE = 30;
    public const uint DECODEAPI_CONFIGI_BEEP_FAIL_FILE = 31;
    public const uint DECODEAPI_CONFIGI_VIBRATOR_ENABLE = 32;
    public const uint DECODEAPI_CONFIGI_VIBRATOR_SUCCESS_INTERVAL = 33;
    public const uint DECODEAPI_CONFIGI_VIBRATOR_FAIL_INTERVAL = 34;
    public const uint DECODEAPI_CONFIGI_REDUNDANCY_LEVEL = 35;
    public const uint DECODEAPI_CONFIGI_SECURITY_LEVEL = 36;
    public const uint DECODEAPI_CONFIGI_BIDIRECTIONAL_REDUNDENCY = 37;
    public const uint DECODEAPI_CONFIGI_STITCHING_ENABLE = 38;
    public const uint DECODEAPI_CONFIGI_STITCHING_LEVEL = 39;
    public const uint DECODEAPI_CONFIGI_ALLOW_NON_PROPORTIONAL = 40;
    public const uint DECODEAPI_CONFIGI_ROUNDING_UNCERTAINTY_LEVEL = 41;
    public const uint DECODEAPI_CONFIGI_CLOCK_MODE_24MHZ = 42;
    public const uint DECODEAPI_CONFIGI_EXPOSURE_SETTINGS = 43;
    public const uint DECODEAPI_CONFIGI_OCR_SETTINGS = 44;
    public const uint DECODEAPI_CONFIGI_INVERSE1DMODE = 45;
    public const uint DECODEAPI_CONFIGI_POWERSAVEMODE = 46;
    public const uint DECODEAPI_CONFIGI_POWERSAVETIMEOUT = 47;
    public const uint DECODEAPI_CONFIGI_CENTERWINDOWRECT = 48;
    public const uint DECODEAPI_CONFIGI_LAST = 49;
    /// <summary>
    /// Each full CONFIG index equals 196608 plus its CONFIGI item. For example, DECODE_ENABLE is
    /// 196608 + 3 = 196611, so new entries must keep both lists in step.
    /// </summary>
    public const uint DECODEAPI_CONFIG_OEM_INIT = 196609;
    public const uint DECODEAPI_CONFIG_DEFAULT_ALL = 196610;
    public const uint DECODEAPI_CONFIG_DECODE_ENABLE = 196611;
    public const uint DECODEAPI_CONFIG_RESULT_TARGET = 196612;
    /// <summary>
    /// These two lines are declared out of item order, but their values still match the CONFIGI
    /// items: RESULT_TYPE is base + 5 and RESULT_SYM_ID_ENABLE is base + 6.
    /// </summary>
    public const uint DECODEAPI_CONFIG_RESULT_SYM_ID_ENABLE = 196614;
    public const uint DECODEAPI_CONFIG_RESULT_TYPE = 196613;
    public const uint DECODEAPI_CONFIG_RESULT = 196615;
    public const uint DECODEAPI_CONFIG_PREFIX_ENABLE = 196616;
    public const uint DECODEAPI_CONFIG_PREFIX = 196617;
    public const uint DECODEAPI_CONFIG_POSTFIX_ENABLE = 196618;
    public const uint DECODEAPI_CONFIG_POSTFIX = 196619;
    public const uint DECODEAPI_CONFIG_TERMINATOR = 196620;
    public const uint DECODEAPI_CONFIG_TRIGGER_MODE = 196621;
    public const uint DECODEAPI_CONFIG_TRIGGER_INTERVAL = 196622;
    public const uint DECODEAPI_CONFIG_TRIGGER_ON = 196623;
    public const uint DECODEAPI_CONFIG_TRIGGER_ENABLE = 196624;
    public const uint DECODEAPI_CONFIG_TRIGGER_TIMEOUT = 196625;
    public const uint DECODEAPI_CONFIG_LINEAR_SECURITY_LEVEL = 196626;
    public const uint DECODEAPI_CONFIG_BIDIRECTIONAL_MODE = 196627;
    public const uint DECODEAPI_CONFIG_CENTER_WINDOW_ENABLE = 196628;
    public const uint DECODEAPI_CONFIG_DECODE_MODE = 196629;
    public const uint DECODEAPI_CONFIG_DECODE_DELAY = 196630;
    public const uint DECODEAPI_CONFIG_LIGHT_MODE = 196631;
    public const uint DECODEAPI_CONFIG_AIM_ON = 196632;
    public const uint DECODEAPI_CONFIG_ILLUM_ON = 196633;
    public const uint DECODEAPI_CONFIG_ENGINE_CONFIG = 196634;
    public const uint DECODEAPI_CONFIG_LED_ENABLE = 196635;
    public const uint DECODEAPI_CONFIG_BEEP_ENABLE = 196636;
    public const uint DECODEAPI_CONFIG_BEEP_SCALE = 196637;
    public const uint DECODEAPI_CONFIG_BEEP_SUCCESS_FILE = 196638;
    public const uint DECODEAPI_CONFIG_BEEP_FAIL_FILE = 196639;
    public const uint DECODEAPI_CONFIG_VIBRATOR_ENABLE = 196640;
    public const uint DECODEAPI_CONFIG_VIBRATOR_SUCCESS_INTERVAL = 196641;
    public const uint DECODEAPI_CONFIG_VIBRATOR_FAIL_INTERVAL = 196642;
    public const uint DECODEAPI_CONFIG_REDUNDANCY_LEVEL = 196643;
    public const uint DECODEAPI_CONFIG_SECURITY_LEVEL = 196644;
    public const uint DECODEAPI_CONFIG_BIDIRECTIONAL_REDUNDENCY = 196645;
    public const uint DECODEAPI_CONFIG_STITCHING_ENABLE = 196646;
    public const uint DECODEAPI_CONFIG_STITCHING_LEVEL = 196647;
    public const uint DECODEAPI_CONFIG_ALLOW_NON_PROPORTIONAL = 196648;
    public const uint DECODEAPI_CONFIG_ROUNDING_UNCERTAINTY_LEVEL = 196649;
    public const uint DECODEAPI_CONFIG_CLOCK_MODE_24MHZ = 196650;
    public const uint DECODEAPI_CONFIG_EXPOSURE_SETTINGS = 196651;
    public const uint DECODEAPI_CONFIG_OCR_SETTINGS = 196652;
    public const uint DECODEAPI_CONFIG_INVERSE1DMODE = 196653;
    public const uint DECODEAPI_CONFIG_POWERSAVEMODE = 196654;
    public const uint DECODEAPI_CONFIG_POWERSAVETIMEOUT = 196655;
    public const uint DECODEAPI_CONFIG_CENTERWINDOWRECT = 196656;
    /// <summary>
    /// 262144 is 4 &lt;&lt; 16, the IMAGE group base. The IMAGEI items run from 1 to 8, with LAST
    /// (9) one past the end.
    /// </summary>
    public const uint DECODEAPI_IMAGE = 262144;
    public const uint DECODEAPI_IMAGEI_STREAM_INIT = 1;
    public const uint DECODEAPI_IMAGEI_STREAM_START = 2;
    public const uint DECODEAPI_IMAGEI_STREAM_READ = 3;
    public const uint DECODEAPI_IMAGEI_STREAM_STOP = 4;
    public const uint DECODEAPI_IMAGEI_STREAM_WIDTH_HEIGHT = 5;
    public const uint DECODEAPI_IMAGEI_CAPTURE = 6;
    public const uint DECODEAPI_IMAGEI_CAPTURE_WIDTH_HEIGHT = 7;
    public const uint DECODEAPI_IMAGEI_SCANIMAGEMODE = 8;
    public const uint DECODEAPI_IMAGEI_LAST = 9;
    /// <summary>
    /// Full IMAGE indexes, each being 262144 plus the matching IMAGEI item.
    /// </summary>
    public const uint DECODEAPI_IMAGE_STREAM_INIT = 262145;
    public const uint DECODEAPI_IMAGE_STREAM_START = 262146;
    public const uint DECODEAPI_IMAGE_STREAM_READ = 262147;
    public const uint DECODEAPI_IMAGE_STREAM_STOP = 262148;
    public const uint DECODEAPI_IMAGE_STREAM_WIDTH_HEIGHT = 262149;
    public const uint DECODEAPI_IMAGE_CAPTURE = 262150;
    public const uint DECODEAPI_IMAGE_CAPTURE_WIDTH_HEIGHT = 262151;
    public const uint DECODEAPI_IMAGE_SCANIMAGEMODE = 262152;
    /// <summary>
    /// 327680 is 5 &lt;&lt; 16, the base of the SYMPROP group.
    /// </summary>
    public const uint DECODEAPI_SYMPROP = 327680;
    /// <summary>Windows message constant definitions.</summary>
    internal const int WM_USER = 1024;
    /// <summary>
    /// WndProc compares incoming message ids against this value exactly, so it must equal the id
    /// the library posts to the result window.
    /// </summary>
    internal const int WM_DECODE_DONE = 31607;

    /// <summary>Windows message constant definitions.</summary>
    internal const int WM_IMAGE = 31608;
    /// <summary>
    /// Symbologies enabled or disabled as a group for module type 7 by aDecodeSymSetEnableAll. The
    /// 23 real entries are followed by a 0 that stops the loop, which tests for zero rather than
    /// checking the array length. Adding an entry also means raising the declared size, because the
    /// compiler requires the initializer count to match it.
    /// </summary>
    protected uint[] Se955Sym = new uint[24]
    {
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCA,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCE1,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN8,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN13,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_BOOKLAND_EAN,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_ISBT128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE39,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_TRIOPTIC,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE93,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE11,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_DISCRETE_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODABAR,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MSI,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_14,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_LIMITED,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_EXPANDED,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_COUPON_CODE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CHINESE_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MATRIX_2OF5,
      0U
    };
    /// <summary>
    /// Same 23 entries and trailing 0 as Se955Sym. It is used when the module type is 9.
    /// </summary>
    protected uint[] Se655Sym = new uint[24]
    {
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCA,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCE1,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN8,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN13,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_BOOKLAND_EAN,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_ISBT128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE39,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_TRIOPTIC,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE93,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE11,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_DISCRETE_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODABAR,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MSI,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_14,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_LIMITED,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_EXPANDED,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_COUPON_CODE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CHINESE_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MATRIX_2OF5,
      0U
    };
    /// <summary>
    /// 40 symbologies plus a trailing 0 (41 slots), adding postal, stacked and 2D codes to the
    /// linear list. aDecodeSymSetEnableAll uses it when the module type is 8.
    /// </summary>
    protected uint[] Se4500Sym = new uint[41]
    {
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCA,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCE1,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN8,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN13,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_BOOKLAND_EAN,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_ISBT128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE39,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_TRIOPTIC,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE93,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE11,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_DISCRETE_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODABAR,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MSI,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_14,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_LIMITED,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_EXPANDED,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_COUPON_CODE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_US_POSTNET,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_US_PLANET,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UK_POSTAL,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_JAPANESE_POSTAL,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_AUSTRALIAN_POSTAL,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_DUTCH_POSTAL,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_USPS_4CB,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_POST_US4,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_COMPOSITE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_PDF417,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MICRO_PDF417,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_DATAMATRIX,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MAXICODE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_QR,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MICRO_QR,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_AZTEC,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CHINESE_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MATRIX_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_KOREAN_POSTAL,
      0U
    };
    /// <summary>
    /// 50 symbologies plus a trailing 0 (51 slots). aDecodeSymSetEnableAll uses it in the default
    /// case, so it covers module type 0 and any value other than 6 to 10.
    /// </summary>
    protected uint[] It5x00Sym = new uint[51]
    {
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_AZTEC,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODABAR,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE11,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE39,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE49,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE93,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_COMPOSITE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_DATAMATRIX,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN8,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN13,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MAXICODE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MICRO_PDF417,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_OCR,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_PDF417,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_US_POSTNET,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_QR,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_RSS,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCA,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_BPO,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CANPOST,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_AUSTRALIAN_POSTAL,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_IATA_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODABLOCK,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_JAPANESE_POSTAL,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_US_PLANET,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_DUTCH_POSTAL,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MSI,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_TLCODE39,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_TRIOPTIC,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE32,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MATRIX_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_PLESSEY,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CHINAPOST,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_KOREAN_POSTAL,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_TELEPEN,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE16K,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_POSICODE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_USPS_4CB,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_IDTAG,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_ISBT128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_STRAIGHT_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_COUPON_CODE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_LABEL,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_HANXIN,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GRIDMATRIX,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCE1,
      0U
    };
    /// <summary>
    /// 23 symbologies plus a trailing 0, including the airline, Hong Kong and NEC 2-of-5 variants.
    /// It is used when the module type is 6.
    /// </summary>
    protected uint[] IS4813Sym = new uint[24]
    {
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCA,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN8,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN13,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE39,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE93,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODABAR,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MSI,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_PLESSEY,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE11,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MATRIX_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_STANDARD_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_AIRLINE_2OF5_13_DIGIT,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_AIRLINE_2OF5_15_DIGIT,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_HONGKONG_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_NEC_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_TELEPEN,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_TRIOPTIC,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_14,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_LIMITED,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_EXPANDED,
      0U
    };
    /// <summary>
    /// 23 symbologies plus a trailing 0. It is used when the module type is 10.
    /// </summary>
    protected uint[] N4313Sym = new uint[24]
    {
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODABAR,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE39,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_NEC_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE93,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_STRAIGHT_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_IATA_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MATRIX_2OF5,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE11,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CODE128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN128,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_TELEPEN,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCA,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_UPCE,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN13,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_EAN8,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_MSI,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_PLESSEY,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_14,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_LIMITED,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_GS1_DATABAR_EXPANDED,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_CHINAPOST,
      (uint) CDecodeApi.BAR_TYPE.DCD_SYM_TRIOPTIC,
      0U
    };
    /// <summary>
    /// 2147483648 is 0x80000000, the top bit, which lies above the 0x7FFF0000 group mask.
    /// aDecodeSymSetLocalPropEnable sets this same bit as a literal to mark a disable request.
    /// </summary>
    protected uint DECODEAPI_CONTROL_SET = 2147483648;
    /// <summary>
    /// 0x7FFFFFFF, which clears the top bit and leaves the group and item parts of a value intact.
    /// </summary>
    protected uint DECODEAPI_CONTROL_GET_MASK = 2147483647;

    /// <summary>
    /// Sets up the message window, initializes the library, enables decoding and waits 500 ms. It
    /// then runs OEM init and, when a module type is reported, selects result type 0 and points
    /// results at the window. Every native return value except DecodeApiInit's is ignored, so
    /// construction completes even if later steps fail.
    /// </summary>
    public unsafe CDecodeApi()
    {
      try
      {
        if (this.bDecodeApi)
        {
          this.Close();
          scanMsgWnd.Dispose();
        }
      }
      catch (Exception ex)
      {
        // The exception message is read and discarded, so a failure from Close or Dispose does not
        // stop construction.
        string message = ex.Message;
      }
      // The window is created before any native call so that its Hwnd already exists when it is
      // handed over as the result target.
      this.scanMsgWnd = new CDecodeApi.CScanMsgWnd(this);
      this.bDecodeApi = CDecodeApi.DecodeApiInit();
      
      if (this.bDecodeApi)
      {
        // Decoding is enabled before OEM init. The Sleep that follows blocks the constructing
        // thread for half a second on every successful construction.
        this.aDecodeSetDecodeEnable(1U);
        System.Threading.Thread.Sleep(500);

        // This is the same call aDecodeOemInit makes. Its return value is not checked.
        CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_OEM_INIT, IntPtr.Zero, 0U, 0U);

        uint dwModuleType = 0;
        // The module type is written through a pointer into the local, which starts at 0, so the
        // branch below is skipped if nothing is written.
        this.aDecodeGetModuleType((uint*)&dwModuleType);
        // When the module type is 0, neither result type 0 nor the result target is set here, so
        // the window's handle is never given to the library by this constructor.
        if (dwModuleType != 0U)
        {
          this.aDecodeSetResultType(0U);
          // From here on, decode and image notifications are posted to the hidden window and
          // arrive on the thread that created it.
          this.aDecodeSetResultTarget(this.scanMsgWnd.Hwnd);
        }
      }
      else
        CDecodeApi.DecodeApiDeinit();
    }

    /// <summary>
    /// The finalizer does nothing. Native shutdown happens only when Close is called.
    /// </summary>
    ~CDecodeApi()
    {
    }

    /// <summary>
    /// Sets result type 2 before DecodeApiDeinit. bDecodeApi and the message window are left as
    /// they are.
    /// </summary>
    public void Close()
    {
      this.aDecodeSetResultType(2U);
      CDecodeApi.DecodeApiDeinit();
    }


        /// <summary>To get API version.</summary>
        /// <returns>The major number of API version is bit 31-16, the minor number of API version is bit 15-0.</returns>
        public uint aDecodeApiGetVersion()
        {
            // Returns a fixed value rather than asking the library. Under the documented layout,
            // 0x01000800 gives major 0x0100 (256) and minor 0x0800 (2048). aDecodeGetAPIVersion
            // reads the library's own version string.
            return 0x01000800;
        }

    /// <summary>
    /// Accepts only 0, 1 and 2. For 0 or 1 the first test fails and the method returns true; any
    /// other value returns whether it equals 2, so 3 gives false. aDecodeSetTriggerMode does not
    /// call this method, so callers must check first when validation is wanted.
    /// </summary>
    public bool aDecodeIsValidTriggerMode(uint dwTriggerMode)
    {
      if ((int) dwTriggerMode != 0 && 1U != dwTriggerMode)
        return 2U == dwTriggerMode;
      return true;
    }

    /// <summary>
    /// The value read here picks the symbology table in aDecodeSymSetEnableAll: 6, 7, 8, 9 and 10
    /// each have their own table, and anything else uses It5x00Sym.
    /// </summary>
    public unsafe uint aDecodeGetModuleType(uint* pdwModuleType)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_INFO_MODULE_TYPE, IntPtr.Zero, 0U, 0U, pdwModuleType);
    }

    /// <summary>
    /// The caller's buffer is always declared as MAX_PATH to the library, and pdwSize receives
    /// whatever count the library returns through pdwNumber. The three version getters that follow
    /// work the same way.
    /// </summary>
    public unsafe uint aDecodeGetModuleName(char* wcsModuleName, uint* pdwSize)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_INFO_MODULE_NAME, new IntPtr((void*) wcsModuleName), MAX_PATH, 0U, pdwSize);
    }

    public unsafe uint aDecodeGetModuleVersion(char* wcsModuleVersion, uint* pdwSize)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_INFO_MODULE_VERSION, new IntPtr((void*) wcsModuleVersion), MAX_PATH, 0U, pdwSize);
    }

    public unsafe uint aDecodeGetAPIVersion(char* wcsAPIVersion, uint* pdwSize)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_INFO_API_VERSION, new IntPtr((void*) wcsAPIVersion), MAX_PATH, 0U, pdwSize);
    }

    public unsafe uint aDecodeGetDriverVersion(char* wcsDriverVersion, uint* pdwSize)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_INFO_DRIVER_VERSION, new IntPtr((void*) wcsDriverVersion), MAX_PATH, 0U, pdwSize);
    }

    /// <summary>
    /// A scalar flag written through pIsSupported2D; no buffer is passed.
    /// </summary>
    public unsafe uint aDecodeGetSupport2D(uint* pIsSupported2D)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_INFO_SUPPORT_2D, IntPtr.Zero, 0U, 0U, pIsSupported2D);
    }

    /// <summary>
    /// Repeats the OEM initialization the constructor already performs once.
    /// </summary>
    public unsafe uint aDecodeOemInit()
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_OEM_INIT, IntPtr.Zero, 0U, 0U);
    }

    /// <summary>
    /// Sends the reset-all-settings index with no buffer and no value.
    /// </summary>
    public unsafe uint aDecodeSetDefaultAll()
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_DEFAULT_ALL, IntPtr.Zero, 0U, 0U);
    }

    /// <summary>
    /// 1 enables and 0 disables, as the constructor's call with 1U shows. The value travels in
    /// dwNumber.
    /// </summary>
    public unsafe uint aDecodeSetDecodeEnable(uint bEnable)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_DECODE_ENABLE, IntPtr.Zero, 0U, bEnable);
    }

    public unsafe uint aDecodeGetDecodeEnable(uint* pEnable)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_DECODE_ENABLE, IntPtr.Zero, 0U, 0U, pEnable);
    }

    /// <summary>
    /// The window handle is carried in the 32-bit dwNumber argument by converting it to int and
    /// then uint.
    /// </summary>
    public unsafe uint aDecodeSetResultTarget(IntPtr hResultTarget)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_RESULT_TARGET, IntPtr.Zero, 0U, (uint) (int) hResultTarget);
    }

    /// <summary>
    /// The IntPtr slot is passed as a uint pointer, so the library writes a 32-bit value into it.
    /// </summary>
    public unsafe uint aDecodeGetResultTarget(IntPtr* phResultTarget)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_RESULT_TARGET, IntPtr.Zero, 0U, 0U, (uint*) phResultTarget);
    }

    /// <summary>
    /// The constructor selects 0 and Close selects 2. The value is sent unchanged in dwNumber.
    /// </summary>
    public unsafe uint aDecodeSetResultType(uint dwResultType)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_RESULT_TYPE, IntPtr.Zero, 0U, dwResultType);
    }

    public unsafe uint aDecodeGetResultType(uint* pdwResultType)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_RESULT_TYPE, IntPtr.Zero, 0U, 0U, pdwResultType);
    }

    public unsafe uint aDecodeSetResultSymIdEnable(uint enable)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_RESULT_SYM_ID_ENABLE, IntPtr.Zero, 0U, enable);
    }

    public unsafe uint aDecodeGetResultSymIdEnable(uint* pEnabled)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_RESULT_SYM_ID_ENABLE, IntPtr.Zero, 0U, 0U, pEnabled);
    }

    /// <summary>
    /// pDecodeResult must point at memory of at least Marshal.SizeOf(DECODE_RESULT) bytes, because
    /// that count is what the library is told. CallScanMsgEventHandle allocates exactly that much.
    /// </summary>
    public unsafe uint aDecodeGetResult(IntPtr pDecodeResult)
    {
      int cb = Marshal.SizeOf(typeof (CDecodeApi.DECODE_RESULT));
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_RESULT, pDecodeResult, (uint) cb, 0U, (uint*) null);
    }

    public unsafe uint aDecodeSetPrefixEnable(uint enable)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_PREFIX_ENABLE, IntPtr.Zero, 0U, enable);
    }

    public unsafe uint aDecodeGetPrefixEnable(uint* pEnable)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_PREFIX_ENABLE, IntPtr.Zero, 0U, 0U, pEnable);
    }

    /// <summary>
    /// The string is read from the caller's pointer, with MAX_PATH given as its size whatever its
    /// real length. The postfix and beep file setters below follow the same pattern.
    /// </summary>
    public unsafe uint aDecodeSetPrefix(char* wcsPrefix)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_PREFIX, new IntPtr((void*) wcsPrefix), MAX_PATH, 0U);
    }

    /// <summary>
    /// Writes the prefix into the caller's buffer, which must hold MAX_PATH as the library
    /// interprets it. The length comes back through pdwSize.
    /// </summary>
    public unsafe uint aDecodeGetPrefix(char* wcsPrefix, uint* pdwSize)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_PREFIX, new IntPtr((void*) wcsPrefix), MAX_PATH, 0U, pdwSize);
    }

    public unsafe uint aDecodeSetPostfixEnable(uint enable)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_POSTFIX_ENABLE, IntPtr.Zero, 0U, enable);
    }

    public unsafe uint aDecodeGetPostfixEnable(uint* pEnable)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_POSTFIX_ENABLE, IntPtr.Zero, 0U, 0U, pEnable);
    }

    public unsafe uint aDecodeSetPostfix(char* wcsPostfix)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_POSTFIX, new IntPtr((void*) wcsPostfix), MAX_PATH, 0U);
    }

    public unsafe uint aDecodeGetPostfix(char* wcsPostfix, uint* pdwSize)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_POSTFIX, new IntPtr((void*) wcsPostfix), MAX_PATH, 0U, pdwSize);
    }

    /// <summary>
    /// A scalar value sent in dwNumber. The getter below reads it back through a pointer.
    /// </summary>
    public unsafe uint aDecodeSetTerminator(uint dwTerminator)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_TERMINATOR, IntPtr.Zero, 0U, dwTerminator);
    }

    public unsafe uint aDecodeGetTerminator(uint* pdwTerminator)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_TERMINATOR, IntPtr.Zero, 0U, 0U, pdwTerminator);
    }

    /// <summary>
    /// Sent to the library unchanged. aDecodeIsValidTriggerMode is the only check on the range 0 to
    /// 2, and it is not applied here.
    /// </summary>
    public unsafe uint aDecodeSetTriggerMode(uint dwTriggerMode)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_TRIGGER_MODE, IntPtr.Zero, 0U, dwTriggerMode);
    }

    public unsafe uint aDecodeGetTriggerMode(uint* pdwTriggerMode)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_TRIGGER_MODE, IntPtr.Zero, 0U, 0U, pdwTriggerMode);
    }

    public unsafe uint aDecodeSetTriggerInterval(uint dwTriggerInterval)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_TRIGGER_INTERVAL, IntPtr.Zero, 0U, dwTriggerInterval);
    }

    public unsafe uint aDecodeGetTriggerInterval(uint* pdwTriggerInterval)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_TRIGGER_INTERVAL, IntPtr.Zero, 0U, 0U, pdwTriggerInterval);
    }

    /// <summary>
    /// Has no matching getter. The value is sent directly in dwNumber.
    /// </summary>
    public unsafe uint aDecodeSetTriggerOn(uint dwTriggerOn)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_TRIGGER_ON, IntPtr.Zero, 0U, dwTriggerOn);
    }

    public unsafe uint aDecodeSetTriggerEnable(uint enable)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_TRIGGER_ENABLE, IntPtr.Zero, 0U, enable);
    }

    public unsafe uint aDecodeGetTriggerEnable(uint* pEnable)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_TRIGGER_ENABLE, IntPtr.Zero, 0U, 0U, pEnable);
    }

    public unsafe uint aDecodeSetTriggerTimeout(uint dwTriggerTimeout)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_TRIGGER_TIMEOUT, IntPtr.Zero, 0U, dwTriggerTimeout);
    }

    public unsafe uint aDecodeGetTriggerTimeout(uint* pdwTriggerTimeout)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_TRIGGER_TIMEOUT, IntPtr.Zero, 0U, 0U, pdwTriggerTimeout);
    }

    public unsafe uint aDecodeSetLedEnable(uint enable)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_LED_ENABLE, IntPtr.Zero, 0U, enable);
    }

    public unsafe uint aDecodeGetLedEnable(uint* pEnable)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_LED_ENABLE, IntPtr.Zero, 0U, 0U, pEnable);
    }

    public unsafe uint aDecodeSetBeepEnable(uint enable)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_BEEP_ENABLE, IntPtr.Zero, 0U, enable);
    }

    public unsafe uint aDecodeGetBeepEnable(uint* pEnable)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_BEEP_ENABLE, IntPtr.Zero, 0U, 0U, pEnable);
    }

    /// <summary>
    /// The path string is read from the caller's pointer, with MAX_PATH given as its size.
    /// </summary>
    public unsafe uint aDecodeSetBeepSuccessFile(char* wcsBeepSuccessFile)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_BEEP_SUCCESS_FILE, new IntPtr((void*) wcsBeepSuccessFile), MAX_PATH, 0U);
    }

    public unsafe uint aDecodeGetBeepSuccessFile(char* wcsBeepSuccessFile, uint* pdwSize)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_BEEP_SUCCESS_FILE, new IntPtr((void*) wcsBeepSuccessFile), MAX_PATH, 0U, pdwSize);
    }

    public unsafe uint aDecodeSetBeepFailFile(char* wcsBeepFailFile)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_BEEP_FAIL_FILE, new IntPtr((void*) wcsBeepFailFile), MAX_PATH, 0U);
    }

    public unsafe uint aDecodeGetBeepFailFile(char* wcsBeepFailFile, uint* pdwSize)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_BEEP_FAIL_FILE, new IntPtr((void*) wcsBeepFailFile), MAX_PATH, 0U, pdwSize);
    }

    public unsafe uint aDecodeSetVibratorEnable(uint enable)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_VIBRATOR_ENABLE, IntPtr.Zero, 0U, enable);
    }

    public unsafe uint aDecodeGetVibratorEnable(uint* pEnable)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_VIBRATOR_ENABLE, IntPtr.Zero, 0U, 0U, pEnable);
    }

    public unsafe uint aDecodeSetVibratorSuccessInterval(uint dwVibratorSuccessInterval)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_VIBRATOR_SUCCESS_INTERVAL, IntPtr.Zero, 0U, dwVibratorSuccessInterval);
    }

    public unsafe uint aDecodeGetVibratorSuccessInterval(uint* pdwVibratorSuccessInterval)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_VIBRATOR_SUCCESS_INTERVAL, IntPtr.Zero, 0U, 0U, pdwVibratorSuccessInterval);
    }

    public unsafe uint aDecodeSetVibratorFailInterval(uint dwVibratorFailInterval)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_VIBRATOR_FAIL_INTERVAL, IntPtr.Zero, 0U, dwVibratorFailInterval);
    }

    public unsafe uint aDecodeGetVibratorFailInterval(uint* pdwVibratorFailInterval)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_VIBRATOR_FAIL_INTERVAL, IntPtr.Zero, 0U, 0U, pdwVibratorFailInterval);
    }

    /// <summary>
    /// Changes one symbology through the per-symbology property call with DCD_PROP_ENABLE. A return
    /// of 0 is what aDecodeSymSetEnableAll treats as failure.
    /// </summary>
    public unsafe uint aDecodeSymSetEnable(uint symIndex, uint enable)
    {
      return CDecodeApi.aDecodeSetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_ENABLE, IntPtr.Zero, enable);
    }

    public unsafe uint aDecodeSymGetEnable(uint symIndex, uint* pEnable)
    {
      return CDecodeApi.aDecodeGetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_ENABLE, IntPtr.Zero, 0U, pEnable);
    }

    /// <summary>
    /// Reads the module type and picks the matching zero-terminated symbology table, then applies
    /// the enable value to each entry in order. It stops at the first entry whose call returns 0.
    /// Returns 1 only when every entry succeeded. For example, with module type 8 and a failure on
    /// the third entry, the first two entries are changed and the other 37 are left as they were,
    /// and the method returns 0.
    /// </summary>
    public unsafe uint aDecodeSymSetEnableAll(uint enable)
    {
      uint allSet = 1;
      uint dwModuleType;
      this.aDecodeGetModuleType(&dwModuleType);
      int index1;
      switch (dwModuleType)
      {
        // Module type 8 uses the 40-entry Se4500Sym table.
        case 8:
          for (index1 = 0; (int) this.Se4500Sym[index1] != 0; ++index1)
          {
            if (this.aDecodeSymSetEnable(this.Se4500Sym[index1], enable) == 0U)
            {
              allSet = 0U;
              break;
            }
          }
          break;
        // Module type 10 uses N4313Sym.
        case 10:
          for (int index2 = 0; (int) this.N4313Sym[index2] != 0; ++index2)
          {
            if (this.aDecodeSymSetEnable(this.N4313Sym[index2], enable) == 0U)
            {
              allSet = 0U;
              break;
            }
          }
          break;
        // Module type 6 uses IS4813Sym.
        case 6:
          for (int index2 = 0; (int) this.IS4813Sym[index2] != 0; ++index2)
          {
            if (this.aDecodeSymSetEnable(this.IS4813Sym[index2], enable) == 0U)
            {
              allSet = 0U;
              break;
            }
          }
          break;
        // Module type 7 uses Se955Sym.
        case 7:
          for (index1 = 0; (int) this.Se955Sym[index1] != 0; ++index1)
          {
            if (this.aDecodeSymSetEnable(this.Se955Sym[index1], enable) == 0U)
            {
              allSet = 0U;
              break;
            }
          }
          break;
        // Module type 9 uses Se655Sym, whose contents match Se955Sym.
        case 9:
          for (index1 = 0; (int) this.Se655Sym[index1] != 0; ++index1)
          {
            if (this.aDecodeSymSetEnable(this.Se655Sym[index1], enable) == 0U)
            {
              allSet = 0U;
              break;
            }
          }
          break;
        // Any other module type, including 0 when the library wrote nothing, falls back to the
        // 50-entry It5x00Sym table.
        default:
          for (index1 = 0; (int) this.It5x00Sym[index1] != 0; ++index1)
          {
            if (this.aDecodeSymSetEnable(this.It5x00Sym[index1], enable) == 0U)
            {
              allSet = 0U;
              break;
            }
          }
          break;
      }
      return allSet;
    }

    /// <summary>
    /// Only the buffer pointer is passed; the size and count arguments are 0 and null. The caller's
    /// buffer must be large enough for whatever name the library writes.
    /// </summary>
    public unsafe uint aDecodeSymGetName(uint symIndex, char* pName)
    {
      return CDecodeApi.aDecodeGetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_NAME, new IntPtr((void*) pName), 0U, (uint*) null);
    }

    public unsafe uint aDecodeSymGetMinMaxEnable(uint symIndex, uint* pEnable)
    {
      return CDecodeApi.aDecodeGetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_MIN_MAX_ENABLE, IntPtr.Zero, 0U, pEnable);
    }

    /// <summary>
    /// Packs min into the high 16 bits and max into the low 16 bits. For example, min 4 and max 48
    /// gives (4 &lt;&lt; 16) + 48 = 262192, which is 0x00040030. The cast to ushort cuts max to 16
    /// bits, so a max of 70000 becomes 4464. A negative min sets the high bits, so -1 gives
    /// 0xFFFF0000 before max is added.
    /// </summary>
    public unsafe uint aDecodeSymSetMinMax(uint symIndex, int min, int max)
    {
      uint minMax = (uint) (min << 16) + (uint) ((int) (ushort) max & (int) ushort.MaxValue);
      return CDecodeApi.aDecodeSetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_MIN_MAX, IntPtr.Zero, minMax);
    }

    /// <summary>
    /// The identifier is sent as a scalar through the per-symbology property call with
    /// DCD_PROP_SYMID.
    /// </summary>
    public unsafe uint aDecodeSymSetSymId(uint symIndex, uint symId)
    {
      return CDecodeApi.aDecodeSetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_SYMID, IntPtr.Zero, symId);
    }

    public unsafe uint aDecodeSymGetSymId(uint symIndex, uint* pSymId)
    {
      return CDecodeApi.aDecodeGetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_SYMID, IntPtr.Zero, 0U, pSymId);
    }

    public unsafe uint aDecodeSymGetLocalPropCount(uint symIndex, uint* pCount)
    {
      return CDecodeApi.aDecodeGetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_LOCAL_PROP_COUNT, IntPtr.Zero, 0U, pCount);
    }

    /// <summary>
    /// The local property index travels in the n argument, and the name is written into the
    /// caller's buffer without any size being given.
    /// </summary>
    public unsafe uint aDecodeSymGetLocalPropName(uint symIndex, uint localPropIndex, char* wszPropName)
    {
      return CDecodeApi.aDecodeGetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_LOCAL_PROP_NAME, new IntPtr((void*) wszPropName), localPropIndex, (uint*) null);
    }

    /// <summary>
    /// Encodes the on/off choice into the index. A nonzero enable sends the plain index, and a zero
    /// enable sets the top bit, so disabling index 3 sends 0x80000003 (2147483651). Indexes must
    /// stay below 2^31, or the two cases can no longer be told apart.
    /// </summary>
    public unsafe uint aDecodeSymSetLocalPropEnable(uint symIndex, uint localPropIndex, uint enable)
    {
      uint propIndex;
      if (0U != enable)
      {
        propIndex = localPropIndex;
      }
      else
      {
        propIndex = 2147483648U | localPropIndex;
      }
      return CDecodeApi.aDecodeSetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_LOCAL_PROP_ENABLE, IntPtr.Zero, propIndex);
    }

    /// <summary>
    /// The local property index is passed as n, and the enable state comes back through pEnable.
    /// </summary>
    public unsafe uint aDecodeSymGetLocalPropEnable(uint symIndex, uint localPropIndex, uint* pEnable)
    {
      return CDecodeApi.aDecodeGetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_LOCAL_PROP_ENABLE, IntPtr.Zero, localPropIndex, pEnable);
    }

    /// <summary>
    /// Passes straight through to the native bitmap builder with the same arguments.
    /// </summary>
    public unsafe IntPtr aDecodeImageCreateDibBMPFORMAT(CDecodeApi.BMP_FORMAT* pBmpFromat, int w, int h)
    {
      return CDecodeApi.aDecodeImageCreateDib(pBmpFromat, w, h);
    }

    /// <summary>
    /// Passes all five arguments to the native call unchanged.
    /// </summary>
    public unsafe uint aDecodeImageDestroyDibBMPFORMAT(uint dwApiIndex, IntPtr p1, IntPtr p2, uint n, uint* pn)
    {
      return CDecodeApi.aDecodeImageDestroyDib(dwApiIndex, p1, p2, n, pn);
    }

    public unsafe uint aDecodeSetClockMode24Mhz(uint enable)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_CLOCK_MODE_24MHZ, IntPtr.Zero, 0U, enable);
    }

    public unsafe uint aDecodeGetClockMode24Mhz(uint* pEnable)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_CLOCK_MODE_24MHZ, IntPtr.Zero, 0U, 0U, pEnable);
    }

    /// <summary>
    /// psExposure must point at unmanaged memory laid out as EXPOSURE_SETTINGS. Its 16-byte
    /// marshaled size is what the library is told.
    /// </summary>
    public uint aDecodeSetExposureSettings(IntPtr psExposure)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_EXPOSURE_SETTINGS, psExposure, (uint) Marshal.SizeOf(typeof (CDecodeApi.EXPOSURE_SETTINGS)), 0U);
    }

    /// <summary>
    /// Fills caller memory of at least 16 bytes with the current exposure settings, and passes a
    /// null count pointer.
    /// </summary>
    public unsafe uint aDecodeGetExposureSettings(IntPtr psExposure)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_EXPOSURE_SETTINGS, psExposure, (uint) Marshal.SizeOf(typeof (CDecodeApi.EXPOSURE_SETTINGS)), 0U, (uint*) null);
    }

    /// <summary>
    /// pRect must point at a marshalled RECT of 16 bytes. It sets the area that
    /// aDecodeSetCenterWindowEnable turns on or off.
    /// </summary>
    public uint aDecodeSetCenterWindowRect(IntPtr pRect)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_CENTERWINDOWRECT, pRect, (uint) Marshal.SizeOf(typeof (CDecodeApi.RECT)), 0U);
    }

    public unsafe uint aDecodeGetCenterWindowRect(IntPtr pRect)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_CENTERWINDOWRECT, pRect, (uint) Marshal.SizeOf(typeof (CDecodeApi.RECT)), 0U, (uint*) null);
    }

    /// <summary>
    /// pOCRTemplates must hold a marshalled OCR_PROP. The size sent is that type's full marshaled
    /// size with its four inline string fields.
    /// </summary>
    public uint aDecodeSetOCRTemplates(IntPtr pOCRTemplates)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_OCR_SETTINGS, pOCRTemplates, (uint) Marshal.SizeOf(typeof (CDecodeApi.OCR_PROP)), 0U);
    }

    public unsafe uint aDecodeGetOCRTemplates(IntPtr pOCRTemplates)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_OCR_SETTINGS, pOCRTemplates, (uint) Marshal.SizeOf(typeof (CDecodeApi.OCR_PROP)), 0U, (uint*) null);
    }

    /// <summary>
    /// No stream state is kept in this class; each stream call is an independent request. Any
    /// required order of init, start, read and stop is seen and enforced only by the library.
    /// </summary>
    public unsafe uint aDecodeImageStreamInit()
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_IMAGE_STREAM_INIT, IntPtr.Zero, 0U, 0U);
    }

    public unsafe uint aDecodeImageStreamStart()
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_IMAGE_STREAM_START, IntPtr.Zero, 0U, 0U);
    }

    /// <summary>
    /// The buffer size is passed as 0, so the library is not told how large pImageData is. The size
    /// of the data comes back through pdwImageSize.
    /// </summary>
    public unsafe uint aDecodeImageStreamRead(byte* pImageData, uint* pdwImageSize)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_IMAGE_STREAM_READ, (IntPtr) pImageData, 0U, 0U, pdwImageSize);
    }

    public unsafe uint aDecodeImageStreamStop()
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_IMAGE_STREAM_STOP, IntPtr.Zero, 0U, 0U);
    }

    /// <summary>
    /// Like the stream read, this passes a buffer with size 0 and returns the image size through
    /// pdwImageSize.
    /// </summary>
    public unsafe uint aDecodeImageCapture(byte* pImageBuffer, uint* pdwImageSize)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_IMAGE_CAPTURE, (IntPtr) pImageBuffer, 0U, 0U, pdwImageSize);
    }

    /// <summary>
    /// Sets the scan image mode flag as a scalar in dwNumber.
    /// </summary>
    public unsafe uint aDecodeSetScanImageMode(uint dwImageOn)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_IMAGE_SCANIMAGEMODE, IntPtr.Zero, 0U, dwImageOn);
    }

    public unsafe uint aDecodeGetScanImageMode(uint* pdwImageOn)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_IMAGE_SCANIMAGEMODE, IntPtr.Zero, 0U, 0U, pdwImageOn);
    }

    /// <summary>
    /// Toggles the center window whose bounds are set through aDecodeSetCenterWindowRect.
    /// </summary>
    public unsafe uint aDecodeSetCenterWindowEnable(uint enable)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_CENTER_WINDOW_ENABLE, IntPtr.Zero, 0U, enable);
    }

    public unsafe uint aDecodeGetCenterWindowEnable(uint* pEnable)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_CENTER_WINDOW_ENABLE, IntPtr.Zero, 0U, 0U, pEnable);
    }

    /// <summary>
    /// A scalar mode value sent to the library unchanged.
    /// </summary>
    public unsafe uint aDecodeSetDecodeMode(uint dwDecodeMode)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_DECODE_MODE, IntPtr.Zero, 0U, dwDecodeMode);
    }

    public unsafe uint aDecodeGetDecodeMode(uint* pdwDecodeMode)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_DECODE_MODE, IntPtr.Zero, 0U, 0U, pdwDecodeMode);
    }

    /// <summary>
    /// The delay value, in milliseconds as the parameter name states, is sent unchanged.
    /// </summary>
    public unsafe uint aDecodeSetDecodeDelay(uint dwDelayMillisecond)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_DECODE_DELAY, IntPtr.Zero, 0U, dwDelayMillisecond);
    }

    public unsafe uint aDecodeGetDecodeDelay(uint* pdwDelayMillisecond)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_DECODE_DELAY, IntPtr.Zero, 0U, 0U, pdwDelayMillisecond);
    }

    /// <summary>
    /// Sends the light mode scalar under the CONFIG group's LIGHT_MODE index.
    /// </summary>
    public unsafe uint aDecodeImageSetLightMode(uint dwLightMode)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_LIGHT_MODE, IntPtr.Zero, 0U, dwLightMode);
    }

    public unsafe uint aDecodeImageGetLightMode(uint* pdwLightMode)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_LIGHT_MODE, IntPtr.Zero, 0U, 0U, pdwLightMode);
    }

    /// <summary>
    /// The aimer and illumination flags below are plain scalar settings, each with its own getter.
    /// </summary>
    public unsafe uint aDecodeSetAimOn(uint dwAimOn)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_AIM_ON, IntPtr.Zero, 0U, dwAimOn);
    }

    public unsafe uint aDecodeGetAimOn(uint* pdwAimOn)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_AIM_ON, IntPtr.Zero, 0U, 0U, pdwAimOn);
    }

    public unsafe uint aDecodeSetIllumOn(uint dwIllumOn)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_ILLUM_ON, IntPtr.Zero, 0U, dwIllumOn);
    }

    public unsafe uint aDecodeGetIllumOn(uint* pdwIllumOn)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_ILLUM_ON, IntPtr.Zero, 0U, 0U, pdwIllumOn);
    }

    /// <summary>
    /// Has no setter. pEnginConfig must point at 68 bytes laid out as ENGINE_CONFIG, and the
    /// library fills them.
    /// </summary>
    public unsafe uint aDecodeGetEngineConfig(IntPtr pEnginConfig)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_ENGINE_CONFIG, pEnginConfig, (uint) Marshal.SizeOf(typeof (CDecodeApi.ENGINE_CONFIG)), 0U, (uint*) null);
    }

    /// <summary>
    /// A scalar mode value for inverse 1D decoding, sent unchanged.
    /// </summary>
    public unsafe uint aDecodeSetInverse1DMode(uint dwInverseMode)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_INVERSE1DMODE, IntPtr.Zero, 0U, dwInverseMode);
    }

    public unsafe uint aDecodeGetInverse1DMode(uint* pdwInverseMode)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_INVERSE1DMODE, IntPtr.Zero, 0U, 0U, pdwInverseMode);
    }

    /// <summary>
    /// A scalar level sent unchanged. The library applies its own limits.
    /// </summary>
    public unsafe uint aDecodeSetLinearSecurityLevel(uint dwLinearSecurityLevel)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_LINEAR_SECURITY_LEVEL, IntPtr.Zero, 0U, dwLinearSecurityLevel);
    }

    public unsafe uint aDecodeGetLinearSecurityLevel(uint* pdwLinearSecurityLevel)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_LINEAR_SECURITY_LEVEL, IntPtr.Zero, 0U, 0U, pdwLinearSecurityLevel);
    }

    /// <summary>
    /// Sends the bidirectional mode as a scalar in dwNumber.
    /// </summary>
    public unsafe uint aDecodeSetBidirectionalMode(uint dwBidirectionalMode)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_BIDIRECTIONAL_MODE, IntPtr.Zero, 0U, dwBidirectionalMode);
    }

    public unsafe uint aDecodeGetBidirectionalMode(uint* pdwBidirectionalMode)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_BIDIRECTIONAL_MODE, IntPtr.Zero, 0U, 0U, pdwBidirectionalMode);
    }

    /// <summary>
    /// The power save mode and its timeout are separate scalar settings with their own indexes,
    /// sent unchanged.
    /// </summary>
    public unsafe uint aDecodeSetPowerSaveMode(uint dwPowerSaveMode)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_POWERSAVEMODE, IntPtr.Zero, 0U, dwPowerSaveMode);
    }

    public unsafe uint aDecodeGetPowerSaveMode(uint* pdwPowerSaveMode)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_POWERSAVEMODE, IntPtr.Zero, 0U, 0U, pdwPowerSaveMode);
    }

    public unsafe uint aDecodeSetPowerSaveTimeOut(uint dwPowerSaveTimeOut)
    {
      return CDecodeApi.DecodeApiSet(DECODEAPI_CONFIG_POWERSAVETIMEOUT, IntPtr.Zero, 0U, dwPowerSaveTimeOut);
    }

    public unsafe uint aDecodeGetPowerSaveTimeOut(uint* pdwPowerSaveTimeOut)
    {
      return CDecodeApi.DecodeApiGet(DECODEAPI_CONFIG_POWERSAVETIMEOUT, IntPtr.Zero, 0U, 0U, pdwPowerSaveTimeOut);
    }

    /// <summary>
    /// Sets a per-symbology redundancy value through the DCD_PROP_REDUNDANCY property,
    /// independently of the global REDUNDANCY_LEVEL setting.
    /// </summary>
    public unsafe uint aDecodeSymSetRedundancy(uint symIndex, uint redundancy)
    {
      return CDecodeApi.aDecodeSetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_REDUNDANCY, IntPtr.Zero, redundancy);
    }

    /// <summary>
    /// Reads the per-symbology redundancy back through pRedundancy with the same property selector.
    /// </summary>
    public unsafe uint aDecodeSymSGetRedundancy(uint symIndex, uint* pRedundancy)
    {
      return CDecodeApi.aDecodeGetSymProp(symIndex, (uint) CDecodeApi.PROP_TYPE.DCD_PROP_REDUNDANCY, IntPtr.Zero, 0U, pRedundancy);
    }
  }
}
