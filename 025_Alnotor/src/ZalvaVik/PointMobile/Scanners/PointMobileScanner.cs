/*
 * Drives a Point Mobile built-in scanner through the vendor ScanManager and turns its broadcast
 * results into OnScan calls with a BarcodeType. Initialize saves the scanner's global settings and
 * per-symbology enable states, applies its own settings, then registers a receiver for the vendor
 * broadcast action; Dispose writes the saved globals back. Each broadcast reaches OnIntentReceive,
 * which fetches the decode result, drops failed reads using a model-specific check, maps the
 * numeric symbology to a BarcodeType and, on one model, cleans the text. OnPause and OnResume
 * unregister and re-register the receiver and carry the trigger state across the pause. Enabling
 * or disabling barcode types has an effect only when the hardware reports 2D support.
 */
using Android.App;
using Android.Content;
using Device.Common;
using Device.Sdk;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Compact.API23Plus.Utils;

namespace ZalvaVik.PointMobile.Scanners
{
    public class PointMobileScanner : BarcodeScanner, IIntentReceiverCallback
    {
        /// <summary>
        /// Symbology name that PM351, PM560 and PM68 report for a failed read; see
        /// InitialzeResultOfDecodeChecker.
        /// </summary>
        private const string SCAN_FAIL_MESSAGE = "READ_FAIL";

        /// <summary>
        /// Per-symbology enable values captured by BackupSymbologySettings, keyed by vendor
        /// symbology id, and replayed by RestoreSymbologySettings.
        /// </summary>
        private Dictionary<int, int> _prevSymbologyEnabled = new Dictionary<int, int>();
        /// <summary>
        /// Every symbology id this instance manages: the ids of the offered types plus the postal
        /// ids. The disableOthers path walks this array.
        /// </summary>
        private int[] _symbologies;
        private BarcodeType[] _supportedBarcodeTypes;

        /// <summary>
        /// Global decoder settings as found in Initialize. Dispose writes them back so the device
        /// is left as it was found.
        /// </summary>
        private int _prevDecodeEnable;
        private int _prevResultSymIdEnable;
        private int _prevResultAimIdEnable;
        private int _prevResultType;
        private int _prevTriggerEnable;

        /// <summary>
        /// Trigger state recorded by OnPause for OnResume to restore.
        /// </summary>
        private bool _savedStateTurnedOn;

        /// <summary>
        /// A single result object reused for every broadcast; OnIntentReceive refills it each time.
        /// </summary>
        private DecodeResult _decodeResult;
        private bool _is2D;
        private IntentFilter _filter;
        private ScanManager _manager;

        private BroadcastReceiver _scanReceiverObject;

        private Context _context;

