/*
 * Listens for the zoomsmart.intent.SCANNER_OUTPUT broadcast, decodes the byte array under
 * SCAN_BARCODE1 into text and passes it to the callback with type Unknown. Register and Unregister
 * can be called repeatedly, because the _registered flag makes each one act only on a change of
 * state.
 */
using Android.Content;
using Alnotor.Barcoding;
using System;
using System.Text;

namespace Alnotor.Compact.Hardware.Mig
{
    internal class ZoomSmart_BarcodeReceiver : BroadcastReceiver
    {
        private readonly Context _context;
        private readonly Action<string, BarcodeType> _onScanCallBack;

        private readonly IntentFilter _intentFilter;

        private volatile bool _registered;

        internal ZoomSmart_BarcodeReceiver(Context context, Action<string, BarcodeType> onScanCallBack)
        {
            _context = context;
            _onScanCallBack = onScanCallBack;
            _intentFilter = new IntentFilter("zoomsmart.intent.SCANNER_OUTPUT");
        }

        public void Register()
        {
            if (!_registered)
            {
                _context.RegisterReceiver(this, _intentFilter);
                _registered = true;
            }
        }

        public void Unregister()
        {
            if (_registered)
            {
                // The flag is cleared before the call, so a failing unregister still leaves the
                // object marked as unregistered.
                _registered = false;
                _context.UnregisterReceiver(this);
            }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Any failure is logged with the intent and its extras and the scan is dropped; for
            // example, a missing extra leaves a null array, which makes GetString throw.
            try
            {
                byte[] barcodeBytes = intent.GetByteArrayExtra("SCAN_BARCODE1");
                string barcode = Encoding.Default.GetString(barcodeBytes);

                _onScanCallBack(barcode, BarcodeType.Unknown);
            }
            catch (Exception ex)
            {
                string message = LR.Get("Receive scanned barcode error.");
                string details = $"Intent: {intent}; Extras: {intent.Extras}";
                Log.Write($"{message} {details}", ex);
            }

        }
    }
}
