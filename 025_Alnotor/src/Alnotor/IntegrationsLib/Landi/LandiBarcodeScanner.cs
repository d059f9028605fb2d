/*
 * Drives a scanner service through broadcasts. TurnOnInternal and TurnOffInternal send start and
 * stop actions through ToggleScanner and record the state. A receiver filtered to one data action
 * passes each decoded string to OnScan. Registration is tracked by _isRegisterReceiver, so the
 * constructor, OnResume, OnPause and Dispose can call register and unregister in any order without
 * registering twice. ShowSettings tries the service's settings activity, then its launcher
 * activity, then the base implementation, and nearly every step logs exceptions instead of
 * throwing them.
 */
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.Landi
{
    public class LandiBarcodeScanner : BarcodeScanner, IIntentReceiverCallback
    {
        /// <summary>
        /// Action the receiver listens for; the decoded text arrives in the DATA extra.
        /// </summary>
        private const string BARCODE_SCANNED = "com.rockos.android.scanner.DATA";
        private const string SCANNER_SETTINGS = "com.rockos.android.scanner";
        private const string SCANNER_SETTINGS_ACTIVITY = "com.rockos.android.scanner.settings.SettingsActivity";
        /// <summary>
        /// Broadcast actions that ToggleScanner sends to start and stop the scanner service.
        /// </summary>
        private const string ACTION_START_SCAN = "sdksuite-scanner";
        private const string ACTION_STOP_SCAN = "sdksuite-scanner-stop";
        private const string DATA = "data";

        Context _context;
        BroadcastReceiver _receiver;
        IntentFilter _intentFilter;

        bool _isTurnedOn = false;
        /// <summary>
        /// True between a successful SafeRegisterReceiver and the matching UnregisterReceiver; it
        /// makes both calls do nothing when repeated.
        /// </summary>
        bool _isRegisterReceiver;

        public override bool IsTurnedOn { get { return _isTurnedOn; } }

        public LandiBarcodeScanner(Context context)
        {
            _context = context;
            _receiver = new IntentReceiver(this);
            _intentFilter = new IntentFilter();
            _intentFilter.AddAction(BARCODE_SCANNED);

            RegisterReceiver();
        }

        /// <summary>
        /// Decoded data is forwarded here whatever IsTurnedOn says. The barcode type is not read
        /// from the intent and is passed as -1 cast to BarcodeType, and a missing extra is passed
        /// on as null.
        /// </summary>
        public void OnIntentReceive(Context context, Intent intent)
        {
            try
            {
                string barcode = intent.GetStringExtra(DATA);
                this.OnScan(barcode, unchecked((BarcodeType)(-1)), true);
            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }

        protected override void TurnOffInternal()
        {
            try
            {
                // ToggleScanner logs its own failures, so the flag keeps its previous value when
                // the stop broadcast cannot be sent.
                ToggleScanner(isTurningOn: false);

            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
        }

        protected override void TurnOnInternal()
        {
            try
            {
                ToggleScanner(isTurningOn: true);

            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
        }

        protected override void OnResume()
        {
            try
            {
                RegisterReceiver();
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
        }

        protected override void OnPause()
        {
            try
            {
                UnregisterReceviver();
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
        }

        public override void ShowSettings()
        {
            try
            {
                var intent = new Intent();
                // An explicit component opens the settings screen directly. NewTask lets a
                // non-activity context start it, and ClearTop brings an existing instance of that
                // activity forward.
                intent.SetComponent(new ComponentName(SCANNER_SETTINGS, SCANNER_SETTINGS_ACTIVITY));
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                // A null result means no installed activity matches the component, so the
                // package's launcher is tried instead.
                if (_context.PackageManager.ResolveActivity(intent, 0) != null)
                {
                    _context.StartActivity(intent);
                    return;
                }
                else
                {
                    var launchIntent = _context.PackageManager.GetLaunchIntentForPackage(SCANNER_SETTINGS);
                    if (launchIntent != null)
                    {
                        launchIntent.AddFlags(ActivityFlags.NewTask);
                        _context.StartActivity(launchIntent);
                        return;
                    }
                    else
                    {
                        // Thrown only so that the catch below logs it; control then falls through
                        // to base.ShowSettings.
                        throw new ActivityNotFoundException("Cannot find settings activity: " + SCANNER_SETTINGS_ACTIVITY);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }

            // Reached only when neither launch succeeded, because both success paths return first.
            base.ShowSettings();
        }


        private void RegisterReceiver()
        {
            try
            {
                if (_isRegisterReceiver)
                {
                    return;
                }

                _context.SafeRegisterReceiver(_receiver, _intentFilter);
                // The flag is set only after registration succeeds, so a failed attempt is retried
                // on the next OnResume.
                _isRegisterReceiver = true;
            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }

        private void UnregisterReceviver()
        {
            try
            {
                if (!_isRegisterReceiver)
                {
                    return;
                }

                _context.UnregisterReceiver(_receiver);
                // Cleared only after a successful unregister; if it throws, the flag stays true
                // and the next call tries again.
                _isRegisterReceiver = false;
            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }

        private void ToggleScanner(bool isTurningOn)
        {
            try
            {
                if (isTurningOn)
                {
                    var intent = new Intent(ACTION_START_SCAN);
                    _context.SendBroadcast(intent);
                    // State is recorded after the broadcast is sent, so an exception in
                    // SendBroadcast leaves _isTurnedOn unchanged.
                    _isTurnedOn = true;
                }
                else
                {
                    var intent = new Intent(ACTION_STOP_SCAN);
                    _context.SendBroadcast(intent);
                    _isTurnedOn = false;
                }
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // The receiver is removed before base disposal; any exception from either call is
                // logged and swallowed.
                UnregisterReceviver();
                base.Dispose(disposing);
            }
            catch (System.Exception exception)
            {
                Log.Write(exception);
            }
        }
    }
}
