/*
 * Drives a 2D barcode module through the BarcodeUtility singleton. TurnOnInternal and
 * TurnOffInternal open and close the module, and isTurnedOn makes repeated calls do nothing. Open
 * configures the module to deliver results as broadcasts on com.scanner.broadcast with the text in
 * the data extra, and registers a receiver once; that receiver forwards each non-empty result to
 * OnScan. OnPause remembers whether the scanner was on and shuts it; OnResume turns it back on
 * only in that case.
 */
using System;
using Android.Content;
using Alnotor.Barcoding;
using Com.Rscja.Barcode;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Dorvator
{
    class DorvatorC60Scanner : BarcodeScanner
    {
        /// <summary>
        /// Written only by OnPause and read only by OnResume; it stays false until the first pause.
        /// </summary>
        private bool savedStateTurnedOn = false;
        private readonly BarcodeUtility barcodeUtility;
        private BarcodeDataReceiver barcodeDataReceiver;
        private readonly Context context;
        private bool isTurnedOn;
        /// <summary>
        /// Tag for the logcat diagnostics written by this class and its receiver.
        /// </summary>
        private static string TAG = "Barcode2D";
        public DorvatorC60Scanner(Context context)
        {
            barcodeUtility = BarcodeUtility.Instance;
            this.context = context;
        }

        private void StartScan(Context context)
        {
            // If Instance returned null, this check and the matching ones in StopScan and Open
            // make those calls silent no-ops.
            if (barcodeUtility != null)
            {
                Log.LogCatDiag("stopScan", TAG, "StartScan");
                barcodeUtility.Open(context, BarcodeUtility.ModuleType.Barcode2d);
            }
        }

        private void StopScan(Context context)
        {
            if (barcodeUtility != null)
            {
                Log.LogCatDiag("stopScan", TAG, "StopScan");
                barcodeUtility.Close(context, BarcodeUtility.ModuleType.Barcode2d);
            }
        }

        /// <summary>
        /// Within this class, only Open sets the broadcast output and registers the receiver;
        /// TurnOnInternal only opens the module, so without Open no scan reaches OnScan.
        /// </summary>
        public void Open(Context context)
        {
            if (barcodeUtility != null)
            {
                barcodeUtility.SetOutputMode(context, 2); // to broadcast 
                // The action here must match the IntentFilter action below, and the extra name
                // must match the data extra read in OnReceive; otherwise results are never
                // delivered.
                barcodeUtility.SetScanResultBroadcast(context, "com.scanner.broadcast", "data");
                barcodeUtility.Open(context, BarcodeUtility.ModuleType.Barcode2d); // for turn on scanner
                barcodeUtility.SetReleaseScan(context, true);
                barcodeUtility.SetScanOutTime(context, 60); //wait 1 min
                barcodeUtility.SetScanFailureBroadcast(context, false);
                barcodeUtility.EnableContinuousScan(context, false);
                barcodeUtility.EnableEnter(context, false);
                barcodeUtility.EnablePlaySuccessSound(context, true);
                barcodeUtility.CloseKeyboardHelper(context);
                // Registered only once per scanner, so a second Open reapplies the settings but
                // reuses the same receiver.
                if (barcodeDataReceiver == null)
                {
                    barcodeDataReceiver = new BarcodeDataReceiver(OnScan);
                    var filter = new IntentFilter();
                    filter.AddAction("com.scanner.broadcast");
                    context.RegisterReceiver(barcodeDataReceiver, filter);
                }
            }
        }

        public override bool IsTurnedOn
        {
            get { return isTurnedOn; }
        }

        protected override void TurnOffInternal()
        {
            // The guard makes repeated turn-off calls harmless; the module is closed only on the
            // transition from on to off.
            if (!isTurnedOn) return;

            StopScan(context);
            isTurnedOn = false;
        }

        protected override void TurnOnInternal()
        {
            // Likewise, the module is opened only on the transition from off to on.
            if (isTurnedOn) return;

            StartScan(context);
            isTurnedOn = true;
        }

        protected override void OnPause()
        {
            // The state must be saved before TurnOff clears it; otherwise OnResume would always
            // see false.
            savedStateTurnedOn = IsTurnedOn;
            TurnOff();
            // StopScan runs even when the scanner was already off, so the module is closed on
            // every pause.
            StopScan(context);
        }

        protected override void OnResume()
        {
            // Example: if the scanner was on when paused, the saved value is true and TurnOn
            // reopens it here; if it was off, resume does nothing.
            if (savedStateTurnedOn)
                TurnOn();
        }

        /// <summary>
        /// Turns each scan broadcast into an OnScan call carrying the text, the raw CODE_TYPE
        /// string, a mapped type and a true flag.
        /// </summary>
        private class BarcodeDataReceiver : BroadcastReceiver
        {
            private readonly Action<string, string, BarcodeType, bool> onScan;
            public BarcodeDataReceiver(Action<string, string, BarcodeType, bool> onScan)
            {
                this.onScan = onScan;
            }
            public override void OnReceive(Context context, Intent intent)
            {
                string result;
                BarcodeUtility barocode = BarcodeUtility.Instance;
                result = intent.GetStringExtra("data"); //for 1D and 2D 
                string codeType = intent.GetStringExtra("CODE_TYPE");
                // A null or empty data extra is not forwarded; it is logged as Scan fail instead.
                if (result != null && !result.Equals(""))
                {
                    //if barcode is Ean128 we scan as gs1128_databar
                    if (codeType == "EAN128")
                    {
                        // EAN128 maps to Ean128Aka and returns before the log line, so only other
                        // results reach logcat.
                        onScan(result, codeType, BarcodeType.Ean128Aka, true);
                        return;
                    }
                    else
                    {
                        // Every other code type is passed as -1 cast to BarcodeType, leaving only
                        // the raw codeType string to identify it.
                        onScan(result, codeType, (BarcodeType)(-1), true);
                    }

                }

                else
                    result = "Scan fail";

                Log.LogCatDiag(result, TAG, "OnReceive");

            }
        }

        public override void ShowSettings()
        {
            var intent = new Intent();
            intent.SetClassName("com.rscja.scanner", "com.rscja.scanner.ui.MainActivity");
            // NewTask is required by Android when an activity is started from a context that is
            // not an activity.
            intent.SetFlags(ActivityFlags.NewTask);
            context.StartActivity(intent);
        }
    }
}
