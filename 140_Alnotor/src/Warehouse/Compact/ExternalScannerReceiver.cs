/*
 * Base broadcast receiver for external scanner apps that deliver barcodes by intent. Subclasses
 * supply the IntentFilter and OnReceiveImpl. Register and Unregister are idempotent under a
 * per-instance lock. OnReceive drops intents unless the receiver is registered, has a callback and
 * gets a non-null intent. Receivers start paused, so Resume must be called before scans are passed
 * on. Static helpers decide whether to use a scanner app: a stored preference wins, otherwise a
 * blocking dialog asks the user, and its answer is remembered per receiver type for the process.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Infrastructure;
using static Alnotor.Log;
using AndroidX.Preference;
using Android.OS;

namespace Alnotor.Warehouse.Compact
{
    internal abstract class ExternalScannerReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Holds dialog answers per receiver type. A "No" answer, which is not written to
        /// preferences, is therefore still asked only once per process.
        /// </summary>
        private static Dictionary<Type, bool> _rememberAnswers = new Dictionary<Type, bool>();
        public abstract IntentFilter IntentFilter { get; }
        private object _registerLock = new object();
        public bool IsRegistered
        {
            get { return _isRegistered; }
        }
        /// <summary>
        /// Starts as true, so a registered receiver shows the "not supported" balloon until Resume
        /// is called.
        /// </summary>
        public bool IsPaused { get; protected set; } = true;

        protected readonly Context _context;
        protected readonly Action<string, BarcodeType> _callBack;
        private bool _isRegistered = false;

        public ExternalScannerReceiver(Context context, Action<string, BarcodeType> callback)
        {
            _context = context;
            _callBack = callback;
        }

        /// <summary>
        /// GetPackageInfo throws NameNotFoundException for a package that is not installed. That
        /// exception is mapped to false, as is a missing PackageManager.
        /// </summary>
        public static bool CheckIsAppInstalled(Context context, string packageName)
        {
            var pm = context.PackageManager;
            if (pm == null)
            {
                return false;
            }
            try
            {
                pm.GetPackageInfo(packageName, 0);
                return true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Any missing argument returns false without reading preferences or asking the user.
        /// </summary>
        protected static bool CheckSharedPrefAndAskUser(Context context, string appName, string useScannerSharedPrefKey, Type externalScannerType)
        {
            if (context == null || string.IsNullOrEmpty(appName) || string.IsNullOrEmpty(useScannerSharedPrefKey) || externalScannerType == null)
            {
                return false;
            }
            bool? useScanner = CheckSharedPref(context, useScannerSharedPrefKey);
            if (useScanner != null)
            {
                return useScanner.Value;
            }
            else
            {
                return AskUser(context, appName, useScannerSharedPrefKey, externalScannerType);
            }
        }

        /// <summary>
        /// Three-state result: null when the key was never stored, otherwise the stored bool. A
        /// null context gives false rather than null, so the caller does not go on to ask.
        /// </summary>
        protected static bool? CheckSharedPref(Context context, string useScannerSharedPrefKey)
        {
            if (context == null)
            {
                return false;
            }
            ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(context);
            if (!pref.Contains(useScannerSharedPrefKey))
            {
                return null;
            }
            return pref.GetBoolean(useScannerSharedPrefKey, false);
        }

        /// <summary>
        /// Blocks the calling thread on the event until the dialog callback runs, then caches the
        /// answer for this receiver type.
        /// </summary>
        protected static bool AskUser(Context context, string appName, string useScannerSharedPrefKey, Type externalScannerType)
        {
            if (_rememberAnswers.TryGetValue(externalScannerType, out bool r))
            {
                return r;
            }
            bool allowScanner = false;
            string title = string.Format(LR.Get("Do you want to use the scanner connected to \"{0}\" in our application?"), appName);
            string message = string.Format(LR.Get("You have the \"{0}\" app installed."), appName);
            string left = LR.Get("Yes");
            string right = Alnotor.LR.Get("No");
            string middle = LR.Get("Never");

            var buttons = new string[] { left, right, middle };
            var ev = new System.Threading.ManualResetEventSlim();
            // The buttons are labelled Yes, No and Never. A No result gives false and saves
            // nothing. A Yes result saves true. An Abort result, or any other result, saves false,
            // so the question is not asked again in later runs.
            MessageBox.ShowAllowSyncWaitInCallingThread(title, message,
                MessageBoxButtons.AbortRetryIgnore, buttons, new Action<DialogResult>((dialogResult) =>
            {
                if (dialogResult == DialogResult.No)
                {
                    allowScanner = false;
                    ev.Set();
                    return;
                }
                else if (dialogResult == DialogResult.Yes)
                {
                    allowScanner = true;
                }
                else if (dialogResult == DialogResult.Abort)
                {
                    allowScanner = false;
                }
                ISharedPreferencesEditor editor = null;
                try
                {
                    editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
                    editor.PutBoolean(useScannerSharedPrefKey, allowScanner);
                    editor.Apply();
                }
                finally
                {
                    if(editor != null)
                    {
                        editor.Clear();
                        editor.Dispose();
                        editor = null;
                    }
                    // Set in finally so the thread waiting on ev.Wait is released even if writing
                    // the preference throws.
                    ev.Set();
                }
            }));
            ev.Wait();
            _rememberAnswers.Add(externalScannerType, allowScanner);
            return allowScanner;
        }

        /// <summary>
        /// Safe to call repeatedly; the flag prevents registering the same receiver with the
        /// context twice.
        /// </summary>
        public void Register()
        {
            lock (_registerLock)
            {
                if (_isRegistered)
                {
                    return;
                }
                _context.RegisterReceiver(this, IntentFilter);
                _isRegistered = true;
            }
        }

        /// <summary>
        /// Mirrors Register: it does nothing when not registered, so UnregisterReceiver is never
        /// called for a receiver the context does not hold.
        /// </summary>
        public void Unregister()
        {
            lock (_registerLock)
            {
                if (!_isRegistered)
                {
                    return;
                }
                _context.UnregisterReceiver(this);
                _isRegistered = false;
            }
        }

        public void Pause()
        {
            this.IsPaused = true;
        }

        public void Resume()
        {
            this.IsPaused = false;
        }

        protected abstract void OnReceiveImpl(Context context, Intent intent);

        /// <summary>
        /// Unregisters before the base dispose so the context stops delivering broadcasts to a
        /// disposed receiver.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Unregister();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sealed so every subclass goes through these guards and the error logging. Subclass code
        /// belongs in OnReceiveImpl.
        /// </summary>
        public override sealed void OnReceive(Context context, Intent intent)
        {
            if (!_isRegistered || _callBack == null || intent == null)
            {
                return;
            }
            try
            {
                // A paused receiver stays registered and swallows the intent, showing the error
                // instead of passing on the barcode.
                if (IsPaused)
                {
                    Baloon.ShowErrorAnyway("This window does not support scanning!");
                    return;
                }
                OnReceiveImpl(context, intent);
            }
            catch (Exception ex)
            {
                Log.Write("Error processing barcode.", ex, LogType.Error);
            }
        }
    }
}
