/*
 * Drives DataWedge scanning through DataWedgeOldApiWrapper for the "ZalvaVik" profile.
 * InitializeConnection starts the helper's receiver and sends the profile setup.
 * DataWedgeIntentHelper is given this object and delivers scan intents to OnInternalScan, which
 * maps the label type to a BarcodeType and reports it. On pause, DisconnectFromDecoder saves the
 * on or off flag, enables input and unregisters status notices; on resume, ConnectToDecoder
 * restores the saved flag. isTurnedOn is a local flag changed only by the two Turn*Internal
 * methods.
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

namespace Alnotor.Compact.Hardware.DataWedge
{
    public class DataWedgeOldScanner : BarcodeScanner, IDataWedgeScanner
    {
        private bool isTurnedOn = false;
        public override bool IsTurnedOn => isTurnedOn;

        /// <summary>
        /// Starts false, so a ConnectToDecoder call before any disconnect returns at once.
        /// </summary>
        private bool disconnected = false;
        private bool isOnlyDataWedge = false;
        private readonly Context context;
        private readonly DataWedgeOldApiWrapper api;
        private readonly DataWedgeIntentHelper intentHelper;
        /// <summary>
        /// On or off state saved by DisconnectFromDecoder and applied by ConnectToDecoder.
        /// </summary>
        private bool scannerStateIsTurnedOn = false;

        public DataWedgeOldScanner(Context context, bool isOnlyDataWedge = false)
        {
            this.context = context;
            this.isOnlyDataWedge = isOnlyDataWedge;
            intentHelper = new DataWedgeIntentHelper(this, context);
            api = new DataWedgeOldApiWrapper("ZalvaVik", intentHelper);
        }

        public void InitializeConnection()
        {
            RegisterReceiver();
            CreateProfile();
        }

        protected override void TurnOffInternal()
        {
            if (isTurnedOn)
            {
                api.DisableScannerInput();
                isTurnedOn = false;
            }
        }

        protected override void TurnOnInternal()
        {
            if (!isTurnedOn)
            {
                api.EnableScannerInput();
                isTurnedOn = true;
            }
        }

        protected override void OnResume()
        {
            ConnectToDecoder();
        }

        protected override void OnPause()
        {
            DisconnectFromDecoder();
        }

        public void OnInternalScan(Intent intent)
        {
            // Scans are dropped while the local flag is off.
            if (!isTurnedOn)
            {
                return;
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

            // DisconnectFromDecoder left isTurnedOn true. Example: if it was off before pausing,
            // TurnOffInternal now passes its guard and sends the disable intent.
            if (scannerStateIsTurnedOn)
            {
                TurnOnInternal();
            }
            else
            {
                TurnOffInternal();
            }

            api.RegisterScannerStatus(context.PackageName);
            disconnected = false;
            return true;
        }

        public override bool DisconnectFromDecoder()
        {
            if (disconnected)
                return true;

            scannerStateIsTurnedOn = isTurnedOn;

            // Input stays enabled during the disconnect, and the local flag becomes true with it.
            TurnOnInternal();
            api.UnRegisterScannerStatus(context.PackageName);
            disconnected = true;
            return true;
        }

        /// <summary>
        /// Order: create the profile, bind the package, turn intent output on, turn keystroke
        /// output off, then apply the default decoders.
        /// </summary>
        private void CreateProfile()
        {
            api.CreateProfile();
            api.ConfigureProfileDefaults(context.PackageName);
            api.SetIntentOuputEnabled(true);
            api.SetKeystrokeOuputEnabled(false);
            api.SetDecoders(DataWedgeConst.ZebraDefaultBarcodeSettings, context.PackageName);
        }

        private void RegisterReceiver()
        {
            Log.LogCatTrace();
            intentHelper.StartReciever();
        }

        public override void SettingsOnViewCreated(PreferenceFragmentCompat parentFragment, View view, Bundle savedInstanceState)
        {
            // The connection method preference is added only on the "scanAppPreferences" screen,
            // and not when DataWedge is the only option.
            if (parentFragment.PreferenceScreen.Key != "scanAppPreferences" || isOnlyDataWedge)
            {
                return;
            }

            var property = EmdkScannerParamUtils.CreateScannerConnectionMethodProperty(parentFragment);
            parentFragment.PreferenceScreen.AddPreference(property);
        }
    }
}