        /// <summary>
        /// Maps the vendor symbology ids found in results to BarcodeType. Ids 8 and 9 both map to
        /// Chinese2of5, and 68 maps to PostalPointMobile. Any id not listed here is reported as
        /// (BarcodeType)(-1).
        /// </summary>
        internal readonly Dictionary<int, BarcodeType> _symbologyToBarcodeType = new Dictionary<int, BarcodeType>()
        {
            {3, BarcodeType.Aztec},
            {4, BarcodeType.AustraliaPost},
            {5, BarcodeType.Bookland},
            {6, BarcodeType.BritishPost},
            {7, BarcodeType.CanadaPost},
            {8, BarcodeType.Chinese2of5},
            {9, BarcodeType.Chinese2of5},
            {10, BarcodeType.Codabar},
            {11, BarcodeType.Codablock},
            {12, BarcodeType.Code11},
            {13, BarcodeType.Code128},
            {14, BarcodeType.Code16K},
            {15, BarcodeType.Code32},
            {16, BarcodeType.Code39},
            {17, BarcodeType.Code49},
            {18, BarcodeType.Code93},
            {19, BarcodeType.Composite},
            {20, BarcodeType.UccCoupon},
            {21, BarcodeType.DataMatrix},
            {22, BarcodeType.DMatrix2of5},
            {23, BarcodeType.DutchPost},
            {24, BarcodeType.Ean8},
            {25, BarcodeType.Ean13},
            {26, BarcodeType.Ean128},
            {27, BarcodeType.RSS14},
            {28, BarcodeType.RSSExpanded},
            {29, BarcodeType.RSSLimited},
            {64, BarcodeType.RSSStackedOmni},
            {31, BarcodeType.HanXin},
            {32, BarcodeType.IATA2of5},
            {33, BarcodeType.Infomail},
            {34, BarcodeType.ITF},
            {35, BarcodeType.JapanPost},
            {36, BarcodeType.KoreaPost},
            {37, BarcodeType.Matrix25},
            {38, BarcodeType.MaxiCode},
            {39, BarcodeType.Mesa},
            {40, BarcodeType.MicroPDF417},
            {41, BarcodeType.MicroQR},
            {42, BarcodeType.Msi},
            {43, BarcodeType.Nec2of5},
            {44, BarcodeType.Ocr},
            {45, BarcodeType.Pdf417},
            {46, BarcodeType.Planet},
            {47, BarcodeType.Plessy},
            {49, BarcodeType.QR},
            {62, BarcodeType.RSSStacked},
            {50, BarcodeType.Telepen},
            {68, BarcodeType.PostalPointMobile},
            {52, BarcodeType.Tlc39},
            {53, BarcodeType.Trioptic},
            {54, BarcodeType.UkPlessey},
            {55, BarcodeType.UPU_FICS},
            {56, BarcodeType.UpcA},
            {57, BarcodeType.UpcE0},
            {58, BarcodeType.UpcE1},
            {59, BarcodeType.USPS_4CB},
            {60, BarcodeType.USPS_IMB},
            {61, BarcodeType.Postnet},
        };

        /// <summary>
        /// Reverse map used to enable or disable a type. It holds one id per type, so Chinese2of5
        /// controls only id 8. PostalPointMobile is absent because EnableBarcodeType handles it
        /// through GetPmPostals.
        /// </summary>
        internal Dictionary<BarcodeType, int> _barcodeTypeToSymbology = new Dictionary<BarcodeType, int>()
        {
            {BarcodeType.Aztec, 3},
            {BarcodeType.AustraliaPost, 4},
            {BarcodeType.Bookland, 5},
            {BarcodeType.BritishPost, 6},
            {BarcodeType.CanadaPost, 7},
            {BarcodeType.Chinese2of5, 8},
            {BarcodeType.Codabar, 10},
            {BarcodeType.Codablock, 11},
            {BarcodeType.Code11, 12},
            {BarcodeType.Code128, 13},
            {BarcodeType.Code16K, 14},
            {BarcodeType.Code32, 15},
            {BarcodeType.Code39, 16},
            {BarcodeType.Code49, 17},
            {BarcodeType.Code93, 18},
            {BarcodeType.Composite, 19},
            {BarcodeType.UccCoupon, 20},
            {BarcodeType.DataMatrix, 21},
            {BarcodeType.DMatrix2of5, 22},
            {BarcodeType.DutchPost, 23},
            {BarcodeType.Ean8, 24},
            {BarcodeType.Ean13, 25},
            {BarcodeType.Ean128, 26},
            {BarcodeType.RSS14, 27},
            {BarcodeType.RSSExpanded, 28},
            {BarcodeType.RSSLimited, 29},
            {BarcodeType.RSSStackedOmni, 64},
            {BarcodeType.HanXin, 31},
            {BarcodeType.IATA2of5, 32},
            {BarcodeType.Infomail, 33},
            {BarcodeType.ITF, 34},
            {BarcodeType.JapanPost, 35},
            {BarcodeType.KoreaPost, 36},
            {BarcodeType.Matrix25, 37},
            {BarcodeType.MaxiCode, 38},
            {BarcodeType.Mesa, 39},
            {BarcodeType.MicroPDF417, 40},
            {BarcodeType.MicroQR, 41},
            {BarcodeType.Msi, 42},
            {BarcodeType.Nec2of5, 43},
            {BarcodeType.Ocr, 44},
            {BarcodeType.Pdf417, 45},
            {BarcodeType.Planet, 46},
            {BarcodeType.Plessy, 47},
            {BarcodeType.QR, 49},
            {BarcodeType.RSSStacked, 62},
            {BarcodeType.Telepen, 50},
            {BarcodeType.Tlc39, 52},
            {BarcodeType.Trioptic, 53},
            {BarcodeType.UkPlessey, 54},
            {BarcodeType.UPU_FICS, 55},
            {BarcodeType.UpcA, 56},
            {BarcodeType.UpcE0, 57},
            {BarcodeType.UpcE1, 58},
            {BarcodeType.USPS_4CB, 59},
            {BarcodeType.USPS_IMB, 60},
            {BarcodeType.Postnet, 61},
        };

