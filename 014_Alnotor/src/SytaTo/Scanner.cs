/*
 * Barcode scanner backed by an external core service. It registers a Receiver for the MESSAGE
 * broadcast and binds a ServiceConnection to the "rs.core" package, and sends device on/off and
 * symbology switches through that connection. The on/off flag is a static field shared by all
 * instances. OnPause saves the state, turns the scanner off, unregisters and unbinds; OnResume
 * registers again, binds a fresh connection and restores the saved state. Default symbologies come
 * from ServiceConnection.CachedSymbologies, which is filled only after the service connects.
 */
using System;
using System.Threading;
using Android.Views;
using Alnotor.Compact.Hardware.Ixvenor;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Android.Content;
using Alnotor.Barcoding;

using Alnotor.Common;
using Context = Alnotor.Common.Context;


namespace SytaTo
{
    public class Scanner : BarcodeScanner
    {
        private const string SETTINGS = "android.intent.action.SCANNER_SETTINGS";
        private const string SETTINGS2 = "com.android.intent.action.SCANNER_SETTINGS";

        #region constants

        /// <summary>
        /// Broadcast action the Receiver filters on; the connection subscribes the service to the
        /// same action when it connects.
        /// </summary>
        internal const string MESSAGE = "Alnotor.SytaTo.Scanner.Barcode";

        internal const string ACTION = "rs.core.service";
        #endregion

        #region private fields

        private Receiver _receiver = null;

        private ServiceConnection _connection = null;
        #endregion

        #region private states

        private bool _fWasTurnedOn = false;

        /// <summary>
        /// Static, so the state is shared by every instance and outlives any one of them.
        /// </summary>
        public static bool _fIsTurnedOn = false;
        #endregion

        #region public properties

        bool _isReceiverRegistred = false;
        bool _isServiceBinded = false;
        bool savedStateOn = false;

        public override bool IsTurnedOn
        {
            get
            {
                return _fIsTurnedOn;
            }
        }
        #endregion

        #region public methods

        void Initialize()
        {
            var prefs = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(MainApp.Context);
            var isFirst = prefs.GetString("firstrun", "");
            // The flag is stored as a string, and any value other than "false", including a
            // missing one, counts as the first run.
            if (isFirst != "false")
            {
                EnableDefaultBarcodeTypes();
                var editor = prefs.Edit();
                editor.PutString("firstrun", "false");
                editor.Commit();
            }
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            // With enableOnlyThis, every service symbology is switched off before the requested
            // one is switched on.
            if (enableOnlyThis)
                DisableAll();
            _connection.enableSymbology(type, true);
        }

        public override bool IsQRCodeEnabled
        {
            get
            {
                return _connection.isEnabled(BarcodeType.QR);
            }
            set
            {

            }
        }

        private void DisableAll()
        {
            _connection.disableAllSymbologies();
        }
        public override void DisableBarcodeType(BarcodeType type)
        {
            _connection.enableSymbology(type, false);
        }

        public override void BackupSymbologySettings()
        {
            // Refreshes the static cache from the service; does nothing while disconnected.
            _connection.ReadSymbologySettings();
        }

        public override void RestoreSymbologySettings()
        {
            // Re-enables the types cached as enabled. Types cached as disabled are not switched
            // off, so anything enabled since the backup stays on.
            foreach (var item in ServiceConnection.CachedSymbologies)
            {
                if (item.Value)
                    _connection.enableSymbology(item.Key, true);
            }
        }

        public override void EnableDefaultBarcodeTypes()
        {
            foreach (var item in ServiceConnection.CachedSymbologies)
            {
                if (item.Value)
                    _connection.enableSymbology(item.Key, true);
            }
        }

        protected override void TurnOnInternal()
        {
            if (_fIsTurnedOn) return;
            _turnOn();
        }

        private void _turnOn()
        {
            if (_fIsTurnedOn) return;
            // When the service is not connected yet, enable() returns false and records a deferred
            // request that OnServiceConnected applies. The flag below is set true either way.
            _connection.enable();
            // The 320 ms wait happens only on the first turn-on for each instance.
            if (firstCall)
            {
                Thread.Sleep(320);
                firstCall = false;
            }
            _fIsTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            if (!_fIsTurnedOn)
                return;
            _turnOff();
        }

        /// <summary>
        /// Exposes the base class's post-scan rule so the Receiver can run it.
        /// </summary>
        public void TurnOffAfterSuccessScanInternal()
        {
            base.TurnOffAfterSuccessScan();
        }

            private void _turnOff()
        {
            // On these two models the device is left enabled, and only the flag is cleared.
            if (Android.OS.Build.Model != "V5000S" && Android.OS.Build.Model != "V5100")
                _connection.disable();
            _fIsTurnedOn = false;
        }

        public bool IsDeviceFeatureAvailable(string name)
        {
            return _connection.IsDeviceAvailable(name);
        }

        private void TryKeyboardOff()
        {
            try
            {
                var scanManager = new ScanManager();
                // Any exception here is ignored, so construction goes on.
                scanManager.switchOutputMode(0);
            }
            catch
            {
            }
        }

        private bool firstCall = true;

