/*
 * Wraps an A25ScannerImpl engine as a BarcodeScanner. OnResume opens and configures the engine and
 * registers a receiver for its RES_ACTION broadcasts, and OnPause closes the engine and
 * unregisters the receiver. Button1 to Button3 start a scan when pressed and stop it when
 * released. Each result broadcast stops any running scan and is passed to onScanCallback, which
 * trims line ends and reports the value through OnScan. The power state is copied into savedState
 * when the engine closes and applied again when it reopens, so on or off survives a pause.
 */
using Android.Util;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Android.Content;
using System;

namespace Alnotor.Compact.Hardware.CSI
{
    public class A25Scanner : BarcodeScanner
    {
        private Context context;
        private A25ScannerImpl scanner;
        private BroadcastReceiver scanReceiver;
        /// <summary>
        /// Power state carried across a close and reopen. It starts false, so the first open leaves
        /// the engine powered off.
        /// </summary>
        private bool savedState = false;

        public A25Scanner(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// The engine is built and configured only while scanner is null, but the receiver is
        /// registered on every call. DisposeScanner nulls both, so the two are always recreated as
        /// a pair.
        /// </summary>
        private void InitScannerObject()
        {
            if (scanner == null)
            {
                scanner = new A25ScannerImpl(context);

                scanner.open();
                scanner.lightSet(false);
                scanner.setOutputMode(1);
                scanner.unlockScanKey();
                scanner.enablePlayBeep(true);
                // Restores the power state that DisposeScanner saved. Before the first pause this
                // is false.
                scanner.enablePower(savedState);
            }

            var filter = new IntentFilter(A25ScannerImpl.RES_ACTION);
            if (scanReceiver == null)
            {
                // The receiver keeps the engine reference it is given here. Creating it after the
                // engine means it stops the engine that is currently open.
                scanReceiver = new ScannerResultReceiver(log, onScanCallback, scanner);
            }
            context.RegisterReceiver(scanReceiver, filter);
        }

        protected override void OnPause()
        {
            DisposeScanner();
        }

        protected override void OnResume()
        {
            InitScannerObject();
        }

        void log(string obj)
        {
            Log.Debug("A25", obj);
            Log.Debug("CSIMINI", obj);
        }

        void onScanCallback(string barcode, string codetype)
        {
            // codetype is ignored and every scan is reported as Invalid. Example: value "123\r"
            // arrives from the receiver as "123\r\n"; Trim('\n') gives "123\r", then Trim('\r')
            // gives "123".
            OnScan(barcode.Trim('\n').Trim('\r'), BarcodeType.Invalid, true);
        }

        /// <summary>
        /// The null check matters because DisposeScanner unregisters the receiver whether or not
        /// one is registered.
        /// </summary>
        public override void Dispose()
        {
            if (scanner != null)
            {
                DisposeScanner();
            }
            base.Dispose();
        }

        private void DisposeScanner()
        {
            // IsTurnedOn reads scanner.PowerEnabled, so the state must be saved before the engine
            // is closed and nulled.
            savedState = IsTurnedOn;
            if (scanner != null)
            {
                scanner.close();
            }
            scanner = null;
            context.UnregisterReceiver(scanReceiver);
            scanReceiver = null;
        }

        public override bool IsSettingsAvailable => true;

        public override void ShowSettings()
        {
            scanner.ShowUI();
        }

        protected override void OnGlobalKeyDown(object sender, Android.Views.View.KeyEventArgs e)
        {
            if (e.KeyCode == Keycode.Button3 || e.KeyCode == Keycode.Button1 || e.KeyCode == Keycode.Button2)
            {
                // RepeatCount == 0 keeps auto-repeat events from a held key from restarting the
                // scan. When powered off, the key falls through to the base handler.
                if (scanner != null && IsTurnedOn && e.Event.RepeatCount == 0)
                {
                    log("Down; starting");
                    scanner.scan_start();
                    e.Handled = true;
                    return;
                }
            }

            base.OnGlobalKeyDown(sender, e);
        }

        protected override void OnGlobalKeyUp(object sender, Android.Views.View.KeyEventArgs e)
        {
            if (e.KeyCode == Keycode.Button3 || e.KeyCode == Keycode.Button1 || e.KeyCode == Keycode.Button2)
            {
                log("Up: stopping");
                // The receiver may already have stopped the scan after a decode. In that case
                // ScanStarted is false and the release goes to the base handler.
                if (scanner != null && scanner.ScanStarted)
                {
                    log("really stopping");
                    scanner.scan_stop();
                    e.Handled = true;
                }
                else
                {
                    base.OnGlobalKeyUp(sender, e);
                }
            }
            else
            {
                base.OnGlobalKeyUp(sender, e);
            }
        }

        /// <summary>
        /// Reads the engine directly, so this needs an open engine, which exists between OnResume
        /// and OnPause.
        /// </summary>
        public override bool IsTurnedOn => scanner.PowerEnabled;

        protected override void TurnOffInternal() => scanner.enablePower(false);

        protected override void TurnOnInternal() => scanner.enablePower(true);

        private class ScannerResultReceiver : BroadcastReceiver
        {
            private Action<string> logAction;
            private Action<string, string> onScanAction;
            private A25ScannerImpl scanner;

            public ScannerResultReceiver(Action<string> action, Action<string, string> onScanAction, A25ScannerImpl scanner)
            {
                logAction = action;
                this.onScanAction = onScanAction;
                this.scanner = scanner;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                if (intent.Action == A25ScannerImpl.RES_ACTION)
                {
                    // A newline is appended here and removed again by onScanCallback.
                    var barcode = intent.GetStringExtra("value") + '\n';
                    var length = intent.GetIntExtra("length", 0);
                    var barType = intent.GetStringExtra("type");
                    log(barType + barcode);

                    if (scanner != null)
                    {
                        log(string.Format("reciever stop ({0})", scanner.ScanStarted));
                        // Stopping on each result means one trigger press yields one read even
                        // while the key is still held.
                        if (scanner.ScanStarted)
                        {
                            log("reciever really stop");
                            scanner.scan_stop();
                        }
                    }

                    onScanAction(barcode, barType);
                }
            }

            private void log(string v)
            {
                logAction?.Invoke(v);
            }
        }
    }
}
