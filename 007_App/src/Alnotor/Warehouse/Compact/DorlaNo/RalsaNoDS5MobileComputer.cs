/*
 * Supplies a portrait device profile and its scanner driver, which controls a barcode service over
 * an Android bound-service connection and receives decoded data as broadcasts.
 * _inititalizeInterface binds the service and registers the receiver together, and
 * _deinitializeInterface undoes both, with _serviceInitialized as the guard. When the connection
 * arrives, the service's enable state follows _scannerStateOnStart. A broadcast flows through the
 * receiver to _processOnScan and on to OnScan. The scan key drives ScanStart and ScanStop, and
 * `this` is the lock shared by the connection callback and the on/off members.
 */
using System;
using System.Runtime.CompilerServices;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Bluetooth;
using Android.Content.PM;
using Android.Hardware;
using Android.Locations;
using Java.Util;
using Android.Nfc;
using App.Torrador.Barcodetray;

namespace Alnotor.Warehouse.Compact.DorlaNo {
    /// <summary>
    /// Device profile with arrows, numeric keyboard and keyboard, portrait orientation, and a
    /// RalsanoScanner created at construction.
    /// </summary>
    public class RalsaNoDS5MobileComputer : MobileComputer {

        private BarcodeScanner scanner;
        private Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface bluetooth;

        public RalsaNoDS5MobileComputer(Context context) {
            scanner = new RalsanoScanner(context);
            bluetooth = new Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface();
        }

        public override bool HasArrows {
            get {
                return true;
            }
        }

        public override bool HasNumericKeyboard {
            get {
                return true;
            }
        }

        public override bool HasKeyboard {
            get {
                return true;
            }
        }

        public override BarcodeScanner Scanner {
            get {
                return scanner;
            }
        }

        public override Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface Bluetooth {
            get {
                return bluetooth;
            }
        }

        public override void Dispose() {
            if (scanner != null) {
                scanner.Dispose();
                scanner = null;
            }

            base.Dispose();
        }

        public override ScreenOrientation? PreferredScreenOrientation {
            get {
                return ScreenOrientation.Portrait;
            }
        }
    } // RalsaNoDS5MobileComputer

    public class RalsanoScanner : BarcodeScanner {

        /// <summary>
        /// Cast to Keycode and compared with each global key event; events with any other code are
        /// left unhandled.
        /// </summary>
        private const int KEYCODE_MB_SCAN = 65535;

        private Context _ctx;

        private bool _disposed = false;
        private bool _serviceInitialized = false;

        /// <summary>
        /// Set only when the service connection arrives and cleared on disconnect or
        /// deinitialization; every later use checks it for null first.
        /// </summary>
        private IBarcodeInterface _scannerI;
        /// <summary>
        /// Enable state pushed to the service on each connection; false from the constructor, set
        /// to true by TurnOn before rebinding.
        /// </summary>
        private bool _scannerStateOnStart = false;

        private ServiceConnection _servConn;
        private RalsanoBroadcastReceiver _scannerEvents;
        /// <summary>
        /// Tracks whether ScanStart was issued without a matching ScanStop, so repeated key-down
        /// events do not restart the scan.
        /// </summary>
        private bool softScanning = false;

        public RalsanoScanner(Context ctx) {
            _ctx = ctx;
            _scannerEvents = new RalsanoBroadcastReceiver(this);
            _servConn = new ServiceConnection(this);

            _scannerStateOnStart = false;
            _inititalizeInterface();
        }

		public override void Dispose() {
            if (_disposed)
                return;

            _deinitializeInterface();

            _disposed = true;

            base.Dispose();
        }

        #region SERVICE

        private void _onServiceConnected(ComponentName name, Android.OS.IBinder service) {
            // Any exception from the binder calls is caught and dropped, so a failure here leaves
            // the scanner in whatever state the calls reached.
            try {
                lock (this) {
                    _scannerI = IBarcodeInterfaceStub.AsInterface(service);
                    _scannerI.SetRecvType(0);
                    _scannerI.SetScanEnable(_scannerStateOnStart);
                    // TurnOff re-enters the lock already held here, which C# monitors allow, and
                    // then unbinds the service that has just connected.
                    if (!_scannerStateOnStart)
                        this.TurnOff();
                }
            }
            catch (Exception ex) {
            }
        }

        private void _OnServiceDisconnected(ComponentName name) {
            lock (this) {
                _scannerI = null;
            }
        }

        private void _deinitializeInterface() {
            if (!_serviceInitialized)
                return;

            // The receiver is unregistered and the service unbound as a pair, mirroring
            // _inititalizeInterface; _scannerI is cleared here rather than left to the disconnect
            // callback.
            _ctx.UnregisterReceiver(_scannerEvents);

            _ctx.UnbindService(_servConn);
            _scannerI = null;

            _serviceInitialized = false;
        }

        private void _inititalizeInterface() {
            if (_serviceInitialized)
                return;

            Intent intent = new Intent();

            intent.SetAction("app.dsic.barcodetray.IBarcodeInterface");
            intent.SetPackage("app.dsic.barcodetray");

            // AutoCreate lets the bind start the service if it is not running; the connection
            // arrives later through ServiceConnection, so _scannerI is still null when this method
            // returns.
            _ctx.BindService(intent, _servConn, Bind.AutoCreate);

            IntentFilter filter = new IntentFilter();
            // Must match the action checked in RalsanoBroadcastReceiver.OnReceive, or every
            // broadcast is ignored.
            filter.AddAction("app.dsic.barcodetray.BARCODE_BR_DECODING_DATA");
            _ctx.RegisterReceiver(_scannerEvents, filter);

            _serviceInitialized = true;
        }

