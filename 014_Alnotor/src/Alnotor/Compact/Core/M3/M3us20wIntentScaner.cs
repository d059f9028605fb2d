using System;
using Android.Content;
using Alnotor.Barcoding;
using AndroidX.Preference;
using System.Threading;

namespace Alnotor.Compact.Core.M3
{
	/// <summary>
	/// Runs the scanner on M3US20W-type devices entirely through broadcasts. The constructor
	/// registers a receiver, asks the service for the device serial and waits up to one second,
	/// enables the scanner and disables its key. On the first run recorded in shared preferences,
	/// it enables every symbology and pushes initial settings. Turning on or off switches only the
	/// key press. Pause and resume save and restore that key state. Barcodes reach OnBarcode
	/// through the nested receiver, and only while turned on.
	/// </summary>
	public class M3us20wIntentScaner : BarcodeScanner
	{
		private Context _context = null;
		private M3us20wIntentReceiver _receiver = null;
		private string _strSerial = null;
		private bool _isTurnedOn = false;
		/// <summary>
		/// Reading this calls GetDeviceSerial, which may broadcast a request and block for up to
		/// one second. The receiver uses the setter to store the reply.
		/// </summary>
		public string StrSerial
		{
			get
			{
				return GetDeviceSerial();
			}
			set
			{
				_strSerial = value;
			}
		}
		public override bool IsTurnedOn { get { return _isTurnedOn; } }

		/// <summary>
		/// Starts true, so a resume without a prior pause enables the key press.
		/// </summary>
		private bool _savedStateTurnedOn = true;

		/// <summary>
		/// Set by the receiver when the serial reply arrives and never reset. Once a reply has
		/// come, later waits return at once.
		/// </summary>
		ManualResetEvent waitSerialHandle = new ManualResetEvent(false);

		public M3us20wIntentScaner(Context context)
		{
			_context = context;
			// The receiver must be registered before the serial request, or the reply would arrive
			// with no receiver and the wait would time out.
			RegisterReceiver();
			GetDeviceSerial();	//нечего пользователю таймаут на запуск сервиса

			SetEnableScaner(true);
			SetScannerKeyEnabled(false);

			if (IsFirstRun())
			{
				SetFirstRun();
				ToggleAllBarcode(true);
				SetFirstSetting();
			}
		}

		private void SetFirstSetting()
		{
			// One intent object is reused. Extras accumulate, so each later broadcast also carries
			// the extras put on it before.
			Intent intent = new Intent("com.android.server.scannerservice.settingchange");
			intent.PutExtra("setting", "output_mode");
			intent.PutExtra("output_mode_value", 2);
			_context.SendBroadcast(intent);

			intent.PutExtra("setting", "end_char");
			intent.PutExtra("end_char_value", 6);
			_context.SendBroadcast(intent);

			// This broadcast goes on the settingchange action rather than SCANNER_PARAMETER,
			// followed by a 100 ms pause before the supplemental settings.
			intent.PutExtra("symbology", 16);
			intent.PutExtra("value", 2);
			_context.SendBroadcast(intent);
			System.Threading.Thread.Sleep(100);

			SetDefaultSupplementalSettings();
		}

		private void SetScannerKeyEnabled(bool enable)
		{
			Intent intent = new Intent("com.android.server.scannerservice.settingchange");
			intent.PutExtra("setting", "key_press");
			intent.PutExtra("key_press_value", enable ? 1 : 0);
			_context.SendBroadcast(intent);
		}

		private void SetEnableScaner(bool enable)
		{
			Intent newIntent = new Intent("com.android.server.scannerservice.m3onoff");
			newIntent.PutExtra("scanneronoff", enable ? 1 : 0);
			_context.SendBroadcast(newIntent);
		}

		public override void EnableDefaultBarcodeTypes()
		{
			SetEnableScaner(true);
			ToggleAllBarcode(true);
		}

		#region внутренние методы для работы с моделями M3

		/// <summary>
		/// Sends one SCANNER_PARAMETER broadcast per code in the list, 25 in all. It then
		/// re-applies the supplemental settings, even when disabling.
		/// </summary>
		private void ToggleAllBarcode(bool enable)
		{
			foreach (var item in M3Scanner.InternalConst.ar)
			{
				Intent intent = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_PARAMETER);
				intent.PutExtra("symbology", item); ;
				intent.PutExtra("value", enable ? 1 : 0);
				_context.SendBroadcast(intent);
			}

			SetDefaultSupplementalSettings();
		}

		private void SetDefaultSupplementalSettings()
		{
			foreach (var pair in M3Scanner.InternalConst.DefaultSuplimentarySettings)
			{
				Intent intent = new Intent("android.intent.action.SCANNER_PARAMETER");
				intent.PutExtra("symbology", pair.Key);
				intent.PutExtra("value", pair.Value);
				_context.SendBroadcast(intent);
			}
		}

		/// <summary>
		/// With enableOnlyThis, every listed code is first disabled. For QRCode this sends 25
		/// disables, then the supplemental settings, then symbology 293 with value 1.
		/// </summary>
		public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
		{
			if (enableOnlyThis)
			{
				ToggleAllBarcode(false);
			}
			ToggleBarcodeTypes(type, true);
		}

