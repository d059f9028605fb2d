/*
 * Drives a barcode engine on a Windows CE device in two ways: over a serial link it reads and
 * writes the engine's 128-byte settings block, and through keyboard-driver control codes it reads
 * scanned data and turns it into a string. GetBarCode_Settings starts the engine, opens the port
 * and copies the settings into the shared buffer g_pFWData. The GetCodeInfo overloads decode
 * per-symbology bits from that buffer, and the SetCodeInfo overloads change them in place.
 * SetBarCode_Settings sends the whole buffer back with a checksum, closes the port and stops the
 * scan, so the expected order is read, edit, write. As a MessageWindow it answers key-up messages
 * by calling ReadBarCode, whose decoded result lands in static fields read through the nCodeType,
 * nErrorCode, unLen and strScanData properties.
 */
using System;
using Alnotor.Barcoding;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using BCD2D.net;
using System.Resources;
using Alnotor.Compact.Common;
using System.Threading;

namespace BCD2D.net
{
	/// <summary>
	/// WndProc receives this window's messages because the class derives from MessageWindow. The
	/// settings buffers and scan results are static, so all instances share them. A new instance
	/// starts g_pFWData over from zeros while bGetFirmwareInfo keeps its value.
	/// </summary>
	internal class BodyWindow : Microsoft.WindowsCE.Forms.MessageWindow
	{
		#region Constants
		/// <summary>
		/// EAN-13 and UPC-A carry the same value, 0x0220, so a comparison against one of them also
		/// matches the other.
		/// </summary>
		public const int BCTYPE_CODE39_BIT = 0x0201;
		public const int BCTYPE_INTERLEAVED25_BIT = 0x0202;
		public const int BCTYPE_INDUSTRIAL25_BIT = 0x0204;
		public const int BCTYPE_MATRIX25_BIT = 0x0208;
		public const int BCTYPE_CODABAR_BIT = 0x0210;
		public const int BCTYPE_EAN13_BIT = 0x0220;
		public const int BCTYPE_UPCA_BIT = 0x0220;
		public const int BCTYPE_EAN8_BIT = 0x0240;
		public const int BCTYPE_UPCE_BIT = 0x0280;
		public const int BCTYPE_WPCSERIES_BIT = 0x0301;
		public const int BCTYPE_CODE128_BIT = 0x0302;
		public const int BCTYPE_CODE93_BIT = 0x0304;
		public const int BCTYPE_CODE11_BIT = 0x0308;
		public const int BCTYPE_MSIPLESSEY_BIT = 0x0310;
		public const int BCTYPE_CHINAPOSTAGE_BIT = 0x0320;
		public const int BCTYPE_CODE4_BIT = 0x0401;
		public const int BCTYPE_KOREACODE35_BIT = 0x0402;
		public const int BCTYPE_IATA_BIT = 0x0404;
		public const int BCTYPE_ISBN_BIT = 0x0E66;

		/// <summary>
		/// The offsets below index g_pFWData, the 128-byte settings block. A *_BIT value is a mask
		/// inside the byte at that symbology's SETUP offset, and the MIN, MAX and TRD offsets hold
		/// raw length bytes. Code 39 and Code 93 share byte 5: Code 39 uses bits 1, 2, 4, 8 and 64,
		/// and Code 93 uses bit 32.
		/// </summary>
		public const int CODE39_SETUP_OFFSET = 5;
		public const int CODE39_MIN_OFFSET = 0;
		public const int CODE39_MAX_OFFSET = 1;
		public const int CODE39_FORMAT_BIT = 1;
		public const int CODE39_STARTSTOP_BIT = 2;
		public const int CODE39_VCHKSUM_BIT = 4;
		public const int CODE39_TXCHKSUM_BIT = 8;
		public const int CODE39_CODE32_BIT = 64;

		/// <summary>
		/// Byte 7 is shared by Industrial 2 of 5 (bits 8, 16, 32), Interleaved 2 of 5 (bits 1, 2,
		/// 4) and Matrix 2 of 5 (bits 64, 128). Each setter therefore reads the whole byte, changes
		/// only its own bits and writes the byte back.
		/// </summary>
		public const int INDUSTRIAL25_SETUP_OFFSET = 7;
		public const int INDUSTRIAL25_MIN_OFFSET = 19;
		public const int INDUSTRIAL25_MAX_OFFSET = 20;
		public const int INDUSTRIAL25_TRD_OFFSET = 21;
		public const int INDUSTRIAL25_VCHKSUM_BIT = 8;
		public const int INDUSTRIAL25_CHKDIG_BIT = 16;
		public const int INDUSTRIAL25_LEN_BIT = 32;

		/// <summary>
		/// China Postage uses bits 2, 4 and 8 of byte 8, the same byte whose bit 1 holds the Matrix
		/// 2 of 5 fixed-length flag.
		/// </summary>
		public const int CHINAPOSTAGE_SETUP_OFFSET = 8;
		public const int CHINAPOSTAGE_MIN_OFFSET = 25;
		public const int CHINAPOSTAGE_MAX_OFFSET = 26;
		public const int CHINAPOSTAGE_TRD_OFFSET = 27;
		public const int CHINAPOSTAGE_VCHKSUM_BIT = 2;
		public const int CHINAPOSTAGE_CHKDIG_BIT = 4;
		public const int CHINAPOSTAGE_LEN_BIT = 8;

		public const int CODE93_SETUP_OFFSET = 5;
		public const int CODE93_CONCAT_BIT = 32;

		public const int MATRIX25_SETUP1_OFFSET = 7;
		public const int MATRIX25_SETUP2_OFFSET = 8;
		public const int MATRIX25_MIN_OFFSET = 22;
		public const int MATRIX25_MAX_OFFSET = 23;
		public const int MATRIX25_TRD_OFFSET = 24;
		public const int MATRIX25_VCHKSUM_BIT = 64;
		public const int MATRIX25_CHKDIG_BIT = 128;
		public const int MATRIX25_LEN_BIT = 1;

		/// <summary>
		/// Code 11 and MSI/Plessey share byte 6: Code 11 uses bits 1 and 2, and MSI/Plessey uses
		/// bits 16, 32, 64 and 128.
		/// </summary>
		public const int CODE11_SETUP_OFFSET = 6;
		public const int CODE11_DIGITS_BIT = 1;
		public const int CODE11_CHKDIG_BIT = 2;

		public const int MSIPLESSEY_SETUP_OFFSET = 6;
		public const int MSIPLESSEY_CHKMODE0_BIT = 16;
		public const int MSIPLESSEY_CHKMODE1_BIT = 32;
		public const int MSIPLESSEY_DIGITS_BIT = 64;
		public const int MSIPLESSEY_CHKDIG_BIT = 128;

		/// <summary>
		/// Byte 12 is shared three ways: EAN-13 uses bits 1, 2 and 4, UPC-A uses bits 8, 16 and 32,
		/// and EAN-8 uses bits 64 and 128.
		/// </summary>
		public const int UPCA_SETUP_OFFSET = 12;
		public const int UPCA_TRANDIGIT_BIT = 8;
		public const int UPCA_TRANZERO_BIT = 16;
		public const int UPCA_CHKDIG_BIT = 32;

		public const int EAN13_SETUP_OFFSET = 12;
		public const int EAN13_TRANDIGIT_BIT = 1;
		public const int EAN13_TRANZERO_BIT = 2;
		public const int EAN13_CHKDIG_BIT = 4;

		/// <summary>
		/// UPC-E uses bits 1, 2 and 4 of byte 13, where EAN-8 keeps its conversion bit 8. It also
		/// uses bit 1 of byte 11, where EAN-8 keeps bit 2.
		/// </summary>
		public const int UPCE_SETUP1_OFFSET = 13;
		public const int UPCE_SETUP2_OFFSET = 11;
		public const int UPCE_TRANDIGIT_BIT = 1;
		public const int UPCE_CHKDIG_BIT = 2;
		public const int UPCE_ECONVA_BIT = 4;
		public const int UPCE_EAN128_BIT = 1;

		public const int INTERLEAVED25_SETUP_OFFSET = 7;
		public const int INTERLEAVED25_MIN_OFFSET = 16;
		public const int INTERLEAVED25_MAX_OFFSET = 17;
		public const int INTERLEAVED25_TRD_OFFSET = 18;
		public const int INTERLEAVED25_VCHKSUM_BIT = 1;
		public const int INTERLEAVED25_CHKDIG_BIT = 2;
		public const int INTERLEAVED25_LEN_BIT = 4;

		/// <summary>
		/// In Codabar's byte 10, bits 1 and 2 together form a two-bit start/stop selection read as
		/// a number from 0 to 3, and bit 4 is a separate selection. The setter sets or clears bits
		/// 64 and 128 together.
		/// </summary>
		public const int CODABAR_SETUP_OFFSET = 10;
		public const int CODABAR_ABCD0_BIT = 1;
		public const int CODABAR_ABCD1_BIT = 2;
		public const int CODABAR_abcd_BIT = 4;
		public const int CODABAR_VCHKSUM_BIT = 8;
		public const int CODABAR_TXCHKSUM_BIT = 16;
		public const int CODABAR_SS0_BIT = 64;
		public const int CODABAR_SS1_BIT = 128;

		public const int EAN8_SETUP1_OFFSET = 12;
		public const int EAN8_SETUP2_OFFSET = 13;
		public const int EAN8_SETUP3_OFFSET = 11;
		public const int EAN8_FORMAT_BIT = 64;
		public const int EAN8_CHKDIG_BIT = 128;
		public const int EAN8_8CONV13_BIT = 8;
		public const int EAN8_5ZERO_BIT = 2;

		/// <summary>
		/// These request flags are tested against the Mask field of a settings struct, and a
		/// GetCodeInfo or SetCodeInfo overload touches only the fields whose flag is set. ACCESSALL
		/// is the OR of a symbology's flags, for example 1|2|4|8|16|32 = 63 for Code 39.
		/// </summary>
		public const int CODE39_ENABLE = 1;
		public const int CODE39_FORMAT = 2;
		public const int CODE39_STARTSTOP = 4;
		public const int CODE39_TXCHKSUM = 8;
		public const int CODE39_VERIFYCHKSUM = 16;
		public const int CODE39_CODE32ENABLE = 32;
		public const int CODE39_ACCESSALL = 63;

		public const int INDUSTRIAL25_ENABLE = 1;
		public const int INDUSTRIAL25_FIXLENGTH = 2;
		public const int INDUSTRIAL25_CHECKDIGIT = 4;
		public const int INDUSTRIAL25_VERIFYCHKSUM = 8;
		public const int INDUSTRIAL25_ACCESSALL = 15;
		/// <summary>
		/// SetCodeInfo uses these limits to clamp the minimum, maximum and threshold length bytes
		/// before storing them.
		/// </summary>
		public const int INDUSTRIAL25_MIN = 2;
		public const int INDUSTRIAL25_MAX = 48;

		public const int CHINAPOSTAGE_ENABLE = 1;
		public const int CHINAPOSTAGE_FIXLENGTH = 2;
		public const int CHINAPOSTAGE_CHECKDIGIT = 4;
		public const int CHINAPOSTAGE_VERIFYCHKSUM = 8;
		public const int CHINAPOSTAGE_ACCESSALL = 15;
		public const int CHINAPOSTAGE_MIN = 2;
		public const int CHINAPOSTAGE_MAX = 80;

		public const int CODE93_ENABLE = 1;
		public const int CODE93_CONCATENATION = 2;
		public const int CODE93_ACCESSALL = 3;

		public const int MATRIX25_ENABLE = 1;
		public const int MATRIX25_FIXLENGTH = 2;
		public const int MATRIX25_CHECKDIGIT = 4;
		public const int MATRIX25_VERIFYCHKSUM = 8;
		public const int MATRIX25_ACCESSALL = 15;
		public const int MATRIX25_MIN = 2;
		public const int MATRIX25_MAX = 80;

		/// <summary>
		/// The IATA, Code 128, ISBN and Korea Code 3/5 overloads do not test Mask at all; they
		/// always read or rewrite the single enable setting.
		/// </summary>
		public const int IATA_ENABLE = 1;
		public const int CODE128_ENABLE = 1;

		public const int CODE11_ENABLE = 1;
		public const int CODE11_CHECKDIGIT = 2;
		public const int CODE11_ACCESSALL = 3;

		public const int MSIPLESSEY_ENABLE = 1;
		public const int MSIPLESSEY_CHECKDIGIT = 2;
		public const int MSIPLESSEY_CHECKMODE = 4;
		public const int MSIPLESSEY_ACCESSALL = 7;

		public const int UPCA_ENABLE = 1;
		public const int UPCA_FORMAT = 2;
		public const int UPCA_CHECKDIGIT = 4;
		public const int UPCA_ACCESSALL = 7;

		public const int ENA13_ENABLE = 1;
		public const int ENA13_FORMAT = 2;
		public const int ENA13_CHECKDIGIT = 4;
		public const int ENA13_ACCESSALL = 7;

		public const int UPCE_ENABLE = 1;
		public const int UPCE_FORMAT = 2;
		public const int UPCE_CHECKDIGIT = 4;
		public const int UPCE_ENABLECONVERT = 8;
		public const int UPCE_ENABLEEAN128 = 16;
		public const int UPCE_ACCESSALL = 31;

