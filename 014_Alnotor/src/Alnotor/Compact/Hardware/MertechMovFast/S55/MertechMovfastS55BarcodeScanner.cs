/*
 * Scanner for the S55 that can also drive an external X21 ring over Bluetooth LE, alongside the
 * built-in engine. Ring use is gated by _allowRingConnect. The flag is seeded from preferences at
 * construction, cleared by DisconnectExternalScanner, and set again when the preference screen
 * closes with the external scanner enabled and a URL present. At most one ring object is held at a
 * time, and each connect disposes the previous one first. Turn on/off and pause/resume are
 * forwarded to the ring, and its scans enter the normal OnScan path.
 */
using System;
using Android.Content;
using Android.Runtime;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Preferences;
using Com.Xcheng.Scanner;

namespace Alnotor.Compact.Hardware.MertechMovfast.S55
{
    public class MertechMovfastS55BarcodeScanner : MertechMovfastBarcodeScanner
    {
        private const string ASSET_NAME = "comXchengScannere3PreferencesS55.xml";

        private readonly Context _context;
        /// <summary>
        /// Null when no ring is held; it is replaced or cleared only through ConnectExternalScanner
        /// and DetachAndDisposeRingScanner.
        /// </summary>
        private MertechX21RingBarcodeScanner _ringScanner;
        private bool _allowRingConnect;
        /// <summary>
        /// Mirrors this scanner's on/off state so that a ring created later starts in the same
        /// state.
        /// </summary>
        private bool _isTurnedOn;


        public MertechMovfastS55BarcodeScanner(Context context)
            : base(context, preferencesFileName: ASSET_NAME)
        {
            _context = context;
            _allowRingConnect = PreferenceUtils.Instance.ExternalScannerEnabled && !String.IsNullOrEmpty(PreferenceUtils.Instance.ExternalScannerUrl);
        }

        public override void ConnectExternalScanner(string url, bool loggingError = true)
        {
            // After DisconnectExternalScanner this flag stays false, so calls are ignored until a
            // settings update re-enables the ring.
            if (!_allowRingConnect)
            {
                return;
            }

            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            try
            {
                string name;
                string mac;
                string typeString;
                byte[] extraData;
                BluetoothDevice.GetAddressAndNameFromUrl(url, out name, out mac, out typeString, out extraData);

                if (string.IsNullOrEmpty(mac))
                {
                    Log.Write("ConnectExternalScanner — Failed to get MAC from URL=" + url, Log.LogType.Error);
                    return;
                }

                // Rings are refused below API level 24. The check comes after the URL parse, so an
                // unparsable URL is reported first.
                if ((int)Android.OS.Build.VERSION.SdkInt < 24)
                {
                    Log.Write("ConnectExternalScanner — MertechX21 ring requires Android 7.0 (API 24) or higher", Log.LogType.Error);
                    return;
                }

                // Drops any earlier ring before creating the new one, so only the new ring stays
                // referenced.
                DetachAndDisposeRingScanner();

                // Ring scans go to OnScan with the type cast from -1 and the flag true; the base
                // class defines what both mean.
                _ringScanner = new MertechX21RingBarcodeScanner(_context, barcode => OnScan(barcode, (BarcodeType)(-1), true));
                _ringScanner.Connect(mac, name);
                // A scanner that is already turned on switches the new ring on too.
                if (_isTurnedOn)
                {
                    _ringScanner.TurnOn();
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public override void DisconnectExternalScanner()
        {
            // Clearing the flag first keeps later ConnectExternalScanner calls from reopening the
            // ring.
            _allowRingConnect = false;
            DetachAndDisposeRingScanner();
        }

        public override void SettingsUpdateOnPreferenceActivityExit()
        {
            var enabled = PreferenceUtils.Instance.ExternalScannerEnabled;
            var url = PreferenceUtils.Instance.ExternalScannerUrl;

            // Both conditions are needed: an enabled flag with an empty URL disconnects the ring.
            if (enabled && !string.IsNullOrEmpty(url))
            {
                _allowRingConnect = true;
                ConnectExternalScanner(url);
            }
            else
            {
                DisconnectExternalScanner();
            }
        }

        protected override void TurnOnInternal()
        {
            // The base engine is switched first, then the flag, then the ring if there is one.
            base.TurnOnInternal();
            _isTurnedOn = true;
            _ringScanner?.TurnOn();
        }

        protected override void TurnOffInternal()
        {
            base.TurnOffInternal();
            _isTurnedOn = false;
            _ringScanner?.TurnOff();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Invokes the ring's public OnResumeAction delegate, which the ring's constructor
            // points at its own OnResume to reattach its SDK listener.
            _ringScanner?.OnResumeAction();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Detaches the ring's SDK listener, so ring barcodes and reconnect handling stop while
            // paused.
            _ringScanner?.OnPauseAction();
        }

        public override bool SwitchScannerTriggersState(bool enable)
        {
            Log.LogCat("SwitchScannerTriggersState S55", "MertechMovfastIntegration", Log.LogType.Debug);
            XcBarcodeScanner.SetFrontScanKeyEnable(enable);
            XcBarcodeScanner.SetLeftScanKeyEnable(enable);
            XcBarcodeScanner.SetSytaToKeyEnable(enable);
            XcBarcodeScanner.SetPoGoScanKeyEnable(enable);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only managed disposal releases the ring; the base is disposed afterwards in
                // either case.
                DetachAndDisposeRingScanner();
            }

            base.Dispose(disposing);
        }

        private void DetachAndDisposeRingScanner()
        {
            if (_ringScanner == null)
            {
                return;
            }

            try
            {
                _ringScanner.Disconnect();
                _ringScanner.Dispose();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            finally
            {
                // Runs even when Disconnect or Dispose throws, so the field is cleared after every
                // teardown attempt.
                _ringScanner = null;
            }
        }
    }
}
