/*
 * Connects the app's BarcodeScanner base to an M3 Mobile PC10 scanner service that is controlled
 * only through Android broadcasts. The constructor registers one IntentReceiver, asks whether the
 * scanner is on, turns it on when needed, pushes output and symbology settings on the first run
 * and requests the device serial. Answers arrive later through OnIntentReceive, the only place
 * that changes _isTurnedOn and _serial and the place where scan broadcasts become OnScan calls.
 * OnPause, OnResume and Dispose keep the receiver registration in step with the app lifecycle,
 * guarded by _isReceiverRegistered.
 */
namespace Alnotor.IntegrationsLib.M3
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Android.Content;
    using Alnotor.Barcoding;
    using Alnotor.Compact.API23Plus.Utils;
    using Alnotor.Warehouse.Compact;

    public class M3MobilePC10IntentScanner : BarcodeScanner, IIntentReceiverCallback
    {
        private readonly Context _context;

        private readonly IntentReceiver _receiver;

        /// <summary>
        /// Maps the code type name the service puts in SCANNER_EXTRA_BARCODE_CODE_TYPE to a
        /// BarcodeType, with the same fifteen pairs as M3Scanner.InternalConst.GetTypeFromString.
        /// Keys must match exactly, so a name with other case or spacing is reported as
        /// BarcodeType.UNKNOWN by OnIntentReceive.
        /// </summary>
        private readonly Dictionary<string, BarcodeType> barcodeDict = new Dictionary<string, BarcodeType>
        {
            { "EAN-8", BarcodeType.EAN8 }, { "EAN-13", BarcodeType.EAN13 },
            { "Code 128", BarcodeType.Code128 }, { "EAN-128", BarcodeType.Gs1128 },
            { "EAN-13 + 2 Supplementa", BarcodeType.EAN13WithAddOn2 },
            { "EAN-13 + 5 Supplementa", BarcodeType.EAN13WithAddOn5 }, { "UPC-A", BarcodeType.UPCAll },
            { "UPC-A + 2 Supplementa", BarcodeType.UPCAllWithAddOn }, { "UPC-A + 5 Supplementa", BarcodeType.UPCAllWithAddOn2 },
            { "PDF-417", BarcodeType.Pdf417 }, { "DataMatrix", BarcodeType.DataMatrix }, { "QR Code", BarcodeType.QrCode },
            { "Code 39", BarcodeType.Code39 }, { "Code 93", BarcodeType.Code93 },
            { "GS1 DataBar Expanded", BarcodeType.RSS14Expanded }
        };

        /// <summary>
        /// Cached device serial; stays null until a STARTUP_SYSTEM_RESPONSE is handled, then holds
        /// the reported serial or "IDERROR" when the answer carried none.
        /// </summary>
        private string _serial;

        /// <summary>
        /// Scanner state as last reported by a status broadcast; EnableScanner and DisableScanner
        /// read it but do not set it.
        /// </summary>
        private bool _isTurnedOn;

        private bool _isScannerEnabled;

        /// <summary>
        /// True while _receiver is registered with _context, so RegisterReceiver and
        /// UnregisterReceiver each act only once per cycle.
        /// </summary>
        private bool _isReceiverRegistered;

        public M3MobilePC10IntentScanner(Context _context)
        {
            try
            {
                Log.LogCat(nameof(M3MobilePC10IntentScanner), "M3 Mobile PC10 Integration");
                this._context = _context;
                _receiver = new IntentReceiver(this);
                // The receiver is registered before any request goes out so the status and serial
                // answers those requests trigger can be delivered to OnIntentReceive.
                RegisterReceiver();
                // CheckEnable blocks for 2 seconds; _isTurnedOn is read right after, so it
                // reflects only the status broadcasts handled before this point.
                CheckEnable();
                if (!_isTurnedOn)
                {
                    EnableScanner();
                }

                // Symbology and output settings are pushed only on the application's first run;
                // later runs send none of them.
                if (Warehouse.Compact.Preferences.PreferenceUtils.Instance.IsFirstRun)
                {
                    InitSettings();
                    EnableAllBarcode();
                }

                // Sends the serial request early so that a later Serial read can find the answer
                // already cached in _serial.
                GetDeviceSerial();
            }
            catch (Exception ex)
            {
                // A failure in any step is logged and the remaining steps are skipped, leaving a
                // partly set up scanner instead of a thrown exception.
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Each read goes through GetDeviceSerial, which sends a fresh request every time until an
        /// answer has filled _serial.
        /// </summary>
        public override string Serial => this.GetDeviceSerial();

        public override bool IsTurnedOn => this._isTurnedOn;

        public override void ShowSettings()
        {
            try
            {
                // With a context the ScanEmul profile screen is opened; without one the base
                // settings UI is used.
                if (_context != null)
                {
                    try
                    {
                        var intent = new Intent();
                        intent.SetComponent(new ComponentName("net.m3mobile.app.scanemul", "net.m3mobile.app.scanemul.ProfileActivity"));
                        // NewTask is needed because _context need not be an Activity, and Android
                        // does not start an activity from a non-Activity context without this
                        // flag.
                        intent.SetFlags(ActivityFlags.NewTask);
                        _context.StartActivity(intent);
                    }
                    catch (Exception ex)
                    {
                        // A failure to start the screen, for example when the package is absent,
                        // is only logged; the base settings are not shown in that case.
                        Log.Write(ex);
                    }
                }
                else
                {
                    base.ShowSettings();
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                base.ShowSettings();
            }
        }

        private void CheckEnable()
        {
            // Asks the service whether the scanner is on, then blocks the calling thread for 2000
            // ms to give the answer time to arrive.
            Intent intent = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_IS_ENABLE);
            _context.SendOrderedBroadcast(intent, null);
            Thread.Sleep(2000);
        }

        private void EnableAllBarcode()
        {
            // Sends one broadcast per symbology code in InternalConst.ar, each with value 1, and
            // then applies the supplemental defaults.
            var ar = M3Scanner.InternalConst.ar;
            foreach (var item in ar)
            {
                Intent intent = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_PARAMETER);
                intent.PutExtra("symbology", item);
                intent.PutExtra("value", 1);
                _context.SendBroadcast(intent);
            }

            SetDefaultSupplementalSettings();
        }

        private void SetDefaultSupplementalSettings()
        {
            // Each key/value pair of DefaultSuplimentarySettings is sent as a symbology code with
            // its value, one broadcast per pair.
            foreach (var dsset in M3Scanner.InternalConst.DefaultSuplimentarySettings)
            {
                Intent intent = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_PARAMETER);
                intent.PutExtra("symbology", dsset.Key);
                intent.PutExtra("value", dsset.Value);
                _context.SendBroadcast(intent);
            }
        }

        private void InitSettings()
        {
            // Three broadcasts go out 100 ms apart: a setting-change notice, output_mode_value 2,
            // and the end_char setting with end_char_value 6.
            Intent intent = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_SETTING_CHANGE);
            _context.SendBroadcast(intent);
            Thread.Sleep(100);
            intent = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_PARAMETER);
            intent.PutExtra("output_mode_value", 2);
            _context.SendBroadcast(intent);
            Thread.Sleep(100);
            // The same intent object is reused, so this broadcast carries output_mode_value 2 as
            // well as the end_char extras.
            intent.PutExtra("setting", "end_char");
            intent.PutExtra("end_char_value", 6);
            _context.SendBroadcast(intent);
            Thread.Sleep(100);
        }

        /// <summary>
        /// Returns the cached serial when present; otherwise broadcasts a request and returns
        /// _serial as it stands, which is still null unless a response was already handled.
        /// OnIntentReceive stores the answer later.
        /// </summary>
        public string GetDeviceSerial()
        {
            if (_serial != null)
            {
                return _serial;
            }

            Intent intent = new Intent(M3Scanner.InternalConst.STARTUP_SYSTEM);
            intent.PutExtra("setting", M3Scanner.InternalConst.GET_SERIAL);
            _context.SendBroadcast(intent);
            return _serial;
        }

        protected override void OnPause()
        {
            // While paused, barcode and status broadcasts are not received; OnResume registers
            // again.
            UnregisterReceiver();
            base.OnPause();
        }

        protected override void OnResume()
        {
            RegisterReceiver();
            base.OnResume();
        }

        protected override void TurnOffInternal()
        {
            // Acts only when the last reported state is on; the state itself changes once the
            // service's status broadcast arrives.
            if (_isTurnedOn)
            {
                DisableScanner();
            }
        }

        protected override void TurnOnInternal()
        {
            if (!_isTurnedOn)
            {
                EnableScanner();
            }
        }

        protected override void Dispose(bool disposing)
        {
            UnregisterReceiver();
            base.Dispose(disposing);
        }

        private void EnableScanner()
        {
            // Sends the on request with extra value 1 and waits 100 ms; _isTurnedOn keeps its
            // value until a status broadcast reports the open result.
            if (!_isTurnedOn)
            {
                Intent intent = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_ENABLE);
                intent.PutExtra(M3Scanner.InternalConst.SCANNER_EXTRA_ENABLE, 1);
                _context.SendBroadcast(intent);
                Thread.Sleep(100);
            }
        }

        private void DisableScanner()
        {
            if (_isTurnedOn)
            {
                // Same request as EnableScanner with value 0, guarded by the opposite state.
                Intent intent = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_ENABLE);
                intent.PutExtra(M3Scanner.InternalConst.SCANNER_EXTRA_ENABLE, 0);
                _context.SendBroadcast(intent);
                Thread.Sleep(100);
            }
        }

        private void RegisterReceiver()
        {
            try
            {
                if (!_isReceiverRegistered)
                {
                    var filter = new IntentFilter();
                    filter.AddAction(M3Scanner.InternalConst.SCANNER_ACTION_BARCODE);
                    // The filter covers barcode, status, is-enable answer and the
                    // startup-system response that OnIntentReceive checks for the serial.
                    filter.AddAction(M3Scanner.InternalConst.SCANNER_ACTION_STATUS);
                    filter.AddAction(M3Scanner.InternalConst.STARTUP_SYSTEM_RESPONSE);
                    filter.AddAction(M3Scanner.InternalConst.SCANNER_ACTION_IS_ENABLE_ANSWER);
                    _context.SafeRegisterReceiver(_receiver, filter, true);
                    _isReceiverRegistered = true;
                }
            }
            catch (Exception exception)
            {
                // If registration throws, _isReceiverRegistered stays false, so a later OnResume
                // tries again.
                Log.Write(exception);
            }
        }

        private void UnregisterReceiver()
        {
            try
            {
                if (_isReceiverRegistered)
                {
                    _context.UnregisterReceiver(_receiver);
                    _isReceiverRegistered = false;
                }
            }
            catch (Exception exception)
            {
                Log.Write(exception);
            }
        }

        public void OnIntentReceive(Context context, Intent intent)
        {
            try
            {
                if (intent.Action.Equals(M3Scanner.InternalConst.STARTUP_SYSTEM_RESPONSE))
                {
                    // A missing serial extra is cached as "IDERROR", so GetDeviceSerial sends no
                    // further requests after any answer.
                    _serial = intent.GetStringExtra(M3Scanner.InternalConst.GET_SERIAL) ?? "IDERROR";
                }
                else if (intent.Action.Equals(M3Scanner.InternalConst.SCANNER_ACTION_STATUS))
                {
                    // Status bits are tested in a fixed order and the first match wins: 5 (4|1)
                    // counts as open success and sets true, 10 (8|2) counts as close success and
                    // sets false, and 0, also the default for a missing extra, leaves the state
                    // unchanged.
                    int result = intent.GetIntExtra(M3Scanner.InternalConst.SCANNER_EXTRA_STATUS, 0);
                    Android.Util.Log.Debug("DLOG", string.Format("{0}", result));
                    if ((result & M3Scanner.InternalConst.SCANNER_STATUS_SCANNER_OPEN_SUCCESS) > 0)
                    {
                        _isTurnedOn = true;
                    }
                    else if ((result & M3Scanner.InternalConst.SCANNER_STATUS_SCANNER_OPEN_FAIL) > 0)
                    {
                        _isTurnedOn = false;
                    }
                    else if ((result & M3Scanner.InternalConst.SCANNER_STATUS_SCANNER_CLOSE_SUCCESS) > 0)
                    {
                        _isTurnedOn = false;
                    }
                    else if ((result & M3Scanner.InternalConst.SCANNER_STATUS_SCANNER_CLOSE_FAIL) > 0)
                    {
                        _isTurnedOn = true;
                    }
                }
                else if (intent.Action.Equals(M3Scanner.InternalConst.SCANNER_ACTION_BARCODE))
                {
                    var barcode = intent.GetStringExtra(M3Scanner.InternalConst.SCANNER_EXTRA_BARCODE_DATA);
                    var codeType = intent.GetStringExtra(M3Scanner.InternalConst.SCANNER_EXTRA_BARCODE_CODE_TYPE);
                    Thread.Sleep(100);
                    // Empty or missing data is dropped without an OnScan call.
                    if (!string.IsNullOrEmpty(barcode))
                    {
                        if (!string.IsNullOrEmpty(barcode))
                        {
                            // Strips trailing CR, LF and spaces, so data ending in CR LF is
                            // reported without both characters.
                            barcode = barcode.TrimEnd(new char[] { '\r', '\n', ' ' });
                        }

                        // A null code type makes ContainsKey throw; the catch below logs it and
                        // the scan is not reported.
                        if (barcodeDict.ContainsKey(codeType))
                        {
                            var btype = barcodeDict[codeType];
                            if (btype == BarcodeType.Gs1128)
                            {
                                // GS1-128 data is reformatted by Ean128.Format; an empty result
                                // keeps the trimmed raw data.
                                var formated = Ean128.Format(barcode);
                                if (!string.IsNullOrEmpty(formated))
                                {
                                    barcode = formated;
                                }
                            }

                            if (btype == BarcodeType.UPCAll)
                            {
                                // UPC-A data goes through EANUPC.GetUPCA with the same
                                // keep-raw-on-empty rule.
                                var tmp = EANUPC.GetUPCA(barcode);
                                if (!string.IsNullOrEmpty(tmp))
                                {
                                    barcode = tmp;
                                }
                            }

                            OnScan(barcode, barcodeDict[codeType]);
                        }
                        else
                        {
                            // Code type names missing from barcodeDict are still reported, as
                            // BarcodeType.UNKNOWN.
                            OnScan(barcode, BarcodeType.UNKNOWN);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception while handling an intent is logged and swallowed, so the receiver
                // callback does not throw.
                Log.Write(e);
            }
        }
    }
}