		public const int INTERLEAVED25_ENABLE = 1;
		public const int INTERLEAVED25_FIXLENGTH = 2;
		public const int INTERLEAVED25_CHECKDIGIT = 4;
		public const int INTERLEAVED25_VERIFYCHKSUM = 8;
		public const int INTERLEAVED25_ACCESSALL = 15;
		public const int INTERLEAVED25_MIN = 2;
		public const int INTERLEAVED25_MAX = 96;

		public const int CODABAR_ENABLE = 1;
		public const int CODABAR_STARTSTOP = 2;
		public const int CODABAR_TXCHKSUM = 4;
		public const int CODABAR_VERIFYCHKSUM = 8;
		public const int CODABAR_ACCESSALL = 15;

		public const int EAN8_ENABLE = 1;
		public const int EAN8_FORMAT = 2;
		public const int EAN8_CHECKDIGIT = 4;
		public const int EAN8_ENABLECONVERT = 8;
		public const int EAN8_ACCESSALL = 15;

		public const int CODE4_ENABLE = 1;
		public const int ISBN_ENABLE = 1;
		public const int KOREACODE35_ENABLE = 1;

		/// <summary>
		/// This is the size of the settings block that is exchanged with the engine and
		/// checksummed. The buffers are allocated one byte larger than these sizes.
		/// </summary>
		public const int FW_DATALEN = 128;
		private const int PACKAGE_SIZE = 256;

		/// <summary>
		/// Code-ID settings: SetCodeiDSupport toggles CODEID_Disable in byte 29 and either fills or
		/// zeroes the prefix table at the offsets that follow.
		/// </summary>
		public const int CODEID_SETUP_OFFSET = 30;
		public const int UserCODEID_SETUP_OFFSET1 = 64;
		public const byte CODEID_SET_USED = 8;
		public const byte CODEID_Disable = 16;
		public const byte CODEID_USER_DEFINE = 0;
		public const byte UserCODEID_SETUP_OFFSET2 = 65;
		public const byte UserCODEID_SETUP_OFFSET3 = 66;
		public const byte UserCODEID_SETUP_OFFSET4 = 67;
		public const byte UserCODEID_SETUP_OFFSET5 = 68;
		public const byte UserCODEID_SETUP_OFFSET6 = 69;
		public const byte UserCODEID_SETUP_OFFSET7 = 70;
		public const byte UserCODEID_SETUP_OFFSET8 = 71;
		public const byte UserCODEID_SETUP_OFFSET9 = 72;
		public const byte UserCODEID_SETUP_OFFSET10 = 73;
		public const byte UserCODEID_SETUP_OFFSET11 = 74;
		public const byte UserCODEID_SETUP_OFFSET12 = 75;
		public const byte UserCODEID_SETUP_OFFSET13 = 76;
		public const byte UserCODEID_SETUP_OFFSET14 = 77;
		public const byte UserCODEID_SETUP_OFFSET15 = 78;
		public const byte UserCODEID_SETUP_OFFSET16 = 79;

		/// <summary>
		/// These prefix-table offsets, 65 to 79, hold one byte per code type 1 to 15 in the same
		/// order. SetCodeiDSupport writes '1' to '9' and 'A' to 'F' here, and ByteToString turns
		/// those characters back into the type numbers.
		/// </summary>
		public const int EAN_13__UPC_A_Offset = 65;
		public const int EAN_8__JAN_8_Offset = 66;
		public const int UPC_E_Offset = 67;
		public const int CODE39_Offset = 68;
		public const int CODABAR__NW7_Offset = 69;
		public const int MATRIX2OF5_Offset = 70;
		public const int INDURSTRIAL2OF5_Offset = 71;
		public const int INTERLEAVED2OF5_Offset = 72;
		public const int CODE128__UCC_EAN_128_Offset = 73;
		public const int CODE93_Offset = 74;
		public const int CODE11_Offset = 75;
		public const int MSI__PLESSEY_Offset = 76;
		public const int CHINA_POSTAGE__Datalogic25_Offset = 77;
		public const int KOREA_CODE35_Offset = 78;
		public const int CODE4_Offset = 79;

		public const int SUCCESSED_TO_READ = 0;
		public const int FAILED_TO_READ = 16;
		public const int WRONG_TYPE_TO_READ = 32;
		public const int UNKNOW_TO_READ = 48;
		public const int DECODE_FAILED = 64;

		/// <summary>
		/// Code type numbers reported through nCodeType. Values 1 to 15 match the prefix characters
		/// written by SetCodeiDSupport; for example, prefix 'A' gives 10, which is CODE93.
		/// </summary>
		public const int UNKNOW_TYPE = 0;
		public const int EAN_13__UPC_A = 1;
		public const int EAN_8__JAN_8 = 2;
		public const int UPC_E = 3;
		public const int CODE39 = 4;
		public const int CODABAR__NW7 = 5;
		public const int MATRIX2OF5 = 6;
		public const int INDURSTRIAL2OF5 = 7;
		public const int INTERLEAVED2OF5 = 8;
		public const int CODE128__UCC_EAN_128 = 9;
		public const int CODE93 = 10;
		public const int CODE11 = 11;
		public const int MSI__PLESSEY = 12;
		public const int CHINA_POSTAGE__Datalogic25 = 13;
		public const int KOREA_CODE35 = 14;
		public const int CODE4 = 15;
		public const int CODE32__Italian_Pharmacy = 16;
		public const int ISBN = 17;
		public const int EAN_8_ConvertToEAN_13 = 18;
		public const int UPC_E_ConvertToUPC_A = 19;
		public const int UPC_EAN_Add_ON2__5 = 20;
		public const int IATA_25 = 21;

		/// <summary>
		/// These are inputs to CTL_CODE and CreateFileW. GENERIC_READ | GENERIC_WRITE opens each
		/// device for both directions, EXISTING is the open-existing disposition, and
		/// INVALID_HANDLE is compared with the handle that comes back.
		/// </summary>
		private const int FILE_DEVICE_KEYBOARD = 11;
		private const uint METHOD_NEITHER = 3;
		private const uint METHOD_BUFFERED = 0;
		private const uint FUNCTION = 2048;
		private const uint EXISTING = 3;
		private const uint GENERIC_READ = 0x80000000;
		private const uint GENERIC_WRITE = 0x40000000;
		private const int INVALID_HANDLE = -1;

		/// <summary>
		/// WndProc and subclasser_MessageEvent check incoming messages against these window message
		/// numbers.
		/// </summary>
		public const int WM_CHAR = 258;
		public const int WM_KEYDOWN = 256;
		public const int WM_KEYUP = 257;
		public const int WM_QUIT = 18;

		private const int VK_BACK = 8;
		private const int VK_TAB = 9;
		private const int VK_CLEAR = 12;
		private const int VK_RETURN = 13;
		private const int VK_END = 26;

		//Enable byte offset and bit of each symbology
		private const byte CODE39_ENABLE_OFFSET = 2;
		/// <summary>
		/// Enable bits live in bytes 2, 3 and 4, one bit per symbology. UPC-A and EAN-13 share bit
		/// 32 of byte 2, so enabling or disabling either one changes both.
		/// </summary>
		private const byte CODE39_ENABLE_BIT = 1;
		private const byte INDUSTRIAL25_ENABLE_OFFSET = 2;
		private const byte INDUSTRIAL25_ENABLE_BIT = 4;
		private const byte CHINAPOSTAGE_ENABLE_OFFSET = 3;
		private const byte CHINAPOSTAGE_ENABLE_BIT = 32;
		private const byte CODE93_ENABLE_OFFSET = 3;
		private const byte CODE93_ENABLE_BIT = 4;
		private const byte MATRIX25_ENABLE_OFFSET = 2;
		private const byte MATRIX25_ENABLE_BIT = 8;
		private const byte IATA_ENABLE_OFFSET = 4;
		private const byte IATA_ENABLE_BIT = 4;
		private const byte CODE128_ENABLE_OFFSET = 3;
		private const byte CODE128_ENABLE_BIT = 2;
		private const byte CODE11_ENABLE_OFFSET = 3;
		private const byte CODE11_ENABLE_BIT = 8;
		private const byte MSIPLESSEY_ENABLE_OFFSET = 3;
		private const byte MSIPLESSEY_ENABLE_BIT = 16;
		private const byte UPCA_ENABLE_OFFSET = 2;
		private const byte UPCA_ENABLE_BIT = 32;
		private const byte EAN13_ENABLE_OFFSET = 2;
		private const byte EAN13_ENABLE_BIT = 32;
		private const byte UPCE_ENABLE_OFFSET = 2;
		private const byte UPCE_ENABLE_BIT = 128;
		private const byte INTERLEAVED25_ENABLE_OFFSET = 2;
		private const byte INTERLEAVED25_ENABLE_BIT = 2;
		private const byte CODABAR_ENABLE_OFFSET = 2;
		private const byte CODABAR_ENABLE_BIT = 16;
		private const byte EAN8_ENABLE_OFFSET = 2;
		private const byte EAN8_ENABLE_BIT = 64;
		private const byte CODE4_ENABLE_OFFSET = 4;
		private const byte CODE4_ENABLE_BIT = 1;
		private const byte KOREACODE35_ENABLE_OFFSET = 4;
		private const byte KOREACODE35_ENABLE_BIT = 2;
		/// <summary>
		/// Byte 14 is compared with, and set to, the whole value 102 rather than a single bit. Any
		/// other content of that byte therefore reads as ISBN disabled.
		/// </summary>
		private const byte CODE32_ISBN_OFFSET = 14;
		private const byte CODE32_CODE32ENABLE_BIT = 102;

		//Serial packet bytes
		private const byte PACKET_HEAD = 43;
		/// <summary>
		/// The five head bytes followed by PACKET_COMMAND_SET or PACKET_COMMAND_GET form the 6-byte
		/// command. START, COMMAND_DATA and END are the three bytes that close a reply, and OK is
		/// the byte expected at RcvBuffer[0] after STANDBY.
		/// </summary>
		private const byte PACKET_HEAD2 = 37;
		private const byte PACKET_HEAD3 = 45;
		private const byte PACKET_HEAD4 = 36;
		private const byte PACKET_HEAD5 = 46;
		private const byte PACKET_COMMAND_SET = 51;
		private const byte PACKET_COMMAND_GET = 136;
		private const byte PACKET_COMMAND_DATA = 37;
		/// <summary>
		/// STANDBY and START share the value 2 but play different roles: STANDBY is sent on its
		/// own, while START is matched in the tail of a reply.
		/// </summary>
		private const byte PACKET_STANDBY = 2;
		private const byte PACKET_START = 2;
		private const byte PACKET_END = 3;
		private const byte PACKET_OK = 6;

		//Device names
		private const string scFileName = "KBD1:";
		/// <summary>
		/// KBD1: serves scan reads, stop-scan and the key mask. BAR1: receives only the
		/// barcode-info notification.
		/// </summary>
		private const string scBarCode = "BAR1:";
		#endregion

		#region Public Define
		//CodeID
		public int nCodeType
		{
			// The code type comes from the first byte of the last scan when bSetCodeID is true;
			// otherwise it keeps its previous value.
			get
			{
				return getType();
			}
		}

		//error code
		public int nErrorCode
		{
			get
			{
				// Holds 9 after a failed or empty ReadBarCode, and is reset to 0 on each key-up
				// and by clsEnv.
				return getErrorCode();
			}
		}

		//scan data Len
		public uint unLen
		{
			get
			{
				// The number of characters in strScanData, excluding a code-ID prefix and the
				// terminator.
				return getLen();
			}
		}

		//scan Data
		public string strScanData
		{
			get
			{
				// The string decoded by the last ByteToString call. It is not cleared on key-up,
				// so it can outlast a length that has been reset to 0.
				return getString();
			}
		}

		public bool bDisabled
		{
			get
			{
				// Reads and writes the static flag that WndProc checks; true lets a key-up trigger
				// ReadBarCode.
				return getEnable();
			}
			set
			{
				setEnable(value);
			}
		}

		/// <summary>
		/// subclasser_MessageEvent raises this event for the key messages it lets through.
		/// </summary>
		public event MessageEventHandler Message;
		#endregion

		#region Private Define
		/// <summary>
		/// These scan results are static because the static ByteToString writes them, so every
		/// instance reads the same values.
		/// </summary>
		private static uint m_unLen = 0;
		private static int m_nCodeType = 0;
		private static int m_nErrorCode = 0;
		private static bool m_bDiabled = false;

		/// <summary>
		/// m_bCodeID is the value GetBarCode_Settings returns and SetCodeID branches on. bSetCodeID
		/// makes ByteToString treat the first byte of a scan as a code-type prefix.
		/// </summary>
		public static bool m_bCodeID = false;
		public static bool bSetCodeID = false;

		/// <summary>
		/// GetBarCode_Settings sets this true as soon as the engine start call succeeds, before any
		/// data is read. GetCodeInfo and SetBarCode_Settings return false until then, and nothing
		/// in this class sets it back to false.
		/// </summary>
		private static bool bGetFirmwareInfo = false;

