/*
 * Connects a Bluetooth scanning ring through the ScanWizard app. Scans arrive as broadcasts with
 * action MEF_SR_ACTION, and the "data" extra is passed to OnScan as an Unknown barcode type. The
 * constructor registers the receiver and then runs a dialog sequence; OnResume and OnPause
 * re-register and unregister, with isReceiverRegistered keeping those calls paired. On the first
 * run the user gets a connection walkthrough that opens ScanWizard, then a troubleshooting note,
 * and after that note is dismissed, a symbology settings prompt. On later runs a single yes/no
 * prompt offers to open ScanWizard.
 */
using Android.Content;

using Alnotor.Warehouse.Compact;
using System;
using System.Threading;
using System.Threading.Tasks;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Meferi.MS300R
{
    /// <summary>
    /// Meferi 300RS scanning ring integration.
    /// </summary>
    internal class MeferiMS300RScanner : BarcodeScanner, IIntentReceiverCallback
    {
        private const string BROADCAST_ACTION = "android.intent.action.MEF_SR_ACTION";
        private readonly Context _context;
        private IntentReceiver _receiver;

        private bool isTurnedOn;

        /// <summary>
        /// Запомним регистрацию, едь точно так же при тригерах будут срабатывать(
        /// </summary>
        private bool isReceiverRegistered;

        /// <summary>
        /// Makes the unregister run on the first Dispose call only; base.Dispose is still called
        /// every time.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Defines whether the device associated with this interface is turned on.
        /// </summary>
        /// <value>True if the device associated with this interface is turned on; otherwise, returns False.</value>
        public override bool IsTurnedOn
        {
            get { return isTurnedOn; }
        }

        public MeferiMS300RScanner(Context context)
        {
            try
            {
                _context = context;
                _receiver = new IntentReceiver(this);
                RegisterReceiver();
                // Runs on every construction, so some connection dialog is always shown, not only
                // on the first run.
                EnableMS300RS();
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex);
            }
        }

        private void EnableMS300RS()
        {
            try
            {
                // Created unsignaled; it orders the dialogs so the settings prompt waits until the
                // troubleshooting dialog's callback calls Set.
                var waitHandle = new ManualResetEvent(false);

                if (PreferenceUtils.Instance.IsFirstRun)
                {
                    // Cleared before any dialog is shown, so the first-run walkthrough is not
                    // repeated even if showing it fails.
                    PreferenceUtils.Instance.IsFirstRun = false;

                    MessageBox.Show(_context,
                        LR.Get("To make the scanner ring work, you must connect it to the device via the ScanWizard app. The app will open after you click \"OK.\" Once it's open, toggle the \"Bluetooth Status\" option to ON and click the \"Connect\" button below. In the menu that appears, select the ring from the device list (it will have the same MAC address as the one printed on the device's box) and choose the SPP mode. After that, return to the main app."),
                        LR.Get("MS300RS Scanner Connection"),
                        MessageBoxButtons.Ok,
                        (ok) =>
                        {
                            // When ok is true, ScanWizard is launched and a background task is
                            // queued that waits for the troubleshooting dialog to be dismissed.
                            if (ok)
                            {
                                StartEnableMS300RScanActivity();

                                // The wait runs on Task.Run so the blocking WaitOne does not hold
                                // up the dialog callback. WaitOne has no timeout, so this task
                                // stays blocked until Set is called.
                                Task.Run(() =>
                                {
                                    waitHandle.WaitOne();
                                    MessageBox.Show(_context,
                                        LR.Get(
                                            "By default, the DataMatrix Inverse, EAN-13, and UPC-A addons are disabled. You can enable them through ScanWizard by navigating to Scan Settings -> Symbology Settings. To enable DataMatrix Inverse, select the \"Data Matrix\" option, then choose \"Inverse Autodetect\". To enable the addons, select the \"UPC/EAN/JAN\" option from the previous menu, then choose \"Autodiscriminate UPC/EAN/JAN with Supplementals\". Would you like to open ScanWizard now?"),
                                        LR.Get("MS300R Scanner Settings"),
                                        MessageBoxButtons.OkCancel,
                                        (d) =>
                                        {
                                            // Choosing OK reopens ScanWizard so the user can
                                            // change the symbology settings described in the
                                            // message.
                                            if (d)
                                            {
                                                StartEnableMS300RScanActivity();
                                            }
                                        });
                                });
                            }

                            // Shown whether or not ok was true. When ok is false no task is
                            // waiting, and the later Set releases nothing.
                            MessageBox.Show(_context,
                                LR.Get(
                                    "Should any issues related to the ring's functionality arise, close the app, remove the ring from the list of connected Bluetooth devices, and pair it with the device again as you did the first time."),
                                LR.Get("MS300R Scanner Troubleshooting"),
                                MessageBoxButtons.Ok,
                                (e) =>
                                {
                                    // Signalling here releases the task waiting at WaitOne, which
                                    // then shows the settings prompt.
                                    waitHandle?.Set();
                                });
                        });
                }
                else
                {
                    // On later runs only one prompt appears, and ScanWizard opens only if the user
                    // answers yes.
                    MessageBox.Show(_context,
                        LR.Get(
                            "Before usage, the ring must be connected to the device. Do you wish to open ScanWizard now?"),
                        LR.Get("MS300RS Scanner Connection"),
                        MessageBoxButtons.YesNo,
                        (ok) =>
                        {
                            if (ok)
                            {
                                StartEnableMS300RScanActivity();
                            }
                        });
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex);
            }
        }

        private void StartEnableMS300RScanActivity()
        {
            try
            {
                var launchIntent = new Intent();
                // The explicit component targets one activity in the com.meferi.scanwizard
                // package. If that app is not installed, StartActivity throws; the exception is
                // caught and logged.
                launchIntent.SetComponent(new ComponentName("com.meferi.scanwizard",
                    "com.meferi.scanwizard.ui.activity.PermissionRequestActivity"));
                if (launchIntent != null)
                {
                    _context.StartActivity(launchIntent);
                }
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
            }
        }

        protected override void OnPause()
        {
            UnregisterReceiver();

            base.OnPause();
        }

        protected override void OnResume()
        {
            RegisterReceiver();

            base.OnResume();
        }

        private void RegisterReceiver()
        {
            try
            {
                // The guard keeps repeated calls from the constructor and OnResume from
                // registering the receiver twice.
                if (!isReceiverRegistered)
                {
                    // exported: true lets broadcasts sent by the ScanWizard side, another app,
                    // reach this receiver.
                    _context.SafeRegisterReceiver(_receiver, new IntentFilter(BROADCAST_ACTION), exported: true);
                    isReceiverRegistered = true;
                }
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
            }
        }

        private void UnregisterReceiver()
        {
            try
            {
                if (isReceiverRegistered)
                {
                    _context.UnregisterReceiver(_receiver);
                    // Cleared only after a successful unregister; if the call throws, the flag
                    // stays true and a later call tries again.
                    isReceiverRegistered = false;
                }
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
            }
        }

        /// <summary>
        /// Releases resources used by the scanner.
        /// Called from Dispose and finalizer.
        /// </summary>
        /// <param name="disposing">True, when called from Dispose;</param>
        ///  false, when called from finalizer.
        protected override void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                _isDisposed = true;
                // The receiver is unregistered only when disposing is true, so a finalizer call
                // leaves the registration alone, unlike the MC45 scanner.
                if (disposing)
                {
                    UnregisterReceiver();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when a scanner intent is received in the associated BroadcastReceiver.
        /// </summary>
        /// <param name="context">The Context in which the receiver is running.</param>
        /// <param name="intent">The Intent being received.</param>
        public void OnIntentReceive(Context context, Intent intent)
        {
            try
            {
                // GetStringExtra returns null when the extra is absent, and that null reaches
                // OnScan unchanged.
                var data = intent.GetStringExtra("data");

                Log.Write("OnIntentReceive" + data, Log.LogType.Debug);

                OnScan(data, Alnotor.Barcoding.BarcodeType.Unknown, true);
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex);
            }
        }

        /// <summary>
        /// Turns off the hardware device specified in the specific implementation.
        /// </summary>
        protected override void TurnOffInternal()
        {
            // Only the flag changes; the receiver stays registered and incoming scans are still
            // forwarded to OnScan.
            isTurnedOn = false;
        }

        /// <summary>
        /// Turns on the hardware device specified in the specific implementation.
        /// </summary>
        protected override void TurnOnInternal()
        {
            isTurnedOn = true;
        }
    }
}
