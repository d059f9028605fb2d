using System;
using System.Threading;

using Android.Content;
using Android.OS;

using Alnotor.Common;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Barcoding;

using RS.Core.HW;

using Rs.Core;

namespace SytaTo
{
    /// <summary>
    /// private class - incapsulation for client BroadcastReceiver
    /// </summary>
    class Receiver : global::Android.Content.BroadcastReceiver
    {
        /// <summary>
        /// the key for barcode data in the intent
        /// </summary>
        private const string DATA = "Data";

        /// <summary>
        /// the key for barcode sender in the intent
        /// </summary>
        private const string SENDER = "Sender";

        /// <summary>
        /// Reference to the scanner for callback barcode
        /// </summary>
        Scanner _scanner;

        /// <summary>
        /// Create reference-only 
        /// </summary>
        /// <param name="scanner">reference to the scanner for callback barcode</param>
        public Receiver(Scanner scanner) : base()
        {
            _scanner = scanner;
        }

        /// <summary>
        /// this method calls when the barcode has been scanned
        /// </summary>
        /// <param name="context">ignored</param>
        /// <param name="intent">intent with barcode data</param>
        public override void OnReceive(global::Android.Content.Context context, Intent intent)
        {
            // only one callback for a time
            lock (_scanner)
            {
                // retrieve the parcelable barcode with the key
                RS.Core.HW.Barcode bb = intent.GetParcelableExtra(DATA) as RS.Core.HW.Barcode;
                // Broadcasts without a barcode parcel or with an empty value are dropped without
                // turning the scanner off.
                if (bb == null) return;
                if (string.IsNullOrEmpty(bb.Value)) return;
                // Symbologies not listed in FromBarcodeTypes map to unknown, which OnScan also
                // checks for GS1 data.
                BarcodeTypes bc = FromBarcodeTypes(bb.Type);

                // while the method callback we can turn off scanner
                _scanner.TurnOff();

                // and call virtual callback for clients
                _scanner.OnScan(bb.Value, bc);
            }
        }

        private static BarcodeTypes FromBarcodeTypes(RS.Core.HW.Barcode.BarcodeTypes type)
        {
            BarcodeTypes code = BarcodeTypes.unknown;

            // Each vendor symbology maps to the matching Alnotor value; anything else, including
            // future types, stays unknown.
            if (type == RS.Core.HW.Barcode.BarcodeTypes.Code128) code = BarcodeTypes.code128;
            else if (type == RS.Core.HW.Barcode.BarcodeTypes.Code39) code = BarcodeTypes.code39;
            else if (type == RS.Core.HW.Barcode.BarcodeTypes.Code93) code = BarcodeTypes.code93;
            else if (type == RS.Core.HW.Barcode.BarcodeTypes.Ean13) code = BarcodeTypes.ean13;
            else if (type == RS.Core.HW.Barcode.BarcodeTypes.Ean8) code = BarcodeTypes.ean8;
            else if (type == RS.Core.HW.Barcode.BarcodeTypes.Interleaved2of5) code = BarcodeTypes.interleaved2of5;
            else if (type == RS.Core.HW.Barcode.BarcodeTypes.Pdf417) code = BarcodeTypes.pdf417;
            else if (type == RS.Core.HW.Barcode.BarcodeTypes.Qr) code = BarcodeTypes.qr;
            else if (type == RS.Core.HW.Barcode.BarcodeTypes.Upca) code = BarcodeTypes.upca;
            else if (type == RS.Core.HW.Barcode.BarcodeTypes.Upce) code = BarcodeTypes.upce;
            else if (type == RS.Core.HW.Barcode.BarcodeTypes.All) code = BarcodeTypes.all;

            return code;
        }
    }

    /// <summary>
    /// Alnotor-compatible wrapper of main SDK class
    /// </summary>
    public class Scanner : BarcodeScanner
    {
        /// <summary>
        /// "constant" for a broadcast message that the client will fire
        /// </summary>
        internal const string MESSAGE = "Alnotor.SytaTo.Scanner.Barcode";

        /// <summary>
        /// SCANNER_SETTINGS from SCANNER-66
        /// </summary>
        private const string SETTINGS = @"android.intent.action.SCANNER_SETTINGS";

