/*
 * Drives an imager through ImagerLib.dll. The constructor kills two named processes, initializes
 * and connects the imager, and then creates a hidden message window that registers two trigger
 * keys as hot keys. Each WM_HOTKEY that arrives while the on-flag is set runs one IMGWaitForDecode
 * call and passes the decoded text to OnScan. TurnOn and TurnOff touch no native state; they only
 * decide whether a key press decodes.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Microsoft.WindowsCE.Forms;

using Alnotor;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
	class CasioImagingScanner : BarcodeScanner
	{
		[DllImport("ImagerLib.dll")]
		private static extern IMGResult IMGInit();

		[DllImport("ImagerLib.dll")]
		private static extern IMGResult IMGDeinit();

		[DllImport("ImagerLib.dll")]
		private static extern IMGResult IMGConnect();

		[DllImport("ImagerLib.dll")]
		private static extern IMGResult IMGDisconnect();

		/// <summary>
		/// pLength is passed by reference: WndProc seeds it with the message buffer's capacity and
		/// logs it afterwards as the length. The callback is marshalled as a native function
		/// pointer, so its delegate has to stay reachable for the whole call.
		/// </summary>
		[DllImport("ImagerLib.dll")]
		private static extern IMGResult IMGWaitForDecode(
			uint dwTime, 
			StringBuilder pMessage, 
			StringBuilder pCodeID, 
			StringBuilder pAimID, 
			StringBuilder pSymModifier, 
			ref uint pLength, 
			[MarshalAs(UnmanagedType.FunctionPtr)] IMGDecodeCallback fpCallback
			);

		/// <summary>
		/// Only IMG_SUCCESS counts as success in this class. Any other value is thrown or logged
		/// with its enum name, or with its number if the value is undefined.
		/// </summary>
		private enum IMGResult : uint
		{
			IMG_INITIALIZE = 0xffffffff,
			IMG_SUCCESS = 0x00000000,
			IMG_ERR_BADFILENAME = 0x00000001,
			IMG_ERR_BADPORT = 0x00000002,
			IMG_ERR_BADREGION = 0x00000003,
			IMG_ERR_DRIVER = 0x00000004,
			IMG_ERR_ENGINEBUSY = 0x00000005,
			IMG_ERR_FILE = 0x00000006,
			IMG_ERR_FILEINCOMPATIBLE = 0x00000007,
			IMG_ERR_FILEINVALID = 0x00000008,
			IMG_ERR_MEMORY = 0x00000009,
			IMG_ERR_NODECODE = 0x0000000A,
			IMG_ERR_NODRIVER = 0x0000000B,
			IMG_ERR_NOIMAGE = 0x0000000C,
			IMG_ERR_NORESPONSE = 0x0000000D,
			IMG_ERR_NOTCONNECTED = 0x0000000E,
			IMG_ERR_PARAMETER = 0x0000000F,
			IMG_ERR_UNSUPPORTED = 0x00000010,
			IMG_ERR_UPGRADE = 0x00000011,
			IMG_ERR_MENUDECODE = 0x00000012,
			IMG_ERR_REFLASH = 0x00000013,
			IMG_ERR_NOTRIGGER = 0x00000014,
			IMG_ERR_BADSMARTIMAGE = 0x00000015,
			IMG_ERR_SMARTIMAGETOOLARGE = 0x00000016,
			IMG_ERR_BUFFER_TOO_SMALL = 0x00000017,
			IMG_ERR_DECODER = 0x00000018,
			IMG_ERR_DOUBLE = 0x00000019,
			IMG_ERR_INTERNAL = 0x0000001A,
			FUNCTION_UNSUPPORT = 0xFFFFFFFA,
		}

		private delegate bool IMGDecodeCallback();

		ScannerAccepterWindow _window;

		/// <summary>
		/// TurnOn sets this flag and TurnOff clears it. WndProc reads it on every hot key to choose
		/// between decoding and passing the message on.
		/// </summary>
		bool _fTurnedOn = false;

		public override bool IsTurnedOn { get { return _fTurnedOn; } }

		/// <summary>
		/// The order matters. The named processes are killed before IMGInit, and init comes before
		/// connect. The window, which registers the hot keys, is created only after both calls
		/// succeed, so a failing native call throws before any hot key is registered.
		/// </summary>
		public CasioImagingScanner()
		{
			//HACK: Kill IMGDemo
			Process iprocess = ToolHelp.GetProcess("IMGDemo.exe");
			if (null != iprocess)
				iprocess.Kill();

			//HACK: Kill IMGRead
			iprocess = ToolHelp.GetProcess("IMGRead.exe");
			if (null != iprocess)
				iprocess.Kill();

			IMGResult ires = IMGInit();
			if (IMGResult.IMG_SUCCESS != ires)
			{
				// The message ends with the enum name of the failing code, e.g. "ImgInit error:
				// IMG_ERR_NODRIVER".
				throw new Exception("ImgInit error: " + ires);
			}

			ires = IMGConnect();
			if (IMGResult.IMG_SUCCESS != ires)
			{
				throw new Exception("ImgConnect error: " + ires);
			}

			this._window = new ScannerAccepterWindow(this);
		}

		/// <summary>
		/// Определяет наличие сканера в устройстве.
		/// </summary>
		public static bool IsIMGScanner()
		{
			return false;
		}

		/// <summary>
		/// Включить сканер.
		/// </summary>
		public override void TurnOn()
		{
			this._fTurnedOn = true;
		}

		/// <summary>
		/// Выключить сканер.
		/// </summary>
		public override void TurnOff()
		{
			this._fTurnedOn = false;
		}

		/// <summary>
		/// Завершает работу со сканером.
		/// </summary>
		public override void Dispose()
		{
			if (null != this._window)
				this._window.Dispose();

			base.Dispose();
		}

		/// <summary>
		/// Окно, принимающее сообщения от сканера.
		/// </summary>
		class ScannerAccepterWindow : MessageWindow
		{
			private const int ID_HOTKEY_L	= 1;
			private const int ID_HOTKEY_R	= 2;
			private const uint VKEY_TRIGGER_L	= 0x87;
			private const uint VKEY_TRIGGER_R	= 0x84;

			CasioImagingScanner _scanner;

			/// <summary>
			/// Создает и конфигурирует окно, принимающее сообщения от сканера.
			/// </summary>
			/// <param name="scanner">Класс, вызываемый из обработчика событий.</param>
			public ScannerAccepterWindow(CasioImagingScanner scanner)
			{
				// The owner is stored before the hot keys are registered, because WndProc
				// dereferences it on the first WM_HOTKEY.
				this._scanner = scanner;

				// регистрация горячих клавиш
				if (!NativeMethods.RegisterHotKey(this.Hwnd, ID_HOTKEY_L, 0, VKEY_TRIGGER_L))
					Log.Write("RegisterHotKey(ID_HOTKEY_L) error: " + NativeMethods.GetLastError());
				// A failed registration of either key is only logged with GetLastError.
				// Construction continues, and that trigger then never raises WM_HOTKEY on this
				// window.
				if (!NativeMethods.RegisterHotKey(this.Hwnd, ID_HOTKEY_R, 0, VKEY_TRIGGER_R))
					Log.Write("RegisterHotKey(ID_HOTKEY_R) error: " + NativeMethods.GetLastError());
			}

			/// <summary>
			/// Обработчик входящих сообщений
			/// </summary>
			/// <param name="msg">Полученное сообщение</param>
			protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
			{
				const int WM_HOTKEY			= 0x0312;

				switch (msg.Msg)
				{
					case WM_HOTKEY:
						// With the flag off, the hot key goes to the default handler. With it on,
						// the message is consumed here and never reaches base.WndProc.
						if (this._scanner.IsTurnedOn)
						{
							StringBuilder pMessage = new StringBuilder(512);
							StringBuilder pCodeID = new StringBuilder(64);
							StringBuilder pAimID = new StringBuilder(64);
							StringBuilder pSymModifier = new StringBuilder(64);
							// uiLength starts at the message buffer's capacity, 512, and is logged
							// after the call as nLength.
							uint uiLength = (uint)pMessage.Capacity;
							// A new callback delegate is created for each call and only needs to
							// live until IMGWaitForDecode returns. 5000 is the dwTime limit.
							IMGResult ires = IMGWaitForDecode(5000, pMessage, pCodeID, pAimID, pSymModifier, ref uiLength, new IMGDecodeCallback(this.OnIMGDecode));
							if (IMGResult.IMG_SUCCESS == ires)
							{
								string strBarcode = pMessage.ToString();
								string strCodeID = pCodeID.ToString();
								Log.Write("strBarcode: " + strBarcode);
								Log.Write("strCodeID: " + strCodeID);
								Log.Write("nLength: " + uiLength);

								// высылаем обнаруженный штрихкод
								BarcodeType type = (BarcodeType)(-1);
								// Only code id "T" is mapped, to Code128. Any other id, including
								// an empty one, leaves type as -1 cast to BarcodeType.
								if ("T".Equals(strCodeID))
									type = BarcodeType.Code128;

								this._scanner.OnScan(strBarcode, type);
							}
							else
							{
								// On failure the code is logged and nothing is passed to OnScan.
								Log.Write("IMGWaitForDecode error: " + ires);
							}
						}
						else
						{
							base.WndProc(ref msg);
						}
						break;
					
					default:
						base.WndProc(ref msg);
						break;
				}
			}

			/// <summary>
			/// Вызывается функцией IMGWaitForDecode().
			/// Определяет, нажата ли клавиша сканера.
			/// </summary>
			private bool OnIMGDecode()
			{
				// GetAsyncKeyState returns a short whose high bit is set while the key is down, so
				// a negative value means the left (0x01) or right (0x02) mouse-button key is
				// pressed. Either one makes the callback return true; otherwise it returns false.
				const int VK_LBUTTON	= 0x01;
				const int VK_RBUTTON	= 0x02;

				// страховка
				if (0 > NativeMethods.GetAsyncKeyState(VK_LBUTTON))
					return true;

				// страховка
				if (0 > NativeMethods.GetAsyncKeyState(VK_RBUTTON))
					return true;

				return false;
			}
		}
	}
}
