/*
 * Drives a Seuic scanner service through Android broadcasts. Settings, parameters and the enable
 * switch are each sent as a separate intent, and barcodes come back as a broadcast that the
 * registered receiver hands to OnIntentReceive. Construction applies first-run defaults once and
 * then registers the receiver. OnPause removes the receiver and switches the service to EMUKEY
 * sending with scanning enabled. OnResume restores broadcast delivery and the stored on/off state.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Seuic {
    public class SeuicCruiseGE2Scanner : BarcodeScanner, IIntentReceiverCallback {
        const string ACTION_SCANNER_APP_SETTINGS = "com.android.scanner.service_settings";
        const string TYPE_PLAYSOUND = "sound_play";
        const string TYPE_VIBERATE = "viberate";
        const string TYPE_SCAN_ENABLED = "enabled";
        const string TYPE_INTERVAL = "interval";
        const string TYPE_END_CHAR = "endchar";

        const string TYPE_BARCODE_SEND_MODE = "barcode_send_mode";
        const string TYPE_BARCODE_BROADCAST_ACTION = "action_barcode_broadcast";
        const string TYPE_BARCODE_BROADCAST_KEY = "key_barcode_broadcast";
        const string ACTION_SCANNER_PARAMETER_SETTINGS = "com.seuic.scanner.action.PARAM_SETTINGS";
        const string TYPE_PARAMETER_NUMBER = "number";
        const string TYPE_PARAMETER_VALUE = "value";

        const string ACTION_SCANNER_ENABLED = "com.android.scanner.ENABLED";
        const string TYPE_SCAN_CONTINUE = "scan_continue";
        const string TYPE_PREFIX = "prefix";
        const string TYPE_SUFFIX = "suffix";
        const string TYPE_BOOT_START = "boot_start";
        const string TYPE_FILTER_PREFIX_SUFFIX_BLANK = "filter_prefix_suffix_blank";
        const string TYPE_FILTER_INVISIBLE_CHARS = "filter_invisible_chars";

        const string BROADCAST_NAME = "com.android.server.scannerservice.broadcast";
        const string BROADCAST_KEY = "scannerdata";
        const string BROADCAST_TYPE = "codetype";

        /// <summary>
        /// Parameter number sent by EnableDefaultBarcodeTypes; the 0 and 1 below are the values
        /// SetParam sends to switch a parameter off or on.
        /// </summary>
        const int UPCA_PREFIX_PARAM = 268;
        const int TURN_OFF_VALUE = 0;
        const int TURN_ON_VALUE = 1;

        /// <summary>
        /// Held while the flag changes and its enable broadcast is sent, so concurrent TurnOn and
        /// TurnOff calls change both together.
        /// </summary>
        readonly object _lockObj = new object();
        readonly Context _ctx;
        bool _isTurnedOn;
        readonly BroadcastReceiver _receiver;
        /// <summary>
        /// Lets UnRegisterBroadcastReceiver be called from both OnPause and Dispose.
        /// </summary>
        bool _isReceiverRegistered;

        public SeuicCruiseGE2Scanner(Context context) {
            _ctx = context;
            _receiver = new IntentReceiver(this);
            // The first-run steps only send settings broadcasts, so they do not need the receiver
            // to be registered yet.
            EnableFirstRunDefaults();

            RegisterBroadcastReceiver();
        }

        /// <summary>
        /// Unregisters the receiver only if it is still registered, so a Dispose after OnPause does
        /// not unregister it twice.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The receiver is created once and disposed here, so it cannot be registered again
            // after Dispose.
            UnRegisterBroadcastReceiver();
            _receiver.Dispose();

            base.Dispose(disposing);
        }

        public override bool IsTurnedOn => _isTurnedOn;

        protected override void TurnOffInternal() {
            lock (_lockObj) {
                _isTurnedOn = false;
                SetScanEnabled(_isTurnedOn);
            }
        }

        protected override void TurnOnInternal() {
            lock (_lockObj) {
                _isTurnedOn = true;
                SetScanEnabled(_isTurnedOn);
            }
        }

        public override void DisableBarcodeType(BarcodeType type) {
            SetParam(ScannerParams.InnerBarcodeTypeToExternalMap[type], TURN_OFF_VALUE);
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis) {
            // With enableOnlyThis, every type in ScannerParams.Barcodes is switched off first and
            // then the requested one is switched on. This leaves it the only enabled type among
            // those listed.
            if (enableOnlyThis)
                ToggleAllBarcodes(TURN_OFF_VALUE);

            ToggleBarcodeType(type, TURN_ON_VALUE);
        }

        public override void EnableDefaultBarcodeTypes() {
            ToggleAllBarcodes(TURN_ON_VALUE);
            SetParam(UPCA_PREFIX_PARAM, TURN_ON_VALUE);
        }

        protected override void OnPause() {
            // No receiver is left to take broadcast barcodes after this step. The service is
            // therefore switched from broadcast sending to EMUKEY and left enabled regardless of
            // the stored flag.
            UnRegisterBroadcastReceiver();
            SetScanEnabled(true);
            SetBroadcastSendMode(ScannerParams.SendMode.EMUKEY);
            base.OnPause();
        }

        protected override void OnResume() {
            // Reverses OnPause. Listening resumes, enablement returns to the stored flag rather
            // than the forced true, and SetScannerSettings switches the send mode back to
            // BROADCAST with the matching action and key.
            RegisterBroadcastReceiver();
            SetScanEnabled(_isTurnedOn);
            SetScannerSettings();
            base.OnResume();
        }

        /// <summary>
        /// If GetLaunchIntentForPackage returns null, nothing happens. Only a NameNotFoundException
        /// falls back to the base settings screen after being logged.
        /// </summary>
        public override void ShowSettings() {
            var packageManager = _ctx.PackageManager;
            try {
                var intent = packageManager.GetLaunchIntentForPackage("com.seuic.scanner.activity");
                if (intent != null) {
                    intent.AddCategory(Intent.CategoryLauncher);
                    _ctx.StartActivity(intent);
                }
            }
            catch (PackageManager.NameNotFoundException ex) {
                Log.Write(ex);
                base.ShowSettings();
            }
        }

        /// <summary>
        /// Runs only on first run: sound on, vibration off, broadcast delivery settings, then all
        /// default barcode types.
        /// </summary>
        void InitialSettings() {
            SetPlaySound(true);
            SetViberate(false);
            SetScannerSettings();
            EnableDefaultBarcodeTypes();
        }

        /// <summary>
        /// The action and key sent here must match the IntentFilter in RegisterBroadcastReceiver
        /// and the extra read in OnIntentReceive. Otherwise scans would not arrive, or would be
        /// read as null.
        /// </summary>
        void SetScannerSettings() {
            SetInterval(3000);
            SetEndChar(ScannerParams.EndChar.NONE);
            SetBroadcastSendMode(ScannerParams.SendMode.BROADCAST);
            SetBCName(BROADCAST_NAME);
            SetBCKey(BROADCAST_KEY);
        }

        void RegisterBroadcastReceiver() {
            var intentFilter = new IntentFilter(BROADCAST_NAME);
            _ctx.RegisterReceiver(_receiver, intentFilter);
            _isReceiverRegistered = true;
        }

        void UnRegisterBroadcastReceiver() {
            if (!_isReceiverRegistered)
                return;
            _isReceiverRegistered = false;
            _ctx.UnregisterReceiver(_receiver);
        }

        public void OnIntentReceive(Context context, Intent intent) {
            // Every received broadcast goes to OnScan without checking IsTurnedOn; turning off is
            // done by disabling the service itself.
            var barcode = intent.GetStringExtra(BROADCAST_KEY);
            var typeStr = intent.GetStringExtra(BROADCAST_TYPE);
            var type = ConvertReceivedBarcodeType(typeStr);
            OnScan(barcode, type);
        }

        void ToggleBarcodeType(BarcodeType type, int state) {
            SetParam(ScannerParams.InnerBarcodeTypeToExternalMap[type], state);
        }

        void ToggleBarcodeType(int key, int value) {
            SetParam(key, value);
        }

        void ToggleAllBarcodes(int state) {
            foreach (var barcodeType in ScannerParams.Barcodes) {
                ToggleBarcodeType(barcodeType, state);
            }
        }

        void EnableFirstRunDefaults() {
            try {
                // IsFirstRun is cleared only after InitialSettings succeeds, so an exception there
                // leaves it set and the defaults are retried on the next construction. Any
                // exception is logged and swallowed, so the constructor continues to register the
                // receiver.
                if (PreferenceUtils.Instance.IsFirstRun) {
                    InitialSettings();
                    PreferenceUtils.Instance.IsFirstRun = false;
                    ToggleBarcodeType(531, TURN_ON_VALUE);
                }
            }
            catch (Exception ex) {
                Log.Write("EnableFirstRunDefaults", ex);
            }
        }

        BarcodeType ConvertReceivedBarcodeType(string type) {
            // Names are matched exactly and case-sensitively: "EAN-13" gives EAN13, while
            // "ean-13", a null extra or any unlisted name gives Unknown.
            switch (type) {
                case "EAN-8":
                    return BarcodeType.EAN8;
                case "Code128/ISBT128":
                    return BarcodeType.Code128;
                case "GS1-128":
                    return BarcodeType.EAN128;
                case "EAN-13":
                    return BarcodeType.EAN13;
                case "UPC-A":
                    return BarcodeType.UPCa;
                case "PDF417":
                    return BarcodeType.PDF417;
                case "DataMatrix":
                    return BarcodeType.Datamatrix;
                case "QR":
                    return BarcodeType.QRCode;
                case "Code39":
                    return BarcodeType.Code39;
                case "Code93":
                    return BarcodeType.Code93;
                case "Code11":
                    return BarcodeType.Code11;
                case "MicroPDF417":
                    return BarcodeType.MicroPDF417;
                default:
                    return BarcodeType.Unknown;
            }
        }

        /// <summary>
        /// Parameter changes use their own action, separate from the app-settings action, and carry
        /// the number and value as int extras.
        /// </summary>
        void SetParam(int id, int value) {
            var intent = new Intent(ACTION_SCANNER_PARAMETER_SETTINGS);
            intent.PutExtra(TYPE_PARAMETER_NUMBER, id);
            intent.PutExtra(TYPE_PARAMETER_VALUE, value);
            _ctx.SendBroadcast(intent);
        }

        void SetPlaySound(bool enable) {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_PLAYSOUND, enable);
            _ctx.SendBroadcast(intent);
        }

        void SetViberate(bool enable) {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_VIBERATE, enable);
            _ctx.SendBroadcast(intent);
        }

        void SetScanEnabled(bool enabled) {
            var intent = new Intent(ACTION_SCANNER_ENABLED);
            intent.PutExtra(TYPE_SCAN_ENABLED, enabled);
            _ctx.SendBroadcast(intent);
        }

        void SetInterval(int timeInterval) {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_INTERVAL, timeInterval);
            _ctx.SendBroadcast(intent);
        }

        void SetEndChar(ScannerParams.EndChar key) {
            // Enum values are sent as upper-cased names, for example EndChar.NONE as "NONE" and
            // SendMode.BROADCAST as "BROADCAST".
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_END_CHAR, key.ToString().ToUpper());
            _ctx.SendBroadcast(intent);
        }

        void SetBroadcastSendMode(ScannerParams.SendMode key) {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_BARCODE_SEND_MODE, key.ToString().ToUpper());
            _ctx.SendBroadcast(intent);
        }

        void SetBCName(string bcName) {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_BARCODE_BROADCAST_ACTION, bcName);
            _ctx.SendBroadcast(intent);
        }

        void SetBCKey(string bcKey) {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_BARCODE_BROADCAST_KEY, bcKey);
            _ctx.SendBroadcast(intent);
        }

        Intent GetScannerSettingsIntent() {
            return new Intent(ACTION_SCANNER_APP_SETTINGS);
        }
    }
}
