/*
 * Turns decode broadcasts from the device's scanner service into scans for the shared
 * BarcodeScanner base. A nested BroadcastReceiver reads the barcode text and symbology extras and
 * hands them to OnBarcode. The receiver is registered in the constructor and again on resume, and
 * removed on pause and dispose. OnBarcode acts as a one-shot gate: it accepts a scan only while
 * the turned-on flag is set, then clears the flag before raising OnScan, so the next scan is
 * refused until TurnOnInternal runs again.
 */
using System;

using Android.Content;
using Android.Views;

using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;


namespace Alnotor.Compact.Hardware.Kozen.L200
{
    public class KozenL200BarcodeScanner : BarcodeScanner
    {
        /// <summary>
        /// Set by TurnOnInternal and cleared by TurnOffInternal and by every accepted scan;
        /// OnBarcode reads it to decide whether to accept a scan.
        /// </summary>
        private bool isTurnedOn = false;

        private Context _context;
        private BroadcastReceiver _receiver;

        public override bool IsTurnedOn
        {
            get
            {
                return this.isTurnedOn;
            }
        }

        public KozenL200BarcodeScanner(Context context)
        {
            _context = context;
            _receiver = new KozenL200BarcodeScannerBrodcastReceiver(this);

            // Registering here means the receiver listens as soon as the object exists, before any
            // OnResume call.
            RegisterReceiver();
        }

        protected override void TurnOffInternal()
        {
            this.isTurnedOn = false;
        }
        protected override void TurnOnInternal()
        {
            this.isTurnedOn = true;
        }

        private void OnBarcode(string barcode, string barcodeType)
        {
            if (barcode == null)
                return;

            // Trailing CR and LF characters are cut before the empty check, so "ABC" followed by
            // CR LF becomes "ABC", and a bare CR LF is dropped without any message.
            barcode = barcode.TrimEnd('\r', '\n');

            if (String.IsNullOrEmpty(barcode))
                return;

            // A scan that arrives while off is not queued: the user sees an error balloon and the
            // barcode is lost.
            if (!this.isTurnedOn)
            {
                Alnotor.CompactForms.Baloon.ShowError(LR.Get("This window does not support scanning or the processing of the last barcode is not finished yet!"), 4000);
                return;
            }

            // Cleared before OnScan, so a second broadcast that arrives while the first is still
            // being handled is rejected by the check above.
            this.isTurnedOn = false;

            var convertedType = ConvertToBarcodeType(barcodeType);
            this.OnScan(barcode, convertedType);
        }

        /// <summary>
        /// Every symbology string, null included, falls to the default branch, so scans from this
        /// device always report UNKNOWN.
        /// </summary>
        BarcodeType ConvertToBarcodeType(string barcode)
        {
            switch (barcode)
            {
                default:
                    return BarcodeType.UNKNOWN; //assume unknown for this scanner type
            }
        }

        public override void ShowSettings()
        {
            // If the settings package is not installed, the launch intent is null and the call
            // does nothing.
            var settingsIntent = _context.PackageManager.GetLaunchIntentForPackage("com.kozen.e3service");
            if (null != settingsIntent)
            {
                _context.StartActivity(settingsIntent);
            }
        }

        public override void Dispose()
        {
            UnregisterRecevier();
            base.Dispose();
        }

        protected override void OnPause()
        {
            UnregisterRecevier();
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            RegisterReceiver();
        }

        private void RegisterReceiver()
        {
            try
            {
                _context.RegisterReceiver(_receiver, new IntentFilter("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST"));
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Failures, such as unregistering a receiver that is not registered, are logged and not
        /// rethrown, so the repeated calls from Dispose, Dispose(bool) and OnPause do not surface
        /// as exceptions.
        /// </summary>
        private void UnregisterRecevier()
        {
            try
            {
                _context.UnregisterReceiver(_receiver);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            UnregisterRecevier();
            base.Dispose(disposing);
        }

        private class KozenL200BarcodeScannerBrodcastReceiver : BroadcastReceiver
        {
            private KozenL200BarcodeScanner _scanner;

            public KozenL200BarcodeScannerBrodcastReceiver(KozenL200BarcodeScanner scanner) => _scanner = scanner;

            public override void OnReceive(Context context, Intent intent)
            {
                // Only the decoding action is handled, which matches the filter used at
                // registration.
                if (("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST" == intent.Action))
                {
                    var barocde = intent.GetStringExtra("EXTRA_BARCODE_DECODING_DATA");
                    var barcodeType = intent.GetStringExtra("EXTRA_BARCODE_DECODING_SYMBOLE");

                    _scanner.OnBarcode(barocde, barcodeType);
                }
            }
        }
    }
}
