/*
 * Drives a broadcast-based scan engine. A receiver registered in the constructor gets each decoded
 * barcode as an intent. Turning the scanner on or off sends one broadcast per hardware key code to
 * enable or disable that key. Pause turns the scanner off and remembers whether it was on, and
 * resume restores that state. A decoded intent is normalised on a thread-pool task and passed to
 * OnScan, but only while the scanner is on.
 */
using Android.Content;
using Android.OS;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using System;
using System.Threading.Tasks;

namespace Alnotor.Compact.Hardware.Atol.AtolSmartPrime
{
    internal class AtolSmartPrimeScanner : BarcodeScanner
    {
        private bool _isTurnedOn;
        /// <summary>
        /// Holds the on/off state at the moment of OnPause, so OnResume knows whether to turn the
        /// scanner back on.
        /// </summary>
        private bool _savedStateTurnedOn;
        
        private readonly Context _context;


        private CommonAtolSmartPrimeReceiver _receiver;

        /// <summary>
        /// Each of these key codes gets its own enable or disable broadcast whenever the on/off
        /// state changes.
        /// </summary>
        private readonly int[] _keyCodes = new int[]
        {
            140,
            141,
            142
        };
        #region AtolConstants

        private const string Pkg4710 = "com.xcheng.scanner4710";
        private const string Cls4710 = "com.xcheng.scanner4710.ScanTestReceiver";
        private const string PkgE3 = "com.kozen.e3service";
        private const string ClsE3 = "com.kozen.e3service.ScanTestReceiver";

        private const string XchengAction = "com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST";
        private const string XchengExtra = "EXTRA_BARCODE_DECODING_DATA";
        private const string XchengTypeExtra = "EXTRA_BARCODE_DECODING_SYMBOLE";
        private const string ActionControlScanKey = "com.xcheng.scanner.action.ACTION_CONTROL_SCANKEY";
        private const string ScanKeyCode = "extra_scankey_code";
        private const string ScanKeyStatus = "extra_scankey_STATUS";

        private const string ActionEnableType = "com.xcheng.scanner.action.ENABLE_SCANTYPE_BROADCAST";
        private const string ActionDisableType = "com.xcheng.scanner.action.DISABLE_SCANTYPE_BROADCAST";
        private const string ScanType = "scantype";

        #endregion

        public AtolSmartPrimeScanner(Context context)
        {
            _context = context;
            // The receiver is registered here and stays registered until Dispose, whether or not
            // the scanner is on, so scans that arrive while it is off still reach the receiver.
            RegisterReceiver();
        }

        private void RegisterReceiver()
        {
            _receiver = new CommonAtolSmartPrimeReceiver(this);
            _context.RegisterReceiver(_receiver, new IntentFilter(XchengAction));
        }

        public override bool IsTurnedOn
        {
            get
            {
                return _isTurnedOn;
            }
        }

        protected override void TurnOnInternal()
        {
            // The guard makes repeated calls harmless: key broadcasts are sent only when the state
            // actually changes, and TurnOffInternal follows the same rule.
            if (!_isTurnedOn)
            {
                _isTurnedOn = true;
                foreach (var key in _keyCodes)
                {
                    SetKeyEnable(key, true);
                }
            }
        }
        protected override void TurnOffInternal()
        {
            if (_isTurnedOn)
            {
                _isTurnedOn = false;
                foreach (var key in _keyCodes)
                {
                    SetKeyEnable(key, false);
                }
            }
        }

        void SetKeyEnable(int key, bool enable)
        {
            Intent intent = new Intent(ActionControlScanKey);
            Bundle bundle = new Bundle();
            bundle.PutInt(ScanKeyCode, key);
            bundle.PutBoolean(ScanKeyStatus, enable);
            intent.PutExtras(bundle);
            // Key control broadcasts always go to the 4710 package's receiver.
            SendBroadcast(intent, Pkg4710, Cls4710);
        }

        private void SendBroadcast(Intent intent, string pkg, string cls)
        {
            // IncludeStoppedPackages lets the broadcast reach the target receiver even when that
            // package is stopped, and the explicit component limits delivery to that one receiver.
            intent.AddFlags(ActivityFlags.IncludeStoppedPackages);
            intent.SetComponent(new ComponentName(pkg, cls));
            _context.SendBroadcast(intent);
        }

