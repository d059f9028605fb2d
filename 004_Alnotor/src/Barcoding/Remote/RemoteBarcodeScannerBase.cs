/*
 * Serves as the base class for scanner plugins inside the barcode service. A subclass reports
 * scans through OnScan, which broadcasts the barcode and its type as an intent. Key events that
 * the stub rebuilds come in through OnKeyDown, OnKeyUp, OnKeyPress and OnTouch, which pass them to
 * protected virtual hooks. Capabilities default to off, and optional operations log a one-time
 * warning per category instead of throwing. Static helpers read and clear a first-run flag in the
 * default shared preferences, and subclasses must implement TurnOn and TurnOff.
 */
using Android.Content;
using Android.Preferences;
using Android.Views;
using System;
using Alnotor.Compact.API23Plus.Utils;
using Com.Alnotor.Barcoding;

namespace Alnotor.Barcoding.Remote
{
    public abstract class RemoteBarcodeScannerBase : Java.Lang.Object, IRemoteBarcodeScanner, IDisposable
    {
        protected Context context;
        public event EventHandler BarcodeCaptured;

        //если для параметра добавили ещё, то для обратной совместимости можно добавлять с аргументом по умолчанию
        protected void OnScan(string barcode, BarcodeType type = BarcodeType.UNKNOWN_TYPE)
        {
            // Receivers read "ScannedBarcode" and "ScannedBarcodeType" from the extras. The type
            // travels as its int value and is UNKNOWN_TYPE when omitted. The context comes from
            // the constructor, and a null context throws here.
            Intent bi = new Intent("com.alnotor.plugins.barcodeScannerScan");
            //так будет меньше изменений в коде - сначала  упаковываем,
            //затем по полю Type вскрываем
            bi.PutExtra("ScannedBarcode", barcode);
            bi.PutExtra("ScannedBarcodeType", (int)type);
            context.SendBroadcast(bi);
        }

       
        public RemoteBarcodeScannerBase(Context context)
        {
            this.context = context;
        }


        /// <summary>
        /// Runs Dispose(false), because the public Dispose does not suppress finalization.
        /// </summary>
        ~RemoteBarcodeScannerBase()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        internal void OnKeyDown(Android.Views.View.KeyEventArgs e)
        {
            OnGlobalKeyDown(e);
        }

        internal void OnKeyUp(Android.Views.View.KeyEventArgs e)
        {
            OnGlobalKeyUp(e);
        }

        internal void OnKeyPress(Android.Views.View.KeyEventArgs e)
        {
            OnGlobalKeyPress(e);
        }

        /// <summary>
        /// Ignores the event argument and always passes null to the hook, so overrides receive no
        /// touch data.
        /// </summary>
        internal void OnTouch(Android.Views.View.KeyEventArgs e)
        {
            OnGlobalTouchEvent(null);
        }

        /// <summary>
        /// These hooks run for events forwarded by the stub. Set e.Handled to true to tell the
        /// remote caller that the key was consumed.
        /// </summary>
        protected virtual void OnGlobalKeyDown(Android.Views.View.KeyEventArgs e)
        {
        }

        protected virtual void OnGlobalKeyPress(Android.Views.View.KeyEventArgs e)
        {
        }

        protected virtual void OnGlobalKeyUp(Android.Views.View.KeyEventArgs e)
        {
        }

        protected virtual void OnGlobalTouchEvent(Android.Views.View.TouchEventArgs e)
        {
        }

        protected virtual void ShowPopupWindow(String title, String msg)
        {
            ServiceUtils.ShowMessage(context, title, msg);
        }


        /// <summary>
        /// A plain stored flag that stays false until the stub sets it. Subclasses may override the
        /// property to drive hardware instead.
        /// </summary>
        bool isQrCodeEnabled;
        public virtual bool IsQRCodeEnabled
        { 
            get { return isQrCodeEnabled; }
            set { isQrCodeEnabled = value; }
        }

        public virtual bool IsSettingsAvailable
        {
            get { return false; }
        }

        public virtual void ShowSettings()
        {
           
        }


        public virtual bool IsTurnedOn
        {
            get { return false; }
        }

