/*
 * Wraps the Nordic imager as a BarcodeScanner on top of the shared NordicApi connection.
 * Construction connects and uses WaitConnect to run initScanner, which registers the result
 * callback and a settings broadcast receiver, asks the form for settings, and applies the enabled
 * symbologies. Presses and releases of the trigger key start and cancel an asynchronous read. Each
 * result has its leading identifier letters stripped and mapped to a BarcodeType before OnScan is
 * called. The enabled-type switches are kept in the "ScannerSettings" shared preferences and sent
 * to the module through a NordicQuery.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Media;
using Android.OS;
using Alnotor.Core;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Alnotor.Barcoding.Preference;
using Com.Nordicid.Nurapi;
using static Alnotor.Compact.Hardware.Nordic.NordicApi;

namespace Alnotor.Compact.Hardware.Nordic
{
	class NordicScanner : BarcodeScanner
	{
		private NordicQuery _nordicQuery;
		private Context _context;
		private volatile bool _isTurnedOn = false;
		/// <summary>
		/// Recorded in OnPause only when the API state is Ready, and used by OnResume to switch the
		/// scanner back on.
		/// </summary>
		private bool _isTurnedOnBeforePause = false;
		/// <summary>
		/// Prevents a second WaitConnect callback from being queued while an earlier turn-on
		/// request is still pending.
		/// </summary>
		private bool _waitingTurnOn = false;
		/// <summary>
		/// Volatile because the result callback clears it while key events set it; it stops a
		/// second asynchronous read from overlapping the first.
		/// </summary>
		private volatile bool _isScanning = false;

		public const ushort ScanTimeOutMS = 20000; // 20000 = 20s
		/// <summary>
		/// The ASCII group separator; when it appears in QR or PDF417 data, those codes are treated
		/// as their GS1 variants.
		/// </summary>
		public const char GS_Delimitter = (char)0x1d;

		/// <summary>
		/// Built once: the types listed in fillSettingsDictionaries are on, and all other known
		/// types are off.
		/// </summary>
		private Dictionary<BarcodeType, bool> _defsettings = new Dictionary<BarcodeType, bool>();
		/// <summary>
		/// The current switches, loaded from preferences; they are replaced by _defsettings when
		/// nothing is stored.
		/// </summary>
		private Dictionary<BarcodeType, bool> _settings = new Dictionary<BarcodeType, bool>();

		public NordicScanner(Context context)
		{
			_context = context;
			_nordicQuery = new NordicQuery();
			ConnectToDecoder();
			NordicApi.WaitConnect(initScanner, false);
		}

		public override bool IsTurnedOn
		{
			get
			{
				return _isTurnedOn;
			}
		}

		public override bool ConnectToDecoder()
		{
			return NordicApi.Connect(_context);
		}

		public override bool DisconnectFromDecoder()
		{
			stopScan();
			NordicApi.Disconnect();
			return true;
		}

		protected override void OnResume()
		{
			base.OnResume();
			ConnectToDecoder();
			// Subscribing here and unsubscribing in OnPause keeps handlers from piling up over
			// repeated pause and resume cycles.
			NordicApi.ApiListener.ScanKeyCallBack += onKeyEvent;
			if (_isTurnedOnBeforePause)
			{
				TurnOn();
			}
		}

		protected override void OnPause()
		{
			// When the API is not Ready, the flag from an earlier pause is kept as it was.
			if (NordicApi.ScannerState == MelleVia.RfidReaderState.Ready)
			{
				_isTurnedOnBeforePause = _isTurnedOn;
				TurnOff();
			}

			NordicApi.ApiListener.ScanKeyCallBack -= onKeyEvent;
			DisconnectFromDecoder();
			base.OnPause();
		}

		public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
		{
			if (enableOnlyThis)
			{
				_nordicQuery.EnableSingleBarcodeType(type);
			}
			else
			{
				_nordicQuery.EnableBarcodeType(type);
			}
			// Each change is sent at once, so a caller toggling many types sends one command per
			// call.
			_nordicQuery.SendCommand();
		}

		public override void DisableBarcodeType(BarcodeType type)
		{
			_nordicQuery.DisableBarcodeType(type);
			_nordicQuery.SendCommand();
		}

		/// <summary>
		/// Starts from a fresh query with every type disabled, then sets each type explicitly from
		/// the saved switches and sends a single command. In effect this applies the current
		/// settings, not only the defaults.
		/// </summary>
		public override void EnableDefaultBarcodeTypes()
		{
			_nordicQuery = new NordicQuery();
			_nordicQuery.DisableAllBarcodeType();

			fillSettingsDictionaries();
			foreach (var setting in _settings)
			{
				if (setting.Value)
				{
					_nordicQuery.EnableBarcodeType(setting.Key);
				}
				else
				{
					_nordicQuery.DisableBarcodeType(setting.Key);
				}
			}
			_nordicQuery.SendCommand();
		}

		public override void ShowSettings()
		{
			try
			{
				// The settings page receives the switches as serialized XML; changes come back
				// through the SCANNER_SET_SETTINGS receiver registered in initScanner.
				ScannerSettings settings = new ScannerSettings();

				foreach (var r in _settings)
				{
					settings.Add(new SwitchTypeScannerSetting(r.Key.ToString(), r.Value));
				}

				var xml = ScannerSettingsSerializer.Serialize(settings);

				var intent = new Intent(_context, typeof(BarcodePreferenceActivity.SettingsActivity));
				intent.PutExtra("xml", xml);
				intent.SetFlags(ActivityFlags.PreviousIsTop);
				intent.SetFlags(ActivityFlags.NewTask);
				_context.StartActivity(intent);
			}
			catch (Exception ex)
			{
				Log.Write("Show settings error ", ex, Log.LogType.Error);
			}
		}

		protected override void TurnOnInternal()
		{
			try
			{
				if (!_waitingTurnOn)
				{
					_waitingTurnOn = true;
					// _isTurnedOn becomes true only when the WaitConnect callback runs, so key
					// presses are ignored until then.
					NordicApi.WaitConnect(() =>
					{
						_isTurnedOn = true;
						_waitingTurnOn = false;
					}, true);
				}
			}
			catch (Exception e)
			{
				Log.Write(e, Log.LogType.Error);
				throw;
			}
		}

		protected override void TurnOffInternal()
		{
			// Cancels any read still in progress before the flag is cleared, so no further result
			// is accepted.
			stopScan();
			_isTurnedOn = false;
		}

		private void initScanner()
		{
			// Without an imager the connection is released and construction-time initialization
			// fails with an exception.
			if (!NordicApi.NurAcces.Config.HasImagerScanner)
			{
				DisconnectFromDecoder();
				throw new ArgumentNullException(LR.Get("This device not have barcode scanner"));
			}
			NordicApi.ScanResultEvent = onAccBarcodeResult; // Set callback

			var receiver = new SettingsReceiver();
			receiver.SettingsReciverEvent += applySettingsFromRecive;
			_context.RegisterReceiver(receiver, new IntentFilter("com.alnotor.SCANNER_SET_SETTINGS"));

			var initIntent = new Intent("com.alnotor.SCANNER_GET_SETTINGS_FROMFORM");
			// Asks the form to broadcast its settings; the reply arrives through the receiver
			// registered above.
			_context.SendBroadcast(initIntent);

			EnableDefaultBarcodeTypes();
		}

		private void onKeyEvent(NurEventIOChange e)
		{
			// Source 100 is handled as the scan key. A press starts a read only while the scanner
			// is on, but a release always tries to cancel.
			if (_isTurnedOn && e.Source == 100 && e.Direction == 1)
			{
				// 1 = Pressed
				startScan();
			}
			else if (e.Source == 100 && e.Direction == 0)
			{
				// 0 = Released
				stopScan();
			}
		}

		private void startScan()
		{
			if (!_isScanning && _isTurnedOn)
			{
				try
				{
					// Set before the call and reset when the call fails, so the next key press can
					// try again.
					_isScanning = true;
					NordicApi.NurAcces.ReadBarcodeAsync(ScanTimeOutMS);
				}
				catch (Exception e){
					Log.Write(e);
					_isScanning = false;
				}
			}
		}

		private void stopScan()
		{
			if (_isScanning)
			{
				try
				{
					NordicApi.NurAcces.CancelBarcodeAsync();
					// Cleared only when the cancel succeeds; after a failed cancel, the result
					// callback clears it instead.
					_isScanning = false;
				}
				catch (Exception e)
				{
					Log.Write(e);
				}
			}
		}

		private void onAccBarcodeResult(AccBarcodeResult e)
		{
			// Cleared for every result, so the next press can start a read; results that arrive
			// while the scanner is off, or with a non-zero status, are dropped.
			_isScanning = false;
			if (_isTurnedOn && e.Status == 0)
			{
				Log.Write(string.Format("OnAccBarcodeResult status = {0} Barcode = {1}", e.Status.ToString(), e.StrBarcode), Log.LogType.Verbose);
				Warehouse.Compact.AudioPlayer.PlayBarcode();
				try
				{
					processingBarcode(e.StrBarcode); //Обработка баркодера.
				}
				catch (Exception exception)
				{
					Log.Write(exception, Log.LogType.Error);
				}
			}
		}

		private void processingBarcode(string sourceBarcode)
		{
			BarcodeType barcodeType = BarcodeType.NO_BARCODE;

			string barcode = sourceBarcode;
			// A leading letter is taken as a symbology identifier and removed: "B12345" is
			// reported as CODE128 with "12345". Data without a letter is passed through whole as
			// NO_BARCODE. An empty string throws and is logged by onAccBarcodeResult.
			if (Char.IsLetter(sourceBarcode[0]))
			{
				char typeCode = sourceBarcode[0];
				barcode = sourceBarcode.Substring(1);
				barcodeType = defineBarcodeType(ref barcode, typeCode);
			}
			
			OnScan(barcode, barcodeType);
		}

		private BarcodeType defineBarcodeType(ref string barcode, char type)
		{
			BarcodeType barcodeType;

			// 'T' and 'y' prefixes take a second letter: "TC0123" becomes UPCA "0123", and "yJ..."
			// becomes MICROPDF417. An unknown second letter gives NO_BARCODE, but that letter is
			// still stripped.
			if (type == 'T')
			{
				char optCode = barcode[0];
				barcode = barcode.Substring(1);
				switch (optCode)
				{
					case 'C':
						barcodeType = BarcodeType.UPCA;
						break;
					case 'E':
						barcodeType = BarcodeType.UPCE0;
						break;
					default:
						barcodeType = BarcodeType.NO_BARCODE;
						break;
				}
			}
			else if (type == 'y')
			{
				char optCode = barcode[0];
				barcode = barcode.Substring(1);
				switch (optCode)
				{
					case 'J':
						barcodeType = BarcodeType.MICROPDF417;
						break;
					case 'E':
						barcodeType = BarcodeType.CODABLOCK_F;
						break;
					case 'L':
						barcodeType = BarcodeType.CODABLOCK_A;
						break;
					default:
						barcodeType = BarcodeType.NO_BARCODE;
						break;
				}
			}
			else
			{
				switch (type)
				{
					case 'C':
						barcodeType = BarcodeType.DM;
						break;
					case 'F':
						barcodeType = BarcodeType.AZTEC;
						break;
					case 'G':
						barcodeType = BarcodeType.MICROQR;
						break;
					case 'D':
						barcodeType = BarcodeType.MAXICODE;
						break;
					case 'H':
						barcodeType = BarcodeType.OCR;
						break;
					case 'I':
						barcodeType = BarcodeType.OCR_B;
						break;
					case 'A':
						barcodeType = BarcodeType.CODE39;
						break;
					case 'J':
						barcodeType = BarcodeType.CODE39;
						break;
					case 'K':
						barcodeType = BarcodeType.CODE39;
						break;
					case 'B':
						barcodeType = BarcodeType.CODE128;
						break;
					case 'L':
						barcodeType = BarcodeType.EAN128;
						break;
					case 'M':
						barcodeType = BarcodeType.ISBT128;
						break;
					case 'V':
						barcodeType = BarcodeType.EAN13;
						break;
					case 'W':
						barcodeType = BarcodeType.EAN13;
						break;
					case 'R':
						barcodeType = BarcodeType.EAN8;
						break;
					case 'S':
						barcodeType = BarcodeType.EAN8;
						break;
					case 'f':
						barcodeType = BarcodeType.EAN8;
						break;
					case 'O':
						barcodeType = BarcodeType.MACROPDF417;
						break;
					case 'N':
						barcodeType = BarcodeType.ITF;
						break;
					case 'Q':
						barcodeType = BarcodeType.MSI;
						break;
					case 'P':
						barcodeType = BarcodeType.IATA;
						break;
					case 'U':
						barcodeType = BarcodeType.UPCE1;
						break;
					case 'Z':
						barcodeType = BarcodeType.CODE128EX;
						break;
					case 'd'://D Code93
						barcodeType = BarcodeType.CODE93;
						break;
					case 'a':
						barcodeType = BarcodeType.CODABAR;
						break;
					case 'y':
						barcodeType = BarcodeType.PLESSEY; //UK Plessey
						break;
					case 't':
						barcodeType = BarcodeType.QRCODE;
						break;
					case 'u':
						barcodeType = BarcodeType.PDF417;
						break;
					case 'v':
						barcodeType = BarcodeType.JAPAN_POST; //Japan Post
						break;
					case 'r':
						barcodeType = BarcodeType.HANXIN; //QQ-oder Hanxin
						break;
					case 's':
						barcodeType = BarcodeType.KOREA; //Korea.
						break;
					default:
						barcodeType = BarcodeType.NO_BARCODE;
						break;
				}
			}
			// Only the final type is refined here; the barcode text is passed back unchanged apart
			// from the stripped prefix.
			switch (barcodeType)
			{
				case BarcodeType.QRCODE: barcodeType = barcode.Contains(GS_Delimitter) ? BarcodeType.QRCODE_GS1 : BarcodeType.QRCODE; break;
				case BarcodeType.PDF417: barcodeType = barcode.Contains(GS_Delimitter) ? BarcodeType.PDF417_GS1 : BarcodeType.PDF417; break;
				default: break;
			}
			return barcodeType;
		}

		private void fillSettingsDictionaries()
		{
			// The defaults are filled only the first time, and any type that has a revertable
			// command but is not listed above is added as disabled.
			NordicCommands.BarcodeTypes.Initialize();

			if (_defsettings.Count == 0)
			{
				_defsettings[BarcodeType.UPCA] = true;
				_defsettings[BarcodeType.CODE39] = true;
				_defsettings[BarcodeType.CODE128] = true;
				_defsettings[BarcodeType.EAN128] = true;
				_defsettings[BarcodeType.ISBT128] = true;
				_defsettings[BarcodeType.DM] = true;
				_defsettings[BarcodeType.AZTEC] = true;
				_defsettings[BarcodeType.MICROQR] = true;
				_defsettings[BarcodeType.HANXIN] = true;
				_defsettings[BarcodeType.MICROPDF417] = true;
				_defsettings[BarcodeType.CODABLOCK_F] = true;
				_defsettings[BarcodeType.CODABLOCK_A] = true;
				_defsettings[BarcodeType.QRCODE] = true;
				_defsettings[BarcodeType.PDF417] = true;
				foreach (var option in NordicCommands.RevertableCommands.Values.Where(command => command.BarcodeType != BarcodeType.NO_BARCODE))
				{
					if (!_defsettings.ContainsKey(option.BarcodeType))
					{
						_defsettings.Add(option.BarcodeType, false);
					}
				}
			}

			// With no stored preferences, or an empty result, the defaults become the settings and
			// are written out at once.
			if (!loadSettingFromShared() || _settings.Count == 0)
			{
				_settings = _defsettings;
				saveSettingsToShared();
			}
		}

		private bool loadSettingFromShared()
		{
			var allEntries = _context.GetSharedPreferences("ScannerSettings", FileCreationMode.Private).All;

			if (allEntries != null && allEntries.Count > 0)
			{
				foreach (var r in allEntries)
				{
					// Keys must be BarcodeType names; an unknown name makes Enum.Parse throw out
					// of this method. Values are stored through PutBoolean, so they parse as
					// "True" or "False".
					var key = (BarcodeType)Enum.Parse(typeof(BarcodeType), r.Key);
					bool val = bool.Parse(r.Value.ToString());
					_settings[key] = val;
				}
				return true;
			}

			return false;
		}

		private void applySettingsFromRecive(object sender, ScannerSettings settings)
		{
			// Entries that are not switches, and keys that are not BarcodeType names, are skipped.
			// Even a null or empty set is saved and reapplied.
			if (settings != null && (settings).Count > 0)
			{
				foreach (var r in settings)
				{
					if (r is SwitchTypeScannerSetting)
					{
						var item = r as SwitchTypeScannerSetting;
						BarcodeType key;
						if (Enum.TryParse(item.Key, out key))
						{
							_settings[key] = item.Value;
						}
					}
				}
			}
			
			saveSettingsToShared();
			EnableDefaultBarcodeTypes();
		}

		private void saveSettingsToShared()
		{
			var preferences = _context.GetSharedPreferences("ScannerSettings", FileCreationMode.Private);
			var editor = preferences.Edit();
			foreach (var i in _settings)
			{
				var key = i.Key.ToString();
				var val = i.Value;
				// Writes only the keys that are missing or changed, committing each write
				// separately.
				if (!preferences.Contains(key) || preferences.GetBoolean(key, val) != val)
				{
					editor.PutBoolean(key, val).Commit();
				}
			}
		}

		class SettingsReceiver : BroadcastReceiver
		{
			public event EventHandler<ScannerSettings> SettingsReciverEvent;

			public SettingsReceiver():base()
			{

			}

			/// <summary>
			/// Passes the deserialized "xml" extra to subscribers; the scanner subscribes
			/// applySettingsFromRecive in initScanner.
			/// </summary>
			public override void OnReceive(Context context, Intent intent)
			{
				var settings = ScannerSettingsSerializer.Deserialize(intent.GetStringExtra("xml"));
				SettingsReciverEvent?.Invoke(this, settings);
			}
		}
	}
}
