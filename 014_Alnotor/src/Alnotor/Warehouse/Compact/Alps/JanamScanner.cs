/*
 * Drives a scanner that is controlled entirely through Android broadcast intents. The constructor
 * registers a receiver for scan-result broadcasts and enables the trigger button. Turning the
 * scanner on and off sends intents that enable or disable the trigger and the input plugin. Each
 * received scan is trimmed to its reported length and passed to the base class only while the
 * scanner is on. Dispose unregisters the receiver and disables the plugin, and does so only once.
 */
using Android.Content;

using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact.Alps
{
    public class JanamScanner : BarcodeScanner
    {
        private const string ActionSoftScanTrigger = "com.hht.emdk.datawedge.api.ACTION_SOFTSCANTRIGGER";
        private const string ActionScannerInputPlugin = "com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN";
        private const string ExtraParameter = "com.hht.emdk.datawedge.api.EXTRA_PARAMETER";
        private const string EnableTriggerButton = "ENABLE_TRIGGERBUTTON";
        private const string DisableTriggerButton = "DISABLE_TRIGGERBUTTON";
        private const string EnablePlugin = "ENABLE_PLUGIN";
        private const string DisablePlugin = "DISABLE_PLUGIN";
        /// <summary>
        /// DATA_SCAN is the only action the receiver's filter matches, and the three extras below
        /// are read from those broadcasts.
        /// </summary>
        private const string DataScan = "DATA_SCAN";
        private const string DataString = "com.hht.emdk.datawedge.data_string";
        private const string DataType = "com.hht.emdk.datawedge.data_type";
        private const string DataLength = "com.hht.emdk.datawedge.data_length";

        private BarcodeDataBroadcastReceiver _broadCast;
        private Context _ctx;
        /// <summary>
        /// _enabled is the scanner's only on/off state, and IsTurnedOn reports it directly.
        /// </summary>
        private bool _enabled;
        /// <summary>
        /// This flag stops a second Dispose from unregistering the receiver again, which Android
        /// rejects with an exception.
        /// </summary>
        private bool _disposed;
        public delegate void OnScanHandler(int barcodeType, int barcodeLength, string barcodeData);
        public JanamScanner(Context ctx)
        {
            _ctx = ctx;
            _broadCast = new BarcodeDataBroadcastReceiver(this);
            // The receiver is registered before the trigger is enabled, so it is already listening
            // when the first scan broadcast can arrive.
            _registerReciever(_broadCast);
            _sendItent(ActionSoftScanTrigger, ExtraParameter, EnableTriggerButton);
        }
        public override void Dispose()
        {
            if (_disposed) return;

            if (_ctx != null && _broadCast != null)
            {
                _ctx.UnregisterReceiver(_broadCast);
            }
            _sendItent(ActionScannerInputPlugin, ExtraParameter, DisablePlugin);
            base.Dispose();
            _disposed = true;
        }
        private void _processOnScan(int barcodeType, int barcodeLen, string barcodeData)
        {
            // Scans that arrive while the scanner is off are dropped without turning anything off.
            if (!IsTurnedOn) return;
            base.TurnOffAfterSuccessScan();
            // The data is cut to the reported length only when that length is shorter. For
            // example, data "0123456789X" with length 10 becomes "0123456789". A missing length
            // extra reads as 0, which cuts the data to an empty string.
            if (!string.IsNullOrEmpty(barcodeData) && barcodeLen >= 0 && barcodeLen < barcodeData.Length)
                barcodeData = barcodeData.Substring(0, barcodeLen);
            // The type number from the broadcast is not used, so every scan is reported as
            // BarcodeType.Unknown.
            base.OnScan(barcodeData, BarcodeType.Unknown, true);
        }
        private void _registerReciever(BarcodeDataBroadcastReceiver broadCast)
        {
            var filter = new IntentFilter(DataScan);
            _ctx.RegisterReceiver(broadCast, filter);
        }
        /// <summary>
        /// The extra is added only when a name is given, so calling with just an action sends a
        /// bare intent.
        /// </summary>
        private void _sendItent(string action, string extraName = "", string extraValue = "")
        {
            var dataWedgeIntent = new Intent();
            dataWedgeIntent.SetAction(action);
            if (!string.IsNullOrEmpty(extraName))
            {
                dataWedgeIntent.PutExtra(extraName, extraValue);
            }
            _ctx.SendBroadcast(dataWedgeIntent);
        }
        public override bool IsTurnedOn
        {
            get { return _enabled; }
        }

        /// <summary>
        /// Turning off disables the trigger button, while turning on enables the trigger button and
        /// the plugin.
        /// </summary>
        protected override void TurnOffInternal()
        {
            _sendItent(ActionSoftScanTrigger, ExtraParameter, DisableTriggerButton);
            _enabled = false;
        }
        protected override void TurnOnInternal()
        {
            _sendItent(ActionSoftScanTrigger, ExtraParameter, EnableTriggerButton);
            _sendItent(ActionScannerInputPlugin, ExtraParameter, EnablePlugin);
            _enabled = true;
        }
        /// <summary>
        /// The receiver is nested so that it can call the private _processOnScan on the scanner it
        /// was built with.
        /// </summary>
        private class BarcodeDataBroadcastReceiver : BroadcastReceiver
        {
            private JanamScanner _scanner;
            public override void OnReceive(Context context, Intent intent)
            {
                // GetIntExtra returns 0 for either integer extra when it is absent.
                var barcodeData = intent.GetStringExtra(DataString);
                var barcodeType = intent.GetIntExtra(DataType, 0);
                var barcodeLength = intent.GetIntExtra(DataLength, 0);
                _scanner._processOnScan(barcodeType, barcodeLength, barcodeData);
            }
            public BarcodeDataBroadcastReceiver(JanamScanner scanner)
            {
                _scanner = scanner;
            }
        }
    }
}
