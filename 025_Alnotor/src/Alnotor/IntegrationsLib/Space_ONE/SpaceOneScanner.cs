/*
 * Receives scans as broadcasts that carry the barcode text in an extra and hands them to OnScan.
 * The receiver is registered in the constructor and on resume, and unregistered on pause and on
 * dispose. The on/off state only decides whether an incoming broadcast is scanned or rejected with
 * an error message.
 */
using Android.Content;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.Space_ONE
{
    public class SpaceOneScanner : BarcodeScanner, IIntentReceiverCallback
    {
        private const string BROADCAST_RECEIVE_EXTRA = "BARCODE";
        private const string BROADCAST_RECEIVE_NAME = "com.barcode.sendBroadcast";

        private readonly object _lockObj = new object();

        private readonly Context _context;
        private readonly BroadcastReceiver _receiver;
        private bool _isTurnedOn;
        /// <summary>
        /// Tracks registration so that repeated resume or pause calls, or a pause followed by
        /// dispose, register and unregister only once; Android throws when unregistering a receiver
        /// that is not registered.
        /// </summary>
        private bool _isReceiverRegistered;

        public SpaceOneScanner(Context context)
        {
            _context = context;
            _receiver = new IntentReceiver(this);
            InitialSettings();
        }

        protected override void Dispose(bool disposing)
        {
            DeinitializeBroadcastReceiver();
            base.Dispose(disposing);
        }

        public override bool IsTurnedOn
        {
            get { return _isTurnedOn; }
        }

        protected override void TurnOffInternal()
        {
            lock (_lockObj)
            {
                _isTurnedOn = false;
            }
        }

        protected override void TurnOnInternal()
        {
            lock (_lockObj)
            {
                _isTurnedOn = true;
            }
        }

        protected override void OnResume()
        {
            RegisterBroadcastReceiver();

            base.OnResume();
        }

        protected override void OnPause()
        {
            DeinitializeBroadcastReceiver();

            base.OnPause();
        }

        private void InitialSettings()
        {
            RegisterBroadcastReceiver();
        }

        private void DeinitializeBroadcastReceiver()
        {
            if (!_isReceiverRegistered)
                return;

            _context.UnregisterReceiver(_receiver);
            _isReceiverRegistered = false;
        }

        private void RegisterBroadcastReceiver()
        {
            if (_isReceiverRegistered)
                return;
            IntentFilter itFilter = new IntentFilter();
            itFilter.AddAction(BROADCAST_RECEIVE_NAME);
            _context.SafeRegisterReceiver(_receiver, itFilter, exported: true);
            _isReceiverRegistered = true;
        }

        /// <summary>
        /// While the scanner is off, every broadcast is answered with an error message and its
        /// barcode is dropped. Otherwise the scanner is turned off around OnScan and turned back on
        /// after it, so if OnScan throws, the scanner stays off. The barcode type is always
        /// reported as Unknown.
        /// </summary>
        public void OnIntentReceive(Context context, Intent intent)
        {
            if (!IsTurnedOn)
            {
                Warehouse.Baloon.ShowErrorAnyway("This window does not support scanning!");
                return;
            }

            TurnOff();

            string data = intent.GetStringExtra(BROADCAST_RECEIVE_EXTRA);

            OnScan(data, Barcoding.BarcodeType.Unknown, true);

            TurnOn();
        }
    }
}
