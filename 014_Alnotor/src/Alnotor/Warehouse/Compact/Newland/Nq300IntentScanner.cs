/*
 * Controls a scan engine through Android broadcasts: each change goes out as one
 * ACTION_BAR_SCANCFG intent built by SendBroadcastConfig, and successful reads return as
 * nlscan.action.SCANNER_RESULT intents. Construction registers the receiver and sends a
 * powered-off config. TurnOnInternal and TurnOffInternal send power changes only when isTurnedOn
 * actually changes. Each result's type code is converted by a caller-supplied function. Disposal
 * unregisters the receiver, then leaves the engine powered in another trigger and scan mode.
 */
using Android.Content;
using System;
using System.Threading;
using Android.Runtime;
using Alnotor.Barcoding;
using Java.Interop;

namespace Alnotor.Warehouse.Compact.Newland
{
    public class Nq300IntentScanner : BarcodeScanner
    {
        public const string barcodeConfigIntent = "ACTION_BAR_SCANCFG";
        public const string barcodeConfigExtraPower = "EXTRA_SCAN_POWER";
        public const string barcodeConfigExtraTriggerMode = "EXTRA_TRIG_MODE";
        // 1 auto, 2 by alt click
        public const string barcodeConfigExtraScanMode = "EXTRA_SCAN_MODE";
        // 2 manual, 3 lockMode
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
        private CommonNewlandIntentReceiver receiver;
        /// <summary>
        /// Receives the SCAN_BARCODE_TYPE value, or -1 when that extra is missing.
        /// </summary>
        private Func<int, BarcodeType> convertFunction;
        /// <summary>
        /// When true, config broadcasts carry only the power flag, and the device's other scan
        /// settings are left as they are.
        /// </summary>
        private bool _noConfig;

        public Nq300IntentScanner(Context context, Func<int, BarcodeType> convertFunction,
            bool noConfig = false)
        {
            this.context = context;
            this.convertFunction = convertFunction;
            _noConfig = noConfig;

            Initialize();
        }

        /// <summary>
        /// Runs Dispose(false) if the object is collected without being disposed. Because the
        /// receiver holds only a weak reference, collection can happen while the receiver is still
        /// registered.
        /// </summary>
        ~Nq300IntentScanner()
        {
            Dispose(false);
        }
        public override bool ShowScanButton => false;

        void Initialize()
        {
            RegisterReceiver();
            SendBroadcastConfig(false);
        }

        /// <summary>
        /// Initialize, TurnOnInternal and TurnOffInternal all use these defaults, so only the power
        /// flag differs between their broadcasts.
        /// </summary>
        void SendBroadcastConfig(bool enable, int triggerMode = 2, int scanMode = 3,
            bool autoEnter = false, int scaninterval = 1000, bool beepSound = true, bool scanLed = true)
        {
            Intent intent = new Intent(barcodeConfigIntent);
            intent.PutExtra(barcodeConfigExtraPower, enable ? 1 : 0);
            // 射频读头上电标志
            if (!_noConfig)
            {
                intent.PutExtra(barcodeConfigExtraTriggerMode, triggerMode);
                // 解码触发模式
                intent.PutExtra(barcodeConfigExtraScanMode, scanMode);
                // 扫描控制
                intent.PutExtra(barcodeConfigExtraScanAutoEnter, autoEnter ? 1 : 0);
                // 扫描后自动回车，目前得每个应用自己控制回车
                intent.PutExtra(barcodeConfigExtraScanSound, beepSound ? 1 : 0);
                // 启用提示音
                intent.PutExtra(barcodeConfigExtraScanLed, scanLed ? 1 : 0);
                // 启用补光灯
                intent.PutExtra(barcodeConfigExtraScanInterval, (long)scaninterval); // 复读间隔		
            }

            // Every config broadcast blocks the calling thread for 100 ms, including the one sent
            // from Dispose.
            context.SendBroadcast(intent);
            Thread.Sleep(100); //otherwise can crash on Nq350
        }

        protected override void Dispose(bool disposing)
        {
            UnregisterReceiver();
            // Sends power on with trigger 1, scan mode 2 and auto-enter on, instead of the 2 and 3
            // used while running. With noConfig, only power on is sent.
            SendBroadcastConfig(true, 1, 2, true);
            base.Dispose(disposing);
        }

        public override bool IsTurnedOn
        {
            get { return isTurnedOn; }
        }

        protected override void TurnOffInternal()
        {
            // The guard means the broadcast, and its sleep, happen only on a change. isTurnedOn
            // starts false, so a first TurnOff sends nothing.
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

        /// <summary>
        /// Results are accepted only when SCAN_STATE is "ok" and SCAN_BARCODE1 is non-empty.
        /// Exceptions from convertFunction or OnScan are not caught here or in the receiver.
        /// </summary>
        void OnIntentBarcode(Intent intent)
        {
            if (intent.HasExtra(barcodeReadIntentExtraState))
            {
                var state = intent.GetStringExtra(barcodeReadIntentExtraState);
                if (!String.IsNullOrEmpty(state))
                {
                    if (state == "ok")
                    {
                        if (intent.HasExtra(barcodeReadIntentExtraBarcode))
                        {
                            var barcode = intent.GetStringExtra(barcodeReadIntentExtraBarcode);
                            if (!String.IsNullOrEmpty(barcode))
                            {
                                int intentType = -1;
                                if (intent.HasExtra(barcodeReadIntentExtraBarcodeType))
                                {
                                    intentType = intent.GetIntExtra(barcodeReadIntentExtraBarcodeType, -1);
                                }

                                TurnOffAfterSuccessScan();
                                OnScan(barcode, convertFunction(intentType));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registration of broadcast listener
        /// </summary>
        void RegisterReceiver()
        {
            receiver = new CommonNewlandIntentReceiver(this);
            context.RegisterReceiver(receiver, new IntentFilter(barcodeReadIntent));
        }

        /// <summary>
        /// Unregistering of broadcast listener
        /// </summary>
        void UnregisterReceiver()
        {
            // Unregisters from the context used for registration, then disposes the receiver and
            // clears the field.
            context.UnregisterReceiver(receiver);
            receiver.Dispose();
            receiver = null;
        }

        /// <summary>
        /// Holds the scanner weakly, so results that arrive after the scanner has been collected
        /// are ignored.
        /// </summary>
        class CommonNewlandIntentReceiver : BroadcastReceiver
        {
            WeakReference<Nq300IntentScanner> scanner;

            public CommonNewlandIntentReceiver(Nq300IntentScanner scanner)
            {
                this.scanner = new WeakReference<Nq300IntentScanner>(scanner);
            }

            public override void OnReceive(Context context, Intent intent)
            {
                Nq300IntentScanner nqIntentScanner = null;

                if (this.scanner != null && this.scanner.TryGetTarget(out nqIntentScanner))
                {
                    nqIntentScanner.OnIntentBarcode(intent);
                }
            }
        }
    }
}