        /// <summary>
        /// An action for the binding intent
        /// </summary>
        internal const string ACTION = "rs.core.service";

        /// <summary>
        /// The client BroadcastReceiver
        /// </summary>
        Receiver _receiver;

        /// <summary>
        /// The service connection to SytaTo SDK server
        /// </summary>
        ServiceConnection _connection;

        /// <summary>
        /// if we had to deactivate the Scanner due to SETTINGS
        /// </summary>
        bool _fWasTurnedOn;

        /// <summary>
        /// current state of the scanner
        /// </summary>
        bool _fIsTurnedOn;

        /// <summary>
        /// whether the scanner is turned on
        /// </summary>
        public override bool IsTurnedOn
        {
            get { return _fIsTurnedOn; }
        }

        /// <summary>
        /// If the scanner is off, switch it on
        /// </summary>
        public override void TurnOn()
        {
            if (_fIsTurnedOn) return;
            _turnOn();
        }

        /// <summary>
        /// Switches on the scanner anyway
        /// </summary>
        private void _turnOn()
        {
            if (_fIsTurnedOn) return;
            // When the service is not yet connected, enable only defers the request, yet the state
            // below is still set to on.
            _connection.enable();
            if (firstCall)
            {
                // The first enable after binding waits an extra 320 ms for the service to be ready
                // for the first scan command; later calls skip the wait.
                Thread.Sleep(320);
                firstCall = false;
            }
            _fIsTurnedOn = true;
        }

        /// <summary>
        /// If the scanner is on, switch it off
        /// </summary>
        public override void TurnOff()
        {
           
            if (!_fIsTurnedOn)
                return;
            _turnOff();
        }

        /// <summary>
        /// Switches off the scanner anyway
        /// </summary>
        private void _turnOff()
        {
            _connection.disable();
            _fIsTurnedOn = false;
        }

        /// <summary>
        /// this method only for scanner - to syncro the launching of the service and first scan command
        /// </summary>
        /// <param name="name">name of the device</param>
        /// <returns>availability from SytaTo server</returns>
        public bool IsDeviceFeatureAvailable(string name)
        {
            return _connection.IsDeviceAvailable(name);
        }

        /// <summary>
        /// Tries to switch off the keyboard output mode of the scanner
        /// </summary>
        private void TryKeyboardOff()
        {
            // Switch off Keyboard Scanning Mode
            try
            {
                ScanManager manager = new ScanManager();
                manager.switchOutputMode(0);
            }
            catch { } // ignore - try to switch or stay
        }

        /// <summary>
        /// hack for syncronization the first call to
        /// the enable to the time of starting the service
        /// </summary>
        private bool firstCall = true;

        /// <summary>
        /// Create the new Scanner instance
        /// </summary>
        public Scanner()
        {
            // Switching the keyboard output mode off first keeps scans from arriving as key
            // presses as well as broadcasts; failure is ignored.
            TryKeyboardOff(); // to speed up
            _receiver = new Receiver(this);
            // The receiver is registered before binding so no broadcast sent right after
            // subscription is missed.
            Alnotor.Common.Context.RegisterReceiver(_receiver, new IntentFilter(MESSAGE));
            _connection = new ServiceConnection();
            Intent i = new Intent(ACTION);
            // the hardcode - but it belongs to manufacturer
            i.SetPackage("rs.core");
            Alnotor.Common.Context.BindService(i, _connection, Bind.AutoCreate);
        }

