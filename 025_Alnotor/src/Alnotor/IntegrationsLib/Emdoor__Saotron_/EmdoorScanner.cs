/*
 * Common base for broadcast-driven scanners. The constructor shows a one-time settings alert and
 * then registers an intent receiver for the subclass's BarcodeIntentFilter action. Each received
 * intent is dropped with an error balloon while the scanner is off; otherwise the subclass's
 * GetScanResult extracts the barcode and type, and OnScan passes them on. The receiver is removed
 * on pause and dispose and restored on resume, and _isReceiverRegistered makes repeated register
 * or unregister calls harmless.
 */
using System;
using Android.Content;
using Android.Preferences;
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Compact.API23Plus.Utils;

namespace Alnotor.IntegrationsLib.Emdoor__Saotron_
{
    public abstract class EmdoorScanner : BarcodeScanner, IIntentReceiverCallback
    {
        protected readonly Context _context;
        protected IntentReceiver _barcodeReceiver;

        /// <summary>
        /// Volatile, so each read in OnIntentReceive fetches the current value rather than a cached
        /// one.
        /// </summary>
        protected volatile bool _isTurnedOn;
        /// <summary>
        /// Set only after registration succeeds and cleared only after unregistration succeeds, so
        /// a failed call leaves the flag unchanged and the next call retries.
        /// </summary>
        protected bool _isReceiverRegistered;

        protected abstract string BarcodeIntentFilter { get; }

        protected abstract (string barcode, BarcodeType barcodeType) GetScanResult(Intent intent);

        protected virtual string ChangeSettingsAlert
        {
            get;
            set;
        }

        
        public override bool IsTurnedOn
        {
            get
            {
                return _isTurnedOn;
            }
        }
       
        /// <summary>
        /// ChangeSettingsAlert and BarcodeIntentFilter are virtual members called during base
        /// construction. Subclass constructor bodies have not run yet, so a value assigned in a
        /// subclass constructor is not seen here: a subclass hands its alert in as changeSettingsAlert.
        /// </summary>
        public EmdoorScanner(Context context, string changeSettingsAlert = null)
        {
            isNeedTurnOnAfterResume = false;
            _context = context;
            ChangeSettingsAlert = changeSettingsAlert;
            // The first-run flag lives under one key in the app's default shared preferences. It
            // is therefore cleared by whichever scanner is built first, even when that scanner has
            // no alert to show.
            if (IsFirstRun(_context))
            {
                if (!string.IsNullOrEmpty(ChangeSettingsAlert))
                {
                    CompactForms.MessageBox.ShowOK(LR.Get(ChangeSettingsAlert), LR.Get("Barcode reader settings"));
                }

                SetFirstRunFalse(_context);
            }

            // Created and registered last, so broadcasts reach OnIntentReceive from the end of
            // construction, though they are dropped until TurnOnInternal sets the flag.
            _barcodeReceiver = new IntentReceiver(this);
            RegisterReceiver();
        }

        protected void RegisterReceiver()
        {
            try
            {
                if (!_isReceiverRegistered)
                {
                    var receiverFilter = new IntentFilter(BarcodeIntentFilter);
                    _context.SafeRegisterReceiver(_barcodeReceiver, receiverFilter, true);
                    _isReceiverRegistered = true;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        protected void UnregisterReceiver()
        {
            try
            {
                if (_isReceiverRegistered)
                {
                    _context.UnregisterReceiver(_barcodeReceiver);
                    _isReceiverRegistered = false;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public void OnIntentReceive(Context context, Intent intent)
        {
            if (!_isTurnedOn)
            {
                // Scans that arrive while the scanner is off are discarded after this message.
                Baloon.ShowErrorAnyway(LR.Get("This window does not support scanning!"));
                return;
            }

            var (barcode, barcodeType) = GetScanResult(intent);
            OnScan(barcode, barcodeType);
        }

        protected bool IsFirstRun(Context context)
        {
            var sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(context);
            // Counts as the first run unless the stored string equals "false"; an absent key also
            // counts as the first run.
            return sharedPreferences.GetString("isFirstRun", "") != "false" || !sharedPreferences.Contains("isFirstRun");
        }

        private void SetFirstRunFalse(Context context)
        {
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            if (editor != null)
            {
                editor.PutString("isFirstRun", "false");
                // Commit writes the preference before returning.
                editor.Commit();
            }
        }

        #region BarcodeScanner members
        
        protected override void OnPause()
        {
            UnregisterReceiver();
            base.OnPause();
        }

        protected override void OnResume()
        {
            RegisterReceiver();
            base.OnResume();
        }

        protected override void TurnOnInternal()
        {
            if (!_isTurnedOn)
            {
                _isTurnedOn = true;
            }
        }

        protected override void TurnOffInternal()
        {
            if (_isTurnedOn)
            {
                _isTurnedOn = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            UnregisterReceiver();
            base.Dispose(disposing);
        }

        #endregion
    }
}
