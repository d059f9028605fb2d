/*
 * Implements BarcodeScanner by sending explicit broadcasts to the scan service. Turning the
 * scanner on or off enables or disables the F10–F12 scan keys, and symbology changes enable or
 * disable named scan types taken from BarcodeTypeMapper. Decoded barcodes come back through an
 * AtolOS_BroadcastReceiver whose callback feeds OnScan. _isTurnOn caches the last state applied
 * successfully, and ToggleScanKeys sends nothing when the request matches it. OnPause records the
 * state and unregisters the receiver; OnResume registers it again and reapplies the recorded
 * state.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Compact.Hardware.Atol.AtolOS.API;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.Compact.Hardware.Atol.AtolOS
{
    public class AtolOS_BarcodeScanner : BarcodeScanner
    {
        private const string DEMO_UTIL_LAUNCHER_INTENT = "ru.atol.barcodeservice.app.ui.LauncherActivity";
        private const string DEMO_UTIL_INTENT = "ru.atol.barcodeservice";

        private readonly Context _context;
        private readonly AtolOS_BroadcastReceiver _receiver;
        /// <summary>
        /// Each of these keys gets its own broadcast whenever the scanner is turned on or off.
        /// </summary>
        private readonly List<Keycode> _keycodes = new List<Keycode>
        {
            Keycode.F10,
            Keycode.F11,
            Keycode.F12
        };

        /// <summary>
        /// Enabled only by EnableDefaultBarcodeTypes; types not listed here are left as the service
        /// already has them.
        /// </summary>
        private readonly List<BarcodeType> _defaultTypes = new List<BarcodeType>()
        {
            BarcodeType.EAN8,
            BarcodeType.EAN13,
            BarcodeType.CODE128,
            BarcodeType.GS1_128,
            BarcodeType.UPCA,
            BarcodeType.UPCE,
            BarcodeType.PDF417,
            BarcodeType.QR,
            BarcodeType.DATAMATRIX,
            BarcodeType.CODE39,
            BarcodeType.CODE93,
            BarcodeType.GS1_DATABAR,
            BarcodeType.GS1_DATABAR_EXPANDED,
            BarcodeType.GS1_DATABAR_LIMITED
        };

        /// <summary>
        /// Changed only after every key broadcast went out without an exception.
        /// </summary>
        private volatile bool _isTurnOn;

        private volatile bool _turnBeforePause;
        private object _turnLock = new object();

        public AtolOS_BarcodeScanner(Context context)
        {
            _context = context;

            // The constructor doesn't register the receiver; registration first happens in
            // OnResume, so no barcodes are delivered before then.
            _receiver = new AtolOS_BroadcastReceiver(_context);
            _receiver.BarcodeCallback += (barcode, type) => OnScan(barcode, type);

            // Defaults are applied once and the flag is then cleared, so later constructions keep
            // whatever types were changed since.
            if(PreferenceUtils.Instance.IsFirstRun)
            {
                EnableDefaultBarcodeTypes();
                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }

        public override bool IsTurnedOn => _isTurnOn;

        protected override void OnPause()
        {
            _turnBeforePause = _isTurnOn;
            TurnOnInternal();
            _receiver.UnregisterReceiver();
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            _receiver.RegisterReceiver();
            if (_turnBeforePause)
                TurnOnInternal();
            else
                TurnOffInternal();
        }

        protected override void TurnOffInternal()
        {
            ToggleScanKeys(false);
        }

        protected override void TurnOnInternal()
        {
             ToggleScanKeys(true);
        }

        public void ToggleScanKeys(bool enable)
        {
            // Example: turning on while already on sends no broadcasts.
            if (_isTurnOn == enable)
                return;
            try
            {
                foreach (var keycode in _keycodes)
                    ToggleScanKey(keycode, enable);

                _isTurnOn = enable;
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        public void ToggleScanKey(Keycode keycode, bool enable)
        {
            var intent = new Intent("com.xcheng.scanner.action.ACTION_CONTROL_SCANKEY");
            intent.PutExtra("extra_scankey_code", (int)keycode);
            intent.PutExtra("extra_scankey_STATUS", enable);
            SendAtolOsIntent(intent);
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (enableOnlyThis)
            {
                // With enableOnlyThis, one disable broadcast goes out for every mapped type, then
                // one enable broadcast for this type.
                DisableAllBarcodeTpes();
            }
            ToggleBarcodeType(type, true);
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            ToggleBarcodeType(type, false);
        }

        public override void EnableDefaultBarcodeTypes()
        {
            foreach (var defaultType in _defaultTypes)
            {
                ToggleBarcodeType(defaultType, true);
            }
        }

        public override void ShowSettings()
        {
            var intent = new Intent();
            intent.SetClassName(DEMO_UTIL_INTENT, DEMO_UTIL_LAUNCHER_INTENT);
            // NewTask is needed when starting an activity from a context that isn't an Activity.
            intent.SetFlags(ActivityFlags.NewTask);
            _context.StartActivity(intent);
        }

        private void SendAtolOsIntent(Intent intent)
        {
            // IncludeStoppedPackages lets the broadcast reach the service even while its package
            // is stopped, and the explicit component sends it to that single receiver.
            intent.AddFlags(ActivityFlags.IncludeStoppedPackages);
            intent.SetComponent(new ComponentName(DEMO_UTIL_INTENT, "ru.atol.barcodeservice.app.service.ScanReceiver"));
            _context.SendBroadcast(intent);
        }

        private void ToggleBarcodeType(BarcodeType barcodeType, bool enable)
        {
            // Types without a mapped name are ignored and send nothing.
            if (!BarcodeTypeMapper.TypeToString.TryGetValue(barcodeType, out var atolBarcodeType))
                return;

            var intent = new Intent(enable ? "com.xcheng.scanner.action.ENABLE_SCANTYPE_BROADCAST" : "com.xcheng.scanner.action.DISABLE_SCANTYPE_BROADCAST");
            intent.PutExtra("scantype", atolBarcodeType);
            SendAtolOsIntent(intent);
        }

        private void DisableAllBarcodeTpes()
        {
            foreach (var (barcodeType, _) in BarcodeTypeMapper.TypeToString)
            {
                ToggleBarcodeType(barcodeType, false);
            }
        }
    }
}
