/*
 * Drives the device's scan engine through broadcast intents. The constructor registers a receiver
 * for scan results. Only when the shared preferences report a first run does it send one
 * configuration broadcast and the per-symbology barcode broadcasts, then clear that flag so later
 * instances skip them. Each received result goes to the base class as an untyped barcode. Turning
 * on or off only flips a local flag, and disposing unregisters the receiver.
 */
using System;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact;
using System.Collections.Generic;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Newland.NLS_NQ1500
{
	internal class NQ1500Scanner : BarcodeScanner, IIntentReceiverCallback
	{
        private const String BAR_SCANCFG = "ACTION_BAR_SCANCFG"; 
        private const String BARCODE_CFG = "ACTION_BARCODE_CFG";
        
        private const String SCAN_POWER = "EXTRA_SCAN_POWER";
        private const String TRIG_MODE = "EXTRA_TRIG_MODE";
        private const String SCAN_MODE = "EXTRA_SCAN_MODE";
        private const String FAIL_BROADCAST = "SEND_SCAN_FAIL_BROADCAST";
        private const String SCAN_AUTOENT = "EXTRA_SCAN_AUTOENT";
        private const String NOTY_SND = "EXTRA_SCAN_NOTY_SND";
        private const String NOTY_VIB = "EXTRA_SCAN_NOTY_VIB";
        private const String NOTY_LED = "EXTRA_SCAN_NOTY_LED";


        private const String SCAN_TIMEOUT = "SCAN_TIMEOUT";
        private const String SCAN_INTERVAL = "SCAN_INTERVAL";
        private const String TRIGGER_MODE_MAIN = "TRIGGER_MODE_MAIN";

        private const String SCANNER_RESULT = "nlscan.action.SCANNER_RESULT";
        private const String CODE_ID = "CODE_ID";
        private const String PROPERTY = "PROPERTY";
        private const String VALUE = "VALUE";

        private readonly Context _context;
		private IntentReceiver _receiver;
        private Boolean isTurnedOn;
        public override Boolean IsTurnedOn { get { return isTurnedOn; } }
        /// <summary>
        /// Symbology identifiers sent in the CODE_ID extra; each one is enabled with its check
        /// character transmitted.
        /// </summary>
        private List<String> defaultBarcode = new List<String>() { "PDF417", "EAN8", "EAN13",
	    "CODE128", "UCCEAN128","QR", "DM", "RSS"};

		public NQ1500Scanner(Context context)
		{
            Log.LogCat("NQ1500Scanner", "integration", Log.LogType.Debug);
            this._context = context;
            // Runs on every construction, while the configuration below runs only under the
            // first-run flag.
            RegisterReceiver();
            if(PreferenceUtils.Instance.IsFirstRun)
            {
                ConfigurateScanner();
                PreferenceUtils.Instance.IsFirstRun = false;
            }
		}

        private void RegisterReceiver()
        {
            _receiver = new IntentReceiver(this);
            _context.RegisterReceiver(_receiver, new IntentFilter(SCANNER_RESULT));
        }
        private void ConfigurateScanner()
        {
            // All four scan settings travel in this single broadcast, followed by the barcode
            // broadcasts.
            Intent intent = new Intent(BAR_SCANCFG);;
            intent.PutExtra(SCAN_MODE, 3);
            intent.PutExtra(FAIL_BROADCAST, 0);
            intent.PutExtra(SCAN_AUTOENT, 0);
            intent.PutExtra(TRIG_MODE, 2);
            _context.SendBroadcast(intent);
            EnableBarcodes();
        }
        private void EnableBarcodes()
        {
            foreach(var bc in defaultBarcode)
            {
                // One intent is reused, and PutExtra replaces the earlier CODE_ID, PROPERTY and
                // VALUE, so each broadcast carries only the latest triple. Eight symbologies give
                // 16 broadcasts, plus 2 add-on ones for EAN13, for 18 in all.
                Intent intent = new Intent(BARCODE_CFG);
                intent.PutExtra(CODE_ID, bc);
                intent.PutExtra(PROPERTY, "Enable");
                intent.PutExtra(VALUE, "1");
                _context.SendBroadcast(intent);

                intent.PutExtra(CODE_ID, bc);
                intent.PutExtra(PROPERTY, "TrsmtChkChar");
                intent.PutExtra(VALUE, "1");
                _context.SendBroadcast(intent);

                if (bc == "EAN13")
                {
                    intent.PutExtra(CODE_ID, bc);
                    intent.PutExtra(PROPERTY, "Digit2");//2-digit add-on
                    intent.PutExtra(VALUE, "1");
                    _context.SendBroadcast(intent);

                    intent.PutExtra(CODE_ID, bc);
                    intent.PutExtra(PROPERTY, "Digit5"); //5-digit add-on
                    intent.PutExtra(VALUE, "1");
                    _context.SendBroadcast(intent);
                }
            }
        }
        
		public void OnIntentReceive(Context context, Intent intent)
		{
			// Only the SCAN_BARCODE1 extra is read, so the type is always passed as Unknown; a
			// missing extra yields a null barcode.
			String barcode = intent.GetStringExtra("SCAN_BARCODE1");
            this.OnScan(barcode, BarcodeType.Unknown, true);
		}

		protected override void TurnOffInternal() {
        	// Only the flag reported by IsTurnedOn changes; no broadcast is sent to the scan
        	// engine.
        	isTurnedOn = false;
        }
        protected override void TurnOnInternal() {
        	isTurnedOn = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the receiver registered in the constructor before base disposal runs.
            _context.SafeUnregisterReceiver(_receiver);
            base.Dispose(disposing);
        }
	}
}