        private const string PM351_DEVICE_MODEL = "PM351";
        private const string PM560_DEVICE_MODEL = "PM560";
        private const string PM68_DEVICE_MODEL = "PM68";
        
        /// <summary>
        /// Optional text fix applied to each result before OnScan; it stays null except on PM560.
        /// </summary>
        private Func<string, BarcodeType, string> _fixResultDecodeProblems = null;
        /// <summary>
        /// Returns true when a decode result is a failed read that must be dropped. The check is
        /// chosen per model.
        /// </summary>
        private Predicate<DecodeResult> _checkResultDecode;

        public PointMobileScanner(Context context)
        {
            _context = context;
            // All setup happens in Initialize, so Manager and the saved settings are ready when
            // the constructor returns, unless Initialize logged an exception.
            Initialize();
        }

        public ScanManager Manager
        {
            get
            {
                return _manager;
            }
        }

        public DecodeResult ResultOfDecode
        {
            get
            {
                return _decodeResult;
            }
        }

        public void Initialize()
        {
            try
            {
                // If the ScanManager constructor throws, _manager stays null, a case
                // OnIntentReceive guards against.
                _manager = new ScanManager();
                _decodeResult = new DecodeResult();

                // Saves the current global values before overwriting them. Dispose writes these
                // back.
                _prevDecodeEnable = _manager.ADecodeGetDecodeEnable();
                _prevResultSymIdEnable = _manager.ADecodeGetResultSymIdEnable();
                _prevResultAimIdEnable = _manager.ADecodeGetResultAimIdEnable();
                _prevResultType = _manager.ADecodeGetResultType();
                _prevTriggerEnable = _manager.ADecodeGetTriggerEnable();

                // Enables decoding, turns off the symbology-id and AIM-id result options, sets
                // result type 0 and disables the trigger until the scanner is turned on.
                _manager.ADecodeSetDecodeEnable(1);
                _manager.ADecodeSetResultSymIdEnable(0);
                _manager.ADecodeSetResultAimIdEnable(0);
                _manager.ADecodeSetResultType(0);
                _manager.ADecodeSetTriggerEnable(0);

                // 2D support decides both which types are offered and whether any later
                // per-symbology enable call is made.
                this._is2D = _manager.ADecodeGetSupport2D() != 0;

                // Without 2D support, the nine types listed in IsBarcodeType2D are left out; with
                // it, every entry is kept.
                var symbologies = _barcodeTypeToSymbology
                    .Where(x => this._is2D || !IsBarcodeType2D(x.Key))
                    .ToList();

                // PostalPointMobile is added as a supported type even though it has no single id
                // in the reverse map.
                var barcodes = symbologies.Select(x => x.Key)
                    .Union(new Alnotor.Barcoding.BarcodeType[] { Alnotor.Barcoding.BarcodeType.PostalPointMobile })
                    .Distinct();
                this._supportedBarcodeTypes = barcodes.ToArray();

                // The five postal ids are already values of the reverse map, so the union only
                // guarantees they are present.
                var symbologyIds = symbologies.Select(x => x.Value)
                    .Union(GetPmPostals())
                    .Distinct();
                this._symbologies = symbologyIds.ToArray();

                // Must follow the _symbologies assignment, because the backup walks that array.
                BackupSymbologySettings();

                // Создаем возможность виртуального регистрирования приемника широковещательных сообщений, и фильтруем их по известному нам action'у - 'device.common.USERMSG'
                InitializeReceiver();
                this._filter = new IntentFilter();
                this._filter.AddAction("device.common.USERMSG");
                this._context.SafeRegisterReceiver(_scanReceiverObject, _filter, true);


                // The model string selects the failed-read check and the optional text fix.
                string model = Android.OS.Build.Model;
                InitialzeResultOfDecodeChecker(model);
                InitializeScanResultProblemHandler(model);
            }
            catch (System.Exception ex)
            {
                Alnotor.Log.Write(ex);
            }
        }

