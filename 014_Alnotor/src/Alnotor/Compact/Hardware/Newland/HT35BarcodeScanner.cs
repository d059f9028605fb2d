/*
 * Drives a barcode scanner whose results arrive as broadcast intents, caught by a
 * NewlandSpeedDataBroadcastReceiver, and whose on/off switch is a system property rather than a
 * device API call. The receiver is registered only between OnResume and OnPause, and a flag keeps
 * register and unregister paired. _isTurnedOn holds the requested state so OnResume can write it
 * back to the property, while OnPause writes "true" regardless. On the first run recorded in the
 * default shared preferences, a message box asks the user to set the device's output mode to
 * broadcast.
 */
using Android.Content;
using Android.Runtime;
using Android.Preferences;

using Alnotor.CompactForms;

using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.DeviceDependency;

using System;

namespace Alnotor.Compact.Hardware.Newland
{
    public class HT35BarcodeScanner : BarcodeScanner
    {
        readonly Context _context;

        /// <summary>
        /// Requested on/off state; TurnOnInternal and TurnOffInternal flip it, and OnResume replays
        /// it to the system property.
        /// </summary>
        private bool _isTurnedOn = false;

        /// <summary>
        /// Tracks whether _receiver is registered with _context, so repeated pause or resume calls
        /// neither register it twice nor unregister a receiver Android does not know, which
        /// UnregisterReceiver rejects with an exception.
        /// </summary>
        private volatile bool _isRegisteredReceiver = false;
        private readonly BroadcastReceiver _receiver;
        private readonly IntentFilter _intentFilter;

        private const string CHANGE_SETTINGS_ALERT = "To scan correctly, you need to launch the 'Barcode' application, enter the 'Config_Default', set 'Output Mode' to the 'Broadcast only' option and reload device.";

        public override bool IsTurnedOn => _isTurnedOn;

        public HT35BarcodeScanner(Context context)
        {
            _context = context;


            // The receiver and filter are built once and reused for every registration;
            // registration itself happens in OnResume, not here.
            _receiver = new NewlandSpeedDataBroadcastReceiver(this);
            _intentFilter = new IntentFilter(NewlandSpeedDataConst.RECEIVE_DATA_ACTION);

            // SetFirstRunFalse stores the flag right after the box is shown, so the alert appears
            // once per preference store.
            if (IsFirstRun(_context))
            {
                MessageBox.ShowOK(LR.Get(CHANGE_SETTINGS_ALERT), LR.Get("Barcode reader settings"));
                SetFirstRunFalse(_context);
            }
        }

        protected override void OnPause()
        {
            try
            {
                // Unregisters first so no scan broadcasts are handled while paused. Exceptions are
                // logged and swallowed, so base.OnPause is skipped if an earlier step throws.
                ToggleRegistrationReceiver(false);
                ToggleScanPossibility(true);
                base.OnPause();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        protected override void OnResume()
        {
            try
            {
                // Writes the stored _isTurnedOn back to the property, so a scanner turned off
                // before the pause stays off after it.
                ToggleRegistrationReceiver(true);
                ToggleScanPossibility(_isTurnedOn);
                base.OnResume();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        protected override void TurnOffInternal()
        {
            try
            {
                // Idempotent: the property is written only when the state actually changes.
                if (!_isTurnedOn)
                {
                    return;
                }

                _isTurnedOn = false;
                ToggleScanPossibility(false);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        protected override void TurnOnInternal()
        {
            try
            {
                if (_isTurnedOn)
                {
                    return;
                }

                _isTurnedOn = true;
                ToggleScanPossibility(true);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        private void ToggleScanPossibility(bool toggle)
        {
            // Writes the string "true" or "false" to the system property named by
            // TRIGGER_BUTTONS_STATE_PROP.
            SystemProperties.SetProp(NewlandSpeedDataConst.TRIGGER_BUTTONS_STATE_PROP, toggle ? "true" : "false");
        }

        /// <summary>
        /// Returns false when registering or unregistering throws, and the flag keeps its old value
        /// in that case.
        /// </summary>
        private bool ToggleRegistrationReceiver(bool toggle)
        {
            try
            {
                if (toggle && !_isRegisteredReceiver)
                {
                    _context.RegisterReceiver(_receiver, _intentFilter);
                    _isRegisteredReceiver = true;
                }
                else if (!toggle && _isRegisteredReceiver)
                {
                    _context.UnregisterReceiver(_receiver);
                    _isRegisteredReceiver = false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        protected bool IsFirstRun(Context context)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            // Any stored value other than "false" counts as a first run; a missing key reads as
            // "", so a fresh install returns true.
            return prefs.GetString("isFirstRun", "") != "false" || !prefs.Contains("isFirstRun");
        }

        private void SetFirstRunFalse(Context context)
        {
            // Commit writes synchronously, so a later IsFirstRun check already sees "false".
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            if (editor != null)
            {
                editor.PutString("isFirstRun", "false");
                editor.Commit();
            }
        }
    }
}
