/*
 * Drives DataWedge scanning through DataWedgeApiWrapper, whose calls are started with
 * Task.Factory.StartNew and waited on by the caller. Initialize starts the receiver and prepares
 * the profile, binding it to the package once per install through a shared preference flag.
 * scannerState records the last input state sent (Enabled, Suspended or Disabled) alongside the
 * isTurnedOn flag. Turning on or off resumes or suspends input; disconnecting disables input and
 * stops the receiver, and connecting restarts them and normalises the state. OnResume reads the
 * barcode settings to cache decoder entries and the aim type; when the aim type is not continuous,
 * each accepted scan calls TurnOffAfterSuccessScan.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Preference;
using Alnotor.Barcoding;
using Alnotor.Compact.Common;
using Alnotor.Compact.Core.Zebra.EmdkX;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Alnotor.Compact.Hardware.DataWedge
{
    public class DataWedgeScannerBase : BarcodeScanner, IDataWedgeScanner
    {
        private bool isTurnedOn = false;
        public override bool IsTurnedOn => isTurnedOn;

        private bool disconnected = false;
        private bool isContinuousScan = false;
        private bool isOnlyDataWedge = false;
        private readonly Context context;
        private readonly DataWedgeApiWrapper api;
        private readonly DataWedgeIntentHelper intentHelper;
        /// <summary>
        /// Starts as Enabled, so the first reconnect suspends input before applying isTurnedOn.
        /// </summary>
        private DataWedgeScannerState scannerState = DataWedgeScannerState.Enabled;
        /// <summary>
        /// Filled in OnResume. Until then, decoderSettings is empty and EnableDefaultBarcodeTypes
        /// sends only the fixed plugin entries.
        /// </summary>
        private Dictionary<string, string> scannerSettings = new Dictionary<string, string>();
        private List<KeyValuePair<string, string>> decoderSettings = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Aim types 5 and 7 keep scanning after a read, so OnInternalScan does not switch off for
        /// them.
        /// </summary>
        private readonly HashSet<int> continuousAimTypes = new HashSet<int> { (int)AimTypes.ContinuousRead, (int)AimTypes.PressAndContinue };
        private const string FIRST_RUN_PREF_KEY = "FIRST_RUN";

        public DataWedgeScannerBase(Context context, bool isOnlyDataWedge = false)
        {
            this.context = context;
            this.isOnlyDataWedge = isOnlyDataWedge;
            intentHelper = new DataWedgeIntentHelper(this, context);
            api = new DataWedgeApiWrapper("ZalvaVik", intentHelper);
        }

        public async Task Initialize()
        {
            RegisterReceiver();
            await CreateProfile();
        }

        protected override void TurnOffInternal()
        {
            if (isTurnedOn)
            {
                // Both methods change scannerState and isTurnedOn only after waiting on the API
                // call, and only when the flag actually changes.
                Task.Factory.StartNew(api.SuspendScannerInput).Wait();
                scannerState = DataWedgeScannerState.Suspended;
                isTurnedOn = false;
            }
        }

        protected override void TurnOnInternal()
        {
            if (!isTurnedOn)
            {
                Task.Factory.StartNew(api.ResumeScannerInput).Wait();
                scannerState = DataWedgeScannerState.Enabled;
                isTurnedOn = true;
            }
        }

        protected override void OnResume()
        {
            // When the app resumes while off, input is suspended again so DataWedge agrees with
            // the flag.
            if (!isTurnedOn)
            {
                Task.Factory.StartNew(api.SuspendScannerInput).Wait();
                scannerState = DataWedgeScannerState.Suspended;
            }
            Task.Factory.StartNew(
                async () =>
                {
                    scannerSettings = await api.GetBarcodeSettings();
                    decoderSettings = scannerSettings.Where(item => item.Key.StartsWith("decoder")).ToList();
                    // Expects a numeric aim_type entry. Example: "5" parses to ContinuousRead, so
                    // scanning is continuous; "0" (Trigger) is not.
                    isContinuousScan = continuousAimTypes.Contains(int.Parse(scannerSettings["aim_type"]));
                }).Wait();
        }

        protected override void OnPause()
        { }

        public void OnInternalScan(Intent intent)
        {
            if (!isTurnedOn)
            {
                return;
            }
            // In single-read mode, TurnOffAfterSuccessScan is called before the result is
            // reported.
            if (!isContinuousScan)
            {
                TurnOffAfterSuccessScan();
            }
            string brStr = intent.GetStringExtra("com.symbol.datawedge.data_string");
            var brLabel = intent.GetStringExtra("com.symbol.datawedge.label_type");
            var clvType = BarcodeType.Invalid;
            // Label types missing from the map are reported as Invalid.
            if (DataWedgeConst.ZebraScannerReceivedBarcodeTypes.TryGetValue(brLabel, out var type))
            {
                clvType = type;
            }
            OnScan(brStr, clvType);
        }

        public override bool ConnectToDecoder()
        {
            Log.LogCatTrace();
            if (!disconnected)
                return true;

            intentHelper.StartReciever();
            api.RegisterScannerStatus(context.PackageName);

            // After the switch, scannerState is always Suspended. From Disabled it is enabled and
            // then suspended; from Enabled it is suspended; Suspended is left as it is.
            switch (scannerState)
            {
                case DataWedgeScannerState.Disabled:
                    Task.Factory.StartNew(api.EnableScannerInput).Wait();
                    Task.Factory.StartNew(api.SuspendScannerInput).Wait();
                    scannerState = DataWedgeScannerState.Suspended;
                    break;
                case DataWedgeScannerState.Suspended:
                    break;
                case DataWedgeScannerState.Enabled:
                default:
                    Task.Factory.StartNew(api.SuspendScannerInput).Wait();
                    scannerState = DataWedgeScannerState.Suspended;
                    break;
            }

            if (isTurnedOn)
            {
                // The flag is cleared first because TurnOnInternal skips resuming when isTurnedOn
                // is already true.
                isTurnedOn = false;
                TurnOn();
            }

            disconnected = false;
            // Keeps isTurnedOn in step with the input state left by the switch and TurnOn above.
            isTurnedOn = scannerState == DataWedgeScannerState.Enabled;
            return true;
        }

        public override bool DisconnectFromDecoder()
        {
            if (disconnected)
                return true;

            // The steps run in order: unregister notices, disable input, stop the receiver.
            // Exceptions are caught and discarded, so the flags below are always set.
            Task.Factory.StartNew(
                 async () =>
                 {
                    try
                    {
                        api.UnRegisterScannerStatus(context.PackageName);
                        await api.DisableScannerInput();
                        await intentHelper.StopReciever();
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                     }

                 }).Wait();
            isTurnedOn = false;
            scannerState = DataWedgeScannerState.Disabled;
            disconnected = true;
            return true;
        }

        public override void EnableDefaultBarcodeTypes()
        {
            api.SetDecoders(decoderSettings, context.PackageName);
        }

        /// <summary>
        /// The type becomes a single decoder key set to "false"; other decoders keep their values.
        /// </summary>
        public override void DisableBarcodeType(BarcodeType type)
        {
            var decoderList = new List<KeyValuePair<string, string>>();
            string barcodeType = BarcodeTypeToInternalType(type);
            decoderList.Add(new KeyValuePair<string, string>(barcodeType, "false"));
            api.SetDecoders(decoderList, context.PackageName);
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            var decoderList = new List<KeyValuePair<string, string>>();
            if (enableOnlyThis)
            {
                // Every known decoder key is sent. Example: if keys A and B map to types X and Y,
                // enabling X only sends A "true" and B "false".
                foreach (var keyValuePair in DataWedgeConst.ZebraDecoderBarcodeTypes)
                {
                    if (keyValuePair.Value == type)
                        decoderList.Add(new KeyValuePair<string, string>(keyValuePair.Key, "true"));
                    else
                        decoderList.Add(new KeyValuePair<string, string>(keyValuePair.Key, "false"));
                }
            }
            else
            {
                string barcodeType = BarcodeTypeToInternalType(type);
                decoderList.Add(new KeyValuePair<string, string>(barcodeType, "true"));
            }

            api.SetDecoders(decoderList, context.PackageName);
        }

        private string BarcodeTypeToInternalType(BarcodeType barcodeType)
        {
            // Returns the first key whose value matches, or an empty string when no key matches.
            foreach (var keyValuePair in DataWedgeConst.ZebraDecoderBarcodeTypes)
            {
                if (keyValuePair.Value == barcodeType)
                    return keyValuePair.Key;
            }
            return "";
        }

        private async Task CreateProfile()
        {
            // The first-run binding is checked on every call, but the output and decoder defaults
            // are sent only when a new profile was created. An existing profile keeps its current
            // settings.
            var newProfileCreated = await api.TryCreateProfile();
            await FirstRunAttachProfile();
            if (newProfileCreated)
            {
                await api.SetIntentOuputEnabled(true);
                await api.SetKeystrokeOuputEnabled(false);
                await api.SetDecoders(DataWedgeConst.ZebraDefaultBarcodeSettings, context.PackageName);
            }
        }

        private async Task FirstRunAttachProfile()
        {
            var defaultPreferences = context.GetSharedPreferences("DataWadgeScannerBase", FileCreationMode.Append);
            if (defaultPreferences == null)
                return;

            // A missing key reads as true, so the first run binds the profile.
            if (!defaultPreferences.GetBoolean(FIRST_RUN_PREF_KEY, true))
                return;

            await api.AttachProfileAndEnable(context.PackageName);
            ISharedPreferencesEditor editor = defaultPreferences.Edit();
            if (editor == null)
                return;

            // The flag is written only after the binding has been awaited. If binding throws, the
            // flag is not written and the next run tries again.
            editor.PutBoolean(FIRST_RUN_PREF_KEY, false);
            editor.Apply();
        }

        private void RegisterReceiver()
        {
            Log.LogCatTrace();
            intentHelper.StartReciever();
        }

        public override void SettingsOnViewCreated(PreferenceFragmentCompat parentFragment, View view, Bundle savedInstanceState)
        {
            if (parentFragment.PreferenceScreen.Key != "scanAppPreferences" || isOnlyDataWedge)
            {
                return;
            }

            var property = EmdkScannerParamUtils.CreateScannerConnectionMethodProperty(parentFragment);
            parentFragment.PreferenceScreen.AddPreference(property);
        }

        private enum DataWedgeScannerState
        {
            Enabled,
            /// <summary>
            /// Disabled is set only by DisconnectFromDecoder; Suspended is the paused state that
            /// ConnectToDecoder and TurnOffInternal leave.
            /// </summary>
            Disabled,
            Suspended,
        }

        /// <summary>
        /// Values compared against the parsed aim_type setting.
        /// </summary>
        private enum AimTypes
        {
            Trigger = 0,
            ContinuousRead = 5,
            PressAndContinue = 7,
        }
    }
}
