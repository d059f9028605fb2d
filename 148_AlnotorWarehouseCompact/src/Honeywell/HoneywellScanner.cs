/*
 * Drives a hardware barcode decoder through DecodeManager, turning key presses into decode
 * requests and decoder messages into scans. The DecodeManager is created on the UI thread, so its
 * Handler delivers messages there to DecodeHandler. A decode result turns the scanner off,
 * reformats one code ID, and raises OnScan from a background thread. _fTurnedOn gates all key
 * handling. _fScanning records whether a decode is pending and is shared by the key handlers, the
 * message handler and the decode threads. DisconnectFromDecoder releases the decoder and rewrites
 * two values in the "scanwedge" preference table.
 */
extern alias android;
using System;
using Android.Content;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using System.Threading;
using Android.OS;
using Alnotor.Warehouse.Compact.Honeywell;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    using Common = android::Alnotor.Common;
    using FormStack = android::Alnotor.CompactForms.FormStack;
    class HoneywellScanner : BarcodeScanner
    {
        /// <summary>
        /// Passed to doDecode for every decode that this class starts.
        /// </summary>
        private const int _decodeTimeout = 5000;
        private const Keycode ToggleScanKey = (Keycode)65535;
        /// <summary>
        /// Set by TurnOn; cleared by TurnOff and by each result message. While it is false, both
        /// key handlers return at once.
        /// </summary>
        private bool _fTurnedOn;
        /// <summary>
        /// Keeps a second trigger press from starting another decode thread while a decode is
        /// pending, and tells the toggle key whether to start or cancel.
        /// </summary>
        private bool _fScanning;
        private DecodeManager _decodeManager;
        /// <summary>
        /// Holds the send_mode value read at the last disconnect, from before it was forced to "1".
        /// </summary>
        private string _strMode = "0";
        /// <summary>
        /// Static, so an EZPreference failure is logged only once per process, however many scanner
        /// instances disconnect.
        /// </summary>
        private static bool _ezConfigErrorAlreadyLogged;

        public HoneywellScanner(bool fDebug)
        {
            ConnectToDecoder();
            FormStack.OwnerForm.OnActivityResultEvent += OwnerForm_OnActivityResultEvent;
        }

        private void DecodeHandler(Android.OS.Message obj)
        {
            // Any message code other than the two handled below cancels the running decode and
            // clears the pending flag.
            int action = obj.What;
            switch (action)
            {
                case 4096:
                    {
                        // Turning off before reading the result means key presses are ignored
                        // until TurnOn is called again.
                        TurnOff();

                        var barcodeCharId = _decodeManager.getBarcodeCodeID();
                        string strBarcode = _decodeManager.getBarcodeData();

                        // Only code ID 3 passes through Ean128.Format. Its output replaces the
                        // data only when non-empty, so a format that returns nothing keeps the raw
                        // text.
                        if (barcodeCharId == 3)
                        {
                            string newBarcode = Barcoding.Ean128.Format(strBarcode);
                            if (!string.IsNullOrEmpty(newBarcode))
                                strBarcode = newBarcode;
                        }

                        _fScanning = false;

                        // The sound and OnScan run on a new thread after a 600 ms pause. The
                        // handler therefore returns at once, and OnScan is not called on the UI
                        // thread.
                        new Thread(() =>
                        {
                            Thread.Sleep(600);
                            AudioPlayer.PlayBarcode();

                            OnScan(strBarcode);
                        }).Start();
                    }
                    break;
                case 4098:
                    {
                        try
                        {
                            // The object initializer writes the Java fields through
                            // SymbologyConfig's reflected setters, after its constructor has
                            // created the Java instance.
                            var cfg = new SymbologyConfig() {
                                symID = 10,
                                Mask = 1,
                                Flags = 5
                            };
                            var result = _decodeManager.setSymbologyConfig(cfg);
                            // A non-zero status is only logged, and setProperty still runs
                            // afterwards.
                            if (result != 0)
                                Alnotor.Log.Write("setSymbologyConfig error: " + result);
                            _decodeManager.setProperty(167780355, 2);
                        }
                        catch(RemoteException ex)
                        {
                            Alnotor.Log.Write("setSymbologyConfig error: " + ex.Message);
                        }
                    }
                    break;
                default:
                    _decodeManager.cancelDecode();
                    _fScanning = false;
                    break;
            }
        }

        public override bool ConnectToDecoder()
        {
            try
            {
                // The Handler is built inside this lambda so that DecodeHandler runs on the UI
                // thread. The null check keeps repeated connects from building a second manager.
                FormStack.OwnerForm.RunOnUiThread(() =>
                {
                    if (_decodeManager == null)
                        _decodeManager = new DecodeManager(Common.Context, new Handler(DecodeHandler));
                });
            }
            catch(Exception ex)
            {
                Alnotor.Log.Write("HoneywellScanner DecodeManager constructor error: " + ex.Message, ex);
                return false;
            }

            // This is read as soon as RunOnUiThread returns, so it is true only if the manager
            // already exists at that moment.
            return _decodeManager != null;
        }

        public override bool DisconnectFromDecoder()
        {
            if (_decodeManager != null)
            {
                // The field is nulled after release, so the key handlers, DecodeThread,
                // ShowSettings and Dispose all skip the decoder from then on.
                _decodeManager.cancelDecode();
                _decodeManager.release();
                _decodeManager = null;
            }

            try
            {
                EZPreference prefs = new EZPreference("scanwedge", Common.Context);
                // send_mode is forced to "1" and scanwedge_enable to false. commit runs only when
                // either value had to change: mode "0" with enable false commits once, while mode
                // "1" with enable false skips the commit.
                _strMode = prefs.getString("send_mode", "0");
                if (_strMode != "1")
                    prefs.putString("send_mode", "1");
                bool fValue = prefs.getBoolean("scanwedge_enable", false);
                if (fValue)
                    prefs.putBoolean("scanwedge_enable", false);
                if (_strMode != "1" || fValue)
                    prefs.commit();

                // Sent on every pass that reaches here, whether or not anything was committed.
                FormStack.OwnerForm.SendBroadcast(new Intent("com.honeywell.ezprovider.persit.end"));
            }
            catch (Exception ex)
            {
                if (!_ezConfigErrorAlreadyLogged)
                {
                    Alnotor.Log.Write("EZPreference error", ex);
                    _ezConfigErrorAlreadyLogged = true;
                }
            }

            // Preference failures are caught above, so the method returns true on every path.
            return true;
        }

        void OwnerForm_OnActivityResultEvent(object sender, ActivityResultEventArgs e)
        {
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (!_fTurnedOn)
                return;

            // Releasing the trigger cancels the decode, which gives hold-to-scan behaviour; the
            // toggle key's release is only consumed, so the decode its press started goes on.
            if (e.KeyCode == ToggleScanKey)
                e.Handled = true;
            else if (e.KeyCode == Keycode.Unknown)
            {
                if (_decodeManager != null)
                    _decodeManager.cancelDecode();
                _fScanning = false;
                e.Handled = true;
            }
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (!_fTurnedOn)
                return;

            // Auto-repeats from a held key are dropped, so holding the trigger sends only one
            // decode request.
            if (e.Event == null || e.Event.RepeatCount > 0)
                return;

            // Trigger press starts one decode thread unless a decode is already pending. The
            // matching key-up cancels it.
            if (e.KeyCode == Keycode.Unknown)
            {
                if(!_fScanning)
                {
                    _fScanning = true;
                    new Thread(DecodeThread).Start();
                }
            }
            else if (e.KeyCode == ToggleScanKey)
            {
                // Toggle press cancels a pending decode or starts a new one, and the flag flips
                // either way.
                if (_fScanning)
                {
                    if (_decodeManager != null)
                        _decodeManager.cancelDecode();
                }
                else
                {
                    new Thread(DecodeThread).Start();
                }

                _fScanning = !_fScanning;
            }
        }

        /// <summary>
        /// Runs on its own thread so the key handler does not wait on the doDecode call. The null
        /// check covers a disconnect between the key press and the thread start.
        /// </summary>
        void DecodeThread()
        {
            if (_decodeManager != null)
                _decodeManager.doDecode(_decodeTimeout);
        }

        public override void TurnOn()
        {
            _fTurnedOn = true;
        }

        public override void TurnOff()
        {
            _fTurnedOn = false;
        }

        public override bool IsTurnedOn
        {
            get { return _fTurnedOn; }
        }

        public override bool IsSettingsAvailable
        {
            get { return true; }
        }

        public override bool ShowScanButton
        {
            get { return false; }
        }

        public override void ShowSettings()
        {
            // Does nothing while disconnected. Otherwise it fetches a fresh operator wrapper and
            // calls its start.
            if (_decodeManager != null)
                _decodeManager.getSymConfigActivityOperator().start();
        }

        public override void Dispose()
        {
            // Releases without the cancelDecode that DisconnectFromDecoder issues first, and
            // leaves the preference table untouched.
            if (_decodeManager != null)
            {
                _decodeManager.release();
                _decodeManager = null;
            }

            base.Dispose();
        }
    }
}
