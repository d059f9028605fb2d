/*
 * Receives barcodes from the device's ScanWedge app as broadcast intents with the action
 * "DATA_SCAN" and hands them to this scanner through an AtolSmartTouchBarcodeReceiver. The
 * constructor creates the receiver, registers it, and on first run queues a setup message.
 * OnResume and OnPause register and unregister the receiver, so intents are only heard while the
 * app is active. Turning the scanner on or off only flips a flag. Registration is tracked in its
 * own flag, so repeated connect or disconnect calls have no effect.
 */
extern alias android;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.Hardware.Atol.SmartTouch.Receivers;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using System;
using System.Threading;

namespace Alnotor.Compact.Hardware.Atol.SmartTouch
{
    using Common = android::Alnotor.Common;
    public class AtolSmartTouchBarcodeScanner : BarcodeScanner
    {
        private volatile bool _IsTurnedOn;
        /// <summary>
        /// Keeps SwitchRegistrationReceiverState from registering twice or unregistering a receiver
        /// that is not registered; Android's UnregisterReceiver throws in that case.
        /// </summary>
        private volatile bool _isRegisteredReceiver;
        private Context _context;
        private AtolSmartTouchBarcodeReceiver _barcodeReceiver;
        private const string MESSAGE_ABOUT_SCAN_WEDGE = "To enable integration, you need to open the \"ScanWedge\" application, " +
                                                        "which can be found in the list of applications. Grant it all permissions. " +
                                                        "Enable the \"Scan wedge\" setting and set \"Send barcode data\" to \"off\".";

        public AtolSmartTouchBarcodeScanner(Context context)
        {
            _context = context;
            // The receiver must exist before ConnectToDecoder, because
            // SwitchRegistrationReceiverState does nothing while _barcodeReceiver is null.
            InitializeReceiver();
            ConnectToDecoder();
            EnableFirstRunSettingsIfNeeded();
        }


        public override bool IsSettingsAvailable => true;

        public override bool IsTurnedOn => _IsTurnedOn;

        public override void ShowSettings()
        {
            try
            {
                // GetLaunchIntentForPackage returns null when the ScanWedge package is not
                // installed, and then nothing opens; only an exception falls back to the base
                // settings.
                var settingsAppIntent = _context.PackageManager.GetLaunchIntentForPackage("com.hht.scanwedge");
                if (settingsAppIntent != null)
                {
                    _context.StartActivity(settingsAppIntent);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
                base.ShowSettings();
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

        protected override void TurnOffInternal()
        {
            _IsTurnedOn = false;
        }
        protected override void TurnOnInternal()
        {
            _IsTurnedOn = true;
        }

        private void EnableFirstRunSettingsIfNeeded()
        {
            // The message is only queued, not confirmed as seen, before the flag is cleared, so
            // later constructions skip it either way.
            if (PreferenceUtils.Instance.IsFirstRun)
            {
                ShowFirstRunMessage();
                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }
        private void ConnectToDecoder()
        {
            SwitchRegistrationReceiverState(true);
        }
        private void DisconnectFromDecoder()
        {
            SwitchRegistrationReceiverState(false);
        }

        private void InitializeReceiver()
        {
            if (_barcodeReceiver == null)
            {
                _barcodeReceiver = new AtolSmartTouchBarcodeReceiver(this);
            }
        }

        private void SwitchRegistrationReceiverState(bool need)
        {
            if (_barcodeReceiver != null)
            {
                // For example, a second OnResume while already registered returns here instead of
                // calling RegisterReceiver again.
                if (need == _isRegisteredReceiver)
                    return;

                if (need)
                {
                    _context.RegisterReceiver(_barcodeReceiver, new IntentFilter("DATA_SCAN"));
                    _isRegisteredReceiver = true;
                }
                else
                {
                    _context.UnregisterReceiver(_barcodeReceiver);
                    _isRegisteredReceiver = false;
                }
            }
        }

        private void ShowFirstRunMessage()
        {
            // Queuing the message lets the constructor return without waiting on the message box.
            ThreadPool.QueueUserWorkItem(o =>
            {
                MessageBox.Show(Common.Context, LR.Get(MESSAGE_ABOUT_SCAN_WEDGE), LR.Get("Initial setup"), MessageBoxButtons.OK);
            });
        }
    }
}