        public override bool IsTurnedOn
        {
            get
            {
                // Reads the trigger setting live from the device each time rather than from a
                // cached field.
                return this._manager.ADecodeGetTriggerEnable() != 0;
            }
        }

        protected override void TurnOnInternal()
        {
            this._manager.ADecodeSetTriggerEnable(1);
        }

        protected override void TurnOffInternal()
        {
            this._manager.ADecodeSetTriggerEnable(0);
        }

        protected override void OnResume()
        {
            // Возвращаем стостояния сканера
            if (this._savedStateTurnedOn)
            {
                base.TurnOn();
            }
            else
            {
                base.TurnOff();
            }

            // При возобновлении работы сканирующей программы, обходимо воссоздать приeмника широковещательных сообщений, и перерегистрирования его.
            try
            {
                // OnPause sets the receiver to null, so a fresh one is created here. Registration
                // reuses the filter built in Initialize.
                if (this._scanReceiverObject is null)
                {
                    InitializeReceiver();
                }
                this._context.SafeRegisterReceiver(_scanReceiverObject, _filter, true);
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
            }
        }


        protected override void OnPause()
        {
            // Сохраняем состояние сканера перед приостановкой работы
            this._savedStateTurnedOn = this.IsTurnedOn;
            // Runs only while a receiver exists, so a second OnPause without a resume in between
            // only records the trigger state.
            if (this._scanReceiverObject is object)
            {
                try
                {
                    // При временном простое включаем сканер (состояние восстановится OnResume-ом)
                    // и снимаем регистрацию приемника широковещательных сообщений. В противном случае приложение продолжит принимать широковещательные сообщения, 
                    // в том числе и от других программ, работающих со сканером, что повлечет некорректную отработку этих сообщений.
                    base.TurnOn();
                    _context.UnregisterReceiver(this._scanReceiverObject);
                }
                catch (Exception ex)
                {
                    Alnotor.Log.Write(ex);
                }
                finally
                {
                    // Cleared even if unregistering throws, so OnResume always builds a new
                    // receiver and Dispose skips a second unregister.
                    _scanReceiverObject = null;
                }
            }
        }

        public void OnIntentReceive(Context context, Android.Content.Intent intent)
        {
            if (this.Manager is null)
            {
                return;
            }

            // Recycle is called on the shared result object, which is then passed to the manager
            // to be filled with the latest read.
            this.Manager.ADecodeGetResult(this.ResultOfDecode.Recycle());

            // Failed reads end here without calling OnScan.
            if(_checkResultDecode(ResultOfDecode))
            {
                return;
            }

            string resultDataString = this.ResultOfDecode.ToString();
            int symtype = ResultOfDecode.SymType;


            // Unknown ids fall back to (BarcodeType)(-1), so the scan is still delivered with its
            // text.
            if (!this._symbologyToBarcodeType.TryGetValue(symtype, out BarcodeType type))
            {
                type = (BarcodeType)(-1);
            }

            // Set only on PM560, where Pdf417 text has doubled backslashes collapsed.
            if (this._fixResultDecodeProblems is object)
            {
                resultDataString = this._fixResultDecodeProblems(resultDataString, type);
            }

            this.Scan(resultDataString, type);
        }