        public Scanner() : base()
        {
            TryKeyboardOff();

            // The receiver is registered before binding. Initialize and BackupSymbologySettings go
            // through the connection, whose methods do nothing until the service has connected.
            _receiver = new Receiver(this);
            Context.RegisterReceiver(_receiver, new IntentFilter(MESSAGE));
            _isReceiverRegistred = true;

            _connection = new ServiceConnection();

            Intent serviceIntent = new Intent(ACTION);
            serviceIntent.SetPackage("rs.core");

            Context.BindService(serviceIntent, _connection, Bind.AutoCreate);
            _isServiceBinded = true;

            Initialize();
            BackupSymbologySettings();
        }

        public override void Dispose()
        {
            // While a connection exists, the scanner is turned on through the base class before
            // the receiver is unregistered and the service unbound.
            if (_connection != null)
                base.TurnOn();

            if (_receiver != null && _isReceiverRegistred)
            {
                Context.UnregisterReceiver(_receiver);
                _receiver = null;
            }

            if (_connection != null)
            {
                Context.UnbindService(_connection);
                _connection = null;
            }
            base.Dispose();
        }

        public string GetSerial()
        {
            if (_connection != null)
                return _connection.GetSerial();
            else return string.Empty;
        }

        public string GetModel()
        {
            if (_connection != null)
                return _connection.getDeviceModel();
            else return string.Empty;
        }

        #endregion public methods

        #region BarcodeScanner

        public override bool IsSettingsAvailable
        {
            get
            {
                return true;
            }
        }

        public override void ShowSettings()
        {
            // Remembers the state so the resume handler can restore it after the settings screen
            // closes.
            _fWasTurnedOn = _fIsTurnedOn;

            // Removing before adding keeps exactly one subscription when ShowSettings is called
            // more than once.
            FormStack.OwnerForm.OnActivityResumeEvent -= OwnerForm_OnActivityResumeEvent;
            FormStack.OwnerForm.OnActivityResumeEvent += OwnerForm_OnActivityResumeEvent;

            Intent intent = new Intent(SETTINGS);
            // Tries the first settings action, then the second, and only then the base
            // implementation.
            try
            {
                intent.SetFlags(ActivityFlags.NewTask);
                FormStack.OwnerForm.StartActivity(intent);
            }
            catch
            {
                try
                {
                    intent = new Intent(SETTINGS2);
                    intent.SetFlags(ActivityFlags.NewTask);
                    FormStack.OwnerForm.StartActivity(intent);
                }
                catch
                {
                    Alnotor.Log.Write(Alnotor.LR.Get("Failed to open settings"), Alnotor.Log.LogType.Error);
                    base.ShowSettings();
                }
            }
        }

        void OwnerForm_OnActivityResumeEvent(object sender, EventArgs e)
        {
            // The handler removes itself, so it runs once per ShowSettings call.
            FormStack.OwnerForm.OnActivityResumeEvent -= OwnerForm_OnActivityResumeEvent;

            if (_connection != null)
            {
                // With the scanner off before settings opened, it is turned off again on return.
                if (_fWasTurnedOn)
                {
                    // The settings screen may have disabled the module, so the cached flag must not stop the restore.
                    _fIsTurnedOn = false;
                    _turnOn();
                }
                else
                    _turnOff();
            }
        }

        #endregion

        internal void OnScan(string strBarcode, BarcodeType typeBarcode)
        {
            // The app's own barcode sound plays before the base scan event is raised.
            AudioPlayer.PlayBarcode();

            base.OnScan(strBarcode, typeBarcode);
        }

        protected override void OnPause()
        {
            // State is saved and the scanner turned off while the connection still exists, so the
            // turn-off can reach the service.
            SaveState();

            // Cleared so values from the old binding are not reused; OnServiceConnected fills the
            // cache again.
            ServiceConnection.CachedSymbologies.Clear(); //Destroy in Pause
            if (_receiver != null && _isReceiverRegistred)
            {
                Context.UnregisterReceiver(_receiver);
                _isReceiverRegistred = false;
            }

            if (_connection != null)
            {
                Context.UnbindService(_connection);
                // The connection is disposed and dropped, and OnResume builds a new one.
                _connection.Dispose();
                _connection = null;
                _isServiceBinded = false;
            }
        }

        protected override void OnResume()
        {
            // Both flags set means no pause happened since the last resume.
            if (_isReceiverRegistred && _isServiceBinded) return;
            if (_receiver != null)
            {
                // After Dispose the receiver is null, so only the service is bound again.
                Context.RegisterReceiver(_receiver, new IntentFilter(MESSAGE));
                _isReceiverRegistred = true;
            }
            {
                _connection = new ServiceConnection();

                Intent serviceIntent = new Intent(ACTION);
                serviceIntent.SetPackage("rs.core");

                Context.BindService(serviceIntent, _connection, Bind.AutoCreate);
                _isServiceBinded = true;
            }
            // Runs right after binding; a turn-on that reaches _turnOn at this point is deferred
            // until the service connects.
            ResumeState();
        }

        private void SaveState()
        {
            savedStateOn = IsTurnedOn;
            base.TurnOff();
        }

        private void ResumeState()
        {
            if (savedStateOn)
                base.TurnOn();
            else
                base.TurnOff();
        }
    }
}
