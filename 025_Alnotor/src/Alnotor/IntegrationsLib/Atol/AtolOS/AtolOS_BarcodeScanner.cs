/*
 * Drives a hardware barcode scanner by sending broadcast intents to a vendor scanner service.
 * Scans arrive through AtolOS_BroadcastReceiver, whose callback the constructor wires to OnScan.
 * The receiver is registered while the app is active and unregistered on pause and dispose.
 * Turning scanning on or off toggles the three F10–F12 scan keys on a background task. Each
 * symbology change sends one enable or disable broadcast per type. On the first run the default
 * symbology list is enabled once and the first-run flag is cleared.
 */
using System;
using System.Collections.Generic;

using Android.Content;

using Alnotor.Barcoding;
using Alnotor.IntegrationsLib.Atol.AtolOS.API;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using System.Threading.Tasks;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
    /// <summary>
    /// Barcode scanner for T56, T61, S56, S61, T265
    /// </summary>
    public class AtolOS_BarcodeScanner : BarcodeScanner
    {
        private readonly Context _context;
        private readonly IntentReceiver _intentReceiver;
        private readonly AtolOS_BroadcastReceiver _receiver;

        private readonly List<Android.Views.Keycode> _keycodes = new List<Android.Views.Keycode>
        {
            Android.Views.Keycode.F10,
            Android.Views.Keycode.F11,
            Android.Views.Keycode.F12
        };

        /// <summary>
        /// The constructor uses this list only when the first-run preference is set.
        /// </summary>
        private readonly List<BarcodeType> _defaultTypes = new List<BarcodeType>
        {
            BarcodeType.EAN8,
            BarcodeType.EAN13,
            BarcodeType.UPCA,
            BarcodeType.UPCE,
            BarcodeType.Codabar,
            BarcodeType.Code128,
            BarcodeType.Code39,
            BarcodeType.Code93,
            BarcodeType.ITF,
            BarcodeType.GS1_Databar,
            BarcodeType.GS1_Databar_Expanded,
            BarcodeType.PDF417,
            BarcodeType.DataMatrix,
            BarcodeType.QR
        };

        /// <summary>
        /// Written on the background task only after all key broadcasts succeed, so it can lag
        /// behind a TurnOn or TurnOff request.
        /// </summary>
        private volatile bool _isTurnOn;
        /// <summary>
        /// The on/off state captured at pause time and replayed by OnResume.
        /// </summary>
        private volatile bool _turnBeforePause;
        /// <summary>
        /// Serializes background key toggles so two queued requests do not interleave their
        /// broadcasts.
        /// </summary>
        private object _turnLock;

        public AtolOS_BarcodeScanner(Context context) : base()
        {
            Log.Write(nameof(AtolOS_BarcodeScanner), Log.LogType.Debug);
            _context = context;
            _receiver = new AtolOS_BroadcastReceiver(_context);
            _receiver.BarcodeCallback += OnScan;
            _intentReceiver = new IntentReceiver(_receiver);
            _receiver.RegisterReceiver(_intentReceiver);
            Log.Write("AtolOS_BarcodeScanner receiver registered", Log.LogType.Debug);
            _turnLock = new object();

            // Enable barcode types after first start.
            if (PreferenceUtils.Instance.IsFirstRun)
            {
                EnableFirstRunBarcodeTypes();
                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }

        public override void ShowSettings()
        {
            try
            {
                // Without a context no activity can be started, so the base settings are shown
                // instead.
                if (_context == null)
                {
                    base.ShowSettings();
                    return;
                }
                var intent = new Intent();
                intent.SetComponent(new ComponentName("ru.atol.barcodeservice",
                    "ru.atol.barcodeservice.app.ui.LauncherActivity"));
                intent.SetFlags(ActivityFlags.NewTask);
                _context.StartActivity(intent);
            }
            catch (Exception e)
            {
                Log.Write(e);
                base.ShowSettings();
            }
        }

        public override bool IsTurnedOn
        {
            get { return _isTurnOn; }
        }

        protected override void OnPause()
        {
            // Captured before TurnOnInternal queues key enabling; that toggle runs on a task, so
            // _isTurnOn read here still holds the pre-pause value.
            _turnBeforePause = _isTurnOn;
            TurnOnInternal();
            _receiver.UnregisterReceiver(_intentReceiver);
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            _receiver.RegisterReceiver(_intentReceiver);
            // Replays the state saved at pause: on keeps the keys enabled, off queues disabling
            // them.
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
            // Runs on the thread pool, so the caller returns before any broadcast is sent and
            // IsTurnedOn changes only later.
            Task.Run(() =>
            {
                lock (_turnLock)
                {
                    // A request that matches the current state is dropped, so repeated calls send
                    // no duplicate broadcasts.
                    if (_isTurnOn == enable)
                        return;

                    try
                    {
                        foreach (var keycode in _keycodes)
                        {
                            ToggleScanKey(keycode, enable);
                        }
                        // Set only after all three keys were broadcast; if a broadcast throws, the
                        // state stays unchanged and the next identical request tries again.
                        _isTurnOn = enable;
                    }
                    catch (Exception e)
                    {
                        Log.Write(e);
                    }
                }
            });
        }

        public void ToggleScanKey(Android.Views.Keycode keycode, bool enable)
        {
            var intent = new Intent("com.xcheng.scanner.action.ACTION_CONTROL_SCANKEY");
            intent.PutExtra("extra_scankey_code", (int)keycode);
            intent.PutExtra("extra_scankey_STATUS", enable);

            SendAtolOsIntent(intent);
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            // Clears every mapped type first, so only the requested one stays enabled.
            if (enableOnlyThis)
                DisableAllBarcodeTpes();
            ToggleBarcodeType(type, true);
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            ToggleBarcodeType(type, false);
        }

        /// <summary>
        /// Enable barcode types after first start
        /// </summary>
        private void EnableFirstRunBarcodeTypes()
        {
            foreach (var type in _defaultTypes)
            {
                ToggleBarcodeType(type, true);
            }
        }

        private void SendAtolOsIntent(Intent intent)
        {
            // IncludeStoppedPackages lets the broadcast reach the service package even in the
            // stopped state, and the explicit component routes it to that one receiver.
            intent.AddFlags(ActivityFlags.IncludeStoppedPackages);
            intent.SetComponent(new ComponentName("ru.atol.barcodeservice", "ru.atol.barcodeservice.app.service.ScanReceiver"));
            _context.SendBroadcast(intent);
        }

        private void ToggleBarcodeType(BarcodeType barcodeType, bool enable)
        {
            // Types missing from the mapper have no service name and are skipped without any
            // broadcast.
            if (!BarcodeTypeMapper.TypeToString.TryGetValue(barcodeType, out var keyCode))
                return;

            var intent =
                new Intent(enable
                    ? "com.xcheng.scanner.action.ENABLE_SCANTYPE_BROADCAST"
                    : "com.xcheng.scanner.action.DISABLE_SCANTYPE_BROADCAST");

            intent.PutExtra("scantype", keyCode);
            SendAtolOsIntent(intent);
        }

        private void DisableAllBarcodeTpes()
        {
            foreach (var map in BarcodeTypeMapper.TypeToString)
            {
                ToggleBarcodeType(map.Key, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            Log.Write(nameof(AtolOS_BarcodeScanner) + " Dispose", Log.LogType.Debug);
            // Detaches OnScan and unregisters, undoing the constructor's wiring.
            _receiver.BarcodeCallback -= OnScan;
            _receiver.UnregisterReceiver(_intentReceiver);
            base.Dispose(disposing);
        }
    }
}