        protected override void OnPause()
        {
            // The state must be saved before TurnOffInternal runs, because that call clears
            // _isTurnedOn.
            _savedStateTurnedOn = _isTurnedOn;
            TurnOffInternal();
        }
        protected override void OnResume()
        {
            if (_savedStateTurnedOn)
            {
                TurnOnInternal();
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Clearing the field after unregistering makes a second Dispose skip the unregister
            // call.
            if (_receiver != null)
            {
                _context.UnregisterReceiver(_receiver);
                _receiver = null;
            }
            base.Dispose(disposing);
        }

        private BarcodeType NativeToBarcodeType(string codeType)
        {
            // Spaces and hyphens are removed after upper-casing, so "EAN-13", "ean13" and "EAN 13"
            // all map to EAN13, and "QR Code" maps to QRCode. Names with no match, including the
            // "UNKNOWN" placeholder, give BarcodeType.UNKNOWN.
            var bt = codeType.ToUpper().Replace(" ", "").Replace("-", "") switch
            {
                "CODE128" => BarcodeType.Code128,
                "PDF417" => BarcodeType.PDF417,
                "EAN8" => BarcodeType.EAN8,
                "EAN13" => BarcodeType.EAN13,
                "EAN13+2" => BarcodeType.EAN13_2,
                "EAN13+5" => BarcodeType.EAN13_5,
                "EAN128" => BarcodeType.GS1_128,
                "QRCODE" => BarcodeType.QRCode,
                "DATAMATRIX" => BarcodeType.DataMatrix,
                "GS1DATAMATRIX" => BarcodeType.GS1DataMatrix,
                "GS1DATABAR" => BarcodeType.Codabar,
                _ => BarcodeType.UNKNOWN,
            };
            return bt;
        }

        private int BarcodeTypeToNative(BarcodeType barcodeType)
        {
            // Code128 and GS1_128 map to the same native code. Types that are not listed give -1.
            var bt = barcodeType switch
            {
                BarcodeType.Code128 => 338,
                BarcodeType.GS1_128 => 338,
                BarcodeType.PDF417 => 15,
                BarcodeType.EAN8 => 4,
                BarcodeType.EAN13 => 3,
                BarcodeType.QRCode => 293,
                BarcodeType.DataMatrix => 292,
                BarcodeType.Codabar => 7,
                _ => -1
            };
            return bt;
        }

        private void SetSymbolEnable(int symbol, bool enable)
        {
            // The symbology code travels in the bundle, and enabling or disabling is chosen by the
            // intent action rather than by an extra.
            Intent intent = new Intent(enable ? ActionEnableType : ActionDisableType);
            Bundle bundle = new Bundle();
            bundle.PutInt(ScanType, symbol);
            intent.PutExtras(bundle);
            SendBroadcast(intent, Pkg4710, Cls4710);
        }


        private class CommonAtolSmartPrimeReceiver : BroadcastReceiver
        {
            /// <summary>
            /// The weak reference means the registered receiver does not keep the scanner alive;
            /// once the scanner has been collected, broadcasts are ignored.
            /// </summary>
            private readonly WeakReference<AtolSmartPrimeScanner> _scanner;

            public CommonAtolSmartPrimeReceiver(AtolSmartPrimeScanner scanner)
            {
                _scanner = new WeakReference<AtolSmartPrimeScanner>(scanner);
            }
            public override void OnReceive(Context context, Intent intent)
            {
                if (_scanner.TryGetTarget(out AtolSmartPrimeScanner commonScanner))
                {
                    try
                    {
                        // Processing runs on a thread-pool task. The outer catch covers only the
                        // scheduling of that task, and the inner catch logs any failure while the
                        // barcode is processed, dropping that scan.
                        Task.Run(() =>
                        {
                            try
                            {
                                if (intent != null &&
                                    intent.HasExtra(XchengExtra))
                                {
                                    // While the scanner is off, a decoded barcode produces an
                                    // error balloon and is not passed to OnScan.
                                    if (!commonScanner._isTurnedOn)
                                    {
                                        Baloon.ShowError(LR.Get("This window does not support scanning!"), 4000, false, null, null);
                                        return;
                                    }
                                    // When the symbology extra is missing, the placeholder
                                    // "UNKNOWN" produces BarcodeType.UNKNOWN.
                                    string barcodeTypeString = intent.HasExtra(XchengTypeExtra) ? intent.GetStringExtra(XchengTypeExtra) : "UNKNOWN";
                                    BarcodeType barcodeType = commonScanner.NativeToBarcodeType(barcodeTypeString);
                                    String result = intent.GetStringExtra(XchengExtra);
                                    // The last character is taken from the raw string. Space
                                    // removal and the GS1 trim do not touch the end, so a trailing
                                    // newline found here is still there when it is stripped below.
                                    string lastSymbol = result.Substring(result.Length - 1, 1);
                                    // For the EAN-13 family, spaces are removed; for example "123
                                    // 456\n" becomes "123456\n", and then "123456" after the
                                    // newline is stripped.
                                    if (barcodeType == BarcodeType.EAN13 || barcodeType == BarcodeType.EAN13_2 || barcodeType == BarcodeType.EAN13_5)
                                        result = result.Replace(" ", "");
                                    if (barcodeType == BarcodeType.GS1DataMatrix)
                                    {
                                        result = TrimGS1DataMatrixIfNeeded(result);
                                    }
                                    if (lastSymbol == "\n")
                                    {
                                        result = result.Substring(0, result.Length - 1);
                                    }
                                    // OnScan receives the cleaned string together with the mapped
                                    // symbology.
                                    commonScanner.OnScan(result, barcodeType);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Write("Error getting barcode", ex, Log.LogType.Error);
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        Log.Write("Error OnReceive", ex, Log.LogType.Error);
                    }
                }
            }

            private static string TrimGS1DataMatrixIfNeeded(string barcode)
            {
                if (string.IsNullOrEmpty(barcode)) return barcode;
                
                // TrimStart removes every leading 'è' character, not just the first one. A string
                // without that prefix is returned unchanged.
                if (barcode.StartsWith('è'))
                {
                    return barcode.TrimStart('è');
                }
                
                return barcode;
            }
        }
    }
}
