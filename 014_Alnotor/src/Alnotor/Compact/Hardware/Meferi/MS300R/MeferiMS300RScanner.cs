/*
 * Receives barcodes from a ring scanner as broadcasts. The constructor registers an IntentReceiver
 * for the ring action and then shows dialogs that send the user to the ScanWizard app to pair the
 * ring. Each broadcast's "data" extra goes to OnScan with type Unknown. The receiver is
 * unregistered on pause and dispose and registered again on resume. isReceiverRegistered keeps it
 * from being registered twice or unregistered when it is not registered. TurnOn and TurnOff only
 * flip a flag, and this class forwards broadcasts without checking it.
 */
using Android.Content;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Preferences;
using System;
using System.Threading;
using System.Threading.Tasks;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Meferi.MS300R
{
    class MeferiMS300RScanner : BarcodeScanner, IIntentReceiverCallback
    {
        private const string BROADCAST_ACTION = "android.intent.action.MEF_SR_ACTION";
        
        private readonly Context _context;
        private IntentReceiver _receiver;

        private bool isTurnedOn = false;
        private bool isReceiverRegistered = false;
        private bool _isDisposed;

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
                EnableMS300RS();
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }

        private void EnableMS300RS()
        {
            try
            {
                // Links two dialogs: the background task waits on this event until the
                // troubleshooting dialog is dismissed, and only then shows the settings prompt.
                var manualResetEvent = new ManualResetEvent(false); // не сигнализированный по умолчанию
                // The preference is cleared before the dialogs appear, so the full sequence runs
                // once. Every later construction gets only the short Yes/No prompt.
                if (PreferenceUtils.Instance.IsFirstRun)
                {
                    PreferenceUtils.Instance.IsFirstRun = false;
                    MessageBox.Show(_context, LR.Get("To make the scanner ring work, you must connect it to the device via the ScanWizard app. The app will open after you click \"OK.\" Once it's open, toggle the \"Bluetooth Status\" option to ON and click the \"Connect\" button below. In the menu that appears, select the ring from the device list (it will have the same MAC address as the one printed on the device's box) and choose the SPP mode. After that, return to the main app."), LR.Get("MS300RS Scanner Connection"),
                        MessageBoxButtons.Ok,
                        ok =>
                        {
                            if (ok)
                            {
                                StartEnableMS300RScanActivity();
                                // The wait runs on a pool thread so that blocking on the event
                                // does not hold up the callback that started it.
                                Task.Run(() =>
                                {
                                    manualResetEvent.WaitOne(); // Ожидаем сигнализации
                                    MessageBox.Show(_context, LR.Get("By default, the DataMatrix Inverse, EAN-13, and UPC-A addons are disabled. You can enable them through ScanWizard by navigating to Scan Settings -> Symbology Settings. To enable DataMatrix Inverse, select the \"Data Matrix\" option, then choose \"Inverse Autodetect\". To enable the addons, select the \"UPC/EAN/JAN\" option from the previous menu, then choose \"Autodiscriminate UPC/EAN/JAN with Supplementals\". Would you like to open ScanWizard now?"), LR.Get("MS300R Scanner Settings"),
                                        MessageBoxButtons.OkCancel,
                                        b =>
                                        {
                                            if (b)
                                            {
                                                StartEnableMS300RScanActivity();
                                            }
                                        });
                                });
                            }

                            // Shown whether or not the first dialog returned true. Its callback
                            // sets the event, which releases the waiting task. If no task was
                            // started, setting the event has no effect.
                            MessageBox.Show(_context, LR.Get("Should any issues related to the ring's functionality arise, close the app, remove the ring from the list of connected Bluetooth devices, and pair it with the device again as you did the first time."), LR.Get("MS300R Scanner Troubleshooting"),
                                MessageBoxButtons.Ok,
                                d =>
                                {
                                    manualResetEvent?.Set();
                                });
                        });
                }
                else
                {
                    MessageBox.Show(_context, LR.Get("Before usage, the ring must be connected to the device. Do you wish to open ScanWizard now?"), LR.Get("MS300RS Scanner Connection"),
                        MessageBoxButtons.YesNo,
                        ok =>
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
                Log.Write(ex, Log.LogType.Error);
            }
        }

        private void StartEnableMS300RScanActivity()
        {
            try
            {
                var intent = new Intent();
                // Targets a specific activity in the ScanWizard package. If that app is missing,
                // StartActivity throws, and the exception is caught and logged.
                intent.SetComponent(new ComponentName("com.meferi.scanwizard", "com.meferi.scanwizard.ui.activity.PermissionRequestActivity"));
                if (intent != null)
                {
                    _context.StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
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
                if (!isReceiverRegistered)
                {
                    // The flag is set only after the call returns, so a failed registration leaves
                    // it false and the next RegisterReceiver tries again.
                    _context.SafeRegisterReceiver(_receiver, new IntentFilter(BROADCAST_ACTION), exported: true);
                    isReceiverRegistered = true;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }

        private void UnregisterReceiver()
        {
            try
            {
                if (isReceiverRegistered)
                {
                    // The flag is cleared only after a successful unregister, so the call is
                    // skipped when nothing is registered.
                    _context.UnregisterReceiver(_receiver);
                    isReceiverRegistered = false;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// _isDisposed makes the unregister happen at most once, while base.Dispose is still called
        /// every time.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                _isDisposed = true;
                if (disposing)
                {
                    UnregisterReceiver();
                }
            }
            base.Dispose(disposing);
        }

        public void OnIntentReceive(Context context, Intent intent)
        {
            try
            {
                // If the extra is absent, barcode is null and is passed to OnScan as it is.
                var barcode = intent.GetStringExtra("data");
                Log.Write("OnIntentReceive" + barcode, Log.LogType.Information);
                OnScan(barcode, BarcodeType.Unknown, true);
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Only the flag changes. The receiver stays registered, so broadcasts keep reaching
        /// OnScan.
        /// </summary>
        protected override void TurnOffInternal()
        {
            isTurnedOn = false;
        }

        protected override void TurnOnInternal()
        {
            isTurnedOn = true;
        }
    }
}
