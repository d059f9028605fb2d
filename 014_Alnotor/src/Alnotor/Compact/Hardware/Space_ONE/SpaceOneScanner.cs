/*
 * Receives barcode text through the "com.barcode.sendBroadcast" broadcast, reading the "BARCODE"
 * extra. The receiver is registered in the constructor, removed on pause and dispose, and added
 * again on resume, with a flag that keeps the registration from being doubled. A scan is delivered
 * only while the turned-on flag is set. The flag is dropped for the length of OnScan and then set
 * again.
 */
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Space_ONE
{
    public class SpaceOneScanner : BarcodeScanner
    {
        private const string BroadcastReceiveExtra = "BARCODE";
        private const string BroadcastReceiveName = "com.barcode.sendBroadcast";

        private readonly Context _context;
        private readonly BroadcastReceiver _receiver;
        private bool _isTurnedOn;
        /// <summary>
        /// Tracks whether _receiver is currently registered. Android's UnregisterReceiver throws
        /// for a receiver that is not registered, and this flag prevents that.
        /// </summary>
        private bool _isReceiverRegistered;
        /// <summary>
        /// Guards writes to _isTurnedOn from the turn-on and turn-off paths; reads through
        /// IsTurnedOn are not locked.
        /// </summary>
        private readonly object _lockObj = new object();

        public SpaceOneScanner(Context context)
        {
            _context = context;
            // The receiver is given OnFinishProcessBarcode as its callback, so every matching
            // broadcast lands there.
            _receiver = new BarcodeReceiver(OnFinishProcessBarcode);
            InitialSettings();
        }

        #region BarcodeScanner

        public override void Dispose()
        {
            DeinitializeBroadcastReceiver();
            base.Dispose();
        }

        public override bool IsTurnedOn => _isTurnedOn;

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
            // The constructor has already registered the receiver, so the first resume finds the
            // flag set and does nothing.
            RegisterBroadcastReceiver();
            base.OnResume();
        }

        protected override void OnPause()
        {
            DeinitializeBroadcastReceiver();
            base.OnPause();
        }

        #endregion

        #region private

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
            var intentFilter = new IntentFilter();
            intentFilter.AddAction(BroadcastReceiveName);
            _context.RegisterReceiver(_receiver, intentFilter);
            _isReceiverRegistered = true;
        }

        private void OnFinishProcessBarcode(Context context, Intent intent)
        {
            if (!IsTurnedOn)
            {
                Alnotor.Warehouse.Baloon.ShowErrorAnyway("This window does not support scanning!");
                return;
            }

            // Off while OnScan runs, so a broadcast arriving meanwhile is refused; TurnOn
            // afterwards leaves the scanner ready for the next scan without the caller doing
            // anything.
            TurnOff();
            var data = intent.GetStringExtra(BroadcastReceiveExtra);
            OnScan(data, BarcodeType.Unknown, true);
            TurnOn();
        }

        #endregion
    }
}
