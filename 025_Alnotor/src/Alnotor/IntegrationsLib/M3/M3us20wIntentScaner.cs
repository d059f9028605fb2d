/*
 * Controls a scanner service entirely through broadcasts. Settings, symbology switches and on/off
 * commands go out as intents, while one receiver takes back both the device serial reply and
 * decoded barcodes. Construction registers the receiver, requests the serial while blocking for up
 * to a second, and enables the scanner with its trigger key disabled. On the first run it also
 * applies default symbology and output settings. TurnOnInternal and TurnOffInternal toggle only
 * the trigger key; OnPause and Dispose leave the key enabled, and OnResume restores the state
 * saved on pause.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.M3
{
    public class M3us20wIntentScaner : BarcodeScanner, Alnotor.Warehouse.Compact.IIntentReceiverCallback
    {
        /// <summary>
        /// Makes the cleanup in Dispose run at most once.
        /// </summary>
        private bool _isDisposed;
        private bool _isReceiverRegistered;

        private Context _context;

        Alnotor.Warehouse.Compact.IntentReceiver _receiver;

        /// <summary>
        /// Cached serial, written through StrSerial when the serial reply arrives; null means no
        /// reply has been received yet.
        /// </summary>
        private string _strSerial = null;
        /// <summary>
        /// Reading StrSerial goes through GetDeviceSerial, so with nothing cached it sends a
        /// request and may block up to one second, returning ERRORID on timeout.
        /// </summary>
        public string StrSerial
        {
            get
            {
                return GetDeviceSerial();
            }
            set
            {
                _strSerial = value;
            }
        }

        private const string ERROR_ID = "ERRORID";

        private bool _isTurnedOn = false;
        public override bool IsTurnedOn
        {
            get { return _isTurnedOn; }
        }

        /// <summary>
        /// Set by the serial reply and never reset, so once it is signalled, later waits return at
        /// once.
        /// </summary>
        ManualResetEvent waitSerialHandle = new ManualResetEvent(false);

        public M3us20wIntentScaner(Context context)
        {
            _context = context;
            // The receiver is registered before the serial request so that the reply can be
            // caught.
            RegisterReceiver();
            // The return value is discarded; the call only fills the _strSerial cache if the reply
            // arrives within the second.
            GetDeviceSerial();

            SetEnableScaner(true);
            // The trigger key stays disabled until TurnOnInternal enables it.
            SetScannerKeyEnabled(false);

            // First-run setup enables every symbology in M3Scanner.InternalConst.ar together with
            // the supplemental defaults, then sends the output settings.
            // EnableDefaultBarcodeTypesLocal then enables the scanner and all symbologies again.
            if (PreferenceUtils.Instance.IsFirstRun)
            {
                ToggleAllBarcode(true);
                SetFirstSetting();
                EnableDefaultBarcodeTypesLocal();
                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }

        private void SetFirstSetting()
        {
            try
            {
                // Each broadcast names a setting and passes its value in an extra named after it.
                // The same Intent object is reused, so the second and third broadcasts also carry
                // the extras put before them.
                var intent = new Intent(IntentSettingChange);
                intent.PutExtra("setting", "output_mode");
                intent.PutExtra("output_mode_value", 2);
                _context.SendBroadcast(intent);

                intent.PutExtra("setting", "end_char");
                intent.PutExtra("end_char_value", 6);
                _context.SendBroadcast(intent);

                intent.PutExtra("symbology", 16);
                intent.PutExtra("value", 2);
                _context.SendBroadcast(intent);

                // Blocks the calling thread for 100 ms before the supplemental settings are sent.
                Thread.Sleep(100);

                SetDefaultSupplementalSettings();
            }
            catch (Exception exception)
            {
                Log.Write(exception.Message, exception);
            }
        }

        private void SetScannerKeyEnabled(bool enable)
        {
            try
            {
                Intent intent = new Intent(IntentSettingChange);
                intent.PutExtra("setting", "key_press");
                // The key_press_value extra is 1 to enable the trigger key and 0 to disable it.
                intent.PutExtra("key_press_value", enable ? 1 : 0);
                _context.SendBroadcast(intent);
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
            }
        }

        private void SetEnableScaner(bool enable)
        {
            try
            {
                var scanneronoff = new Intent(IntentScannerOnOff);
                // The scanneronoff extra is 1 to turn the scanner on and 0 to turn it off.
                scanneronoff.PutExtra("scanneronoff", enable ? 1 : 0);
                _context.SendBroadcast(scanneronoff);
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
            }
        }

        public void EnableDefaultBarcodeTypesLocal()
        {
            SetEnableScaner(true);
            ToggleAllBarcode(true);
        }

        private void ToggleAllBarcode(bool enable)
        {
            try
            {
                // One broadcast is sent per symbology code. With enable false every listed type is
                // switched off, which EnableBarcodeType relies on before it re-enables a single
                // type.
                foreach (int sym in M3Scanner.InternalConst.ar)
                {
                    var intent = new Intent(IntentUrl);
                    intent.PutExtra("symbology", sym);
                    intent.PutExtra("value", enable ? 1 : 0);
                    _context.SendBroadcast(intent);
                }

                // Supplemental defaults are sent again after every bulk toggle, including a
                // disable.
                SetDefaultSupplementalSettings();
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex);
            }
        }

        private void SetDefaultSupplementalSettings()
        {
            foreach (var item in M3Scanner.InternalConst.DefaultSuplimentarySettings)
            {
                var intent = new Intent(IntentUrl);
                intent.PutExtra("symbology", item.Key);
                intent.PutExtra("value", item.Value);
                _context.SendBroadcast(intent);
            }
        }

        /// <summary>
        /// With enableOnlyThis true, all listed symbologies are switched off and the supplemental
        /// defaults are re-sent before the requested type is switched on; with false, only the
        /// requested type is switched on.
        /// </summary>
        public override void EnableBarcodeType(Alnotor.Barcoding.BarcodeType type, bool enableOnlyThis)
        {
            if (enableOnlyThis)
            {
                ToggleAllBarcode(false);
            }

            ToggleBarcodeTypes(type, true);
        }

        public override void DisableBarcodeType(Alnotor.Barcoding.BarcodeType type)
        {
            ToggleBarcodeTypes(type, false);
        }

        private void ToggleBarcodeTypes(Alnotor.Barcoding.BarcodeType barcodeType, bool enable)
        {
            try
            {
                // If the type cannot be mapped and the lookup throws, the exception is logged and
                // nothing is sent.
                var symbologyCode = M3Scanner.InternalConst.GetSymbologyCodeFromBarcodeType(barcodeType);
                var intent = new Intent(IntentUrl);
                intent.PutExtra("symbology", symbologyCode);
                intent.PutExtra("value", enable ? 1 : 0);
                _context.SendBroadcast(intent);
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex);
            }
        }

        public override void ShowSettings()
        {
            // The scanner is disabled before the profile screen opens and is not re-enabled here;
            // OnPause and OnResume both enable it again.
            SetEnableScaner(false);
            try
            {
                var intent = new Intent();
                intent.SetClassName("net.m3mobile.app.scanemul", "net.m3mobile.app.scanemul.ProfileActivity");
                // NewTask is set because StartActivity is called through the stored context.
                intent.SetFlags(ActivityFlags.NewTask);
                _context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex);
                base.ShowSettings();
            }
        }

        protected override void TurnOnInternal()
        {
            // The key broadcast is sent only on an actual change of state; repeated calls just
            // keep the flag.
            if (!_isTurnedOn)
            {
                SetScannerKeyEnabled(true);
            }

            _isTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            if (_isTurnedOn)
            {
                SetScannerKeyEnabled(false);
            }

            _isTurnedOn = false;
        }

        /// <summary>
        /// Starts true, so an OnResume with no earlier OnPause enables the key. It is volatile
        /// because the pause and resume callbacks read and write it.
        /// </summary>
        volatile bool _savedStateTurnedOn = true;
        protected override void OnPause()
        {
            // The state is saved before the key is forced on, so OnResume can restore the on or
            // off state that was in effect before the pause.
            _savedStateTurnedOn = IsTurnedOn;
            SetEnableScaner(true);
            SetScannerKeyEnabled(true);
        }

        protected override void OnResume()
        {
            SetEnableScaner(true);
            // Waits 100 ms on the calling thread between enabling the scanner and setting the key.
            Thread.Sleep(100);
            SetScannerKeyEnabled(_savedStateTurnedOn);
        }

        public void OnBarcode(string barcode, string type)
        {
            // Runs before the barcode is passed on, on every received barcode.
            this.TurnOffAfterSuccessScan();

            if (!string.IsNullOrEmpty(barcode))
            {
                // Trailing CR, LF and spaces are removed, e.g. "12345 \r\n" becomes "12345"; null
                // or empty values are passed on unchanged.
                barcode = barcode.TrimEnd(new[] { '\r', '\n', ' ' });
            }

            OnScan(barcode, M3Scanner.InternalConst.GetTypeFromString(type));
        }


        /// <summary>
        /// Возвращает серийник устройства.
        /// </summary>
        public string GetDeviceSerial()
        {
            // A cached serial is returned without a new broadcast.
            if (_strSerial != null)
            {
                return _strSerial;
            }

            try
            {
                Intent intent = new Intent("com.android.server.startupservice.system");
                intent.PutExtra("setting", "get_serial");
                _context.SendBroadcast(intent);
                // Blocks up to 1000 ms until OnIntentReceive sets the handle. On timeout ERRORID
                // is returned and _strSerial stays null, so the next call asks again.
                bool success = waitSerialHandle.WaitOne(1000);
                return success ? _strSerial : ERROR_ID;
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
                return ERROR_ID;
            }
        }

        /// <summary>
        /// Регистрирует приемник для интента и процедуру интента OnIntentReceive
        /// </summary>
        private void RegisterReceiver()
        {
            try
            {
                _receiver = new Alnotor.Warehouse.Compact.IntentReceiver(this);
                IntentFilter intentFilter = new IntentFilter();

                intentFilter.AddAction("com.android.server.startupservice.system.response");
                intentFilter.AddAction("com.android.server.scannerservice.broadcast");

                // Registers only once; the flag is checked again by Dispose before it unregisters.
                if (!_isReceiverRegistered)
                {
                    _context.SafeRegisterReceiver(_receiver, intentFilter);
                }

                _isReceiverRegistered = true;
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
            }
        }

        private const string IntentScannerOnOff = "com.android.server.scannerservice.m3onoff";
        private const string IntentSettingChange = "com.android.server.scannerservice.settingchange";
        private const string IntentUrl = "android.intent.action.SCANNER_PARAMETER";

        public void OnIntentReceive(Context context, Intent intent)
        {
            try
            {
                // The serial reply is handled before the on/off check, so it is processed even
                // while scanning is off.
                if (intent.Action.Equals("com.android.server.startupservice.system.response"))
                {
                    StrSerial = intent.GetStringExtra("get_serial");
                    waitSerialHandle.Set();
                }

                // Barcode broadcasts received while scanning is off are dropped.
                if (!_isTurnedOn)
                {
                    return;
                }

                if (intent.Action.Equals("com.android.server.scannerservice.broadcast"))
                {
                    var barcode = intent.GetStringExtra("m3scannerdata");
                    var type = intent.GetStringExtra("m3scanner_code_type");
                    // Broadcasts without barcode data are skipped.
                    if (!string.IsNullOrEmpty(barcode))
                    {
                        OnBarcode(barcode, type);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!_isDisposed)
                {
                    _isDisposed = true;

                    // On disposal the scanner and its key are left enabled and the receiver is
                    // unregistered if it was registered; when disposing is false, only the base
                    // Dispose runs.
                    if (disposing)
                    {
                        SetEnableScaner(true);
                        SetScannerKeyEnabled(true);

                        if (_isReceiverRegistered)
                        {
                            _context.UnregisterReceiver(_receiver);
                            _isReceiverRegistered = false;
                        }
                    }
                }

                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
            }
        }

    }
}