		/// <summary>
		/// Static initializers run in textual order, so this field already holds its value when the
		/// control codes below call CTL_CODE.
		/// </summary>
		internal static uint FILE_ANY_ACCESS = 0;

		/// <summary>
		/// Worked value: (11 &lt;&lt; 16) | (0 &lt;&lt; 14) | (2056 &lt;&lt; 2) | 0 = 0xB0000 +
		/// 0x2020 = 0xB2020. The stop-scan code uses function 2057 and gives 0xB2024, and the read
		/// code uses 2059 and gives 0xB202C.
		/// </summary>
		public static uint IOC_MaskKey = CTL_CODE(FILE_DEVICE_KEYBOARD,
		   FUNCTION + 8, METHOD_BUFFERED, FILE_ANY_ACCESS);
		//Mask key

		public static uint IOCTL_StopScan = CTL_CODE(FILE_DEVICE_KEYBOARD,
			FUNCTION + 9, METHOD_BUFFERED, FILE_ANY_ACCESS);
		//Stop Scan

		public static uint IOC_ReadBarCode = CTL_CODE(FILE_DEVICE_KEYBOARD,
			FUNCTION + 11, METHOD_BUFFERED, FILE_ANY_ACCESS);
		//Read bar code

		public static uint IOCTL_KBD_SET_BARCODE_INFO = 2;//Set DCD Info

		public static uint IOC_KbdConfigUpdate = 0xB002C;
		public static uint IOC_BarCodeSetToDefault = 0xB002C;

		public delegate void MessageEventHandler(object source, MessageEventArgs args);

		/// <summary>
		/// ReadBarCode fills these 257 bytes with the raw scan, and ByteToString then decodes them.
		/// </summary>
		private static byte[] BarCodeData;
		/// <summary>
		/// Holds the engine's 128-byte settings block plus one spare byte. GetBarCode_Settings
		/// fills it, GetCodeInfo decodes it, SetCodeInfo changes it and SetBarCode_Settings sends
		/// it.
		/// </summary>
		private static byte[] g_pFWData;
		/// <summary>
		/// Every serial read fills this scratch buffer. The checks look only at its first byte or
		/// at the tail of the latest read.
		/// </summary>
		private static byte[] RcvBuffer;
		private static string m_StrBarCodeData;
		/// <summary>
		/// The serial link to the engine. GetBarCode_Settings opens it with Init and
		/// SetBarCode_Settings closes it, so the two must run in that order.
		/// </summary>
		private SerialComm commDevice = new SerialComm();
		private string m_ThreadMsg;
		/// <summary>
		/// Run waits on this event and ends once it is signalled.
		/// </summary>
		private ManualResetEvent m_StopEvent;
		/// <summary>
		/// Every device method reuses this handle: each one opens the device, issues one control
		/// code and closes the handle again.
		/// </summary>
		private IntPtr hPort;

		/// <summary>
		/// The Code 39 and Matrix 2 of 5 setters use these fields as scratch, assigning them
		/// instead of declaring locals.
		/// </summary>
		public byte datapos;
		public byte databit;
		/// <summary>
		/// Holds the WParam of the last key message seen by WndProc.
		/// </summary>
		char cTest;
		private CBScanner fDevScanner;

		#endregion

		/// <summary>
		/// Allocates the shared static buffers, applies the key mask on KBD1: and keeps the stop
		/// event and message that Run uses. No settings are read here, so GetCodeInfo returns false
		/// until GetBarCode_Settings has run.
		/// </summary>
		public BodyWindow(CBScanner aDevScanner,ManualResetEvent StopEvent,String Msg)
		{
			g_pFWData = new byte[FW_DATALEN + 1];
			RcvBuffer = new byte[PACKAGE_SIZE + 1];

			fDevScanner = aDevScanner;

			// The return value is ignored, so a keyboard device that cannot be opened leaves the
			// mask unapplied without raising an error.
			SetKbdMask(0x02);

			m_StopEvent = StopEvent;
			m_ThreadMsg = Msg;

			BarCodeData = new byte[PACKAGE_SIZE + 1];

		}

		~BodyWindow()
		{
		}

		#region Setting parameter
		//GetCodeInfo
		public bool GetCodeInfo(ref _CODE39SET pSetting)
		{
			// Before GetBarCode_Settings has loaded a block, the method returns false and leaves
			// the caller's struct untouched.
			if (bGetFirmwareInfo == false)
				return false;

			byte mask;
			mask = g_pFWData[CODE39_SETUP_OFFSET];

			// Each section runs only when the caller set the matching request flag in Mask. Fields
			// whose flag is not set keep whatever the caller put there.
			if (Convert.ToBoolean(pSetting.Mask & CODE39_ENABLE))
			{
				byte datapos = CODE39_ENABLE_OFFSET;
				byte databit = CODE39_ENABLE_BIT;
			
				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
				pSetting.LengtnMin = g_pFWData[CODE39_MIN_OFFSET];
				pSetting.LengtnMax = g_pFWData[CODE39_MAX_OFFSET];
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE39_FORMAT))
			{
				// Format becomes 1 when bit 1 of byte 5 is set, and 0 otherwise.
				pSetting.Format = Convert.ToUInt16((Convert.ToBoolean(mask & CODE39_FORMAT_BIT)) ? (int)1 : (int)0);
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE39_STARTSTOP))
			{
				pSetting.fStartStop = Convert.ToBoolean(mask & CODE39_STARTSTOP_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE39_TXCHKSUM))
			{
				pSetting.fTxChkSum = Convert.ToBoolean(mask & CODE39_TXCHKSUM_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE39_VERIFYCHKSUM))
			{
				pSetting.fVerifyChkSum = Convert.ToBoolean(mask & CODE39_VCHKSUM_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE39_CODE32ENABLE))
			{
				pSetting.fEnableCode32 = Convert.ToBoolean(mask & CODE39_CODE32_BIT);
			}

