/*
 * Wraps a vendor scanning library device (Com.Symbol.Scanning) behind the app's BarcodeScanner
 * base class. The constructor connects at once: InitScanner creates the device, preferring the
 * built-in 2D camera decoder. It then subscribes the Data handler and loads the shared symbology
 * settings into the device Config. A hardware trigger press starts a Read while the scanner is
 * logically on, and the release cancels it. Each decode result reaches the base class through
 * OnScan with its text and a mapped barcode type. OnPause disconnects and remembers the on state;
 * OnResume reconnects after a delay on the UI thread. The symbology methods translate app
 * BarcodeType values to decoder flags through GetSymbologyEnabled and SetSymbologyEnabled, then
 * push the changes by writing Config back to the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Alnotor.CompactForms;

using Android.Content;
using Android.Views;
using Android.App;
using Android.OS;

namespace Alnotor.Warehouse.Compact.ZebraMC36
{
	public class ZebraMC36Scanner : BarcodeScanner
	{
		/// <summary>
		/// The connected device, or null between DeInitScanner and the next InitScanner;
		/// ConnectToDecoder and DisconnectFromDecoder decide whether to act from this null check
		/// alone.
		/// </summary>
		private Com.Symbol.Scanning.Scanner _scanner;
		
		/// <summary>
		/// Whether the scanner was turned on when OnPause ran; OnResume calls TurnOn only when this
		/// is true.
		/// </summary>
		private bool pausedState;
		/// <summary>
		/// Set only by an OnPause that actually disconnected; OnResume does nothing unless it is
		/// set and clears it first, so a repeated OnResume cannot schedule a second reconnect.
		/// </summary>
		private bool _wasPaused;
		/// <summary>
		/// Logical on/off state reported by IsTurnedOn; the trigger key handlers start and cancel
		/// reads only while it is true.
		/// </summary>
		private bool _isTurnedOn;
		/// <summary>
		/// Milliseconds OnResume waits on a worker thread before reconnecting.
		/// </summary>
		private const int sleepTimeBeforeResuming = 2000;
		/// <summary>
		/// Passed to StartActivityForResult so OwnerForm_OnActivityResultEvent can ignore results
		/// from other activities.
		/// </summary>
		private const int REQUEST_SETTINGS_ACTIVITY_CODE = 1033;
		/// <summary>
		/// Counts ShowSettings calls in one settings session; reset to zero when
		/// OwnerForm_OnActivityResultEvent finishes the session.
		/// </summary>
		private int _showSettingsCallCount = 0;

		/// <summary>
		/// The built-in 2D camera decoder that CreateScanner asks for first.
		/// </summary>
		private Com.Symbol.Scanning.ScannerInfo _scanner2dInfo = new Com.Symbol.Scanning.ScannerInfo("se4710_cam_builtin", "DECODER_2D");

		private Com.Symbol.Scanning.BarcodeManager _barcodeManager = new Com.Symbol.Scanning.BarcodeManager();

		/// <summary>
		/// Last set of enabled symbologies recorded by CompareConfig.
		/// </summary>
		HashSet<Barcoding.BarcodeType> currentConfig = new HashSet<Barcoding.BarcodeType>();

		/// <summary>
		/// Per-symbology enabled flags captured by BackupSymbologySettings and written back by
		/// RestoreSymbologySettings; empty until the first backup.
		/// </summary>
		Dictionary<Barcoding.BarcodeType, bool> _symbSettings = new Dictionary<Barcoding.BarcodeType, bool>();

		/// <summary>
		/// Returns at once if a device already exists. The order matters: the settings step calls
		/// _scanner.Enable and reads _scanner.Config, so the device must be created first.
		/// </summary>
		void InitScanner()
		{
			if (_scanner != null)
				return;

			this._scanner = CreateScanner();
			
			//Connect events
			_connectEvents();
			
			//Apply setttings
			LoadSharedSymbologySettings();
		}

		/// <summary>
		/// If the 2D decoder call returns null or throws, the manager's default device is used
		/// instead. An exception from that fallback call is not caught here and propagates to
		/// InitScanner and the constructor.
		/// </summary>
		private Com.Symbol.Scanning.Scanner CreateScanner()
		{
			try
			{
				var scanner = _barcodeManager.GetDevice(_scanner2dInfo);
				if (scanner != null)
					return scanner;
			}
			catch (Exception ex)
			{
				Log.Write("ZebraMC36Scanner CreateScanner se4710_cam_builtin error => creating default scanner",ex);
			}

			return _barcodeManager.GetDevice(Com.Symbol.Scanning.BarcodeManager.DeviceIdentifier.Default);
		}

		/// <summary>
		/// Unsubscribes before disabling, so no Data event reaches the handler once teardown
		/// starts. A failing Disable is logged rather than rethrown, so _scanner is still cleared.
		/// </summary>
		void DeInitScanner()
		{
			if (_scanner == null)
				return;

			//Disconnect events
			_disconnectEvents();
			
			try 
			{
				_scanner.Disable();
			}
			catch(Exception ex)
			{
				Log.Write("DeInitScanner._scanner.Disable failed", ex);
			}

			_scanner = null;
		}

		public override void Dispose()
		{
			// The device is released before the base class disposes.
			DeInitScanner();
			base.Dispose();
		}

		public ZebraMC36Scanner() : base()
		{
			// Connecting here means a new instance already has its Data handler attached and the
			// shared settings applied.
			ConnectToDecoder();
		}
		
		/// <summary>
		/// Both paths return true; a creation failure surfaces as an exception from InitScanner,
		/// not as a false result.
		/// </summary>
		public override bool ConnectToDecoder()
		{
			if (_scanner != null)
				return true;
				
			InitScanner();
			
			return true;
		}

		public override bool DisconnectFromDecoder()
		{
			if (_scanner == null)
				return true;

			DeInitScanner();

			return true;
		}
		
		/// <summary>
		/// Removing the handler before adding it keeps repeated calls from stacking subscriptions
		/// on the same device.
		/// </summary>
		private void _connectEvents()
		{
			//double sub
			_disconnectEvents();
			
			//sub
			_scanner.Data += _scanner_Data;
		}

		private void _disconnectEvents()
		{
			_scanner.Data -= _scanner_Data;
		}

		/// <summary>
		/// TurnOffAfterSuccessScan runs first, even for failed or empty results; only then is the
		/// result checked for Success and a non-empty DataList.
		/// </summary>
		private void _scanner_Data(object sender, Com.Symbol.Scanning.Scanner.DataEventArgs e)
		{
			base.TurnOffAfterSuccessScan();

			if ((e.P0 == null) || (e.P0.Result != Com.Symbol.Scanning.BarcodeManager.ScannerResults.Success))
				return;

			if ((e.P0.DataList == null) || (e.P0.DataList.Count <= 0))
				return;

			Com.Symbol.Scanning.ScanDataCollection.LabelType labelType = null;
			Com.Symbol.Scanning.ScanDataCollection.ScanData scanData = null;
			
			// Only the first ScanData item is used, and its own LabelType replaces any standalone
			// LabelType seen before it. For example, [LabelType A, ScanData of type B] reports B.
			foreach (var obj in e.P0.DataList)
			{
				if (labelType == null)
					labelType = obj as Com.Symbol.Scanning.ScanDataCollection.LabelType;
				
				if (scanData == null)
				{
					scanData = obj as Com.Symbol.Scanning.ScanDataCollection.ScanData;
					
					if (scanData != null)
						labelType = scanData.LabelType;
				}
			}

			// A result without ScanData or with empty text is dropped without calling OnScan.
			if ((scanData == null) || (string.IsNullOrEmpty(scanData.Data)))
				return;

			string barcode = scanData.Data;
			
			var type = Barcode2BarcodeType(labelType);
			
			base.OnScan(barcode, type);
		}

		/// <summary>
		/// The EAN-128 label and the three GS1 DataBar labels all report GS1_128. Every other
		/// label, including null, reports Undefined.
		/// </summary>
		private Barcoding.BarcodeType Barcode2BarcodeType(Com.Symbol.Scanning.ScanDataCollection.LabelType labelType)
		{
			if ((labelType == Com.Symbol.Scanning.ScanDataCollection.LabelType.Ean128)
				|| (labelType == Com.Symbol.Scanning.ScanDataCollection.LabelType.Gs1Databar)
				|| (labelType == Com.Symbol.Scanning.ScanDataCollection.LabelType.Gs1DatabarExp)
				|| (labelType == Com.Symbol.Scanning.ScanDataCollection.LabelType.Gs1DatabarLim))
				return Barcoding.BarcodeType.GS1_128;

			return Barcoding.BarcodeType.Undefined;
		}

		public override bool IsTurnedOn => _isTurnedOn;

		/// <summary>
		/// Searches the running services for one whose process is the vendor scan configuration
		/// package. When found, it reconnects the decoder and returns true. At most 100 services
		/// reported by ActivityManager are examined.
		/// </summary>
		bool CheckScanDemo()
		{
			string scanPackage = "com.symbol.scanconfig";

			// The as cast yields null if the result is not an IList, and the null check below then
			// skips the search.
			var services = ((ActivityManager)MainApp.Context.GetSystemService("activity")).GetRunningServices(100) as IList<ActivityManager.RunningServiceInfo>;

			if (services != null)
			{
				foreach (var service in services)
				{
					if (service.Process != null && service.Process.Equals(scanPackage))
					{
						//Restart scan after turn demo
						ConnectToDecoder();
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Captures the on state and disconnects. _wasPaused is reset first, so a pause with no
		/// device leaves OnResume nothing to do.
		/// </summary>
		protected override void OnPause()
		{
			// IDK why, but there is sometimes OnResume called by OnPause event and infinity OnResume called after OnPause.
			// It seems the only way - to set true, then null, then false if _wasPaused (13.02.2020)
			_wasPaused = false;

			if (_scanner == null)
				return;

			// Read before disconnecting so OnResume knows whether to call TurnOn.
			pausedState = IsTurnedOn;
			_wasPaused = true;
		    DisconnectFromDecoder();
		}
		
		/// <summary>
		/// OnResume returns immediately: a pool thread sleeps sleepTimeBeforeResuming (2000 ms) and
		/// then runs the reconnect on the UI thread through FormStack.InvokeIfNeeded.
		/// </summary>
		protected override void OnResume()
		{
			if (!_wasPaused)
				return;
				
			_wasPaused = false;
			
			// Workaround because uncontrollable scanner dies after returning from OnPause (buggy Android?)
			Task.Run(() =>
			{
				System.Threading.Thread.Sleep(sleepTimeBeforeResuming);

				// Have to run code in UI thread (use the UIAction dispatcher)
				FormStack.InvokeIfNeeded(() =>
				{
					// CheckScanDemo reconnects only when the vendor settings service is running;
					// otherwise the decoder is reconnected directly, so _scanner is set before the
					// Config access below.
					if (!CheckScanDemo())
						ConnectToDecoder();
					
					_scanner.Config = _scanner.Config; // re-apply the settings on resume

					// pausedState still holds the value stored by the matching OnPause.
					if (pausedState)
						TurnOn();
				}, false);
			});
			
		}


		/// <summary>
		/// Returns early if already on or disconnected, so a second call changes nothing. An Enable
		/// failure is logged, and the flag is still set to true.
		/// </summary>
		protected override void TurnOnInternal()
		{
			Alnotor.Log.Write($"ZebraMC36Scanner.TurnOnInternal begin. _isTurnedOn = {_isTurnedOn}, _scanner={(_scanner == null ? "null" : _scanner.ToString())}", Alnotor.Log.LogType.Scanner);

			if (_isTurnedOn)
				return;

			if (_scanner == null)
				return;

			try
			{
				Alnotor.Log.Write($"ZebraMC36Scanner.TurnOnInternal. _scanner.IsEnable = {_scanner.IsEnable}", Alnotor.Log.LogType.Scanner);

				if (!_scanner.IsEnable)
					_scanner.Enable();
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("ZebraMC36Scanner.TurnOnInternal. _scanner.Enable() error.", ex);
			}

			_isTurnedOn = true;

			Alnotor.Log.Write($"ZebraMC36Scanner.TurnOnInternal end, _isTurnedOn = {_isTurnedOn}", Alnotor.Log.LogType.Scanner);
		}
		
		/// <summary>
		/// Only clears the flag; the device stays enabled, but the key handlers check IsTurnedOn,
		/// so trigger presses no longer start reads.
		/// </summary>
		protected override void TurnOffInternal()
		{
			Alnotor.Log.Write($"ZebraMC36Scanner.TurnOffInternal begin. _isTurnedOn = {_isTurnedOn}", Alnotor.Log.LogType.Scanner);

			if (!_isTurnedOn)
			{
				Alnotor.Log.Write($"ZebraMC36Scanner.TurnOffInternal end. _isTurnedOn = {_isTurnedOn}", Alnotor.Log.LogType.Scanner);
				return;
			}

			_isTurnedOn = false;

			Alnotor.Log.Write($"ZebraMC36Scanner.TurnOffInternal end. _isTurnedOn = {_isTurnedOn}", Alnotor.Log.LogType.Scanner);
		}
		
		/// <summary>
		/// ButtonL1, ButtonR1 and ButtonL2 count as the hardware trigger; every other key is
		/// ignored.
		/// </summary>
		bool IsTriggerKey(Keycode kc)
		{
			switch (kc)
			{
				case Keycode.ButtonL1:
				case Keycode.ButtonR1:
				case Keycode.ButtonL2:
				return true;
			}
			return false;
		}

		protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
		{
			// Start a scan if the hardware trigger key is pressed
			if (!IsTriggerKey(e.KeyCode))
				return;
			 
			// prevent multiple scans if holding down the trigger button
			if (e.Event.RepeatCount > 0)
				return; // eat it, eat it!
				
			if (!IsTurnedOn)
				return;
				
			try {
			 // Any exception from Read is swallowed so the key event never throws into the UI.
			 _scanner.Read();
			} catch {}			 
   		}

   		/// <summary>
   		/// Checks the on state before the key, the reverse order of OnGlobalKeyDown. The outcome is
   		/// the same: only a trigger release while on cancels the read.
   		/// </summary>
   		protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
   		{
   			if (!IsTurnedOn)
				return;
				
			// Stop a scan if the hardware trigger key is released.
			if (!IsTriggerKey(e.KeyCode))
				return;
				
			SafeCancelRead();
   		}
   		
   		/// <summary>
   		/// Swallows any exception from CancelRead so a key release never throws into the UI event.
   		/// </summary>
   		private void SafeCancelRead()
   		{
   			try {
				_scanner.CancelRead();
			} catch {}
   		}

		public override bool IsSettingsAvailable => true;

		/// <summary>
		/// Opens the vendor ScanConfig activity for a result. The counter allows two launches per
		/// session: the first result reopens the activity and the second ends the session. A call
		/// while the count is already 2 returns without launching.
		/// </summary>
		public override void ShowSettings()
		{
			try
			{
				_showSettingsCallCount++;

				if (_showSettingsCallCount > 2)
					return;

				// Subscribing before the launch means the handler is attached when the activity
				// returns; the handler removes itself on each matching result.
				FormStack.OwnerForm.OnActivityResultEvent += OwnerForm_OnActivityResultEvent;
				// GetLaunchIntentForPackage returns null when the package is not installed;
				// SetClassName then throws, and the catch logs it.
				var ActivityScan = Common.Context.PackageManager.GetLaunchIntentForPackage("com.symbol.scanconfig");

				ActivityScan.SetClassName("com.symbol.scanconfig", "com.symbol.scanconfig.ScanConfig");

				// Если не отметить флаги, то при вызове
				// экрана настройки сканера закроется сеанс работы Wi-Fi сети (на Zebra TC70)
				ActivityScan.SetFlags(0);
				
				((Activity)FormStack.OwnerForm)
							.StartActivityForResult(ActivityScan, 
								REQUEST_SETTINGS_ACTIVITY_CODE);
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("Ошибка отображения настроек сканера.", ex);
			}
		}

		/// <summary>
		/// Only results carrying REQUEST_SETTINGS_ACTIVITY_CODE are handled. With the counter at 1
		/// the settings activity is reopened. Otherwise the counter resets and the user is asked
		/// whether to close the application, and MainApp.EndAppCloseDocuments runs on Yes.
		/// </summary>
		private void OwnerForm_OnActivityResultEvent(object sender, ActivityResultEventArgs e)
		{
			if (e.RequestCode != REQUEST_SETTINGS_ACTIVITY_CODE)
				return;

			FormStack.OwnerForm.OnActivityResultEvent -= OwnerForm_OnActivityResultEvent;

			if (_showSettingsCallCount == 1)
			{
				ShowSettings();
				return;
			}

			_showSettingsCallCount = 0;
			string msgExit = "Для вступления настроек сканера в силу необходимо перезапустить приложение.\r\nЗакрыть ZalvaVik?";
			MessageBox.Show(Common.Context, msgExit, "", MessageBoxButtons.YesNo, (dr) =>
			{
				if (dr == DialogResult.Yes)
					MainApp.EndAppCloseDocuments();
			});
		}
		
		/// <summary>
		/// Enables the device if needed and assigns Config back to itself. The symbology methods
		/// call this after editing the DecoderParams obtained from Config. Errors are logged, not
		/// thrown.
		/// </summary>
		private void _applySettings()
		{
			try
			{
				if (!_scanner.IsEnable)
					_scanner.Enable();
				
				_scanner.Config = _scanner.Config;
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("_applySettings", ex);
			}
		}

		/// <summary>
		/// Stores, for every BarcodeType value, whether the decoder has it enabled; types
		/// GetSymbologyEnabled does not map are stored as false. Existing entries are overwritten,
		/// not cleared.
		/// </summary>
		public override void BackupSymbologySettings()
		{
			try
			{
				if (!_scanner.IsEnable)
					_scanner.Enable();

				var dp = _scanner.Config.DecoderParamsObject;
				var enumValues = Enum.GetValues(typeof(Barcoding.BarcodeType));
				foreach (Barcoding.BarcodeType type in enumValues)
				{
					var scannerConfig = _scanner.Config;

					_symbSettings[type] = GetSymbologyEnabled(dp, type);
				}
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("BackupSymbologySettings", ex);
			}
		}
		
		/// <summary>
		/// Does nothing when no backup exists. Unmapped types stored as false have no effect,
		/// because SetSymbologyEnabled ignores them.
		/// </summary>
		public override void RestoreSymbologySettings()
		{
			try
			{
				if (_symbSettings.Count <= 0)
					return;

				if (!_scanner.IsEnable)
					_scanner.Enable();

				foreach (var item in _symbSettings)
					SetSymbologyEnabled(_scanner.Config.DecoderParamsObject, item.Key, item.Value);

				_applySettings();
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("RestoreSymbologySettings", ex);
			}
		}

		/// <summary>
		/// Collects every BarcodeType value whose decoder flag reads as enabled.
		/// </summary>
		HashSet<Barcoding.BarcodeType> GetNewConfig()
		{
			var dp = _scanner.Config.DecoderParamsObject;

			HashSet<Barcoding.BarcodeType> newConfig = new HashSet<Barcoding.BarcodeType>();
			var enumValues = Enum.GetValues(typeof(Barcoding.BarcodeType));
			foreach (Barcoding.BarcodeType type in enumValues)
			{
				if (GetSymbologyEnabled(dp, type))
				{
					newConfig.Add(type);
				}
			}

			return newConfig;
		}

		/// <summary>
		/// Returns true when the enabled set equals currentConfig; on any difference currentConfig
		/// is replaced before returning false. Equal counts plus full membership prove equality.
		/// Example: {EAN13, CODE128} against {EAN13, QRCODE} has equal counts, but CODE128 is
		/// missing, so the result is false.
		/// </summary>
		bool CompareConfig()
		{
			var newConfig = GetNewConfig();

			if (currentConfig.Count != newConfig.Count)
			{
				currentConfig = newConfig;
				return false;
			}
			else
			{
				foreach (var item in currentConfig)
				{
					if (!newConfig.Contains(item))
					{
						currentConfig = newConfig;
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// With enableOnlyThis, every mapped type is written (true only for the requested one) and
		/// settings are always applied. Otherwise the method returns without applying if the type
		/// is already on.
		/// </summary>
		public override void EnableBarcodeType(Barcoding.BarcodeType type, bool enableOnlyThis)
		{
			try
			{
				if (!_scanner.IsEnable)
					_scanner.Enable();

				var dp = _scanner.Config.DecoderParamsObject;

				if (enableOnlyThis)
				{
					//Disable all symbologies
					foreach (Barcoding.BarcodeType ctype in Enum.GetValues(typeof(Barcoding.BarcodeType)))
						SetSymbologyEnabled(dp, ctype, ctype == type);
				}
				else
				{
					//Check current enabled barcode type
					if (GetSymbologyEnabled(dp, type))
						return;

					//Enable current barcode type
					SetSymbologyEnabled(dp, type, true);
				}

				_applySettings();
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("EnableBarcodeType", ex);
			}
		}
		
		/// <summary>
		/// Returns without applying when the type is already off; unmapped types also read as
		/// false, so they take this path.
		/// </summary>
		public override void DisableBarcodeType(Barcoding.BarcodeType type)
		{
			try
			{
				if (!_scanner.IsEnable)
					_scanner.Enable();

				var dp = _scanner.Config.DecoderParamsObject;

				if (!GetSymbologyEnabled(dp, type))
					return;

				SetSymbologyEnabled(dp, type, false);
				_applySettings();
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("DisableBarcodeType", ex);
			}
		}
		
		/// <summary>
		/// Resets symbologies from the shared settings rather than from a fixed list; does nothing
		/// when disconnected.
		/// </summary>
		public override void EnableDefaultBarcodeTypes()
		{
			try
			{
				if (_scanner == null)
					return;

				if (!_scanner.IsEnable)
					_scanner.Enable();

				var config = _scanner.Config;
				var dp = config?.DecoderParamsObject;

				LoadSharedSymbologySettings();
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("EnableDefaultBarcodeTypes", ex);
			}
		}

		/// <summary>
		/// Types without a case read as false. Several types share one decoder object: GS1_128 and
		/// ISBT128 are sub-flags of the Code 128 object, and COUPON is the UPC/EAN coupon flag.
		/// UPCE13_2 reads as enabled only when the supplemental mode is Always.
		/// </summary>
		bool GetSymbologyEnabled(Com.Symbol.Scanning.ScannerConfig.DecoderParams dp, Barcoding.BarcodeType type)
		{
			switch (type)
			{
				default:								return false;
				case Barcoding.BarcodeType.AUSTRALIANPOST:				return dp.AustralianPostalObject.Enabled;
				case Barcoding.BarcodeType.AZTEC:						return dp.AztecObject.Enabled;
				case Barcoding.BarcodeType.CHINESE_25:					return dp.Chinese2of5Object.Enabled;
				case Barcoding.BarcodeType.CODABAR:						return dp.CodabarObject.Enabled;
				case Barcoding.BarcodeType.CODE11:						return dp.Code11Object.Enabled;
				case Barcoding.BarcodeType.CODE128:						return dp.Code128Object.Enabled;
				case Barcoding.BarcodeType.CODE39:						return dp.Code39Object.Enabled;
				case Barcoding.BarcodeType.CODE93:						return dp.Code93Object.Enabled;
				case Barcoding.BarcodeType.COMPOSITE_AB:				return dp.CompositeABObject.Enabled;
				case Barcoding.BarcodeType.COMPOSITE_C:					return dp.CompositeCObject.Enabled;
				case Barcoding.BarcodeType.COUPON:						return dp.UpcEanParamsObject.CouponCode;
				case Barcoding.BarcodeType.DATAMATRIX:					return dp.DataMatrixObject.Enabled;
				case Barcoding.BarcodeType.D25:							return dp.D2Of5Object.Enabled;
				case Barcoding.BarcodeType.GS1_128:						return dp.Code128Object.EnableEan128;
				case Barcoding.BarcodeType.EAN13:						return dp.Ean13.Enabled;
				case Barcoding.BarcodeType.UPCE13_2:
					return dp.UpcEanParamsObject.SupplementalMode == Com.Symbol.Scanning.ScannerConfig.SupplementalMode.Always;
				case Barcoding.BarcodeType.EAN8:						return dp.Ean8.Enabled;
				case Barcoding.BarcodeType.GS1_DATABAR_EXP:				return dp.Gs1DatabarExp.Enabled;
				case Barcoding.BarcodeType.GS1_DATABAR_LIM:				return dp.Gs1DatabarLim.Enabled;
				case Barcoding.BarcodeType.GS1_DATABAR:					return dp.Gs1Databar.Enabled;
				case Barcoding.BarcodeType.HAN_XIN:						return dp.HanXinObject.Enabled;
				case Barcoding.BarcodeType.INFOMAIL:					return dp.I2Of5Object.Enabled;
				case Barcoding.BarcodeType.ISBT128:						return dp.Code128Object.EnableIsbt128;
				case Barcoding.BarcodeType.JAPANPOST:					return dp.JapanesePostalObject.Enabled;
				case Barcoding.BarcodeType.KOREAN_25:					return dp.Korean3of5Object.Enabled;
				case Barcoding.BarcodeType.MATRIX_25:					return dp.Matrix2of5Object.Enabled;
				case Barcoding.BarcodeType.MAXICODE:					return dp.MaxiCodeObject.Enabled;
				case Barcoding.BarcodeType.MICRO_PDF417:				return dp.MicroPDF.Enabled;
				case Barcoding.BarcodeType.MICROQR:						return dp.MicroQR.Enabled;
				case Barcoding.BarcodeType.MSI:							return dp.Msi.Enabled;
				case Barcoding.BarcodeType.PDF417:						return dp.Pdf417Object.Enabled;
				case Barcoding.BarcodeType.QRCODE:						return dp.QrCodeObject.Enabled;
				case Barcoding.BarcodeType.US_POSTNET:					return dp.UsPostNetObject.Enabled;
				case Barcoding.BarcodeType.TLC39:						return dp.Tlc39Object.Enabled;
				case Barcoding.BarcodeType.UKPOST:						return dp.UkPostalObject.Enabled;
				case Barcoding.BarcodeType.UPCA:						return dp.UpcaObject.Enabled;
				case Barcoding.BarcodeType.UPCE0:						return dp.Upce0Object.Enabled;
				case Barcoding.BarcodeType.UPCE1:						return dp.Upce1Object.Enabled;
				case Barcoding.BarcodeType.US4STATEFICS:				return dp.Us4StateFicsObject.Enabled;
				case Barcoding.BarcodeType.USPLANET:					return dp.UsPlanetObject.Enabled;
			}
		}
		
		/// <summary>
		/// Uses the same mapping as GetSymbologyEnabled and only edits the DecoderParams object;
		/// callers then call _applySettings. Writing false for UPCE13_2 sets supplemental mode No,
		/// whatever mode was there before.
		/// </summary>
		void SetSymbologyEnabled(Com.Symbol.Scanning.ScannerConfig.DecoderParams dp, Barcoding.BarcodeType type, bool enabled)
		{
			switch (type)
			{
				default:
					return;
				case Barcoding.BarcodeType.AUSTRALIANPOST:
					dp.AustralianPostalObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.AZTEC:
					dp.AztecObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.CHINESE_25:
					dp.Chinese2of5Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.CODABAR:
					dp.CodabarObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.CODE11:
					dp.Code11Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.CODE128:
					dp.Code128Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.CODE39:
					dp.Code39Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.CODE93:
					dp.Code93Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.COMPOSITE_AB:
					dp.CompositeABObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.COMPOSITE_C:
					dp.CompositeCObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.COUPON:
					dp.UpcEanParamsObject.CouponCode = enabled;
					break;
				case Barcoding.BarcodeType.DATAMATRIX:
					dp.DataMatrixObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.D25:
					dp.D2Of5Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.GS1_128:
					dp.Code128Object.EnableEan128 = enabled;
					break;
				case Barcoding.BarcodeType.EAN13:
					dp.Ean13.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.UPCE13_2:
					dp.UpcEanParamsObject.SupplementalMode = enabled ? Com.Symbol.Scanning.ScannerConfig.SupplementalMode.Always : Com.Symbol.Scanning.ScannerConfig.SupplementalMode.No;
					break;
				case Barcoding.BarcodeType.EAN8:
					dp.Ean8.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.GS1_DATABAR_EXP:
					dp.Gs1DatabarExp.Enabled = enabled;
					break;

				case Barcoding.BarcodeType.GS1_DATABAR_LIM:
					dp.Gs1DatabarLim.Enabled = enabled;
					break;

				case Barcoding.BarcodeType.GS1_DATABAR:
					dp.Gs1Databar.Enabled = enabled;
					break;

				case Barcoding.BarcodeType.HAN_XIN:
					dp.HanXinObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.INFOMAIL:
					dp.I2Of5Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.ISBT128:
					dp.Code128Object.EnableIsbt128 = enabled;
					break;
				case Barcoding.BarcodeType.JAPANPOST:
					dp.JapanesePostalObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.KOREAN_25:
					dp.Korean3of5Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.MATRIX_25:
					dp.Matrix2of5Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.MAXICODE:
					dp.MaxiCodeObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.MICRO_PDF417:
					dp.MicroPDF.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.MICROQR:
					dp.MicroQR.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.MSI:
					dp.Msi.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.PDF417:
					dp.Pdf417Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.QRCODE:
					dp.QrCodeObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.US_POSTNET:
					dp.UsPostNetObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.TLC39:
					dp.Tlc39Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.UKPOST:
					dp.UkPostalObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.UPCA:
					dp.UpcaObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.UPCE0:
					dp.Upce0Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.UPCE1:
					dp.Upce1Object.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.US4STATEFICS:
					dp.Us4StateFicsObject.Enabled = enabled;
					break;
				case Barcoding.BarcodeType.USPLANET:
					dp.UsPlanetObject.Enabled = enabled;
					break;
			}
		}

		/// <summary>
		/// Lets the shared settings singleton write into this device's Config, then applies it.
		/// There is no try block here, so an exception reaches InitScanner or the catch in
		/// EnableDefaultBarcodeTypes.
		/// </summary>
		void LoadSharedSymbologySettings()
		{
			if (!_scanner.IsEnable)
				_scanner.Enable();

			ZebraMC36SharedScannerSettings.Instance.LoadSharedSettings(_scanner.Config);
			_applySettings();
		}
	}
}