        /// <summary>
        /// Internal entry point that forwards to the base OnScan.
        /// </summary>
        internal void Scan(string strBarcode, BarcodeType typeBarcode)
        {
            base.OnScan(strBarcode, typeBarcode);
        }

        public override bool ShowScanButton => false;
        public override bool IsSettingsAvailable => true;

        /// <summary>
        /// Opens the device's own scan settings screen. NewTask is required to start an activity
        /// from a context that may not be an Activity. If launching fails, the base settings
        /// behaviour runs instead.
        /// </summary>
        public override void ShowSettings()
        {
            try
            {
                Android.Content.Intent intent = new Android.Content.Intent("device.common.LAUNCH_SCAN_SETTING");
                intent.AddFlags(ActivityFlags.NewTask);
                this._context.StartActivity(intent);
            }
            catch (System.Exception ex)
            {
                Alnotor.Log.Write(ex);
                base.ShowSettings();
            }
        }

        public override void BackupSymbologySettings()
        {
            // Scanners without 2D support skip the backup, so _prevSymbologyEnabled stays empty
            // and a restore writes nothing.
            if (!this._is2D)
            {
                return;
            }

            // Cleared first so that entries from an earlier backup are not replayed.
            this._prevSymbologyEnabled.Clear();
            foreach (int symbologyId in this._symbologies)
            {
                _prevSymbologyEnabled[symbologyId] = _manager.ADecodeSymGetEnable(symbologyId);
            }
        }