		private void ToggleBarcodeTypes(BarcodeType barcodeType, bool enable)
		{
			int code = M3Scanner.InternalConst.GetSymbologyCodeFromBarcodeType(barcodeType);
			Intent intent = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_PARAMETER);
			intent.PutExtra("symbology", code); ;
			intent.PutExtra("value", enable ? 1 : 0);
			_context.SendBroadcast(intent);
		}


		#endregion

		public override void ShowSettings()
		{
			// The scanner is disabled before the external profile screen opens. NewTask lets the
			// activity start from a non-activity context.
			SetEnableScaner(false);
			Intent intent = new Intent();
			intent.SetClassName("net.m3mobile.app.scanemul", "net.m3mobile.app.scanemul.ProfileActivity");
			intent.SetFlags(ActivityFlags.NewTask);
			_context.StartActivity(intent);
		}


		/// <summary>
		/// Only the key press is switched. The scanner stays enabled, and the flag changes after
		/// the broadcast.
		/// </summary>
		protected override void TurnOnInternal()
		{
			if(!_isTurnedOn) SetScannerKeyEnabled(true);
			_isTurnedOn = true;
		}

		protected override void TurnOffInternal()
		{
			if(_isTurnedOn) SetScannerKeyEnabled(false);
			_isTurnedOn = false;
		}

		/// <summary>
		/// The saved state is restored in OnResume. Meanwhile the scanner and its key are left
		/// enabled whatever the app state was, and _isTurnedOn is not changed.
		/// </summary>
		protected override void OnPause()
		{
			_savedStateTurnedOn = IsTurnedOn;
			SetEnableScaner(true); //чтобы не пинать кнопку при переключении
			SetScannerKeyEnabled(true);
		}

		protected override void OnResume()
		{
			SetEnableScaner(true);
			System.Threading.Thread.Sleep(100);//так то работает...
			SetScannerKeyEnabled(_savedStateTurnedOn);
		}

        #region обработка штрих-кода

        /// <summary>
        /// For "EAN-128" data the result of Ean128.Format replaces the barcode only when it is
        /// non-empty. Otherwise the trimmed raw text is reported.
        /// </summary>
        public void OnBarcode(string barcode, string type)
		{
            base.TurnOffAfterSuccessScan();
            if (!System.String.IsNullOrEmpty(barcode))
			{
                barcode = barcode.TrimEnd(new char[] { '\r', '\n', ' ' });
			}

			if (type == "EAN-128")
			{
                var formattedBarcode = Alnotor.Barcoding.Ean128.Format(barcode);
                if (!System.String.IsNullOrEmpty(formattedBarcode))
                { 
                    barcode = formattedBarcode; 
				}
			}
			OnScan(barcode, BarcodeType.Unknown, true);
        }

        #endregion


		private bool IsFirstRun()
		{
			// The flag is stored as a string. A missing key counts as "true", so a fresh install
			// runs the first-time setup.
			return PreferenceManager.GetDefaultSharedPreferences(_context).GetString("firstrun", "true") == "true";
		}

		private void SetFirstRun() 
		{
			ISharedPreferencesEditor localEditor = PreferenceManager.GetDefaultSharedPreferences(_context).Edit();
			localEditor.PutString("firstrun", "false");
			// Commit writes synchronously. A failure throws here, which propagates out of the
			// constructor.
			if (!localEditor.Commit()) 
			{
				throw new System.Exception();
			}
		}

		private class M3us20wIntentReceiver : BroadcastReceiver
		{
			private M3us20wIntentScaner _scanner;
			public M3us20wIntentReceiver(M3us20wIntentScaner scanner)
			{
				_scanner = scanner;
			}

			public override void OnReceive(Context context, Intent intent)
			{
				// The serial reply is handled before the on/off check, so it arrives even while
				// the scanner is off.
				if(intent.Action.Equals("com.android.server.startupservice.system.response"))
				{
					_scanner.StrSerial = intent.GetStringExtra("get_serial");
					_scanner.waitSerialHandle.Set();
				}
				
				if (!_scanner._isTurnedOn) return;

				if (intent.Action.Equals(M3Scanner.InternalConst.SCANNER_ACTION_BARCODE))
				{
					string barcodeStr = intent.GetStringExtra(M3Scanner.InternalConst.SCANNER_EXTRA_BARCODE_DATA);
					if (!System.String.IsNullOrEmpty(barcodeStr))
					{
                        string codeType = intent.GetStringExtra(M3Scanner.InternalConst.SCANNER_EXTRA_BARCODE_CODE_TYPE);
                        _scanner.OnBarcode(barcodeStr, codeType);
					}
				}
			}
		}

		/// <summary>
		/// Returns the cached serial if there is one. Otherwise it broadcasts a request and waits
		/// one second. A timeout returns "Unknown" without caching it, so the next call asks again.
		/// </summary>
		public string GetDeviceSerial() 
		{
			if (_strSerial != null)
				return _strSerial;
			
			Intent intent = new Intent(M3Scanner.InternalConst.STARTUP_SYSTEM);
			intent.PutExtra("setting", "get_serial");
			_context.SendBroadcast(intent);

			if (waitSerialHandle.WaitOne(1000) == false)
			{
				return "Unknown";
			}
			
			return _strSerial;
		}

		/// <summary>
		/// Creates a new receiver each call. Its filter includes both the serial reply and the
		/// barcode broadcast.
		/// </summary>
		private void RegisterReceiver()
		{
			_receiver = new M3us20wIntentReceiver(this);

			IntentFilter filter = new IntentFilter();
			filter.AddAction(M3Scanner.InternalConst.STARTUP_SYSTEM_RESPONSE);

			filter.AddAction(M3Scanner.InternalConst.SCANNER_ACTION_BARCODE);
			_context.RegisterReceiver(_receiver, filter);
		}
	}
}
