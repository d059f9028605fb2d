/*
 * Drives a scanner through broadcast intents and builds its symbology preference screen.
 * JanamScanner sends datawedge intents to enable the input plugin and to keep the hardware trigger
 * from scanning on its own. It then starts and stops scans itself, from key events and, on
 * HHT117-type builds, from trigger broadcasts. Scan results arrive as DATA_SCAN broadcasts, are
 * trimmed of trailing data and are reported through OnScan; StartScanning works only between
 * TurnOn and TurnOff, and _isScanning keeps start and stop broadcasts paired.
 * CustomJanumScannerSettingsScreen shows the JanamScannerSymbologySetting entries as checkboxes
 * and writes the stored values back when the preference activity closes.
 */
using System.Text;
using System.Threading;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using AndroidX.Preference;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.PiTECH;
using Exception = System.Exception;
using Object = Java.Lang.Object;

namespace Alnotor.IntegrationsLib.PiTECH
{
    /// <summary>
    /// Single shared instance that adds one checkbox per current symbology setting to the
    /// preference UI and copies stored checkbox values back into the settings; both directions use
    /// ContentResolverName as the key, which is what ties them together.
    /// </summary>
    public class CustomJanumScannerSettingsScreen
    {
        const string DECODERS_PREFIX = "ms_emdk_decoders_";

        const string SCAN_PREFS_SCREEN = "scanAppPreferences";
        const string INTERNAL_SCANNER_SCREEN = "hardInternalSettings";

        static CustomJanumScannerSettingsScreen _instance;

        /// <summary>
        /// Created on first access and reused afterwards; the private constructor leaves no other
        /// way to get an instance.
        /// </summary>
        public static CustomJanumScannerSettingsScreen Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CustomJanumScannerSettingsScreen();
                }