        #endregion

        #region SCANNING

        private void _processOnScan(int barcodeType, string barcodeData) {
            if (!this.IsTurnedOn)
                return;

            // Scanning is turned off before the data is delivered, so each successful read also
            // unbinds the service; a further scan needs TurnOn first.
            this.TurnOff();

            // For symbology codes 0x0F and 0xBC the data goes through Barcoding.Ean128.Format and
            // is replaced only when the result is non-empty; other codes pass through unchanged.
            if (barcodeType == 0x0F || barcodeType == 0xBC) {
                var barc = Barcoding.Ean128.Format(barcodeData);
                if (!String.IsNullOrEmpty(barc)) {
                    barcodeData = barc;
                }
            }

            OnScan(barcodeData);
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e) {
            if (!this.IsTurnedOn)
                return;

            var keyCode = e.KeyCode;
            // A key-down with RepeatCount 0 while already soft scanning stops the scan; every
            // other key-down calls StartSoftScan, which does nothing while a scan is running.
            // Example: a press starts the scan, held repeats with RepeatCount 1, 2 and so on are
            // ignored, and the release stops it via OnGlobalKeyUp.
            if (keyCode == ((Keycode)KEYCODE_MB_SCAN)) {
                if (this.softScanning && e.Event.RepeatCount == 0)
                    this.StopSoftScan();
                else
                    this.StartSoftScan();

                e.Handled = true;
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e) {
            if (!this.IsTurnedOn)
                return;

            var keyCode = e.KeyCode;
            if (keyCode == ((Keycode)KEYCODE_MB_SCAN)) {
                this.StopSoftScan();

                e.Handled = true;
            }
        }

        private void StartSoftScan() {
            if (!softScanning && _scannerI != null) {
                softScanning = true;
                _scannerI.ScanStart();
            }
        }

        private void StopSoftScan() {
            if (softScanning && _scannerI != null) {
                softScanning = false;
                _scannerI.ScanStop();
            }
        }

        #endregion

        #region SETTINGS

        public override bool IsTurnedOn {
            get {
                // Reports false while no connection is held, even if the service is bound;
                // otherwise it asks the service on every read.
                lock (this) {
                    if (_scannerI == null) {
                        return false;
                    }

                    return _scannerI.IsScanEnable();
                }
            }
        }

        public override void TurnOff() {
            lock (this) {
                if (!_serviceInitialized)
                    return;

                if (_scannerI != null) {
                    _scannerI.SetScanEnable(false);
                }

                _deinitializeInterface();
            }
        }

        /// <summary>
        /// Sets the flag before binding so the connection callback enables scanning instead of
        /// turning it off; does nothing while already bound.
        /// </summary>
        public override void TurnOn() {
            lock (this) {
                if (_serviceInitialized)
                    return;

                _scannerStateOnStart = true;
                _inititalizeInterface();
            }
        }

        #endregion

        #region SCANNER_SETTINGS

        public override bool IsSettingsAvailable {
            get {
                return true;
            }
        }

        /// <summary>
        /// Starts the barcode tray settings activity from FormStack.OwnerForm with request code 1;
        /// the owner form must be an Activity for the cast to succeed.
        /// </summary>
        public override void ShowSettings() {
            Intent launchIntent = new Intent();
            launchIntent.SetClassName("app.dsic.barcodetray", "app.dsic.barcodetray.MainActivity");
            ((Activity)Alnotor.CompactForms.FormStack.OwnerForm).StartActivityForResult(launchIntent, 1);
        }
        #endregion

        #region SERVICE_CLASS

        /// <summary>
        /// Adapts the Android IServiceConnection callbacks to the scanner's private handlers; it
        /// derives from Java.Lang.Object as Xamarin requires for Java callback interfaces.
        /// </summary>
        private class ServiceConnection : Java.Lang.Object, IServiceConnection {
            private RalsanoScanner _scanner;

            public ServiceConnection(RalsanoScanner scanner) {
                _scanner = scanner;
            }

            public void OnServiceConnected(ComponentName name, Android.OS.IBinder service) {
                _scanner._onServiceConnected(name, service);
            }

            public void OnServiceDisconnected(ComponentName name) {
                _scanner._OnServiceDisconnected(name);
            }
        }

        #endregion

        #region SCAN_RECEIVER
        private class RalsanoBroadcastReceiver : BroadcastReceiver {
            private RalsanoScanner _scanner;

            public RalsanoBroadcastReceiver(RalsanoScanner scanner) {
                _scanner = scanner;
            }

            public override void OnReceive(Android.Content.Context context, Android.Content.Intent intent) {
                if (intent.Action.Equals("app.dsic.barcodetray.BARCODE_BR_DECODING_DATA")) {
                    // A missing type extra yields -1 and the broadcast is dropped; null or empty
                    // data is dropped too, so _processOnScan only ever gets non-empty text.
                    int decodedType = intent.GetIntExtra("EXTRA_BARCODE_DECODED_SYMBOLE", -1);
                    if (decodedType == -1)
                        return; // unknown barcode type

                    String barcode = intent.GetStringExtra("EXTRA_BARCODE_DECODED_DATA");
                    if (!String.IsNullOrEmpty(barcode)) {
                        _scanner._processOnScan(decodedType, barcode);
                    }
                }
            }
        }

        #endregion
    } // RalsanoScanner
} // namespace Alnotor.Warehouse.Compact.DorlaNo
