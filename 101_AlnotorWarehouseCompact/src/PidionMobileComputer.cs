/*
 * Provides this terminal family's mobile-computer services: Bluetooth access created on first use,
 * a device model read from a native platform ID or else from the registry, device IDs prefixed by
 * model, and a built-in barcode scanner driven through native calls. The constructor subscribes to
 * global key-up events, detects the model and passes it to InternalScanner. InternalScanner opens
 * the native scanner and directs its notifications to a hidden message window, but enables
 * scanning only when TurnOn is called. That window's WndProc fetches each scan through GetData,
 * strips a symbology marker and raises OnScan. A configured escape key, whether it arrives as a
 * hot key or as a form key-up, is turned into an Escape key press.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;
// WindowsMobile.SharedSource
using Microsoft.WindowsMobile.SharedSource.Bluetooth;

using Alnotor;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Тёрминалы BIP
	/// Даёт основные возможности работы с мобильным компьютером.
	/// Одно приложение. Один класс. Один экземпляр
	/// </summary>
	public class PidionMobileComputer : MobileComputer
	{

		private BluetoothInterface bluetooth;
		public override BluetoothInterface Bluetooth
		{
			get
			{
				// The interface is created on the first read of Bluetooth, and that same instance
				// is returned by every later read.
				if (null == bluetooth)
				{
					bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
				}
				return bluetooth;
			}
		}

		/// <summary>
		/// Set only in the constructor. The instance exists even when native setup failed, because
		/// InternalScanner's constructor swallows its errors.
		/// </summary>
		private InternalScanner _scanner;
		public override BarcodeScanner Scanner
		{
			get
			{
				return _scanner;
			}
		}

        /// <summary>
        /// Member names must match the registry product name after GetModelByRegistry removes
        /// hyphens, because Enum.Parse maps that text to a member without regard to case.
        /// </summary>
        private enum DeviceModel
        {
            Unknown = 0,
            BIP5000,
            BIP6000,
			BIP7000
        }

        #region DLLImport

		/// <summary>
		/// Each import fills a caller-sized StringBuilder and reports the written length through
		/// nDataSize.
		/// </summary>
		[DllImport("PidionSystem.dll", EntryPoint = "GetPidionBluetoothID", SetLastError = true)]
		private static extern bool _GetPidionBluetoothID(System.Text.StringBuilder strBuffer, int nBufferSize, ref int nDataSize, ref int nRewriteCnt);

		[DllImport("PidionSystem.dll", EntryPoint = "GetPidionManufactureID", SetLastError = true)]
		private static extern bool _GetPidionManufactureID(System.Text.StringBuilder strBuffer, int nBufferSize, ref int nDataSize);

		[DllImport("PidionSystem.dll", EntryPoint = "GetPidionPlatformID", SetLastError = true)]
		private static extern bool _GetPidionPlatformID(System.Text.StringBuilder strBuffer, int nBufferSize, ref int nDataSize);

		[DllImport("PidionSystem.dll", EntryPoint = "GetPidionSerialNo", SetLastError = true)]
		private static extern bool _GetPidionSerialNo(System.Text.StringBuilder strBuffer, int nBufferSize, ref int nDataSize, ref int nRewriteCnt);

		[DllImport("PidionSystem.dll", EntryPoint = "GetPidionVersion", SetLastError = true)]
		private static extern bool _GetPidionVersion(System.Text.StringBuilder strBuffer, int nBufferSize, ref int nDataSize);


        #endregion
        

		#region Constructor
		/// <summary>
		/// Caches the model derived from the registry; null means it has not been read yet. It is
		/// set after a successful parse or after any exception, but it stays null when the product
		/// name is empty.
		/// </summary>
		private DeviceModel? _modelByRegistry = null;

        private string _strDeviceId = String.Empty;

		public PidionMobileComputer()
		{
			// Needed so that a configured escape key pressed on any form is turned into Escape, as
			// FormControl_GlobalKeyUp shows.
			FormControl.GlobalKeyUp += FormControl_GlobalKeyUp;

			// The model is needed before the scanner is built, because it decides whether a beep
			// and a wave file are configured.
			DeviceModel deviceModel = this.GetDeviceModel();
			_scanner = new InternalScanner(deviceModel);
		}
		#endregion

        private DeviceModel GetDeviceModel()
        {
            try
            {
				String strPlatformID = null;
                int nDataSize = 0;
				StringBuilder strBuffer = new StringBuilder(128);

				// The buffer's capacity is passed as its size. If the native call returns false,
				// strPlatformID stays null and the registry lookup is used.
				if (_GetPidionPlatformID(strBuffer, strBuffer.Capacity, ref nDataSize))
				{
					strPlatformID = strBuffer.ToString();
				}
				
				if (!string.IsNullOrEmpty(strPlatformID))
				{
					// Prefixes are tested in order and the first match wins. An ID that matches
					// none of them falls through to GetModelByRegistry.
					if (strPlatformID.StartsWith("E4E1"))
						return DeviceModel.BIP5000;

					if (strPlatformID.StartsWith("D0B0"))
						return DeviceModel.BIP6000;

					if (strPlatformID.StartsWith("DE2A"))
						return DeviceModel.BIP6000;

					if (strPlatformID.StartsWith("D4C8"))
						return DeviceModel.BIP7000;

					if (strPlatformID.StartsWith("15B7"))
						return DeviceModel.BIP7000;

					if (strPlatformID.StartsWith("05F4"))
						return DeviceModel.BIP7000;

					if (strPlatformID.StartsWith("59DC"))
						return DeviceModel.BIP7000;
				}

				return GetModelByRegistry();
            }
            catch (Exception ex)
            {
                Log.Write("Pidion GetDeviceModel", ex);
				return DeviceModel.Unknown;
            }            
        }

		private DeviceModel GetModelByRegistry()
		{
			try
			{
				// Only cached results skip the registry. An empty product name returns Unknown
				// without caching, so the registry is read again on the next call.
				if (_modelByRegistry != null)
					return _modelByRegistry.Value;

				using (var regBluebird = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"System\Bluebird"))
				{
					// If the subkey is absent, regBluebird is null; the resulting exception is
					// caught below and Unknown is cached.
					var name = regBluebird.GetValue("ProductName") as string;
					if (string.IsNullOrEmpty(name))
					{
						return DeviceModel.Unknown;
					}

					// For example, "X bip-6000" splits into two parts, giving "bip-6000". Removing
					// the hyphen gives "bip6000", which parses case-insensitively to BIP6000. A
					// name with three or more parts is kept whole and will usually fail to parse.
					var names = name.Split(' ');
					if (names.Length == 2)
						name = names[1];
					
					name = name.Replace("-", "");
								
					_modelByRegistry = (DeviceModel)Enum.Parse(typeof(DeviceModel), name, true);
					return _modelByRegistry.Value;
				}
			}
			catch { }
			_modelByRegistry = DeviceModel.Unknown;

			return _modelByRegistry.Value;
		}

		/// <summary>
		/// GetDeviceModel runs again on every call, which repeats the native platform-ID query
		/// instead of reusing the model found by the constructor.
		/// </summary>
		public override string GetDeviceId()
		{
			var id = base.GetDeviceId();

			// For example, a base id "A1" on a BIP6000 becomes "PIDION-6000-A1". An Unknown model
			// returns the base id unchanged.
			switch (GetDeviceModel())
			{
				case DeviceModel.BIP5000:
					return "PIDION-5000-" + id;
				case DeviceModel.BIP6000:
					return "PIDION-6000-" + id;
				case DeviceModel.BIP7000:
					return "PIDION-7000-" + id;
				default:
					return id;
			}
        }

		/// <summary>
		///  Внутренний класс для работы со встроенным сканером
		/// </summary>
		private class InternalScanner : BarcodeScanner
		{
			ScannerAccepterWindow window;

			/// <summary>
			/// Native scanner handle from _BBBarcodeOpen. Every later native call uses it, even
			/// when the open returned 0.
			/// </summary>
			uint _nHandle;
			/// <summary>
			/// Assigned only for BIP5000 and BIP7000; for any other model it stays null when
			/// GetData plays it.
			/// </summary>
			string _strBarcodeWaveFile;

			private bool _fTurnedOn;
			public override bool IsTurnedOn { get { return _fTurnedOn; } }

            /// <summary>Уточненная модель устройства</summary>
			private DeviceModel _deviceModel;
		
            public DeviceModel DeviceModel { get { return _deviceModel; } }

			#region DLLImport

			[DllImport("bbappapi.dll", EntryPoint = "BBBarcodeOpen")]
			private static extern uint _BBBarcodeOpen(bool enableTrigger);

			[DllImport("bbappapi.dll", EntryPoint = "BBBarcodeSetBeep")]
			private static extern uint _BBBarcodeSetBeep(uint hBarcode, int Duration, bool bHigh, int nNumOfBeep);

			[DllImport("bbappapi.dll", EntryPoint = "BBBarcodeSetVirtualWedge")]
			private static extern uint _BBBarcodeSetVirtualWedge(uint hBarcode, bool useVirtualWedge);

			[DllImport("bbappapi.dll", EntryPoint = "BBBarcodeSetClientHandle")]
			private static extern uint _BBBarcodeSetClientHandle(uint hBarcode, IntPtr handle);

			[DllImport("bbappapi.dll", EntryPoint = "BBBarcodeScanEnable")]
			private static extern uint _BBBarcodeScanEnable(uint hBarcode, bool enable);

			[DllImport("bbappapi.dll", EntryPoint = "BBBarcodeGetDecodeDataNType")]
			private static extern uint _BBBarcodeGetDecodeDataNType(uint hBarcode, StringBuilder buffer, ref byte type, int bufSize, ref int readSize);

			[DllImport("bbappapi.dll", EntryPoint = "BBBarcodeReleaseClientHandle")]
			private static extern uint _BBBarcodeReleaseClientHandle(uint hBarcode);

			[DllImport("bbappapi.dll", EntryPoint = "BBBarcodeClose")]
			private static extern uint _BBBarcodeClose(uint hBarcode);
			#endregion

            public InternalScanner(DeviceModel deviceModel)
			{
				_deviceModel = deviceModel;
				try
				{
					// The window must exist before the open, because its Hwnd is registered as the
					// client handle a few steps later.
					window = new ScannerAccepterWindow(this);

					// Any running BarcodeApp.exe process is killed before the scanner is opened.
					var procScanner = Alnotor.ToolHelp.GetProcess("BarcodeApp.exe");
					if (procScanner != null)
					{
						procScanner.Kill();
					}

					// A zero handle is only logged. Setup continues, and each later failure is
					// logged by its own result code.
					_nHandle = _BBBarcodeOpen(true);
					if (_nHandle == 0)
					{
						Log.Write("PidionMobileComputer.InternalScanner.Open error");
					}

					// Disabling the virtual wedge and registering the window as client is what
					// routes scans to the window's WndProc as messages, instead of as typed input.
					uint nResult = _BBBarcodeSetVirtualWedge(_nHandle, false);
					if (nResult != 0)
					{
						Log.Write("PidionMobileComputer.InternalScanner.SetVirtualWedge error: " + nResult);
					}

					nResult = _BBBarcodeSetClientHandle(_nHandle, window.Hwnd);
					if (nResult != 0)
					{
						Log.Write("PidionMobileComputer.InternalScanner.SetClientHandle error: " + nResult);
					}
					
                    switch (_deviceModel)
					{
						case DeviceModel.BIP5000:
						case DeviceModel.BIP7000:							
							_strBarcodeWaveFile = "barcode.wav";
							nResult = _BBBarcodeSetBeep(_nHandle, 1000, true, 1);
							if (nResult != 0)
							{
								Log.Write("PidionMobileComputer.InternalScanner.BBBarcodeSetBeep error: " + nResult);
							}
							break;
					}

					// Scanning starts disabled; a caller must call TurnOn before any scans are
					// delivered.
					_fTurnedOn = false;
				}
				catch
				{
				}
			}

			public override void TurnOn()
			{
				// A repeated call with no change in state is a no-op, so enabling is never
				// requested twice.
				if (_fTurnedOn) return;

				uint nResult = _BBBarcodeScanEnable(_nHandle, true);
				// Both 0 and 1 count as success. Any other code leaves _fTurnedOn unchanged, so a
				// later call will try again.
				if ((nResult != 0) && (nResult != 1))
				{
					Log.Write("PidionMobileComputer.InternalScanner.TurnOn.ScanEnable error: " + nResult);
					return;
				}

				_fTurnedOn = true;
			}

			public override void TurnOff()
			{
				if (!_fTurnedOn) return;

				uint nResult = _BBBarcodeScanEnable(_nHandle, false);
				if ((nResult != 0) && (nResult != 1))
				{
					Log.Write("PidionMobileComputer.InternalScanner.TurnOff.ScanEnable error: " + nResult);
					return;
				}

				_fTurnedOn = false;
			}

			public string GetData()
			{
				try
				{
					StringBuilder strBuffer = new StringBuilder(512);
					int nReadSize = 0;
					byte type = 0;
					// On a nonzero result, the size, type and partial buffer are logged for
					// diagnosis and null is returned. No sound is played in that case.
					uint nResult = _BBBarcodeGetDecodeDataNType(_nHandle, strBuffer, ref type, strBuffer.Capacity, ref nReadSize);
					if (nResult != 0)
					{
						Log.Write("PidionMobileComputer.InternalScanner.GetData.GetDecodeDataNType error: " + nResult);
						Log.Write("PidionMobileComputer.InternalScanner.GetData.GetDecodeDataNType read size: " + nReadSize);
						Log.Write("PidionMobileComputer.InternalScanner.GetData.GetDecodeDataNType barcode type: " + type);
						Log.Write("PidionMobileComputer.InternalScanner.GetData.GetDecodeDataNType barcode: " + strBuffer.ToString());
						return null;
					}

					try
					{
						// Playback failure is logged but does not discard the scanned data.
						AudioPlayer.Play(this._strBarcodeWaveFile, false);
					}
					catch (Exception ex)
					{
						Log.Write("AudioPlayer::Play", ex);
					}

					string strData = strBuffer.ToString();
					// Type codes 0 and 26 get the "EAN128" suffix appended as a marker. For
					// example, "0123" with type 26 is returned as "0123EAN128", and WndProc
					// removes the suffix again.
					if (type == 0 || type == 26)
					{
						// EAN128
						strData += "EAN128";
					}

					return strData;
				}
				catch (Exception ex)
				{
					Log.Write("GetData", ex);
					return null;
				}
			}

			override public void Dispose()
			{
				// Scanning is disabled before the client handle is released and the scanner is
				// closed. The window is disposed last because it is the registered client.
				base.Dispose();

				this.TurnOff();

				_BBBarcodeReleaseClientHandle(_nHandle);
				_BBBarcodeClose(_nHandle);

				if (window != null)
				{
					window.Dispose();
				}
			}

			/// <summary>
			/// Внутренний класс окна для приёма сообщений от сканера
			/// </summary>
			private class ScannerAccepterWindow : MessageWindow
			{
				private const uint MOD_WIN = 8;
				private const int WM_BROADCOMM_BARCODE_SCANNED = 1725;
				private const int WM_BROADCOMM_BARCODE_AVAILABLE = 1726;

				private InternalScanner scanner;

				public ScannerAccepterWindow(InternalScanner scanner)
				{
					this.scanner = scanner;
					// An EscapeKey of 0 means none is configured, so no hot key is registered.
					if (FormOptions.EscapeKey != 0)
					{
						if (!RegisterKey((uint)FormOptions.EscapeKey))
						{
							Log.Write("PidionMobileComputer.InternalScanner.ScannerAccepterWindow.RegisterKey failed");
						}
					}
				}

				private bool RegisterKey(uint nKey)
				{
					// UnregisterFunc1 is called first. If it returns false, RegisterHotKey is
					// never attempted and the failure is logged by the caller.
					if (false == NativeMethods.UnregisterFunc1(MOD_WIN, nKey))
					{
						return false;
					}
					return NativeMethods.RegisterHotKey(Hwnd, (int)nKey, MOD_WIN, nKey);
				}

				protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
				{
					switch (msg.Msg)
					{
						case NativeMethods.WM_HOTKEY:
							// Проверяем горячие клавиши
							int nKeyValue = (int)FormOptions.EscapeKey;
							// The high word of LParam carries the key code that is compared with
							// EscapeKey.
							int nKey = msg.LParam.ToInt32() >> 16;
							if (nKeyValue != 0)
							{
								if (nKey == nKeyValue)
								{
									FormControl.PressKeyboard((byte)Keys.Escape);
								}
							}
						break;

						case WM_BROADCOMM_BARCODE_SCANNED:
						case WM_BROADCOMM_BARCODE_AVAILABLE:
							// Both message IDs are handled the same way, and each message triggers
							// one native read of the decoded data.
							string strData = scanner.GetData();
							BarcodeType nSymbology = BarcodeType.Unknown;
							// Pidion не умеет говорить на каком языке распознан баркод, поэтому передаёт EAN128
							// для таких баркодов мы передаём именно такой тип
							if (strData != null && strData.EndsWith("EAN128"))
							{
								nSymbology = BarcodeType.EAN128;
								// For example, "0123EAN128" becomes "0123" and is reported with
								// the EAN128 type. All other scans are reported as Unknown.
								strData = strData.Substring(0, strData.Length - "EAN128".Length);
							}

							// A null or empty result, including one after a native read error,
							// raises no OnScan.
							if (!string.IsNullOrEmpty(strData))
							{
								scanner.OnScan(strData, nSymbology);
							}							
						break;
					}

					// Every message, whether handled above or not, is also passed on to the base
					// handler.
					base.WndProc(ref msg);
				}
			}
		}

		/// <summary>
		/// Событие "Нажата клавиша на форме"
		/// Клавиша Esc генерирует код нажатия - вся форма перехватывает сообщение и закрывает себя.
		/// Событие KeyDown в таком случае не выстреливает, т.к. этого кода нажатия
		/// на контролах не происходит.
		/// Таким образом, перехватываем сообщение KeyUp и только в этом случае закрываем форму,
		/// Фрагмент кода взят из MUtils.ProcessGlobalDataKey
		/// Ошибка. Событие KeyUp на форме срабатывает вообще всегда, даже когда был KeyDown и пошёл текст 
		/// в textbox. Проверял: KeyUp не на textbox, а именно на форме
		/// </summary>
		private void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
		{
			// As in WndProc, 0 means no escape key is configured. Any key-up whose KeyValue equals
			// EscapeKey sends a synthetic Escape press.
			int nEscapeKey = (int)FormOptions.EscapeKey;
			if (nEscapeKey != 0)
			{
				if (e.KeyValue == nEscapeKey)
				{
					FormControl.PressKeyboard((byte)Keys.Escape);
				}
			}
		}
	}
}
