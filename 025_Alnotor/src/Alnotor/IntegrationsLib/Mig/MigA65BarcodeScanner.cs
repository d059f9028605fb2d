/*
 * Receives barcodes as broadcast intents with a fixed action and a string extra, and forwards them
 * to the base scanner's OnScan only while the scanner is turned on. The receiver is registered in
 * the constructor and on resume, and unregistered on pause and dispose; a flag prevents
 * registering twice or unregistering twice. Turning on and off only flips a volatile flag that the
 * receive callback reads, and barcodes arriving while the scanner is off produce an error balloon
 * instead. On first run a setup hint is queued once.
 */
extern alias android;
using System;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Mig
{
    using Common = android::Alnotor.Common;

    class MigA65BarcodeScanner : BarcodeScanner, IIntentReceiverCallback
    {
        #region CONSTANTS
        private const string BarcodeReceivedAction = "com.android.serial.BARCODEPORT_RECEIVEDDATA_ACTION";
        private const string BarcodeDataExtra = "DATA";
        private const string MESSAGE_ABOUT_SCAN_WEDGE = "To scan correctly, open Software Barcode Scanner, tap the settings icon in the upper-right corner, open General settings, and turn on Widget input mode.";
        #endregion

        #region FIELDS
        private readonly Context _context;
        private readonly IntentReceiver _barcodeReceiver;
        /// <summary>
        /// Volatile, so a write from the turn-on and turn-off methods is visible to the intent
        /// callback without locking.
        /// </summary>
        private volatile bool _isTurnedOn;
        /// <summary>
        /// Tracks registration, so pause, resume and dispose can run in any order without
        /// registering twice or unregistering a receiver that is not registered, which Android
        /// rejects with an exception.
        /// </summary>
        private bool _isReceiverRegistered;
        #endregion

        #region CONSTRUCTORS
        public MigA65BarcodeScanner(Context context)
        {
            // Any exception during setup is logged and swallowed, so the object is still returned
            // to the caller.
            try
            {
                isNeedTurnOnAfterResume = false;
                this._context = context;
                // Other startup code also reads and clears this shared first-run flag, so this
                // hint appears only if nothing earlier has consumed it. The flag is cleared right
                // after queuing, before the box is shown.
                if (PreferenceUtils.Instance.IsFirstRun)
                {
                    System.Threading.ThreadPool.QueueUserWorkItem((o) =>
                    {
                        MessageBox.Show(Common.Context, LR.Get(MESSAGE_ABOUT_SCAN_WEDGE), LR.Get("Initial setup"), MessageBoxButtons.OK);
                    });
                    PreferenceUtils.Instance.IsFirstRun = false;
                }
                _barcodeReceiver = new IntentReceiver(this);
                RegisterReceiver();
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }
        #endregion

        #region PROPERTIES
        public override bool IsTurnedOn 
        {
            get { return _isTurnedOn; }
        }
        #endregion

        #region Implementation of IIntentReceiverCallback

        public void OnIntentReceive(Context context, Intent intent)
        {
            try
            {
                // A scan that arrives while the scanner is off is dropped after an error balloon
                // and never reaches OnScan.
                if (!_isTurnedOn)
                {
                    Alnotor.Warehouse.Baloon.ShowErrorAnyway(LR.Get("This window does not support scanning!"));
                    return;
                }

                var scanResult = GetScanResult(intent);
                var barcode = scanResult.Item1;
                var barcodeType = scanResult.Item2;

                OnScan(barcode, barcodeType);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        #endregion

        #region PRIVATE METHODS
        private static ValueTuple<string, BarcodeType> GetScanResult(Intent intent)
        {
            // A missing extra gives an empty barcode instead of null. The type is always NONE
            // because this code reads no type from the intent.
            var barcode = intent.GetStringExtra(BarcodeDataExtra) ?? string.Empty;
            var barcodeType = BarcodeType.NONE;
            return ValueTuple.Create(barcode, barcodeType);
        }

        private void RegisterReceiver()
        {
            try
            {
                if (!_isReceiverRegistered)
                {
                    var intentFilter = new IntentFilter(BarcodeReceivedAction);
                    _context.SafeRegisterReceiver(_barcodeReceiver, intentFilter, true);
                    _isReceiverRegistered = true;
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        private void UnregisterReceiver()
        {
            try
            {
                if (_isReceiverRegistered)
                {
                    _context.UnregisterReceiver(_barcodeReceiver);
                    _isReceiverRegistered = false;
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }
        #endregion

        #region PUBLIC METHODS
        protected override void OnPause()
        {
            UnregisterReceiver();
            base.OnPause();
        }

        /// <summary>
        /// Registration comes before the base resume logic, mirroring OnPause, which unregisters
        /// before the base pause logic.
        /// </summary>
        protected override void OnResume()
        {
            RegisterReceiver();
            base.OnResume();
        }
        protected override void TurnOnInternal()
        {
            if (_isTurnedOn)
                return;
            _isTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            if (!_isTurnedOn)
                return;
            _isTurnedOn = false;
        }


        protected override void Dispose(bool disposing)
        {
            UnregisterReceiver();
            base.Dispose(disposing);
        }
        #endregion
    }
}
