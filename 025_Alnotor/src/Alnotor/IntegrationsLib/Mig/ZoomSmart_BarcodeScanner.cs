/*
 * Receives barcodes as broadcast intents whose data comes in a byte-array extra, decodes the bytes
 * with the default encoding, and passes the text to OnScan while the scanner is turned on. The
 * receiver is registered only from OnResume, not from the constructor, and is unregistered in
 * OnPause; a volatile flag guards both steps. Turning on or off just sets the flag that the scan
 * path checks.
 */
using System;
using System.Text;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.Mig
{
    class ZoomSmart_BarcodeScanner : BarcodeScanner, IIntentReceiverCallback
    {
        #region FIELDS
        private readonly Context _context; //контекст, под которым находится ScanService.
        private readonly IntentReceiver _barcodeReceiver;
        private volatile bool _isTurnedOn;
        private readonly IntentFilter _intentFilter;
        /// <summary>
        /// Guards against registering twice and against unregistering a receiver that was never
        /// registered, which Android rejects.
        /// </summary>
        private volatile bool _registered;
        #endregion

        #region CONSTRUCTORS
        public ZoomSmart_BarcodeScanner(Context context)
        {
            this._context = context;
            _barcodeReceiver = new IntentReceiver(this);
            _intentFilter = new IntentFilter("zoomsmart.intent.SCANNER_OUTPUT");
        }
        #endregion

        #region PROPERTIES
        public override bool IsTurnedOn => _isTurnedOn;
        #endregion

        #region PUBLIC METHODS
        protected override void OnPause()
        {
            base.OnPause();
            if (_registered)
            {
                // The flag is cleared before the unregister call, so even if that call throws, the
                // next resume registers again.
                _registered = false;
                _context.UnregisterReceiver(_barcodeReceiver);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (!_registered)
            {
                _context.SafeRegisterReceiver(_barcodeReceiver, _intentFilter, true);
                _registered = true;
            }
        }

        protected override void TurnOnInternal()
        {
            _isTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            _isTurnedOn = false;
        }

        private void PrivateOnScan(string barcode, BarcodeType barcodeType)
        {
            // When the scanner is off, the scan is dropped with an error sound and a balloon
            // instead.
            if (_isTurnedOn)
                OnScan(barcode, barcodeType);
            else
            {
                AudioPlayer.PlayError();
                Baloon.ShowError("This window does not support scanning!", (Context)null);
            }
        }
        #endregion

        #region Implementation of IIntentReceiverCallback
        public void OnIntentReceive(Context context, Intent intent)
        {
            try
            {
                // If the extra is missing, decoding a null array throws. The catch below then logs
                // the intent and its extras, and the scan is lost.
                byte[] scanResult = intent.GetByteArrayExtra("SCAN_BARCODE1");
                string sscanResult = Encoding.Default.GetString(scanResult);
                PrivateOnScan(sscanResult, BarcodeType.NONE);
            }
            catch (Exception e)
            {
                string msg = LR.Get("Receive scanned barcode error.");
                string context_state = $"Intent: {intent}; Extras: {intent.Extras}";
                Log.Write(msg + " " + context_state, e);
            }
        }
        #endregion
    }
}
