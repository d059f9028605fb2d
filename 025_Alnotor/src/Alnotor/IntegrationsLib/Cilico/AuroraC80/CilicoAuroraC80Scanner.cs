/*
 * Receives scans as broadcasts on the action com.barcode.sendBroadcast and passes the BARCODE
 * string to OnScan with an Unknown type. The constructor registers the receiver at once and, on
 * the app's first run, queues a one-time setup message. OnPause unregisters the receiver and
 * OnResume registers it again, guarded by isReceiverRegistered. Turning the scanner on or off only
 * flips a flag, and incoming scans are delivered whatever its value.
 */
using System;
using Android.Content;
using Android.Runtime;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Cilico.AuroraC80
{
	public class CilicoAuroraC80Scanner : BarcodeScanner, Warehouse.Compact.IIntentReceiverCallback
    {
        private Context _context;
		private BroadcastReceiver _broadcastReceiver;
        bool isTurnedOn = false;
        private const string _messageAboutConfigurationDevice = "Make sure you have the correct method of sending the barcode installed. To do this go to the IoT OS application, then go to SCAN, then click on the top left menu button and go to Scan Setting, then you need to select Broadcast in the Barcode Receive Modes section, and enable Left and SytaTo if they are disabled.";
        bool isReceiverRegistered;

        public override bool IsTurnedOn
        {
            get
            {
                return isTurnedOn;
            }
        }

        public CilicoAuroraC80Scanner(Context context)
		{
			Log.Write("CilicoAuroraC80Integration CilicoAuroraC80Scanner");
			_context = context;
			_broadcastReceiver = new Warehouse.Compact.IntentReceiver(this);
            RegisterBroadcastMethod();
            FirstRun();
        }

        void FirstRun()
        {
            // IsFirstRun is shared preference state that InfoWedgeScanner also reads. On a fresh
            // install, whichever scanner is built first shows its message and clears the flag.
            if (PreferenceUtils.Instance.IsFirstRun)
            {
                Log.Write("CilicoAuroraC80Integration FirstRun");
                // Queued on the thread pool so the constructor returns without waiting for the
                // message box to be dismissed.
                System.Threading.ThreadPool.QueueUserWorkItem(o =>
                {
                    MessageBox.Show(_context, LR.Get(_messageAboutConfigurationDevice), LR.Get("Initial setup"), MessageBoxButtons.OK);
                });
                // Cleared right after queuing, before the message is shown, so the message appears
                // at most once, even if the app closes first.
                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }

        protected override void TurnOnInternal()
        {
            isTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            isTurnedOn = false;
        }

        protected override void OnPause()
        {
            Log.Write("CilicoAuroraC80Integration OnPause");
            _context.UnregisterReceiver(_broadcastReceiver);
            isReceiverRegistered = false;
        }

        protected override void OnResume()
        {
            Log.Write("CilicoAuroraC80Integration OnResume");
            RegisterBroadcastMethod();
        }

        private void RegisterBroadcastMethod()
        {
            try
            {
                // Skips when already registered, so the constructor and OnResume can both call it.
                // A failed registration leaves the flag false, so a later call retries.
                if (!isReceiverRegistered)
                {
                    Log.Write("CilicoAuroraC80Integration RegisterBroadcastMethod");
                    var filter = new IntentFilter();
                    filter.AddAction("com.barcode.sendBroadcast");
                    _context.SafeRegisterReceiver(_broadcastReceiver, filter, true);
                    isReceiverRegistered = true;
                }
            }
            catch (Exception e)
            {
                Log.Write("Register receiver error", e, Log.LogType.Warning);
            }

        }

        public void OnIntentReceive(Context context, Intent intent)
        {
            // The action isn't checked, since the filter admits only one. A missing extra gives a
            // null barcode, which is still passed to OnScan.
            var barcode = intent.GetStringExtra("BARCODE");
            // I have not seen the integrated app send the code types yet
            var barcodeType = BarcodeType.Unknown;
            OnScan(barcode, barcodeType, true);
            Log.Write("CilicoAuroraC80Integration OnIntentReceive barcode: " + barcode);
        }
    }
}
