using Android.App;
using Android.Content;
using Android.Runtime;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using System;
using System.IO;
using System.Threading;

namespace Alnotor.IntegrationsLib
{
    /// <summary>
    /// Wraps one non-Bluetooth scanner, opening and closing it as the owner activity's lifecycle
    /// changes, and applies its per-index settings file.
    /// </summary>
    internal class MotorolaScannerController : IDisposable, IIntentReceiverCallback
    {
        // Request code for ScannerPreferenceActivity scanner index result
        const int _nRequestCode = 1;

        // Intent extra for scanner index to select in ScannerPreferenceActivity
        const String _strScannerIndexKey = "scannerIndex";

        // Intent extra for configuration path
        const String _strConfigPathKey = "configPath";

        // Configuration file name
        const String strConfigFileName = "MotorolaScanner";
        const String strConfigFileExt = ".cfg";

        bool _fDebug = false;

        // Scanner object instance
        private Scanner _scanner = null;
        // Scanner parameters object instance
        private Parameters _parameters = null;

        // Scanner index deliverd by ScannerPreferenceActivity as a result of redirected onActivityResult 
        private Int32 _nScannerIndex = 0;

        private OnBarcodeCallback _onBarcode = null;

        public bool IsScanning 
        {
            get
            {
               return _scanner.IsScanning;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _scanner.IsEnabled;
            }
        }

