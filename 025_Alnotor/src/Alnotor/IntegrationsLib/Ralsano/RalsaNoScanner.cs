/*
 * Talks to the barcodetray service through a bound AIDL interface, and receives decoded barcodes
 * as broadcast intents. The constructor creates the broadcast receiver and the service connection,
 * then binds at once. When the connection arrives, _onServiceConnected sets the scanner up,
 * applies the first-run defaults and disables scanning again if TurnOn has not yet been called.
 * TurnOn rebinds if needed and enables scanning. TurnOff disables scanning and unbinds, and pause
 * and resume drive the two. Each broadcast is checked, its symbology code converted to a
 * BarcodeType and the result passed to the base OnScan. A dedicated hardware key starts and stops
 * a software-triggered scan.
 */
extern alias android;
using Android.Content;
using Android.OS;
using Android.Views;

using App.Torrador.Barcodetray;

using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Core.DeviceDependency;

using AndroidX.Preference;

namespace Alnotor.IntegrationsLib.Ralsano
{
    using FormStack = android::Alnotor.CompactForms.FormStack;
    public class RalsaNoScanner : BarcodeScanner, IIntentReceiverCallback, ISharpServiceConnection
    {
        #region Fields

        private readonly Context _ctx;
        private bool _disposed = false;
        /// <summary>
        /// True while the service is bound and the receiver is registered. It guards against
        /// binding twice or unbinding twice.
        /// </summary>
        protected bool _serviceInitialized;
        /// <summary>
        /// Read when the service connects to decide whether scanning starts enabled. It becomes
        /// true once TurnOnInternal has run.
        /// </summary>
        protected bool _scannerStateOnStart;
        private bool softScanning;
        private bool _turnedOn;

        /// <summary>
        /// Shared-preferences key whose stored value records that the default scanner settings have
        /// already been applied.
        /// </summary>
        protected const string FIRST_RUN = "FIRST_RUN";

        protected IBarcodeInterface _scannerI = null;
        protected readonly ServiceConnection _servConn;
        protected IntentReceiver _scannerEvents;

        #endregion

        #region Construction

        /// <summary>
        /// Binding starts here, so the service may connect before TurnOn is ever called. That is
        /// why _scannerStateOnStart is set to false first.
        /// </summary>
        public RalsaNoScanner(Context ctx)
        {
            _ctx = ctx;
            _scannerEvents = new IntentReceiver(this);
            _servConn = new ServiceConnection(this);
            _scannerStateOnStart = false;

            _inititalizeInterface();
        }

        protected override void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            _deinitializeInterface();

            _disposed = true;
            base.Dispose(disposing);
        }

        #endregion

        #region Service methods

        /// <summary>
        /// A missing key reads as an empty string, which is not equal to "False", so the defaults
        /// are applied. Writing "False" afterwards means they run only once per preferences store.
        /// </summary>
        protected virtual void SetFirstRunSettings()
        {
            var settings = PreferenceManager.GetDefaultSharedPreferences(_ctx);
            var firstRun = settings.GetString(FIRST_RUN, string.Empty) != bool.FalseString;

            if (firstRun)
            {
                SetDefaultScannerSettings();
                settings.Edit()?.PutString(FIRST_RUN, bool.FalseString).Commit();
            }
        }

        private void SetDefaultScannerSettings()
        {
            _scannerI.SetSoundVolume(10);
            _scannerI.SetScanSuccessNoti(1);
            _scannerI.SetScanFailNoti(1);
        }

