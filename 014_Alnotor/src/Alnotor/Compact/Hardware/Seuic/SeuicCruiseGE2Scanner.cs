/*
 * Drives the Seuic scanner service entirely through Android broadcast intents, and turns the
 * service's result broadcasts into OnScan calls. Settings go out three ways: app-setting
 * broadcasts with one named extra each, parameter broadcasts with a number/value pair looked up in
 * ScannerParams, and an enable broadcast. The service is told to broadcast each scan on
 * BROADCAST_NAME with the data under BROADCAST_KEY. The receiver registered for that action is
 * given OnReceiveCallback, which maps the type string and raises OnScan. Construction applies
 * first-run defaults and then registers the receiver. OnPause unregisters the receiver and sets
 * the send mode to EMUKEY; OnResume re-registers it and sends BROADCAST again.
 */
using System;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.Compact.Hardware.Seuic
{
    public class SeuicCruiseGE2Scanner : BarcodeScanner
    {
        #region Fields
        /// <summary>
        /// attach scanner settings
        /// </summary>
        private const string ACTION_SCANNER_APP_SETTINGS = "com.android.scanner.service_settings";

        /// <summary>
        /// Extra names for broadcasts on ACTION_SCANNER_APP_SETTINGS. Each setter puts exactly one
        /// of these on a fresh intent.
        /// </summary>
        private const string TYPE_PLAYSOUND = "sound_play";
        private const string TYPE_VIBERATE = "viberate";
        private const string TYPE_SCAN_ENABLED = "enabled";
        private const string TYPE_INTERVAL = "interval";
        private const string TYPE_END_CHAR = "endchar";
        private const string TYPE_BARCODE_SEND_MODE = "barcode_send_mode";
        private const string TYPE_BARCODE_BROADCAST_ACTION = "action_barcode_broadcast";
        private const string TYPE_BARCODE_BROADCAST_KEY = "key_barcode_broadcast";

        /// <summary>
        /// attach scanner parameters
        /// </summary>
        private const string ACTION_SCANNER_PARAMETER_SETTINGS = "com.seuic.scanner.action.PARAM_SETTINGS";

        /// <summary>
        /// Extras of a parameter broadcast: the parameter number from ScannerParams and its int
        /// value, TURN_OFF_VALUE or TURN_ON_VALUE.
        /// </summary>
        private const string TYPE_PARAMETER_NUMBER = "number";
        private const string TYPE_PARAMETER_VALUE = "value";

        /// <summary>
        /// enable scan control
        /// </summary>
        private const string ACTION_SCANNER_ENABLED = "com.android.scanner.ENABLED";

        private const string TYPE_SCAN_CONTINUE = "scan_continue";
        private const string TYPE_PREFIX = "prefix";
        private const string TYPE_SUFFIX = "suffix";
        private const string TYPE_BOOT_START = "boot_start";
        private const string TYPE_FILTER_PREFIX_SUFFIX_BLANK = "filter_prefix_suffix_blank";
        private const string TYPE_FILTER_INVISIBLE_CHARS = "filter_invisible_chars";

        /// <summary>
        /// SetScannerSettings tells the service to use this action and extra key for scan
        /// broadcasts, and the receiver filter and OnReceiveCallback listen for the same ones. All
        /// of them must stay equal. BROADCAST_TYPE is the extra that holds the symbology name.
        /// </summary>
        private const string BROADCAST_NAME = "com.android.server.scannerservice.broadcast";
        private const string BROADCAST_KEY = "scannerdata";
        private const string BROADCAST_TYPE = "codetype";

        /// <summary>
        /// Parameter number that EnableDefaultBarcodeTypes switches on after the symbology list.
        /// </summary>
        private const int UPCA_PREFIX_PARAM = 268;
        private const int TURN_OFF_VALUE = 0;
        private const int TURN_ON_VALUE = 1;

        private readonly Context _ctx;
        /// <summary>
        /// The state last chosen through TurnOn or TurnOff. It is written under _lockObj and sent
        /// to the service again on every OnResume.
        /// </summary>
        private bool _isTurnedOn;
        private readonly BroadcastReceiver _receiver;
        /// <summary>
        /// Tracks registration so that both OnPause and Dispose can call
        /// UnRegisterBroadcastReceiver without unregistering twice.
        /// </summary>
        private bool _isReceiverRegistered;
        private readonly object _lockObj = new object();

        #endregion

        #region Constructors

        public SeuicCruiseGE2Scanner(Context context) : base()
        {
            _ctx = context;

            // The receiver must exist before the constructor registers it. OnReceiveCallback is
            // handed to it as its callback.
            _receiver = new Alnotor.Compact.Hardware.BarcodeReceiver(OnReceiveCallback);
            // First-run settings are only broadcasts to the service, so they are sent before the
            // receiver is registered and do not need it.
            EnableFirstRunDefaults();

            RegisterBroadcastReceiver();
        }

        #endregion

        /// <summary>
        /// The receiver is unregistered here only if it is still registered. Android's UnregisterReceiver throws for a
        /// receiver that is not registered.
        /// </summary>
        public override void Dispose()
        {
            UnRegisterBroadcastReceiver();

            // Disposed only after unregistering, because UnregisterReceiver still takes this
            // receiver object.
            _receiver.Dispose();
        }

        #region Properties

        public override bool IsTurnedOn => _isTurnedOn;

        #endregion

        #region Methods

        protected override void TurnOffInternal()
        {
            // The lock keeps the flag write and the enable broadcast paired. Two threads toggling
            // at once therefore cannot leave the service in the opposite state to _isTurnedOn.
            lock (_lockObj)
            {
                _isTurnedOn = false;
                SetScanEnabled(_isTurnedOn);
            }
        }

        protected override void TurnOnInternal()
        {
            lock (_lockObj)
            {
                _isTurnedOn = true;
                SetScanEnabled(_isTurnedOn);
            }
        }

        /// <summary>
        /// Disable the symbologies specified.
        /// </summary>
        /// <param name="type"></param>
        public override void DisableBarcodeType(BarcodeType type)
        {
            // Throws KeyNotFoundException for any type that has no entry in
            // ScannerParams.InnerBarcodeTypeToExternalMap.
            SetParam(ScannerParams.InnerBarcodeTypeToExternalMap[type], TURN_OFF_VALUE);
        }

        /// <summary>
        /// Enable the symbologies specified.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="enableOnlyThis">true = disable all symbologies except specified, false = enable specified and keep the others as they are</param>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            // disable all symbologies first
            if (enableOnlyThis)
                ToggleAllBarcodes(TURN_OFF_VALUE);

            // With enableOnlyThis true, only the types in ScannerParams.Barcodes are turned off
            // first; a map-only type such as Bookland keeps whatever state the service had. Each
            // step is its own broadcast. For example, enabling only Ean13 sends 23 off broadcasts
            // and then one on broadcast.
            ToggleBarcodeType(type, TURN_ON_VALUE);
        }

        public override void EnableDefaultBarcodeTypes()
        {
            // Turns on every type in ScannerParams.Barcodes, one parameter broadcast each, then
            // sets UPCA_PREFIX_PARAM to on. InitialSettings calls this on the first run.
            this.ToggleAllBarcodes(TURN_ON_VALUE);
            SetParam(UPCA_PREFIX_PARAM, TURN_ON_VALUE);
        }

        #endregion

        /// <summary>
        /// apply event handling for common application life cycle 
        /// </summary>
        protected override void OnPause()
        {
            UnRegisterBroadcastReceiver();

            // While paused the receiver is unregistered, so the service is enabled and set to
            // EMUKEY whatever _isTurnedOn holds. _isTurnedOn itself is left unchanged so OnResume
            // can restore it.
            SetScanEnabled(true);
            SetBroadcastSendMode(ScannerParams.SendMode.EMUKEY);

            base.OnPause();
        }

        protected override void OnResume()
        {
            // Registered again before the service is switched back to broadcast output.
            RegisterBroadcastReceiver();

            // Restores the state last chosen through TurnOn or TurnOff. SetScannerSettings then
            // sets the send mode back to BROADCAST and sends the broadcast action and key again.
            SetScanEnabled(_isTurnedOn);
            SetScannerSettings();

            base.OnResume();
        }

        public override void ShowSettings()
        {
            var packageMgr = _ctx.PackageManager;
            try
            {
                // Returns null when the package has no launch activity. In that case nothing is
                // shown and no fallback runs.
                var intent = packageMgr.GetLaunchIntentForPackage("com.seuic.scanner.activity");
                if (intent != null)
                {
                    intent.AddCategory(Intent.CategoryLauncher);
                    _ctx.StartActivity(intent);
                }
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException ex)
            {
                Log.Write(ex);
                // Falls back to the base settings screen only when the package lookup throws
                // NameNotFoundException.
                base.ShowSettings();
            }
        }

        private void InitialSettings()
        {
            // Runs only on the first run, from EnableFirstRunDefaults: sound on, vibration off,
            // broadcast output settings, then the default symbologies.
            SetPlaySound(true);
            SetViberate(false);
            SetScannerSettings();
            EnableDefaultBarcodeTypes();
        }

        private void SetScannerSettings()
        {
            // This method also runs on every OnResume, which is what moves the service out of the
            // EMUKEY mode set in OnPause.
            SetInterval(3000);
            SetEndChar(ScannerParams.EndChar.NONE);
            SetBroadcastSendMode(ScannerParams.SendMode.BROADCAST);
            SetBCName(BROADCAST_NAME);
            SetBCKey(BROADCAST_KEY);
        }

        private void RegisterBroadcastReceiver()
        {
            // Filters on the same action that SetBCName gives the service.
            var filter = new IntentFilter(BROADCAST_NAME);
            _ctx.RegisterReceiver(_receiver, filter);
            _isReceiverRegistered = true;
        }

        private void UnRegisterBroadcastReceiver()
        {
            if (!_isReceiverRegistered)
                return;
            _ctx.UnregisterReceiver(_receiver);
            // Cleared so that a later Dispose or OnPause returns early instead of unregistering
            // again.
            _isReceiverRegistered = false;
        }

        private void OnReceiveCallback(Context context, Intent intent)
        {
            string barcodeStr = intent.GetStringExtra(BROADCAST_KEY);
            string type = intent.GetStringExtra(BROADCAST_TYPE);

            // A type string that is unmatched or missing gives (BarcodeType)(-1). The scan is
            // still passed on to OnScan.
            BarcodeType barcodeType = ConvertReceivedBarcodeType(type);

            this.OnScan(barcodeStr, barcodeType);
        }

        private void ToggleBarcodeType(BarcodeType type, int state)
        {
            SetParam(ScannerParams.InnerBarcodeTypeToExternalMap[type], state);
        }

        /// <summary>
        /// Parameters:
        /// state = 0, disable all types;
        /// state = 1, enable all types;
        /// </summary>
        /// <param name="state"></param>
        private void ToggleAllBarcodes(int state)
        {
            // Iterates the list rather than the map, sending one parameter broadcast per type.
            foreach (var t in ScannerParams.Barcodes)
            {
                ToggleBarcodeType(t, state);
            }
        }

        private void EnableFirstRunDefaults()
        {
            try
            {
                // IsFirstRun is cleared only after InitialSettings returns. If InitialSettings
                // throws, the exception is logged, the flag stays set and the next construction
                // tries again.
                if (PreferenceUtils.Instance.IsFirstRun)
                {
                    InitialSettings();
                    PreferenceUtils.Instance.IsFirstRun = false;
                }
            }
            catch (Exception ex)
            {
                Log.Write("EnableFirstRunDefaults", ex);
            }
        }

        /// <summary>
        /// Matches the service's type strings exactly and case-sensitively: "Code128/ISBT128" gives
        /// Code128 and "EAN-13" gives Ean13. A null string falls to the default case.
        /// </summary>
        private BarcodeType ConvertReceivedBarcodeType(string type)
        {
            switch (type)
            {
                case "EAN-8":
                    return BarcodeType.Ean8;

                case "Code128/ISBT128":
                    return BarcodeType.Code128;

                case "GS1-128":
                    return BarcodeType.GS1_128;

                case "EAN-13":
                    return BarcodeType.Ean13;

                case "UPC-A":
                    return BarcodeType.UpcA;

                case "PDF417":
                    return BarcodeType.Pdf417;
                case "DataMatrix":
                    return BarcodeType.DataMatrix;
                case "QR":
                    return BarcodeType.QRCode;
                case "Code39":
                    return BarcodeType.Code39;
                case "Code93":
                    return BarcodeType.Code93;
                case "Code11":
                    return BarcodeType.Code11;
                case "MicroPDF417":
                    return BarcodeType.MicroPdf417;
                // Not mentioned barcode types - left undefined
                default:
                    return (BarcodeType)(-1);
            }
        }

        private void SetParam(int id, int value)
        {
            // Each call is one broadcast carrying the parameter number and the value as int
            // extras. No reply is awaited.
            var intent = new Intent(ACTION_SCANNER_PARAMETER_SETTINGS);
            intent.PutExtra(TYPE_PARAMETER_NUMBER, id);
            intent.PutExtra(TYPE_PARAMETER_VALUE, value);

            _ctx.SendBroadcast(intent);
        }

        private void SetPlaySound(bool enable)
        {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_PLAYSOUND, enable);
            _ctx.SendBroadcast(intent);
        }

        private void SetViberate(bool enable)
        {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_VIBERATE, enable);
            _ctx.SendBroadcast(intent);
        }

        private void SetScanEnabled(bool enabled)
        {
            var intent = new Intent(ACTION_SCANNER_ENABLED);
            intent.PutExtra(TYPE_SCAN_ENABLED, enabled);
            _ctx.SendBroadcast(intent);
        }

        private void SetInterval(int timeInterval)
        {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_INTERVAL, timeInterval);
            _ctx.SendBroadcast(intent);
        }

        private void SetEndChar(ScannerParams.EndChar key)
        {
            // The enum name is sent upper-cased. The members are already upper case, so
            // EndChar.NONE goes out as "NONE".
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_END_CHAR, key.ToString().ToUpper());
            _ctx.SendBroadcast(intent);
        }

        private void SetBroadcastSendMode(ScannerParams.SendMode key)
        {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_BARCODE_SEND_MODE, key.ToString().ToUpper());
            _ctx.SendBroadcast(intent);
        }

        private void SetBCName(string bcName)
        {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_BARCODE_BROADCAST_ACTION, bcName);
            _ctx.SendBroadcast(intent);
        }

        private void SetBCKey(string bcKey)
        {
            var intent = GetScannerSettingsIntent().PutExtra(TYPE_BARCODE_BROADCAST_KEY, bcKey);
            _ctx.SendBroadcast(intent);
        }

        /// <summary>
        /// Returns a new intent each time, so each setter broadcasts a single extra and settings
        /// never build up across calls.
        /// </summary>
        private Intent GetScannerSettingsIntent()
        {
            return new Intent(ACTION_SCANNER_APP_SETTINGS);
        }

    }
}
