/*
 * Drives the scanner through broadcasts. Configuration goes out as an intent with a power extra
 * and option extras, and results come back through an IntentReceiver registered in the
 * constructor. Construction registers the receiver and powers the scanner off, and TurnOnInternal
 * and TurnOffInternal resend the configuration only when isTurnedOn actually changes. A successful
 * result turns the scanner off and passes the text, with a type from the caller's conversion
 * function, to OnScan. Dispose unregisters the receiver and leaves the scanner powered on with
 * different trigger, scan-mode and auto-enter values.
 */
using System;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact;
using Thread = System.Threading.Thread;

namespace Alnotor.IntegrationsLib.Newland
{
    public class Nq300IntentScanner : BarcodeScanner, IIntentReceiverCallback
    {
        public const string barcodeConfigIntent = "ACTION_BAR_SCANCFG";
        public const string barcodeConfigExtraPower = "EXTRA_SCAN_POWER";
        public const string barcodeConfigExtraTriggerMode = "EXTRA_TRIG_MODE";
        public const string barcodeConfigExtraScanMode = "EXTRA_SCAN_MODE";
        public const string barcodeConfigExtraScanAutoEnter = "EXTRA_SCAN_AUTOENT";
        public const string barcodeConfigExtraScanSound = "EXTRA_SCAN_NOTY_SND";
        public const string barcodeConfigExtraScanLed = "EXTRA_SCAN_NOTY_LED";
        public const string barcodeConfigExtraScanInterval = "EXTRA_SCAN_INTERVAL";

        public const string barcodeReadIntent = "nlscan.action.SCANNER_RESULT";
        public const string barcodeReadIntentExtraBarcode = "SCAN_BARCODE1";
        public const string barcodeReadIntentExtraState = "SCAN_STATE";
        public const string barcodeReadIntentExtraBarcodeType = "SCAN_BARCODE_TYPE";

        private Context context;
        private bool isTurnedOn;
        private IntentReceiver _receiver;
        /// <summary>
        /// Supplied by the device class to turn the numeric type extra into a BarcodeType; it
        /// receives -1 when the intent has no type.
        /// </summary>
        private Func<int, BarcodeType> convertFunction;
        /// <summary>
        /// When true, configuration intents carry only the power extra, and every other scanner
        /// setting on the device is left unchanged.
        /// </summary>
        private bool _noConfig;

        public Nq300IntentScanner(Context context, Func<int, BarcodeType> convertFunction, bool noConfig = false)
        {
            this.context = context;
            this.convertFunction = convertFunction;
            _noConfig = noConfig;
            Initialize();
        }

        /// <summary>
        /// The finalizer runs the same teardown with disposing set to false, including
        /// unregistering and the final configuration broadcast.
        /// </summary>
        ~Nq300IntentScanner()
        {
            Dispose(false);
        }

        public override bool ShowScanButton => false;

        private void Initialize()
        {
            RegisterReceiver();
            // Starts in the off state, which matches isTurnedOn's default of false.
            SendBroadcastConfig(false);
        }

        /// <summary>
        /// The defaults are what every power toggle sends; only Dispose passes other values.
        /// Example: TurnOnInternal sends power 1, trigger mode 2, scan mode 3, auto-enter 0, sound
        /// 1, LED 1 and interval 1000.
        /// </summary>
        private void SendBroadcastConfig(bool enable, int triggerMode = 2, int scanMode = 3, bool autoEnter = false, int scaninterval = 1000, bool beepSound = true, bool scanLed = true)
        {
            var configIntent = new Intent(barcodeConfigIntent);

            configIntent.PutExtra(barcodeConfigExtraPower, enable ? 1 : 0);
            if (!_noConfig)
            {
                configIntent.PutExtra(barcodeConfigExtraTriggerMode, triggerMode);
                configIntent.PutExtra(barcodeConfigExtraScanMode, scanMode);
                configIntent.PutExtra(barcodeConfigExtraScanAutoEnter, autoEnter ? 1 : 0);
                configIntent.PutExtra(barcodeConfigExtraScanSound, beepSound ? 1 : 0);
                configIntent.PutExtra(barcodeConfigExtraScanLed, scanLed ? 1 : 0);
                // The interval is put as a long extra, while the other options are ints.
                configIntent.PutExtra(barcodeConfigExtraScanInterval, (long)scaninterval);
            }
            context.SendBroadcast(configIntent);
            // Blocks the calling thread for 100 ms after every broadcast, so constructing,
            // toggling or disposing the scanner costs at least that long each time.
            Thread.Sleep(100);
        }

        protected override void Dispose(bool disposing)
        {
            UnregisterReceiver();

            // Power on with trigger mode 1, scan mode 2 and auto-enter on, with the other options
            // at their defaults; with noConfig only the power extra is sent.
            SendBroadcastConfig(true, 1, 2, true);

            base.Dispose(disposing);
        }

        public override bool IsTurnedOn
        {
            get { return isTurnedOn; }
        }

        protected override void TurnOffInternal()
        {
            if (isTurnedOn)
            {
                isTurnedOn = false;
                SendBroadcastConfig(false);
            }
        }

        protected override void TurnOnInternal()
        {
            if (!isTurnedOn)
            {
                isTurnedOn = true;
                SendBroadcastConfig(true);
            }
        }

        private void OnIntentBarcode(Intent intent)
        {
            if (intent.HasExtra(barcodeReadIntentExtraState))
            {
                var state = intent.GetStringExtra(barcodeReadIntentExtraState);
                if (!String.IsNullOrEmpty(state) && state == "ok" && intent.HasExtra(barcodeReadIntentExtraBarcode))
                {
                    string barcode = intent.GetStringExtra(barcodeReadIntentExtraBarcode);
                    if (!String.IsNullOrEmpty(barcode))
                    {
                        var symType = -1;
                        if (intent.HasExtra(barcodeReadIntentExtraBarcodeType))
                        {
                            symType = intent.GetIntExtra(barcodeReadIntentExtraBarcodeType, -1);
                        }
                        // Turning off before OnScan means the scan handlers see the scanner
                        // already off.
                        TurnOffAfterSuccessScan();
                        OnScan(barcode, convertFunction.Invoke(symType));
                    }
                }
            }
        }

        private void RegisterReceiver()
        {
            _receiver = new IntentReceiver(this);
            var filter = new IntentFilter(barcodeReadIntent);
            context.SafeRegisterReceiver(_receiver, filter, exported: true);
        }

        private void UnregisterReceiver()
        {
            context.UnregisterReceiver(_receiver);
            _receiver.Dispose();
            _receiver = null;
        }

        public void OnIntentReceive(Context context, Intent intent)
        {
            OnIntentBarcode(intent);
        }
    }
}
