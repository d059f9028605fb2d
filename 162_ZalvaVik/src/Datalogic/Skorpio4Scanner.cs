/*
 * Drives the Datalogic decoder for the remote scanner framework. Initialize applies first-run
 * default symbologies and turns off the keyboard and intent wedges and the label prefix and
 * suffix, so decoded text comes back only through the read listener. TurnOn creates a scanWrapper
 * on the main looper. Each read travels from OnRead to ProcessOnScan, which turns the scanner off
 * before raising OnScan, so one TurnOn yields at most one accepted scan. Symbology changes go
 * through the wrapper's manager while the scanner is on, or through a fresh one otherwise.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Preferences;
using Alnotor;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Remote;
using Com.Datalogic.Decode;
using Com.Datalogic.Decode.Configuration;
using Com.Datalogic.Device;
using Com.Datalogic.Device.Configuration;
using ZalvaVik.Raltaria;

namespace ZalvaVik.Datalogic
{
    public class Skorpio4Scanner : RemoteBarcodeScannerBase
    {
        /// <summary>
        /// Starts true; Initialize replaces it with the result of Device.ValidateSettings, and
        /// ShowSettings clears it when the settings activity cannot be started.
        /// </summary>
        public override bool IsSettingsAvailable { get { return _settingsAvailable; } }
        private bool _settingsAvailable = true;

        public Skorpio4Scanner(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Non-null only between TurnOn's posted action and TurnOff's posted close; its manager is
        /// the one that delivers reads.
        /// </summary>
        private scanWrapper _scanWrapper;
        /// <summary>
        /// Gate checked by ProcessOnScan; it is set true only after the wrapper exists and is
        /// cleared at the start of TurnOff.
        /// </summary>
        private bool _turnedOn;
        public override bool IsTurnedOn { get { return _turnedOn; } }
        /// <summary>
        /// Snapshot taken by BackupSymbologySettings; it stays null until the first backup.
        /// </summary>
        private Dictionary<Symbology, bool> _backup;

        private readonly string DLLabel = "DLSCAN";

        /// <summary>
        /// Static, so TurnOn and TurnOff are serialised across all scanner instances.
        /// </summary>
        public static object syncRoot = new object();

        public override void Initialize()
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);

            // A missing key reads as empty, which differs from "false", so the very first run
            // disables every symbology and enables only the defaults; the flag is then stored so
            // later runs skip this.
            if (pref.GetString("firstrun", string.Empty) != "false")
                EnableDefaultBarcodeTypes(true);

            var editor = pref.Edit();
            editor.PutString("firstrun", "false");
            editor.Commit();

            BarcodeManager manager = GetBarcodeManager();
            ScannerProperties configuration = ScannerProperties.Edit(manager);
            Log.LogCat($"keyboard {configuration.KeyboardWedge.Enable.Get()}, intent {configuration.IntentWedge.Enable.Get()}", DLLabel);
            // Disabling the wedges keeps results from also arriving as keystrokes or intents, and
            // the empty prefix and suffix make the text passed to OnRead the bare label.
            configuration.KeyboardWedge.Enable.Set(false);
            configuration.IntentWedge.Enable.Set(false);
            configuration.Format.LabelSuffix.Set("");
            configuration.Format.LabelPrefix.Set("");
            configuration.Store(manager, true);

            _settingsAvailable = Device.ValidateSettings(this.context);
        }
        
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            SetSymbologyEnable(type, true, enableOnlyThis);
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            SetSymbologyEnable(type, false);
        }

        /// <summary>
        /// With enableOnlyThis, every symbology is switched off and committed before the single
        /// type is edited. Types listed in util.ConfigMethods are changed through the
        /// ScannerProperties property of that name, found by reflection: for Ean13 it reads
        /// configuration.Ean13 and sets its Enable. Other types fall to EnableHardcoded, so
        /// EnableBarcodeType(Gs1_128, true) leaves only Code128 with its GS1-128 option on. Errors
        /// during the set are logged and not rethrown.
        /// </summary>
        private void SetSymbologyEnable(BarcodeType type, bool enable, bool enableOnlyThis = false)
        {
            Log.LogCat($"set value {type} to {enable}", DLLabel);

            BarcodeManager manager = GetBarcodeManager();
            if (enableOnlyThis)
            {
                manager.EnableAllSymbologies(false);
                manager.CommitProperties();
            }
            
            ScannerProperties configuration = ScannerProperties.Edit(manager);

            if (!util.ConfigMethods.ContainsKey(type))
            {
                EnableHardcoded(type, configuration, enable);
                configuration.Store(manager, true);
                return;
            }

            // GetProperty matches the name case-sensitively, so the dictionary value must equal
            // the property name exactly, as in QrCode.
            PropertyInfo mi = configuration.GetType().GetProperty(util.ConfigMethods[type]);
            if (mi == null)
                Log.LogCat($"method {util.ConfigMethods[type]} for barcode type {type} not found.", DLLabel);

            var bc = (SymbologyBase)mi.GetValue(configuration);
            if (bc == null)
                Log.LogCat($"cannot get configuration value {mi.Name} for barcode type {type}", DLLabel);

            try
            {
                // toDataLogic is used here for the log text.
                Log.LogCat($"going to call {util.toDataLogic(type).ToString()}.Enable.Set({enable})", DLLabel);
                bc.Enable.Set(enable);
                configuration.Store(manager, true);
                Log.LogCat("OK", DLLabel);
            }
            catch(Exception ex)
            {
                Log.LogCat($" {ex.GetType()}: {ex.Message}", DLLabel);
            }
        }

        /// <summary>
        /// While the scanner is on, the wrapper's manager is reused so that edits apply to the live
        /// decoder; otherwise each call creates a new BarcodeManager.
        /// </summary>
        private BarcodeManager GetBarcodeManager()
        {
            BarcodeManager manager;
            if (_scanWrapper != null && _scanWrapper.Manager != null)
                manager = _scanWrapper.Manager;
            else
                manager = new BarcodeManager();
            return manager;
        }

        /// <summary>
        /// Handles the types that have no ConfigMethods entry. Gs1_128 also toggles the base
        /// Code128 symbology, so disabling it disables Code128 too. Any other unmapped type changes
        /// nothing, although the caller still stores the configuration.
        /// </summary>
        private void EnableHardcoded(BarcodeType type, ScannerProperties configuration, bool enable)
        {
            try
            {
                switch (type)
                {
                    case BarcodeType.Gs1_128:
                        configuration.Code128.Enable.Set(enable);
                        configuration.Code128.Gs1128.Set(enable);
                        break;
                    case BarcodeType.Ean13Supp2:
                        configuration.UpcEanExtensions.Enable2Digit.Set(enable);
                        break;
                    case BarcodeType.Ean13Supp5:
                        configuration.UpcEanExtensions.Enable5Digit.Set(enable);
                        break;
                }
            }
            catch (Exception)
            {
                Log.LogCat($"error setting {enable} to {type}", DLLabel);
            }
        }

        public override void BackupSymbologySettings()
        {
            // Replaces any earlier snapshot; restores can be repeated from the same one.
            _backup = collectSettings();
        }

        public override void RestoreSymbologySettings()
        {
            // There is nothing to restore before a backup, or when every symbology query failed.
            if (_backup == null || _backup.Count == 0)
                return;
            BarcodeManager manager = GetBarcodeManager();
            foreach (Symbology k in _backup.Keys)
            {
                manager.EnableSymbology(k, _backup[k]);
            }
            manager.CommitProperties();
        }

        private Dictionary<Symbology, bool> collectSettings()
        {
            BarcodeManager manager = GetBarcodeManager();
            Dictionary<Symbology, bool> back = new Dictionary<Symbology, bool>();
            // Values whose query throws are logged and left out, so a later restore does not touch
            // them.
            foreach (Symbology item in Enum.GetValues(typeof(Symbology)))
            {
                try
                {
                    back[item] = manager.IsSymbologyEnabled(item);
                }
                catch(Exception ex)
                {
                    Log.LogCat($" {ex.GetType()}: {ex.Message}", DLLabel);
                }
            }
            return back;
        }

        /// <summary>
        /// Adds the defaults without disabling anything already enabled.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            EnableDefaultBarcodeTypes(false);
        }

        /// <summary>
        /// disalbeAll is true only from Initialize's first-run branch. The symbology switches are
        /// committed first, and the EAN-8 and EAN-13 check digit is then set to be sent through a
        /// separate ScannerProperties edit.
        /// </summary>
        private void EnableDefaultBarcodeTypes(bool disalbeAll)
        {
            BarcodeManager manager = GetBarcodeManager();
            if (disalbeAll)
                manager.EnableAllSymbologies(false);

            manager.EnableSymbology(Symbology.Ean8, true);
            manager.EnableSymbology(Symbology.Ean13, true);
            manager.EnableSymbology(Symbology.EanExt2Digit, true);
            manager.EnableSymbology(Symbology.EanExt5Digit, true);
            manager.EnableSymbology(Symbology.Gs1128, true);
            manager.EnableSymbology(Symbology.Code128, true);
            manager.EnableSymbology(Symbology.Pdf417, true);
            manager.EnableSymbology(Symbology.Qrcode, true);
            manager.EnableSymbology(Symbology.Datamatrix, true);
            manager.CommitProperties();

            ScannerProperties configuration = ScannerProperties.Edit(manager);
            configuration.Ean13.SendChecksum.Set(true);
            configuration.Ean8.SendChecksum.Set(true);
            configuration.Store(manager, true);
        }

        public override void ShowSettings()
        {
            // Posted without waiting (the default timeout is 0), so the catch runs later on the
            // main thread, and IsSettingsAvailable turns false only after that.
            FuncExecutorHelper.ExecuteInMainLooper(() =>
            {
                try
                {
                    context.StartActivity(Device.SettingsIntent);
                }
                catch (Exception ex)
                {
                    _settingsAvailable = false;
                    if (Log.IsInitialized)
                    {
                        Log.Write("Error while opening settings window. Disabling settings.");
                        Log.Write("error", ex, Alnotor.Log.LogType.Error);
                    }
                    Log.LogCat($"Exception:  {ex.GetType()}:{ex.Message}", "DL-SCANNER_SERVICE");
                    Log.LogCat("Exception:  " + ex.StackTrace, "DL-SCANNER_SERVICE");
                }
            });
        }

        /// <summary>
        /// Read callback handed to scanWrapper. A read that arrives after TurnOff is dropped;
        /// otherwise the scanner is turned off first, then the text and the mapped type are raised,
        /// with unknown ids mapped to (BarcodeType)(-1).
        /// </summary>
        private void ProcessOnScan(string code, BarcodeID CodeType)
        {
            if(! _turnedOn)
            {
                Alnotor.Log.LogCat("MS.ProcessOnScan was on turned off scanner", DLLabel);
                return;
            }

            TurnOff();
            Alnotor.Log.LogCat($"{CodeType}: {code}", DLLabel);
            OnScan(code, CodeType.toAlnotorBarcodeType());
        }

        public override void TurnOff()
        {
            // Cleared before the close is posted, so reads that arrive meanwhile are ignored. The
            // -1 timeout makes the caller wait until the main looper has closed and dropped the
            // wrapper; on the main thread, the close runs inline.
            _turnedOn = false;
            Alnotor.Log.LogCat("scanner off", DLLabel);
            lock (syncRoot)
            {
                if (_scanWrapper != null)
                    FuncExecutorHelper.ExecuteInMainLooper(() =>
                    {
                        Log.LogCat("scanner closing", DLLabel);
                        _scanWrapper.Close();
                        _scanWrapper = null;
                    }, -1);
            }
        }

        public override void TurnOn()
        {
            // A second TurnOn while a wrapper exists does nothing. The wrapper is built on the
            // main looper and the caller waits for it; _turnedOn becomes true only after the
            // constructor has registered the read listener.
            lock (syncRoot)
            {
                if (_scanWrapper == null)
                    FuncExecutorHelper.ExecuteInMainLooper(() =>
                    {
                        _scanWrapper = new scanWrapper(ProcessOnScan);
                        _turnedOn = true;
                        Alnotor.Log.LogCat("really on", DLLabel);
                    }, -1);
            }
        }

        /// <summary>
        /// These three callbacks only write to logcat.
        /// </summary>
        public void OnScanTimeout()
        {
            Alnotor.Log.LogCat("timeout", DLLabel);
        }

        public void OnScanStarted()
        {
            Alnotor.Log.LogCat("started", DLLabel);
        }

        public void OnScanStopped()
        {
            Alnotor.Log.LogCat("stopped", DLLabel);
        }

        /// <summary>
        /// Null until the first DisconnectFromDecoder; it records whether the scanner was on at
        /// that moment.
        /// </summary>
        System.Nullable<bool> _wasTurnedOn = null;


        public override bool DisconnectFromDecoder()
        {
            // The on/off state is saved before TurnOff clears it; the method always reports
            // success.
            _wasTurnedOn = _turnedOn;
            TurnOff();
            return true;
        }

        public override bool ConnectToDecoder()
        {
            // Turns the scanner back on only if it was on at the last disconnect; without a prior
            // disconnect this does nothing.
            if(_wasTurnedOn != null && _wasTurnedOn == true)
            {
                TurnOn();
            }
            return true;
        }
    }
}
