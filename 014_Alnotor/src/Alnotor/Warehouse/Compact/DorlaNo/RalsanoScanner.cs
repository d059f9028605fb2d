extern alias android;
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using App.Torrador.Barcodetray;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Bluetooth;

// The Android forms' FormStack (Alnotor.Compact.Android), not the shared client's of that name.
using FormStack = android::Alnotor.CompactForms.FormStack;
namespace Alnotor.Warehouse.Compact.DorlaNo
{
    /// <summary>
    /// Scanner class for Datalogic Ralsano DS5 with Datalogic service and Android scanner driver
    /// </summary>
    public class RalsanoScanner : BarcodeScanner
    {
        //**********************************************************************
        #region --------------- Members ------------------------------
        //**********************************************************************

        private Context _ctx;
        private bool _disposed;
        private bool _serviceInitialized;
        /// <summary>
        /// Interface, which communicates with microservice of scanning
        /// </summary>
        private IBarcodeInterface _scannerI;
        /// <summary>
        /// Global sending event data to the service enabled for main application at first time
        /// </summary>
        private bool _scannerStateOnStart;
        /// <summary>
        /// Connector to scanner management service
        /// </summary>
        private ServiceConnection _servConn;
        /// <summary>
        /// Event receiver (for scan-codes)
        /// </summary>
        private RalsanoBroadcastReceiver _scannerEvents;

        #endregion
        //**********************************************************************
        #region --------------- Constructor -------------------------
        //**********************************************************************
        public RalsanoScanner(Context ctx)
            : base()
        {
            _ctx = ctx;
            _scannerEvents = new RalsanoBroadcastReceiver(this);
            this._servConn = new ServiceConnection(this);
            _scannerStateOnStart = false;
            _inititalizeInterface();
        }

        public override void Dispose()
        {
            // Dispose is idempotent; a second call does nothing.
            if (_disposed)
                return;
            _deinitializeInterface();
            _disposed = true;
            base.Dispose();
        }

        //**********************************************************************
        #endregion
        //**********************************************************************