        public override void RestoreSymbologySettings()
        {
            if (!this._is2D)
            {
                return;
            }

            // Writes back only the ids captured by the last backup.
            foreach (var kv in this._prevSymbologyEnabled)
            {
                _manager.ADecodeSymSetEnable(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// "Default" here means the per-symbology states captured when Initialize ran.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            this.RestoreSymbologySettings();
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            // Turns off only this type; all other symbologies keep their state.
            this.EnableBarcodeType(type, false, false);
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            this.EnableBarcodeType(type, true, enableOnlyThis);
        }

        /// <summary>
        /// Does nothing without 2D support. When disableOthers is true, every managed id, postal
        /// ones included, is set to 0 first, so only the requested type stays on. Types absent from
        /// the reverse map are ignored. For example, enabling Ean13 alone writes 0 to every id and
        /// then 1 to id 25.
        /// </summary>
        private void EnableBarcodeType(BarcodeType type, bool enable, bool disableOthers)
        {
            if (!this._is2D)
            {
                return;
            }

            if (disableOthers)
            {
                foreach (int symbologyId in this._symbologies)
                {
                    _manager.ADecodeSymSetEnable(symbologyId, 0);
                }
            }

            switch(type)
            {
                // One logical type covers the five ids from GetPmPostals, so all of them are
                // switched together.
                case BarcodeType.PostalPointMobile:
                    {
                        var postals = GetPmPostals();
                        foreach(var postal in postals)
                        {
                            _manager.ADecodeSymSetEnable(postal, enable ? 1 : 0);
                        }
                    }
                    break;
                default:
                    {
                        if(this._barcodeTypeToSymbology.TryGetValue(type, out int id))
                        {
                            _manager.ADecodeSymSetEnable(id, enable ? 1 : 0);
                        }
                    }
                    break;
            }

        }

        protected override void Dispose(bool disposing)
        {
            // Если вдруг этого не произошло в OnPause, то отвязываем модуль работы со сканером
            if (this._scanReceiverObject is object)
            {
                _context.UnregisterReceiver(this._scanReceiverObject);
                _scanReceiverObject = null;
            }
            try
            {
                // Writes back the global values saved in Initialize. An exception skips the
                // remaining writes and is logged, and the manager is still disposed in finally.
                _manager.ADecodeSetTriggerEnable(_prevTriggerEnable);
                _manager.ADecodeSetDecodeEnable(_prevDecodeEnable);
                _manager.ADecodeSetResultSymIdEnable(_prevResultSymIdEnable);
                _manager.ADecodeSetResultAimIdEnable(_prevResultAimIdEnable);
                _manager.ADecodeSetResultType(_prevResultType);
            }
            catch (System.Exception ex)
            {
                Alnotor.Log.Write(ex);
            }
            finally
            {
                _manager?.Dispose();
            }
        }

        /// <summary>
        /// Создание приемника широковещательных сообщений от встроенного сканера. 
        /// </summary>
        private void InitializeReceiver()
        {
            // Passes this instance, which implements IIntentReceiverCallback, to the receiver.
            this._scanReceiverObject = new IntentReceiver(this);
        }

        /// <summary>
        /// PM351, PM560 and PM68 mark a failed read with the symbology name READ_FAIL. Every other
        /// model treats a result as failed when its symbology type is 0.
        /// </summary>
        private void InitialzeResultOfDecodeChecker(string deviceModel)
        {
            if(deviceModel.Equals(PM351_DEVICE_MODEL) ||
                deviceModel.Equals(PM560_DEVICE_MODEL) ||
                deviceModel.Equals(PM68_DEVICE_MODEL))
            {
                _checkResultDecode = (resultDecode) => resultDecode.SymName.Equals(SCAN_FAIL_MESSAGE);
            }
            else
            {
                _checkResultDecode = (resultDecode) => resultDecode.SymType == 0;
            }
        }

        private void InitializeScanResultProblemHandler(string deviceModel)
        {
            // Only PM560 gets a text fix. On every other model the delegate stays null and results
            // pass through unchanged.
            if (deviceModel.Equals(PM560_DEVICE_MODEL))
            {
                _fixResultDecodeProblems = RemovePDFProblemSlashes;
            }
        }

        /// <summary>
        /// For Pdf417 only, replaces each pair of backslashes with one, scanning left to right
        /// without overlap: four backslashes become two, and three also become two. Other types are
        /// returned unchanged.
        /// </summary>
        private string RemovePDFProblemSlashes(string barcodeString, BarcodeType type)
        {
            if(type == BarcodeType.Pdf417)
            {
                return barcodeString.Replace("\\\\", "\\");
            }

            return barcodeString;
        }

        /// <summary>
        /// Returns a new list on each call with the five postal symbology ids, which the reverse
        /// map assigns to AustraliaPost, DutchPost, JapanPost, KoreaPost and UPU_FICS.
        /// </summary>
        private static List<int> GetPmPostals()
        {
            var postals = new List<int>();
            postals.Add(4);
            postals.Add(23);
            postals.Add(35);
            postals.Add(36);
            postals.Add(55);

            return postals;
        }

        /// <summary>
        /// Lists the types excluded from the offered set when the hardware reports no 2D support.
        /// Any type not listed counts as not 2D.
        /// </summary>
        private static bool IsBarcodeType2D(BarcodeType barcodeType)
        {
            switch (barcodeType)
            {
                case BarcodeType.Aztec:
                case BarcodeType.Codablock:
                case BarcodeType.Code16K:
                case BarcodeType.DataMatrix:
                case BarcodeType.MaxiCode:
                case BarcodeType.MicroPDF417:
                case BarcodeType.MicroQR:
                case BarcodeType.Pdf417:
                case BarcodeType.QR:
                    return true;
            }
            return false;
        }
    }
}