        /// <summary>
        /// Lets OpenScanner block its caller until the UI thread has opened the scanner.
        /// </summary>
        private EventWaitHandle _waitScannerOpen = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// Constructor
        /// </summary>
        public MotorolaScannerController(bool fDebug, OnBarcodeCallback onBarcode, int nIndex)
        {
            _nScannerIndex = nIndex;

            Initialize(fDebug, onBarcode);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MotorolaScannerController(bool fDebug, OnBarcodeCallback onBarcode)
        {
            // The default scanner is preferred unless it is a Bluetooth one; otherwise the first
            // non-Bluetooth scanner is taken. If none matches, index 0 is used.
            int scanners = Scanner.GetNumberOfScanners();

            Boolean scannerFound = false;
            for (int i = 0; i < scanners; i++)
            {
                ScannerInfo scanner = Scanner.GetScannerInfo(i);
                if (scanner.IsDefaultScanner && !IsBluetoothScanner(scanner))
                {
                    _nScannerIndex = i;
                    scannerFound = true;
                    break;
                }
            }

            if (!scannerFound)
            {
                for (int i = 0; i < scanners; i++)
                {
                    ScannerInfo scanner = Scanner.GetScannerInfo(i);
                    if (!IsBluetoothScanner(scanner))
                    {
                        _nScannerIndex = i;
                        scannerFound = true;
                        break;
                    }
                }
            }

            Initialize(fDebug, onBarcode);
        }

        private bool IsBluetoothScanner(ScannerInfo si)
        {
            // A scanner without a friendly name counts as built-in.
            if (String.IsNullOrEmpty(si.FriendlyName))
                return false;

            return si.FriendlyName.ToLower().Contains("bluetooth");
        }

        private void Initialize(bool fDebug, OnBarcodeCallback onBarcode)
        {
            _fDebug = fDebug;
            _onBarcode = onBarcode;

            // subscribe to the activity status changes
            FormStack.OwnerForm.OnActivityCreateEvent += OwnerForm_OnActivityCreateEvent;
            FormStack.OwnerForm.OnActivityStartEvent += OwnerForm_OnActivityStartEvent;
            FormStack.OwnerForm.OnActivityResumeEvent += OwnerForm_OnActivityResumeEvent;
            FormStack.OwnerForm.OnActivityPauseEvent += OwnerForm_OnActivityPauseEvent;
            FormStack.OwnerForm.OnActivityDestroyEvent += OwnerForm_OnActivityDestroyEvent;
            FormStack.OwnerForm.OnActivityResultEvent += OwnerForm_OnActivityResultEvent;

            // subscribe to screen on events to disable the DataWedge scanner input plugin
            IntentReceiver receiver = new IntentReceiver(this);
            var intentFilter = new IntentFilter("android.intent.action.SCREEN_ON");
            Common.Context.SafeRegisterReceiver(receiver, intentFilter, true);
            // Sent once now because the SCREEN_ON receiver fires only on later screen-on events.
            OnScreenOn();

            // open scanner initially in a case if current status value will be postponed
            OpenScanner();
        }

        private void OnScreenOn()
        {
            Intent intent = new Intent("com.motorolasolutions.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN");
            intent.PutExtra("com.motorolasolutions.emdk.datawedge.api.EXTRA_PARAMETER", "DISABLE_PLUGIN");
            Common.Context.SendBroadcast(intent);
        }

        /// <summary>
        /// It is recommended to open Scanner when the Activity resumes.
        /// </summary>
        /// <param name="sender">Activity reference</param>
        /// <param name="e">Event arg</param>
        void OwnerForm_OnActivityCreateEvent(object sender, EventArgs e)
        {
            OpenScanner();
        }

        void OwnerForm_OnActivityStartEvent(object sender, EventArgs e)
        {
            OpenScanner();
        }

        void OwnerForm_OnActivityResumeEvent(object sender, EventArgs e)
        {
            OpenScanner();
        }

        /// <summary>
        /// It is recommended to close Scanner when the Activity Pauses.
        /// </summary>
        /// <param name="sender">Activity reference</param>
        /// <param name="e">Event arg</param>
        void OwnerForm_OnActivityPauseEvent(object sender, EventArgs e)
        {
            CloseScanner();
        }

        /// <summary>
        /// It is recommended to close Scanner when the Activity Destroys.
        /// </summary>
        /// <param name="sender">Activity reference</param>
        /// <param name="e">Event arg</param>
        void OwnerForm_OnActivityDestroyEvent(object sender, EventArgs e)
        {
            CloseScanner();
        }

        /// <summary>
        /// Handle results coming from ScannerPreferenceActivity
        /// </summary>
        /// <param name="sender">Activity reference</param>
        /// <param name="e">Event arg</param>
        void OwnerForm_OnActivityResultEvent(object sender, ActivityResultEventArgs e)
        {
            if (e.RequestCode != _nRequestCode)
                return;

            // take the scanner index selected in ScannerPreferenceActivity
            if (e.ResultCode == Result.Ok)
            {
                // The new index applies only after the scanner is reopened, because OpenScanner
                // keeps an existing instance.
                _nScannerIndex = e.Data.Extras.GetInt(_strScannerIndexKey);
            }
            // do error handling here if needed e.resultCode >= RESULT_FIRST_USER(1) == error from ScannerPreferenceActivity
            else if (e.ResultCode >= Result.FirstUser)
            {
                Log.Write("ScannerPreferenceActivity returned error: "+e.ResultCode.ToString());
            }
        }

        /// <summary>
        /// Create a new instance of a Scanner object and switch to it as to the current scanner.
        /// </summary>
        private void OpenScanner()
        {
            // OpenScanner waits until Set is called, and Set runs after the open attempt, whether
            // it succeeds or Scanner.Open or LoadParameters throws.
            _waitScannerOpen.Reset();
            FormStack.InvokeIfNeeded(() =>
            {
                try
                {
                    if (_scanner == null)
                    {
                        // An existing instance is reused, so repeated create, start and resume
                        // events only reload parameters.
                        _scanner = Scanner.Open(Common.Context, _nScannerIndex, _fDebug, _onBarcode);
                    }

                    LoadParameters();
                    _waitScannerOpen.Set();
                }
                catch (Exception excp)
                {
                    Log.Write("OpenScanner", excp);
                    _waitScannerOpen.Set();
                }
            }, false);
            _waitScannerOpen.WaitOne();
        }

        private void CloseScanner()
        {
            if (_scanner != null)
            {
                StopScanning();
                Disable();

                // Stopping and disabling come before Release, and the field is cleared so the next
                // OpenScanner creates a new instance.
                _scanner.Release();
                _scanner = null;
            }
        }

        public void Enable()
        {
            try
            {
                if (_scanner != null)
                {
                    _scanner.Enable();
                }
            }
            catch
            {
                // On failure the scanner is reopened and the call retried once.
                RestartScanner();
                try
                {
                    if (_scanner != null)
                    {
                        _scanner.Enable();
                    }
                }
                catch (Exception excp)
                {
                    Log.Write("Enable", excp);
                }
            }
        }

        public void Disable()
        {
            try
            {
                if (_scanner != null)
                {
                    _scanner.Disable();
                }
            }
            catch (Exception excp)
            {
                Log.Write("Disable", excp);
            }
        }

        public void StartScanning()
        {
            try
            {
                if (_scanner != null)
                {
                    _scanner.StartScanning();
                }
            }
            catch
            {
                // Recovery reenables the scanner before retrying, since a reopened scanner starts
                // disabled.
                RestartScanner();
                Enable();
                try
                {
                    if (_scanner != null)
                    {
                        _scanner.StartScanning();
                    }
                }
                catch (Exception excp)
                {
                    Log.Write("StartScanning", excp);
                }
            }
        }

        public void StopScanning()
        {
            try
            {
                if (_scanner != null)
                {
                    _scanner.StopScanning();
                }
            }
            catch (Exception excp)
            {
                Log.Write("StopScanning", excp);
            }
        }

        public void ShowSettings()
        {
            // launch ScannerPreferenceActivity to change preferences
            ScannerPreferenceActivity spa = new ScannerPreferenceActivity();
            Intent intent = new Intent(Common.Context, spa.Class);
            intent.PutExtra(_strScannerIndexKey, _nScannerIndex);
            // The settings screen is given the same folder that LoadParameters reads, so files it
            // saves are picked up on the next load.
            intent.PutExtra(_strConfigPathKey, PathConfiguration.MainPath);
            ((Activity)FormStack.OwnerForm).StartActivityForResult(intent, _nRequestCode);
        }

        public void ReloadParameters()
        {
            LoadParameters();
        }

        private void RestartScanner()
        {
            CloseScanner();
            OnScreenOn();
            // Gives the DataWedge disable broadcast time to take effect before the scanner is
            // reopened.
            Thread.Sleep(250);
            OpenScanner();
        }

        private void LoadParameters()
        {
            // Get Scanner Paramters
            _parameters = _scanner.GetCurrentParameters();

            // load the scanner configuration file and set the new parameters for the default scanner
            string strConfigFile = Path.Combine(PathConfiguration.MainPath, strConfigFileName+"_"+_nScannerIndex.ToString() + strConfigFileExt);
            // Without a settings file for this scanner index, the scanner keeps its current
            // parameters and SetParameters is not called.
            if (!File.Exists(strConfigFile))
            {
                return;
            }
                
            using (StreamReader sr = new StreamReader(strConfigFile))
            {
                string strLine = null;
                while ((strLine = sr.ReadLine()) != null)
                {
                    // apply the parameter read from from the configuration file to only explicitly supported supported parameters by the currently scanner
                    // skip this if the parameter the targeted scanner doesn't supports
                    string[] arrTokens = strLine.Split(':');
                    // Each line is "name:value". A line without a colon makes arrTokens[1] throw,
                    // and unsupported names are skipped.
                    if (_parameters.IsParameterSupported(arrTokens[0]))
                        _parameters.SetValueAsString(arrTokens[0], arrTokens[1]);
                }
            }

            // Set the new parameters to the current scanner
            _scanner.SetParameters(_parameters);
        }

        #region IDisposable Members
        ~MotorolaScannerController()
        {
            Dispose(false);
        }

        private bool disposed;

        protected virtual void Dispose(bool disposing)
        {
            // Guards against a second run, from Dispose and then the finalizer, or from repeated
            // Dispose calls.
            if (disposed) return;

            CloseScanner();

            FormStack.OwnerForm.OnActivityCreateEvent -= OwnerForm_OnActivityCreateEvent;
            FormStack.OwnerForm.OnActivityStartEvent -= OwnerForm_OnActivityStartEvent;
            FormStack.OwnerForm.OnActivityResumeEvent -= OwnerForm_OnActivityResumeEvent;
            FormStack.OwnerForm.OnActivityPauseEvent -= OwnerForm_OnActivityPauseEvent;
            FormStack.OwnerForm.OnActivityDestroyEvent -= OwnerForm_OnActivityDestroyEvent;
            FormStack.OwnerForm.OnActivityResultEvent -= OwnerForm_OnActivityResultEvent;

            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void OnIntentReceive(Context context, Intent intent)
        {
            if (intent.Action == "android.intent.action.SCREEN_ON")
            {
                OnScreenOn();
            }
        }
        #endregion
    }
}