        /// <summary>
        /// Callback for scanner management service binding events
        /// </summary>
        /// <param name="name">Connection component name</param>
        /// <param name="service">Notified service binder data</param>
        private void _onServiceConnected(ComponentName name, IBinder service)
        {
            try
            {
                lock (this)
                {
                    // On first connection the service's scanning is enabled only if TurnOnInternal
                    // ran before the bind completed; otherwise the scanner is switched off through
                    // the base TurnOff.
                    _scannerI = IBarcodeInterfaceStub.AsInterface(service);
                    // SetRecvType(0) is sent before enabling scanning and before any decoded data
                    // can arrive through the broadcast receiver.
                    _scannerI.SetRecvType(0);
                    _scannerI.SetScanEnable(this._scannerStateOnStart);
                    // TurnOff here re-enters this lock on the same thread, which is allowed
                    // because Monitor locks are reentrant.
                    if (!this._scannerStateOnStart)
                        TurnOff();
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Callback for scanner management service unbinding events
        /// </summary>
        /// <param name="name">Connection component name</param>
        private void _OnServiceDisconnected(ComponentName name)
        {
            lock (this)
            {
                _scannerI = null;
            }
        }

        /// <summary>
        /// Completely removes scanner service bindings
        /// </summary>
        private void _deinitializeInterface()
        {
            // Guards against a double unbind or unregister, which Android rejects with an
            // exception.
            if (!this._serviceInitialized)
                return;
            _ctx.UnregisterReceiver(this._scannerEvents);
            _ctx.UnbindService(this._servConn);
            _scannerI = null;
            _serviceInitialized = false;
        }

        /// <summary>
        /// Binds to scanner management service and registers event receivers
        /// </summary>
        private void _inititalizeInterface()
        {
            try
            {
                if (_serviceInitialized)
                    return;
                // The intent's action and package must both name the barcode tray service; without
                // SetPackage the implicit bind can fail on newer Android versions.
                var intentScanInterface = new Intent("app.dsic.barcodetray.IBarcodeInterface");
                intentScanInterface.SetAction("app.dsic.barcodetray.IBarcodeInterface");
                intentScanInterface.SetPackage("app.dsic.barcodetray");
                // Binding is asynchronous: _scannerI stays null until _onServiceConnected runs, so
                // IsTurnedOn reads false and trigger keys do nothing until then.
                _ctx.BindService(intentScanInterface, _servConn, Bind.AutoCreate);

                var br_filter = new IntentFilter();
                br_filter.AddAction("app.dsic.barcodetray.BARCODE_BR_DECODING_DATA");
                _ctx.RegisterReceiver(_scannerEvents, br_filter);

                // Set only after both the bind and the receiver registration succeed, so
                // _deinitializeInterface unregisters exactly what was registered.
                _serviceInitialized = true;
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog($"DS5AX _inititalizeInterface() failed"), ex);
            }
        }

        /// <summary>
        /// Native scanner OnScan event should be notified here
        /// </summary>
        /// <param name="barcodeType">Raw barcode reader type (0 - not defined)</param>
        /// <param name="barcodeData">Barcode data string (multilanguage always in unicode)</param>
        private void _processOnScan(int barcodeType, string barcodeData)
        {
            // Barcodes that arrive while the scanner is off are dropped.
            if (!IsTurnedOn)
                return;
            //Stop scanning until the application accepts this barcode
            TurnOffAfterSuccessScan();
            //Send barcode value implicitly to "OnScan" event of the scanner
            OnScan(barcodeData, Barcode2BarcodeType(barcodeType), true);
        }

        /// <summary>
        /// Converts raw scanner barcode types into Alnotor ones
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private BarcodeType Barcode2BarcodeType(int value)
        {
            // Unknown raw types map to NullType; the barcode data is still delivered.
            switch (value)
            {
                case 15:
                case 188:
                {
                        return BarcodeType.EAN13;
                }
                case 3:
                    {
                        return BarcodeType.CODE128;

                    }

            }
            return BarcodeType.NullType;
        }

        //**********************************************************************
        //--------------- Overridden -------------------------

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (!IsTurnedOn)
                return;

            // The trigger key arrives with a raw key code outside the named Keycode values, so it
            // is compared as an int.
            if ((int)e.KeyCode == 65535)
            {
                // Key-down toggles scanning; key-up below always stops it, so holding the trigger
                // scans and releasing ends the scan.
                if (softScanning && e.Event.RepeatCount == 0)
                {
                    this.StopSoftScan();
                }
                else
                {
                    this.StartSoftScan();
                }
                e.Handled = true;
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (!IsTurnedOn)
                return;

            if ((int)e.KeyCode == 65535)
            {
                this.StopSoftScan();
                e.Handled = true;
            }
        }

        bool softScanning = false;

        /// <summary>
        /// Простой сканинг потянули кнопку сканера DS9
        /// </summary>
        void StartSoftScan()
        {
            // softScanning changes only when the service interface is present, so a press before
            // the service connects leaves the state unchanged.
            if (!softScanning)
            {
                if (this._scannerI != null)
                {
                    this.softScanning = true;
                    this._scannerI.ScanStart();
                }
            }
        }

        void StopSoftScan()
        {
            if (softScanning)
            {
                if (this._scannerI != null)
                {
                    this.softScanning = false;
                    this._scannerI.ScanStop();
                }
            }
        }

        //--------------- Properties -------------------------

        /// <summary>
        /// Checks if scanner is on or off
        /// </summary>
        public override bool IsTurnedOn
        {
            get
            {
                lock (this)
                {
                    // Reports off while the service is not connected, whatever its stored enable
                    // state.
                    if (_scannerI == null)
                        return false;
                    return this._scannerI.IsScanEnable();
                }
            }
        }
        //-------------- Methods -------------------

        /// <summary>
        /// Interface method to turn off scanner
        /// </summary>
        protected override void TurnOffInternal()
        {
            lock (this)
            {
                if (!_serviceInitialized)
                    return;
                if (_scannerI != null)
                    this._scannerI.SetScanEnable(false);
                // Turning off tears down the binding and the receiver, so a later TurnOn binds
                // again and waits for a fresh connection.
                _deinitializeInterface();
            }
        }

        /// <summary>
        /// Interface method to turn on scanner
        /// </summary>
        protected override void TurnOnInternal()
        {
            lock (this)
            {
                if (_serviceInitialized)
                    return;
                // Read in _onServiceConnected once the new binding connects, so the service is
                // enabled rather than switched off.
                this._scannerStateOnStart = true;
                this._inititalizeInterface();
            }
        }



        //-----------------------------------------------------------
        // Settings
        //-----------------------------------------------------------

        public override bool IsSettingsAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Calls the standard system scanner settings form
        /// </summary>
        public override void ShowSettings()
        {
            Intent intent = new Intent();
            intent.SetClassName("app.dsic.barcodetray", "app.dsic.barcodetray.MainActivity");
            ((Activity)FormStack.OwnerForm).StartActivityForResult(intent, 1);
        }

        /// <summary>
        /// Forwards binder callbacks to the owning scanner; it is passed to both BindService and
        /// UnbindService, so the same instance must be used for both.
        /// </summary>
        private class ServiceConnection : Java.Lang.Object, IServiceConnection
        {
            private RalsanoScanner _scanner;

            public ServiceConnection(RalsanoScanner scanner)
            {
                this._scanner = scanner;
            }

            public void OnServiceConnected(ComponentName name, IBinder service)
            {
                this._scanner._onServiceConnected(name, service);
            }

            public void OnServiceDisconnected(ComponentName name)
            {
                this._scanner._OnServiceDisconnected(name);
            }
        }

        /// <summary>
        /// The class, which performs processing and pass of the messages registered in Intent messages filter
        /// </summary>
        class RalsanoBroadcastReceiver : BroadcastReceiver
        {
            private RalsanoScanner _scanner;

            //**********************************************************************
            #region --------------- Constructor -------------------------
            //**********************************************************************

            public RalsanoBroadcastReceiver(RalsanoScanner scanner)
            {
                this._scanner = scanner;
            }

            //**********************************************************************
            #endregion
            //**********************************************************************

            /// <summary>
            /// Performs processing and message delivery registered in IntentFilter
            /// </summary>
            /// <param name="context"></param>
            /// <param name="intent"></param>
            public override void OnReceive(Context context, Intent intent)
            {
                if (intent.Action.Equals("app.dsic.barcodetray.BARCODE_BR_DECODING_DATA"))
                {
                    // The type extra defaults to -1, so a broadcast without it is ignored; an
                    // empty data string is ignored too.
                    int barcodeType = intent.GetIntExtra("EXTRA_BARCODE_DECODED_SYMBOLE", -1);
                    if (barcodeType == -1)
                        return;

                    String barcodeData = intent.GetStringExtra("EXTRA_BARCODE_DECODED_DATA");
                    if (string.IsNullOrEmpty(barcodeData))
                        return;

                    this._scanner._processOnScan(barcodeType, barcodeData);
                }
            }
        }
    }
}
