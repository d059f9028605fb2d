/*
 * Connects the device's scan service, which works through broadcast intents, to the BarcodeScanner
 * lifecycle. The constructor builds a SpaceM85ScannerAPI and sends a close, so the service stays
 * disabled until OnResume calls OpenScanner. OpenScanner enables the service, selects broadcast
 * output and registers a receiver for RES_ACTION. The hardware trigger keys send start and stop
 * intents. Each result intent reaches OnIntentReceive, which ends the scan and raises OnScan.
 * OnPause and Dispose close the service and unregister the receiver. Power state is read from the
 * wrapper's PowerEnabled flag, which only records what this process last sent.
 */
using System;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using Build = Android.OS.Build;

namespace Alnotor.IntegrationsLib.Space_M85
{
    public class SpaceM85Scanner : BarcodeScanner, IIntentReceiverCallback
    {
        /// <summary>
        /// This text is passed through LR.Get as a lookup key, and it is shown only when the
        /// preference's first-run flag is set.
        /// </summary>
        private const string FIRST_RUN_MESSAGE = "You need to go to the application Scan Setting and turn off Scan Switch, Focus Input, Send Broadcast.";
        private readonly Context _context;
        private readonly SpaceM85ScannerAPI _scannerAPI;
        private BroadcastReceiver _scanReceiver;
        private readonly string _model;
        private bool _isOpen;

        /// <summary>
        /// These key codes are compared with (int)e.KeyCode in both OnGlobalKeyDown and
        /// OnGlobalKeyUp. A code has to be in this array for a press to start a scan or for a
        /// release to stop one.
        /// </summary>
        private readonly int[] _triggers = { 289, 290, 291 };

