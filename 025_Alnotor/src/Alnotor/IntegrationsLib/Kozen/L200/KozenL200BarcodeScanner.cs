/*
 * Adapts a broadcast-based scanner service to the app's BarcodeScanner. A receiver for one decode
 * action is registered on construction and on resume, and removed on pause and dispose. Each
 * received intent's data and symbology extras go through OnBarcode into OnScan. Turning on and off
 * only flips a flag. A barcode is accepted only while that flag is set, and accepting it clears
 * the flag, so each turn-on admits one scan.
 */
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using System;

namespace Alnotor.IntegrationsLib.Kozen.L200
{
    public class KozenL200BarcodeScanner : BarcodeScanner, IIntentReceiverCallback
    {
        /// <summary>
        /// Set by TurnOnInternal and cleared by TurnOffInternal and by every accepted barcode in
        /// OnBarcode.
        /// </summary>
        private bool isTurnedOn;
        private Context _context;
        /// <summary>
        /// Forwards received intents to OnIntentReceive on this instance; the same object is
        /// registered and unregistered across pause and resume.
        /// </summary>
        private BroadcastReceiver _receiver;

        public override bool IsTurnedOn
        {
            get { return isTurnedOn; }
        }

        public KozenL200BarcodeScanner(Context context)
        {
            _context = context;

            _receiver = new IntentReceiver(this);

            // Registering in the constructor means broadcasts are delivered before any OnResume
            // call.
            RegisterReceiver();
        }

        // выключить сканнер
        protected override void TurnOffInternal()
        {
            isTurnedOn = false;
        }

        // включить сканнер
        protected override void TurnOnInternal()
        {
            isTurnedOn = true;
        }

        // штрихкод
        private void OnBarcode(string barcode, string barcodeType)
        {
            if (barcode == null)
            {
                return;
            }

            // Only trailing CR and LF are removed, e.g. "4601234567890\r\n" becomes
            // "4601234567890"; a value made only of line breaks becomes empty and is dropped
            // below.
            barcode = barcode.TrimEnd(new char[] { '\r', '\n' });


            if (string.IsNullOrEmpty(barcode))
            {
                return;
            }

            // A scan that arrives while off is reported to the user instead of being passed on.
            if (!isTurnedOn)
            {
                Baloon.ShowError(LR.Get("This window does not support scanning or the processing of the last barcode is not finished yet!"));
                return;
            }

            // The flag is cleared before OnScan, so a second broadcast arriving during processing
            // takes the error branch above; scanning stays off until TurnOnInternal runs again.
            isTurnedOn = false;

            OnScan(barcode, ConvertToBarcodeType(barcodeType));
        }

        private BarcodeType ConvertToBarcodeType(string barcode)
        {
            return unchecked((BarcodeType)(-1));
        }

        public override void ShowSettings()
        {
            // Opens the scanner service app's launcher activity when the package provides one;
            // otherwise nothing happens.
            Intent intent = _context.PackageManager.GetLaunchIntentForPackage("com.kozen.e3service");

            if (intent != null)
            {
                _context.StartActivity(intent);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unregistering comes before base disposal; if the receiver is already gone, for
            // example after OnPause, the exception is logged inside UnregisterRecevier.
            UnregisterRecevier();

            base.Dispose(disposing);
        }

        protected override void OnPause()
        {
            UnregisterRecevier();

            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // No flag guards registration, so pairing with UnregisterRecevier relies on OnPause
            // and OnResume alternating; failures are logged, not thrown.
            RegisterReceiver();
        }

        // Регистрирует приемник для интента и процедуру интента OnIntentReceive
        private void RegisterReceiver()
        {
            try
            {
                _context.SafeRegisterReceiver(_receiver, new IntentFilter("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST"));
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        private void UnregisterRecevier()
        {
            try
            {
                _context.UnregisterReceiver(_receiver);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

        }

        public void OnIntentReceive(Context context, Intent intent)
        {
            // Only the decode action is handled; the data and symbology extras are read from it
            // and may be null, which OnBarcode drops.
            if (intent.Action.Equals("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST"))
            {
                var data = intent.GetStringExtra("EXTRA_BARCODE_DECODING_DATA");
                var symbole = intent.GetStringExtra("EXTRA_BARCODE_DECODING_SYMBOLE");
                OnBarcode(data, symbole);
            }
        }
    }
}