                return _instance;
            }
        }

        CustomJanumScannerSettingsScreen()
        {
        }

        /// <summary>
        /// Returns true only for the internal scanner screen key, after replacing the fragment's
        /// screen, so the caller knows the request was handled; any other key returns false and
        /// changes nothing.
        /// </summary>
        public bool SettingsOnCreatePreferences(PreferenceFragmentCompat parentFragment, Bundle bundle, string s)
        {
            if (s == INTERNAL_SCANNER_SCREEN)
            {
                OnCreateInternalScannerScreen(parentFragment, bundle);
                return true;
            }

            return false;
        }

        public void SettingsOnViewCreated(PreferenceFragmentCompat prefFragment)
        {
            UpdateScanPreferenceScreen(prefFragment);
        }

        /// <summary>
        /// Only keys present in the default shared preferences are applied, so a setting whose
        /// checkbox was never stored keeps its current state. The ean13+5 entry goes through
        /// EnableEan13Plus5 instead of SetEnabled.
        /// </summary>
        public void ApplyCurrentPreferenceSettings(Context ctx)
        {
            ISharedPreferences sp = PreferenceManager.GetDefaultSharedPreferences(ctx);

            foreach (JanamScannerSymbologySetting setting in JanamScannerSymbologySetting.CurrentSettings)
            {
                if (sp.Contains(setting.ContentResolverName))
                {
                    if (setting.ContentResolverName != "ean13+5")
                    {
                        setting.SetEnabled(sp.GetBoolean(setting.ContentResolverName, false));
                    }
                    else
                    {
                        setting.EnableEan13Plus5(sp.GetBoolean(setting.ContentResolverName, false));
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the fragment's whole screen with a newly built internal scanner screen, themed
        /// through CreateContextWrapper.
        /// </summary>
        void OnCreateInternalScannerScreen(PreferenceFragmentCompat parentFragment, Bundle bundle)
        {
            ContextThemeWrapper ctw = CreateContextWrapper(parentFragment);

            PreferenceScreen screen = CreateInternalScannerScreen(parentFragment.PreferenceManager, ctw);

            parentFragment.PreferenceScreen = screen;
        }

        /// <summary>
        /// Built anew on each call from the current settings. The root screen is not persisted;
        /// each checkbox is keyed by ContentResolverName and gets the setting's current state as
        /// its default, which is shown only while nothing is stored for that key.
        /// </summary>
        PreferenceScreen CreateInternalScannerScreen(PreferenceManager manager, ContextThemeWrapper ctw)
        {
            PreferenceScreen windowSettingsRoot = manager.CreatePreferenceScreen(ctw);

            windowSettingsRoot.Key = INTERNAL_SCANNER_SCREEN;
            windowSettingsRoot.Title = "Scanner settings";
            windowSettingsRoot.Persistent = false;

            foreach (JanamScannerSymbologySetting chk in JanamScannerSymbologySetting.CurrentSettings)
            {
                CheckBoxPreference cbp = new CheckBoxPreference(ctw);

                cbp.Title = chk.Name;
                cbp.Key = chk.ContentResolverName;
                cbp.SetDefaultValue(chk.IsEnabled);
                windowSettingsRoot.AddPreference(cbp);
            }

            return windowSettingsRoot;
        }

        /// <summary>
        /// Acts only on the scan preferences screen. The internal screen is looked up before it is
        /// added, so repeated view creation does not add it twice, and the hardShowSettings entry
        /// is hidden if present.
        /// </summary>
        void UpdateScanPreferenceScreen(PreferenceFragmentCompat prefFragment)
        {
            if (prefFragment.PreferenceScreen == null)
                return;
            if (prefFragment.PreferenceScreen.Key != SCAN_PREFS_SCREEN)
                return;

            PreferenceScreen sc = prefFragment.PreferenceScreen.FindPreference(INTERNAL_SCANNER_SCREEN) as PreferenceScreen;
            if (sc == null)
            {
                ContextThemeWrapper ctw = CreateContextWrapper(prefFragment);

                sc = CreateInternalScannerScreen(prefFragment.PreferenceScreen.PreferenceManager, ctw);

                prefFragment.PreferenceScreen.AddPreference(sc);
            }

            Preference scSwitch = prefFragment.PreferenceScreen.FindPreference("hardShowSettings");
            if (scSwitch != null)
            {
                scSwitch.Visible = false;
            }
        }

        /// <summary>
        /// Resolves the preferenceTheme attribute from the fragment's theme and wraps the fragment
        /// context with that resource, so preferences created in code get that styling.
        /// </summary>
        ContextThemeWrapper CreateContextWrapper(PreferenceFragmentCompat prefFragment)
        {
            TypedValue attribute = new TypedValue();
            prefFragment.Context.Theme.ResolveAttribute(Alnotor.Warehouse.Compact.Resource.Attribute.preferenceTheme, attribute, true);

            return new ContextThemeWrapper(prefFragment.Context, attribute.ResourceId);
        }
    }

    /// <summary>
    /// _enabled holds the TurnOn/TurnOff state and _isScanning records whether a START_SCANNING
    /// broadcast is outstanding; both gate every start and stop path, whether it comes from keys or
    /// from trigger broadcasts.
    /// </summary>
    public class JanamScanner : BarcodeScanner, DecodeCallback, ErrorCallback, IIntentReceiverCallback
    {
        const int REQUEST_SETTINGS_ACTIVITY_CODE = 1032;

        IntentReceiver _broadCastReceiver;
        IntentReceiver _triggerRecvReceiver;

        BarcodeDataBroadcastReceiver _broadCast;
        TriggerBroadcastReceiver _triggerRecv;

        private bool _enabled;
        private bool _disposed;

        private static readonly Uri CONTENT_URI = Uri.Parse("content://com.oem.startup.ScannerParaProvider/settings");

        const string BUILD_NUMBER_ALLOW_DISABLE = "HHT.1.0117C";
        const string BUILD_NUMBER_ALPS_PREFIX = "ALPS";

        enum OsBuildType
        {
            Alps,

            HHT47,

            HHT117
        }

        /// <summary>
        /// Overwritten in the constructor by DetermineOsType; it decides whether trigger broadcasts
        /// are handled and whether shutdown intents are sent in Dispose.
        /// </summary>
        private OsBuildType _osType = OsBuildType.HHT117;

        private bool _isScanning;

        public void OnIntentReceive(Context context, Intent intent)
        {
        }

        public delegate void OnScanHandler(int barcodeType, int barcodeLength, string barcodeData);

        /// <summary>
        /// Коструктор
        /// </summary>
        public JanamScanner()
        {
            // Must run first, because NeedRegisterBrodCastRecevier below reads _osType.
            DetermineOsType();

            // добавляем приемник данных
            _broadCast = new BarcodeDataBroadcastReceiver(this);
            _broadCastReceiver = new IntentReceiver(_broadCast);
            _registerReciever(_broadCastReceiver);

            // Each _sendItent call blocks for 10 ms, so these broadcasts hold the constructor for
            // at least about 20 ms.
            _sendItent("com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN", "com.hht.emdk.datawedge.api.EXTRA_PARAMETER", "ENABLE_PLUGIN");

            if (CanDisableScanWedge)
            {
                DisableScanWedge();
            }

            // обязательно для 4.7 чтобы тригер не сканировал
            _sendItent("com.hht.emdk.datawedge.api.ACTION_SOFTSCANTRIGGER", "com.hht.emdk.datawedge.api.EXTRA_PARAMETER",
                       "DISABLE_TRIGGERBUTTON");

            // Only HHT117-type builds register the trigger receiver; the key handlers below can
            // start scans on every build.
            if (NeedRegisterBrodCastRecevier)
            {
                // перехватываем нажатия тригера чтобы запускать сканирование или останавливать сканирование
                _triggerRecv = new TriggerBroadcastReceiver(this);
                _triggerRecvReceiver = new IntentReceiver(_triggerRecv);
                _registerTriggerReciever(_triggerRecvReceiver);
            }

            JanamScannerSymbologySetting.InitializeSettings();
        }

        /// <summary>
        /// Uses a culture-sensitive comparison of the display string, not a numeric one. Example:
        /// ALPS... gives Alps; HHT.1.0047 sorts before HHT.1.0117C and gives HHT47; HHT.1.0200
        /// sorts after it and gives HHT117. A display that matches neither prefix keeps the HHT117
        /// default.
        /// </summary>
        private void DetermineOsType()
        {
            _osType = OsBuildType.HHT117;

            if (Build.Display.StartsWith(BUILD_NUMBER_ALPS_PREFIX))
            {
                _osType = OsBuildType.Alps;
                return;
            }

            if (Build.Display.StartsWith("HHT"))
            {
                if (string.Compare(Build.Display, BUILD_NUMBER_ALLOW_DISABLE) >= 0)
                {
                    _osType = OsBuildType.HHT117;
                }
                else
                {
                    _osType = OsBuildType.HHT47;
                }
            }
        }

        private bool CanDisableScanWedge => false;

        private bool CanSetSymbologySettings => true;

        /// <summary>
        /// True only for HHT117-type builds, which includes displays that match neither prefix.
        /// </summary>
        private bool NeedRegisterBrodCastRecevier => (_osType == OsBuildType.HHT117);

        /// <summary>
        /// Убедиться, что scanwedge выключен
        /// </summary>
        private void VerifyScanWedge()
        {
            bool scanWedgeEnabled = IsScanWedgeEnabled;

            Log.Write("ScanWedgeEnabled = " + scanWedgeEnabled);

            if (scanWedgeEnabled)
            {
                throw new Exception("Attention! ScanWedge enabled!\r\nThis may cause the scanner to not work correctly in the program. Turn it off and reboot the terminal.");
            }
        }

        private void DisableScanWedge()
        {
            _sendItent("com.oem.startup.ACTION_SCANWEDGEPRIVATE", "com.oem.startup.EXTNAME_PRIVATE_PARAMETER",
                       "com.oem.startup.EXTVAL_SCANWEDGE_DISABLE");
        }

        /// <summary>
        /// Decodes the first nBarcodeLength bytes as ASCII. TurnOff runs before the sound and
        /// OnScan, so a handler that turns the scanner back on is not undone afterwards.
        /// </summary>
        public void onDecodeComplete(int nBarcodeType, int nBarcodeLength, byte[] arrBarcode)
        {
            string barcode = Encoding.ASCII.GetString(arrBarcode, 0, nBarcodeLength);

            TurnOff();
            AudioPlayer.PlayBarcode();
            OnScan(barcode, Barcode2BarcodeType(nBarcodeType));
        }

        /// <summary>
        /// Example: types 14, 15, 48, 49 and 50 map to GS1128; 16, 47 and every other value map to
        /// unknown.
        /// </summary>
        BarcodeType Barcode2BarcodeType(int value)
        {
            if (value >= 14 && value <= 15 || value >= 48 && value <= 50)
            {
                return BarcodeType.GS1128;
            }

            return BarcodeType.unknown;
        }

        public void onEvent(int nParam1, int nParam2, byte[] arrData)
        {
        }

        public void onError(int paramInt, Object paramBarCodeReaderCommon)
        {
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // Auto-repeat events from a held key are ignored, so holding the key issues a single
            // start.
            if (e.Event.RepeatCount > 0)
            {
                return;
            }

            switch ((int)e.KeyCode)
            {
                // X10 2204
                // TriggerButton, DeviceKeyCode = D9
                case 233:
                    {
                        StartScanning();
                    }
                    break;
                // Key code 65535 toggles on key-down only: one press starts, the next press stops,
                // and its key-up is not handled.
                case 65535:
                    {
                        if (_isScanning)
                        {
                            StopScanning();
                        }
                        else
                        {
                            StartScanning();
                        }
                    }
                    break;
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            switch ((int)e.KeyCode)
            {
                // X10 2204
                // TriggerButton, DeviceKeyCode = D9
                case 233:
                    // Paired with the key-down start for code 233, so scanning lasts only while
                    // the key is held.
                    StopScanning();
                    break;
            }
        }

        bool IsScanWedgeEnabled
        {
            get
            {
                bool scanWedgeEnabled;

                try
                {
                    // Reads the flag from the com.hht.scanwedge preference file; any exception is
                    // logged and treated as disabled.
                    ISharedPreferences sharedPref = Common.Context.GetSharedPreferences("com.hht.scanwedge", FileCreationMode.Private);
                    scanWedgeEnabled = sharedPref.GetBoolean("ScannerEn", false);
                }
                catch (Exception e)
                {
                    Log.Write("IsScanWedgeEnabled", e);
                    scanWedgeEnabled = false;
                }


                return scanWedgeEnabled;
            }
        }

        public override void BackupSymbologySettings()
        {
            if (!CanSetSymbologySettings)
            {
                return;
            }
            JanamScannerSymbologySetting.BackupCurrentSettings();
        }

        public override void RestoreSymbologySettings()
        {
            if (!CanSetSymbologySettings)
            {
                return;
            }
            JanamScannerSymbologySetting.RestoreCurrentSettings();
        }

        /// <summary>
        /// With enableOnlyThis, every setting reachable from a CheckMark.SCANTYPES value is
        /// disabled first, then the requested type is enabled along with its additional settings.
        /// If the requested type has no setting, the disable pass still runs and nothing is
        /// enabled.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (!CanSetSymbologySettings)
            {
                return;
            }
            if (enableOnlyThis)
            {
                foreach (CheckMark.SCANTYPES scantype in Common.GetEnumValues<CheckMark.SCANTYPES>())
                {
                    JanamScannerSymbologySetting setting = JanamScannerSymbologySetting.GetSetting(CheckMark.GetBarcodeType(scantype));
                    if (setting != null)
                    {
                        setting.Disable();
                    }
                }
            }

            JanamScannerSymbologySetting setting1 = JanamScannerSymbologySetting.GetSetting(type);
            if (setting1 != null)
            {
                setting1.Enable();
                JanamScannerSymbologySetting.EnableSymbologySettingAdditional(type);
            }
        }

        /// <summary>
        /// Types without a matching setting are ignored.
        /// </summary>
        public override void DisableBarcodeType(BarcodeType type)
        {
            if (!CanSetSymbologySettings)
            {
                return;
            }
            JanamScannerSymbologySetting setting = JanamScannerSymbologySetting.GetSetting(type);
            if (setting != null)
            {
                setting.Disable();
            }
        }

        public override void EnableDefaultBarcodeTypes()
        {
            if (!CanSetSymbologySettings)
            {
                return;
            }
            JanamScannerSymbologySetting.EnableDefaultSettings();
        }

        public override void StartScannerModule()
        {
        }

        public override void StopScannerModule()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // A second call returns here, so the receivers are not unregistered twice and the
            // shutdown intents are not sent again.
            if (_disposed)
                return;

            if (_broadCast != null)
            {
                Common.Context.UnregisterReceiver(_broadCastReceiver);
            }

            // _triggerRecv is set only when the trigger receiver was registered, which happens on
            // HHT117-type builds.
            if (_triggerRecv != null)
            {
                Common.Context.UnregisterReceiver(_triggerRecvReceiver);
            }

            base.Dispose(disposing);

            _disposed = true;

            // On Alps builds the datawedge intents are not sent at shutdown. Other builds give
            // the trigger back to the device and disable the plugin.
            if (_osType != OsBuildType.Alps)
            {
                _sendItent("com.hht.emdk.datawedge.api.ACTION_SOFTSCANTRIGGER", "com.hht.emdk.datawedge.api.EXTRA_PARAMETER",
                           "ENABLE_TRIGGERBUTTON");
                _sendItent("com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN", "com.hht.emdk.datawedge.api.EXTRA_PARAMETER",
                           "DISABLE_PLUGIN");
            }
        }

        /// <summary>
        /// Called for each DATA_SCAN broadcast. An empty or null payload still goes through
        /// TurnOffAfterSuccessScan but raises no scan. Example: with barcodeLen 28 and a
        /// 32-character barcodeData, only the first 28 characters are reported.
        /// </summary>
        private void _processOnScan(int barcodeType, int barcodeLen, string barcodeData)
        {
            TurnOffAfterSuccessScan();

            if (string.IsNullOrEmpty(barcodeData))
            {
                return;
            }

            //код обрезает лишние данные
            barcodeData = barcodeData.Substring(0, barcodeLen);

            OnScan(barcodeData, Barcode2BarcodeType(barcodeType));
        }

        /// <summary>
        /// Reconciles the string extra with the byte array extra before handing the result to the
        /// scanner.
        /// </summary>
        class BarcodeDataBroadcastReceiver : IIntentReceiverCallback
        {
            readonly JanamScanner _scanner;

            public BarcodeDataBroadcastReceiver(JanamScanner scanner)
            {
                _scanner = scanner;
            }

            public void OnIntentReceive(Context context, Intent intent)
            {
                var barcodeData = intent.GetStringExtra("com.hht.emdk.datawedge.data_string");
                var barcodeType = intent.GetIntExtra("com.hht.emdk.datawedge.data_type", 0);
                var barcodeLen = intent.GetIntExtra("com.hht.emdk.datawedge.data_length", 0);
                var byteArr = intent.GetByteArrayExtra("com.hht.emdk.datawedge.data_bytearray");

                // Without a byte array there is nothing to compare against, so the string extra is
                // passed on as is and trimmed later by _processOnScan.
                if (byteArr == null)
                {
                    _scanner._processOnScan(barcodeType, barcodeLen, barcodeData);
                    return;
                }

                //суть такова - иногда barcodeData содержит в себе в конце остатки от предыдущего пришедшего сообщения
                //например БШК содержит 16 байт - он будет правильный barcodeData.length == 16 и barcodeLen == 16
                //теперь шлем ОБР код 28 байт, barcodeLen == 28, но barcodeData.length == 32 (даже не зависит от типа кодов)
                //если сопоставлять 2 куска barcodeData + FillString и byteArr, то только последние 28 байт будут равны
                //поэтому по длине обрезаем и сравниваем с barcodeData

                //но иногда не барахлит (Z200), и ниже код просто не сработает
                var str = Encoding.Default.GetString(byteArr).Substring(0, barcodeLen);

                // Example: barcodeData has 32 characters and barcodeLen is 28; the first 28
                // characters of the decoded bytes replace barcodeData when they are found inside
                // it. When they are not found, barcodeData is kept and _processOnScan trims it to
                // 28.
                if (barcodeData.Contains(str)) barcodeData = str; //если короче - то значит
                //мусор идет в конце
                _scanner._processOnScan(barcodeType, barcodeLen, barcodeData);
            }
        }

        /// <summary>
        /// Maps TRIGGERBUTTON_DOWN to StartScanning and TRIGGERBUTTON_UP to StopScanning and
        /// ignores other actions, so both still pass the _enabled and _isScanning checks.
        /// </summary>
        class TriggerBroadcastReceiver : IIntentReceiverCallback
        {
            readonly JanamScanner _scanner;

            public TriggerBroadcastReceiver(JanamScanner scanner)
            {
                _scanner = scanner;
            }

            public void OnIntentReceive(Context context, Intent intent)
            {
                if (intent.Action == "TRIGGERBUTTON_DOWN")
                {
                    _scanner.StartScanning();
                    return;
                }

                if (intent.Action == "TRIGGERBUTTON_UP")
                {
                    _scanner.StopScanning();
                }
            }
        }

        void _registerReciever(IntentReceiver broadCast)
        {
            // Scan results arrive under the DATA_SCAN action; this receiver stays registered until
            // Dispose.
            IntentFilter filter = new IntentFilter("DATA_SCAN");
            Common.Context.SafeRegisterReceiver(broadCast, filter, true);
        }

        void _registerTriggerReciever(IntentReceiver triggerRecv)
        {
            IntentFilter filter = new IntentFilter("TRIGGERBUTTON_DOWN");
            filter.AddAction("TRIGGERBUTTON_UP");
            Common.Context.SafeRegisterReceiver(triggerRecv, filter, true);
        }

        /// <summary>
        /// The extra is attached only when extraName is non-empty. After each broadcast the calling
        /// thread sleeps 10 ms, which spaces consecutive sends such as the STOP and START pair in
        /// StartScanning.
        /// </summary>
        void _sendItent(string action, string extraName = null, string extraValue = null)
        {
            Intent i = new Intent(action);
            if (!string.IsNullOrEmpty(extraName))
            {
                i.PutExtra(extraName, extraValue);
            }
            Common.Context.SendBroadcast(i);
            Thread.Sleep(10);
        }

        public override bool IsTurnedOn => _enabled;

        /// <summary>
        /// Does nothing unless the scanner is turned on and idle. STOP_SCANNING is always sent
        /// before START_SCANNING, so the device receives a stop even if it was left scanning; the
        /// two sends block for about 20 ms together.
        /// </summary>
        public void StartScanning()
        {
            if (!_enabled)
            {
                return;
            }

            if (_isScanning)
            {
                return;
            }

            _sendItent("com.hht.emdk.datawedge.api.ACTION_SOFTSCANTRIGGER", "com.hht.emdk.datawedge.api.EXTRA_PARAMETER",
                       "STOP_SCANNING");

            _sendItent("com.hht.emdk.datawedge.api.ACTION_SOFTSCANTRIGGER", "com.hht.emdk.datawedge.api.EXTRA_PARAMETER",
                       "START_SCANNING");

            _isScanning = true;
        }

        /// <summary>
        /// Not gated by _enabled, so a scan started before TurnOff can still be stopped;
        /// _isScanning keeps a second stop from sending another broadcast.
        /// </summary>
        public void StopScanning()
        {
            if (!_isScanning)
            {
                return;
            }

            _sendItent("com.hht.emdk.datawedge.api.ACTION_SOFTSCANTRIGGER", "com.hht.emdk.datawedge.api.EXTRA_PARAMETER",
                       "STOP_SCANNING");

            _isScanning = false;
        }

        /// <summary>
        /// Only sets _enabled; no broadcast is sent, so turning on does not start a scan by itself.
        /// </summary>
        protected override void TurnOnInternal()
        {
            if (_enabled)
            {
                return;
            }

            _enabled = true;
        }

        /// <summary>
        /// Clearing _enabled leaves _isScanning unchanged; a running scan ends only through
        /// StopScanning.
        /// </summary>
        protected override void TurnOffInternal()
        {
            if (!_enabled)
            {
                return;
            }

            _enabled = false;
        }

        public override bool IsSettingsAvailable => false;
        public override bool SettingsOnCreatePreferences(PreferenceFragmentCompat parentFragment, Bundle bundle, string s)
        {
            return CustomJanumScannerSettingsScreen.Instance.SettingsOnCreatePreferences(parentFragment, bundle, s);
        }

        public override void SettingsOnViewCreated(PreferenceFragmentCompat parentFragment, View view, Bundle savedInstanceState)
        {
            CustomJanumScannerSettingsScreen.Instance.SettingsOnViewCreated(parentFragment);
        }

        /// <summary>
        /// Copies stored checkbox values back into the symbology settings when the preference
        /// activity closes.
        /// </summary>
        public override void SettingsUpdateOnPreferenceActivityExit()
        {
            CustomJanumScannerSettingsScreen.Instance.ApplyCurrentPreferenceSettings(Common.Context);
        }
    }
}
