/*
 * Drives a barcode scanner service through Android broadcast intents and turns the decoded results
 * it broadcasts back into scans. The constructor works out the engine model, applies first-run
 * symbologies, disables the hardware triggers, asks for broadcast output and registers a receiver.
 * Enabling the scanner turns the triggers on. Decoded intents flow through the nested receiver
 * into OnBarcode and then OnScan. Symbology changes go out in one of two intent protocols, chosen
 * by the detected engine type. Settings live in an XML file that the service writes on request;
 * the backup and default copies are plain file copies of it, and the service is asked to reload
 * after a copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Compact.API23Plus.Utils;

using Android.Content;
using Android.OS;

using AndroidX.Preference;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using Alnotor.Warehouse;

using Environment = Android.OS.Environment;

namespace Alnotor.IntegrationsLib.SmartLite
{
    public class AtolSmartLiteScanner : BarcodeScanner
    {
        /// <summary>
        /// Key codes whose trigger state is switched as a group by SetTriggerStates; a subclass can
        /// pass its own set through the protected constructor.
        /// </summary>
        private static int[] DEFAULT_TRIGGER_KEYS = new[] { 301, 133, 27, 80 };

        /// <summary>
        /// Mirrors whether the triggers were last switched on. TurnOnInternal and TurnOffInternal
        /// only send intents when this flag changes, so it must stay in step with what was sent.
        /// </summary>
        private bool _isEnabled;
        protected Context _context;
        private IntentReceiver _intentReceiver;
        private AtolSmartLiteScannerBrodcastReceiver _receiver;
        /// <summary>
        /// Picks the intent protocol used for symbology commands: the SE4710 command form or the
        /// enable/disable action form used for all other types.
        /// </summary>
        private ScannerType _scannerType;
        private int[] _triggerKeys;

        public AtolSmartLiteScanner(Context context)
            : this(context, DEFAULT_TRIGGER_KEYS)
        {
        }

        /// <summary>
        /// Fields are assigned before DetermineScannerType runs, because detection needs the
        /// context and the settings file name. The field initializer for _settingsXmlFileName runs
        /// before this body, so the value passed in here wins.
        /// </summary>
        protected AtolSmartLiteScanner(Context context, int[] triggerKeys, ScannerType? scannerType = null,
            string xmlFileName = InternalConst.XML_FILE_NAME)
        {
            _context = context;
            _settingsXmlFileName = xmlFileName;
            _triggerKeys = triggerKeys;

            // A caller-supplied type skips detection, which can block for several seconds while it
            // waits for the settings file.
            if (scannerType != null)
                _scannerType = scannerType.Value;
            else
                DetermineScannerType();

            // First-run symbologies depend on _scannerType, so this must follow detection.
            EnableFirstRunDefaults();
            _receiver = new AtolSmartLiteScannerBrodcastReceiver(this);
            _intentReceiver = new IntentReceiver(_receiver);
            // Triggers start disabled so hardware keys do not scan until TurnOnInternal is called;
            // _isEnabled is already false, which matches.
            SetTriggerStates(false);
            // Asks the service to deliver results as broadcasts, which is the only channel
            // RegisterReceiver listens on.
            SetBroadcastOutputType();
            RegisterReceiver();

            // Runs in the background because SaveSettingsToExternalStorage sleeps for 550 ms
            // before the copy.
            Task.Run(() => SaveDefaultSettings());
        }

        private Dictionary<BarcodeType, bool> _backupStates = 
            new Dictionary<BarcodeType, bool>();
        private string _settingsXmlFileName = "";

        /// <summary>
        /// Unregisters while paused; OnResume registers again, so the two calls pair up over the
        /// activity lifecycle.
        /// </summary>
        protected override void OnPause()
        {
            DeregisterRecevier();
        }

        protected override void OnResume()
        {
            RegisterReceiver();
        }

        public override bool IsTurnedOn
        {
            get { return _isEnabled; }
        }

        /// <summary>
        /// The guard keeps repeated calls from resending trigger intents.
        /// LoadSettingsFromExternalStorage relies on it by flipping the flag first to force a
        /// resend.
        /// </summary>
        protected override void TurnOnInternal()
        {
            if (_isEnabled == false)
            {
                _isEnabled = true;
                SetTriggerStates(true);
            }
        }

        protected override void TurnOffInternal()
        {
            if (_isEnabled)
            {
                SetTriggerStates(false);
                _isEnabled = false;
            }
        }

        /// <summary>
        /// Called from the nested receiver for each decoding broadcast, after any GS1 Data Matrix
        /// prefix has been stripped there.
        /// </summary>
        private void OnBarcode(string barcode, string barcodeType)
        {
            // Called before the data is checked, so it runs even for empty or null results.
            TurnOffAfterSuccessScan();
            if (!string.IsNullOrEmpty(barcode))
            {
                // Strips trailing line breaks, for example "4601234567890\r\n" becomes
                // "4601234567890". A null or empty barcode skips the cleanup and goes to OnScan
                // unchanged.
                barcode = barcode.TrimEnd(new[] { '\r', '\n' });
                // TrimStart removes every leading è, not just one. This applies to all symbology
                // names, not only the Data Matrix case handled in the receiver.
                if (barcode.StartsWith('è'))
                    barcode = barcode.TrimStart('è');
            }
            OnScan(barcode, GetBarcodeTypeFromInternal(barcodeType));
        }

        /// <summary>
        /// Virtual so subclasses can map their own symbology names. Here only the three GS1 128,
        /// EAN-128 and GS1 DataBar names map to EAN128Barcode; every other name, including null,
        /// gives None.
        /// </summary>
        protected virtual BarcodeType GetBarcodeTypeFromInternal(string value)
        {
            if (value == InternalConst.EAN128_TYPE_NAME
                || value == InternalConst.EAN128_TYPE_NAME2
                || value == InternalConst.GS1DATABAR_TYPE_NAME)
                return BarcodeType.EAN128Barcode;

            return BarcodeType.None;
        }

        /// <summary>
        /// The service is asked to write its current settings first, so the copy taken into
        /// PathConfiguration.MainPath reflects the live state. A copy failure is logged and not
        /// rethrown.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            SaveSettingsToExternalStorage();
            try
            {
                File.Copy(GetSettingsFullFileName(), GetBackupSettingsFullFileName(), true);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Does nothing when there is no backup. Otherwise it overwrites the live settings file and
        /// asks the service to reload it, which also resends the trigger state.
        /// </summary>
        public override void RestoreSymbologySettings()
        {
            try
            {
                if (File.Exists(GetBackupSettingsFullFileName()))
                {
                    File.Copy(GetBackupSettingsFullFileName(), GetSettingsFullFileName(), true);
                    LoadSettingsFromExternalStorage();
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Two code tables are in play. SE4710 codes come from InternalConstSE4710, where any value
        /// of zero or more is usable. The other table rejects values of zero or less, because 0 is
        /// the all-types code and -1 means unmapped.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (_scannerType == ScannerType.SE4710)
            {
                var symbCodeSE4710 = InternalConstSE4710.GetInternalCodeByBarcodeType(type);
                if (symbCodeSE4710 < 0) return;

                // On SE4710 each known symbology is disabled one by one, because that protocol has
                // no all-types code.
                if (enableOnlyThis)
                    SE4710SetAllStates(false);
                EnableDisableSymbologyInternal(symbCodeSE4710, true);
                return;
            }

            var symbCode = InternalConst.GetSymbologyCodeFromBarcodeType(type);
            if (symbCode <= 0) return;

            // Code 0 is Type_Code_All, so one disable intent clears every symbology before the
            // wanted one is enabled.
            if (enableOnlyThis) //убираем все - чтобы был включен только желаемый
                EnableDisableSymbologyInternal(0, false);
            // Enabling DataMatrix also enables MaxiCode. DisableBarcodeType mirrors this, so the
            // two stay switched together.
            if (type == BarcodeType.DataMatrixBarcode) //parse problem
                EnableDisableSymbologyInternal(InternalConst.GetSymbologyCodeFromBarcodeType(BarcodeType.MaxiCodeBarcode), true);
            EnableDisableSymbologyInternal(symbCode, true);
        }

        /// <summary>
        /// Works like EnableBarcodeType but without the disable-all step. An unmapped type returns
        /// without sending anything.
        /// </summary>
        public override void DisableBarcodeType(BarcodeType type)
        {
            if (_scannerType == ScannerType.SE4710)
            {
                var symbCodeSE4710 = InternalConstSE4710.GetInternalCodeByBarcodeType(type);
                if (symbCodeSE4710 < 0) return;

                EnableDisableSymbologyInternal(symbCodeSE4710, false);
                return;
            }

            var symbCode = InternalConst.GetSymbologyCodeFromBarcodeType(type);
            if (symbCode <= 0) return;

            if (type == BarcodeType.DataMatrixBarcode) //parse problem
                EnableDisableSymbologyInternal(InternalConst.GetSymbologyCodeFromBarcodeType(BarcodeType.MaxiCodeBarcode), false);
            EnableDisableSymbologyInternal(symbCode, false);
        }

        /// <summary>
        /// Replaces the live settings with the .default snapshot and asks the service to reload it.
        /// When no snapshot exists, nothing happens. Unlike the backup methods, exceptions from the
        /// copy reach the caller.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            var xmlFile = GetDefaultSettingsFullFileName();
            if (File.Exists(xmlFile))
            {
                File.Copy(xmlFile, GetSettingsFullFileName(), true);
                LoadSettingsFromExternalStorage();
            }
        }

        public override bool IsSettingsAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Virtual so a subclass can open a different settings screen; the action string is handed
        /// to StartActivityForResult in ShowSettings.
        /// </summary>
        protected virtual Intent CreateSettingsIntent()
        {
            return new Intent("xc.action.barcode_module_setting");
        }

        /// <summary>
        /// The receiver is unregistered while the external settings screen is open. The result
        /// handler registers it again, so scans are not delivered during that time.
        /// </summary>
        public override void ShowSettings()
        {
            try
            {
                var intent = CreateSettingsIntent();
                DeregisterRecevier();
                // Removing before adding keeps exactly one subscription when ShowSettings is
                // called repeatedly.
                AppPreferencesActivity.TheActivity.OnActivityResultEvent -= TheActivity_OnActivityResultEvent;
                AppPreferencesActivity.TheActivity.OnActivityResultEvent += TheActivity_OnActivityResultEvent;
                AppPreferencesActivity.TheActivity.StartActivityForResult(intent, 0);
            }
            catch (System.Exception ex)
            {
                Log.Write("ShowSettings: ", ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Whatever the user changed becomes the new default: the service writes its settings, the
        /// file is copied to .default, and that copy is written back and reloaded. The reload also
        /// resends the trigger state.
        /// </summary>
        private void TheActivity_OnActivityResultEvent(object sender, ActivityResultEventArgs e)
        {
            RegisterReceiver();
            SaveDefaultSettings();
            EnableDefaultBarcodeTypes();
        }

        public override bool ShowScanButton
        {
            get { return false; }
        }

        /// <summary>
        /// A missing "firstrun" preference reads as "", which is not "false", so the first
        /// construction applies the symbologies. The preference is then committed as "false", and
        /// later constructions skip this.
        /// </summary>
        private void EnableFirstRunDefaults()
        {
            try
            {
                var prefs = PreferenceManager.GetDefaultSharedPreferences(_context);
                if (prefs.GetString("firstrun", "") != "false")
                {
                    // EnableFirstRunSymbologies catches its own exceptions, so the flag is
                    // recorded even if the intents failed. For non-SE4710 engines nothing is sent,
                    // but the flag is still set.
                    EnableFirstRunSymbologies();
                    var editor = prefs.Edit();
                    editor.PutString("firstrun", "false");
                    editor.Commit();
                }
            }
            catch (Exception e)
            {
                Log.Write("EnableFirstRunDefaults", e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Only the SE4710 engine gets first-run settings: three symbology codes are switched on
        /// and one extra parameter is set through the same command action. The numbers are passed
        /// through as the engine expects them.
        /// </summary>
        protected virtual void EnableFirstRunSymbologies()
        {
            try
            {
                if (_scannerType == ScannerType.SE4710)
                {
                    EnableDisableSymbologyInternal(338, true);
                    EnableDisableSymbologyInternal(339, true);
                    EnableDisableSymbologyInternal(340, true);

                    var intent = new Intent();
                    intent.SetAction("com.xcheng.scanner.action.SEND_COMMAND");
                    intent.PutExtra("extra_parm", 16.ToString());
                    intent.PutExtra("extra_parm_value", "2");
                    _context.SendBroadcast(intent);
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Sends one intent per code in InternalConstSE4710.AllSymbologiesCodes, each in its own
        /// try/catch via EnableDisableSymbologyInternal.
        /// </summary>
        private void SE4710SetAllStates(bool state)
        {
            foreach (var symbology in InternalConstSE4710.AllSymbologiesCodes)
                EnableDisableSymbologyInternal(symbology, state);
        }

        //Determine the scanner model
        private void DetermineScannerType()
        {
            // SE1800 stays in effect whenever the file is missing, the key is absent, or reading
            // throws.
            _scannerType = ScannerType.SE1800; //default
            SaveSettingsToExternalStorage();

            // The first save request may not produce the file at once, so WaitForFile asks again
            // on each poll. Each round takes about 100 ms plus the 550 ms sleep in the save. With
            // a 5000 ms limit, that gives roughly eight extra requests before giving up.
            if (!WaitForFile(GetSettingsFullFileName(), 5000, SaveSettingsToExternalStorage))
            {
                Log.Write(LR.GetLog("Can't determine scanner type (no settings file). Use SE1800 by default."), Log.LogType.Error);
                return;
            }

            try
            {
                //clear data cache
                _backupStates.Clear();

                // The engine name is compared case-insensitively, so "se4710" also selects the
                // SE4710 protocol.
                if (AndroidPreferenceXmlHelper.TryGetStringValue(GetSettingsFullFileName(), InternalConst.SCANNER_ENGINE_SETTING_NAME, out var val)
                    && string.Compare(val, InternalConst.SCANNER_SE4710_NAME, true) == 0)
                {
                    _scannerType = ScannerType.SE4710;
                }
            }
            catch (Exception e)
            {
                Log.Write("DetermineScannerType", e);
            }

            Log.Write($"Detected scanner: {_scannerType}", Log.LogType.Info);
        }

        /// <summary>
        /// Polls every 100 ms and calls onIteration after each sleep. It returns true as soon as
        /// the file exists, including on the first check, and false once more than timeout
        /// milliseconds have passed. It blocks the calling thread throughout.
        /// </summary>
        private bool WaitForFile(string filename, int timeout, System.Action onIteration)
        {
            var timeHasGone = DateTime.Now;
            while (!File.Exists(filename))
            {
                if ((DateTime.Now - timeHasGone).TotalMilliseconds > timeout)
                    return false;

                Thread.Sleep(100);
                onIteration?.Invoke();
            }
            return true;
        }

        /// <summary>
        /// This is the file the scanner service reads and writes; the backup and default copies use
        /// the same name under PathConfiguration.MainPath.
        /// </summary>
        protected string GetSettingsFullFileName()
        {
            return Path.Combine(GetSettingsFileDir(), _settingsXmlFileName);
        }

        private string GetBackupSettingsFullFileName()
        {
            return Path.Combine(PathConfiguration.MainPath, _settingsXmlFileName);
        }

        private string GetDefaultSettingsFullFileName()
        {
            // The default snapshot is the same file name with ".default" appended, kept beside the
            // backup copy, for example "prefs.xml" becomes "prefs.xml.default".
            return Path.Combine(PathConfiguration.MainPath, _settingsXmlFileName + ".default");
        }

        private string GetSettingsFileDir()
        {
            //if we no have mounted sd card - use internal storage
            if (IsSdCardExist())
                return Environment.ExternalStorageDirectory.AbsolutePath;
            else
                return "/storage/emulated/0/";
        }
        
        private bool IsSdCardExist()
        {
            return Environment.ExternalStorageState == Environment.MediaMounted;
        }

        /// <summary>
        /// Captures the live settings as the default snapshot. If the service has not written the
        /// file by the time the sleep ends, no snapshot is taken and any older one stays.
        /// </summary>
        private void SaveDefaultSettings()
        {
            SaveSettingsToExternalStorage();
            var xmlFile = GetSettingsFullFileName();
            if (File.Exists(xmlFile))
                File.Copy(xmlFile, GetDefaultSettingsFullFileName(), true);
        }

        /// <summary>
        /// The broadcast gets no reply, so the fixed 550 ms sleep is the only wait before callers
        /// read or copy the file. Callers therefore must not run this on the UI thread.
        /// </summary>
        protected void SaveSettingsToExternalStorage()
        {
            try
            {
                Intent intent = new Intent();
                intent.SetAction(InternalConst.ACTION_SAVE_SETTINGS);
                _context.SendBroadcast(intent);
                Thread.Sleep(550);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// After a 200 ms wait for the service to load, the flag is inverted and the matching turn
        /// method is called. The guard in that method then sees a change and resends the trigger
        /// state. For example, when enabled, the flag becomes false and TurnOnInternal sets it back
        /// to true and enables the triggers. The visible state is unchanged, but the triggers are
        /// reapplied.
        /// </summary>
        protected void LoadSettingsFromExternalStorage()
        {
            try
            {
                Intent intent = new Intent();
                intent.SetAction(InternalConst.ACTION_LOAD_SETTINGS);
                _context.SendBroadcast(intent);
                Thread.Sleep(200);
                if (_isEnabled)
                {
                    _isEnabled = false;
                    TurnOnInternal();
                }
                else
                {
                    _isEnabled = true;
                    TurnOffInternal();
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// One broadcast per configured key code; a failure on one key is logged and does not stop
        /// the rest.
        /// </summary>
        private void SetTriggerStates(bool enabled)
        {
            foreach (var key in _triggerKeys)
                SetTriggerState(key, enabled);
        }

        /// <summary>
        /// The key code goes as an int extra and the state as a bool extra; each call is sent
        /// independently of the others.
        /// </summary>
        private void SetTriggerState(int keyCode, bool enabled)
        {
            try
            {
                Intent intent = new Intent();
                intent.SetAction(InternalConst.ACTION_CONTROL_TRIGGER);
                intent.PutExtra(InternalConst.EXTRA_SCANKEY_CODE, keyCode);
                intent.PutExtra(InternalConst.EXTRA_SCANKEY_STATE, enabled);
                _context.SendBroadcast(intent);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Selects the broadcast event mode out of the output modes listed in InternalConst.
        /// </summary>
        private void SetBroadcastOutputType()
        {
            try
            {
                Intent intent = new Intent();
                intent.SetAction(InternalConst.ACTION_CONTROL_DATA_EVENT);
                intent.PutExtra(InternalConst.EXTRA_DATA_EVENT, InternalConst.DATA_RECV_BROADCAST_EVENT);
                _context.SendBroadcast(intent);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Under SE4710 the code travels as a decimal string and the state as "1" or "0". For every
        /// other engine the action itself carries the state and the code goes as an int extra.
        /// Failures are logged, not thrown, so callers never learn a command was lost.
        /// </summary>
        private void EnableDisableSymbologyInternal(int symb, bool enabled)
        {
            try
            {
                Intent intent = new Intent();
                if (_scannerType == ScannerType.SE4710)
                {
                    intent.SetAction("com.xcheng.scanner.action.SEND_COMMAND");
                    intent.PutExtra("extra_parm", symb.ToString());
                    intent.PutExtra("extra_parm_value", enabled ? "1" : "0");
                }
                else
                {
                    intent.SetAction(enabled
                        ? InternalConst.ACTION_ENABLE_TYPE
                        : InternalConst.ACTION_DISABLE_TYPE);
                    intent.PutExtra(InternalConst.SCANTYPE, symb);
                }
                _context.SendBroadcast(intent);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// The filter admits only the decoding broadcast; OnIntentReceive checks the action again
        /// before reading extras.
        /// </summary>
        private void RegisterReceiver()
        {
            _context.SafeRegisterReceiver(_intentReceiver, new IntentFilter(InternalConst.SCAN_DECODING_BROADCAST), true);
        }

        /// <summary>
        /// Exceptions are swallowed because unregistering a receiver that is not registered throws
        /// on Android. OnPause and ShowSettings can both reach this without a matching
        /// registration.
        /// </summary>
        private void DeregisterRecevier()
        {
            try
            {
                _context.UnregisterReceiver(_intentReceiver);
            }
            catch { }
        }

        /// <summary>
        /// Adapts intent callbacks to the owning scanner. It holds a reference to the scanner and
        /// forwards the data and symbology name to the private OnBarcode.
        /// </summary>
        private class AtolSmartLiteScannerBrodcastReceiver : IIntentReceiverCallback
        {
            private AtolSmartLiteScanner _scanner;

            public AtolSmartLiteScannerBrodcastReceiver(AtolSmartLiteScanner scanner)
            {
                _scanner = scanner;
            }

            public void OnIntentReceive(Context context, Intent intent)
            {
                // Both extras are read as strings; the symbology name is later mapped by
                // GetBarcodeTypeFromInternal.
                if (InternalConst.SCAN_DECODING_BROADCAST == intent.Action)
                {
                    string decodingData = intent.GetStringExtra(InternalConst.SCAN_DECODING_DATA);
                    string barcodeType = intent.GetStringExtra(InternalConst.SCAN_SYMBOLOGY_TYPE);
                    //According to Atol's engineers msg for Xing Cheng SL30 and S30 devices:
                    //"...after turning on the GS1 DataMatrix barcode, there appears an extra character è. In the previous version of software,
                    //the symbology was incorrectly identified as QR barcodes, however now the symbology is correctly identified as GS1 DataMatrix."
                    if (barcodeType.Equals("GS1 Data Matrix"))
                        if (decodingData.StartsWith("è"))
                            decodingData = decodingData.Substring(1);
                    // A single leading è has been removed here for Data Matrix results. OnBarcode
                    // then removes any further leading è characters for all symbologies.
                    _scanner.OnBarcode(decodingData, barcodeType);
                }
            }
        }
    }

    /// <summary>
    /// String and numeric keys for the scanner service's intents, extras and settings file, plus
    /// the table that maps its symbology codes to BarcodeType.
    /// </summary>
    internal static class InternalConst
    {
        /// <summary>
        /// Compared case-insensitively with the scanner_engine value from the settings file to
        /// choose the SE4710 protocol.
        /// </summary>
        public const string SCANNER_SE4710_NAME = "SE4710";
        public const string SCANNER_ENGINE_SETTING_NAME = "scanner_engine";
        public const string ACTION_SAVE_SETTINGS = "com.xcheng.scanner.action.SAVE_SETTINGS";
        public const string ACTION_LOAD_SETTINGS = "com.xcheng.scanner.action.LOAD_SETTINGS";
        /// <summary>
        /// These three symbology names are the only ones GetBarcodeTypeFromInternal turns into
        /// EAN128Barcode.
        /// </summary>
        public const string EAN128_TYPE_NAME = "GS1 128";
        public const string EAN128_TYPE_NAME2 = "EAN-128";
        public const string GS1DATABAR_TYPE_NAME = "GS1 DataBar";

        public const string EXTRA_SCANKEY_CODE = "extra_scankey_code";
        public const string EXTRA_SCANKEY_STATE = "extra_scankey_STATUS";

        public const string EXTRA_DATA_EVENT = "extra_data_event";

        public const string ACTION_CONTROL_DATA_EVENT = "com.xcheng.scanner.action.CONTROL_DATA_EVENT";

        public const string ACTION_CONTROL_TRIGGER = "com.xcheng.scanner.action.ACTION_CONTROL_SCANKEY";
        public const string ACTION_OPEN_SCAN = "com.xcheng.scanner.action.OPEN_SCAN_BROADCAST";
        public const string ACTION_CLOSE_SCAN = "com.xcheng.scanner.action.CLOSE_SCAN_BROADCAST";
        public const string SCANKEY = "scankey";

        public const string ACTION_ENABLE_TYPE = "com.xcheng.scanner.action.ENABLE_SCANTYPE_BROADCAST";
        public const string ACTION_DISABLE_TYPE = "com.xcheng.scanner.action.DISABLE_SCANTYPE_BROADCAST";
        public const string SCANTYPE = "scantype";

        /// <summary>
        /// Output modes for the data event extra; only the broadcast mode is sent by this class.
        /// </summary>
        public const string DATA_RECV_NONE = "NONE";
        public const string DATA_RECV_BROADCAST_EVENT = "BROADCAST_EVENT";
        public const string DATA_RECV_KEYBOARD_EVENT = "KEYBOARD_EVENT";
        public const string DATA_RECV_KEYBOARD_BROADCAST_EVENT = "KEYBOARD/BORADCAST";

        /// <summary>
        /// Codes run contiguously from 0 to 34, and MAX_TYPE equals the count of 35. Code 0
        /// addresses every symbology at once in the enable/disable actions.
        /// </summary>
        public const int Type_Code_All = 0;
        public const int Type_Aztec_Code = 1;
        public const int Type_China_Post = 2;
        public const int Type_Codabar = 3;
        public const int Type_Codablock_A = 4;
        public const int Type_Codablock_F = 5;
        public const int Type_Code_11 = 6;
        public const int Type_Code_39 = 7;
        public const int Type_Code_93 = 8;
        public const int Type_Code_128 = 9;
        public const int Type_Data_Matrix = 10;
        public const int Type_EAN_JAN_8 = 11;
        public const int Type_EAN_JAN_13 = 12;
        public const int Type_GS1_128 = 13;
        public const int Type_GS1_Composite = 14;
        public const int Type_GS1_DataBar_Expanded = 15;
        public const int Type_GS1_DataBar_Limited = 16;
        public const int Type_GS1_DataBar_Omnidiretional = 17;
        public const int Type_Han_Xin = 18;
        public const int Type_Interleaved_2_5 = 19;
        public const int Type_Korea_Post = 20;
        public const int Type_Matrix_2_5 = 21;
        public const int Type_MaxiCode = 22;
        public const int Type_MSI_Plessey = 23;
        public const int Type_Micro_PDF417 = 24;
        public const int Type_NEC_2_5 = 25;
        public const int Type_PDF417 = 26;
        public const int Type_QR_Code = 27;
        public const int Type_Straight_2_5 = 28;
        public const int Type_Straight_2_5_IATA = 29;
        public const int Type_Telepen = 30;
        public const int Type_TCIF_Linked_Code_39 = 31;
        public const int Type_Trioptic_Code = 32;
        public const int Type_UPC_A = 33;
        public const int Type_UPC_E0 = 34;
        public const int MAX_TYPE = 35;

        /// <summary>
        /// Each KEY_SP_n pairs with the Type_ code n; SP_KEYS keeps that order, so a code can index
        /// it directly.
        /// </summary>
        public const string KEY_SP_0 = "all_type";
        public const string KEY_SP_1 = "aztec_code";
        public const string KEY_SP_2 = "china_post";
        public const string KEY_SP_3 = "codabar";
        public const string KEY_SP_4 = "codablock_A";
        public const string KEY_SP_5 = "codablock_F";
        public const string KEY_SP_6 = "code11";
        public const string KEY_SP_7 = "code39";
        public const string KEY_SP_8 = "code93";
        public const string KEY_SP_9 = "code128";
        public const string KEY_SP_10 = "data_matrix";
        public const string KEY_SP_11 = "ean_jan8";
        public const string KEY_SP_12 = "ean_jan13";
        public const string KEY_SP_13 = "gs1_128";
        public const string KEY_SP_14 = "gs1_composite";
        public const string KEY_SP_15 = "gs1_expanded";
        public const string KEY_SP_16 = "gs1_limited";
        public const string KEY_SP_17 = "gs1_omnidiretional";
        public const string KEY_SP_18 = "han_xin";
        public const string KEY_SP_19 = "interleaved_25";
        public const string KEY_SP_20 = "korea_post";
        public const string KEY_SP_21 = "matrix_25";
        public const string KEY_SP_22 = "maxicode";
        public const string KEY_SP_23 = "msi_plessey";
        public const string KEY_SP_24 = "micro_pdf417";
        public const string KEY_SP_25 = "nec_25";
        public const string KEY_SP_26 = "pdf417";
        public const string KEY_SP_27 = "qr_code";
        public const string KEY_SP_28 = "straight_25";
        public const string KEY_SP_29 = "straight_25_iata";
        public const string KEY_SP_30 = "telepen";
        public const string KEY_SP_31 = "tcif_linked_code39";
        public const string KEY_SP_32 = "trioptic";
        public const string KEY_SP_33 = "upc_A";
        public const string KEY_SP_34 = "upc_E0";

        public const string SCAN_DECODING_BROADCAST = "com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST";
        public const string SCAN_DECODING_DATA = "EXTRA_BARCODE_DECODING_DATA";
        public const string SCAN_SYMBOLOGY_TYPE = "EXTRA_BARCODE_DECODING_SYMBOLE";
        public const string ACTION_NAME_KEY = "pref_action_name";
        public const string BARCODE_DATA_KEY = "pref_barcode_data";
        public const string SYMBOLOGY_TYPE_KEY = "pref_symbology_type";

        /// <summary>
        /// Default file name for the settings file; subclasses can pass another through the
        /// protected constructor.
        /// </summary>
        public const string XML_FILE_NAME = "com.xcheng.scanner_preferences.xml";

        /// <summary>
        /// 35 entries indexed by symbology code, from all_type at 0 to upc_E0 at 34.
        /// </summary>
        public static string[] SP_KEYS = new string[]
        {
            KEY_SP_0,KEY_SP_1,KEY_SP_2,KEY_SP_3,KEY_SP_4,KEY_SP_5,KEY_SP_6,KEY_SP_7,KEY_SP_8,KEY_SP_9,
            KEY_SP_10,KEY_SP_11,KEY_SP_12,KEY_SP_13,KEY_SP_14,KEY_SP_15,KEY_SP_16,KEY_SP_17,KEY_SP_18,KEY_SP_19,
            KEY_SP_20,KEY_SP_21,KEY_SP_22,KEY_SP_23,KEY_SP_24,KEY_SP_25,KEY_SP_26,KEY_SP_27,KEY_SP_28,KEY_SP_29,
            KEY_SP_30,KEY_SP_31,KEY_SP_32,KEY_SP_33,KEY_SP_34
        };

        /// <summary>
        /// Codes with no match, including Type_Code_All and MAX_TYPE, return None. Codablock A and
        /// Codablock F both map to Code16KBarcode.
        /// </summary>
        public static BarcodeType GetTypeFromTypeCode(int symbologyCodeType)
        {
            switch (symbologyCodeType)
            {
                case Type_Aztec_Code:
                    return BarcodeType.AztecBarcode;
                case Type_China_Post:
                    return BarcodeType.ChinaPostBarcode;
                case Type_Codabar:
                    return BarcodeType.CodabarBarcode;
                case Type_Codablock_A:
                    return BarcodeType.Code16KBarcode;
                case Type_Codablock_F:
                    return BarcodeType.Code16KBarcode;
                case Type_Code_128:
                    return BarcodeType.Code128Barcode;
                case Type_Code_39:
                    return BarcodeType.Code39Barcode;
                case Type_Code_93:
                    return BarcodeType.Code93Barcode;
                case Type_Code_11:
                    return BarcodeType.Code11Barcode;
                case Type_GS1_Composite:
                    return BarcodeType.Code3Of9CheckDigitBarcode;
                case Type_Data_Matrix:
                    return BarcodeType.DataMatrixBarcode;
                case Type_GS1_128:
                    return BarcodeType.EAN128Barcode;
                case Type_EAN_JAN_8:
                    return BarcodeType.EAN8Barcode;
                case Type_EAN_JAN_13:
                    return BarcodeType.EAN13Barcode;
                case Type_GS1_DataBar_Expanded:
                    return BarcodeType.GS1DataBarExpandedBarcode;
                case Type_GS1_DataBar_Limited:
                    return BarcodeType.GS1DataBarTruncatedBarcode;
                case Type_GS1_DataBar_Omnidiretional:
                    return BarcodeType.GS1DataBarOmnidirectionalBarcode;
                case Type_Han_Xin:
                    return BarcodeType.HanXinBarcode;
                case Type_Interleaved_2_5:
                    return BarcodeType.Interleaved2of5Barcode;
                case Type_PDF417:
                    return BarcodeType.PDF417Barcode;
                case Type_Matrix_2_5:
                    return BarcodeType.Matrix2of5Barcode;
                case Type_MaxiCode:
                    return BarcodeType.MaxiCodeBarcode;
                case Type_MSI_Plessey:
                    return BarcodeType.MSIPlesseyBarcode;
                case Type_Micro_PDF417:
                    return BarcodeType.MicroPDF417Barcode;
                case Type_Korea_Post:
                    return BarcodeType.KoreaPost13Barcode;
                case Type_QR_Code:
                    return BarcodeType.QRCodeBarcode;
                case Type_Straight_2_5:
                    return BarcodeType.IndustrialStraightBarcode;
                case Type_Straight_2_5_IATA:
                    return BarcodeType.IATA25Barcode;
                case Type_NEC_2_5:
                    return BarcodeType.NEC25Barcode;
                case Type_Telepen:
                    return BarcodeType.TelepenBarcode;
                case Type_Trioptic_Code:
                    return BarcodeType.TrioptBarcode;
                case Type_UPC_A:
                    return BarcodeType.UPCABarcode;
                case Type_UPC_E0:
                    return BarcodeType.UPCE0Barcode;
            }
            return BarcodeType.None;
        }

        /// <summary>
        /// The reverse of GetTypeFromTypeCode. Code16KBarcode resolves to Codablock A only, so a
        /// round trip from Codablock F comes back as A. Unmapped types return -1, which the enable
        /// and disable methods treat as no-op.
        /// </summary>
        public static int GetSymbologyCodeFromBarcodeType(BarcodeType btype)
        {
            switch (btype)
            {
                case BarcodeType.AztecBarcode:
                    return Type_Aztec_Code;
                case BarcodeType.ChinaPostBarcode:
                    return Type_China_Post;
                case BarcodeType.CodabarBarcode:
                    return Type_Codabar;
                case BarcodeType.Code16KBarcode:
                    return Type_Codablock_A;
                case BarcodeType.Code128Barcode:
                    return Type_Code_128;
                case BarcodeType.Code39Barcode:
                    return Type_Code_39;
                case BarcodeType.Code93Barcode:
                    return Type_Code_93;
                case BarcodeType.Code11Barcode:
                    return Type_Code_11;
                case BarcodeType.Code3Of9CheckDigitBarcode:
                    return Type_GS1_Composite;
                case BarcodeType.DataMatrixBarcode:
                    return Type_Data_Matrix;
                case BarcodeType.EAN128Barcode:
                    return Type_GS1_128;
                case BarcodeType.EAN8Barcode:
                    return Type_EAN_JAN_8;
                case BarcodeType.EAN13Barcode:
                    return Type_EAN_JAN_13;
                case BarcodeType.GS1DataBarExpandedBarcode:
                    return Type_GS1_DataBar_Expanded;
                case BarcodeType.GS1DataBarTruncatedBarcode:
                    return Type_GS1_DataBar_Limited;
                case BarcodeType.GS1DataBarOmnidirectionalBarcode:
                    return Type_GS1_DataBar_Omnidiretional;
                case BarcodeType.HanXinBarcode:
                    return Type_Han_Xin;
                case BarcodeType.Interleaved2of5Barcode:
                    return Type_Interleaved_2_5;
                case BarcodeType.PDF417Barcode:
                    return Type_PDF417;
                case BarcodeType.Matrix2of5Barcode:
                    return Type_Matrix_2_5;
                case BarcodeType.MaxiCodeBarcode:
                    return Type_MaxiCode;
                case BarcodeType.MSIPlesseyBarcode:
                    return Type_MSI_Plessey;
                case BarcodeType.MicroPDF417Barcode:
                    return Type_Micro_PDF417;
                case BarcodeType.KoreaPost13Barcode:
                    return Type_Korea_Post;
                case BarcodeType.QRCodeBarcode:
                    return Type_QR_Code;
                case BarcodeType.IndustrialStraightBarcode:
                    return Type_Straight_2_5;
                case BarcodeType.IATA25Barcode:
                    return Type_Straight_2_5_IATA;
                case BarcodeType.NEC25Barcode:
                    return Type_NEC_2_5;
                case BarcodeType.TelepenBarcode:
                    return Type_Telepen;
                case BarcodeType.TrioptBarcode:
                    return Type_Trioptic_Code;
                case BarcodeType.UPCABarcode:
                    return Type_UPC_A;
                case BarcodeType.UPCE0Barcode:
                    return Type_UPC_E0;
            }
            // -1 can never be a valid code because the codes start at 0; callers test with <= 0,
            // which also excludes the all-types code.
            return -1;
        }
    }
}
