/*
 * Receives barcodes from the Seuic scanner service as broadcasts and treats each one as a single
 * scan. A barcode is accepted only while the scanner is on, and the scanner turns itself off after
 * accepting it. Turning on and off only changes a local flag; nothing is sent to the service.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Exception = Java.Lang.Exception;

namespace Alnotor.IntegrationsLib.Seuic {
    public class SeuicD310cScanner : BarcodeScanner, IIntentReceiverCallback {
        /// <summary>
        /// volatile so the broadcast callback reads the latest value written by TurnOn and TurnOff.
        /// </summary>
        volatile bool _isTurnedOn;
        Context _context;
        BroadcastReceiver _receiver;

        public override bool IsTurnedOn {
            get { return _isTurnedOn; }
        }

        public override bool IsSettingsAvailable {
            get { return true; }
        }

        public SeuicD310cScanner(Context context) {
            _context = context;
            RegisterReceiver();
        }
        
        void RegisterReceiver() {
            _receiver = new IntentReceiver(this);
            const string Action_BarcodeScannerData = "com.android.server.scannerservice.broadcast";
            _context.SafeRegisterReceiver(_receiver,  new IntentFilter(Action_BarcodeScannerData), true);
        }
        
        protected override void TurnOffInternal() {
            _isTurnedOn = false;
        }

        protected override void TurnOnInternal() {
            _isTurnedOn = true;
        }

        public override void ShowSettings() {
            var packageManager = _context.PackageManager;
            try {
                var intent = packageManager.GetLaunchIntentForPackage("com.seuic.scanner.activity");
                if (intent != null) {
                    intent.AddCategory(Intent.CategoryLauncher);
                    _context.StartActivity(intent);
                }
            }
            catch (PackageManager.NameNotFoundException ex) {
                base.ShowSettings();
                Log.Write(ex);
            }
        }
        
        public void OnIntentReceive(Context context, Intent intent) {
            // A broadcast that arrives while the scanner is off shows an error instead of being
            // dropped silently. An accepted scan turns the scanner off before OnScan, so each
            // TurnOn lets at most one barcode through.
            if (!IsTurnedOn) {
                Baloon.ShowErrorAnyway(LR.Get("This window does not support scanning!"));
                return;
            }
            TurnOff();
            var barcode = intent.GetStringExtra("scannerdata");
            OnScan(barcode, BarcodeType.Unknown, true);
        }
    }
}
