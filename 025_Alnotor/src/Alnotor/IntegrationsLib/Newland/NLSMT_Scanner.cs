/*
 * Drives a Newland barcode scanner through broadcast intents and keeps the enabled barcode types
 * in shared preferences. The constructor registers a settings receiver, initialises the vendor
 * API, loads saved types (or defaults and first-run tweaks on the very first run), then calls
 * OnResume. OnResume registers the scan-result receiver, resets the device config, pushes every
 * stored type back to the hardware and restores the on/off state that OnPause saved. A trigger key
 * press starts a read; the result broadcast arrives in OnIntentReceive, which turns the scanner
 * off while it hands the barcode to OnScan on a worker task. Settings edited in the settings
 * activity come back as a serialized broadcast, update the dictionary and are saved again.
 */
namespace Alnotor.IntegrationsLib.Newland
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Android.Content;
    using Android.Views;

    using Alnotor.Barcoding;
    using Alnotor.Barcoding.Preference;
    using Alnotor.Compact.API23Plus.Utils;
    using Alnotor.IntegrationsLib.Newland.NewlandApi;
    using Alnotor.Warehouse.Compact;
    using Alnotor.Warehouse.Compact.Preferences;


    public class NLSMT_Scanner : BarcodeScanner, IIntentReceiverCallback
    {
        #region Protected fields
        // ReSharper disable InconsistentNaming
        protected IntentReceiver _scanDataIntentReceiver;
        /// <summary>
        /// Both receivers call back into this object through IIntentReceiverCallback, so
        /// OnIntentReceive tells their broadcasts apart by action.
        /// </summary>
        protected IntentReceiver _settingsIntentReceiver;
        protected IntentFilter _scanDataIntentFilter;
        protected IntentFilter _settingsIntentFilter;

        /// <summary>
        /// These flags guard register and unregister, so that OnResume and OnPause can be called
        /// repeatedly without registering a receiver twice or unregistering one that is not
        /// registered.
        /// </summary>
        protected volatile bool _isRegisteredScanDataReceiver;
        protected volatile bool _isRegisteredSettingsReceiver;

        /// <summary>
        /// The flags are volatile because broadcast callbacks, key handlers and the Task.Run worker
        /// in ReceiveScan all read and write them. _reading is true from a trigger key down until
        /// key up, a delivered result, or a turn-off.
        /// </summary>
        protected volatile bool _turnedOn;
        protected volatile bool _reading;
        /// <summary>
        /// OnPause stores IsTurnedOn here and OnResume restores it. It starts false, so the
        /// OnResume call in the constructor ends with the scanner turned off.
        /// </summary>
        protected volatile bool _savedStateOn;
        /// <summary>
        /// Defaults used whenever no usable saved settings exist: 18 types enabled and 10 disabled.
        /// </summary>
        protected Dictionary<BarcodeType, bool> _defSettings;

        // ReSharper restore InconsistentNaming
        protected ConcurrentDictionary<BarcodeType, bool> _settings;
        /// <summary>
        /// A scan starts only for key codes in this list; other keys are ignored by the global key
        /// handlers.
        /// </summary>
        protected List<Keycode> _triggerKeys;
        #endregion

        #region Private fields
        private Context _context;
        #endregion

        /// <summary>
        /// Raised by ReceiveSettings and handled by OnSettingsReceived, which InitDevice
        /// subscribes.
        /// </summary>
        private event EventHandler<ScannerSettings> SettingsReceived;

        #region constants
        // ReSharper disable InconsistentNaming
        private const string SCAN_STATUS_EXTRA = "SCAN_STATE";
        private const string FAILED_SCAN_STATUS_MESSAGE = "Barcode not found or scan failed";
        private const string SCAN_BARCODE1_EXTRA = "SCAN_BARCODE1";
        private const string SCAN_BARCODE2_EXTRA = "SCAN_BARCODE2";
        private const string SCAN_BARCODE_TYPE_EXTRA = "SCAN_BARCODE_TYPE";
        private const string SCAN_STATUS_OK = "ok";
        private const string GET_SCAN_RESULT_DATA_EXCEPTION_MESSAGE = "Error getting the scan result data";
        private const string SCAN_PROCESS_EXCEPTION_MESSAGE = "Error processing scan result";
        private const string SCANNER_SET_SETTING = "com.alnotor.SCANNER_SET_SETTINGS";
        private const string SCANNER_RESULT = "nlscan.action.SCANNER_RESULT";
        // ReSharper restore InconsistentNaming
        #endregion

        public NLSMT_Scanner(Context context)
        {
            _defSettings = new Dictionary<BarcodeType, bool>
                               {
                                   { BarcodeType.CODE128, true },
                                   { BarcodeType.EAN128, true },
                                   { BarcodeType.GS1DataBar, true },
                                   { BarcodeType.AIM_128, true },
                                   { BarcodeType.EAN8, true },
                                   { BarcodeType.EAN13, true },
                                   { BarcodeType.ISSN, true },
                                   { BarcodeType.EAN_13_ISBN, true },
                                   { BarcodeType.UPCE, true },
                                   { BarcodeType.UpcA, true },
                                   { BarcodeType.Interleaved25, true },
                                   { BarcodeType.ITF6, true },
                                   { BarcodeType.ITF14, true },
                                   { BarcodeType.ITF_Industrial, true },
                                   { BarcodeType.Standart25, true },
                                   { BarcodeType.CODE39, true },
                                   { BarcodeType.CODABAR, true },
                                   { BarcodeType.CODE93, true },
                                   { BarcodeType.CODE11, false },
                                   { BarcodeType.BPO_Poleesie, false },
                                   { BarcodeType.MSI_PLESSEY, false },
                                   { BarcodeType.PDF417, false },
                                   { BarcodeType.QR, false },
                                   { BarcodeType.DATAMATRICS, false },
                                   { BarcodeType.ChineseSensibleCode, false },
                                   { BarcodeType.Aztec, false },
                                   { BarcodeType.MicroPDF417, false },
                                   { BarcodeType.MicroQR, false }
                               };

            _settings = new ConcurrentDictionary<BarcodeType, bool>();

            _triggerKeys = new List<Keycode> { Keycode.TvNetwork, Keycode.TvAntennaCable, Keycode.TvSatelliteService, Keycode.TvInputHdmi1 };

            _context = context;
            // The settings receiver is registered before the try block, so it stays registered
            // even if device initialisation below throws.
            _settingsIntentReceiver = new IntentReceiver((IIntentReceiverCallback)this);
            _settingsIntentFilter = new IntentFilter(SCANNER_SET_SETTING);
            _context.SafeRegisterReceiver(_settingsIntentReceiver, _settingsIntentFilter, true);
            _isRegisteredSettingsReceiver = true;

            NewlandApi.NewlandApi.Init(context);

            try
            {
                InitDevice();
                // On the first run the barcode types are applied and the DataMatrix, encoding and
                // EAN-8 options are set once, then the flag is cleared so later runs only reload
                // saved types.
                if (PreferenceUtils.Instance.IsFirstRun)
                {
                    EnableFirstRunBarcodeTypes();
                    EnableDataMatrixInverse();
                    ScannerConfig.ScanEncoding.Value = ScannerConfig.EnumEncoding.GBK;
                    ConfigEAN8();
                    PreferenceUtils.Instance.IsFirstRun = false;
                }
                else
                {
                    FillSettings();
                }

                // OnResume calls ScannerConfig.SetDefaultConfig and then ApplySettings, so the
                // stored barcode types are written to the device again after the defaults.
                OnResume();
            }
            catch (Exception ex)
            {
                Log.Write("Newland NLS_MTScanner initialization error", ex, Log.LogType.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                TurnOn();

                // Each receiver is unregistered only while its flag says it is registered, and the
                // flag is cleared afterwards.
                if (_scanDataIntentReceiver != null)
                {
                    if (_isRegisteredScanDataReceiver)
                    {
                        _context.UnregisterReceiver(_scanDataIntentReceiver);
                        _isRegisteredScanDataReceiver = false;
                    }
                }

                if (_settingsIntentReceiver != null)
                {
                    if (_isRegisteredSettingsReceiver)
                    {
                        _context.UnregisterReceiver(_settingsIntentReceiver);
                        _isRegisteredSettingsReceiver = false;
                    }
                }

                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                Alnotor.Warehouse.Compact.Log.Write("Dispose exception", e, Alnotor.Warehouse.Compact.Log.LogType.Error);
            }

            base.Dispose(disposing);
        }

        public override bool IsSettingsAvailable
        {
            get
            {
                return true;
            }
        }

        public override bool IsTurnedOn
        {
            get { return _turnedOn; }
        }

        public override void ShowSettings()
        {
            try
            {
                // Reloads the dictionary first so the screen shows the saved state; each entry
                // becomes an on/off switch keyed by the enum name.
                FillSettings();
                var settings = new ScannerSettings();

                foreach (var s in _settings)
                {
                    settings.Add(new SwitchTypeScannerSetting(s.Key.ToString(), s.Value));
                }

                var serializedString = ScannerSettingsSerializer.Serialize(settings);


                var intent = new Intent(_context, typeof(BarcodePreferenceActivity.SettingsActivity));
                // The serialized settings travel under the "xml" extra, the same key
                // ReceiveSettings reads from incoming settings broadcasts.
                intent.PutExtra("xml", serializedString);
                intent.SetFlags(ActivityFlags.PreviousIsTop);
                intent.SetFlags(ActivityFlags.NewTask);
                _context.StartActivity(intent);
            }
            catch (Exception e)
            {
                // If building or starting the activity fails, the base settings screen is shown
                // instead.
                base.ShowSettings();
                Warehouse.Compact.Log.Write("Show settings error ", e, Warehouse.Compact.Log.LogType.Error);
            }
        }

        protected override void OnResume()
        {
            try
            {
                // Registration happens before the config reset, and the types are applied after
                // it, so the reset does not leave the device with defaults in place of the stored
                // types.
                RegisterScanDataReceiverIfNeeded();
                ScannerConfig.SetDefaultConfig();
                ApplySettings();

                // Restores the state captured by OnPause.
                if (_savedStateOn)
                {
                    TurnOn();
                }
                else
                {
                    TurnOff();
                }
            }
            catch (Exception e)
            {
                Alnotor.Warehouse.Compact.Log.Write(e);
            }
        }

        protected override void OnPause()
        {
            try
            {
                // The result receiver is removed while paused and OnResume adds it back. The
                // current on/off state is saved before the scanner is handed back to key handling.
                UnregisterScanDataReceiverIfNeeded();
                ScannerConfig.ScanMode.Value = ScannerConfig.EnumScanMode.SimulateKeyboard;
                _savedStateOn = IsTurnedOn;
                ScannerConfig.ToggleTriggerKeysBinding(true);
            }
            catch (Exception ex) 
            {
                Alnotor.Warehouse.Compact.Log.Write(ex);
            }
        }

        protected override void TurnOnInternal()
        {
            TurnSwitch(true);
        }

        protected override void TurnOffInternal()
        {
            TurnSwitch(false);
        }

        /// <summary>
        /// Turning on only sets the flag; a read starts later, on a trigger key press. Turning off
        /// while a read is running also stops that read, so no result arrives after the turn-off.
        /// </summary>
        public void TurnSwitch(bool state)
        {
            if (!state && _reading)
            {
                NewlandApi.NewlandApi.StopScan();
                _reading = false;
            }

            _turnedOn = state;
        }

        private void EnableFirstRunBarcodeTypes()
        {
            // FillSettings loads saved types or falls back to defaults, and ApplySettings writes
            // them to the hardware.
            FillSettings();
            ApplySettings();
        }

        private void EnableDataMatrixInverse()
        {
            try
            {
                // Sets DataMatrix inverse decoding to both.
                SymbologiesConfig.DataMatrix.Invers.Value = SymbologyParameter.InverseCodes.Both;
            }
            catch (Exception e)
            {
                Alnotor.Warehouse.Compact.Log.Write("Error while enable data matrix inverse setting", e, Alnotor.Warehouse.Compact.Log.LogType.Error);
            }
        }

        private void ConfigEAN8()
        {
            // по умолчанию мы запрещаем печатать штрихкод EAN8 приводимый к EAN13   и запрещаем расширение ean8 до ean13
            try
            {
                SymbologiesConfig.EAN8.ConvertToEan13.Value = OffOn.Disable;
                SymbologiesConfig.EAN8.ZeroExtend.Value = OffOn.Disable;
            }
            catch (Exception e)
            {
                Alnotor.Warehouse.Compact.Log.Write("Error while enable data matrix inverse setting", e, Alnotor.Warehouse.Compact.Log.LogType.Error);
            }
        }

        /// <summary>
        /// With enableOnlyThis, every symbology is first disabled. For example,
        /// EnableBarcodeType(QR, true) disables all listed types, sets every stored entry to false,
        /// then enables QR alone.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (enableOnlyThis)
            {
                DisableAllBarcodeTypes();
            }

            SetBarcodeType(type, true);
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            SetBarcodeType(type, false);
        }

        public void SetBarcodeType(BarcodeType type, bool enable)
        {
            // Types without a Newland parameter are logged and skipped, and _settings is left
            // unchanged for them.
            SymbologyParameter param = NewlandApi.NewlandApi.BarcodeTypeToParam(type);

            if (param == null)
            {
                Warehouse.Compact.Log.Write("Not supported type", Warehouse.Compact.Log.LogType.Error);
                return;
            }

            // The hardware value is written first and the stored flag second. CheckAddons then
            // brings the EAN-8 add-ons in line with the new state.
            param.Value = enable ? OffOn.Enable : OffOn.Disable;
            _settings[type] = enable;
            CheckAddons();
        }

        public void SendResultBarcodeData(string barcode, BarcodeType type)
        {
            // Clears the reading flag before raising the scan event, so the next key press can
            // start a new read.
            _reading = false;
            base.OnScan(barcode, type);
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // RepeatCount 0 skips auto-repeat events from a held key, and the !_reading check
            // stops a second StartScan while a read is running.
            if ((e.Event.RepeatCount == 0) && _turnedOn && !_reading && _triggerKeys.Contains(e.KeyCode))
            {
                NewlandApi.NewlandApi.StartScan();
                _reading = true;
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            // Key up does not check _turnedOn, so releasing the trigger still stops a read that
            // started before a turn-off.
            if ((e.Event.RepeatCount == 0) && _reading && _triggerKeys.Contains(e.KeyCode))
            {
                _reading = false;
                NewlandApi.NewlandApi.StopScan();
            }
        }

        private void InitDevice()
        {
            // Subscribes the settings handler once and registers the result receiver. OnResume
            // later calls the register method again, and the flag makes that second call do
            // nothing.
            SettingsReceived += OnSettingsReceived;
            RegisterScanDataReceiverIfNeeded();
        }

        protected void RegisterScanDataReceiverIfNeeded()
        {
            if (!_isRegisteredScanDataReceiver)
            {
                _scanDataIntentReceiver = new IntentReceiver((IIntentReceiverCallback)this);
                _scanDataIntentFilter = new IntentFilter();
                _scanDataIntentFilter.AddAction(SCANNER_RESULT);
                _context.SafeRegisterReceiver(_scanDataIntentReceiver, _scanDataIntentFilter, true);
                _isRegisteredScanDataReceiver = true;
            }
        }

        protected void UnregisterScanDataReceiverIfNeeded()
        {
            if (_isRegisteredScanDataReceiver)
            {
                _context.UnregisterReceiver(_scanDataIntentReceiver);
                _isRegisteredScanDataReceiver = false;
            }
        }

        protected void ApplySettings()
        {
            // Iterates over a snapshot because SetBarcodeType writes back into _settings for each
            // entry. A failure on one entry is logged and the loop continues with the rest.
            if (_settings?.Count > 0)
            {
                var settings = _settings.ToList();

                foreach (var item in settings)
                {
                    try
                    {
                        SetBarcodeType(item.Key, item.Value);
                    }
                    catch (Exception e)
                    {
                        Log.Write($"Error while initializing setting: {item.Key}, {item.Value}", e, Log.LogType.Error);
                    }
                }
            }
        }

        protected void DisableAllBarcodeTypes()
        {
            // Disables every listed symbology on the device, one parameter per barcode type.
            List<SymbologyParameter> parameters = new List<SymbologyParameter>();
            parameters.Add(SymbologiesConfig.Code128.Enabled);
            parameters.Add(SymbologiesConfig.EAN128.Enabled);
            parameters.Add(SymbologiesConfig.GS1_DataBar.Enabled);
            parameters.Add(SymbologiesConfig.AIM128.Enabled);
            parameters.Add(SymbologiesConfig.EAN8.Enabled);
            parameters.Add(SymbologiesConfig.EAN13.Enabled);
            parameters.Add(SymbologiesConfig.ISSN.Enabled);
            parameters.Add(SymbologiesConfig.ISBN.Enabled);
            parameters.Add(SymbologiesConfig.UPCE.Enabled);
            parameters.Add(SymbologiesConfig.UPCA.Enabled);
            parameters.Add(SymbologiesConfig.Interleaved2of5.Enabled);
            parameters.Add(SymbologiesConfig.ITF6.Enabled);
            parameters.Add(SymbologiesConfig.ITF14.Enabled);
            parameters.Add(SymbologiesConfig.Industrial25.Enabled);
            parameters.Add(SymbologiesConfig.Standart25.Enabled);
            parameters.Add(SymbologiesConfig.Code39.Enabled);
            parameters.Add(SymbologiesConfig.Codabar.Enabled);
            parameters.Add(SymbologiesConfig.Code93.Enabled);
            parameters.Add(SymbologiesConfig.Code11.Enabled);
            parameters.Add(SymbologiesConfig.Plessey.Enabled);
            parameters.Add(SymbologiesConfig.MSI_Plessey.Enabled);
            parameters.Add(SymbologiesConfig.PDF417.Enabled);
            parameters.Add(SymbologiesConfig.QR.Enabled);
            parameters.Add(SymbologiesConfig.DataMatrix.Enabled);
            parameters.Add(SymbologiesConfig.ChineseSensibleCode.Enabled);
            parameters.Add(SymbologiesConfig.Aztec.Enabled);
            parameters.Add(SymbologiesConfig.MicroPDF417.Enabled);
            parameters.Add(SymbologiesConfig.MicroQR.Enabled);

            foreach (var p in parameters)
            {
                p.Value = OffOn.Disable;
            }

            // Only keys already in the dictionary are set to false; no new entries are added here.
            var keys = _settings.Keys.ToList();
            foreach (var key in keys)
            {
                _settings[key] = false;
            }
        }

        private void CheckAddons()
        {
            // Reads the device's EAN-8 state. When it is enabled, the 2- and 5-digit add-ons are
            // allowed; otherwise they are off. In both cases an add-on is never required.
            if (Equals(SymbologiesConfig.EAN8.Enabled.Value, OffOn.Enable))
            {
                SymbologiesConfig.EAN8.AddOns.Digit2.Value = OffOn.Enable;
                SymbologiesConfig.EAN8.AddOns.Digit5.Value = OffOn.Enable;
                SymbologiesConfig.EAN8.AddOns.AddRequired.Value = OffOn.Disable;
            }
            else
            {
                SymbologiesConfig.EAN8.AddOns.Digit2.Value = OffOn.Disable;
                SymbologiesConfig.EAN8.AddOns.Digit5.Value = OffOn.Disable;
                SymbologiesConfig.EAN8.AddOns.AddRequired.Value = OffOn.Disable;
            }
        }

        // ReSharper disable RedundantAssignment
        private void FillSettings()
        {
            // Falls back to defaults when nothing is saved, or when the dictionary is still empty
            // after loading because every saved entry failed to parse. The defaults are then
            // written straight back to storage.
            if (!LoadSettingFromShared() || _settings?.Count == 0)
            {
                _settings = new ConcurrentDictionary<BarcodeType, bool>(_defSettings);
                SaveSettingsToShared();
            }
        }

        private bool LoadSettingFromShared()
        {
            // Values are merged into the existing dictionary, so entries already present and not
            // in storage are kept.
            var savedSettings = _context.GetSharedPreferences("ScannerSettings", FileCreationMode.Private).All;

            if ((savedSettings != null) && (savedSettings.Count > 0))
            {
                foreach (var pair in savedSettings)
                {
                    try
                    {
                        var k = (BarcodeType)Enum.Parse(typeof(BarcodeType), pair.Key);
                        // Values are stored with PutBoolean, so ToString gives "True" or "False",
                        // which bool.Parse accepts. An unknown key name or a non-boolean value is
                        // logged and skipped.
                        var v = bool.Parse(pair.Value.ToString());
                        _settings[k] = v;
                    }
                    catch (Exception ex)
                    {
                        Log.Write("Setting parse error: " + pair.Key, ex, Log.LogType.Error);
                    }
                }

                // Returns true whenever storage has any entries, even if none of them parsed;
                // FillSettings covers that case with its count check.
                return true;
            }

            return false;
        }

        private void OnSettingsReceived(object sender, ScannerSettings settings)
        {
            // Only switch settings whose keys parse as a BarcodeType are taken; other entries are
            // ignored. The hardware is not changed here; the new values reach the device the next
            // time ApplySettings runs, as in OnResume.
            if ((settings != null) && (settings.Count > 0))
            {
                foreach (var setting in settings)
                {
                    if (setting is SwitchTypeScannerSetting)
                    {
                        var barcodeSetting = setting as SwitchTypeScannerSetting;
                        if (Enum.TryParse(barcodeSetting.Key, out BarcodeType parsedKey))
                        {
                            _settings[parsedKey] = barcodeSetting.Value;
                        }
                    }
                }
            }

            // The dictionary is saved even when the received settings are null or empty.
            SaveSettingsToShared();
        }

        private void SaveSettingsToShared()
        {
            // Each key is the enum name, so LoadSettingFromShared can parse it back with
            // Enum.Parse. Commit is called once for each entry.
            var editor = _context.GetSharedPreferences("ScannerSettings", FileCreationMode.Private).Edit();
            foreach (var pair in _settings)
            {
                var key = pair.Key.ToString();
                var v = pair.Value;
                editor.PutBoolean(key, v).Commit();
            }
        }

        /// <summary>
        /// Both receivers deliver here; the action decides whether the intent carries settings or a
        /// scan result.
        /// </summary>
        public void OnIntentReceive(Context context, Intent intent)
        {
            if (intent.Action == SCANNER_SET_SETTING)
            {
                ReceiveSettings(intent);
            }

            if (intent.Action == SCANNER_RESULT)
            {
                ReceiveScan(intent);
            }
        }

        private void ReceiveScan(Intent intent)
        {
            // Results that arrive while the scanner is off are dropped. Turning off before
            // processing makes later key presses and results be ignored until TurnOn runs again.
            if (!IsTurnedOn)
            {
                return;
            }

            TurnOff();

            var scanState = string.Empty;
            var scanBarcode1 = string.Empty;
            var scanBarcode2 = string.Empty;
            var barType = -1;

            try
            {
                if (intent.HasExtra(SCAN_STATUS_EXTRA))
                {
                    scanState = intent.GetStringExtra(SCAN_STATUS_EXTRA);
                }

                // A missing status extra leaves scanState empty. That does not match "ok", so the
                // scan is treated as failed and the scanner is turned back on.
                if (scanState != SCAN_STATUS_OK)
                {
                    Alnotor.Warehouse.Compact.Log.LogCat(FAILED_SCAN_STATUS_MESSAGE, Log.LogType.Warn);
                    Alnotor.Warehouse.Compact.Log.Write(FAILED_SCAN_STATUS_MESSAGE, Alnotor.Warehouse.Compact.Log.LogType.Warn);
                    TurnOn();
                    return;
                }

                if (intent.HasExtra(SCAN_BARCODE1_EXTRA))
                {
                    scanBarcode1 = intent.GetStringExtra(SCAN_BARCODE1_EXTRA);
                }

                if (intent.HasExtra(SCAN_BARCODE2_EXTRA))
                {
                    scanBarcode2 = intent.GetStringExtra(SCAN_BARCODE2_EXTRA);
                }

                if (intent.HasExtra(SCAN_BARCODE_TYPE_EXTRA))
                {
                    // barType stays -1 when the type extra is missing, and -1 is passed on to
                    // NativeToBarcodeType.
                    barType = intent.GetIntExtra(SCAN_BARCODE_TYPE_EXTRA, -1);
                }
            }
            catch (Exception e)
            {
                // After a read error, execution continues below with whatever values were read
                // before the failure.
                TurnOn();
                Alnotor.Warehouse.Compact.Log.LogCat(GET_SCAN_RESULT_DATA_EXCEPTION_MESSAGE, Log.LogType.Error);
                Log.Write(GET_SCAN_RESULT_DATA_EXCEPTION_MESSAGE, e);
            }

            // The first barcode extra wins, and the second is used only when the first is null or
            // empty. For example, "" and "123" give "123".
            var resultBarcode = string.IsNullOrEmpty(scanBarcode1) ? scanBarcode2 : scanBarcode1;

            if (!string.IsNullOrEmpty(resultBarcode))
            {
                // The result is delivered on a worker task rather than the receiver callback. If
                // delivery throws, the scanner is turned back on.
                Task.Run(() =>
                         {
                             try
                             {
                                 SendResultBarcodeData(resultBarcode, NewlandApi.NewlandApi.NativeToBarcodeType(resultBarcode, barType));
                                 Warehouse.Compact.Log.LogCat("Barcode result processed", Warehouse.Compact.Log.LogType.Warn);
                             }
                             catch (Exception e)
                             {
                                 TurnOn();
                                 Alnotor.Warehouse.Compact.Log.LogCat(SCAN_PROCESS_EXCEPTION_MESSAGE, Log.LogType.Error);
                                 Log.Write(SCAN_PROCESS_EXCEPTION_MESSAGE, e);
                             }
                         });
            }
            else
            {
                // An empty result turns the scanner back on, ready for the next read.
                TurnOn();
            }           
        }

        private void ReceiveSettings(Intent intent)
        {
            // Reads the same "xml" extra that ShowSettings writes, and passes the deserialized
            // list to the SettingsReceived handler.
            var settings = ScannerSettingsSerializer.Deserialize(intent.GetStringExtra("xml"));
            SettingsReceived?.Invoke(this, settings);
        }
        // ReSharper restore RedundantAssignment
    }
}
