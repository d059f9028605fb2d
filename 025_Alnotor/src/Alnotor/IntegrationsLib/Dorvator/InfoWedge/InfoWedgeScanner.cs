/*
 * A hardware scanner that gets scans from an external scan application as broadcasts. InfoWedgeSdk
 * supplies the intent filter and the enable command. The constructor registers the receiver, sends
 * the enable broadcast and, on first run, queues a setup message. The receiver is removed on
 * pause, disconnect and dispose, and added again on resume and connect; _isReceiverRegistered
 * makes repeated calls harmless. Incoming data reaches OnScan only while the scanner is turned on;
 * otherwise the user sees an error balloon.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using BarcodeType = Alnotor.Barcoding.BarcodeType;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact.Preferences;
using Alnotor.Compact.API23Plus.Utils;

namespace Alnotor.IntegrationsLib.Dorvator.InfoWedge
{
    public class InfoWedgeScanner : BarcodeScanner, Warehouse.Compact.IIntentReceiverCallback
    {
        private readonly Context _context;
        private readonly IntentFilter _intentFilter;
        private readonly Warehouse.Compact.IntentReceiver _intentReceiver;
        private readonly InfoWedgeSdk _infoWedgeSdk;

        private bool _isTurnedOn;
        /// <summary>
        /// Set only after a successful register and cleared only after a successful unregister.
        /// </summary>
        private bool _isReceiverRegistered;

        public override bool IsTurnedOn => _isTurnedOn;

        /// <summary>
        /// Reports that settings can be shown; ShowSettings opens the scan application.
        /// </summary>
        public override bool IsSettingsAvailable => true;

        private readonly string SETTINGS_TITLE = LR.Get("Barcode reader settings");

        private readonly string SETTINGS_TEXT = LR.Get("To scan correctly, you need to launch the 'InfoWedge' application, enter the 'Profile0 (Default)', turn on 'Enabled' parameter into 'Intent Output' category and turn off 'Enabled' parameter into 'Keystroke Output' category.");

        #region Constructor

        public InfoWedgeScanner(Context context)
        {
            _context = context;

            _infoWedgeSdk = new InfoWedgeSdk(_context);
            _intentFilter = _infoWedgeSdk.GetIntentFilter();
            _intentReceiver = new Warehouse.Compact.IntentReceiver(this);
            // The receiver is registered before the enable broadcast is sent, so a reply on the
            // filter's result action can already be caught.
            RegisterIntentReceiver();
            _infoWedgeSdk.SetInfoWedgeStatus(true);

            try
            {
                // Uses the same shared first-run flag as the other scanner. The message box is
                // queued so the constructor doesn't wait, and the flag is cleared at once so the
                // message shows only once.
                if (PreferenceUtils.Instance.IsFirstRun)
                {
                    ThreadPool.QueueUserWorkItem(x => MessageBox.ShowOK(
                        SETTINGS_TEXT,
                        SETTINGS_TITLE));

                    PreferenceUtils.Instance.IsFirstRun = false;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Info);
            }
        }

        #endregion

        #region BarcodeScanner implementation

        protected override void TurnOnInternal()
        {
            Log.LogCat("TurnOnInternal", "MS_INFOWEDGE");

            // The guard makes repeated calls do nothing. Only the flag changes, and no command is
            // sent to the scan application.
            if (!_isTurnedOn)
            {
                _isTurnedOn = true;
            }
        }

        protected override void TurnOffInternal()
        {
            Log.LogCat("TurnOffInternal", "MS_INFOWEDGE");

            if (_isTurnedOn)
            {
                _isTurnedOn = false;
            }
        }

        #endregion

        #region DeviceIntegrationStatusBase implementation

        protected override void OnPause()
        {
            Log.LogCat("OnPause", "MS_INFOWEDGE");

            UnregisterIntentReceiver();
        }

        protected override void OnResume()
        {
            Log.LogCat("OnResume", "MS_INFOWEDGE");

            RegisterIntentReceiver();
        }

        #endregion

        #region Public methods
        public void RegisterIntentReceiver()
        {
            if (_isReceiverRegistered)
            {
                return;
            }

            Log.LogCat("RegisterIntentReceiver", "MS_INFOWEDGE");

            try
            {
                _context.SafeRegisterReceiver(_intentReceiver, _intentFilter, true);
                _isReceiverRegistered = true;
            }
            catch (Exception ex)
            {
                Log.Write("Register receiver error", ex, Log.LogType.Info);
            }
        }

        public void UnregisterIntentReceiver()
        {
            if (!_isReceiverRegistered)
            {
                return;
            }

            Log.LogCat("UnregisterIntentReceiver", "MS_INFOWEDGE");

            try
            {
                _context.UnregisterReceiver(_intentReceiver);
                _isReceiverRegistered = false;
            }
            catch (Exception ex)
            {
                Log.Write("Unregister receiver error", ex, Log.LogType.Info);
            }

        }
        #endregion

        #region IIntentReceiverCallback implementation

        public void OnIntentReceive(Context intentContext, Intent intent)
        {
            // This check runs before the action filter. So while the scanner is off, any admitted
            // intent, including a reply on the result action, shows the balloon.
            if (!IsTurnedOn)
            {
                Log.LogCat("OnIntentReceive TURNED OFF", "MS_INFOWEDGE");
                Warehouse.Baloon.ShowErrorAnyway("This window does not support scanning!");
                return;
            }

            if (intent == null)
            {
                return;
            }

            // Command replies are logged here and then stop at the action check below.
            _infoWedgeSdk.LogIntent(intent);

            var action = intent.Action;

            // Only the literal data action, which equals InfoWedgeSdk.BARCODE_INTENT_NAME, goes on
            // to be read as a scan.
            if (string.IsNullOrEmpty(action) || action.Equals("com.infowedge.data") == false)
                return;

            Log.LogCat("OnIntentReceive", "MS_INFOWEDGE");

            try
            {
                var barcode = intent.GetStringExtra("data_string");
                // The symbology is read for logging only, and a missing extra gives -1. The scan
                // is always passed on as Unknown.
                var type = intent.GetIntExtra("symbology", -1);

                Log.Write($"Barcode = '{barcode}', type = '{type}'");
                Log.LogCat($"Barcode = '{barcode}', type = '{type}'", "MS_INFOWEDGE");

                OnScan(barcode, BarcodeType.Unknown, true);
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Info);
            }
        }

        /// <summary>
        /// Registering again does nothing when already registered. The base method's result is
        /// returned either way.
        /// </summary>
        public override bool ConnectToDecoder()
        {
            Log.LogCat("ConnectToDecoder", "MS_INFOWEDGE");

            try
            {
                RegisterIntentReceiver();
            }
            catch(Exception ex)
            {
                Log.Write("Unregister receiver error", ex, Log.LogType.Info);
            }

            return base.ConnectToDecoder();
        }

        public override bool DisconnectFromDecoder()
        {
            Log.LogCat("DisconnectFromDecoder", "MS_INFOWEDGE");

            try
            {
                UnregisterIntentReceiver();
            }
            catch (Exception ex)
            {
                Log.Write("Unregister receiver error", ex, Log.LogType.Info);
            }
            return base.DisconnectFromDecoder();
        }

        /// <summary>
        /// GetLaunchIntentForPackage returns null when the package isn't installed, and then
        /// nothing happens. The base settings screen is shown only when launching throws.
        /// </summary>
        public override void ShowSettings()
        {
            Log.LogCat("ShowSettings", "MS_INFOWEDGE");

            try
            {
                // InfoWedge application
                Intent launchIntent = _context.PackageManager.GetLaunchIntentForPackage("com.rscja.infowedge");
                if (launchIntent != null)
                {
                    launchIntent.AddCategory(Intent.CategoryLauncher);
                    _context.StartActivity(launchIntent);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);

                base.ShowSettings();
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Removes the receiver before base cleanup, so the context no longer calls back into a
            // disposed scanner.
            UnregisterIntentReceiver();
            base.Dispose(disposing);
        }
    }
}