        public virtual bool ShowScanButton
        {
            get { return false; }
        }

       

        public virtual bool ConnectToDecoder()
        {
            return false;
        }

        /// <summary>
        /// Shared by the three barcode-type methods, so only the first call among them logs on each
        /// instance.
        /// </summary>
        bool alreadyWNSError4 = false;

        public virtual void DisableBarcodeType(BarcodeType type)
        {
            if (!alreadyWNSError4)
            {
                Log.Write(LR.GetLog("Barcode type management is not supported for this scanner."), Log.LogType.Warn);
                alreadyWNSError4 = true;
            }

        }

        public virtual bool DisconnectFromDecoder()
        {
            return false;
        }

        public virtual void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (!alreadyWNSError4)
            {
                Log.Write(LR.GetLog("Barcode type management is not supported for this scanner."), Log.LogType.Warn);
                alreadyWNSError4 = true;
            }

        }

        public virtual void EnableDefaultBarcodeTypes()
        {
            if (!alreadyWNSError4)
            {
                Log.Write(LR.GetLog("Barcode type management is not supported for this scanner."), Log.LogType.Warn);
                alreadyWNSError4 = true;
            }

        }

        public virtual void Initialize()
        {
        }

        public virtual bool IsSupportCheckMark()
        {
            return false;
        }

        public abstract void TurnOff();

        public abstract void TurnOn();


        /// <summary>
        /// Shared by backup and restore, so whichever runs first logs its own message and the other
        /// stays silent.
        /// </summary>
        bool alreadyWNSError2 = false;

        public virtual void BackupSymbologySettings()
        {
            
            if (!alreadyWNSError2)
            {
                Log.Write(LR.GetLog("Saving scanner settings for this device not supported."), Log.LogType.Warn);
                alreadyWNSError2 = true;
            }
        }

        public virtual void RestoreSymbologySettings()
        {
            if (!alreadyWNSError2)
            {
                Log.Write(LR.GetLog("Restoring scanner settings for this device is not supported."), Log.LogType.Warn);
                alreadyWNSError2 = true;
            }
        }



        /// <summary>
        /// Shared by start and stop, giving one warning per instance.
        /// </summary>
        bool alreadyWNSError3 = false;
        public virtual void StartScannerModule()
        {
            if (!alreadyWNSError3)
            {
                Log.Write(LR.GetLog("Scanner module status management is not supported for this device."), Log.LogType.Warn);
                alreadyWNSError3 = true;
            }
        }

        public virtual void StopScannerModule()
        {
            if (!alreadyWNSError3)
            {
                Log.Write(LR.GetLog("Scanner module status management is not supported for this device."), Log.LogType.Warn);
                alreadyWNSError3 = true;
            }
        }

        /// <summary>
        /// Hides the inherited Dispose and calls Dispose(true) directly. The override below only
        /// forwards to the base, so subclasses add their cleanup there.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public const String FIRST_RUN_PREF_KEY = "isFirstRun";

        /// <summary>
        /// Returns true when the stored flag is true or missing. A fresh install reads the default
        /// true, while a stored false gives false || false, which is false.
        /// </summary>
        static public bool IsFirstRun(Android.Content.Context context)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            return (prefs.GetBoolean(FIRST_RUN_PREF_KEY, true) || !prefs.Contains(FIRST_RUN_PREF_KEY));
        }

        /// <summary>
        /// Removes the key and then writes false in the same editor, so the key ends up false.
        /// Commit writes synchronously, and a failed write only logs a warning, so IsFirstRun keeps
        /// its previous answer.
        /// </summary>
        static public void SetFirstRunFalse(Android.Content.Context context)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            //if already opened try open editor
            using (var edit = prefs.Edit())
            {
                //can't remove without force overwrite
                if (prefs.Contains(FIRST_RUN_PREF_KEY))
                {
                    edit.Remove(FIRST_RUN_PREF_KEY);
                }
                edit.PutBoolean(FIRST_RUN_PREF_KEY, false);

                var success = edit.Commit();
                if (!success)
                {
                    Log.Write("Can't write preference first run", Log.LogType.Warn);
                }
            }

        }
    }

}
