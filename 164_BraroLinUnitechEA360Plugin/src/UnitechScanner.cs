/*
 * Drives the device's built-in scan service through broadcasts. Initialization reads the scanner
 * model from a system property and, the first time only, snapshots the service's settings into
 * shared preferences. It then registers for the scan result broadcast and queues a setup intent;
 * termination queues an intent that restores the snapshot. Every trigger and symbology change goes
 * through BroadcastQueue, so the service handles them one at a time. Scan results are mapped to
 * library barcode types, the trigger is switched off, and the data is passed on through OnScan.
 */
using Android.Content;
using Android.Provider;
using Alnotor;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Remote;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraroLin.UnitechEA360Plugin
{
    public class UnitechScanner : RemoteBarcodeScannerBase
    {
        /// <summary>
        /// Shared preferences file that keeps the service's original settings across process
        /// restarts.
        /// </summary>
        const string PreferencesName = "UnitechEA360Plugin";

        /// <summary>
        /// Actions of the scan result broadcast and of the setup intent. The setting names below
        /// serve as setup intent extras and as Settings.Global keys.
        /// </summary>
        const string BarcodeReceivedBroadcast = "techain.intent.action.DISPLAY_SCAN_RESULT";
        const string SetParametersIntent = "techain.intent.action.SETUP_PARAMETERS";

        const string EnableParameter = "enable_disable";
        const string ScanModeParameter = "scan_mode";
        const string ScanWedgeParameter = "send_to_focus";
        const string EndCharParameter = "result_end_char";
        const string EndCharEnter = "enter";
        const string EndCharNull = "null";

        /// <summary>
        /// Preference flag marking a stored snapshot. It is set at the first initialization and
        /// cleared when termination restores the settings.
        /// </summary>
        const string InitializedProperty = "Initialized";

        /// <summary>
        /// Scan mode sent at setup: the 2D value for 2D models, the 1D value otherwise.
        /// </summary>
        const int TriggerScanMode2D = 1;
        const int TriggerScanMode1D = 0;

        /// <summary>
        /// Trigger state the host sees through IsTurnedOn. It can change before initialization and
        /// is then carried by the setup intent.
        /// </summary>
        private bool _triggerEnabled;
        private bool _initialized;

        private ScannerType _scannerType;

        private int _triggerScanMode;

        private bool _is2D;

        /// <summary>
        /// In-memory symbology snapshot taken by BackupSymbologySettings; it is null until then and
        /// never persisted.
        /// </summary>
        private Dictionary<string, bool> _symbologyBackup = null;

        public override bool IsTurnedOn { get { return _triggerEnabled; } }

        public override bool IsSettingsAvailable { get { return true; } }

        /// <summary>
        /// Maps the decode_type text of a scan result to a library barcode type; unlisted texts
        /// become Unknown.
        /// </summary>
        private Dictionary<string, BarcodeType> _decodeTypeToBarcodeType;

        /// <summary>
        /// Maps library barcode types to setting names, used both to read Settings.Global and as
        /// setup intent extras. Types absent here cannot be enabled or disabled.
        /// </summary>
        private Dictionary<BarcodeType, string> _barcodeTypeToSymbologyName;

        /// <summary>
        /// _symbologyNames holds each setting name once and drives every read or bulk change of
        /// symbology state.
        /// </summary>
        private BarcodeType[] _barcodeTypes;

        private string[] _symbologyNames;

        public UnitechScanner(Context context)
            : base(context)
        {
            Log.Write("UnitechEA360Plugin scanner started.");

            _decodeTypeToBarcodeType = new Dictionary<string, BarcodeType>();
            _decodeTypeToBarcodeType["EAN\"UCC Composite"] = BarcodeType.GS1Composite;
            _decodeTypeToBarcodeType["Codabar"] = BarcodeType.CodabarNW7;
            _decodeTypeToBarcodeType["Codebar"] = BarcodeType.CodabarNW7;
            _decodeTypeToBarcodeType["Code 128"] = BarcodeType.Code128GS1128;
            _decodeTypeToBarcodeType["Code 32 Pharmaceutical(PARAF)"] = BarcodeType.Code32;
            _decodeTypeToBarcodeType["Code 39"] = BarcodeType.Code39;
            _decodeTypeToBarcodeType["Code 93 and 93i"] = BarcodeType.Code93;
            _decodeTypeToBarcodeType["Data Matrix"] = BarcodeType.DataMatrix;
            _decodeTypeToBarcodeType["UCC/EAN-128"] = BarcodeType.GS1128;
            _decodeTypeToBarcodeType["EAN-13"] = BarcodeType.EAN13;
            _decodeTypeToBarcodeType["EAN-8"] = BarcodeType.EAN8;
            _decodeTypeToBarcodeType["Interleaved 2 of 5"] = BarcodeType.Interleaved25;
            _decodeTypeToBarcodeType["MicroPDF417"] = BarcodeType.MicroPdf;
            _decodeTypeToBarcodeType["MSI"] = BarcodeType.MSICheckCharacter;
            _decodeTypeToBarcodeType["PDF417"] = BarcodeType.PDF417;
            _decodeTypeToBarcodeType["QR Code"] = BarcodeType.QRCode;
            _decodeTypeToBarcodeType["Straight 2 of 5 IATA(two-bar start/stop)"] = BarcodeType.Straight25;
            _decodeTypeToBarcodeType["UPC-A"] = BarcodeType.UPCA;
            _decodeTypeToBarcodeType["UPC-E"] = BarcodeType.UPCE;

            _barcodeTypeToSymbologyName = new Dictionary<BarcodeType, string>();
            _barcodeTypeToSymbologyName[BarcodeType.DataMatrix] = "sym_DataMatrix";
            _barcodeTypeToSymbologyName[BarcodeType.Aztec] = "sym_Aztec";
            _barcodeTypeToSymbologyName[BarcodeType.CodabarNW7] = "sym_Codebar";
            _barcodeTypeToSymbologyName[BarcodeType.Code11] = "sym_Code11";
            _barcodeTypeToSymbologyName[BarcodeType.Code32] = "sym_Code32";
            _barcodeTypeToSymbologyName[BarcodeType.Code39] = "sym_Code39";
            _barcodeTypeToSymbologyName[BarcodeType.Code93] = "sym_Code93";
            _barcodeTypeToSymbologyName[BarcodeType.Code128GS1128] = "sym_Code128";
            _barcodeTypeToSymbologyName[BarcodeType.DataMatrix] = "sym_DataMatrix";
            _barcodeTypeToSymbologyName[BarcodeType.EAN8] = "sym_EAN8";
            _barcodeTypeToSymbologyName[BarcodeType.EAN13] = "sym_EAN13";
            _barcodeTypeToSymbologyName[BarcodeType.GS1128] = "sym_GS1128";
            _barcodeTypeToSymbologyName[BarcodeType.IATA25] = "sym_IATA25";
            _barcodeTypeToSymbologyName[BarcodeType.Interleaved25] = "sym_INT25";
            _barcodeTypeToSymbologyName[BarcodeType.Matrix25] = "sym_Matrix25";
            _barcodeTypeToSymbologyName[BarcodeType.MaxiCode] = "sym_Maxicode";
            _barcodeTypeToSymbologyName[BarcodeType.MicroPdf] = "sym_MicroPDF";
            _barcodeTypeToSymbologyName[BarcodeType.MSICheckCharacter] = "sym_MSI";
            _barcodeTypeToSymbologyName[BarcodeType.PDF417] = "sym_PDF417";
            _barcodeTypeToSymbologyName[BarcodeType.QRCode] = "sym_QR";
            _barcodeTypeToSymbologyName[BarcodeType.GS1Composite] = "sym_GS1Databar";
            _barcodeTypeToSymbologyName[BarcodeType.Straight25] = "sym_STRT25";
            _barcodeTypeToSymbologyName[BarcodeType.Telepen] = "sym_Telepen";
            _barcodeTypeToSymbologyName[BarcodeType.Trioptic] = "sym_Trioptic";
            _barcodeTypeToSymbologyName[BarcodeType.UPCA] = "sym_UPCA";
            _barcodeTypeToSymbologyName[BarcodeType.UPCE] = "sym_UPCE";
            _barcodeTypeToSymbologyName[BarcodeType.MicroQR] = "sym_MicroQR";
            _barcodeTypeToSymbologyName[BarcodeType.Bookland] = "sym_BOOKLAND";
            _barcodeTypeToSymbologyName[BarcodeType.Discrete25] = "sym_DISCRETE25";

            _barcodeTypes = _barcodeTypeToSymbologyName.Keys.ToArray();
            _symbologyNames = _barcodeTypeToSymbologyName.Values.Distinct().ToArray();
        }

        public override void Initialize()
        {
            SafeInitialize();
        }

        /// <summary>
        /// Does nothing once initialized. A failure is logged rather than thrown, so _initialized
        /// stays false and a later call tries again.
        /// </summary>
        private void SafeInitialize()
        {
            if (!_initialized)
            {
                try
                {
                    InitializeInternal();
                }
                catch (Exception ex)
                {
                    Log.Write("InitializeInternal exception", ex);
                }
            }
        }

        private void SafeDeinitialize()
        {
            if (_initialized)
            {
                try
                {
                    TerminateInternal();
                }
                catch (Exception ex)
                {
                    Log.Write("TerminateInternal exception", ex);
                }
            }
        }

        /// <summary>
        /// Disposal restores the service settings before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            SafeDeinitialize();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Errors from the trigger change are logged, not thrown to the host.
        /// </summary>
        public override void TurnOn()
        {
            try
            {
                EnableTrigger(true);
            }
            catch (Exception ex)
            {
                Log.Write("EnableTrigger exception", ex);
            }
        }

        public override void TurnOff()
        {
            try
            {
                EnableTrigger(false);
            }
            catch (Exception ex)
            {
                Log.Write("EnableTrigger exception", ex);
            }
        }

        /// <summary>
        /// Captures the live Settings.Global values, not the values the plugin last sent.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            _symbologyBackup = GetCurrentSymbologiesState();
        }

        /// <summary>
        /// A non-empty backup is resent. Without one, the stored snapshot is applied instead, and
        /// nothing is sent when no snapshot exists.
        /// </summary>
        public override void RestoreSymbologySettings()
        {
            if (_symbologyBackup != null && _symbologyBackup.Any())
            {
                ApplySymbologiesState(_symbologyBackup);
            }
            else
            {
                EnableDefaultBarcodeTypes();
            }
        }

        /// <summary>
        /// Turns only this type off and leaves the others as they are.
        /// </summary>
        public override void DisableBarcodeType(BarcodeType type)
        {
            EnableBarcodeType(type, false, false);
        }

        /// <summary>
        /// With enableOnlyThis, every other known setting name is sent as false.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            EnableBarcodeType(type, true, enableOnlyThis);
        }

        public override void EnableDefaultBarcodeTypes()
        {
            var defaults = GetDefaultSymbologiesState();
            ApplySymbologiesState(defaults);
        }

        /// <summary>
        /// Opens the scan service app's launcher screen. If that package is absent, the launch
        /// intent is null and nothing happens.
        /// </summary>
        public override void ShowSettings()
        {
            var intent = context.PackageManager.GetLaunchIntentForPackage("com.techain.scanservice");
            if (intent != null)
            {
                context.StartActivity(intent);
            }
        }

        /// <summary>
        /// The queue must be started before the setup intent is queued, because BroadcastQueue
        /// drops requests while stopped. _initialized is set last, so a failure anywhere above
        /// leaves the scanner uninitialized.
        /// </summary>
        private void InitializeInternal()
        {
            // Reads the persist.sys.scanner.id property by reflection on
            // android.os.SystemProperties.getInt, which returns 0 when the property is absent.
            var systemPropertiesClass = Java.Lang.Class.ForName("android.os.SystemProperties");
            var getIntMethod = systemPropertiesClass.GetMethod("getInt",
                                    new[] { Java.Lang.Class.FromType(typeof(Java.Lang.String)), Java.Lang.Integer.Type });

            _scannerType = (ScannerType)(int)getIntMethod.Invoke(null, "persist.sys.scanner.id", 0);

            // Only the three 2D models set _is2D. The value 0 and any unlisted id fall to default
            // and count as 1D; for example, 31 gives the 1D scan mode.
            switch (_scannerType)
            {
                case ScannerType.Zebra2D:
                case ScannerType.Honeywell2D:
                case ScannerType.Dyna2D:
                    _is2D = true;
                    break;
                case ScannerType.Minder1D:
                case ScannerType.Zebra1D:
                default:
                    _is2D = false;
                    break;
            }

            if (_is2D)
            {
                _triggerScanMode = TriggerScanMode2D;
            }
            else
            {
                _triggerScanMode = TriggerScanMode1D;
            }

            // Current service settings, with these values when a key is absent: enabled, the
            // model's scan mode, the enter end character and sending to focus on.
            var enableDisableValue = Settings.Global.GetInt(context.ContentResolver, EnableParameter, 1) != 0;
            var currentScanModeValue = Settings.Global.GetInt(context.ContentResolver, ScanModeParameter, _triggerScanMode);
            var resultEndingCharValue = Settings.Global.GetString(context.ContentResolver, EndCharParameter) ?? EndCharEnter;
            var scanWedgeValue = Settings.Global.GetInt(context.ContentResolver, ScanWedgeParameter, 1) != 0;

            var prefs = context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
            var initialized = prefs.GetBoolean(InitializedProperty, false);
            // The snapshot is taken only when none is stored. A repeated initialization without
            // termination, such as in a new process, would otherwise read back the plugin's own
            // values and lose the originals.
            if (!initialized)
            {
                var editor = prefs.Edit();
                editor.Clear();
                editor.PutBoolean(EnableParameter, enableDisableValue);
                editor.PutInt(ScanModeParameter, currentScanModeValue);
                editor.PutString(EndCharParameter, resultEndingCharValue);
                editor.PutBoolean(ScanWedgeParameter, scanWedgeValue);
                editor.PutBoolean(InitializedProperty, true);

                // Symbology states are stored under their setting names, which
                // GetDefaultSymbologiesState later reads back.
                var currentBarcodesState = GetCurrentSymbologiesState();
                foreach (var x in currentBarcodesState)
                {
                    editor.PutBoolean(x.Key, x.Value);
                }

                editor.Apply();
            }

            BroadcastQueue.BroadcastReceived += OnBroadcastReceived;
            BroadcastQueue.StartBroadcastQueueAndRegisterReceiver(new IntentFilter(BarcodeReceivedBroadcast));

            // The setup intent carries the current trigger state and the model's scan mode. It
            // also sets the end character to the null setting and turns off sending to the focused
            // view.
            var enableIntent = new Intent(SetParametersIntent);
            enableIntent.PutExtra(EnableParameter, _triggerEnabled);
            enableIntent.PutExtra(ScanModeParameter, _triggerScanMode);
            enableIntent.PutExtra(EndCharParameter, EndCharNull);
            enableIntent.PutExtra(ScanWedgeParameter, false);

            // Keyed by method name, so a newer setup request replaces one still waiting in the
            // queue.
            BroadcastQueue.QueueBroadcast(enableIntent, nameof(InitializeInternal));

            _initialized = true;
        }

        /// <summary>
        /// Queues an intent restoring the stored settings, then stops the queue. The stop waits
        /// until that intent is answered or times out, so the intent still reaches the service.
        /// </summary>
        private void TerminateInternal()
        {
            if (!_initialized)
            {
                return;
            }

            var disableIntent = new Intent(SetParametersIntent);

            var prefs = context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
            var initialized = prefs.GetBoolean(InitializedProperty, false);
            if (initialized)
            {
                // Defaults for missing keys match those used when the snapshot was taken: enabled,
                // the model's scan mode, enter, and sending to focus on.
                var enableDisableValue = prefs.GetBoolean(EnableParameter, true);
                var currentScanModeValue = prefs.GetInt(ScanModeParameter, _triggerScanMode);
                var resultEndingCharValue = prefs.GetString(EndCharParameter, EndCharEnter);
                var scanWedgeValue = prefs.GetBoolean(ScanWedgeParameter, true);

                disableIntent.PutExtra(EnableParameter, enableDisableValue);
                disableIntent.PutExtra(ScanModeParameter, currentScanModeValue);
                disableIntent.PutExtra(EndCharParameter, resultEndingCharValue);
                disableIntent.PutExtra(ScanWedgeParameter, scanWedgeValue);

                // Clearing the snapshot lets the next initialization take a fresh one.
                var editor = prefs.Edit();
                editor.Clear();
                editor.PutBoolean(InitializedProperty, false);
                editor.Apply();
            }

            // QueueBroadcast must come before the stop, since the queue rejects requests once
            // stopped.
            BroadcastQueue.QueueBroadcast(disableIntent, nameof(TerminateInternal));
            BroadcastQueue.StopBroadcastQueueAndUnregisterReceiver();
            // Replies still arriving are consumed by the queue, but scan results no longer reach
            // this scanner.
            BroadcastQueue.BroadcastReceived -= OnBroadcastReceived;

            _initialized = false;
        }

        /// <summary>
        /// Repeated calls with the same state send nothing. Before initialization only the field
        /// changes, and the setup intent sends it later.
        /// </summary>
        private void EnableTrigger(bool enable)
        {
            if (enable == _triggerEnabled)
            {
                return;
            }

            _triggerEnabled = enable;

            if (_initialized)
            {
                var enableIntent = new Intent(SetParametersIntent);
                enableIntent.PutExtra(EnableParameter, _triggerEnabled);

                // A newer trigger change replaces one still waiting. For example, TurnOn then
                // TurnOff while another broadcast is in flight sends only the off request.
                BroadcastQueue.QueueBroadcast(enableIntent, nameof(EnableTrigger));
            }
        }

        /// <summary>
        /// Reads each setting name from Settings.Global; a missing key counts as enabled because
        /// the default is 1.
        /// </summary>
        private Dictionary<string, bool> GetCurrentSymbologiesState()
        {
            var symbologies = new Dictionary<string, bool>();

            foreach (var symbologyName in _symbologyNames)
            {
                var isEnabled = Settings.Global.GetInt(context.ContentResolver, symbologyName, 1) != 0;
                symbologies.Add(symbologyName, isEnabled);
            }

            return symbologies;
        }

        /// <summary>
        /// Returns null when no snapshot is stored; ApplySymbologiesState treats null as nothing to
        /// send.
        /// </summary>
        private Dictionary<string, bool> GetDefaultSymbologiesState()
        {
            Dictionary<string, bool> symbologies;
            var prefs = context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
            if (prefs.GetBoolean(InitializedProperty, false))
            {
                symbologies = GetDefaultSymbologiesState(prefs);
            }
            else
            {
                symbologies = null;
            }

            return symbologies;
        }

        /// <summary>
        /// Only names present in the snapshot are returned, so the result can be empty, and the
        /// default value passed is never used.
        /// </summary>
        private Dictionary<string, bool> GetDefaultSymbologiesState(ISharedPreferences prefs)
        {
            var symbologies = new Dictionary<string, bool>();

            foreach (var symbologyName in _symbologyNames)
            {
                if (prefs.Contains(symbologyName))
                {
                    bool isEnabled = prefs.GetBoolean(symbologyName, defValue: true);
                    symbologies[symbologyName] = isEnabled;
                }
            }

            return symbologies;
        }

        /// <summary>
        /// Sends one setup intent with a boolean extra per setting name; null or empty input queues
        /// nothing. All symbology changes share one queue key, so a newer change replaces one not
        /// yet sent.
        /// </summary>
        private void ApplySymbologiesState(IDictionary<string, bool> symbologies)
        {
            if (symbologies != null && symbologies.Any())
            {
                var enableIntent = new Intent(SetParametersIntent);
                ApplySymbologiesState(symbologies, enableIntent);

                BroadcastQueue.QueueBroadcast(enableIntent, nameof(EnableBarcodeType));
            }
        }

        private void ApplySymbologiesState(IDictionary<string, bool> symbologies, Intent intent)
        {
            if (symbologies != null && symbologies.Any())
            {
                foreach (var s in symbologies)
                {
                    intent.PutExtra(s.Key, s.Value);
                }
            }
        }

        /// <summary>
        /// For example, enabling QRCode with disableOthers sends sym_QR as true and every other
        /// name as false. A type with no setting name sends nothing.
        /// </summary>
        private void EnableBarcodeType(BarcodeType type, bool enable, bool disableOthers)
        {
            string symbologyName;
            if (_barcodeTypeToSymbologyName.TryGetValue(type, out symbologyName))
            {
                var symbologies = new Dictionary<string, bool>();
                symbologies[symbologyName] = enable;
                if (disableOthers)
                {
                    foreach (var x in _symbologyNames.Where(x => x != symbologyName))
                    {
                        symbologies[x] = false;
                    }
                }
                ApplySymbologiesState(symbologies);
            }
        }

        /// <summary>
        /// Handles scan results. Empty data is ignored, and a missing or unlisted decode type
        /// becomes Unknown; for example, "EAN-13" maps to EAN13 and "Aztec" to Unknown.
        /// </summary>
        private void OnBroadcastReceived(object sender, BroadcastReceivedEventArgs args)
        {
            if (args.Intent.Action == BarcodeReceivedBroadcast)
            {
                var codeData = args.Intent.GetStringExtra("decode_data");
                var decodeType = args.Intent.GetStringExtra("decode_type");
                if (string.IsNullOrEmpty(codeData))
                {
                    return;
                }

                BarcodeType barcodeType;
                if (decodeType == null || !_decodeTypeToBarcodeType.TryGetValue(decodeType, out barcodeType))
                {
                    barcodeType = BarcodeType.Unknown;
                }

                // The trigger is switched off before the result is reported, so the host must turn
                // it on again for the next scan.
                TurnOff();
                OnScan(codeData, barcodeType);
            }
        }

        /// <summary>
        /// Reports success even when initialization failed, since errors are only logged.
        /// </summary>
        public override bool ConnectToDecoder()
        {
            SafeInitialize();
            return true;
        }

        public override bool DisconnectFromDecoder()
        {
            SafeDeinitialize();
            return true;
        }
    }

    /// <summary>
    /// Values of the scanner id system property; unlisted values, including the absent default 0,
    /// are treated as 1D.
    /// </summary>
    internal enum ScannerType
    {
        Zebra2D = 1,
        Honeywell2D = 2,
        Dyna2D = 3,
        Minder1D = 30,
        Zebra1D = 31
    }
}
