/*
 * Drives a barcode scanner service on Android through broadcast intents and files. It sends
 * intents to toggle trigger keys, select symbologies, and save or load the service's settings.
 * Decoded barcodes arrive through a nested BroadcastReceiver that forwards them to OnBarcode and
 * from there to the base class's OnScan. The constructor fixes the scanner type first, because
 * detection reads the settings XML the service writes and every later symbology command depends on
 * that type. Backups and defaults are plain copies of that XML kept under
 * PathConfiguration.MainPath. Several calls block the calling thread with Thread.Sleep while the
 * service acts.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using Android.Content;
using Android.OS;
using AndroidX.Preference;
using Alnotor.Barcoding;
using Alnotor.Compact.Core.SmartLite;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.Compact.Core.SmartLite
{
    public class AtolSmartLiteScanner : BarcodeScanner
    {
        /// <summary>
        /// Mirrors whether the triggers were last enabled. TurnOnInternal and TurnOffInternal
        /// return early when it already matches, so the same trigger broadcast is not sent twice in
        /// a row.
        /// </summary>
        private bool _isEnabled = false;

        protected Context _context;

        /// <summary>
        /// Created once in the constructor, then registered and unregistered around pause, resume
        /// and the settings screen.
        /// </summary>
        private AtolSmartLiteScannerBrodcastReceiver _receiver;

        private System.Collections.Generic.Dictionary<BarcodeType, bool> _backupStates =
            new System.Collections.Generic.Dictionary<BarcodeType, bool>();

        /// <summary>
        /// SE4710 selects the parameter-command protocol for symbologies. Any other value uses the
        /// enable/disable-type broadcasts with InternalConst codes.
        /// </summary>
        private ScannerType _scannerType;

        /// <summary>
        /// Key codes whose trigger state SetTriggerStates broadcasts, one intent per code.
        /// </summary>
        private int[] _triggerKeys;

        private static int[] DEFAULT_TRIGGER_KEYS = { 301, 133, 27, 80 };

        /// <summary>
        /// One name shared by the live settings file, its backup copy and its .default copy; only
        /// their directory and suffix differ.
        /// </summary>
        private string _settingsXmlFileName = "";

        /// <summary>
        /// Uses the four default trigger keys and leaves the engine type to DetermineScannerType.
        /// </summary>
        public AtolSmartLiteScanner(Context context)
            : this(context, DEFAULT_TRIGGER_KEYS, null, "com.xcheng.scanner_preferences.xml")
        {
        }

        /// <summary>
        /// Subclasses can pass their own keys and a fixed engine type. A fixed type skips detection
        /// and its wait of up to five seconds. They can also pass another settings file name.
        /// </summary>
        protected AtolSmartLiteScanner(Context context, int[] triggerKeys, ScannerType? scannerType = null, 
            string xmlFileName = "com.xcheng.scanner_preferences.xml")
        {
            this._context = context;
            this._settingsXmlFileName = xmlFileName;
            this._triggerKeys = triggerKeys;

            if (scannerType != null)
                this._scannerType = scannerType.Value;
            else
                DetermineScannerType();

            // Must come after type detection, since the first-run symbologies are only sent for
            // SE4710.
            this.EnableFirstRunDefaults();

            // Created before any registration so RegisterReceiver has an instance to pass.
            this._receiver = new AtolSmartLiteScannerBrodcastReceiver(this);

            // Triggers start disabled to agree with _isEnabled being false.
            this.SetTriggerStates(false);
            // Asks the service to deliver decoded data as broadcasts, the channel the receiver
            // listens on.
            this.SetBroadcastOutputType();
            this.RegisterReceiver();

            // Snapshots the service's current settings as the .default copy that
            // EnableDefaultBarcodeTypes later restores.
            this.SaveDefaultSettings();
        }

        /// <summary>
        /// While paused the receiver is unregistered, so decode broadcasts sent then are not
        /// delivered here.
        /// </summary>
        protected override void OnPause()
        {
            this.DeregisterRecevier();
        }

        protected override void OnResume()
        {
            this.RegisterReceiver();
        }

        public override bool IsTurnedOn
        {
            get { return this._isEnabled; }
        }

        protected override void TurnOnInternal()
        {
            if (this._isEnabled)
                return;

            this._isEnabled = true;
            this.SetTriggerStates(true);
        }

        protected override void TurnOffInternal()
        {
            if (!this._isEnabled)
                return;

            this.SetTriggerStates(false);
            this._isEnabled = false;
        }

        /// <summary>
        /// Cleaning only happens for a non-empty barcode; null or empty values reach OnScan
        /// unchanged.
        /// </summary>
        private void OnBarcode(string barcode, string barcodeType)
        {
            this.TurnOffAfterSuccessScan();

            if (!String.IsNullOrEmpty(barcode))
            {
                // Example: "èè0123\r\n" becomes "0123". Trailing CR and LF go first, then
                // TrimStart removes every leading è, not just one.
                barcode = barcode.TrimEnd('\r', '\n');
                if (barcode.StartsWith('è'))
                    barcode = barcode.TrimStart('è');
            }

            this.OnScan(barcode, this.GetBarcodeTypeFromInternal(barcodeType));
        }

        /// <summary>
        /// Only the three GS1 name strings are recognised, and they map to EAN128. Every other name
        /// gives NONE. Subclasses can override this.
        /// </summary>
        protected virtual BarcodeType GetBarcodeTypeFromInternal(string value)
        {
            if (value == InternalConst.EAN128_TYPE_NAME || value == InternalConst.EAN128_TYPE_NAME2
                || value == InternalConst.GS1DATABAR_TYPE_NAME)
                return BarcodeType.EAN128;

            return BarcodeType.NONE;
        }

        /// <summary>
        /// Asks the service to write its current settings first so the copied file is current. A
        /// failed copy is only logged.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            this.SaveSettingsToExternalStorage();

            try
            {
                File.Copy(this.GetSettingsFullFileName(), this.GetBackupSettingsFullFileName(), true);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Does nothing when no backup exists. After copying it back, the service is told to reload
        /// it, which also re-sends the trigger state.
        /// </summary>
        public override void RestoreSymbologySettings()
        {
            try
            {
                if (File.Exists(this.GetBackupSettingsFullFileName()))
                {
                    File.Copy(this.GetBackupSettingsFullFileName(), this.GetSettingsFullFileName(), true);
                    this.LoadSettingsFromExternalStorage();
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            // SE4710 codes come from InternalConstSE4710, where a negative result means the call
            // is ignored.
            if (this._scannerType == ScannerType.SE4710)
            {
                int code = InternalConstSE4710.GetInternalCodeByBarcodeType(type);
                if (code < 0)
                    return;

                // Sends a disable for every SE4710 symbology, one broadcast each, before enabling
                // the requested one.
                if (enableOnlyThis)
                    SE4710SetAllStates(false);

                this.EnableDisableSymbologyInternal(code, true);
            }
            else
            {
                // A result of zero or below is ignored. -1 means unmapped, and 0 is Type_Code_All,
                // which addresses every symbology at once.
                int code = InternalConst.GetSymbologyCodeFromBarcodeType(type);
                if (code <= 0)
                    return;

                if (enableOnlyThis)
                {
                    // Code 0 (Type_Code_All) disables every symbology in one broadcast.
                    this.EnableDisableSymbologyInternal(InternalConst.Type_Code_All, false);
                }

                // DATAMATRIX also toggles the code mapped from ME2D, which
                // GetSymbologyCodeFromBarcodeType gives as Type_MaxiCode (0x16).
                // DisableBarcodeType does the same when disabling.
                if (type == BarcodeType.DATAMATRIX)
                {
                    this.EnableDisableSymbologyInternal(InternalConst.GetSymbologyCodeFromBarcodeType(BarcodeType.ME2D), true);
                }

                this.EnableDisableSymbologyInternal(code, true);
            }
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            if (this._scannerType == ScannerType.SE4710)
            {
                int code = InternalConstSE4710.GetInternalCodeByBarcodeType(type);
                if (code < 0)
                    return;

                this.EnableDisableSymbologyInternal(code, false);
            }
            else
            {
                int code = InternalConst.GetSymbologyCodeFromBarcodeType(type);
                if (code <= 0)
                    return;

                if (type == BarcodeType.DATAMATRIX)
                {
                    this.EnableDisableSymbologyInternal(InternalConst.GetSymbologyCodeFromBarcodeType(BarcodeType.ME2D), false);
                }
                this.EnableDisableSymbologyInternal(code, false);
            }
        }

        /// <summary>
        /// Restores the snapshot SaveDefaultSettings made, or does nothing without it. This method
        /// has no try block, so an exception from File.Copy reaches the caller.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            string filePath = this.GetDefaultSettingsFullFileName();
            if (File.Exists(filePath))
            {
                File.Copy(filePath, this.GetSettingsFullFileName(), true);
                this.LoadSettingsFromExternalStorage();
            }
        }

        public override bool IsSettingsAvailable
        {
            get
            {
                return true;
            }
        }

        protected virtual Intent CreateSettingsIntent()
        {
            return new Intent("xc.action.barcode_module_setting");
        }

        /// <summary>
        /// The receiver stays unregistered while the settings activity is in front. The handler is
        /// removed before it is added, so repeated calls leave a single subscription.
        /// </summary>
        public override void ShowSettings()
        {
            Intent intent = this.CreateSettingsIntent();
            this.DeregisterRecevier();

            AppPreferencesActivity.TheActivity.OnActivityResultEvent -= TheActivity_OnActivityResultEvent;
            AppPreferencesActivity.TheActivity.OnActivityResultEvent += TheActivity_OnActivityResultEvent;
            ((Android.App.Activity)AppPreferencesActivity.TheActivity).StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// Runs when the settings activity returns. It re-registers the receiver, takes the
        /// settings just edited as the new default snapshot, then reloads them through
        /// EnableDefaultBarcodeTypes.
        /// </summary>
        private void TheActivity_OnActivityResultEvent(object sender, ActivityResultEventArgs e)
        {
            this.RegisterReceiver();

            this.SaveDefaultSettings();
            this.EnableDefaultBarcodeTypes();
        }

        public override bool ShowScanButton
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Any stored value other than "false", including the empty default on a fresh install,
        /// sends the first-run symbologies. An exception before Commit is logged at Info level and
        /// leaves the flag unwritten, so the step runs again on the next construction.
        /// </summary>
        private void EnableFirstRunDefaults()
        {
            try
            {
                var sp = PreferenceManager.GetDefaultSharedPreferences(this._context);

                if (sp.GetString("firstrun", "") == "false")
                    return;

                this.EnableFirstRunSymbologies();

                var editor = sp.Edit();
                editor.PutString("firstrun", "false");
                editor.Commit();
            }
            catch (Exception e)
            {
                Log.Write("EnableFirstRunDefaults", e, Log.LogType.Info);
            }
        }

        /// <summary>
        /// Only SE4710 gets first-run commands. Parameters 338, 339 and 340 are set to "1" through
        /// the same command action EnableDisableSymbologyInternal uses, and parameter 16 is set to
        /// "2". Other engines get nothing here.
        /// </summary>
        protected virtual void EnableFirstRunSymbologies()
        {
            try
            {
                if (this._scannerType == ScannerType.SE4710)
                {
                    EnableDisableSymbologyInternal(338, true);
                    EnableDisableSymbologyInternal(339, true);
                    EnableDisableSymbologyInternal(340, true);

                    Intent i = new Intent();
                    i.SetAction("com.xcheng.scanner.action.SEND_COMMAND");
                    i.PutExtra("extra_parm", 16.ToString());
                    i.PutExtra("extra_parm_value", "2");
                    this._context.SendBroadcast(i);
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Sends one command per code in InternalConstSE4710.AllSymbologiesCodes.
        /// </summary>
        private void SE4710SetAllStates(bool state)
        {
            foreach (var key in InternalConstSE4710.AllSymbologiesCodes)
            {
                this.EnableDisableSymbologyInternal(key, state);
            }
        }

        /// <summary>
        /// Falls back to SE1800 unless the saved settings XML holds a string element named
        /// scanner_engine whose text is SE4710; both comparisons ignore case. The type stays SE1800
        /// if the file is still missing after the wait or cannot be parsed.
        /// </summary>
        private void DetermineScannerType()
        {
            this._scannerType = ScannerType.SE1800;

            this.SaveSettingsToExternalStorage();
            // Each poll re-sends the save request, which itself sleeps 550 ms. One loop therefore
            // takes about 650 ms, and the 5000 ms limit allows roughly eight attempts.
            if (!this.WaitForFile(this.GetSettingsFullFileName(), 5000, this.SaveSettingsToExternalStorage))
            {
                Log.Write(LR.GetLog("Can't determine scanner type (no settings file). Use SE1800 by default."), Log.LogType.Info);
                return;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load(this.GetSettingsFullFileName());
                var x = doc.SelectNodes("//string");

                this._backupStates.Clear();

                foreach (XmlNode node in x)
                {
                    if (String.Compare(node.Attributes["name"].Value, InternalConst.SCANNER_ENGINE_SETTING_NAME, true) == 0)
                    {
                        if (String.Compare(node.InnerText, InternalConst.SCANNER_SE4710_NAME, true) == 0)
                        {
                            this._scannerType = ScannerType.SE4710;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("DetermineScannerType", e);
            }

            Log.Write("Обнаружен сканер: " + this._scannerType.ToString(), Log.LogType.Debug);
        }

        /// <summary>
        /// Polls every 100 ms on the calling thread. The file check comes before the timeout check,
        /// so a file found on the last pass still counts. onIteration runs after each sleep and may
        /// be null.
        /// </summary>
        private bool WaitForFile(string filename, int timeout, Action onIteration)
        {
            DateTime start = DateTime.Now;
            while (true)
            {
                if (File.Exists(filename))
                    return true;

                if ((DateTime.Now - start).TotalMilliseconds > timeout)
                    return false;

                Thread.Sleep(100);

                onIteration?.Invoke();
            }
        }

        /// <summary>
        /// The live file the service reads and writes, under external storage.
        /// </summary>
        protected string GetSettingsFullFileName()
        {
            return Path.Combine(this.GetSettingsFileDir(), this._settingsXmlFileName);
        }

        /// <summary>
        /// Backup and default copies live under PathConfiguration.MainPath, not beside the live
        /// file.
        /// </summary>
        private string GetBackupSettingsFullFileName()
        {
            return Path.Combine(PathConfiguration.MainPath, this._settingsXmlFileName);
        }

        private string GetDefaultSettingsFullFileName()
        {
            return Path.Combine(PathConfiguration.MainPath, this._settingsXmlFileName + ".default");
        }

        /// <summary>
        /// Mounted external storage gives its reported path; otherwise a fixed primary storage path
        /// is used.
        /// </summary>
        private string GetSettingsFileDir()
        {
            if (this.IsSdCardExist())
                return Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;

            return "/storage/emulated/0/";
        }

        private bool IsSdCardExist()
        {
            String state = Android.OS.Environment.ExternalStorageState;
            if (state == Android.OS.Environment.MediaMounted)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns without copying when the service has not produced the file. An existing .default
        /// copy is overwritten.
        /// </summary>
        private void SaveDefaultSettings()
        {
            this.SaveSettingsToExternalStorage();

            string filePath = this.GetSettingsFullFileName();
            if (!File.Exists(filePath))
                return;

            File.Copy(filePath, this.GetDefaultSettingsFullFileName(), true);
        }

        /// <summary>
        /// Nothing confirms the write, so the 550 ms sleep is the only time the service gets before
        /// callers read or copy the file.
        /// </summary>
        protected void SaveSettingsToExternalStorage()
        {
            try
            {
                Intent i = new Intent();
                i.SetAction(InternalConst.ACTION_SAVE_SETTINGS);
                this._context.SendBroadcast(i);
                Thread.Sleep(550);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// After the 200 ms pause, _isEnabled is flipped so the guarded TurnOnInternal or
        /// TurnOffInternal does not return early. Example: when on, the flag is set false;
        /// TurnOnInternal sees false, sets it true and re-sends enable for every trigger. The
        /// trigger state is thus sent again after each reload.
        /// </summary>
        protected void LoadSettingsFromExternalStorage()
        {
            try
            {
                Intent i = new Intent();
                i.SetAction(InternalConst.ACTION_LOAD_SETTINGS);
                this._context.SendBroadcast(i);
                Thread.Sleep(200);

                if (this._isEnabled)
                {
                    this._isEnabled = false;
                    this.TurnOnInternal();
                }
                else
                {
                    this._isEnabled = true;
                    this.TurnOffInternal();
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        private void SetTriggerStates(bool enabled)
        {
            foreach (int trigger in this._triggerKeys)
                this.SetTriggerState(trigger, enabled);
        }

        private void SetTriggerState(int keyCode, bool enabled)
        {
            try
            {
                Intent i = new Intent();
                i.SetAction(InternalConst.ACTION_CONTROL_TRIGGER);
                i.PutExtra(InternalConst.EXTRA_SCANKEY_CODE, keyCode);
                i.PutExtra(InternalConst.EXTRA_SCANKEY_STATE, enabled);
                this._context.SendBroadcast(i);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        private void SetBroadcastOutputType()
        {
            try
            {
                Intent i = new Intent();
                i.SetAction(InternalConst.ACTION_CONTROL_DATA_EVENT);
                i.PutExtra(InternalConst.EXTRA_DATA_EVENT, InternalConst.DATA_RECV_BROADCAST_EVENT);
                this._context.SendBroadcast(i);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// SE4710 takes a generic command with the code as parameter number and "1" or "0" as
        /// value. Other engines get separate enable and disable actions, with the InternalConst
        /// code as an int extra.
        /// </summary>
        private void EnableDisableSymbologyInternal(int symb, bool enabled)
        {
            try
            {
                Intent i = new Intent();

                if (this._scannerType == ScannerType.SE4710)
                {
                    i.SetAction("com.xcheng.scanner.action.SEND_COMMAND");
                    i.PutExtra("extra_parm", symb.ToString());
                    i.PutExtra("extra_parm_value", enabled ? "1" : "0");
                }
                else
                {
                    if (enabled)
                        i.SetAction(InternalConst.ACTION_ENABLE_TYPE);
                    else
                        i.SetAction(InternalConst.ACTION_DISABLE_TYPE);

                    i.PutExtra(InternalConst.SCANTYPE, symb);
                }

                this._context.SendBroadcast(i);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Listens only for the decode action; OnReceive checks the action again.
        /// </summary>
        private void RegisterReceiver()
        {
            this._context.RegisterReceiver(this._receiver, new IntentFilter(InternalConst.SCAN_DECODING_BROADCAST));
        }

        /// <summary>
        /// Unregistering a receiver that is not registered throws on Android, so errors are
        /// swallowed. This lets OnPause follow ShowSettings without an exception.
        /// </summary>
        private void DeregisterRecevier()
        {
            try
            {
                this._context.UnregisterReceiver(this._receiver);
            }
            catch { }
        }
        /// <summary>
        /// Forwards decode broadcasts to the scanner that created it, which it holds for its whole
        /// life.
        /// </summary>
        private class AtolSmartLiteScannerBrodcastReceiver : BroadcastReceiver
        {
            private AtolSmartLiteScanner _scanner;

            public AtolSmartLiteScannerBrodcastReceiver(AtolSmartLiteScanner scanner)
            {
                this._scanner = scanner;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                if (InternalConst.SCAN_DECODING_BROADCAST == intent.Action)
                {
                    string barcode = intent.GetStringExtra(InternalConst.SCAN_DECODING_DATA);
                    string barcodeType = intent.GetStringExtra(InternalConst.SCAN_SYMBOLOGY_TYPE);

                    Log.Write("1 OnReceive barcode: " + barcode + ", barcodeType: " + barcodeType, Log.LogType.Info);

                    // For GS1 Data Matrix one leading è is removed here; OnBarcode then strips any
                    // that remain.
                    if (barcodeType.Equals("GS1 Data Matrix"))
                    {
                        if (barcode.StartsWith("è"))
                            barcode = barcode.Substring(1);
                    }

                    Log.Write("2 OnReceive barcode: " + barcode + ", barcodeType: " + barcodeType, Log.LogType.Info);

                    this._scanner.OnBarcode(barcode, barcodeType);
                }
            }
        }
    }
}
