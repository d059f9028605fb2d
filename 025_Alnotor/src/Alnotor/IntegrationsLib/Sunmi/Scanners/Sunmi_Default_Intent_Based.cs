/*
 * Binds to a scanner service and receives decoded barcodes as broadcasts. The constructor both
 * binds the service and registers the receiver, and both are kept until Dispose; resume and pause
 * do nothing, and key events are ignored. A broadcast becomes one OnScan call only while the
 * scanner is on. After that call the scanner switches itself off, so each TurnOn admits a single
 * barcode.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Core.DeviceDependency;
using Android.OS;
using Android.Views;
using Com.Sunmi.Scanner;
using System;
using Android.Preferences;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.IntegrationsLib.Sunmi.Sources.MobileComputers;

namespace Alnotor.IntegrationsLib.Sunmi.Scanners
{
    public class Sunmi_Default_Intent_Based : BarcodeScanner, ISharpServiceConnection, IIntentReceiverCallback
    {

        private Context _context;
        ServiceConnection _conn;
        public bool isTurnedOn = false;
        private IntentReceiver scanReceiver;

        public IScanInterface _scanner;

        private IScanInterface scanner;

        public Sunmi_Default_Intent_Based(Context context)
        {
            _conn = new ServiceConnection(this);
            _context = context;
            Intent intent = new Intent();
            intent.SetPackage("com.sunmi.scanner");
            intent.SetAction("com.sunmi.scanner.IScanInterface");
            // Bind.AutoCreate starts the service if it is not running. The binder arrives later
            // through OnServiceConnected, so _scanner stays null until then.
            _context.BindService(intent, _conn, Bind.AutoCreate);
            scanReceiver = scanReceiver ?? new IntentReceiver(this);
            context.SafeRegisterReceiver(scanReceiver, new IntentFilter("com.sunmi.scanner.ACTION_DATA_CODE_RECEIVED"), exported: true);
        }
        public override bool IsTurnedOn
        {
            get
            {
                return this.isTurnedOn;
            }
        }

        protected override void TurnOnInternal()
        {
            this.isTurnedOn = true;

        }

        protected override void TurnOffInternal()
        {
            this.isTurnedOn = false;
        }

        public override void ShowSettings()
        {
            ShowUI();
        }

        protected override void OnResume() { }
        protected override void OnPause() { }
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e) { }
        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e) { }

        /// <summary>
        /// Opens the settings activity of the scanner package; NewTask lets StartActivity run from
        /// a context that is not an activity.
        /// </summary>
        private void ShowUI()
        {
            Intent intent = new Intent();
            intent.AddFlags(ActivityFlags.NewTask);
            intent.SetPackage("com.sunmi.scanner");
            intent.SetAction("com.sunmi.scanner.SettingActivity");
            _context.StartActivity(intent);
        }
        private void CloseScanner()
        {
            _context.UnregisterReceiver(scanReceiver);
        }

        /// <summary>
        /// Releases the receiver registration and the service binding that the constructor
        /// acquired, before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.CloseScanner();
            _context.UnbindService(_conn);
            this.scanReceiver.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Reads the barcode from the "data" extra and reports it as Unknown. The flag is cleared
        /// directly rather than through TurnOff, so later barcodes are ignored until TurnOn runs
        /// again.
        /// </summary>
        public void OnIntentReceive(Context context, Intent intent)
        {
            if (intent.Action == "com.sunmi.scanner.ACTION_DATA_CODE_RECEIVED")
            {
                string barcode = intent.GetStringExtra("data");
                string barcodeType = intent.GetStringExtra("source_byte");
                if (this.isTurnedOn)
                {
                    OnScan(barcode, BarcodeType.Unknown, true);
                    this.isTurnedOn = false;
                }
            }

        }

        /// <summary>
        /// Holds the remote interface until OnServiceDisconnected clears it, so any use of _scanner
        /// must allow for null.
        /// </summary>
        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            _scanner = IScanInterfaceStub.AsInterface(service);
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            if (_scanner == null)
                return;
            _scanner = null;
        }
    }
}