        /// <summary>
        /// Runs on the service-connection callback. The lock serialises it with TurnOnInternal and
        /// TurnOffInternal, which also lock this object. Any exception, for example from a remote
        /// call, is logged and swallowed.
        /// </summary>
        internal void _onServiceConnected(ComponentName name, IBinder service)
        {
            try
            {
                lock (this)
                {
                    _scannerI = IBarcodeInterfaceStub.AsInterface(service);
                    _scannerI.SetRecvType(0);
                    _scannerI.SetScanEnable(_scannerStateOnStart);

                    SetFirstRunSettings();
                    // If TurnOn has not yet run, TurnOff is called, so the service unbinds and the
                    // scanner stays off until TurnOn is called.
                    if (!_scannerStateOnStart)
                        TurnOff();
                }
            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }

        internal void _OnServiceDisconnected(ComponentName name)
        {
            lock (this)
            {
                // Cleared under the lock, so the soft-scan and enable calls that check for null
                // stop using a dead interface.
                _scannerI = null;
            }
        }

        /// <summary>
        /// Does nothing unless both the receiver and the binding are active, so repeated calls from
        /// TurnOff and Dispose are harmless.
        /// </summary>
        private void _deinitializeInterface()
        {
            if (!_serviceInitialized)
                return;

            _ctx.UnregisterReceiver(_scannerEvents);
            _ctx.UnbindService(_servConn);
            _serviceInitialized = false;
        }

        /// <summary>
        /// If binding or registration throws, the error is logged and _serviceInitialized stays
        /// false, so the next call tries again.
        /// </summary>
        private void _inititalizeInterface()
        {
            try
            {
                if (_serviceInitialized)
                    return;

                // service
                Intent intent = new Intent("app.dsic.barcodetray.IBarcodeInterface");
                intent.SetAction("app.dsic.barcodetray.IBarcodeInterface");
                intent.SetPackage("app.dsic.barcodetray");
                _ctx.BindService(intent, _servConn, Bind.AutoCreate);

                // recv event
                IntentFilter filter = new IntentFilter();
                filter.AddAction("app.dsic.barcodetray.BARCODE_BR_DECODING_DATA");
                _ctx.RegisterReceiver(_scannerEvents, filter);

                _serviceInitialized = true;
            }
            catch (System.Exception e)
            {
                Log.Write(LR.GetLog("DS5AX _inititalizeInterface() failed"), e);
            }
        }

        /// <summary>
        /// Scans that arrive while the scanner is off are dropped. TurnOffAfterSuccessScan runs
        /// before the barcode is passed to OnScan.
        /// </summary>
        internal virtual void _processOnScan(int barcodeType, string barcodeData)
        {
            if (!IsTurnedOn)
                return;

            TurnOffAfterSuccessScan();
            base.OnScan(barcodeData, Barcode2BarcodeType(barcodeType));
        }

        #endregion

        #region Converting methods

        /// <summary>
        /// Only three codes are recognised: 15 and 188 both give EAN128, 3 gives EAN13, and any
        /// other code gives Unknown. The subclass replaces this with a full table.
        /// </summary>
        BarcodeType Barcode2BarcodeType(int value)
        {
            switch (value)
            {
            case 15: // code128
            case 188:
                return BarcodeType.EAN128;
            case 3:
                return BarcodeType.EAN13;
            }

            return BarcodeType.Unknown;
        }
        #endregion

        /// <summary>
        /// Only the first key-down of a press toggles the soft scan. Auto-repeat events, where
        /// RepeatCount is greater than 0, are still marked handled, so they do not reach other
        /// handlers.
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, global::Android.Views.View.KeyEventArgs e)
        {
            if (!IsTurnedOn)
                return;

            if ((int)e.KeyCode == 0xFFFF) //target button
            {
                if (e.Event == null || e.Event.RepeatCount == 0)
                {
                    if (softScanning)
                        StopSoftScan();
                    else
                        StartSoftScan();
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Releasing the key always stops a running soft scan. So holding the key scans, and
        /// letting go ends the scan.
        /// </summary>
        protected override void OnGlobalKeyUp(object sender, global::Android.Views.View.KeyEventArgs e)
        {
            if (!IsTurnedOn)
                return;

            if ((int)e.KeyCode == 0xFFFF)
            {
                StopSoftScan();
                e.Handled = true;
            }
        }

        /// <summary>
        /// softScanning keeps ScanStart and ScanStop paired. If the service is not connected,
        /// nothing happens and the flag does not change.
        /// </summary>
        private void StartSoftScan()
        {
            if (!softScanning && _scannerI != null)
            {
                softScanning = true;
                _scannerI.ScanStart();
            }
        }

        private void StopSoftScan()
        {
            if (softScanning && _scannerI != null)
            {
                softScanning = false;
                _scannerI.ScanStop();
            }
        }

        public override bool IsTurnedOn
        {
            get { return _turnedOn; }
        }

        /// <summary>
        /// Disabling comes before unbinding, because _scannerI is only usable while the service is
        /// bound. After this, TurnOnInternal must bind again.
        /// </summary>
        protected override void TurnOffInternal()
        {
            lock (this)
            {
                if (!_serviceInitialized)
                    return;

                if (_scannerI != null)
                    _scannerI.SetScanEnable(false);

                _deinitializeInterface();

                _turnedOn = false;
            }
        }

        /// <summary>
        /// Setting _scannerStateOnStart first means that, if binding is still pending, the
        /// connection callback enables scanning when it arrives. _turnedOn is set even if binding
        /// failed.
        /// </summary>
        protected override void TurnOnInternal()
        {
            lock (this)
            {
                _scannerStateOnStart = true;
                if (_serviceInitialized)
                {
                    if (_scannerI != null)
                        _scannerI.SetScanEnable(true);
                    _turnedOn = true;
                    return;
                }
                _inititalizeInterface();

                _turnedOn = true;
            }
        }
        protected override void OnPause()
        {
            TurnOff();
            base.OnPause();
        }

        protected override void OnResume()
        {
            TurnOn();
            base.OnResume();
        }

        public override bool IsSettingsAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Starts the barcodetray settings activity from the current owner form, with request code
        /// 1.
        /// </summary>
        public override void ShowSettings()
        {
            Intent intent = new Intent();
            intent.SetClassName("app.dsic.barcodetray", "app.dsic.barcodetray.MainActivity");
            ((global::Android.App.Activity)FormStack.OwnerForm).StartActivityForResult(intent, 1);
        }

        /// <summary>
        /// A missing symbology extra comes back as -1 and the intent is ignored. Null or empty
        /// barcode data is also ignored.
        /// </summary>
        public void OnIntentReceive(Context context, Intent intent)
        {
            if (intent.Action.Equals("app.dsic.barcodetray.BARCODE_BR_DECODING_DATA"))
            {
                int nBarcodeType = intent.GetIntExtra("EXTRA_BARCODE_DECODED_SYMBOLE", -1);
                if (nBarcodeType == -1)
                    return;
                string strBarcodeData = intent.GetStringExtra("EXTRA_BARCODE_DECODED_DATA");
                if (!string.IsNullOrEmpty(strBarcodeData))
                    _processOnScan(nBarcodeType, strBarcodeData);
            }
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            _onServiceConnected(name, service);
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            _OnServiceDisconnected(name);
        }
    }
}
