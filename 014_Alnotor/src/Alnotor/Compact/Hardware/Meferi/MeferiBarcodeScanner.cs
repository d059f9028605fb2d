/*
 * Wraps the Meferi ScanManager SDK as a BarcodeScanner. A table maps the app's BarcodeType values
 * to the SDK's symbology names and parameters, and serves both to switch symbologies on and off
 * and to turn scan results back into BarcodeType. The constructor reads the engine info string to
 * add engine-specific symbologies, picks a beam strategy from the device model and engine,
 * registers a broadcast receiver, sets broadcast output mode and snapshots the symbology state.
 * OnPause and Dispose unregister the receiver and leave the scanner enabled in key output mode.
 * OnResume re-registers, restores the saved enabled state and sets broadcast output again. Trigger
 * key events and the beam start/stop calls go to the chosen strategy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.OS;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Compact.Hardware.Meferi;
using Alnotor.Warehouse.Compact.QuickScan;
using Alnotor.Warehouse.Compact.SymbologyControl;
using Alnotor.Warehouse.Compact.Preferences;
using Com.Meferi.Sdk;

namespace Alnotor.Compact.Hardware.Meferi
{
    /// <summary>
    /// SDK calls go through the single ScanManager in _manager, which is also handed to the beam
    /// strategy and passed to each table entry's toggle and state calls.
    /// </summary>
    public class MeferiBarcodeScanner : BarcodeScanner, ISymbologyStateSetting, IQuickScanBeamStrategy
    {
        /// <summary>
        /// Used to register and unregister the receiver and to start the settings activity, so the
        /// constructor must assign it before RegisterReceiver runs.
        /// </summary>
        private readonly Context _context;

        /// <summary>
        /// The model and engine pair that selects ToggleAwareBeamStrategy: this value is compared
        /// with Build.Model, the next one with the module name parsed from the engine info, both
        /// ignoring case.
        /// </summary>
        private const string TOGGLE_AWARE_MODEL = "ME74";
        private const string TOGGLE_AWARE_MODULE = "SE4770";
        /// <summary>
        /// Marks the line of ScanEngineInfo that names the engine; GetScannerInfoLine finds it with
        /// a case-sensitive Contains.
        /// </summary>
        private const string SCANNER_INFO_PREFIX = "Scanner:";

        /// <summary>
        /// Enabled state to bring back on resume; seeded in the constructor from the SDK and
        /// overwritten in OnPause just before the scanner is forced on.
        /// </summary>
        private bool _beforeDisconnectState;
        /// <summary>
        /// Keeps registration idempotent: the constructor and OnResume may both register, and
        /// OnPause and Dispose may both unregister, without calling Android twice.
        /// </summary>
        private bool _receiverRegistered;

        /// <summary>
        /// Set before cleanup starts, so a second Dispose call skips the SDK teardown.
        /// </summary>
        private bool _isDisposed=false;
        private ScanManager _manager;
        private readonly IMeferiBeamStrategy _beamStrategy;
        protected BroadcastReceiver _receiver;
        protected IntentFilter _filter;

        /// <summary>
        /// Created only after the table is final, because it receives a list of the table's
        /// BarcodeType values together with this instance as its ISymbologyStateSetting.
        /// </summary>
        private Warehouse.Compact.SymbologyControl.InMemorySymbologyStateManager _inMemorySymbologyStateManager;

        /// <summary>
        /// The same list instance is handed to ToggleAwareBeamStrategy and exposed through
        /// ScannerTriggerKeys.
        /// </summary>
        private readonly List<Keycode> _triggerKeys = new List<Keycode>(3)
        {
            (Keycode)389,
            (Keycode)390,
            (Keycode)391
        };
        
        /// <summary>
        /// Searched in both directions: BarcodeType to all matching entries, and SDK name to the
        /// first matching entry. Engine-specific entries are appended after these seven, so on HS7
        /// the name "EAN13" still resolves to BarcodeEAN13 and not to BarcodeEAN13WithTwoDigit.
        /// </summary>
        protected List<MeferiSDKBarcodeType> _meferiDefaultBarcodes=new List<MeferiSDKBarcodeType>(7)
        {
            new MeferiSDKBarcodeType(BarcodeType.BarcodeEAN8, "EAN8"),
            new MeferiSDKBarcodeType(BarcodeType.BarcodeEAN13, "EAN13"),
            new MeferiSDKBarcodeType(BarcodeType.BarcodeCode11, "CODE11"),
            new MeferiSDKBarcodeType(BarcodeType.BarcodeCode39, "CODE39"),
            new MeferiSDKBarcodeType(BarcodeType.BarcodeCode128, "CODE128"),
            new MeferiSDKBarcodeType(BarcodeType.BarcodeQR, "QR"),
            new MeferiSDKBarcodeType(BarcodeType.BarcodePDF417, "PDF417")
        };
        /// <summary>
        /// Parameter settings switched only as a group by ToggleAllAdditionalTypeParameters;
        /// GetMeferiBarcode never searches them, so per-type enable, disable and state queries
        /// ignore them.
        /// </summary>
        protected List<MeferiSDKBarcodeType> _meferiAdditionalParameters= new List<MeferiSDKBarcodeType>(2)
        {
            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN8, "EAN8", 
                "TrsmtChkChar", "1"),
            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13, "EAN13", 
                "TrsmtChkChar", "1"),
        };


        /// <summary>
        /// Reads ScanEnable from the SDK on every access, so _manager must exist before anything
        /// uses this property.
        /// </summary>
        public override bool IsTurnedOn => _manager.ScanEnable;

        public List<Keycode> ScannerTriggerKeys => _triggerKeys;
        
        public MeferiBarcodeScanner(Context context)
        {
            // Created first because IsTurnedOn on the next line and CreateBeamStrategy both use
            // it.
            _manager = new ScanManager();
            // Captures the SDK's existing state so that a resume without a prior pause restores
            // it.
            _beforeDisconnectState = IsTurnedOn;
            _receiver = new MeferiScanBarcodeReceiver(this);
            _filter = new IntentFilter("android.intent.action.MEF_ACTION");
            _context = context;
            // Chosen once here; the strategy stays fixed for the life of this object.
            _beamStrategy = CreateBeamStrategy();

            RegisterReceiver();

            // Must run before FirstRunBarcodeTypesStateSetup so the first-run enable-all also
            // covers engine-specific symbologies.
            SupportedBarcodeTypesSetup();

            FirstRunBarcodeTypesStateSetup();
            // Results are delivered as broadcasts while this object is active; OnPause and Dispose
            // switch back to Key mode.
            ChangeBroadcastOutput(MeferiSDKParameters.OutputMode.Broadcast);
            
            this._inMemorySymbologyStateManager = new InMemorySymbologyStateManager(
                _meferiDefaultBarcodes.Select(x => x.Barcode).ToList(), 
                this);

            // Depends on the state manager created just above; called earlier, it would throw and
            // the error would only be logged.
            this.BackupSymbologySettings();
        }

        private IMeferiBeamStrategy CreateBeamStrategy()
        {
            // Both must match; any failure reading the module gives null here and therefore
            // SimpleBeamStrategy.
            if (string.Equals(Build.Model, TOGGLE_AWARE_MODEL, StringComparison.OrdinalIgnoreCase)
                && string.Equals(GetScannerModule(), TOGGLE_AWARE_MODULE, StringComparison.OrdinalIgnoreCase))
            {
                return new ToggleAwareBeamStrategy(_manager, _triggerKeys);
            }
            return new SimpleBeamStrategy(_manager);
        }

        private string GetScannerModule()
        {
            try
            {
                var scannerInfoLine = GetScannerInfoLine();
                // Example: "Scanner: SE4770" splits on ':' into "Scanner" and " SE4770", and the
                // trimmed last piece is "SE4770". With more colons only the text after the last
                // one is kept; with no info line the result is null.
                return scannerInfoLine?.Split(':').LastOrDefault()?.Trim();
            }
            catch (Exception ex)
            {
                // Errors reading engine info become null, which sends CreateBeamStrategy to
                // SimpleBeamStrategy.
                Log.Write(ex);
                return null;
            }
        }

        private string GetScannerInfoLine()
        {
            var scannerEngineInfo = _manager.ScanEngineInfo;
            // Null engine info leads to no engine-specific types and the simple beam strategy.
            if (scannerEngineInfo == null) return null;

            // Returns the first matching line untrimmed; EngineSpecificBarcodeTypes trims it
            // before matching.
            var scannerInfoLine = scannerEngineInfo.Split('\n').FirstOrDefault(x => x.Contains(SCANNER_INFO_PREFIX));
            return scannerInfoLine;
        }

        protected void SupportedBarcodeTypesSetup()
        {
            try
            {
                // The whole line is passed, not just the module name, because the switch cases
                // include the "Scanner: " prefix.
                var scannerModel = GetScannerInfoLine();
                EngineSpecificBarcodeTypes(out var main, out var additional, scannerModel);
                // Appended after the defaults, so lookup by SDK name keeps preferring the default
                // entries.
                _meferiDefaultBarcodes.AddRange(main);
                _meferiAdditionalParameters.AddRange(additional);

            }
            catch (Exception ex)
            {
                // If reading or parsing fails, only the seven defaults and the two extra
                // parameters remain.
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Also switches on the additional parameters and writes the flag back, so later
        /// constructions skip this step and leave the SDK settings as they are.
        /// </summary>
        protected void FirstRunBarcodeTypesStateSetup()
        {
            //При первом запуске включаем все баркоды
            if (PreferenceUtils.Instance.IsFirstRun)
            {
                // Runs over the complete table, which is why SupportedBarcodeTypesSetup is called
                // first.
                ToggleAllBArcodeTypes(true);
                ToggleAllAdditionalTypeParameters(true);
                //записывать в SP об одноразовом включении всех баркодов
                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }

        //Get from hardware
        //ScanEngineInfo value
        public static void EngineSpecificBarcodeTypes(out List<MeferiSDKBarcodeType> main, out List<MeferiSDKBarcodeType> additional,  string scannerName)
        {
            // Both lists are always assigned, so a null or unknown engine gives two empty lists,
            // not null. Matching is exact and case-sensitive on the trimmed line, for example
            // "Scanner: HS7".
            additional=new List<MeferiSDKBarcodeType>();
            main=new List<MeferiSDKBarcodeType>();
            if (scannerName != null)
            {
                
                scannerName = scannerName.Trim();
                switch (scannerName)
                {
                    // Several entries share a BarcodeType. Toggling BarcodeUPCA here switches both
                    // the plain "UPC-A" entry and its NumTrans parameter, and GetSymbologyState
                    // reports true only if both are enabled.
                    case "Scanner: HS7":
                        main.AddRange(new List<MeferiSDKBarcodeType>(14)
                        {

                            new MeferiSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPC-A"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeDataMatrix, "DataMatrix"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeCode93, "CODE93"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeMicroPDF, "MICROPDF"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeGS1_128, "GS1-128"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeGS1Databar, "GS1 DataBar"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1DatabarLimited,
                                "GS1 DataBar", "RSL",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1DatabarExpandedStacked,
                                "GS1 DataBar", "RSE",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13WithTwoDigit, "EAN13",
                                "Digit2",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13WithFiveDigit, "EAN13",
                                "Digit5",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPC-A",
                                "NumTrans",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCAWithTwoDigits, "UPC-A",
                                "Digit2",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCAWithFiveDigits, "UPC-A",
                                "Digit5",
                                "1"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeInt25, "INT25")
                        });

                        additional.AddRange(new List<MeferiSDKBarcodeType>(1)
                        {
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPC-A",
                                "TrsmtChkChar",
                                "1"),
                        });
                        break;
                    // On this engine BarcodeGS1_128 is switched through a parameter of the
                    // "CODE128" entry rather than a symbology name of its own.
                    case "Scanner: SE5070":
                        main.AddRange(new List<MeferiSDKBarcodeType>(10)
                        {
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPC-A"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeDataMatrix, "DataMatrix"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeCode93, "CODE93"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeMicroQR, "Micro QR"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeMicroPDF, "MicroPDF417"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1_128, "CODE128",
                                "code128_gs1_enable",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1Databar14, "GS1 DataBar",
                                "GS1 DataBar-14",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1DatabarLimited, "GS1 DataBar",
                                "RSL",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1DatabarExpandedStacked, 
                                "GS1 DataBar", "RSE",
                                "1"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeInt25, "INT25")
                        });
                        additional.AddRange(new List<MeferiSDKBarcodeType>(4)
                        {
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPC-A",
                                "TrsmtChkChar",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPC-A",
                                "SysData",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPC-A",
                                "Add-On Code",
                                "3"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13, "EAN13",
                                "Add-On Code",
                                "3")
                        });
                        break;
                    case "Scanner: SE4770":
                        main.AddRange(new List<MeferiSDKBarcodeType>(10)
                        {
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPC-A"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeDataMatrix, "DataMatrix"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeCode93, "CODE93"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeMicroQR, "Micro QR"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeMicroPDF, "MicroPDF417"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeGS1_128, "GS1-128"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1DatabarExpandedStacked, 
                                "GS1 DataBar", "GS1 DataBar Expanded",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1DatabarLimited, "GS1 DataBar",
                                "GS1 DataBar Limited",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1Databar14, "GS1 DataBar",
                                "GS1 DataBar-14",
                                "1"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeInt25, "INT25")
                        });
                        // The entry built with (BarcodeType)(-1) lives only in the additional
                        // list, so only ToggleAllAdditionalTypeParameters ever switches it.
                        additional.AddRange(new List<MeferiSDKBarcodeType>(5)
                        {
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPC-A",
                                "TrsmtChkChar",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType((BarcodeType)(-1), 
                                "UPC EAN Extensions", "Supplementals code",
                                "2"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeDataMatrix, "DataMatrix",
                                "VideoMode",
                                "2"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeDataMatrix, "DataMatrix",
                                "MirrorImage",
                                "2"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPC-A",
                                "Send system digit",
                                "1")
                        });
                        break;
                    // The two GS1_DATABAR_EXPANDED entries share one BarcodeType, so scans
                    // reported as "GS1_DATABAR_EXPANDED" and as "GS1_DATABAR_EXPANDED_STACKED"
                    // both come out as BarcodeGS1DatabarExpandedStacked.
                    case "Scanner: CM60":
                        main.AddRange(new List<MeferiSDKBarcodeType>(14)
                        {
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPCA"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeDataMatrix, "DM"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeMicroPDF, "MICROPDF"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeMicroQR, "MICROQR"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeCode93, "CODE93I"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeEAN13WithTwoDigit, "EAN13_WITH2"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeEAN13WithFiveDigit, "EAN13_WITH5"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeGS1_128, "GS1_128"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeGS1Databar, "GS1_DATABAR"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeGS1DatabarExpandedStacked, "GS1_DATABAR_EXPANDED"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeGS1DatabarExpandedStacked, "GS1_DATABAR_EXPANDED_STACKED"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeGS1DatabarLimited, "GS1_DATABAR_LIMITED"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeUPCAWithTwoDigits, "UPCA_WITH2"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeUPCAWithFiveDigits, "UPCA_WITH5"),
                        });
                        // The plain "GS1_DATABAR_STACKED" entry sits in this additional list only.
                        // A scan reported under that name is therefore not found by OnScanBarcode
                        // and is passed on with the unknown type.
                        additional.AddRange(new List<MeferiSDKBarcodeType>(24)
                        {
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPCA",
                                "TrsmtChkChar",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeDataMatrix, "DM",
                                "VideoMode",
                                "2"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN8, "EAN8",
                                "TrsmtStartStop",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13, "EAN13",
                                "TrsmtStartStop",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13WithTwoDigit, "EAN13_WITH2",
                                "TrsmtAddon", 
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13WithTwoDigit, "EAN13_WITH2",
                                "TrsmtChkChar",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13WithTwoDigit, "EAN13_WITH2",
                                "TrsmtStartStop",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13WithFiveDigit, "EAN13_WITH5",
                                "TrsmtAddon",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13WithFiveDigit, "EAN13_WITH5",
                                "TrsmtChkChar",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeEAN13WithFiveDigit, "EAN13_WITH5",
                                "TrsmtStartStop",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1Databar, "GS1_DATABAR",
                                "TrsmtStartStop",
                                "1"),
                            new MeferiSDKBarcodeType(BarcodeType.BarcodeGS1Databar, "GS1_DATABAR_STACKED"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeGS1Databar, "GS1_DATABAR_STACKED",
                                "TrsmtStartStop",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPCA",
                                "TrsmtStartStop", 
                                "0"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCA, "UPCA",
                                "TrsmtSysDigit",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCAWithTwoDigits, "UPCA_WITH2",
                                "TrsmtAddon", 
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCAWithTwoDigits, "UPCA_WITH2",
                                "TrsmtChkChar", 
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCAWithTwoDigits, "UPCA_WITH2",
                                "TrsmtStartStop",
                                "0"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCAWithTwoDigits, "UPCA_WITH2",
                                "TrsmtSysDigit",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCAWithFiveDigits, "UPCA_WITH5",
                                "TrsmtAddon",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCAWithFiveDigits, "UPCA_WITH5",
                                "TrsmtChkChar",
                                "1"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCAWithFiveDigits, "UPCA_WITH5",
                                "TrsmtStartStop", 
                                "0"),
                            new MeferiParameterizedSDKBarcodeType(BarcodeType.BarcodeUPCAWithFiveDigits, "UPCA_WITH5",
                                "TrsmtSysDigit",
                                "1"),
                        });
                        break;
                }
            }
        }
        public override void ShowSettings()
        {
            try
            {
                // Targets an explicit activity in another package; if starting it throws, for
                // example because the package is absent, the error is logged and the base settings
                // screen is shown instead.
                var componentIntent = new Intent();
                componentIntent.SetComponent(new ComponentName("com.meferi.mewedge",
                    "com.meferi.mewedge.activity.ScannerActivity"));
                if (componentIntent != null)
                {
                    _context.StartActivity(componentIntent);

                }
            }
            catch (Exception e)
            {
                Log.Write(e);
                base.ShowSettings();
            }
        }

        protected override void TurnOffInternal()
        {
            ToggleScanner(false);
        }

        protected override void TurnOnInternal()
        {
            try
            {
                // Read before enabling, so the strategy learns whether this call actually changed
                // the state.
                var wasTurnedOff = !IsTurnedOn;
                ToggleScanner(true);
                _beamStrategy.OnScannerEnabled(wasTurnedOff);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }
        
        protected override void OnResume()
        {
            try
            {
                // Guarded by _receiverRegistered, so a resume right after construction does not
                // register twice.
                RegisterReceiver();

                // Restores the state saved by OnPause, or the one captured at construction if no
                // pause has happened.
                ToggleScanner(_beforeDisconnectState);
                ChangeBroadcastOutput(MeferiSDKParameters.OutputMode.Broadcast);


                // Refreshes the in-memory symbology snapshot on every resume.
                BackupSymbologySettings();

            }
            catch( Exception e)
            {
                Log.Write(e);
            }
        }

        protected override void OnPause()
        {
            try
            {
                UnregisterReceiver();
                // Must be captured before the next line forces the scanner on; otherwise the saved
                // state would always be true.
                _beforeDisconnectState = IsTurnedOn;
                // Leaves the scanner enabled with key output while the app is paused; Dispose runs
                // the same steps.
                ToggleScanner(true);
                ChangeBroadcastOutput(MeferiSDKParameters.OutputMode.Key);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }
        
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            try
            {
                // Only the default table is cleared; additional parameters keep their settings.
                if (enableOnlyThis)
                    ToggleAllBArcodeTypes(false);

                ToggleSymbologyState(type, true);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            // Exceptions are caught and logged inside ToggleSymbologyState, not here.
            ToggleSymbologyState(type, false);
        }

        /// <summary>
        /// An exception ends the loop at the failing entry; later entries keep their old state and
        /// the error is only logged.
        /// </summary>
        protected void ToggleAllBArcodeTypes(bool value)
        {
            try
            {
                for (int i = 0; i < _meferiDefaultBarcodes.Count; i++)
                    _meferiDefaultBarcodes[i].ToggleBarcodeState(value,_manager);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }
 
        protected void ToggleAllAdditionalTypeParameters(bool value)
        {
            try
            {
                for (int i = 0; i < _meferiAdditionalParameters.Count; i++)
                    _meferiAdditionalParameters[i].ToggleBarcodeState( value,_manager);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

 
        
        /// <summary>
        /// Maps the SDK's type name to the first table entry with that name. For example, "EAN13"
        /// gives BarcodeEAN13 on every engine, since the defaults come first. A name missing from
        /// the main table goes to OnScan as (BarcodeType)(-1) with the extra flag set to true.
        /// Exceptions from OnScan are logged and swallowed.
        /// </summary>
        internal void OnScanBarcode(string barcode, String barcodeType)
        {
            try
            {
                var meferiType = GetMeferiBarcode(barcodeType);
                if (meferiType != null && meferiType.MeferiBarcode == barcodeType)
                {
                    base.OnScan(barcode, meferiType.Barcode);
                } else
                {
                    base.OnScan(barcode,(BarcodeType) (-1), true);
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }
        
        /// <summary>
        /// Applies to every table entry carrying the type, both plain symbologies and parameterized
        /// ones; a type with no entries changes nothing.
        /// </summary>
        public void ToggleSymbologyState(BarcodeType type, bool state)
        {
            try
            {
                var meferiBarcode = GetMeferiBarcode(type);
                if (meferiBarcode == null)
                    return;

                foreach (var barcode in meferiBarcode)
                    if (barcode.Barcode == type)
                        barcode.ToggleBarcodeState(state, _manager);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// True only when at least one entry matches and every matching entry reports enabled; it
        /// returns at the first disabled one. Example: on HS7, BarcodeUPCA with the plain entry on
        /// but NumTrans off gives false. An unknown type or an SDK error also gives false.
        /// </summary>
        public bool GetSymbologyState(BarcodeType type)
        {
            try
            {
                bool result = false;
                var meferiBarcode = GetMeferiBarcode( type);
                if (meferiBarcode != null)
                    foreach (var item in meferiBarcode)
                    {
                        if (item.Barcode == type)
                        {
                            if (!item.GetBarcodeState(_manager))
                            {
                                return false;
                            }
                            else
                                result = true;

                        }
                    }
                return result;


            }
            catch (Exception e)
            {
                Log.Write(e);
                return false;
            }
        }

        public override void BackupSymbologySettings()
        {
            try
            {
                this._inMemorySymbologyStateManager.BackupCurrent();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public override void EnableDefaultBarcodeTypes()
        {
            try
            {
                this._inMemorySymbologyStateManager.RestoreLast();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// FindAll returns an empty list, not null, when nothing matches.
        /// </summary>
        protected List<MeferiSDKBarcodeType> GetMeferiBarcode(BarcodeType type)
        {
            return _meferiDefaultBarcodes.FindAll(x => x.Barcode == type);
        }
        /// <summary>
        /// First match wins, so a default entry shadows any later engine-specific entry with the
        /// same name.
        /// </summary>
        protected MeferiSDKBarcodeType GetMeferiBarcode(string type)
        {
            return _meferiDefaultBarcodes.FirstOrDefault(x => x.MeferiBarcode == type);
        }
        
        private void RegisterReceiver()
        {
            try
            {
                if (!_receiverRegistered)
                {
                    // The flag is set only after the call returns, so a failed registration is
                    // attempted again on the next call.
                    _context.SafeRegisterReceiver(_receiver, this._filter, true);
                    _receiverRegistered = true;
                }
            }
            catch(Exception e)
            {
                Log.Write(e);
            }
        }

        private void UnregisterReceiver()
        {
            try
            {
                if (_receiverRegistered)
                {
                    // If unregistering throws, the flag stays true and the next call tries again.
                    _context.UnregisterReceiver(_receiver);
                    _receiverRegistered = false;
                 }
            }
            catch(Exception e)
            {
                Log.Write(e);
            }
        }


        /// <summary>
        /// The strategy is notified before ScanEnable is written; if the strategy throws, the
        /// enable state is left unchanged.
        /// </summary>
        private void ToggleScanner( bool value)
        {
            try
            {
                _beamStrategy.OnScannerToggled();
                _manager.ScanEnable=value;
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        private void ChangeBroadcastOutput(MeferiSDKParameters.OutputMode  value)
        {
            try
            {
                // The enum is written as its int value.
                _manager.ScanResultOutputMode  = (int) value;
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Teardown runs only on the first call and only when disposing is true;
                // base.Dispose is called on every call.
                if (!_isDisposed)
                {
                    _isDisposed = true;

                    if (disposing)
                    {
                        // Same sequence as OnPause: no receiver, scanner enabled, key output, all
                        // done before the manager is released.
                        UnregisterReceiver();
                        ToggleScanner(true);
                        ChangeBroadcastOutput(MeferiSDKParameters.OutputMode.Key);
                        // Comes last because ToggleScanner and ChangeBroadcastOutput above still
                        // use the manager.
                        _manager.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // Key events are not filtered here; the strategy decides which keys it acts on.
            _beamStrategy.HandleKeyDown(e);
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            _beamStrategy.HandleKeyUp(e);
        }

        public bool TryStartFiringBeam()
        {
            // The result comes entirely from the strategy chosen at construction.
            return _beamStrategy.TryStartFiringBeam();
        }

        public bool TryStopFiringBeam()
        {
            return _beamStrategy.TryStopFiringBeam();
        }
    }
}
