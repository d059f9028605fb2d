/*
 * Drives the M3 built-in scanner through broadcasts to the vendor scanner service. On construction
 * it registers a receiver for the barcode broadcast, starts the service if its package declares
 * it, and pushes output settings. It then picks a mode from the model. On M3UL20F the scan action
 * stays enabled and turning on or off mostly toggles the hardware key press. On other models the
 * scan action itself is switched. Decoded data arrives in M3BroadcastReceiver, which calls
 * OnBarcode while the scanner is enabled. Pause saves the on/off state and removes the receiver;
 * resume re-registers it and restores the state.
 */
extern alias android;
using System;
using System.Linq;
using Android.Content;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Compact;
using Java.Lang;
using System.Threading;

namespace Alnotor.Compact.Core.M3
{
    public class M3Scanner : BarcodeScanner
    {
        BroadcastReceiver _receiver = null;
        Context _context = null;
        /// <summary>
        /// The on/off state this class tracks. The receiver ignores every broadcast while it is
        /// false.
        /// </summary>
        bool _isEnabled = false;
        bool isUL20F;
        private bool SavedStateOn;
        private bool SavedLastState;
        /// <summary>
        /// Mirrors the last value sent by IntentScanActionEnable, so TurnOnInternal on M3UL20F can
        /// skip a repeated enable.
        /// </summary>
        bool scannerActionEnable;
        private Keycode scanKeyCode = Keycode.ThumbsUp;
        /// <summary>
        /// Set by OnGlobalKeyDown when the scan key is pressed on M3UL20F. It is cleared by a
        /// received barcode or by TurnOffInternal.
        /// </summary>
        internal bool scanKeyDown;

        public M3Scanner(Context context) : base()
        {
            _context = context;
            encodingSettingMRE = new ManualResetEvent(false);
            // The receiver must exist before RegisterReceiver runs. isUL20F is still false during
            // this registration, so the model-specific enable in RegisterReceiver does not fire
            // here.
            _receiver = new M3BroadcastReceiver(this, encodingSettingMRE);
            RegisterReceiver();
            // InitScanner can block this constructor for up to 30 seconds while it retries the
            // service start.
            InitScanner();

            // Only this exact model string selects the key-press mode. Other M3 models use the
            // scan-action on/off broadcast.
            isUL20F = Android.OS.Build.Model == "M3UL20F";
            if (isUL20F)
            {
                IntentScanActionEnable(1);
                ScanButtonEnable(false);
                scannerActionEnable = true;
            }
            else
            {
                IntentScanActionEnable(0);
                ScanButtonEnable(true);
            }
        }

        object encodingAllowed = new object();
        string waitFor = System.String.Empty;

        ManualResetEvent encodingSettingMRE;

        bool alreadyRegistered;

        /// <summary>
        /// SaveState records the current state and then calls TurnOn before the receiver is
        /// removed. Barcodes broadcast while paused are not received by this class.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            SaveState();
            UnRegisterReceiver();
        }


        /// <summary>
        /// The receiver is re-registered before ResumeState, so a scan right after resume can be
        /// delivered. On M3UL20F the key press is then set to match _isEnabled, with the scan
        /// action re-sent as enabled.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            RegisterReceiver();

            ResumeState();