        public SpaceM85Scanner(Context context)
        {
            Log.LogCat("SpaceM85Scanner ctor");

            _context = context;
            _scannerAPI = new SpaceM85ScannerAPI(context);
            _model = Build.Model.ToLower();
            // Sending a disable at construction leaves the wrapper's IsOpen false. It also means
            // no results are broadcast until OpenScanner runs on resume.
            _scannerAPI.Close();

            // The flag is cleared straight after the message is queued, so the dialog is queued at
            // most once per setting of the preference. This holds even if the user never sees the
            // dialog.
            if (PreferenceUtils.Instance.IsFirstRun)
            {
                ShowFirstRunMessage();
                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            Log.LogCat("Dispose");

            CloseScanner();

            if (_scanReceiver != null)
            {
                Log.LogCat("Dispose _scanReceiver");
                _scanReceiver.Dispose();
            }

            base.Dispose(disposing);
        }

        public override bool IsSettingsAvailable
        {
            get { return true; }
        }

        public override bool IsTurnedOn { get { return _scannerAPI.PowerEnabled; } }

        protected override void OnResume()
        {
            Log.LogCat("OnResume");
            OpenScanner();
        }

        protected override void OnPause()
        {
            Log.LogCat("OnPause");
            CloseScanner();
        }

        private void ShowFirstRunMessage()
        {
            // QueueUserWorkItem returns at once, so the constructor does not wait for the dialog
            // to be shown or dismissed.
            ThreadPool.QueueUserWorkItem(_ =>
                {
                    MessageBox.Show(_context, LR.Get(FIRST_RUN_MESSAGE), LR.Get("Initial setup"),
                                    MessageBoxButtons.OK);
                });
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // Key autorepeat events have RepeatCount above 0 and are ignored. Holding the trigger
            // therefore sends exactly one start intent. Nothing is sent while the power flag is
            // off.
            if (!IsTurnedOn || e.Event.RepeatCount > 0 || _scannerAPI == null)
                return;

            if (IsTriggerKey((int) e.KeyCode) && _scannerAPI.IsOpen)
            {
                // Marking the event handled consumes the trigger key, so it is not passed on as
                // ordinary input.
                e.Handled = true;
                _scannerAPI.StartScan();
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (_scannerAPI == null)
                return;

            // A stop is sent only while ScanStarted is true. OnIntentReceive already calls
            // StopScan after a read, so releasing the key after a successful scan sends nothing
            // more.
            if (_scannerAPI.ScanStarted && IsTriggerKey((int) e.KeyCode) && _scannerAPI.IsOpen)
            {
                e.Handled = true;
                _scannerAPI.StopScan();
            }
        }

        private bool IsTriggerKey(int key)
        {
            return _triggers.Contains(key);
        }

        protected override void TurnOffInternal()
        {
            Log.LogCat("TurnOffInternal");

            // PowerEnabled starts false in a new wrapper. A TurnOff before any TurnOn therefore
            // sends no intent at all.
            if (_scannerAPI.PowerEnabled)
                _scannerAPI.EnablePower(false);
        }

        protected override void TurnOnInternal()
        {
            Log.LogCat("TurnOnInternal");

            if (!_scannerAPI.PowerEnabled)
                _scannerAPI.EnablePower(true);
        }

        private void OpenScanner()
        {
            Log.LogCat("OpenScanner");

            // The _isOpen guard runs the enable-and-power handshake once per open cycle, and
            // CloseScanner resets it. The two 500 ms sleeps block the calling thread, which is the
            // OnResume path, for about a second. The power flag is re-sent unchanged. In a fresh
            // wrapper that flag is false, so a power-off intent goes out unless TurnOnInternal has
            // already run.
            if (!_isOpen)
            {
                _scannerAPI.Open();
                Thread.Sleep(500);
                _scannerAPI.EnablePower(_scannerAPI.PowerEnabled);
                Thread.Sleep(500);
                _isOpen = true;
            }
            // These settings are sent on every resume, even when the service is already open. They
            // turn the light off, set output mode 1 (broadcast, which makes results arrive as
            // RES_ACTION intents), unlock the scan key, enable beep and vibrate, and set
            // terminator 0 (none).
            _scannerAPI.LightSet(false);
            _scannerAPI.SetOutputMode(1);
            _scannerAPI.UnlockScanKey();
            _scannerAPI.EnablePlayBeep(true);
            _scannerAPI.EnablePlayVibrate(true);
            _scannerAPI.EnableAddKeyValue(0);
            // The receiver is created on the first open and the same instance is reused
            // afterwards. It is registered only for RES_ACTION.
            _context.SafeRegisterReceiver(_scanReceiver ?? (_scanReceiver = new IntentReceiver(this)),
                                          new IntentFilter(SpaceM85ScannerAPI.RES_ACTION), true);
        }

        private void CloseScanner()
        {
            Log.LogCat("CloseScanner");

            // Closing and unregistering each sit in their own try, so a failure in the first step
            // does not skip the second. Dispose calls this method again after OnPause has already
            // unregistered. Any exception from that repeated call is logged and not thrown.
            try
            {
                _scannerAPI.Close();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            try
            {
                _context.UnregisterReceiver(_scanReceiver);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            _isOpen = false;
        }

        public void OnIntentReceive(Context context, Intent intent)
        {
            Log.LogCat("OnIntentReceive");

            // Results are read from the "value" extra for the barcode text and the "type" extra
            // for the code type.
            if (intent.Action == SpaceM85ScannerAPI.RES_ACTION)
            {
                string barcode = intent.GetStringExtra("value");
                string codetype = intent.GetStringExtra("type");

                // Ending the scan here clears ScanStarted, so the later trigger release does not
                // send a second stop.
                if (_scannerAPI != null && _scannerAPI.ScanStarted)
                {
                    _scannerAPI.StopScan();
                }

                OnScanCallback(barcode, codetype);
            }
        }

        /// <summary>
        /// Every scan is reported with BarcodeType.UNKNOWN_BARCODE. The barcode text is passed on
        /// unchanged, and the codetype string is not mapped to a type.
        /// </summary>
        private void OnScanCallback(string barcode, string codetype)
        {
            Log.LogCat("OnScanCallback");

            OnScan(barcode, BarcodeType.UNKNOWN_BARCODE);
        }
    }
}
