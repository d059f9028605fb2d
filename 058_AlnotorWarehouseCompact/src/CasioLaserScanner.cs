/*
 * Wraps the OBReadLib laser reader. The constructor checks that the system and reader DLLs exist
 * and kills two named processes. It then proves the reader can be opened, in up to three tries,
 * and closes it again. Next it creates a message window and configures the library to notify that
 * window's handle. TurnOn and TurnOff open and close the reader, and Dispose goes through TurnOff.
 * On a successful scan the window receives WM_OBR_SCANNING, fetches the data with OBRGets, maps
 * the symbology code and calls OnScan on the owner.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;

using Microsoft.WindowsCE.Forms;

using Alnotor;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Лазерный сканер, Casio
	/// </summary>
	class CasioLaserScanner : BarcodeScanner
	{
		[DllImport("OBReadLib.dll")]
		public static extern uint OBRSetDefaultSymbology();

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRLoadConfigFile();

		[DllImport("OBReadLib.dll")]
		public static extern uint OBROpen(IntPtr hWnd, uint dwMode);

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRClose();

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRSetScanningNotification(uint dwMode, IntPtr hWnd);

		/// <summary>
		/// OBRGets fills pData, reports the symbology bit in pCode and reports the byte count in
		/// pLength. Because pLength is a byte, a read is at most 255 bytes, which the 256-byte
		/// buffer in WndProc covers.
		/// </summary>
		[DllImport("OBReadLib.dll")]
		public static extern uint OBRGets(byte[] pData, out uint pCode, out byte pLength);

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRSetScanningCounter(int nCounter);

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRSetBuffType(byte byType);

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRSetMultiStepReading(byte byMode);

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRSetScanningType(byte byType);

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRGetScanningType(ref byte byType);

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRSetBuzzer(byte byMode);

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRSetVibrator(uint dwMode);

		[DllImport("OBReadLib.dll")]
		public static extern uint OBRGetVibrator(ref uint pMode);


		/// <summary>
		/// Arguments go in this order, each as a single byte: enable, minimum length, maximum
		/// length, output format, check digit, check character.
		/// </summary>
		[DllImport("OBReadLib.dll", EntryPoint = "OBRSetCode39Option")]
		private static extern uint OBRSetCode39Option(byte byEnable, byte byMinLength, byte byMaxLength, byte byOutFormat, byte byCheckDigit, byte byCheckChar);

		[DllImport("OBReadLib.dll")]
		private static extern uint OBRGetCode39Option(	
			ref bool	pEnabled,
			ref byte	lpbMinLength,
			ref byte	lpbMaxLength,
			ref byte	lpbOutFormat,
			ref byte	lpbCheckDigit,
			ref byte	lpbCheckChar);

		/// <summary>
		/// Unlike the Code 39 setter, this one has no output-format byte: enable, minimum, maximum,
		/// check digit, check character.
		/// </summary>
		[DllImport("OBReadLib.dll", EntryPoint="OBRSetITFOption")]
		private static extern uint OBRSetITFOption(byte bEnabled, byte bMinLength, byte bMaxLength, byte bCheckDigit, byte bCheckChar);

		[DllImport("OBReadLib.dll")]
		private static extern uint OBRGetITFOption(
			ref bool	pEnabled,
			ref byte	lpbMinLength,
			ref byte	lpbMaxLength,
			ref byte	lpbOutFormat,
			ref byte	lpbCheckDigit,
			ref byte	lpbCheckChar);

		[DllImport("OBReadLib.dll")]
		private static extern uint OBRGetUPCEAddOnOption(
			ref bool	pEnabled,
			ref byte	lpbMinLength,
			ref byte	lpbMaxLength,
			ref byte	lpbOutFormat,
			ref byte	lpbCheckDigit,
			ref byte	lpbCheckChar);

		[DllImport("OBReadLib.dll")]
		private static extern uint OBRGetIDF2o5Option(
			ref bool	pEnabled,
			ref byte	lpbMinLength,
			ref byte	lpbMaxLength,
			ref byte	lpbOutFormat,
			ref byte	lpbCheckDigit,
			ref byte	lpbCheckChar);


		//НАЧАЛО ДЕФАЙНОВ
		const byte OBR_NORM=0;
		const byte OBR_DANN=1;

		const byte OBR_BUZOFF=0;
		const byte OBR_BUZON=1;

		const uint OBR_VIBOFF='\0';
		const uint OBR_VIBON='\x0001';

		const byte OBR_TYPE0=0;
		const byte OBR_TYPE1=1;
		const byte OBR_TYPE2=2;
		const byte OBR_TYPE3=3;
		const byte OBR_TYPE4=4;
		const byte OBR_TYPE5=5;

		/// <summary>
		/// Symbology bits, one per code type. They are ORed into OBROpen's mode, and WndProc
		/// compares OBRGets' pCode against them.
		/// </summary>
		const uint OBR_CD39= 0x00000001;
		const uint OBR_NW_7= 0x00000002;
		const uint OBR_WPCA= 0x00000004;
		const uint OBR_WPC=  0x00000008;
		const uint OBR_UPEA= 0x00000010;
		const uint OBR_UPE=  0x00000020;
		const uint OBR_IDF=  0x00000040;

		const uint OBR_ITF=  	0x00000080;
		const uint OBR_CD93= 	0x00000100;
		const uint OBR_CD128=	0x00000200;
		const uint OBR_MSI=  	0x00000400;
		const uint OBR_IATA= 	0x00000800;
		const uint OBR_RSS14=   0x00001000;
		const uint OBR_RSSLTD=	0x00002000;
		const uint OBR_RSSEXP=	0x00004000;
		const uint OBR_RSS14S=	0x00008000;
		const uint OBR_RSSEXPS=	0x00010000;
		/// <summary>
		/// OBR_ALL is the OR of the 17 symbology bits above, 0x1 through 0x10000.
		/// </summary>
		const uint OBR_ALL=  	0x0001FFFF;

		const uint OBR_DCAL=	0x00000000;
		/// <summary>
		/// When OBRGets reports OBR_NONDT as the code, WndProc drops the read.
		/// </summary>
		const uint OBR_NONDT=	0xffffffff;

		/// <summary>
		/// The composites work out as DWPC = 0x0C, DUPC = 0x30, DCWU = 0x3C and IDTF = 0xC0.
		/// </summary>
		const uint OBR_DWPC=	OBR_WPCA|OBR_WPC;
		const uint OBR_DUPC=	OBR_UPEA|OBR_UPE;
		const uint OBR_DCWU=	OBR_DWPC|OBR_DUPC;
		const uint OBR_IDTF=	OBR_ITF|OBR_IDF;

		/// <summary>
		/// Both flags sit in the top bits, clear of every symbology bit, so TurnOn can OR them onto
		/// OBR_ALL: 0x0001FFFF | 0x80000000 | 0x40000000 = 0xC001FFFF.
		/// </summary>
		const uint OBR_CHK_ON=	0x80000000;
		const uint OBR_OUT_ON=	0x40000000;

		const uint OBR_OK=                      0;
		/// <summary>
		/// OBR_PON makes the constructor's open loop close the reader and retry. TurnOn accepts it
		/// as on, and TurnOff accepts it together with OBR_POF.
		/// </summary>
		const uint OBR_PON=                     0xFFFF0000;
		const uint OBR_POF=                     0xFFFF0001;
		const uint OBR_PRM=                     0xFFFFFFFE;

		const uint OBR_NOT_DEVICE=              0xFFFF0003;
		const uint OBR_NOT_DEVICE_DECODE=       0xFFFF0004;
		const uint OBR_ERROR_HOTKEY=            0xFFFF0005;
		const uint OBR_ERROR_FILE=              0xFFFF0006;
		const uint OBR_ERROR_MEMORY=            0xFFFF0007;
		const uint OBR_ERROR_SCANNING=          0xFFFF0008;
		const uint OBR_ERROR_IRDA=              0xFFFF0009;

		const uint OBR_ERROR_UNSUPPORTED=       0xFFFF0010;
		const uint OBR_ERROR_INVALID_ACCESS=    0xFFFF0011;

		const uint SYS_PARAMERR =			0xfffffffd;
		const uint FUNCTION_UNSUPPORT =		0xfffffffA;

		const byte OBR_BUFOBR =  0;
		const byte OBR_STOFF =   2;
		const byte OBR_ASTOFF =  3;
		const byte OBR_KEYBOARD =4;

		/// <summary>
		/// OBR_MESSAGE is the notification mode the constructor passes along with the window
		/// handle, which is how WM_OBR_SCANNING reaches ScannerAccepterWindow.
		/// </summary>
		const uint OBR_MESSAGE='\x1';
		const uint OBR_EVENT=  '\x2';

		const byte OBR_CODE_DISABLE=0;
		const byte OBR_CODE_ENABLE=1;
		const byte OBR_CODE_IGNORE=2;

		const byte OBR_39SON =   0;
		const byte OBR_39SOFF =  1;
		const byte OBR_39ASON =  2;
		const byte OBR_39ASOFF = 3;

		const byte OBR_CHKDOFF = 0;
		const byte OBR_CHKDON=   1;
		const byte OBR_CDMSEV=   2;
		const byte OBR_CDMSTN=   3;
		const byte OBR_CHKDON4=  4;

		// КОНЕЦ ДЕФАЙНОВ


		// объект-получатель сообщений
		ScannerAccepterWindow _window;

		/// <summary>
		/// True between a successful TurnOn and the next successful TurnOff. A call that throws
		/// leaves it unchanged.
		/// </summary>
		bool _fIsOBRTurnedOn = false;

		public override bool IsTurnedOn { get { return this._fIsOBRTurnedOn; } }

		/// <summary>
		/// Detects the laser reader only by the presence of its DLL under \Windows. The constructor
		/// repeats this check and throws when the file is missing.
		/// </summary>
		public static bool IsOBRScanner()
		{
			return File.Exists(@"\Windows\OBReadLib.dll");
		}

		public CasioLaserScanner()
		{
			//HACK: Отказ от указателя лазера
			NativeMethods.AllKeys(false);

			//HACK: Проверка наличия системной библиотеки
			if (!File.Exists(@"\Windows\SystemLib.dll"))
			{
				// Missing DLLs throw here, before any native call, with a message localized
				// through LR.Get.
				throw new InvalidOperationException(
					LR.Get("CASIO system libraries were not found."));
			}

			//HACK: Проверка наличия библиотеки работы со сканером
			if (!File.Exists(@"\Windows\OBReadLib.dll"))
			{
				throw new InvalidOperationException(
					LR.Get("The terminal is not CASIO or the scanner is not laser."));
			}


			//HACK: Kill OBReadLib's application 'OBRDemo.exe'
			Process iprocess=ToolHelp.GetProcess("OBRDemo.exe");
			if (iprocess!=null)
				iprocess.Kill();


			//HACK: Kill OBReadLib's application 'OBRRead.exe'
			//HACK: It 'can' broke the runnning of the scanner
			iprocess=ToolHelp.GetProcess("OBRRead.exe");
			if (iprocess!=null)
				iprocess.Kill();

			uint retCode;
			bool opened = false;
			// Up to three attempts. OBR_OK ends the loop, OBR_PON closes the reader and tries
			// again, and any other code is logged and retried. Example: PON then OK opens on the
			// second pass, while three PONs or errors in a row leave opened false and throw below.
			for (int i = 0; i < 3; i++)
			{
				retCode = OBROpen(IntPtr.Zero, OBR_ALL);
				if (OBR_OK == retCode)
				{
					opened = true;
					break;
				}
				else if (OBR_PON == retCode)
				{
					retCode = OBRClose();
					if (OBR_OK != retCode)
					{
						Log.Write("OBRClose error: " + retCode);
					}
				}
				else
				{
					Log.Write("OBROpen error: " + retCode);
				}
			}
			if (!opened)
			{
				throw new InvalidOperationException(
					LR.Get("The CASIO laser scanner could not be activated."));
			}

			// The probe session is closed again, so after construction the reader is off until
			// TurnOn, and the settings below are made while it is closed.
			retCode = OBRClose();
			if (OBR_OK != retCode)
			{
				Log.Write("OBRClose error: " + retCode);
			}

			// The window must exist before OBRSetScanningNotification, which needs its Hwnd.
			this._window = new ScannerAccepterWindow(this);

			// Выставляем параметры

			retCode = OBRLoadConfigFile();
			// From here on every setter failure is only logged; construction never aborts on a
			// configuration error.
			if (OBR_OK != retCode)
			{
				Log.Write("OBRLoadConfigFile error: " + retCode);
			}

			retCode = OBRSetDefaultSymbology();
			if (OBR_OK != retCode)
			{
				Log.Write("OBRSetDefaultSymbology error: " + retCode);
			}

			retCode = OBRSetBuffType(OBR_BUFOBR);
			if (OBR_OK != retCode)
			{
				Log.Write("OBRSetBuffType error: " + retCode);
			}

			retCode = OBRSetScanningNotification(OBR_MESSAGE, this._window.Hwnd);
			if (OBR_OK != retCode)
			{
				Log.Write("OBRSetScanningNotification error: " + retCode);
			}

			// При выставлении параметров 2, будет дублирование на два сигнала. По нашему коду это л/с
			retCode = OBRSetScanningCounter(1);
			if (OBR_OK != retCode)
			{
				Log.Write("OBRSetScanningCounter error: " + retCode);
			}

			retCode = OBRSetMultiStepReading(OBR_NORM);
			if (OBR_OK != retCode)
			{
				Log.Write("OBRSetMultiStepReading error: " + retCode);
			}

			retCode = OBRSetScanningType(OBR_TYPE1);
			if (OBR_OK != retCode)
			{
				Log.Write("OBRSetScanningType error: " + retCode);
			}

			retCode = OBRSetBuzzer(OBR_BUZON);
			if (OBR_OK != retCode)
			{
				Log.Write("OBRSetBuzzer error: " + retCode);
			}

			retCode = OBRSetVibrator(OBR_VIBOFF);
			if (OBR_OK != retCode)
			{
				Log.Write("OBRSetVibrator error: " + retCode);
			}

			// Code 39 settings: enabled, lengths 3 to 30, output format 3, check digit 1, check
			// character 1.
			retCode = OBRSetCode39Option(1, 3, 30, 3, 1, 1);
			if (OBR_OK != retCode)
			{
				Log.Write("OBRSetCode39Option error: " + retCode);
			}

			// ITF settings: enabled, lengths 13 to 14, check digit 1, check character 1.
			retCode = OBRSetITFOption(1, 13, 14, 1, 1);
			if (OBR_OK != retCode)
			{
				Log.Write("OBRSetITFOption error: " + retCode);
			}
		}

		public override void TurnOn()
		{
			// Opens with every symbology plus the two high-bit flags, which gives mode 0xC001FFFF.
			// OBR_PON counts as on, just like OBR_OK.
			uint ret = OBROpen(IntPtr.Zero, OBR_ALL|OBR_CHK_ON|OBR_OUT_ON);
				
			switch (ret)
			{
				case OBR_OK:
				case OBR_PON:
						this._fIsOBRTurnedOn = true;
						
						break;
				default:
					// Any other code throws with the raw number appended in decimal, e.g.
					// 4294901763 for OBR_NOT_DEVICE (0xFFFF0003).
					throw new InvalidOperationException(
						LR.Get("Couldn't enable the scanner:") + ret.ToString());
			}
		}

		/// <summary>
		/// Throws on any result other than OBR_OK, OBR_PON or OBR_POF, and Dispose calls this, so Dispose
		/// can throw.
		/// </summary>
		public override void TurnOff()
		{
			uint ret = OBRClose();

			switch (ret)
			{
				case OBR_OK:
				case OBR_PON:
				case OBR_POF:
					this._fIsOBRTurnedOn = false;
					break;
				default:
					throw new InvalidOperationException(
						LR.Get("Couldn't turn off the scanner:") + ret.ToString());
			}
		}

		public override void Dispose()
		{
			// The reader is closed before base cleanup runs.
			this.TurnOff();
			base.Dispose();
		}

		private class ScannerAccepterWindow : MessageWindow
		{
			private const int WM_USER = 0x0400;
			/// <summary>
			/// WM_USER + 0x0530 = 0x0400 + 0x0530 = 0x0930.
			/// </summary>
			private const int WM_OBR_SCANNING = WM_USER + 0x0530;

			/// <summary>
			/// These are the status values carried in wParam of WM_OBR_SCANNING; only OBR_SUCCESS
			/// leads to a read.
			/// </summary>
			private const int OBR_NONE		= 0;
			private const int OBR_SUCCESS	= 1;
			private const int OBR_TIMEOUT	= 2;
			private const int OBR_BUFFOVER	= 3;
			private const int OBR_LSCERROR	= 4;

			CasioLaserScanner _scanner;

			/// <summary>
			/// Соединяется с CasioLaserScanner
			/// </summary>
			public ScannerAccepterWindow(CasioLaserScanner scanner)
			{
				// Only the owner is stored here. The handle comes from MessageWindow, and the
				// owning constructor hands it to the library.
				this._scanner = scanner;
			}

			protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
			{
				if (WM_OBR_SCANNING == msg.Msg)
				{
					IntPtr wParam = msg.WParam;
					int code = wParam.ToInt32();

					// Timeout, buffer overflow, reader error and any other status return here
					// without calling OBRGets or base.WndProc.
					if (OBR_SUCCESS != code)
						return;

					byte[] pData = new byte[256];
					uint pCode;
					byte nLength;
					uint ret = OBRGets(pData, out pCode, out nLength);
					if (OBR_OK == ret)
					{
						// Bytes 0 to nLength-1 are decoded as ASCII: nLength 8 gives an
						// 8-character string, and nLength 0 gives an empty one.
						string strBarcode = Encoding.ASCII.GetString(pData, 0, nLength);

						// высылаем обнаруженный штрихкод
						BarcodeType type = (BarcodeType)(-1);
						// Only OBR_CD128 maps to Code128, and OBR_NONDT drops the read entirely.
						// Every other symbology bit is reported with type -1 cast to BarcodeType.
						switch (pCode)
						{
							case OBR_CD128:
								type = BarcodeType.Code128;
								break;
							case OBR_NONDT:
								return;
						}

						// After OnScan the message still falls through to base.WndProc below,
						// whereas a failed OBRGets returns without it.
						if (null != this._scanner)
							this._scanner.OnScan(strBarcode, type);
					}
					else
					{
						return;
					}
				}
				// Messages other than WM_OBR_SCANNING also reach the default handler here.
				base.WndProc(ref msg);
			}
		}
	}

}