            if (isUL20F)
            {
                IntentScanActionEnable(1);
                if (_isEnabled)
                {
                    ScanButtonEnable(true);
                }
                else
                {
                    ScanButtonEnable(false);
                }
            }
        }

        private void SaveState()
        {
            SavedStateOn = IsTurnedOn;
            // Marks that a pause has happened. Without it, ResumeState would turn the scanner off
            // on a resume that had no matching pause.
            SavedLastState = true;
            TurnOn();
        }

        private void ResumeState()
        {
            // On the first resume after construction, with no prior pause, the on/off state is
            // left as it is.
            if (!SavedLastState)
                return;

            if (SavedStateOn)
                TurnOn();
            else
                TurnOff();
        }

        /// <summary>
        /// TurnOn runs before the receiver is removed and the base is disposed.
        /// </summary>
        public override void Dispose()
        {
            TurnOn();
            UnRegisterReceiver();
            base.Dispose();
        }

        public override bool IsTurnedOn
        {
            get
            {
                return _isEnabled;
            }
        }

        protected override void TurnOnInternal()
        {
            // The _isEnabled guard makes repeated calls send nothing. On M3UL20F the scan action
            // is re-sent only when scannerActionEnable shows it was disabled, and the key press is
            // then enabled.
            if (!_isEnabled)
            {
                if (isUL20F)
                {
                    if (!scannerActionEnable)
                    {
                        IntentScanActionEnable(1);
                    }
                    ScanButtonEnable(true);
                }
                else
                {
                    IntentScanActionEnable(1);
                }
                _isEnabled = true;
            }
        }

        protected override void TurnOffInternal()
        {
            // On M3UL20F the scan action is disabled only if the key was pressed and no barcode
            // cleared the flag. The key press is always disabled. On other models the scan action
            // is switched off.
            if (_isEnabled)
            {
                if (isUL20F)
                {
                    if (scanKeyDown)
                    {
                        IntentScanActionEnable(0);
                        scanKeyDown = false;
                    }
                    ScanButtonEnable(false);
                }
                else
                {
                    IntentScanActionEnable(0);
                }
                _isEnabled = false;
            }
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // Matches only ThumbsUp, which is held in scanKeyCode. The event is always passed on
            // to the base handler.
            if (_isEnabled && isUL20F && e.KeyCode == scanKeyCode)
            {
                scanKeyDown = true;
            }
            base.OnGlobalKeyDown(sender, e);
        }

		
		public void OnBarcode(string barcode, string type)
		{
            // The base post-scan turn-off runs before the data is reported. Trailing CR, LF and
            // spaces are then stripped, so "12345\r\n" is reported as "12345". The type is
            // reported as Unknown.
            base.TurnOffAfterSuccessScan();
            if (!System.String.IsNullOrEmpty(barcode))
			{
                barcode = barcode.TrimEnd(new char[] { '\r', '\n', ' ' });
			}
			OnScan(barcode, BarcodeType.Unknown, true);
		}

		Alnotor.Barcoding.BarcodeType Barcode2BarcodeType(string value)
		{
			if(value == "EAN-128")
			{
				return Alnotor.Barcoding.BarcodeType.GS1_128;
			}

			return BarcodeType.Unknown; 
		}

		/// <summary>
		/// Only shows a message that points to the external app. No settings screen is opened from
		/// here.
		/// </summary>
		public override void ShowSettings()
		{
			Alnotor.CompactForms.MessageBox.Show(Alnotor.Warehouse.Compact.Preferences.AppPreferencesActivity.TheActivity, LR.Get("To configure scanner, use ScanEmul app."), LR.Get("Barcode reader settings"));
		}


        /// <summary>
        /// Holds the owning scanner and reads its private _isEnabled and scanKeyDown directly,
        /// since it is a nested class.
        /// </summary>
        private class M3BroadcastReceiver : BroadcastReceiver
        {
            private M3Scanner _scanner;
            ManualResetEvent _mre;
            public M3BroadcastReceiver(M3Scanner scanner, ManualResetEvent mre)
            {
                _scanner = scanner;
                _mre = mre;
            }
            public override void OnReceive(Context context, Intent intent)
            {
                // Every broadcast is dropped while the scanner is off, so barcodes decoded then
                // are lost, not queued.
                if (!_scanner._isEnabled)
                    return;

                if (intent.Action.Equals(InternalConst.SCANNER_ACTION_BARCODE))
                {
                    string barcodeStr = intent.GetStringExtra(InternalConst.SCANNER_EXTRA_BARCODE_DATA); 
                    if (!System.String.IsNullOrEmpty(barcodeStr))
                    {
                        
                        string codeType = intent.GetStringExtra(InternalConst.SCANNER_EXTRA_BARCODE_CODE_TYPE);
                        // Clearing the flag before OnBarcode means a turn-off reached during this
                        // scan does not send the scan-action off broadcast on M3UL20F.
                        _scanner.scanKeyDown = false;
                        _scanner.OnBarcode(barcodeStr, codeType);
                    }
                    else
                    {
                        // Broadcasts with empty data are ignored. These two extras are read but
                        // not reported.
                        var symbology = intent.Extras.GetInt("symbology", -1);
                        var value = intent.Extras.GetInt("value", -1);
                        return;
                    }
                }
            }

        }

		#region коды и константы

		/// <summary>
		/// Symbology codes and intent names shared with M3us20wIntentScaner. The codes are the
		/// values sent in the "symbology" extra.
		/// </summary>
		public static class InternalConst
		{
			public const int Type_Aztec_Code = 574;  //Z_SYMBOLOGY_ID_AZTEC = 574;
			public const int Type_Code_39 = 0;   //Z_SYMBOLOGY_ID_CODE39 = 0;
			public const int Type_UPC_A = 1;  //Z_SYMBOLOGY_ID_UPCA = 1;
			public const int Type_UPC_E0 = 2;   //Z_SYMBOLOGY_ID_UPCE0 = 2;
			public const int Type_EAN_JAN_13 = 3;  //Z_SYMBOLOGY_ID_EAN13 = 3;
			public const int Type_EAN_JAN_8 = 4;  //Z_SYMBOLOGY_ID_EAN8 = 4;
			public const int Type_Interleaved_2_5 = 6;  //Z_SYMBOLOGY_ID_I2OF5 = 6;
			public const int Type_Codabar = 7;  //Z_SYMBOLOGY_ID_CODABAR = 7;
			public const int Type_Code_128 = 8;  //Z_SYMBOLOGY_ID_CODE128 = 8;
			public const int Type_Code_93 = 9;  //Z_SYMBOLOGY_ID_CODE93 = 9;
			public const int Type_Code_11 = 10;  //Z_SYMBOLOGY_ID_CODE11 = 10;
			public const int Type_MSI_Plessey = 11;  //Z_SYMBOLOGY_ID_MSICODE = 11;
			public const int Type_Trioptic_Code = 13;  //Z_SYMBOLOGY_ID_TRIOPTIC = 13;
			public const int Type_GS1_128 = 47;  //Z_SYMBOLOGY_ID_GS1128 = 47;
			public const int Type_PDF417 = 15;  //Z_SYMBOLOGY_ID_PDF417 = 15;
			public const int Type_Data_Matrix = 292;  //Z_SYMBOLOGY_ID_DATAMATRIX = 292;
			public const int Type_GS1_DataBar_Expanded = 340;  //Z_SYMBOLOGY_ID_RSSEXPANDED = 340;
			public const int Type_GS1_DataBar_Limited = 339;  //Z_SYMBOLOGY_ID_RSSLIMITED = 339;        
			public const int Type_Han_Xin = 1167;  //Z_SYMBOLOGY_ID_HANXIN = 1167;
			public const int Type_Matrix_2_5 = 618;  //Z_SYMBOLOGY_ID_MATRIX2OF5 = 618;
			public const int Type_MaxiCode = 294;  //Z_SYMBOLOGY_ID_MAXICODE = 294;
			public const int Type_Micro_PDF417 = 227;  //Z_SYMBOLOGY_ID_MICROPDF417 = 227;
			public const int Type_QR_Code = 293;  //Z_SYMBOLOGY_ID_QRCODE = 293;
			public const int Type_Telepen = 30;  //Z_SYMBOLOGY_ID_TELEPEN = 30;


			public const int MAX_TYPE = 35;

			public const string SCANNER_ACTION_BARCODE = "com.android.server.scannerservice.broadcast"; //Z_SCANNERSERVICE_BROADCAST = "com.android.server.scannerservice.broadcast";
			public const string SCANNER_ACTION_ENABLE = "com.android.server.scannerservice.m3onoff"; //Z_SCANNERSERVICE_ONOFF = "com.android.server.scannerservice.m3onoff";
			public const string SCANNER_EXTRA_ENABLE = "scanneronoff"; //Z_SCANNER_ONOFF = "scanneronoff";
			public const string SCANNER_ACTION_SETTING_CHANGE = "com.android.server.scannerservice.settingchange"; //Z_SCANNERSERVICE_SETTINGCHANGE = "com.android.server.scannerservice.settingchange";
			public const string SCANNER_ACTION_PARAMETER = "android.intent.action.SCANNER_PARAMETER"; //Z_SETTINGCHANGE = "android.intent.action.SCANNER_PARAMETER";
			public const string SCANNER_EXTRA_BARCODE_DATA = "m3scannerdata"; //Z_BARCODE_DATA = "m3scannerdata";
			public const string SCANNER_EXTRA_BARCODE_CODE_TYPE = "m3scanner_code_type"; //Z_BARCODE_CODE_TYPE = "m3scanner_code_type";
			public const string SCANNER_ACTION_START = "android.intent.action.M3SCANNER_BUTTON_DOWN"; //Z_SCANNER_SCAN_START = "android.intent.action.M3SCANNER_BUTTON_DOWN";
			public const string SCANNER_ACTION_CANCEL = "android.intent.action.M3SCANNER_BUTTON_UP"; //Z_SCANNER_SCAN_CANCEL = "android.intent.action.M3SCANNER_BUTTON_UP";
			public const string STARTUP_SYSTEM = "com.android.server.startupservice.system"; //Z_STARTUPSERVICE_SYSTEM = "com.android.server.startupservice.system";
			public const string STARTUP_SYSTEM_RESPONSE = "com.android.server.startupservice.system.response"; //Z_STARTUPSERVICE_SYSTEM_RESPONSE = "com.android.server.startupservice.system.response";

			public const string GET_SERIAL = "get_serial"; //Z_GETSERIAL = "get_serial";

			/// <summary>
			/// Per-symbology values applied after every bulk toggle. Its single entry sends
			/// symbology 16 with value 2.
			/// </summary>
			public static readonly System.Collections.Generic.Dictionary<int, int> DefaultSuplimentarySettings = new System.Collections.Generic.Dictionary<int, int>
			{
				{16, 2}
			};

			/// <summary>
			/// The 25 codes that ToggleAllBarcode broadcasts one by one. It includes 14 and 35,
			/// which have no named constant here.
			/// </summary>
			public static readonly int[] ar = new int[] { 
			0,1,2,3,4,6,7,8,9,10,11,13,14,15,292,340,339,1167,618,294,227,293,30,35,574
			};
			
			/// <summary>
			/// Maps a symbology code to the app's BarcodeType; for example, 47 gives GS1_128. Any
			/// code without a case gives Unknown.
			/// </summary>
			public static Alnotor.Barcoding.BarcodeType GetTypeFromTypeCode(int symbologyCodeType)
			{
				switch (symbologyCodeType)
				{
					case Type_Aztec_Code:
						return Alnotor.Barcoding.BarcodeType.Aztec;

					case Type_Code_39:
						return Alnotor.Barcoding.BarcodeType.Code39;
					case Type_UPC_A:
						return Alnotor.Barcoding.BarcodeType.UPCA;
					case Type_UPC_E0:
						return Alnotor.Barcoding.BarcodeType.UPCE;
					case Type_Interleaved_2_5:
						return Alnotor.Barcoding.BarcodeType.Interleaved2of5;
					case Type_Codabar:
						return Alnotor.Barcoding.BarcodeType.Codabar;
					case Type_Code_128:
						return Alnotor.Barcoding.BarcodeType.Code128;
					case Type_Code_93:
						return Alnotor.Barcoding.BarcodeType.Code93;
					case Type_Code_11:
						return Alnotor.Barcoding.BarcodeType.Code11;
					case Type_MSI_Plessey:
						return Alnotor.Barcoding.BarcodeType.MSI;

					case Type_Trioptic_Code:
						return Alnotor.Barcoding.BarcodeType.Trioptic;
					case Type_GS1_128:
						return Alnotor.Barcoding.BarcodeType.GS1_128;

					case Type_PDF417:
						return Alnotor.Barcoding.BarcodeType.PDF417;
					case Type_Data_Matrix:
						return Alnotor.Barcoding.BarcodeType.DataMatrix;
					case Type_GS1_DataBar_Expanded:
						return Alnotor.Barcoding.BarcodeType.RSSExpanded;
					case Type_GS1_DataBar_Limited:
						return Alnotor.Barcoding.BarcodeType.RSS14;
					case Type_Han_Xin:
						return Alnotor.Barcoding.BarcodeType.HanXin;

					case Type_Matrix_2_5:
						return Alnotor.Barcoding.BarcodeType.Matrix2of5;
					case Type_MaxiCode:
						return Alnotor.Barcoding.BarcodeType.MaxiCode;
					case Type_Micro_PDF417:
						return Alnotor.Barcoding.BarcodeType.MicroPDF417;
					case Type_QR_Code:
						return Alnotor.Barcoding.BarcodeType.QRCode;
					case Type_Telepen:
						return Alnotor.Barcoding.BarcodeType.Telepen;
				}

				return BarcodeType.Unknown;
			}

			/// <summary>
			/// The reverse mapping. Any BarcodeType without a case gives -1, and ToggleBarcodeTypes
			/// sends that value in the intent unchanged.
			/// </summary>
			public static int GetSymbologyCodeFromBarcodeType(BarcodeType btype)
			{
				switch (btype)
				{
					case BarcodeType.Aztec:
						return Type_Aztec_Code;
					case BarcodeType.Codabar:
						return Type_Codabar;
					case BarcodeType.Code11:
						return Type_Code_11;
					case BarcodeType.Code39:
						return Type_Code_39;
					case BarcodeType.Code93:
						return Type_Code_93;
					case BarcodeType.Code128:
						return Type_Code_128;
					case BarcodeType.DataMatrix:
						return Type_Data_Matrix;
					case BarcodeType.EAN8:
						return Type_EAN_JAN_8;
					case BarcodeType.EAN13:
						return Type_EAN_JAN_13;
					case BarcodeType.GS1_128:
						return Type_GS1_128;
					case BarcodeType.RSSExpanded:
						return Type_GS1_DataBar_Expanded;
					case BarcodeType.RSS14:
						return Type_GS1_DataBar_Limited;
					case BarcodeType.HanXin:
						return Type_Han_Xin;
					case BarcodeType.Interleaved2of5:
						return Type_Interleaved_2_5;
					case BarcodeType.Matrix2of5:
						return Type_Matrix_2_5;
					case BarcodeType.MaxiCode:
						return Type_MaxiCode;
					case BarcodeType.MSI:
						return Type_MSI_Plessey;
					case BarcodeType.MicroPDF417:
						return Type_Micro_PDF417;
					case BarcodeType.PDF417:
						return Type_PDF417;
					case BarcodeType.QRCode:
						return Type_QR_Code;
					case BarcodeType.Telepen:
						return Type_Telepen;
					case BarcodeType.Trioptic:
						return Type_Trioptic_Code;
					case BarcodeType.UPCA:
						return Type_UPC_A;
					case BarcodeType.UPCE:
						return Type_UPC_E0;
				}
				return -1;
			}
		}

		#endregion

		private void DeregisterRecevier()
		{
			_context.UnregisterReceiver(_receiver);
		}

		/// <summary>
		/// Re-registers after an activity result. The alreadyRegistered flag keeps this from adding
		/// the receiver twice.
		/// </summary>
		void TheActivity_OnActivityResultEvent(object sender, Alnotor.CompactForms.ActivityResultEventArgs e)
		{
			RegisterReceiver();
		}

		private void RegisterReceiver()
		{
			// Only the barcode broadcast is listened for. On M3UL20F each fresh registration
			// re-sends the scan-action enable.
			if (!alreadyRegistered)
			{
				IntentFilter filter = new IntentFilter();
				filter.AddAction("com.android.server.scannerservice.broadcast");
				_context.RegisterReceiver(_receiver, filter);
				alreadyRegistered = true;
				if (isUL20F)
				{
					IntentScanActionEnable(1);
				}

			}


		}
		private void UnRegisterReceiver()
		{
			// Returns early when not registered, because Android throws if an unregistered
			// receiver is unregistered.
			if (!alreadyRegistered)
				return;

			IntentFilter filter = new IntentFilter();
			filter.AddAction("com.android.server.scannerservice.broadcast");
			_context.UnregisterReceiver(_receiver);
			alreadyRegistered = false;
		}

		public override bool ShowScanButton { get { return false; } }

		/// <summary>
		/// Sends 1 or 0 as the on/off extra and records whether 1 was sent, for the skip in
		/// TurnOnInternal.
		/// </summary>
		private void IntentScanActionEnable(int i)
		{
			Intent intent = new Intent("com.android.server.scannerservice.m3onoff", null);
			intent.PutExtra("scanneronoff", i);
			_context.SendBroadcast(intent);

			scannerActionEnable = i == 1;
		}

		/// <summary>
		/// Switches the hardware key press in the service settings with an ordered broadcast, 1 for
		/// on and 0 for off.
		/// </summary>
		public void ScanButtonEnable(bool enable)
		{
			Intent intent = new Intent("com.android.server.scannerservice.settingchange");
			intent.PutExtra("setting", "key_press");
			intent.PutExtra("key_press_value", enable ? 1 : 0);
			_context.SendOrderedBroadcast(intent, null);
		}

		void ScannerActionCancel()
		{
			Intent intent = new Intent("android.intent.action.M3SCANNER_BUTTON_DOWN", null);
			_context.SendOrderedBroadcast(intent, null);
		}

        private void InitScanner()
        {
            try
            {
                var packageName = "net.m3mobile.app.scanemul";
                var serviceName = "net.m3mobile.app.scanemul.StartService";
                // GetPackageInfo throws if the package is missing. The catch then logs it, and
                // neither setting below is sent.
                var scanemul = android::Alnotor.CompactForms.FormStack.OwnerForm.PackageManager.GetPackageInfo(packageName, Android.Content.PM.PackageInfoFlags.Services);
                var service = scanemul.Services?.FirstOrDefault(s => ((Android.Content.PM.PackageItemInfo)s).Name.Equals(serviceName));
                var serviceExists = service != null;

                if (serviceExists)
                {
                    var component = new Android.Content.ComponentName(packageName, serviceName);
                    var componentIntent = new Android.Content.Intent();
                    componentIntent.SetComponent(component);

                    var time = DateTime.Now;
                    // StartForegroundService returns null while the service cannot be started. It
                    // is retried every 500 ms. After 30 seconds a timeout is logged and the method
                    // returns without sending the settings.
                    while (android::Alnotor.CompactForms.FormStack.OwnerForm.StartForegroundService(componentIntent) == null)
                    {
                        if ((DateTime.Now - time).TotalMilliseconds > 30000)
                        {
                            Log.Write(LR.GetLog("Таймаут запуска сервиса ScanEmul"));
                            return;
                        }
                        System.Threading.Thread.Sleep(500);
                    }
                }
                // These two settings are sent whether or not the service was found in the package.
                UpdateSetting("end_char", 6);// EndChar
                UpdateSetting("output_mode", 2);//OutputMode
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
        }

		/// <summary>
		/// Derives the extra name from the setting name, so "end_char" is sent with the extra
		/// "end_char_value".
		/// </summary>
		private void UpdateSetting(string name, int value)
		{
			UpdateSetting(name, name + "_value", value);
		}

		private void UpdateSetting(string name, string settingName, int value)
		{
			Intent localIntent = new Intent("com.android.server.scannerservice.settingchange");
			localIntent.PutExtra("setting", name);
			localIntent.PutExtra(settingName, value);
			_context.SendOrderedBroadcast(localIntent, null);
		}




    }
}
