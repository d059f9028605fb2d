/*
 * Wraps a CipherLab handheld running Windows CE as the program's MobileComputer, exposing its
 * barcode scanner, audio player and Bluetooth link. The model is picked at run time by checking
 * which vendor system DLL exists under \Windows. On a 9500 the code calls that DLL's exports with
 * the marshalled ReaderParam settings block; other models go through the Cipherlab Reader and
 * Member wrappers. The device ID is built once from the marshalled SYSINFO serial fields, or taken
 * from an embedded list of known codes, and then cached. Scans arrive as registered window
 * messages on a hidden message window, which reads the decoded text, strips the code-type prefix
 * and raises the scan.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Alnotor.CompactForms;
using Alnotor.Barcoding;
using Cipherlab.SystemAPI;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The code list is static and loaded by the first instance, while the device ID is cached per
	/// instance. The scanner is created only in the constructor. Bluetooth is also created there
	/// and is recreated on demand by its property until Dispose starts.
	/// </summary>
	public class CipherLabMobileComputer : MobileComputer
	{
		// ReSharper disable InconsistentNaming

		private const int NO_ACTIVE_DEVICE = 0;
		/// <summary>
		/// Device number of the barcode reader. It is passed to SetActiveDevice in TurnOn and
		/// compared with the WParam of decode messages, so data tagged with any other device number
		/// is ignored.
		/// </summary>
		private const int DC_READER_BC = 7;

		// ReSharper restore InconsistentNaming

		#region DLL constants

		/// <summary>
		/// Defines the constants
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SYSINFO
		{
			/// <summary>
			/// Gets or sets the Dev desc
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 16)]
			public byte[] DevDesc;

			/// <summary>
			/// Gets or sets the Dev CFG
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 16)]
			public byte[] DevCFG;

			/// <summary>
			/// Gets or sets the Serial num
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 16)]
			public byte[] SerialNum;

			/// <summary>
			/// Gets or sets the Serial num read only
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 16)]
			public byte[] SerialNumReadOnly;

			/// <summary>
			/// Gets or sets the Serial num PCBA
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 16)]
			public byte[] SerialNumPCBA;

			/// <summary>
			/// Gets or sets the Manufactory
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 32)]
			public byte[] Manufactory;

			/// <summary>
			/// Gets or sets the Manu date
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 16)]
			public byte[] ManuDate;

			/// <summary>
			/// Gets or sets the OS ver
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 32)]
			public byte[] OsVer;

			/// <summary>
			/// Gets or sets the Bootloader ver
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 32)]
			public byte[] BootloaderVer;

			/// <summary>
			/// Gets or sets the MicroP ver
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 32)]
			public byte[] MicroPVer;

			/// <summary>
			/// Gets or sets the BT address
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 32)]
			public byte[] BTAddress;

			/// <summary>
			/// Gets or sets the WiFi address
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 32)]
			public byte[] WiFiAddress;

			/// <summary>
			/// Gets or sets the IMEI
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 32)]
			public byte[] IMEI;
		}

		/// <summary>
		/// The sequential layout mirrors the native settings block read and written by
		/// GetReaderSettings9500 and SetReaderSettings9500. Field order, byte types and every
		/// SizeConst fix the byte offsets, so adding, removing or reordering a field here or in any
		/// nested struct shifts every later field. The constructor logs Marshal.SizeOf of this
		/// struct to help check that size.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct ReaderParam
		{
			public byte CtrlDCtype;
			public Barcode bcBC;
			public Barcode1DSym bcBCSym;
			public Barcode2D bcBC2D;
			public SettingsRFID GSetRFID;
			public byte gsActiveDC;

			public byte gsGoodRead;
			public byte gsWarningBeep;
			public byte gsEnaVibrator;
			public byte gsVibraDuration;
			public byte gsSendDecodeData;

			public byte gsAutoEnterWay;
			public byte gsAutoEnterChar;
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 11)]
			public byte[] gsPrefixCode;
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 11)]
			public byte[] gsSuffixCode;

			public byte gsShowCodeType;
			public byte gsShowCodeLen;
			public byte gsGoodReadLedDuration;
			public byte gsBuzzerDuration;
			public byte gsBuzzerFreq;

			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 25)]
			public byte[] Reserve;
		};

		/// <summary>
		/// Embedded by value, so its bytes sit inline inside ReaderParam in this order. The 9500
		/// init path changes only bcEAN13.SendChecksum and bcEAN8.SendChecksum here.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Barcode
		{
			public Code39 bcCode39;
			public ItalyPharma bcItPharma;
			public FrenchPharma bcFrPharma;
			public Industrial25 bcIndust25;
			public Interleave25 bcInter25;
			public Matrix25 bcMatrix25;
			public Codabar bcCodabar;
			public MSI bcMSI;
			public Plessey bcPlessey;
			public UPCE bcUPCE;
			public EAN8 bcEAN8;
			public EAN13 bcEAN13;
			public Telepen bcTelepen;
			public RSS14 bcRSS14;
			public RSS14Lim bcRSS14Lim;
			public RSS14Exp bcRSS14Exp;
			public Code93 bcCode93;
			public Code128 bcCode128;
			public EAN128 bcEAN128;

			public byte gsScanMode;
			public byte gsTimeOut;
			public byte gsReadRedundancy;
			public byte gsNegativeBC;
			public byte gsGtin;

			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 18)]
			public byte[] Reserve;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Code39
		{
			public byte Enabled;
			public byte SendStartStop;
			public byte VerifyCheck;
			public byte SendChecksum;
			public byte FullASCII;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct ItalyPharma
		{
			public byte Enabled;
			public byte SendChecksum;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct FrenchPharma
		{
			public byte Enabled;
			public byte SendChecksum;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Industrial25
		{
			public byte Enabled;
			public byte SelStartStop;
			public byte VerifyCheck;
			public byte SendChecksum;
			public byte LenFormat;
			public byte LenParam1;
			public byte LenParam2;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Interleave25
		{
			public byte Enabled;
			public byte SelStartStop;
			public byte VerifyCheck;
			public byte SendChecksum;
			public byte LenFormat;
			public byte LenParam1;
			public byte LenParam2;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Matrix25
		{
			public byte Enabled;
			public byte SelStartStop;
			public byte VerifyCheck;
			public byte SendChecksum;
			public byte LenFormat;
			public byte LenParam1;
			public byte LenParam2;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Codabar
		{
			public byte Enabled;
			public byte SelStartStop;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct MSI
		{
			public byte Enabled;
			public byte SelVerifyChecksum;
			public byte SelSendCheckSum;
			public byte LenFormat;
			public byte LenParam1;
			public byte LenParam2;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Plessey
		{
			public byte Enabled;
			public byte ConvertToUK;
			public byte SendChecksum;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct UPCE
		{
			public byte Enabled;
			public byte ConvertToUPCA;
			public byte SendSysNumber;
			public byte SendChecksum;
			public byte UseAddon2;
			public byte UseAddon5;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct EAN8
		{
			public byte Enabled;
			public byte SendChecksum;
			public byte UseAddon2;
			public byte UseAddon5;
			public byte ConvertToEAN13;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct EAN13
		{
			public byte Enabled;
			public byte ISBNConversion;
			public byte ISSNConversion;
			public byte SendChecksum;
			public byte UseAddon2;
			public byte UseAddon5;
			public byte SendUPCAsysNumber;
			public byte SendUPCAchecksum;
			public byte ConvUPCAtoEAN13;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Telepen
		{
			public byte Enabled;
			public byte Format;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct RSS14
		{
			public byte Enabled;
			public byte SendChecksum;
			public byte SendAppID;
			public byte SendCodeID;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct RSS14Lim
		{
			public byte Enabled;
			public byte SendChecksum;
			public byte SendAppID;
			public byte SendCodeID;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct RSS14Exp
		{
			public byte Enabled;
			public byte SendCodeID;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Code93
		{
			public byte Enabled;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Code128
		{
			public byte Enabled;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct EAN128
		{
			public byte Enabled;
			public byte SendCodeID;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Barcode2D
		{
			public UPCEAN bcUPCEAN;
			public Code128S bcCode128;
			public Code39S bcCode39;
			public Code93S bcCode93;
			public Code11S bcCode11;
			public Interleave25S bcInter25;
			public Industrial25S bcIndust25;
			public CodabarS bcCodabar;
			public MSIS bcMSI;
			public PostalCode bcPostalCode;
			public RSS14S bcRSS14;
			public Composite bcComposite;
			public Symbologies bcSymbologies;
			public MacroPDF bcMacroPDF;

			/// <summary>
			/// These fields are not public but still occupy their bytes in the sequential layout.
			/// Values read by GetReaderSettings9500 are therefore written back unchanged by
			/// SetReaderSettings9500.
			/// </summary>
			byte gsDecodeTimeout;
			byte gsSameTimeout;
			byte gsAutoexposure;
			byte gsIllumination;
			byte gsAimPattern;
			byte gsImageFocus;
			byte gsLedIllumination;
			byte gsTransmitCodeIdChar;

			public Symbol2dImage image2D;

			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 7)]
			byte[] Reserve;
		};

		/// <summary>
		/// Also embedded inline; its arrays take fixed 4, 15 and 5 byte slots in the native block.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SettingsRFID
		{
			public byte gsReadUID;
			public byte gsReadData;
			public byte gsUseDelim;
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 4)]
			public byte[] gsDelimChar;
			public byte gsReadStart;
			public byte gsReadLen;
			public byte gsReadTimeout;
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 15)]
			public byte[] gsLoginKey;

			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 5)]
			public byte[] Reserve;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Barcode1DSym
		{
			public UPCEAN bcUPCEAN;
			public Code128S bcCode128;
			public Code39S bcCode39;
			public Code93S bcCode93;
			public Interleave25S bcInter25;
			public Industrial25S bcIndust25;
			public CodabarS bcCodabar;
			public MSIS bcMSI;
			public RSS14S bcRSS14;

			public byte gsDecodeTimeout;
			public byte gsSameTimeout;
			public byte gsAimDuration;
			public byte gsTransmitCodeIdChar;

			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 22)]
			public byte[] Reserve;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct UPCEAN
		{
			public byte EnaUPCA;
			public byte EnaUPCE;
			public byte EnaUPCE1;
			public byte EnaEAN8;
			public byte EnaEAN13;
			public byte EnaBooklandEAN;
			public byte UseAddon;
			public byte AddonScanRedundancy;
			public byte SendChecksumUPCA;
			public byte SendChecksumUPCE;
			public byte SendChecksumUPCE1;
			public byte PreambleUPCA;
			public byte PreambleUPCE;
			public byte PreambleUPCE1;
			public byte ConvertUPCEToA;
			public byte ConvertUPCE1ToA;
			public byte ConvertEAN8To13;
			public byte UCCCouponExtCode;
			public byte LinearUPCDecode;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Code128S
		{
			public byte EnaCode128;
			public byte EnaEAN128;
			public byte EnaISBT128;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Code39S
		{
			public byte EnaCode39;
			public byte EnaTriopticCode39;
			public byte ConvertCode39To32;
			public byte Code32Prefix;
			public byte SetLenType;
			public byte MinLen;
			public byte MaxLen;
			public byte VerifyCheck;
			public byte SendChecksum;
			public byte FullASCII;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Code93S
		{
			public byte EnaCode93;
			public byte SetLenType;
			public byte MinLen;
			public byte MaxLen;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Interleave25S
		{
			public byte EnaITF25;
			public byte SetLenType;
			public byte MinLen;
			public byte MaxLen;
			public byte VerifyCheck;
			public byte SendChecksum;
			public byte ConvertITF25ToEAN13;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Industrial25S
		{
			public byte EnaDTF25;
			public byte SetLenType;
			public byte MinLen;
			public byte MaxLen;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct CodabarS
		{
			public byte EnaCodabar;
			public byte SetLenType;
			public byte MinLen;
			public byte MaxLen;
			public byte CLSIEdit;
			public byte NOTISEdit;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct MSIS
		{
			public byte EnaMSI;
			public byte SetLenType;
			public byte MinLen;
			public byte MaxLen;
			public byte CheckDigit;
			public byte SendChecksum;
			public byte ChecksumAlgorithm;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct RSS14S
		{
			public byte EnaRSS;
			public byte EnaRSSLim;
			public byte EnaRSSExp;
			public byte ConvertRSSToEAN;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Code11S
		{
			public byte EnaCode11;
			public byte SetLenType;
			public byte MinLen;
			public byte MaxLen;
			public byte VerifyCheck;
			public byte SendChecksum;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct PostalCode
		{
			public byte EnaUSPost;
			public byte EnaUSPlanet;
			public byte EnaUKPost;
			public byte SendChecksumUK;
			public byte EnaJPPost;
			public byte EnaAUPost;
			public byte EnaDUPost;
			public byte SendChecksumUS;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Composite
		{
			public byte EnaCompCCC;
			public byte EnaCompCCAB;
			public byte EnaCompTLC39;
			public byte UPCCompMode;
			public byte EnaCompEmu;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Symbologies
		{
			public byte EnaPDF417;
			public byte EnaMicPDF417;
			public byte EnaCode128Emu;
			public byte EnaDataMatrix;
			public byte EnaMaxiCode;
			public byte EnaQRCode;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct MacroPDF
		{
			public byte DecodeMode;
			public byte SendHeader;
			public byte EscCharacters;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct Symbol2dImage
		{
			public byte gsEnableImageCapture;
			public byte gsEnableWaitCursor;
			public byte gsImageAutoexposure;
			public byte gsImageIllumination;
			public byte gsGain;
			public byte gsExposureTime;
			public byte gsSnapshotAimPattern;
			public byte gsImageResolution;
			public byte gsJpgImageOptions;
			public byte gsQualityValue;
			public byte gsJpgSizeValue;
			public byte gsImageFileFormat;
			public byte gsBitsPerPixel;
		};

		#endregion

		/// <summary>
		/// Returned by AudioPlayer on every model except the 9500.
		/// </summary>
		private readonly InternalAudio audio = new InternalAudio();
		/// <summary>
		/// Cached device ID. GetDeviceId fills it on first success and resets it to null on
		/// failure, so the next call recomputes it.
		/// </summary>
		private string _strDeviceId;
		/// <summary>
		/// Known device codes shared by all instances. The field is non-null after the first
		/// LoadCodes even if reading failed, so loading is attempted once per process.
		/// </summary>
		private static string[] oldCodes;
		/// <summary>
		/// Set by Dispose to stop the Bluetooth getter from creating a new Bluetooth object.
		/// </summary>
		private bool disposing;

		/// <summary>
		/// Any exception here is logged and swallowed. A failing scanner init leaves
		/// internalScanner null, so Scanner then returns null.
		/// </summary>
		public CipherLabMobileComputer()
		{
			try
			{
				if (oldCodes == null)
					LoadCodes();

				// Screens wider than 240 pixels get doubled form scaling and a 22-point bold
				// Tahoma large font on the current style.
				if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width > 240)
				{
					FormOptions.Scale = 2;
					var style = FormStyle.CurrentStyle;
					style.LargeFont = new System.Drawing.Font("Tahoma",22,System.Drawing.FontStyle.Bold);
				}

				internalScanner = new InternalScanner();
				bluetooth = new InternalBluetooth();
			}
			catch (Exception Ex)
			{
				Log.Write("CipherLab", Ex);
			}

		}

		/// <summary>
		/// Reads the embedded codes.txt resource line by line, trimming each line and dropping
		/// blank ones. Any exception is swallowed, including StreamReader rejecting a null stream
		/// when the resource is missing. oldCodes then gets whatever lines were read before the
		/// failure.
		/// </summary>
		private void LoadCodes()
		{
			var codes = new List<string>();
			try
			{
				var stream = typeof (CipherLabMobileComputer).Assembly.GetManifestResourceStream("Alnotor.Compact.Core.CipherLab.codes.txt");
				var reader = new StreamReader(stream);
				if (reader != null)
				{
					while (!reader.EndOfStream)
					{
						var str = reader.ReadLine();
						if (str != null)
							str = str.Trim();
						if (!string.IsNullOrEmpty(str))
							codes.Add(str);
					}
				}
			}
			catch
			{
				// do nothing
			}
			// Placed outside the try so the static field is set even after a failure, which keeps
			// the constructor from reloading.
			oldCodes = codes.ToArray();
		}


		#region DLL imports

		/// <summary>
		/// Defines the 9300CE_SYS.dll
		/// </summary>
		[DllImport("9300CE_SYS.dll", EntryPoint = "GetSysInfo")]
		public extern static int GetSysInfo9300(ref SYSINFO sysInfo);

		/// <summary>
		/// Defines the 9500CE_SYS.dll
		/// </summary>
		[DllImport("9500CE_SYS.dll", EntryPoint = "GetSysInfo")]
		public extern static int GetSysInfo9500(ref SYSINFO sysInfo);

		/// <summary>
		/// Defines the 9600CE_SYS.dll
		/// </summary>
		[DllImport("9600CE_SYS.dll", EntryPoint = "GetSysInfo")]
		public extern static int GetSysInfo9600(ref SYSINFO sysInfo);

		#endregion

		/// <summary>
		/// Checks the file system on every access. The result selects the 9500 branch in the
		/// scanner, the audio player and GetSysInfo.
		/// </summary>
		static bool is9500
		{
			get { return File.Exists(@"\Windows\9500CE_SYS.dll"); }
		}

		/// <summary>
		/// Tries the system DLLs by file presence in the order 9300, 9500, 9600, and the first one
		/// present wins. With none present it throws, and the message ends with Int32.MaxValue
		/// because no call was made. A nonzero return from the DLL also throws, carrying that code.
		/// </summary>
		static SYSINFO GetSysInfo()
		{
			var sys = new SYSINFO();
			int result = Int32.MaxValue;

			if (File.Exists(@"\Windows\9300CE_SYS.dll"))
				result = GetSysInfo9300(ref sys);
			else if (is9500)
				result = GetSysInfo9500(ref sys);
			else if (File.Exists(@"\Windows\9600CE_SYS.dll"))
				result = GetSysInfo9600(ref sys);
			else
				throw new InvalidOperationException(LR.Get("Unable to get information about the CipherLab device:") + result);

			if (result != 0)
				throw new InvalidOperationException(LR.Get("Unable to get information about the CipherLab device:") + result);

			return sys;
		}

		/// <summary>
		/// Returns the cached ID when there is one. Otherwise it reads SYSINFO, prefers a known
		/// code, and else builds description-plus-serials and runs it through CleanupDeviceId.
		/// </summary>
		public override string GetDeviceId()
		{
			try
			{
				if (! string.IsNullOrEmpty(_strDeviceId))
					return _strDeviceId;

				var sysInfo = GetSysInfo();
				// Each fixed byte field is decoded by GetString, which handles both UTF-16 and
				// single-byte text.
				string devDesc = GetString(sysInfo.DevDesc);
				string serialNumber = GetString(sysInfo.SerialNum);
				string serialPcba = GetString(sysInfo.SerialNumPCBA);
				string serialNumberReadonly = GetString(sysInfo.SerialNumReadOnly);

				// A known code wins if it ends with a dash and the read-only serial. For example,
				// read-only serial "123" matches a listed "9300-X-123", which is cached and
				// returned as is, without cleanup.
				if (oldCodes != null)
				{
					foreach (string code in oldCodes)
					{
						if (code.EndsWith("-" + serialNumberReadonly))
						{
							_strDeviceId = code;
							return _strDeviceId;
						}
					}
				}

				// Otherwise the description is the prefix and serial parts are appended after
				// dashes. Example: description "9300", serial "A1", PCBA "B2" and read-only "A1"
				// give "9300-A1-B2". The read-only serial is added only when it differs from both
				// other serials.
				_strDeviceId = devDesc;
				bool isEmptySerial = string.IsNullOrEmpty(serialNumber) && string.IsNullOrEmpty(serialPcba) &&
					  string.IsNullOrEmpty(serialNumberReadonly);
				// When all three serials are empty, the system device ID is used instead, with
				// trailing '0' characters removed. For example, "4F2A00" appends "-4F2A".
				if (isEmptySerial)
				{
					var systemDeviceId = CommonDevice.GetSystemDeviceID();
					string addition = systemDeviceId.TrimEnd('0');
					_strDeviceId += "-" + addition;
				}
				else
				{
					if (!string.IsNullOrEmpty(serialNumber))
						_strDeviceId += "-" + serialNumber;
					if (!string.IsNullOrEmpty(serialPcba))
						_strDeviceId += "-" + serialPcba;
					if (!String.IsNullOrEmpty(serialNumberReadonly)
						&& serialNumberReadonly != serialNumber
						&& serialNumberReadonly != serialPcba)
					{
						_strDeviceId += "-" + serialNumberReadonly;
					}
				}

				// Only a built ID passes through CleanupDeviceId; a matched known code skips it.
				_strDeviceId = CleanupDeviceId(_strDeviceId);

				return _strDeviceId;
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				_strDeviceId = null;
				return LR.Get("Unable to get the CipherLab device serial number") + "!!![" + DateTime.Now.Ticks + "]";
			}
		}

		/// <summary>
		/// Copies the struct into unmanaged memory to get its raw marshalled bytes, frees the
		/// memory, then logs each byte as two hex digits followed by a space.
		/// </summary>
		private void WriteSysInfoToLog(SYSINFO sysInfo)
		{
			int size = Marshal.SizeOf(sysInfo);
			byte[] arr = new byte[size];
			IntPtr ptr = Marshal.AllocHGlobal(size);
			Marshal.StructureToPtr(sysInfo, ptr, false);
			Marshal.Copy(ptr, arr, 0, size);
			Marshal.FreeHGlobal(ptr);

			string str = "\n";
			foreach (byte b in arr)
			{
				str += b.ToString("X2") + " ";
			}
			Log.Write("SYSINFO: " + str + "\n");
		}

		/// <summary>
		/// Decodes a fixed-size, zero-terminated native text field. A zero second byte marks UTF-16
		/// little-endian text, scanned two bytes at a time up to the first zero character.
		/// Otherwise the buffer is read as ASCII up to the first zero byte. Example:
		/// {0x41,0,0x42,0,0,0} gives length 4 and "AB", and {0x41,0x42,0,...} gives length 2 and
		/// "AB".
		/// </summary>
		private static string GetString(byte[] bBuffer)
		{
			// Buffers of zero or one byte yield an empty string; this check also keeps bBuffer[1]
			// in range.
			if (bBuffer.Length <= 1)
				return "";

			Encoding enc;
			int lenChar = 0;
			if (bBuffer[1] == 0)
			{
				// With no zero character found, lenChar ends at the buffer length and the whole
				// buffer is decoded. ToUInt16 reads two bytes at each even offset, which fits the
				// even SizeConst of every SYSINFO field.
				for (lenChar = 0; lenChar < bBuffer.Length; lenChar += 2)
				{
					ushort v = BitConverter.ToUInt16(bBuffer, lenChar);
					if (v == 0)
						break;
				}

				enc = Encoding.Unicode;
			}
			else
			{
				for (lenChar = 0; lenChar < bBuffer.Length; lenChar++)
				{
					if (bBuffer[lenChar] == 0)
						break;
				}

				enc = Encoding.ASCII;
			}

			string bufferString = enc.GetString(bBuffer, 0, lenChar);
			// Removes leftover null characters and surrounding white space.
			return bufferString.Trim('\0').Trim();
		}

		public override BarcodeScanner Scanner
		{
			get { return internalScanner; }
		}

		public override AudioPlayer AudioPlayer
		{
			get
			{
				// 9500 models get no audio player, so callers receive null there.
				return is9500 ? null : audio;
			}
		}

		public override BluetoothInterface Bluetooth
		{
			get
			{
				// Recreates the object when the field is null, but not once disposing is set; in
				// that case null can be returned.
				if (bluetooth == null && !disposing)
					bluetooth = new InternalBluetooth();
				return bluetooth;
			}
		}

		public override void Dispose()
		{
			// The flag is set before base.Dispose so the Bluetooth getter cannot create a new
			// object during or after teardown.
			disposing = true;
			base.Dispose();
		}

		/// <summary>
		/// Assigned only in the constructor; it stays null when the constructor caught an
		/// exception.
		/// </summary>
		private InternalScanner internalScanner;
		private InternalBluetooth bluetooth;

		/// <summary>
		/// Drives the built-in reader through either the 9500 DLL imports below or the Cipherlab
		/// Reader wrapper for other models. Construction initializes and configures the reader,
		/// then leaves it inactive. TurnOn and TurnOff switch the active device, and decoded data
		/// arrives through ScannerAccepterWindow, which calls RaiseScan.
		/// </summary>
		private class InternalScanner : BarcodeScanner
		{
			/// <summary>
			/// Lets TurnOn and TurnOff return early on repeated calls.
			/// </summary>
			private bool _fTurnedOn;

            /// <summary>
            /// Exports of the 9500 reader DLL. The code treats 1 as success from SetActiveDevice
            /// and SetTriggerKey, and a negative GetDecodeData result as failure.
            /// </summary>
            [DllImport("9500CE_DLL.dll", EntryPoint = "GetReaderSettings")]
            private static extern int GetReaderSettings9500(ref ReaderParam readerParam);
            [DllImport("9500CE_DLL.dll", EntryPoint = "SetReaderSettings")]
            private static extern int SetReaderSettings9500(ref ReaderParam readerParam);
            
            [DllImport("9500CE_DLL.dll", EntryPoint = "InitReader")]
            private static extern int InitReader9500();
            [DllImport("9500CE_DLL.dll", EntryPoint = "HaltReader")]
            private static extern int HaltReader9500();
            [DllImport("9500CE_DLL.dll", EntryPoint = "SetActiveDevice")]
            private static extern int SetActiveDevice9500(int nActDC);

            [DllImport("9500CE_DLL.dll", EntryPoint = "GetTriggerKeyStatus")]
            private static extern int GetTriggerKeyStatus9500();
            [DllImport("9500CE_DLL.dll", EntryPoint = "SetTriggerKey")]
            private static extern int SetTriggerKey9500([MarshalAs(UnmanagedType.Bool)] bool bEnable);

            [DllImport("9500CE_DLL.dll", EntryPoint = "GetDecodeData")]
            private static extern int GetDecodeData9500(byte[] szData, int size);

            [DllImport("9500CE_DLL.dll", EntryPoint = "GetDecodeType")]
            private static extern int GetDecodeType9500();

			/// <summary>
			/// Created before the reader is initialized and disposed with the scanner.
			/// </summary>
			private ScannerAccepterWindow window;

			public override bool IsTurnedOn
			{
				get { return _fTurnedOn; }
			}

			public InternalScanner()
			{
                // Any running ReaderConfig.exe is killed before the reader is initialized.
                Process process = ToolHelp.GetProcess("ReaderConfig.exe");
                if (process != null)
                    process.Kill();

				window = new ScannerAccepterWindow(this);

				try
				{
                    var initResult = -1;

                    // On the 9500 the code reads the current settings, changes three values,
                    // writes them back, then reads again only to log what the device kept.
                    if (is9500)
                    {
                        initResult = InitReader9500();
                        Log.Write("InitReader9500: "+ initResult);

                        ReaderParam p = new ReaderParam();
                        int size = Marshal.SizeOf(p);
                        Log.Write("ReaderParam size = "+size);

                        try
                        {
                            // Each settings call is guarded so a marshalling or DLL failure is
                            // only logged. In that case p keeps whatever it held.
                            GetReaderSettings9500(ref p);
                        }
                        catch (Exception ex)
                        {
                            Log.Write("BEROFE GetReaderSettings9500",ex);
                        }
                        Log.Write("CtrlDCtype: " + p.CtrlDCtype);
                        Log.Write("BEFORE GetReaderSettings9500: Ean13 = " + p.bcBC.bcEAN13.SendChecksum);
                        Log.Write("BEFORE GetReaderSettings9500: Ean8 = " + p.bcBC.bcEAN8.SendChecksum);
                        Log.Write("BEFORE GetReaderSettings9500: ShowCodeType = " + p.gsShowCodeType);

                        // отображаем тип открытого штрихкода в виде одной буквы
                        p.gsShowCodeType = 1;
                        // передавать checksum для EAN-13 и EAN-8
                        p.bcBC.bcEAN13.SendChecksum = 1;
                        p.bcBC.bcEAN8.SendChecksum = 1;
                        try
                        {
                            SetReaderSettings9500(ref p);
                        }
                        catch (Exception ex)
                        {
                            Log.Write("SetReaderSettings9500",ex);
                        }

                        try
                        {
                            // A fresh struct is read so the log shows the stored values, not the
                            // ones just assigned.
                            p = new ReaderParam();
                            GetReaderSettings9500(ref p);
                            Log.Write("AFTER GetReaderSettings9500: ShowCodeType = " + p.gsShowCodeType);
                            Log.Write("AFTER GetReaderSettings9500: Ean13 (checksum) = " + p.bcBC.bcEAN13.SendChecksum);
                            Log.Write("AFTER GetReaderSettings9500: Ean8 (checksum) = " + p.bcBC.bcEAN8.SendChecksum);
                        }
                        catch (Exception ex)
                        {
                            Log.Write("AFTER GetReaderSettings9500", ex);
                        }

                        // Leaves the reader inactive; only TurnOn activates it.
                        initResult = SetActiveDevice9500(NO_ACTIVE_DEVICE);
                        if (initResult != 1)
                            Log.Write("SetActiveDevice9500(0) failed: " + initResult);
                    }
                    else
                    {
                        // InitReaderEx is tried only if InitReader throws. A zero result counts as
                        // failure and throws. If both calls throw, initResult stays -1 and passes
                        // the zero check.
                        try
                        {
                            initResult = Reader.ReaderEngineAPI.InitReader();
                        }
                        catch (Exception ex)
                        {
                            Log.Write("InitReader failed, try InitReaderEx", ex);
                            try
                            {
                                initResult = Reader.ReaderEngineAPI.InitReaderEx();
                            }
                            catch (Exception ex2)
                            {
                                Log.Write("InitReaderEx failed", ex2);
                            }
                        }
                        
                        if (initResult == 0)
                        {
                            var message = LR.Get("Error during scanner initialization:") + Reader.ReaderEngineAPI.GetErrorCode();
                            Log.Write(message);
                            throw new Exception(message);
                        }

                        // Loading and applying the settings are best effort: failures are only
                        // logged, and initialization continues.
                        CipherLabScannerSettings settings = new CipherLabScannerSettings();
                        if (!settings.LoadScannerSettings())
                            Log.Write(LR.Get("Error loading scanner settings. The default settings will be used"));
                        if (!settings.SetScannerSettings())
                            Log.Write(LR.Get("Error when setting the scanner settings. The current scanner settings will be used"));

                        // ShowCodeType is 1 here, as on the 9500 path, where the existing comment
                        // says the code type is shown as one letter. WndProc relies on that
                        // leading letter to pick the barcode type and strip it from the data.
                        int autokeyboard = 0;
                        int AutoEnterWay = 0;
                        int AutoEnterChar = 0;
                        int ShowCodeType = 1;
                        int ShowCodeLen = 0;
                        string PrefixCode = "";
                        string SuffixCode = "";
                        SetDataOutputSettings(autokeyboard, AutoEnterWay, AutoEnterChar, ShowCodeType, ShowCodeLen, PrefixCode, SuffixCode);

                        int goodread = 0;
                        int enablevibrator = 0;
                        int vibrationtime = 0;
                        int ledtime = 0;
                        int buzzertime = 0;
                        int buzzerfreq = 0;
                        // Reads the current notification values into these locals, then writes
                        // them back through SetNotificationSettings with only ledtime changed to
                        // 500. If the read fails, the zeros above are written with ledtime 500.
                        initResult = Reader.other.NotificationSettings(114, ref goodread, ref enablevibrator, ref vibrationtime, ref ledtime, ref buzzertime, ref buzzerfreq);
                        if (initResult == 0)
                            Log.Write("NotificationSettings ('r') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
                        // yes, it's OK - sometimes values can't be read. And sometimes they are overwritten even if can be read.
                        ledtime = 500;
                        SetNotificationSettings(goodread, enablevibrator, vibrationtime, ledtime, buzzertime, buzzerfreq);

                        initResult = Reader.ReaderEngineAPI.SetActiveDevice(NO_ACTIVE_DEVICE);
                        if (initResult == 0)
                            Log.Write("SetActiveDevice failed: " + Reader.ReaderEngineAPI.GetErrorCode());
                    }
					// Reached only when initialization threw nothing.
					_fTurnedOn = false;
				}
                catch (Exception ex)
				{
					Log.Write(ex);
					throw ex;
				}
			}

            /// <summary>
            /// Writes the six notification values in one call. A zero result is only logged, and
            /// values changed through ref stay local.
            /// </summary>
            private void SetNotificationSettings(int goodRead, int enableVibrator, int vibrationTime, int ledDuration, int buzzerDuration, int buzzerFreq)
            {
                int result = Reader.other.NotificationSettings(119, ref goodRead, ref enableVibrator, ref vibrationTime, ref ledDuration, ref buzzerDuration, ref buzzerFreq);
                if (result == 0)
                    Log.Write("NotificationSettings ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            }

            /// <summary>
            /// Writes the data output settings in one call; a zero result is only logged.
            /// </summary>
            private void SetDataOutputSettings(int enableKeyboardEmulation, int autoEnterWay, int autoEnterChar, int showCodeType, int showCodeLen, string prefixCode, string suffixCode)
            {
                int result = Reader.other.DataOutputSettings(119, ref enableKeyboardEmulation, ref autoEnterWay, ref autoEnterChar, ref showCodeType, ref showCodeLen, ref prefixCode, ref suffixCode);
                if (result == 0)
                    Log.Write("DataOutputSettings ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            }

			/// <summary>
			/// Per-instance flag: only the first TurnOn exception shows a message box and is
			/// logged, and later exceptions are ignored silently.
			/// </summary>
			private bool TurnOn_messageBoxWereShown = false;
			/// <summary>
			/// On a 9500 this activates the barcode reader and enables the trigger key; other
			/// models only set the active device. A non-success status is logged but _fTurnedOn
			/// still becomes true. Only an exception leaves it false.
			/// </summary>
			public override void TurnOn()
			{
				if (_fTurnedOn)
					return;

				try
				{
                    int status;
                    if (is9500)
                    {
                        status = SetActiveDevice9500(DC_READER_BC);
                        if (status != 1)
                            Log.Write("TurnOn:SetActiveDevice9500 failed: " + status);
                        status = SetTriggerKey9500(true);
                        if (status != 1)
                            Log.Write("TurnOn:SetTriggerKey9500 failed: " + status);
                    }
                    else
                    {
                        status = Reader.ReaderEngineAPI.SetActiveDevice(DC_READER_BC);
                        if (status == 0)
                            Log.Write("TurnOn:SetActiveDevice failed: " + Reader.ReaderEngineAPI.GetErrorCode());
                    }
					_fTurnedOn = true;
				}
				catch (Exception ex)
				{
					if (!TurnOn_messageBoxWereShown)
					{
						TurnOn_messageBoxWereShown = true; // checking exception provokes new exception
						MessageBox.Show(LR.Get("Couldn't enable the Chipher Lab scanner"));
						Log.Write("CipherLabMobileComputer.InternalScanner.TurnOn", ex);
					}
				}
			}

			/// <summary>
			/// Waits 100 ms, then undoes TurnOn; on a 9500 it turns the trigger key off before
			/// clearing the active device. The flag is cleared even when a status reports failure.
			/// It stays set if an exception is thrown, so a later TurnOff tries again.
			/// </summary>
			public override void TurnOff()
			{
				if (!_fTurnedOn)
					return;

				try
				{
					Thread.Sleep(100);
                    int status;
					if (is9500)
                    {
                        status = SetTriggerKey9500(false);
                        if (status != 1)
                            Log.Write("TurnOff:SetTriggerKey9500 failed: " + status);
                        status = SetActiveDevice9500(NO_ACTIVE_DEVICE);
                        if (status != 1)
                            Log.Write("TurnOff:SetActiveDevice9500 failed: " + status);
                    }
                    else
                    {
                        status = Reader.ReaderEngineAPI.SetActiveDevice(NO_ACTIVE_DEVICE);
                        if (status == 0)
                            Log.Write("TurnOff:SetActiveDevice failed: " + Reader.ReaderEngineAPI.GetErrorCode());
                    }

					_fTurnedOn = false;
				}
				catch (Exception ex)
				{
					Log.Write("CipherLabMobileComputer.InternalScanner.TurnOff", ex);
				}
			}

			/// <summary>
			/// Raises a scan with text only, whereas WndProc also passes a barcode type to
			/// RaiseScan.
			/// </summary>
			internal void AcceptScan(string barcode)
			{
				OnScan(barcode);
			}

			/// <summary>
			/// Base disposal runs first, then the reader is turned off, the 9500 reader halted and
			/// the message window disposed.
			/// </summary>
			public override void Dispose()
			{
				base.Dispose();
				TurnOff();
                if (is9500)
				    HaltReader9500();                
				if (window != null)
					window.Dispose();
			}

			// --------------- Сообщения ---------------
			private class ScannerAccepterWindow : Microsoft.WindowsCE.Forms.MessageWindow
			{
				/// <summary>
				/// Scanner whose RaiseScan receives decoded data.
				/// </summary>
				private readonly InternalScanner scanner;

				private readonly uint _nDecodeData, _nDecode, _nDecodeImg, _nDecodeImage,_nUser1Down,_nUser2Down,_nUser1Up,_nUser2Up;
				
				public ScannerAccepterWindow(InternalScanner scanner)
				{
					this.scanner = scanner;
					// Message IDs are registered by name. Registering the same string anywhere in
					// the system returns the same value, so the IDs match those posted under these
					// names.
					_nDecodeData = NativeMethods.RegisterWindowMessage("WM_DECODEDATA");
					_nDecode = NativeMethods.RegisterWindowMessage("WM_DECODE");
					_nDecodeImg = NativeMethods.RegisterWindowMessage("WM_DECODEIMG");
					_nDecodeImage = NativeMethods.RegisterWindowMessage("WM_DECODEIMAGE");
					_nUser1Down = NativeMethods.RegisterWindowMessage("WM_USER1DOWN");
					_nUser2Down = NativeMethods.RegisterWindowMessage("WM_USER2DOWN");
					_nUser1Up = NativeMethods.RegisterWindowMessage("WM_USER1UP");
					_nUser2Up = NativeMethods.RegisterWindowMessage("WM_USER2UP");
				}

				/// <summary>
				/// Acts only on decode-data messages whose WParam is DC_READER_BC. It reads the
				/// decoded text, strips a type prefix, maps it to a BarcodeType and raises the
				/// scan. Every other message goes straight to the base handler.
				/// </summary>
				protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
				{
                    if (msg.Msg == _nDecodeData)
					{
						if (msg.WParam.ToInt32() == DC_READER_BC)
						{
						   int result = 0;
							string tmpString=null;
                            if (is9500)
                            {
                                // The 9500 DLL fills up to 1024 bytes and returns the length. A
                                // negative length is logged and leaves tmpString null.
                                byte [] data = new byte[1024];
                                result = GetDecodeData9500(data, data.Length);
                                if (result < 0)
                                {
                                    Log.Write("GetDecodeData9500 failed: " + result);
                                }
                                else
                                    tmpString = Encoding.ASCII.GetString(data, 0, result);
                            }
                            else
                            {
                                // Other models get the record for the barcode reader through the
                                // wrapper. A zero result is logged, and the resulting tmpString
                                // decides whether to continue.
                                result = Reader.ReaderEngineAPI.GetOutputRecord(DC_READER_BC, ref tmpString);
                                if (result == 0)
                                {
                                    Log.Write("GetOutputRecord failed: " + Reader.ReaderEngineAPI.GetErrorCode());
                                }
                            }
                            // An empty or failed read returns here without calling base.WndProc.
                            if(String.IsNullOrEmpty(tmpString))
                                return;
							// -1 stands for an unknown type when no mapping below applies.
							var barcodeType=(BarcodeType)(-1);
							// Example traces: "^12345" gives "12345" with the unknown type;
							// "U12345" gives "12345" and Industrial 2 of 5; "A123" gives "123" and
							// stays unknown, because only 'U' is mapped.
							if (tmpString[0] == '^')
								tmpString = tmpString.Substring(1);
							else
							{
								var c = tmpString[0];
								if (Char.IsLetter(c))
								{
									tmpString = tmpString.Substring(1);
									switch (c)
									{
										case 'U':
											barcodeType = BarcodeType.INDUSTRIAL_25;
											break;
									}
								}
								else
								{
									// Without a letter prefix the text is kept whole and the type
									// is asked from the driver. Only 0x55 is mapped, to the same
									// Industrial 2 of 5 type as the 'U' prefix.
									int decodeType;
									if (is9500)
									 decodeType =GetDecodeType9500();
									else
									 decodeType = Reader.ReaderEngineAPI.GetDecodeType();
									switch (decodeType)
									{
										case 0x55:
											barcodeType = BarcodeType.INDUSTRIAL_25;
											break;
									}
								}
							}

							scanner.RaiseScan(tmpString, barcodeType);
						}
					}
					base.WndProc(ref msg);
				}
			}
		}

		/// <summary>
		/// Plays the error sound with the vibrator running while base.PlayError runs.
		/// </summary>
		private class InternalAudio : AudioPlayer
		{
			public override void PlayError(string fileName)
			{
                // If switching the vibrator on throws, the static flag disables vibration for all
                // later calls in the process. A failure to switch it off is ignored.
                if (useVibrator)
                {
                    try
                    {
                        Member.SetVibratorPower(1);
                    }
                    catch
                    {
                        useVibrator = false;
                    }
                }
				base.PlayError(fileName);
                if (useVibrator)
                {
				    try
				    {
                        Member.SetVibratorPower(0);
                    }
                    catch
                    {
                    }
                }
			}

            /// <summary>
            /// Static, so one failure affects every InternalAudio instance.
            /// </summary>
            private static bool useVibrator = true;
		}

		/// <summary>
		/// Drives Bluetooth through Member calls and tracks the enabled state from their return
		/// codes. Discovery yields InternalBluetoothDevice objects, which pair and open a serial
		/// stream on Connect.
		/// </summary>
		private class InternalBluetooth : BluetoothInterface, IDisposable
		{
			/// <summary>
			/// Service kind passed to FindService in both discovery and Connect. Discovery lists
			/// only devices that report this service.
			/// </summary>
			private const int BT_SPP_SERVICE = 3;

			/// <summary>
			/// Static: at most one connected device is tracked across all instances, and Connect
			/// disposes the previous one.
			/// </summary>
			private static InternalBluetoothDevice connectedDevice;
			private bool enabled;

			public InternalBluetooth()
			{

			}

			public override bool Enabled
			{
				get
				{
					// Reflects only the last Enable or Disable result, not a fresh hardware query.
					return enabled;
				}
			}

			public override bool Enable()
			{
                // Marks Bluetooth as on only when StartBluetooth returns 1, so a failed call also
                // marks it off.
                enabled = Member.StartBluetooth() == 1;

                return enabled;
			}

			public override bool Disable()
			{
				if (enabled)
				{
					// Stops only when enabled. The flag stays true if StopBluetooth does not
					// return 1, and the method returns the remaining state, so true means
					// Bluetooth is still on.
					enabled = !(Member.StopBluetooth() == 1);
				}

				return enabled;
			}

			public override BluetoothDevice GetDevice(string url)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Turns Bluetooth on, then collects the devices found by the driver that offer
			/// BT_SPP_SERVICE and report an address and a name. onDeviceFound sees each device
			/// before it is added. An empty list is returned if Bluetooth could not be enabled, and
			/// an exception if the search cannot start.
			/// </summary>
			protected override List<BluetoothDevice> DiscoverDevices(int maxDevices, BluetoothDiscoveryCallback onDeviceFound, System.Threading.WaitHandle stopEvent)
			{
				Enable();

				List<BluetoothDevice> foundDevices = new List<BluetoothDevice>();

				if (!enabled)
				{
					return foundDevices;
				}

                if (Member.StartFindingDevice() != 1)
				{
					throw new Exception(LR.Get("Cannot search for Bluetooth devices."));
				}

				int deviceInfo = 0;

                while(Member.FindNextBTDevice(ref deviceInfo)==1)
				{
					// The stop event is polled without waiting before each device, and the method
					// then returns the devices gathered so far.
					if (stopEvent.WaitOne(0, false))
					{
						return foundDevices;
					}
					// A device failing any lookup is skipped. An exception for one device is
					// logged and the loop moves to the next.
					try
					{
						int serviceInfo = 0;
                        if (Member.FindService(BT_SPP_SERVICE, deviceInfo, ref serviceInfo) != 1)
						{
							continue;
						}

						ulong deviceAddress = 0;
                        if (Member.GetDeviceAddress(deviceInfo, ref deviceAddress) != 1)
						{
							continue;
						}

						string name = null;
                        if (Member.GetDeviceName(deviceInfo, ref name) != 1)
						{
							continue;
						}
						InternalBluetoothDevice device = new InternalBluetoothDevice(deviceInfo, name, deviceAddress);
						if (onDeviceFound != null)
						{
							onDeviceFound(device);
						}

						foundDevices.Add(device);
					}
					catch (Exception ex)
					{
						Log.Write("CipherLabMobileComputer.InternalBluetooth.DiscoverDevices", ex);
					}
				}

				return foundDevices;
			}


			public void Dispose()
			{
			}

			/// <summary>
			/// Keeps the driver's device handle for pairing and at most one serial stream. Dispose
			/// closes the stream and unpairs the device.
			/// </summary>
			private class InternalBluetoothDevice : BluetoothDevice, IDisposable
			{
				private int deviceInfo;
				private InternalFileStream stream;

				/// <summary>
				/// BitConverter lays out the address bytes in the machine's byte order.
				/// </summary>
				public InternalBluetoothDevice(int deviceInfo, string name, ulong address)
					: base(name, BitConverter.GetBytes(address))
				{
					this.deviceInfo = deviceInfo;
				}

				/// <summary>
				/// Under a lock on this device, an open stream is returned as is. Otherwise the
				/// previously connected device is disposed, which closes its stream and unpairs it.
				/// The method then finds the serial service, pairs without a PIN and then with
				/// GetPin(), starts the connection and opens COM6:, throwing with the device name
				/// on failure.
				/// </summary>
				public override Stream Connect()
				{
					lock (this)
					{
						if (stream != null && !stream.IsDisposed)
							return stream;

						// connectedDevice may be this same device when its stream was closed. Its
						// Dispose then unpairs it before it is paired again below.
						if (connectedDevice != null)
							connectedDevice.Dispose();

						int serviceInfo = 0;
						int result;
                        result = Member.FindService(BT_SPP_SERVICE, deviceInfo, ref serviceInfo);
                        if (result != 1)
						{
                            result = Member.GetErrorCode();
							throw new Exception(LR.Get("Couldn't connect to a bluetooth device") + this.Name + ".");
						}


						// Проверка состояния соединения
						int connectionStatus = 0;
                        // connected comes from the call's return value. connectionStatus is filled
                        // by the driver and later decides whether the connection must be started.
                        result = Member.GetBTConnStatus(serviceInfo, ref connectionStatus);
						bool connected = result == 1; // 1 - есть соединение, 0 - нет соединения

						if (!connected)
                            connected = Member.StartPairing(deviceInfo, "") == 1; // Пытаемся без PIN

						if (!connected)
						{
							var pin = GetPin();

                            connected = Member.StartPairing(deviceInfo, pin) == 1; // Пытаемся с PIN
							if (!connected)
							{
								Member.GetErrorCode();
								throw new Exception(LR.Get("Couldn't connect to a bluetooth device") + this.Name + ".");
							}
						}

						// The two pairing branches above either set connected to true or throw.
						// Once paired, the serial port connection is started unless its status
						// already reports it connected; if that fails, the device is unpaired.
						if (connectionStatus == 0 && Member.SetBTConnStatus(3, 1, deviceInfo, serviceInfo) != 1)
						{
                            Member.StartUnpairing(deviceInfo);
							throw new Exception(LR.Get("Couldn't start transmitting data to a bluetooth device") + this.Name + ".");
						}

						// Reached only after every earlier step succeeded.
						connectedDevice = this;
						// The serial port name is opened as a file stream with OpenOrCreate;
						// closing it marks it disposed for the next Connect.
						stream = new InternalFileStream("COM6:", FileMode.OpenOrCreate);
						return stream;
					}
				}

				public override bool HardwareCheckConnection()
				{
					// Reports a connection without querying the hardware.
					return true;
				}

				/// <summary>
				/// Adds IsDisposed so Connect can tell a closed stream from a usable one, since
				/// FileStream exposes no public flag for that.
				/// </summary>
				private class InternalFileStream : FileStream
				{
					public InternalFileStream(string file, FileMode mode) : base(file, mode) { }

                    public bool IsDisposed { get; private set; }

					protected override void Dispose(bool disposing)
					{
						IsDisposed = true;
						base.Dispose(disposing);
					}
				}

				/// <summary>
				/// Closing the stream sets its IsDisposed flag. The field is then cleared and the
				/// device unpaired, so the next Connect pairs again.
				/// </summary>
				public void Dispose()
				{
					if (stream != null)
					{
						stream.Close();
						stream = null;
					}
                    Member.StartUnpairing(deviceInfo);
				}
			}
		}
	}
}