        /// <summary>
        /// Destroy the instance
        /// </summary>
        public override void Dispose()
        {
            // Each resource is released once and nulled, so a second Dispose does nothing.
            if (_receiver != null)
            {
                Alnotor.Common.Context.UnregisterReceiver(_receiver);
                _receiver = null;
            }
            if (_connection != null)
            {
                // After unbinding, GetSerial and GetModel return an empty string instead of
                // calling the service.
                Alnotor.Common.Context.UnbindService(_connection);
                _connection = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// Get the serial number of the device
        /// Work before and after connect to service
        /// </summary>
        /// <returns></returns>
        public string GetSerial()
        {
            if (_connection != null)
                return _connection.GetSerial();
            return string.Empty;
        }

        /// <summary>
        /// Get the model of the device
        /// Work before and after connect to service
        /// </summary>
        /// <returns></returns>
        public string GetModel()
        {
            // Returns null rather than empty while the service is bound but not yet connected,
            // because getDeviceModel yields null when there is no core.
            if (_connection != null)
                return _connection.getDeviceModel();
            return string.Empty;
        }

        /// <summary>
        /// In order to work SCANNER-66 Should be available in Service application
        /// </summary>
        public override bool IsSettingsAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// it launches from the Start menu => Device Features => Settings
        /// </summary>
        public override void ShowSettings()
        {
            // The state is captured before leaving for the settings screen so that the resume
            // handler can restore it.
            _fWasTurnedOn = _fIsTurnedOn;
            // Removing before adding keeps exactly one subscription when ShowSettings is called
            // repeatedly before the form resumes.
            FormStack.OwnerForm.OnActivityResumeEvent -= OwnerForm_OnActivityResumeEvent;
            FormStack.OwnerForm.OnActivityResumeEvent += OwnerForm_OnActivityResumeEvent;
            Intent i = new Intent(SETTINGS);
            i.SetFlags(ActivityFlags.NewTask);
            FormStack.OwnerForm.StartActivity(i);
        }

        /// <summary>
        /// if the scanner was working before resume, switch it ON, otherwise - switch it OFF.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OwnerForm_OnActivityResumeEvent(object sender, EventArgs e)
        {
            // The handler unsubscribes itself so the restore happens only once per settings visit
            // and not on every later resume.
            FormStack.OwnerForm.OnActivityResumeEvent -= OwnerForm_OnActivityResumeEvent;
            if (_fWasTurnedOn)
            {
                // _turnOn is used rather than TurnOn so the cached flag does not stop the restore.
                _fIsTurnedOn = false;
                _turnOn();
                return;
            }
            // _turnOff is used so the module is switched off even when the cached flag already
            // says off.
            _turnOff();
        }

        /// <summary>
        /// called when the scanner server has scanned the barcode
        /// </summary>
        /// <param name="strBarcode">value of barcode</param>
        /// <param name="typeBarcode">type of barcode</param>
        internal void OnScan(string strBarcode, BarcodeTypes typeBarcode)
        {
            // let check the first character in case of EAN128
            if (typeBarcode == BarcodeTypes.upca ||
                typeBarcode == default(BarcodeTypes) ||
                typeBarcode == BarcodeTypes.code128)
            {
                // Code128 scans, along with UPC-A and default-typed ones, go through
                // Ean128.Format; an empty or null result keeps the raw value.
                string s = Ean128.Format(strBarcode);
                if (!string.IsNullOrEmpty(s))
                    strBarcode = s;
            }                
            // The beep plays before clients are notified, so it sounds even if a client handler
            // throws.
            AudioPlayer.PlayBarcode();
            base.OnScan(strBarcode);
        }
    }


    /// <summary>
    /// Class to connect to the SytaTo service and call raw methods
    /// </summary>
    class ServiceConnection : Java.Lang.Object, IServiceConnection
    {
        /// <summary>
        /// The name of the scanner module
        /// </summary>
        private const string DEVICE_BARCODE = "barcodeReader";

        /// <summary>
        /// The reference for raw interface
        /// </summary>
        Rs.Core.ICoreInterface _core;

        /// <summary>
        /// if the scanner should be turned on as soon as service connected
        /// </summary>
        bool defferedOn;

        /// <summary>
        /// it mean the service successfully connected
        /// </summary>
        /// <param name="name">ignored</param>
        /// <param name="service">raw connector</param>
        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // AsInterface returns the local object when the binder lives in this process,
            // otherwise a Proxy that marshals every call through Transact.
            _core = Rs.Core.ICoreInterfaceStub.AsInterface(service);
            if (_core == null) return;
            // Subscribing with the same action the Receiver is registered for is what routes scan
            // broadcasts back into this process.
            _core.Subscribe(Scanner.MESSAGE);
            // Applies whatever state was requested before the connection existed; if enable was
            // never called, this explicitly switches the scanner module off.
            _core.SetDeviceEnabled(DEVICE_BARCODE, defferedOn);
        }

        /// <summary>
        /// We were disconnected from the service.
        /// </summary>
        /// <param name="name">ignored</param>
        public void OnServiceDisconnected(ComponentName name)
        {
            if (_core == null) return;
            try
            {
                _core.Unsubscribe(Scanner.MESSAGE);
            }
            catch { } // the service may already be gone
            _core = null;
        }

        /// <summary>
        /// Get available devices in the CSV view
        /// </summary>
        /// <returns>array of devices</returns>
        public string availableDevices()
        {
            // Null, not an empty string, signals that the service is not connected yet.
            if (_core == null) return null;
            return _core.AvailableDevices();
        }

        /// <summary>
        /// Get available extensions. One of them is a scanner module
        /// </summary>
        /// <returns>array of extensions</returns>
        public string getExtensions()
        {
            if (_core == null) return null;
            return _core.GetExtensions();
        }

        /// <summary>
        /// Get string-view of the model
        /// </summary>
        /// <returns>model</returns>
        public string getDeviceModel()
        {
            if (_core == null) return null;
            return _core.GetDeviceModel();
        }

        /// <summary>
        /// Enable the module - will wait until it activated
        /// </summary>
        public void enable()
        {
            if (_core == null)
            {
                // Before the service connects there is no core to call, so the request is
                // remembered and applied in OnServiceConnected; the caller still marks the scanner
                // as on.
                defferedOn = true;
                return;
            }
            if (_core.IsDeviceEnable(DEVICE_BARCODE)) return;
            _core.SetDeviceEnabled(DEVICE_BARCODE, true);
            // Polls every 10 ms for at most 10000 tries, so a scanner that never reports enabled
            // blocks the caller for about 100 seconds before logging and returning with the module
            // still off.
            int i = 0, n = 10000;
            while (!_core.IsDeviceEnable(DEVICE_BARCODE))
            {
                if (i >= n)
                {
                    Alnotor.Log.LogCat("ServiceConnection.enable() failed", "SCANDRV-L");
                    return;
                }
                System.Threading.Thread.Sleep(10);
                i++;
            }
            Alnotor.Log.LogCat(string.Format("enabled at {0} msec.", i * 10), "SCANDRV-L");
        }

        /// <summary>
        /// Disable the module - will wait until he disable really
        /// </summary>
        public void disable()
        {
            if (_core == null) return;
            if (!_core.IsDeviceEnable(DEVICE_BARCODE)) return;
            _core.SetDeviceEnabled(DEVICE_BARCODE, false);
            // Same bound as enable: up to 10000 polls of 10 ms, about 100 seconds, after which the
            // module may still be enabled even though the caller proceeds as if it were off.
            int i = 0, n = 10000;
            while (_core.IsDeviceEnable(DEVICE_BARCODE))
            {
                if (i >= n)
                {
                    Alnotor.Log.LogCat("ServiceConnection.disable() failed", "SCANDRV-L");
                    return;
                }
                System.Threading.Thread.Sleep(10);
                i++;
            }
            Alnotor.Log.LogCat(string.Format("disabled at {0} msec.", i * 10), "SCANDRV-L");
        }

        /// <summary>
        /// Check if the device "feature" is available
        /// this method only for scanner - to syncro the launching of the service and first scan command
        /// </summary>
        /// <param name="name">name of the device</param>
        /// <returns>availability from SytaTo server</returns>
        public bool IsDeviceAvailable(string name)
        {
            // False while not connected, so callers can poll this until the service is ready.
            return _core != null && _core.IsDeviceAvailable(name);
        }

        /// <summary>
        /// Get the serial number of the device
        /// Work before and after connect ot service
        /// </summary>
        /// <returns></returns>
        public string GetSerial()
        {
            if (_core != null) return _core.GetDeviceSerial();
            return string.Empty;
        }

        /// <summary>
        /// Get the model of the device
        /// Work before and after connect ot service
        /// </summary>
        /// <returns></returns>
        public string GetModel()
        {
            if (_core != null) return _core.GetDeviceModel();
            return string.Empty;
        }
    }
}