			return true;
		}

		public bool GetCodeInfo(ref _INDUSTRIAL25SET pSetting)
		{
			byte mask;
			mask = g_pFWData[INDUSTRIAL25_SETUP_OFFSET];

			if (bGetFirmwareInfo == false)
				return false;

			if (Convert.ToBoolean(pSetting.Mask & INDUSTRIAL25_ENABLE))
			{
				byte datapos = INDUSTRIAL25_ENABLE_OFFSET;
				byte databit = INDUSTRIAL25_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & INDUSTRIAL25_FIXLENGTH))
			{
				// The fixed-length flag comes from bit 32 of byte 7. The three length bytes at
				// offsets 19 to 21 are copied as stored, without the clamping that SetCodeInfo
				// applies.
				pSetting.fFixLength = Convert.ToBoolean(mask & INDUSTRIAL25_LEN_BIT);
				pSetting.LengtnMin = g_pFWData[INDUSTRIAL25_MIN_OFFSET];
				pSetting.LengtnMax = g_pFWData[INDUSTRIAL25_MAX_OFFSET];
				pSetting.LengtnTrd = g_pFWData[INDUSTRIAL25_TRD_OFFSET];
			}

			if (Convert.ToBoolean(pSetting.Mask & INDUSTRIAL25_CHECKDIGIT))
			{
				pSetting.fCheckDigit = Convert.ToBoolean(mask & INDUSTRIAL25_CHKDIG_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & INDUSTRIAL25_VERIFYCHKSUM))
			{
				pSetting.fVerifyChkSum = Convert.ToBoolean(mask & INDUSTRIAL25_VCHKSUM_BIT);
			}

			return true;
		}

		public bool GetCodeInfo(ref _CHINAPOSTSET pSetting)
		{
			byte mask;
			mask = g_pFWData[CHINAPOSTAGE_SETUP_OFFSET];

			if (bGetFirmwareInfo == false)
				return false;

			if (Convert.ToBoolean(pSetting.Mask & CHINAPOSTAGE_ENABLE))
			{
				byte datapos = CHINAPOSTAGE_ENABLE_OFFSET;
				byte databit = CHINAPOSTAGE_ENABLE_BIT;
				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & CHINAPOSTAGE_FIXLENGTH))
			{
				pSetting.fFixLength = Convert.ToBoolean(mask & CHINAPOSTAGE_LEN_BIT);
				pSetting.LengtnMin = g_pFWData[CHINAPOSTAGE_MIN_OFFSET];
				pSetting.LengtnMax = g_pFWData[CHINAPOSTAGE_MAX_OFFSET];
				pSetting.LengtnTrd = g_pFWData[CHINAPOSTAGE_TRD_OFFSET];
			}

			if (Convert.ToBoolean(pSetting.Mask & CHINAPOSTAGE_CHECKDIGIT))
			{
				pSetting.fCheckDigit = Convert.ToBoolean(mask & CHINAPOSTAGE_CHKDIG_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & CHINAPOSTAGE_VERIFYCHKSUM))
			{
				pSetting.fVerifyChkSum = Convert.ToBoolean(mask & CHINAPOSTAGE_VCHKSUM_BIT);
			}

			return true;
		}

		public bool GetCodeInfo(ref _CODE93SET pSetting)
		{
			byte mask;
			mask = g_pFWData[CODE93_SETUP_OFFSET];

			if (bGetFirmwareInfo == false)
				return false;

			if (Convert.ToBoolean(pSetting.Mask & CODE93_ENABLE))
			{
				byte datapos = CODE93_ENABLE_OFFSET;
				byte databit = CODE93_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE93_CONCATENATION))
			{
				// Concatenation is bit 32 of byte 5, the same byte that holds the Code 39 flags.
				pSetting.fConcate = Convert.ToBoolean(mask & CODE93_CONCAT_BIT);
			}
			return true;
		}

		public bool GetCodeInfo(ref _MATRIX25SET pSetting)
		{
			byte mask1, mask2;
			mask1 = g_pFWData[MATRIX25_SETUP1_OFFSET];
			mask2 = g_pFWData[MATRIX25_SETUP2_OFFSET];

			if (bGetFirmwareInfo == false)
				return false;

			if (Convert.ToBoolean(pSetting.Mask & MATRIX25_ENABLE))
			{
				byte datapos = MATRIX25_ENABLE_OFFSET;
				byte databit = MATRIX25_ENABLE_BIT;
				
				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & MATRIX25_FIXLENGTH))
			{
				// Matrix 2 of 5 spreads its flags over two bytes: fixed length is bit 1 of byte 8,
				// while the check digit and checksum verification are bits 128 and 64 of byte 7.
				pSetting.fFixLength = Convert.ToBoolean(mask2 & MATRIX25_LEN_BIT);
				pSetting.LengtnMin = g_pFWData[MATRIX25_MIN_OFFSET];
				pSetting.LengtnMax = g_pFWData[MATRIX25_MAX_OFFSET];
				pSetting.LengtnTrd = g_pFWData[MATRIX25_TRD_OFFSET];
			}

			if (Convert.ToBoolean(pSetting.Mask & MATRIX25_CHECKDIGIT))
			{
				pSetting.fCheckDigit = Convert.ToBoolean(mask1 & MATRIX25_CHKDIG_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & MATRIX25_VERIFYCHKSUM))
			{
				pSetting.fVerifyChkSum = Convert.ToBoolean(mask1 & MATRIX25_VCHKSUM_BIT);
			}

			return true;
		}

		public bool GetCodeInfo(ref _IATASET pSetting)
		{
			if (bGetFirmwareInfo == false)
				return false;

			byte datapos;
			byte databit;

			datapos = IATA_ENABLE_OFFSET;

			databit = IATA_ENABLE_BIT;

			// IATA has only an enable bit, so Mask is not consulted.
			pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);


			return true;
		}

		public bool GetCodeInfo(ref _CODE128SET pSetting)
		{
			if (bGetFirmwareInfo == false)
				return false;

			byte datapos;
			byte databit;

			datapos = CODE128_ENABLE_OFFSET;

			databit = CODE128_ENABLE_BIT;

			pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);


			return true;
		}

		public bool GetCodeInfo(ref _CODE11SET pSetting)
		{
			byte mask;
			mask = g_pFWData[CODE11_SETUP_OFFSET];

			if (bGetFirmwareInfo == false)
				return false;

			if (Convert.ToBoolean(pSetting.Mask & CODE11_ENABLE))
			{
				byte datapos = CODE11_ENABLE_OFFSET;
				byte databit = CODE11_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE11_CHECKDIGIT))
			{
				pSetting.fCheckDigit = Convert.ToBoolean(mask & CODE11_CHKDIG_BIT);
				// Digit is the inverse of bit 1: a set bit gives 0 and a clear bit gives 1.
				// SetCodeInfo uses the same mapping, so a value read here writes back unchanged.
				pSetting.Digit = Convert.ToUInt16((Convert.ToBoolean(mask & CODE11_DIGITS_BIT)) ? (int)0 : (int)1);
			}

			return true;
		}

		public bool GetCodeInfo(ref _MSIPLESSEYSET pSetting)
		{
			byte Mask;
			Mask = g_pFWData[MSIPLESSEY_SETUP_OFFSET];

			if (bGetFirmwareInfo == false)
				return false;

			if (Convert.ToBoolean(pSetting.Mask & MSIPLESSEY_ENABLE))
			{
				byte datapos = MSIPLESSEY_ENABLE_OFFSET;
				byte databit = MSIPLESSEY_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & MSIPLESSEY_CHECKDIGIT))
			{
				// fCheckDigit is true when bit 128 is clear, the opposite sense from the other
				// symbologies. Digit is likewise the inverse of bit 64.
				pSetting.fCheckDigit = !Convert.ToBoolean(Mask & MSIPLESSEY_CHKDIG_BIT);
				pSetting.Digit = Convert.ToUInt16((Convert.ToBoolean(Mask & MSIPLESSEY_DIGITS_BIT)) ? (int)0 : (int)1);
			}

			if (Convert.ToBoolean(pSetting.Mask & MSIPLESSEY_CHECKMODE))
			{
				// CheckMode is bits 16 and 32 shifted down. For example, a byte of 0x30 gives
				// (0x30 >> 4) & 3 = 3, and 0x10 gives 1.
				pSetting.CheckMode = Convert.ToUInt16((Mask >> 4) & (int)0x0003);
			}

			return true;
		}

		public bool GetCodeInfo(ref _UPCASET pSetting)
		{
			byte mask;
			if (bGetFirmwareInfo == false)
				return false;

			mask = g_pFWData[UPCA_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & UPCA_ENABLE))
			{
				byte datapos = UPCA_ENABLE_OFFSET;
				byte databit = UPCA_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCA_FORMAT))
			{
				// The two-bit field in bits 8 and 16 maps to Format as 3 minus its raw value, so
				// raw 0 gives 3 and raw 3 gives 0. For example, a byte of 0x10 gives (0x10 >> 3) &
				// 3 = 2, so Format becomes 1.
				switch ((mask >> 3) & 0x03)
				{
					case 0:
						pSetting.Format = (uint)3;       //Disable
						break;
					case 1:
						pSetting.Format = (uint)2;       //2 digits
						break;
					case 2:
						pSetting.Format = (uint)1;       //5 digits
						break;
					case 3:
						pSetting.Format = (uint)0;       //7 digits
						break;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCA_CHECKDIGIT))
			{
				pSetting.fCheckDigit = Convert.ToBoolean(mask & UPCA_CHKDIG_BIT);
			}

			return true;
		}

		public bool GetCodeInfo(ref _ENA13SET pSetting)
		{
			byte mask;
			if (bGetFirmwareInfo == false)
				return false;

			mask = g_pFWData[EAN13_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & ENA13_ENABLE))
			{
				byte datapos = EAN13_ENABLE_OFFSET;
				byte databit = EAN13_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & ENA13_FORMAT))
			{
				// This is the same mapping as UPC-A, but on bits 1 and 2 of the shared byte 12.
				// For example, a byte of 0x01 gives raw 1 and Format 2.
				switch (mask & 0x03)
				{
					case 0:
						pSetting.Format = (uint)3;       //Disable
						break;
					case 1:
						pSetting.Format = (uint)2;       //2 digits
						break;
					case 2:
						pSetting.Format = (uint)1;       //5 digits
						break;
					case 3:
						pSetting.Format = (uint)0;       //7 digits
						break;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & ENA13_CHECKDIGIT))
			{
				pSetting.fCheckDigit = Convert.ToBoolean(mask & EAN13_CHKDIG_BIT);
			}

			return true;
		}

		public bool GetCodeInfo(ref _UPCESET pSetting)
		{
			byte mask1, mask2;

			mask1 = g_pFWData[UPCE_SETUP1_OFFSET];

			mask2 = g_pFWData[UPCE_SETUP2_OFFSET];

			if (bGetFirmwareInfo == false)
				return false;

			if (Convert.ToBoolean(pSetting.Mask & UPCE_ENABLE))
			{
				byte datapos = UPCE_ENABLE_OFFSET;
				byte databit = UPCE_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCE_FORMAT))
			{
				// Format is 0 when bit 1 of byte 13 is set and 1 when it is clear.
				pSetting.Format = Convert.ToUInt16((Convert.ToBoolean(mask1 & UPCE_TRANDIGIT_BIT)) ? (int)0 : (int)1);
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCE_CHECKDIGIT))
			{
				pSetting.fCheckDigit = Convert.ToBoolean(mask1 & UPCE_CHKDIG_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCE_ENABLECONVERT))
			{
				pSetting.fConvertEtoA = Convert.ToBoolean(mask1 & UPCE_ECONVA_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCE_ENABLEEAN128))
			{
				// The EAN-128 flag is read from byte 11, not from byte 13 like the other UPC-E
				// flags.
				pSetting.fEnableEAN128 = Convert.ToBoolean(mask2 & UPCE_EAN128_BIT);
			}

			return true;
		}

		public bool GetCodeInfo(ref _INTERLEAVED25SET pSetting)
		{
			if (bGetFirmwareInfo == false)
				return false;

			byte mask;
			mask = g_pFWData[INTERLEAVED25_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & INTERLEAVED25_ENABLE))
			{
				byte datapos = INTERLEAVED25_ENABLE_OFFSET;
				byte databit = INTERLEAVED25_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & INTERLEAVED25_FIXLENGTH))
			{
				pSetting.fFixLength = Convert.ToBoolean(mask & INTERLEAVED25_LEN_BIT);
				pSetting.LengtnMin = g_pFWData[INTERLEAVED25_MIN_OFFSET];
				pSetting.LengtnMax = g_pFWData[INTERLEAVED25_MAX_OFFSET];
				pSetting.LengtnTrd = g_pFWData[INTERLEAVED25_TRD_OFFSET];
			}

			if (Convert.ToBoolean(pSetting.Mask & INTERLEAVED25_CHECKDIGIT))
			{
				pSetting.fCheckDigit = Convert.ToBoolean(mask & INTERLEAVED25_CHKDIG_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & INTERLEAVED25_VERIFYCHKSUM))
			{
				pSetting.fVerifyChkSum = Convert.ToBoolean(mask & INTERLEAVED25_VCHKSUM_BIT);
			}

			return true;
		}

		public bool GetCodeInfo(ref _CODABARSET pSetting)
		{
			if (bGetFirmwareInfo == false)
				return false;

			byte mask;
			mask = g_pFWData[CODABAR_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & CODABAR_ENABLE))
			{
				byte datapos = CODABAR_ENABLE_OFFSET;
				byte databit = CODABAR_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & CODABAR_STARTSTOP))
			{
				// fStartStop reflects bit 64 only, although SetCodeInfo writes bits 64 and 128
				// together.
				pSetting.fStartStop = Convert.ToBoolean(mask & CODABAR_SS0_BIT);
				// fStartSel1 is the two-bit number in bits 1 and 2, from 0 to 3. For example, a
				// byte of 0x43 gives 0x43 & 3 = 3.
				pSetting.fStartSel1 = Convert.ToUInt16(mask & (CODABAR_ABCD0_BIT | CODABAR_ABCD1_BIT));
				// fStartSel2 is the inverse of bit 4: a set bit gives 0 and a clear bit gives 1.
				pSetting.fStartSel2 = Convert.ToUInt16((Convert.ToBoolean(mask & CODABAR_abcd_BIT)) ? (int)0 : (int)1);
			}

			if (Convert.ToBoolean(pSetting.Mask & CODABAR_TXCHKSUM))
			{
				pSetting.fTxChkSum = Convert.ToBoolean(mask & CODABAR_TXCHKSUM_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & CODABAR_VERIFYCHKSUM))
			{
				pSetting.fVerifyChkSum = Convert.ToBoolean((Convert.ToBoolean(mask & CODABAR_VCHKSUM_BIT)) ? (int)1 : (int)0);
			}

			return true;
		}

		public bool GetCodeInfo(ref _EAN8SET pSetting)
		{
			byte mask, maskConvert, maskNot5Zero;

			mask = g_pFWData[EAN8_SETUP1_OFFSET];

			maskConvert = g_pFWData[EAN8_SETUP2_OFFSET];

			maskNot5Zero = g_pFWData[EAN8_SETUP3_OFFSET];

			if (bGetFirmwareInfo == false)
				return false;

			if (Convert.ToBoolean(pSetting.Mask & EAN8_ENABLE))
			{
				byte datapos = EAN8_ENABLE_OFFSET;
				byte databit = EAN8_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			if (Convert.ToBoolean(pSetting.Mask & EAN8_FORMAT))
			{
				// Format is the inverse of bit 64 of byte 12: a set bit gives 0 and a clear bit
				// gives 1.
				pSetting.Format = Convert.ToUInt16((Convert.ToBoolean(mask & EAN8_FORMAT_BIT)) ? (int)0 : (int)1);
			}

			if (Convert.ToBoolean(pSetting.Mask & EAN8_CHECKDIGIT))
			{
				pSetting.fCheckDigit = Convert.ToBoolean(mask & EAN8_CHKDIG_BIT);
			}

			if (Convert.ToBoolean(pSetting.Mask & EAN8_ENABLECONVERT))
			{
				// Conversion comes from bit 8 of byte 13. The five-zero selection comes from bit 2
				// of byte 11, inverted so that a set bit gives 0.
				pSetting.fConvert8to13 = Convert.ToBoolean(maskConvert & EAN8_8CONV13_BIT);
				pSetting.Trans5ZeroSel = Convert.ToUInt16((Convert.ToBoolean(maskNot5Zero & EAN8_5ZERO_BIT)) ? (int)0 : (int)1);
			}

			return true;
		}

		public bool GetCodeInfo(ref _CODE4SET pSetting)
		{
			byte datapos;
			byte databit;

			pSetting.Mask = 0;
			pSetting.fEnable = true;

			if (bGetFirmwareInfo == false)
				return false;

			if (Convert.ToBoolean(pSetting.Mask & CODE4_ENABLE))
			{
				datapos = CODE4_ENABLE_OFFSET;
				databit = CODE4_ENABLE_BIT;

				pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);
			}

			return true;
		}

		public bool GetCodeInfo(ref _ISBNSET pSetting)
		{
			byte datapos;
			byte databit;

			if (bGetFirmwareInfo == false)
				return false;

			datapos = CODE32_ISBN_OFFSET;
			databit = CODE32_CODE32ENABLE_BIT;

			// ISBN reads as enabled only when byte 14 equals 102 exactly; a byte with any other
			// bits set as well reads as disabled.
			if (g_pFWData[datapos] == databit)
				pSetting.fEnable = true;
			else
				pSetting.fEnable = false;

			return true;
		}

		public bool GetCodeInfo(ref _KOREACODE35SET pSetting)
		{
			byte datapos;
			byte databit;

			if (bGetFirmwareInfo == false)
				return false;

			datapos = KOREACODE35_ENABLE_OFFSET;

			databit = KOREACODE35_ENABLE_BIT;

			pSetting.fEnable = Convert.ToBoolean(g_pFWData[datapos] & databit);


			return true;
		}
		#endregion

		#region Set
		//Set Information
		public bool SetCodeInfo(_INDUSTRIAL25SET pSetting)
		{
			// Changes only the in-memory copy in g_pFWData; nothing reaches the engine until
			// SetBarCode_Settings sends the block. The setup byte is read into a local, edited
			// there and stored back at the end, so the bits of other symbologies sharing byte 7
			// are preserved.
			byte mask = g_pFWData[INDUSTRIAL25_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & INDUSTRIAL25_ENABLE))
			{
				byte datapos = INDUSTRIAL25_ENABLE_OFFSET;
				byte databit = INDUSTRIAL25_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					// (byte)~databit keeps every bit except databit; for bit 4 the mask is 0xFB.
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & INDUSTRIAL25_FIXLENGTH))
			{
				if (pSetting.fFixLength)
				{
					mask |= INDUSTRIAL25_LEN_BIT;
				}
				else
				{
					mask &= unchecked((byte)~INDUSTRIAL25_LEN_BIT);
				}

				// Length bytes are clamped. With MIN 2 and MAX 48, a LengtnMin of 0 stores 2, a
				// LengtnMax of 60 stores 48, and a LengtnTrd of 100 stores max(2, min(48, 100)) =
				// 48. The helpers convert the chosen value to a byte, so a value outside 0 to 255
				// that survives the clamp throws OverflowException. Min is not checked against
				// Max.
				g_pFWData[INDUSTRIAL25_MIN_OFFSET] = max(INDUSTRIAL25_MIN, pSetting.LengtnMin);
				g_pFWData[INDUSTRIAL25_MAX_OFFSET] = min(INDUSTRIAL25_MAX, pSetting.LengtnMax);
				g_pFWData[INDUSTRIAL25_TRD_OFFSET] = max(INDUSTRIAL25_MIN, min(INDUSTRIAL25_MAX, pSetting.LengtnTrd));
			}

			if (Convert.ToBoolean(pSetting.Mask & INDUSTRIAL25_CHECKDIGIT))
			{
				if (Convert.ToBoolean(pSetting.fCheckDigit))
				{
					mask |= INDUSTRIAL25_CHKDIG_BIT;
				}
				else
				{
					mask &= unchecked((byte)~INDUSTRIAL25_CHKDIG_BIT);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & INDUSTRIAL25_VERIFYCHKSUM))
			{
				if (Convert.ToBoolean(pSetting.fVerifyChkSum))
				{
					mask |= INDUSTRIAL25_VCHKSUM_BIT;
				}
				else
				{
					mask &= unchecked((byte)~INDUSTRIAL25_VCHKSUM_BIT);
				}
			}

			// The edited byte is written back even when no flag was requested, which stores it
			// unchanged.
			g_pFWData[INDUSTRIAL25_SETUP_OFFSET] = mask;

			return true;
		}

		public bool SetCodeInfo(_CHINAPOSTSET pSetting)
		{
			byte mask = g_pFWData[CHINAPOSTAGE_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & CHINAPOSTAGE_ENABLE))
			{
				byte datapos = CHINAPOSTAGE_ENABLE_OFFSET;
				byte databit = CHINAPOSTAGE_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CHINAPOSTAGE_FIXLENGTH))
			{
				if (Convert.ToBoolean(pSetting.fFixLength))
				{
					mask |= CHINAPOSTAGE_LEN_BIT;
				}
				else
				{
					mask &= unchecked((byte)~CHINAPOSTAGE_LEN_BIT);
				}

				// This uses the same clamping with limits 2 and 80; for example, a LengtnMax of 90
				// stores 80.
				g_pFWData[CHINAPOSTAGE_MIN_OFFSET] = max(CHINAPOSTAGE_MIN, pSetting.LengtnMin);
				g_pFWData[CHINAPOSTAGE_MAX_OFFSET] = min(CHINAPOSTAGE_MAX, pSetting.LengtnMax);
				g_pFWData[CHINAPOSTAGE_TRD_OFFSET] = max(CHINAPOSTAGE_MIN, min(CHINAPOSTAGE_MAX, pSetting.LengtnTrd));
			}

			if (Convert.ToBoolean(pSetting.Mask & CHINAPOSTAGE_CHECKDIGIT))
			{
				if (Convert.ToBoolean(pSetting.fCheckDigit))
				{
					mask |= CHINAPOSTAGE_CHKDIG_BIT;
				}
				else
				{
					mask &= unchecked((byte)~CHINAPOSTAGE_CHKDIG_BIT);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CHINAPOSTAGE_VERIFYCHKSUM))
			{
				if (Convert.ToBoolean(pSetting.fVerifyChkSum))
				{
					mask |= CHINAPOSTAGE_VCHKSUM_BIT;
				}
				else
				{
					mask &= unchecked((byte)~CHINAPOSTAGE_VCHKSUM_BIT);
				}
			}

			g_pFWData[CHINAPOSTAGE_SETUP_OFFSET] = mask;
			return true;
		}

		public bool SetCodeInfo(_CODE39SET pSetting)
		{
			// Unlike the other setters, this one first reloads the whole settings block from the
			// engine. Edits that other SetCodeInfo calls made in memory are therefore replaced by
			// the engine's values before the Code 39 bits are applied, and the reload can throw
			// BarcodeException.
			GetBarCode_Settings(true);

			byte mask = g_pFWData[CODE39_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & CODE39_ENABLE))
			{

				// This assigns the instance fields datapos and databit rather than locals.
				datapos = CODE39_ENABLE_OFFSET;
				databit = CODE39_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					// Clearing goes through int. For example, with bit 1 and a stored byte of
					// 0x03, 0x03 & ~1 = 0x02, which Convert.ToByte accepts because the result
					// stays within 0 to 255.
					int bit = Convert.ToInt32(databit);

					databit = Convert.ToByte(Convert.ToInt32(g_pFWData[datapos]) & ~bit);

					g_pFWData[datapos] = databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE39_FORMAT))
			{
				// Format 1 sets bit 1; any other value clears it.
				if (Convert.ToBoolean(pSetting.Format == (uint)1))
				{
					mask |= CODE39_FORMAT_BIT;
				}
				else
				{

					int bit = Convert.ToInt32(CODE39_FORMAT_BIT);
					int value = Convert.ToInt32(Convert.ToInt32(mask) & ~bit);

					mask = Convert.ToByte(value);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE39_STARTSTOP))
			{
				if (Convert.ToBoolean(pSetting.fStartStop))
				{
					mask |= CODE39_STARTSTOP_BIT;
				}
				else
				{
					int bit = Convert.ToInt32(CODE39_STARTSTOP_BIT);
					int value = Convert.ToInt32(Convert.ToInt32(mask) & ~bit);

					mask = Convert.ToByte(value);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE39_TXCHKSUM))
			{
				if (Convert.ToBoolean(pSetting.fTxChkSum))
				{
					mask |= CODE39_TXCHKSUM_BIT;
				}
				else
				{
					mask &= unchecked((byte)~CODE39_TXCHKSUM_BIT);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE39_VERIFYCHKSUM))
			{
				if (pSetting.fVerifyChkSum)
				{
					mask |= CODE39_VCHKSUM_BIT;
				}
				else
				{
					mask &= unchecked((byte)~CODE39_VCHKSUM_BIT);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE39_CODE32ENABLE))
			{
				if (Convert.ToBoolean(pSetting.fEnableCode32))
				{
					mask |= CODE39_CODE32_BIT;
				}
				else
				{
					mask &= unchecked((byte)~CODE39_CODE32_BIT);
				}
			}

			g_pFWData[CODE39_SETUP_OFFSET] = mask;
			// Sends the whole block and returns SetBarCode_Settings's result, so on success this
			// overload also closes the port and stops the scan.
			return SetBarCode_Settings();
		}

		public bool SetCodeInfo(_CODE93SET pSetting)
		{
			byte mask = g_pFWData[CODE93_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & CODE93_ENABLE))
			{
				byte datapos = CODE93_ENABLE_OFFSET;
				byte databit = CODE93_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE93_CONCATENATION))
			{
				if (pSetting.fConcate)
				{
					mask |= CODE93_CONCAT_BIT;
				}
				else
				{
					mask &= unchecked((byte)~CODE93_CONCAT_BIT);
				}
			}

			g_pFWData[CODE93_SETUP_OFFSET] = mask;

			return true;
		}

		public bool SetCodeInfo(_MATRIX25SET pSetting)
		{
			// Both bytes are read up front and written back, because the fixed-length flag lives
			// in byte 8 and the check flags in byte 7.
			byte mask1 = g_pFWData[MATRIX25_SETUP1_OFFSET];
			byte mask2 = g_pFWData[MATRIX25_SETUP2_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & MATRIX25_ENABLE))
			{
				datapos = MATRIX25_ENABLE_OFFSET;
				databit = MATRIX25_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & MATRIX25_FIXLENGTH))
			{
				if (pSetting.fFixLength)
				{
					mask2 |= MATRIX25_LEN_BIT;
				}
				else
				{
					mask2 &= unchecked((byte)~MATRIX25_LEN_BIT);
				}
				// These are clamped to 2 through 80, like the other length bytes.
				g_pFWData[MATRIX25_MIN_OFFSET] = max(MATRIX25_MIN, pSetting.LengtnMin);
				g_pFWData[MATRIX25_MAX_OFFSET] = min(MATRIX25_MAX, pSetting.LengtnMax);
				g_pFWData[MATRIX25_TRD_OFFSET] = max(MATRIX25_MIN, min(MATRIX25_MAX, pSetting.LengtnTrd));
			}

			if (Convert.ToBoolean(pSetting.Mask & MATRIX25_CHECKDIGIT))
			{
				if (pSetting.fCheckDigit)
				{
					mask1 |= MATRIX25_CHKDIG_BIT;
				}
				else
				{
					mask1 &= unchecked((byte)~MATRIX25_CHKDIG_BIT);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & MATRIX25_VERIFYCHKSUM))
			{
				if (Convert.ToBoolean(pSetting.fVerifyChkSum))
				{
					mask1 |= MATRIX25_VCHKSUM_BIT;
				}
				else
				{
					mask1 &= unchecked((byte)~MATRIX25_VCHKSUM_BIT);
				}
			}

			g_pFWData[MATRIX25_SETUP1_OFFSET] = mask1;
			g_pFWData[MATRIX25_SETUP2_OFFSET] = mask2;

			return true;
		}

		public bool SetCodeInfo(_IATASET pSetting)
		{
			byte datapos = IATA_ENABLE_OFFSET;
			byte databit = IATA_ENABLE_BIT;

			// IATA has only the enable bit, so Mask is not consulted and the bit is always
			// rewritten.
			if (pSetting.fEnable)
			{
				g_pFWData[datapos] |= databit;
			}
			else
			{
				g_pFWData[datapos] &= (byte)~databit;
			}

			return true;
		}

		public bool SetCodeInfo(_CODE128SET pSetting)
		{
			byte datapos = CODE128_ENABLE_OFFSET;
			byte databit = CODE128_ENABLE_BIT;

			if (pSetting.fEnable)
			{
				g_pFWData[datapos] |= databit;
			}
			else
			{
				g_pFWData[datapos] &= (byte)~databit;
			}

			return true;
		}

		public bool SetCodeInfo(_CODE11SET pSetting)
		{
			byte mask = g_pFWData[CODE11_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & CODE11_ENABLE))
			{
				byte datapos = CODE11_ENABLE_OFFSET;
				byte databit = CODE11_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CODE11_CHECKDIGIT))
			{
				// The check digit follows fCheckDigit. Digit 1 clears bit 1 and any other value
				// sets it, matching the inverted read in GetCodeInfo.
				mask = pSetting.fCheckDigit ? (byte)(mask | CODE11_CHKDIG_BIT) : (byte)(mask & unchecked((byte)~CODE11_CHKDIG_BIT));

				mask = pSetting.Digit == (uint)1 ? (byte)(mask & unchecked((byte)~CODE11_DIGITS_BIT)) : (byte)(mask | CODE11_DIGITS_BIT);
			}

			g_pFWData[CODE11_SETUP_OFFSET] = mask;

			return true;
		}

		public bool SetCodeInfo(_MSIPLESSEYSET pSetting)
		{
			byte mask = g_pFWData[MSIPLESSEY_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & MSIPLESSEY_ENABLE))
			{
				byte datapos = MSIPLESSEY_ENABLE_OFFSET;
				byte databit = MSIPLESSEY_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & MSIPLESSEY_CHECKDIGIT))
			{
				if (pSetting.fCheckDigit)
				{
					// Turning the check digit on first clears both bits 128 and 64, then sets bit
					// 64 back unless Digit is 1. For example, Digit 0 on a byte of 0xC0 gives
					// 0x40.
					mask = (byte)(mask & unchecked((byte)~(MSIPLESSEY_CHKDIG_BIT | MSIPLESSEY_DIGITS_BIT)));
					mask = pSetting.Digit == (uint)1 ? (byte)(mask & unchecked((byte)~MSIPLESSEY_DIGITS_BIT)) : (byte)(mask | MSIPLESSEY_DIGITS_BIT);

				}
				else
				{
					// Turning it off sets both bits, which GetCodeInfo reads back as fCheckDigit
					// false and Digit 0.
					mask = (byte)(mask | (byte)(MSIPLESSEY_CHKDIG_BIT | MSIPLESSEY_DIGITS_BIT));
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & MSIPLESSEY_CHECKMODE))
			{
				// Only bit 16 is cleared and rewritten, from the low bit of CheckMode; bit 32
				// keeps its stored value. For example, CheckMode 3 gives (3 << 4) & 16 = 16.
				mask = (byte)((byte)(mask & unchecked((byte)~MSIPLESSEY_CHKMODE0_BIT)) | ((pSetting.CheckMode << 4) & MSIPLESSEY_CHKMODE0_BIT));
			}

			g_pFWData[MSIPLESSEY_SETUP_OFFSET] = mask;

			return true;
		}

		public bool SetCodeInfo(_UPCASET pSetting)
		{
			byte mask = g_pFWData[UPCA_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & UPCA_ENABLE))
			{
				byte datapos = UPCA_ENABLE_OFFSET;
				byte databit = UPCA_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCA_FORMAT))
			{
				// This is the inverse of the read mapping: Format 0 sets bits 8 and 16 (raw 3), 1
				// sets only 16 (raw 2), 2 sets only 8 (raw 1), and 3 clears both (raw 0). Any
				// other Format leaves the bits unchanged.
				switch (pSetting.Format)
				{
					case (uint)0:
						mask = (byte)((byte)((byte)(mask | UPCA_TRANDIGIT_BIT) | UPCA_TRANZERO_BIT));
						break;
					case (uint)1:
						mask = (byte)(mask & unchecked((byte)~UPCA_TRANDIGIT_BIT));
						mask = (byte)(mask | UPCA_TRANZERO_BIT);
						break;
					case (uint)2:
						mask = (byte)(mask | UPCA_TRANDIGIT_BIT);
						mask = (byte)(mask & unchecked((byte)~UPCA_TRANZERO_BIT));
						break;
					case (uint)3:
						mask = (byte)(mask & unchecked((byte)~UPCA_TRANDIGIT_BIT));
						mask = (byte)(mask & unchecked((byte)~UPCA_TRANZERO_BIT));
						break;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCA_CHECKDIGIT))
			{
				if (pSetting.fCheckDigit)
				{
					mask |= UPCA_CHKDIG_BIT;
				}
				else
				{
					mask &= unchecked((byte)~UPCA_CHKDIG_BIT);
				}
			}

			g_pFWData[UPCA_SETUP_OFFSET] = mask;

			return true;
		}

		public bool SetCodeInfo(_ENA13SET pSetting)
		{
			byte mask = g_pFWData[EAN13_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & ENA13_ENABLE))
			{
				byte datapos = EAN13_ENABLE_OFFSET;
				byte databit = EAN13_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & ENA13_FORMAT))
			{
				// The same table applies to bits 1 and 2; Format values above 3 change nothing.
				switch (pSetting.Format)
				{
					case (uint)0:
						mask = (byte)((byte)((byte)(mask | EAN13_TRANDIGIT_BIT) | EAN13_TRANZERO_BIT));
						break;
					case (uint)1:
						mask = (byte)((mask & unchecked((byte)~EAN13_TRANDIGIT_BIT)));
						mask = (byte)(mask | EAN13_TRANZERO_BIT);
						break;
					case (uint)2:
						mask = (byte)(mask | EAN13_TRANDIGIT_BIT);
						mask = (byte)(mask & unchecked((byte)~EAN13_TRANZERO_BIT));
						break;
					case (uint)3:
						mask = (byte)(mask & unchecked((byte)~EAN13_TRANDIGIT_BIT));
						mask = (byte)(mask & unchecked((byte)~EAN13_TRANZERO_BIT));
						break;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & ENA13_CHECKDIGIT))
			{
				if (pSetting.fCheckDigit)
				{
					mask |= EAN13_CHKDIG_BIT;
				}
				else
				{
					mask &= unchecked((byte)~EAN13_CHKDIG_BIT);
				}
			}

			g_pFWData[EAN13_SETUP_OFFSET] = mask;

			return true;
		}

		public bool SetCodeInfo(_UPCESET pSetting)
		{
			byte mask1 = g_pFWData[UPCE_SETUP1_OFFSET];
			byte mask2 = g_pFWData[UPCE_SETUP2_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & UPCE_ENABLE))
			{
				byte datapos = UPCE_ENABLE_OFFSET;
				byte databit = UPCE_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCE_FORMAT))
			{
				// Format 0 sets bit 1 and Format 1 clears it; other values leave the bit as
				// stored.
				switch (pSetting.Format)
				{
					case (uint)0:
						mask1 |= UPCE_TRANDIGIT_BIT;
						break;
					case (uint)1:
						mask1 &= unchecked((byte)~UPCE_TRANDIGIT_BIT);
						break;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCE_CHECKDIGIT))
			{
				if (pSetting.fCheckDigit)
				{
					mask1 |= UPCE_CHKDIG_BIT;
				}
				else
				{
					mask1 &= unchecked((byte)~UPCE_CHKDIG_BIT);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCE_ENABLECONVERT))
			{
				if (pSetting.fConvertEtoA)
				{
					mask1 |= UPCE_ECONVA_BIT;
				}
				else
				{
					mask1 &= unchecked((byte)~UPCE_ECONVA_BIT);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & UPCE_ENABLEEAN128))
			{
				if (pSetting.fEnableEAN128)
				{
					mask2 |= UPCE_EAN128_BIT;
				}
				else
				{
					mask2 &= unchecked((byte)~UPCE_EAN128_BIT);
				}
			}

			g_pFWData[UPCE_SETUP1_OFFSET] = mask1;
			g_pFWData[UPCE_SETUP2_OFFSET] = mask2;

			return true;
		}

		public bool SetCodeInfo(_INTERLEAVED25SET pSetting)
		{
			byte mask = g_pFWData[INTERLEAVED25_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & INTERLEAVED25_ENABLE))
			{
				byte datapos = INTERLEAVED25_ENABLE_OFFSET;
				byte databit = INTERLEAVED25_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & INTERLEAVED25_FIXLENGTH))
			{
				if (pSetting.fFixLength)
				{
					mask |= INTERLEAVED25_LEN_BIT;
				}
				else
				{
					mask &= unchecked((byte)~INTERLEAVED25_LEN_BIT);
				}

				g_pFWData[INTERLEAVED25_MIN_OFFSET] = max(INTERLEAVED25_MIN, pSetting.LengtnMin);
				g_pFWData[INTERLEAVED25_MAX_OFFSET] = min(INTERLEAVED25_MAX, pSetting.LengtnMax);
				g_pFWData[INTERLEAVED25_TRD_OFFSET] = max(INTERLEAVED25_MIN, min(INTERLEAVED25_MAX, pSetting.LengtnTrd));
			}

			if (Convert.ToBoolean(pSetting.Mask & INTERLEAVED25_CHECKDIGIT))
			{
				if (pSetting.fCheckDigit)
				{
					mask |= INTERLEAVED25_CHKDIG_BIT;
				}
				else
				{
					mask &= unchecked((byte)~INTERLEAVED25_CHKDIG_BIT);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & INTERLEAVED25_VERIFYCHKSUM))
			{
				if (pSetting.fVerifyChkSum)
				{
					mask |= INTERLEAVED25_VCHKSUM_BIT;
				}
				else
				{
					mask &= unchecked((byte)~INTERLEAVED25_VCHKSUM_BIT);
				}
			}

			g_pFWData[INTERLEAVED25_SETUP_OFFSET] = mask;

			return true;
		}

		public bool SetCodeInfo(_CODABARSET pSetting)
		{
			byte mask = g_pFWData[CODABAR_SETUP_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & CODABAR_ENABLE))
			{
				byte datapos = CODABAR_ENABLE_OFFSET;
				byte databit = CODABAR_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CODABAR_STARTSTOP))
			{
				// fStartStop sets or clears bits 64 and 128 together.
				mask = pSetting.fStartStop ? (byte)(mask | CODABAR_SS0_BIT | CODABAR_SS1_BIT) : (byte)(mask & unchecked((byte)~(CODABAR_SS0_BIT | CODABAR_SS1_BIT)));

				// Only the low two bits of fStartSel1 are kept; for example, a value of 5 stores 5
				// & 3 = 1.
				mask = (byte)((byte)(mask & unchecked((byte)~(CODABAR_ABCD0_BIT | CODABAR_ABCD1_BIT))) | Convert.ToByte(pSetting.fStartSel1 & (CODABAR_ABCD0_BIT | CODABAR_ABCD1_BIT)));

				// fStartSel2 0 sets bit 4 and 1 clears it; other values leave the bit as stored.
				switch (pSetting.fStartSel2)
				{
					case (uint)0:
						mask |= CODABAR_abcd_BIT;
						break;
					case (uint)1:
						mask &= unchecked((byte)~CODABAR_abcd_BIT);
						break;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CODABAR_TXCHKSUM))
			{
				if (pSetting.fTxChkSum)
				{
					mask |= CODABAR_TXCHKSUM_BIT;
				}
				else
				{
					mask &= unchecked((byte)~CODABAR_TXCHKSUM_BIT);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & CODABAR_VERIFYCHKSUM))
			{
				if (pSetting.fVerifyChkSum)
				{
					mask |= CODABAR_VCHKSUM_BIT;
				}
				else
				{
					mask &= unchecked((byte)~CODABAR_VCHKSUM_BIT);
				}
			}

			g_pFWData[CODABAR_SETUP_OFFSET] = mask;

			return true;
		}

		public bool SetCodeInfo(_EAN8SET pSetting)
		{
			byte mask, maskConvert, maskNot5Zero;

			mask = g_pFWData[EAN8_SETUP1_OFFSET];

			maskConvert = g_pFWData[EAN8_SETUP2_OFFSET];

			maskNot5Zero = g_pFWData[EAN8_SETUP3_OFFSET];

			if (Convert.ToBoolean(pSetting.Mask & EAN8_ENABLE))
			{
				byte datapos = EAN8_ENABLE_OFFSET;
				byte databit = EAN8_ENABLE_BIT;

				if (pSetting.fEnable)
				{
					g_pFWData[datapos] |= databit;
				}
				else
				{
					g_pFWData[datapos] &= (byte)~databit;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & EAN8_FORMAT))
			{
				// Format 1 clears bit 64 and any other value sets it, matching the inverted read.
				if (pSetting.Format == (uint)1)
				{
					mask &= unchecked((byte)~EAN8_FORMAT_BIT);
				}
				else
				{
					mask |= EAN8_FORMAT_BIT;
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & EAN8_CHECKDIGIT))
			{
				if (Convert.ToBoolean(pSetting.fCheckDigit))
				{
					mask |= EAN8_CHKDIG_BIT;
				}
				else
				{
					mask &= unchecked((byte)~EAN8_CHKDIG_BIT);
				}
			}

			if (Convert.ToBoolean(pSetting.Mask & EAN8_ENABLECONVERT))
			{
				// With conversion on, bit 2 of byte 11 follows Trans5ZeroSel: 1 clears it and
				// anything else sets it.
				if (pSetting.fConvert8to13)
				{
					maskConvert |= EAN8_8CONV13_BIT;

					if (pSetting.Trans5ZeroSel == (uint)1)
					{
						maskNot5Zero &= unchecked((byte)~EAN8_5ZERO_BIT);
					}
					else
					{
						maskNot5Zero |= EAN8_5ZERO_BIT;
					}
				}
				else
				{
					// With conversion off, the five-zero bit is cleared as well, whatever
					// Trans5ZeroSel holds.
					maskConvert &= unchecked((byte)~EAN8_8CONV13_BIT);
					maskNot5Zero &= unchecked((byte)~EAN8_5ZERO_BIT);
				}
			}

			// All three bytes are written back, including any the request did not touch.
			g_pFWData[EAN8_SETUP1_OFFSET] = mask;
			g_pFWData[EAN8_SETUP2_OFFSET] = maskConvert;
			g_pFWData[EAN8_SETUP3_OFFSET] = maskNot5Zero;

			return true;
		}

		public bool SetCodeInfo(_CODE4SET pSetting)
		{
			byte datapos;
			byte databit;

			datapos = CODE4_ENABLE_OFFSET;

			databit = CODE4_ENABLE_BIT;

			if (pSetting.fEnable)
			{
				g_pFWData[datapos] |= databit;
			}
			else
			{
				g_pFWData[datapos] &= (byte)~databit;
			}

			return true;
		}

		public bool SetCodeInfo(_ISBNSET pSetting)
		{
			byte datapos;
			byte databit;

			datapos = CODE32_ISBN_OFFSET;

			databit = CODE32_CODE32ENABLE_BIT;

			// Stores the whole byte, 102 when enabled and 0 when disabled, so any other bits in
			// byte 14 are overwritten.
			g_pFWData[datapos] = (pSetting.fEnable == false ? (byte)0x00 : databit);


			return true;
		}

		public bool SetCodeInfo(_KOREACODE35SET pSetting)
		{
			byte datapos;
			byte databit;

			datapos = KOREACODE35_ENABLE_OFFSET;

			databit = KOREACODE35_ENABLE_BIT;

			if (pSetting.fEnable)
			{
				g_pFWData[datapos] |= databit;
			}
			else
			{
				g_pFWData[datapos] &= (byte)~databit;
			}

			return true;
		}
		#endregion

		#region Get/Set Barcode
		/// <summary>
		/// Sends g_pFWData to the engine over the port that GetBarCode_Settings left open: first
		/// standby, then the 6-byte SET command, then the 128 setting bytes with a 16-bit checksum
		/// and PACKET_END. It returns false without using the port when no settings were ever read.
		/// It throws BarcodeException when a reply is missing or wrong, and on success closes the
		/// port and returns StopScan's result.
		/// </summary>
		public bool SetBarCode_Settings()
		{
			byte[] commandset = { PACKET_HEAD, PACKET_HEAD2, PACKET_HEAD3, PACKET_HEAD4, PACKET_HEAD5, PACKET_COMMAND_SET };

			byte[] FWData = new byte[PACKAGE_SIZE + 1];

			int nRetLen = 0;
			int nOutBytes = 0;
			byte[] Out1 = new byte[0];

			if (bGetFirmwareInfo == false)
				return false;

			ushort cksum = 0;

			// The checksum is the plain sum of bytes 0 to 127 in a ushort, wrapping past 65535.
			// For example, 128 bytes of 0xFF sum to 32640 = 0x7F80.
			for (ushort i = 0; i < 128; i++)
			{
				cksum += g_pFWData[i];
			}

			// The standby byte must be answered with PACKET_OK in RcvBuffer[0] before the command
			// is sent.
			commDevice.Send((byte)PACKET_STANDBY);
			commDevice.ReceiveData(RcvBuffer, nRetLen);

			if (RcvBuffer[0] != PACKET_OK)
			{
				commDevice.ClosePort();

				// On this failure the engine is shut down with the same KernelIoControl code that
				// GetBarCode_Settings uses for its END call, rather than through StopScan.
				KernelIoControl(0x10100D4, IntPtr.Zero, 0, Out1, 0, ref nOutBytes);

				throw new BarcodeException("Set barcode setting fail(0x011)!!");
			}

			// The pauses leave time for the engine to reply before the next send or read.
			Thread.Sleep(500);

			commDevice.Send(commandset, (UInt32)6);

			int iReadBytes2 = 0;

			commDevice.ReceiveData(RcvBuffer, iReadBytes2);

			// A bad reply to the command stops the scan through KBD1: instead of using the
			// KernelIoControl path taken after a failed standby.
			if (RcvBuffer[0] != PACKET_OK)
			{
				commDevice.ClosePort();

				StopScan();

				throw new BarcodeException("Set barcode setting fail(0x012)!!");
			}

			// Packet layout: bytes 0 to 127 are the settings, bytes 128 and 129 are the checksum's
			// high and low bytes, and byte 130 is PACKET_END, 131 bytes in all. With the sum
			// 0x7F80 from above, byte 128 is 0x7F and byte 129 is 0x80.
			System.Array.Copy(g_pFWData, 0, FWData, 0, 128);
			FWData[128] = HIbyte(cksum);
			FWData[129] = LObyte(cksum);
			FWData[130] = PACKET_END;

			commDevice.Send(FWData, (UInt32)131);

			Thread.Sleep(500);

			System.Array.Clear(RcvBuffer, 0, 128);

			bool fstatus = true;
			int total = 0;
			int iReadBytes3 = 0;
			int readbytes;

			do
			{
				readbytes = commDevice.ReceiveData(RcvBuffer, iReadBytes3);

				// Reads of three bytes or fewer are skipped and the loop waits for more, while a
				// read of zero ends it. Only the tail of the latest read is tested for START, DATA
				// and END, so the confirmation must end inside a single read.
				if (readbytes > 3)
				{
					total += readbytes;

					Thread.Sleep(300);

					if (RcvBuffer[readbytes - 3] == PACKET_START && RcvBuffer[readbytes - 2] == PACKET_COMMAND_DATA && RcvBuffer[readbytes - 1] == PACKET_END)
					{
						fstatus = false;
					}
				}
			} while (readbytes > 0 && fstatus != false);

			// fstatus is still true when the reads stopped before a confirmation tail arrived.
			if (fstatus == true)
			{
				commDevice.ClosePort();

				StopScan();

				throw new BarcodeException("Set barcode setting fail(0x013)!!");
			}

			commDevice.ClosePort();

			// StopScan's result becomes this method's result, so a device that cannot be opened
			// there reports false even after a successful transfer.
			return StopScan();
		}

		/// <summary>
		/// Enabling reads the settings and, when the engine reports code-ID on, turns the prefix
		/// table on and sends them back.
		/// Disabling clears the prefix table (only if code-ID was on) and always sends. Every
		/// BarcodeException is caught and turned into false.
		/// </summary>
		public bool SetCodeID(bool bEnable)
		{
			// The port name is assigned before GetBarCode_Settings calls commDevice.Init.
			commDevice.Port = "COM1:";

			if (bEnable)
			{
				try
				{
					GetBarCode_Settings(bEnable);
				}
				catch (BarcodeException e)
				{
					System.Console.WriteLine(e.Message);

					return false;
				}

				if (m_bCodeID == true)
				{
					try
					{
						SetCodeiDSupport(true);
						// The bool results of SetCodeiDSupport and SetBarCode_Settings are not
						// checked, so only an exception turns into false here.
						SetBarCode_Settings();
					}
					catch (BarcodeException e)
					{
						System.Console.WriteLine(e.Message);

						return false;
					}
				}
			}
			else
			{
				try
				{
					if (m_bCodeID == true)
					{
						SetCodeiDSupport(false);
					}
					SetBarCode_Settings();
				}
				catch (BarcodeException e)
				{
					System.Console.WriteLine(e.Message);

					return false;
				}
			}
			return true;
		}

		public bool SetCodeiDSupport(bool bEnable)
		{
			// Enabling changes the prefix table only while byte 29 has the disable bit set, and
			// disabling only while it is clear. Otherwise nothing is written and false is returned.
			if (Convert.ToBoolean((g_pFWData[29]) & CODEID_Disable) == bEnable)
			{
				if (bEnable)
				{
					// Writing 0 clears every bit of byte 29, not only the disable bit.
					g_pFWData[29] = 0;
					// Each prefix character maps back through ByteToString to the matching type
					// number: '1' becomes 1 (EAN_13__UPC_A), '9' becomes 9, 'A' becomes 10
					// (CODE93) and 'F' becomes 15 (CODE4). These writes change only g_pFWData;
					// SetBarCode_Settings is what sends them.
					g_pFWData[EAN_13__UPC_A_Offset] = (byte)'1';
					g_pFWData[EAN_8__JAN_8_Offset] = (byte)'2';
					g_pFWData[UPC_E_Offset] = (byte)'3';
					g_pFWData[CODE39_Offset] = (byte)'4';
					g_pFWData[CODABAR__NW7_Offset] = (byte)'5';
					g_pFWData[MATRIX2OF5_Offset] = (byte)'6';
					g_pFWData[INDURSTRIAL2OF5_Offset] = (byte)'7';
					g_pFWData[INTERLEAVED2OF5_Offset] = (byte)'8';
					g_pFWData[CODE128__UCC_EAN_128_Offset] = (byte)'9';
					g_pFWData[CODE93_Offset] = (byte)'A';
					g_pFWData[CODE11_Offset] = (byte)'B';
					g_pFWData[MSI__PLESSEY_Offset] = (byte)'C';
					g_pFWData[CHINA_POSTAGE__Datalogic25_Offset] = (byte)'D';
					g_pFWData[KOREA_CODE35_Offset] = (byte)'E';
					g_pFWData[CODE4_Offset] = (byte)'F';
					return true;
				}
				else
				{
					// Disabling stores exactly CODEID_Disable in byte 29 and 0
					// (CODEID_USER_DEFINE) in all fifteen prefix bytes.
					g_pFWData[29] = CODEID_Disable;
					g_pFWData[EAN_13__UPC_A_Offset] = CODEID_USER_DEFINE;
					g_pFWData[EAN_8__JAN_8_Offset] = CODEID_USER_DEFINE;
					g_pFWData[UPC_E_Offset] = CODEID_USER_DEFINE;
					g_pFWData[CODE39_Offset] = CODEID_USER_DEFINE;
					g_pFWData[CODABAR__NW7_Offset] = CODEID_USER_DEFINE;
					g_pFWData[MATRIX2OF5_Offset] = CODEID_USER_DEFINE;
					g_pFWData[INDURSTRIAL2OF5_Offset] = CODEID_USER_DEFINE;
					g_pFWData[INTERLEAVED2OF5_Offset] = CODEID_USER_DEFINE;
					g_pFWData[CODE128__UCC_EAN_128_Offset] = CODEID_USER_DEFINE;
					g_pFWData[CODE93_Offset] = CODEID_USER_DEFINE;
					g_pFWData[CODE11_Offset] = CODEID_USER_DEFINE;
					g_pFWData[MSI__PLESSEY_Offset] = CODEID_USER_DEFINE;
					g_pFWData[CHINA_POSTAGE__Datalogic25_Offset] = CODEID_USER_DEFINE;
					g_pFWData[KOREA_CODE35_Offset] = CODEID_USER_DEFINE;
					g_pFWData[CODE4_Offset] = CODEID_USER_DEFINE;
					return true;
				}
			}
			else
				return false;
		}

		/// <summary>
		/// Starts the engine, waits 500 ms and stops the scan through KBD1:. It returns false
		/// whenever it does not throw, and it leaves g_pFWData and bGetFirmwareInfo untouched.
		/// </summary>
		public bool GetBarCode_Settings_Test(bool bEnable)
		{
			int nOutLength1 = 0;

			byte[] Out1 = new byte[0];

			if (!(KernelIoControl(0x10100D0, IntPtr.Zero, 0, Out1, 0, ref nOutLength1)))
			{
				throw new BarcodeException("IOCTL BARCODE START fail!!");
			}
			Thread.Sleep(500);
			StopScan();

			return false;
		}

		/// <summary>
		/// This powers the engine through KernelIoControl, opens the serial port and reads the
		/// 128-byte settings block into g_pFWData. It returns m_bCodeID when a complete frame
		/// with a matching checksum arrives. Otherwise it throws BarcodeException.
		/// </summary>
		public bool GetBarCode_Settings(bool bEnable)
		{
			// The GET command is the five head bytes followed by PACKET_COMMAND_GET.
			byte[] commandset = { PACKET_HEAD, PACKET_HEAD2, PACKET_HEAD3, PACKET_HEAD4, PACKET_HEAD5, PACKET_COMMAND_GET };

			// Collects the reply across reads. The settings sit at FWData[1] to FWData[128], and
			// the checksum at 129 (high byte) and 130 (low byte).
			byte[] FWData = new byte[256];

			int iOutBytes = 0;
			byte[] t1 = new byte[0];

			// If the start call fails, nothing is opened and bGetFirmwareInfo is left as it was.
			if (!(KernelIoControl(0x10100D0, IntPtr.Zero, 0, t1, 0, ref iOutBytes)))
			{
				throw new BarcodeException("IOCTL BARCODE START fail!!");
			}

			// This is set before the port is opened, so it stays true even when the read below
			// fails.
			bGetFirmwareInfo = true;

			Thread.Sleep(300);

			// A port that cannot be opened powers the engine down again.
			try
			{
				commDevice.Init();
			}
			catch (BarcodeException)
			{
				StopScan();

				throw;
			}

			// Standby must be answered with PACKET_OK before the GET command is sent. Otherwise
			// the port is closed, the scan is stopped and error 0x001 is thrown.
			commDevice.Send((byte)PACKET_STANDBY);

			Thread.Sleep(300);

			int iReadBytes = 0;
			commDevice.ReceiveData(RcvBuffer, iReadBytes);

			if (RcvBuffer[0] != PACKET_OK)
			{
				commDevice.ClosePort();

				StopScan();

				throw new BarcodeException("Get barcode setting fail(0x001)!!");
			}

			Thread.Sleep(300);

			commDevice.Send(commandset, (UInt32)6);

			Thread.Sleep(300);

			int cnt = 0;
			int iReadBytes2 = 0;
			bool fstatus = true;
			int readbytes;

			do
			{
				// Each read is appended to FWData at cnt, so the reply may arrive in several
				// pieces; a read of zero ends the loop.
				readbytes = commDevice.ReceiveData(RcvBuffer, iReadBytes2);

				if (readbytes > 0)
				{
					System.Array.Copy(RcvBuffer, 0, FWData, cnt, readbytes);
					cnt += readbytes;

					Thread.Sleep(300);

					// A reply counts as complete only when its last three bytes are START, DATA
					// and END. A reply with fewer than three bytes so far keeps waiting for more
					// data.
					if (cnt >= 3 && FWData[cnt - 3] == PACKET_START &&
						FWData[cnt - 2] == PACKET_COMMAND_DATA &&
						FWData[cnt - 1] == PACKET_END)
					{
						// The checksum is taken from the fixed positions 129 and 130 and compared
						// with the ushort sum of bytes 1 to 128, the same sum that
						// SetBarCode_Settings sends. For example, a sum of 0x7F80 arrives as 0x7F
						// followed by 0x80.
						ushort cksum = (ushort)((FWData[129] << 8) | FWData[130]);

						ushort cksum2 = 0;

						// cnt is reused as the loop index here, so after this point it no longer
						// holds the received length. The do loop is then left either by the break
						// or through fstatus.
						for (cnt = 1; cnt <= 128; cnt++)
						{
							cksum2 += FWData[cnt];
						}

						if (cksum != cksum2)
							break;

						// The block replaces g_pFWData only after the checksum matches, and the
						// leading byte at index 0 is dropped.
						System.Array.Copy(FWData, 1, g_pFWData, 0, 128);
						fstatus = false;
					}
				}
			} while (readbytes > 0 && fstatus != false);

			// On success the port stays open for a following SetBarCode_Settings.
			if (fstatus == false)
				return m_bCodeID;

			// This is reached when ReceiveData returns 0 before a complete frame arrives, or when
			// the checksum does not match. The engine is powered down before the exception is thrown.
			commDevice.ClosePort();

			if (!(KernelIoControl(0x10100D4, IntPtr.Zero, 0, t1, 0, ref iOutBytes)))
			{
				throw new BarcodeException("IOCTL BARCODE END fail!!");
			}

			throw new BarcodeException("Get barcode setting fail(0x002)!!");
		}

		#endregion

		#region tool function
		/// <summary>
		/// Converts one byte value to a one-character string with ASCIIEncoding. Values outside 0
		/// to 255 throw ApplicationException, which ByteToString's byte input never produces.
		/// </summary>
		private static string Chr(int asciiCode)
		{
			if (asciiCode >= 0 && asciiCode <= 255)
			{
				System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
				byte[] byteArray = new byte[] { (byte)asciiCode };

				return asciiEncoding.GetString(byteArray, 0, 1);
			}
			else
			{
				throw new System.ApplicationException("ASCII Code is not valid.");
			}
		}

		public string getString()
		{
			return m_StrBarCodeData;
		}

		/// <summary>
		/// Returns the flag behind bDisabled; true means a key-up triggers ReadBarCode.
		/// </summary>
		public bool getEnable()
		{
			return m_bDiabled;
		}

		public void setEnable(bool bEnabled)
		{
			m_bDiabled = bEnabled;
		}

		public int getType()
		{
			return m_nCodeType;
		}

		/// <summary>
		/// Resets the length and error code but leaves the string, the code type and the flags as
		/// they are.
		/// </summary>
		public void clsEnv()
		{
			m_unLen = 0;
			m_nErrorCode = 0;
		}

		public uint getLen()
		{
			return m_unLen;
		}

		public int getErrorCode()
		{
			return m_nErrorCode;
		}

		/// <summary>
		/// WaitOne without a timeout blocks until the stop event is signalled and then returns
		/// true. The message is therefore printed once, and the loop ends after the signal.
		/// </summary>
		public void Run()
		{
			do
			{
				// Show something on the screen so we know the thread is running
				System.Console.WriteLine(m_ThreadMsg);
			}
			while (!m_StopEvent.WaitOne());    // Wait for thread-stop signal
		}

		/// <summary>
		/// Decodes a zero-terminated scan into m_StrBarCodeData and the static length and type
		/// fields. Example with bSetCodeID true and the bytes '1', 'A', 'B', 'C', 0: the first byte
		/// sets the type to 1, then 'A' to 'C' and the terminator are appended. The count stops at
		/// 4 and drops to 3, giving "ABC". Without code ID, the same bytes leave the type unchanged
		/// and give "1ABC".
		/// </summary>
		public static string ByteToString(byte[] InBytes)
		{
			// The results are reset on every call, before any byte is read.
			m_StrBarCodeData = "";
			m_unLen = 0;

			foreach (byte eachchar in InBytes)
			{
				if (m_unLen > 0)
				{
					m_StrBarCodeData = m_StrBarCodeData + Chr(eachchar).ToString();
				}
				else if (bSetCodeID == true)
				{
					// The code type is the ASCII digit minus '0'. Letters from the prefix table
					// give values above 9, for example 'A' gives 10.
					m_nCodeType = eachchar >= 'A' ? eachchar - 'A' + 10 : eachchar - 0x30;
				}
				else
					m_StrBarCodeData = m_StrBarCodeData + Chr(eachchar).ToString();

				// The terminator is appended before the break, and the later Substring cuts it
				// off. A leading zero byte gives an empty string with length 0, while input with
				// no zero byte is decoded to its full length.
				if (eachchar == 0x00)
				{
					break;
				}

				m_unLen++;
			}

			// The result is cut to m_unLen characters, which counts every byte before the
			// terminator except the code-ID prefix.
			if (bSetCodeID == true && m_unLen > 0)
				m_unLen--;
			m_StrBarCodeData = m_StrBarCodeData.Substring(0, (int)m_unLen);

			return m_StrBarCodeData;
		}

		/// <summary>
		/// Passes only key messages on to Message. WM_KEYDOWN, WM_KEYUP, WM_CHAR and the numbers
		/// 260 to 262 fall through to the raise, while 259 and every other message return at once.
		/// Nothing is raised when no handler is attached.
		/// </summary>
		public void subclasser_MessageEvent(object source, MessageEventArgs args)
		{
			switch (args.Msg)
			{
				case WM_KEYDOWN:
					break;
				case WM_KEYUP:
					break;
				case WM_CHAR:
					break;
				case 259:
					return;
				case 260:
					break;
				case 261:
					break;
				case 262:
					break;
				default:
					return;
			}

			if (Message == null)
				return;

			Message(this, args);
		}
		#endregion

		#region Device control
		/// <summary>
		/// Packs a device control code: the device type in bits 16 and up, the access in bits 14
		/// and 15, the function in bits 2 to 13 and the method in bits 0 and 1. See the worked
		/// value at IOC_MaskKey.
		/// </summary>
		public static uint CTL_CODE(uint DeviceType, uint Function, uint Method, uint Access)
		{
			return (DeviceType << 16) | (Access << 14) | (Function << 2) | Method;
		}

		/// <summary>
		/// Returns the low 8 bits of a 16-bit value; for example, 0x7F80 gives 0x80.
		/// </summary>
		private static byte LObyte(ushort w)
		{
			return (byte)w;

		}
		/// <summary>
		/// Returns the high 8 bits of a 16-bit value; for example, 0x7F80 gives 0x7F.
		/// </summary>
		private static byte HIbyte(ushort w)
		{
			return (byte)((w) >> 8);
		}

		/// <summary>
		/// Returns the larger argument as a byte; Convert.ToByte throws OverflowException when that
		/// value is below 0 or above 255.
		/// </summary>
		public byte max(int a, int b)
		{
			return a > b ? System.Convert.ToByte(a) : System.Convert.ToByte(b);
		}

		/// <summary>
		/// Returns the smaller argument as a byte, with the same OverflowException rule for values
		/// outside 0 to 255.
		/// </summary>
		public byte min(int a, int b)
		{
			return a < b ? System.Convert.ToByte(a) : System.Convert.ToByte(b);
		}

		/// <summary>
		/// Opens KBD1:, reads a scan into BarCodeData with IOC_ReadBarCode and decodes it. It
		/// returns false without an exception when the device cannot be opened. It throws
		/// BarcodeException with error code 9 when the control call fails, and sets error code 9
		/// when the decoded data is empty.
		/// </summary>
		public bool ReadBarCode()
		{
			hPort = CECreateFileW(scFileName, GENERIC_READ | GENERIC_WRITE, 0, default(System.IntPtr), EXISTING, 0, default(System.IntPtr));

			int iReturnedBytes = 0;
			bool bRet = false;

			if (hPort != (System.IntPtr)INVALID_HANDLE)
			{

				bRet = DeviceIoControl(hPort, IOC_ReadBarCode, IntPtr.Zero, 0, BarCodeData, BarCodeData.Length, ref iReturnedBytes, IntPtr.Zero);

				if (!bRet)
				{
					m_nErrorCode = 9;
					throw new BarcodeException("IOC_ReadBarCode fail!!");
				}

				// The static results are updated here, and the properties read them afterwards.
				ByteToString(BarCodeData);

				if (m_unLen == 0)
					m_nErrorCode = 9;
			}

			if (hPort != (System.IntPtr)INVALID_HANDLE)
				CECloseHandle(hPort);

			return bRet;
		}

		/// <summary>
		/// Opens KBD1: and sends IOCTL_StopScan with no buffers. It returns false when the device
		/// cannot be opened or the call fails.
		/// </summary>
		private bool StopScan()
		{
			bool bRet = false;

			hPort = CECreateFileW(scFileName, GENERIC_READ | GENERIC_WRITE, 0, default(System.IntPtr), EXISTING, 0, default(System.IntPtr));

			if (hPort != (System.IntPtr)INVALID_HANDLE)
			{
				bRet = DeviceIoControl(hPort, IOCTL_StopScan, (int)0, 0, (int)0, 0, (int)0, (int)0);
			}

			if (hPort != (System.IntPtr)INVALID_HANDLE)
				CECloseHandle(hPort);

			return bRet;
		}

		/// <summary>
		/// Sends a 2-byte mask through IOC_MaskKey on KBD1: and returns whether the call succeeded.
		/// </summary>
		private bool SetKbdMask(int hKey)
		{
			int iReturnedBytes = 0;
			bool bRet = false;

			// The value sent is this local 0x02, passed by reference with a size of 2.
			short nMask = 0x02;		//READ KEY MASK NONE

			hPort = CECreateFileW(scFileName, GENERIC_READ | GENERIC_WRITE, 0, default(System.IntPtr), EXISTING, 0, default(System.IntPtr));

			if (hPort != (System.IntPtr)INVALID_HANDLE)
			{
				bRet = DeviceIoControl(hPort, IOC_MaskKey, ref nMask, 2, IntPtr.Zero, 0, ref iReturnedBytes, IntPtr.Zero);
			}

			if (hPort != (IntPtr)INVALID_HANDLE)
				CECloseHandle(hPort);

			return bRet;
		}

		/// <summary>
		/// This is declared with a byte[] output, and callers here pass an empty array and zero
		/// sizes, so only the control code and the success result matter.
		/// </summary>
		[DllImport("coredll.dll", SetLastError = true)]
		public static extern bool KernelIoControl(int dwIoControlCode, IntPtr lpInBuf,
		   int nInBufSize, byte[] lpOutBuf, int nOutBufSize, ref int lpBytesReturned);

		/// <summary>
		/// Imported under CE names so that the calls bind to coredll's CreateFileW and CloseHandle.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "CreateFileW", SetLastError = true)]
		private extern static IntPtr CECreateFileW(string lpFileName, uint dwDesiredAccess,
		   uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes,
		   IntPtr hTemplateFile);

		[DllImport("coredll.dll", EntryPoint = "CloseHandle", SetLastError = true)]
		private extern static int CECloseHandle(IntPtr hObject);

		/// <summary>
		/// The three DeviceIoControl overloads match the argument shapes used here: a ref short
		/// input for the key mask, integer zeros for calls with no buffers, and a byte[] output for
		/// scan reads.
		/// </summary>
		[DllImport("coredll.dll", SetLastError = true)]
		public static extern bool DeviceIoControl(
		   IntPtr hDevice,
		   uint dwIoControlCode,
		   ref short lpInBuffer,
		   int nInBufferSize,
		   IntPtr lpOutBuffer,
		   int nOutBufferSize,
		   ref int lpBytesReturned,
		   IntPtr lpOverlapped);

		[DllImport("coredll.dll", SetLastError = true)]
		public static extern bool DeviceIoControl(
		   IntPtr hDevice,
		   uint dwIoControlCode,
		   int lpInBuffer,
		   int nInBufferSize,
		   int lpOutBuffer,
		   int nOutBufferSize,
		   int lpBytesReturned,
		   int lpOverlapped);


		[DllImport("coredll.dll", SetLastError=true)] 
		public static extern bool DeviceIoControl(
		   IntPtr hDevice,
		   uint dwIoControlCode,
		   IntPtr lpInBuffer,
		   int nInBufferSize,
		   byte[] lpOutBuffer,
		   int nOutBufferSize,
		   ref int lpBytesReturned,
		   IntPtr lpOverlapped);

		[DllImport("coredll.dll")]
		protected static extern int RegisterWindowMessage(string lpString);

		[DllImport("CFNative.dll", EntryPoint = "Subclass")]
		static extern void Subclass(IntPtr subclassWindow, IntPtr messageWindow);

		[DllImport("CFNative.dll", EntryPoint = "Unsubclass")]
		static private extern void Unsubclass(IntPtr subclassWindow);


		/// <summary>
		/// Passes hWnd and this window's Hwnd to the native Subclass, then attaches
		/// subclasser_MessageEvent to this instance's Message event.
		/// </summary>
		public void SetHwnd(IntPtr hWnd)
		{
			Subclass(hWnd, base.Hwnd);
			this.Message += new MessageEventHandler(this.subclasser_MessageEvent);
		}

		/// <summary>
		/// Handles the three key messages itself and forwards every other message to the base
		/// class. Each key message stores its WParam in cTest.
		/// </summary>
		protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
		{
			switch (msg.Msg)
			{
				case WM_KEYDOWN:
					cTest = (char)(int)msg.WParam;
					break;

				case WM_KEYUP:
					cTest = (char)(int)msg.WParam;
					// The length and error code are cleared on every key-up, even when reading is
					// off. nErrorCode and unLen then read 0, while strScanData still holds the
					// previous scan.
					m_unLen = 0;
					m_nErrorCode = 0;
					if(!m_bDiabled)
						return;
					// ReadBarCode can throw BarcodeException, which then propagates out of
					// WndProc.
					ReadBarCode();
					break;

				case WM_CHAR:
					cTest = (char)(int)msg.WParam;
					break;
				default:
					base.WndProc(ref msg);
					return;
			}
		}

		/// <summary>
		/// Opens BAR1: and issues control code 2 with no buffers. The result is not checked, and
		/// nothing happens when the device cannot be opened.
		/// </summary>
		public void SetNotifyBarcodeInfoChanged()
		{
			hPort = CECreateFileW(scBarCode, GENERIC_READ | GENERIC_WRITE, 0, default(System.IntPtr),
									  EXISTING, 0, default(System.IntPtr));

			if (hPort != (System.IntPtr)INVALID_HANDLE)
			{
				DeviceIoControl(hPort,
									IOCTL_KBD_SET_BARCODE_INFO,
									(int)0, 0,
									(int)0, 0,
									(int)0, (int)0);
			}

			if (hPort != (System.IntPtr)INVALID_HANDLE)
				CECloseHandle(hPort);

		}

		/// <summary>
		/// Follows the same pattern on KBD1: with IOC_KbdConfigUpdate, whose value is 0xB002C.
		/// </summary>
		public void SetNotifyKeyInfoChanged()
		{
			hPort = CECreateFileW(scFileName, GENERIC_READ | GENERIC_WRITE, 0, default(System.IntPtr),
									  EXISTING, 0, default(System.IntPtr));

			if (hPort != (System.IntPtr)INVALID_HANDLE)
			{
				DeviceIoControl(hPort,
									IOC_KbdConfigUpdate,
									(int)0, 0,
									(int)0, 0,
									(int)0, (int)0);
			}

			if (hPort != (System.IntPtr)INVALID_HANDLE)
				CECloseHandle(hPort);
		}
		#endregion;
	}
}
