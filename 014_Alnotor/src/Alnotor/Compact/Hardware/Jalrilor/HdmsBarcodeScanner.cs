/*
 * Drives the HDMS scan engine on several handheld models and turns its broadcast results into
 * OnScan calls. The constructor fills a per-model table of settings screens, registers a private
 * BroadcastReceiver for SCAN_ACTION, then opens the ScanManager and pushes broadcast, decode and
 * feedback settings into it. Each decoded barcode arrives as an intent: the receiver calls
 * TurnOff, maps the symbology name to a BarcodeType and passes value and type to OnScan. OnPause
 * drops the receiver and OnResume restores it and reapplies the settings. Enable and disable calls
 * map a BarcodeType to an engine parameter name and write 1 or 0.
 */
using Android.Content;
using Android.Text;
using Alnotor.Barcoding;
using Com.Hyatta.Hdms.Scanner;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Alnotor.Barcoding.Hardware;
using Alnotor.Warehouse.Compact;
using Com.Hyatta.Hdms;
using Android.Preferences;
using Stream = System.IO.Stream;
using System.Text;
using Android.Media;
using Android.Content.Res;
using Android.Net;

namespace Alnotor.Compact.Hardware.Jalrilor
{
    public class HdmsBarcodeScanner : BarcodeScanner
    {
        /// <summary>
        /// Digit counts used by DetermineWhichEan: a plain EAN-13 has 13, and 2 or 5 supplement
        /// digits bring it to 15 or 18.
        /// </summary>
        private const int EAN13_LENGTH = 13;
        private const int EAN13_2Supps_LENGTH = 15;
        private const int EAN13_5Supps_LENGTH = 18;

        /// <summary>
        /// Action and extra key that InitializeScannerSettings tells the engine to broadcast with;
        /// the receiver's filter and OnReceive read these same two constants, so changing only one
        /// side stops scans from arriving.
        /// </summary>
        private const string SCAN_ACTION = "SCAN_DATA_BARCODE";
        private const string EXTRA_SCAN_DATA_BARCODE_VALUE = "SCAN_DATA_BAROCDE_VALUE";

        /// <summary>
        /// Package and activity names for the settings screens, paired per model in the
        /// constructor's table.
        /// </summary>
        private const string BARCODE_SETTINGS_ACTIVITY_PACKAGE = "com.hyatta.scansettings";
        private const string JALRILOR_DEMO_APP_PACKAGE = "com.hyatta.hscan";

        private const string BARCODE_SETTINGS_ACTIVITY_FOR_M50 = "com.hyatta.scansettings.activity.SymbologySettingsActivity3";
        private const string BARCODE_SETTINGS_ACTIVITY_FOR_D40 = "com.hyatta.scansettings.activity.SymbologySettings";
        private const string DEMO_SCAN_ACTIVITY = "com.hyatta.hscan.MainActivity";

        /// <summary>
        /// Shared preference key whose value is the string form of false once the first-run
        /// defaults have been written.
        /// </summary>
        private const string FIRST_RUN = "FIRST_RUN";

        private Context _context;
        private HDMSBarcodeReceiver _receiver;
        /// <summary>
        /// Engine handle from HDMSManager, assigned in InitializeScanner; private protected so
        /// JalrilorScanner can start and stop decoding on it.
        /// </summary>
        private protected ScanManager _scanManager;

        /// <summary>
        /// Read through IsTurnedOn; volatile so reads see the latest write whichever thread made
        /// it.
        /// </summary>
        private volatile bool _turnedOn;
        /// <summary>
        /// Stops the receiver from being registered twice and lets TryUnRegisterReceiver skip when
        /// nothing is registered.
        /// </summary>
        private volatile bool _isRegisteredReceiver;

        /// <summary>
        /// Settings screen per Build.Model value; Lazy defers building each entry until
        /// ShowSettings first asks for it. Models not listed have no screen.
        /// </summary>
        private readonly Dictionary<string, Lazy<DataNativeBarcodeSettingsActivity>> _deviceBarcodeSettingsActivity;

        public override bool IsTurnedOn => _turnedOn;
        /// <summary>
        /// True for every model; for a model missing from the table, ShowSettings returns without
        /// opening anything.
        /// </summary>
        public override bool IsSettingsAvailable => true;

        public HdmsBarcodeScanner(Context context)
        {
            // M40, T2, T1 and K1S share the D40 symbology screen, M50 has its own screen, and D60
            // opens the demo scan app's main activity instead.
            _deviceBarcodeSettingsActivity = new Dictionary<string, Lazy<DataNativeBarcodeSettingsActivity>>()
            {
                {
                    HdmsMobileComputer.JALRILOR_M40_MODEL, new Lazy<DataNativeBarcodeSettingsActivity>(() => new DataNativeBarcodeSettingsActivity(
                BARCODE_SETTINGS_ACTIVITY_PACKAGE, BARCODE_SETTINGS_ACTIVITY_FOR_D40))
                },
                {
                    HdmsMobileComputer.JALRILOR_M50_MODEL, new Lazy<DataNativeBarcodeSettingsActivity>(() => new DataNativeBarcodeSettingsActivity(
                        BARCODE_SETTINGS_ACTIVITY_PACKAGE, BARCODE_SETTINGS_ACTIVITY_FOR_M50))
                },
                {
                    HdmsMobileComputer.JALRILOR_D60_MODEL, new Lazy<DataNativeBarcodeSettingsActivity>(() => new DataNativeBarcodeSettingsActivity(
                        JALRILOR_DEMO_APP_PACKAGE, DEMO_SCAN_ACTIVITY))
                },
                {
                    HdmsMobileComputer.INFODATA_T2_MODEL, new Lazy<DataNativeBarcodeSettingsActivity>(() => new DataNativeBarcodeSettingsActivity(
                        BARCODE_SETTINGS_ACTIVITY_PACKAGE, BARCODE_SETTINGS_ACTIVITY_FOR_D40))
                },
                {
                    HdmsMobileComputer.INFODATA_T1_MODEL, new Lazy<DataNativeBarcodeSettingsActivity>(() => new DataNativeBarcodeSettingsActivity(
                BARCODE_SETTINGS_ACTIVITY_PACKAGE, BARCODE_SETTINGS_ACTIVITY_FOR_D40))
                },
                {
                    HdmsMobileComputer.G_SENSE_K_1S_MODEL, new Lazy<DataNativeBarcodeSettingsActivity>(() => new DataNativeBarcodeSettingsActivity(
                        BARCODE_SETTINGS_ACTIVITY_PACKAGE, BARCODE_SETTINGS_ACTIVITY_FOR_D40))
                },
            };

            // _context has to be set before registering and before InitializeScanner, whose
            // first-run check reads shared preferences through it. Registering first puts the
            // receiver in place before the engine is opened and told where to broadcast.
            _context = context;
            RegisterReceiverIfNeeded();
            InitializeScanner();
        }

        /// <summary>
        /// Only flips the flag; no engine call is made here.
        /// </summary>
        protected override void TurnOnInternal()
        {
            _turnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            _turnedOn = false;
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            // Writes 0 under the mapped parameter name; a type with no mapping is sent with an
            // empty name.
            _scanManager.SetParameterInt(ConvertBarcodeTypeToString(type), 0);
        }

        public override void EnableDefaultBarcodeTypes()
        {
            ToggleDefaultBarcodeTypes(true);
        }

        /// <summary>
        /// Looks the current Build.Model up in the table and starts that package's activity by
        /// explicit class name. NewTask lets the start succeed when _context is not an Activity. An
        /// unlisted model opens nothing; only an exception, such as the activity not being found,
        /// falls back to the base settings.
        /// </summary>
        public override void ShowSettings()
        {
            try
            {
                if (_deviceBarcodeSettingsActivity.ContainsKey(Build.Model))
                {
                    var barcodeSettingsActivity = _deviceBarcodeSettingsActivity[Build.Model].Value;
                    var intent = new Intent();
                    intent.SetClassName(barcodeSettingsActivity.PackageName, barcodeSettingsActivity.ActivityName);
                    intent.SetFlags(ActivityFlags.NewTask);
                    _context.StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                base.ShowSettings();
            }
        }

        protected override void OnPause()
        {
            // Unregistering first means no scan intents reach this object while paused.
            TryUnRegisterReceiver();
            base.OnPause();
        }

        protected override void OnResume()
        {
            // The receiver and engine settings are restored before the base resume runs, so the
            // engine again broadcasts to SCAN_ACTION when scanning resumes.
            RegisterReceiverIfNeeded();
            InitializeScannerSettings();
            base.OnResume();
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            // With enableOnlyThis, every enum value is first written 0 and then the requested one
            // is written 1, leaving one symbology on. Types that share a parameter name, such as
            // Databar14 and Gs1OmniDirectionalDatabar, are switched together.
            if (enableOnlyThis)
            {
                DisbaleBarcodeTypes();
            }

            _scanManager.SetParameterInt(ConvertBarcodeTypeToString(type), 1);
        }

        protected override void Dispose(bool disposing)
        {
            // Opens the engine and applies the same scan key setting as InitializeScanner before
            // the receiver is dropped, leaving the hardware key in the state the constructor set.
            _scanManager.Open();
            _scanManager.DisableScanKey(false);
            TryUnRegisterReceiver();
        }

        /// <summary>
        /// Tells EAN-13 variants apart by length only: 13 characters give Ean13, 15 (13 plus 2
        /// supplement digits) give Ean13_2SuppsEnabled, 18 give Ean13_5SuppsEnabled, and any other
        /// length, such as 14, falls back to Ean13.
        /// </summary>
        private static BarcodeType DetermineWhichEan(string barcode)
        {
            BarcodeType ean;

            switch (barcode.Length)
            {
                case EAN13_LENGTH:
                    ean = BarcodeType.Ean13;
                    break;
                case EAN13_2Supps_LENGTH:
                    ean = BarcodeType.Ean13_2SuppsEnabled;
                    break;
                case EAN13_5Supps_LENGTH:
                    ean = BarcodeType.Ean13_5SuppsEnabled;
                    break;
                default:
                    ean = BarcodeType.Ean13;
                    break;
            }
            return ean;
        }

        /// <summary>
        /// Maps the engine's symbology name from the intent to a BarcodeType by exact,
        /// case-sensitive string match. EAN-13 also needs the barcode text to choose the supplement
        /// variant. A null or unlisted name yields Unknown, so each label has to match the engine's
        /// spelling character for character.
        /// </summary>
        private static BarcodeType ConvertStringToBarcodeType(string barcode, string barcodeTypeFromIntent)
        {
            switch (barcodeTypeFromIntent)
            {
                case "UPCA-A":
                    return BarcodeType.UpcA;
                case "UPC-E":
                    return BarcodeType.UpcE;
                case "UPC-E1":
                    return BarcodeType.UpcE1;
                case "EAN-8":
                    return BarcodeType.Ean8;
                case "EAN-13":
                    return DetermineWhichEan(barcode);
                case "Code 128":
                    return BarcodeType.Code128;
                case "GS1-128 (UCC/EAN-128)":
                    return BarcodeType.Code128_1SuppsEnabled;
                case "ISBT 128":
                    return BarcodeType.IsbtEnabled;
                case "Code 39":
                    return BarcodeType.Code39;
                case "Code 93":
                    return BarcodeType.Code93;
                case "Code 11":
                    return BarcodeType.Code11;
                case "Industrial 2 of 5":
                    return BarcodeType.I2Of5;
                case "Interleaved 2 of 5":
                    return BarcodeType.Int2of5;
                case "Codobar":
                    return BarcodeType.Codabar;
                case "MSI":
                    return BarcodeType.Msi;
                case "Matrix 2 of 5":
                    return BarcodeType.Matrix2of5;
                case "China Post":
                    return BarcodeType.ChinaPost;
                case "UK Postal ENABLE":
                    return BarcodeType.UkPostal;
                case "GS1 DataBar":
                    return BarcodeType.Databar14;
                case "PDF417":
                    return BarcodeType.Pdf417;
                case "MicroPDF417":
                    return BarcodeType.MicroPdf417;
                case "Data Matrix":
                    return BarcodeType.DataMatrix;
                case "QR Code":
                    return BarcodeType.QrCode;
                case "Micro QR Code":
                    return BarcodeType.MicroQr;
                case "Aztec":
                    return BarcodeType.Aztec;
                case "Han Xin":
                    return BarcodeType.HanXin;
                case "Grid Matrix":
                    return BarcodeType.GridMatrix;
                case "CodablockF":
                    return BarcodeType.CodablockF;
                case "DotCode":
                    return BarcodeType.DotCode;
                default:
                    return BarcodeType.Unknown;
            }
        }

        /// <summary>
        /// Maps a BarcodeType to the engine parameter name that SetParameterInt toggles; unlisted
        /// types, Unknown among them, give an empty string. Databar14 and Gs1OmniDirectionalDatabar
        /// both map to GS1_DATABAR-14_ENABLE.
        /// </summary>
        private static string ConvertBarcodeTypeToString(BarcodeType barcodeType)
        {
            switch (barcodeType)
            {
                case BarcodeType.AustraliaPostalEnabled:
                    return "AUSTRALIA_POSTAL_ENABLE";

                case BarcodeType.AztecEnabled:
                    return "AZTEC_ENABLE";

                case BarcodeType.Bookland:
                    return "EAN-13_BOOKLAND_EAN";

                case BarcodeType.Codabar:
                    return "CODABAR_ENABLE";

                case BarcodeType.Code11:
                    return "CODE_11_ENABLE";

                case BarcodeType.Code128:
                    return "CODE_128_ENABLE";

                case BarcodeType.Code32Enabled:
                    return "CODE_32_ENABLE";

                case BarcodeType.Code39:
                    return "CODE_39_ENABLE";

                case BarcodeType.Code93:
                    return "CODE_93_ENABLE";

                case BarcodeType.CompositeCCAB:
                    return "COMPOSITE_CC_AB_ENABLE";

                case BarcodeType.CompositeCCC:
                    return "COMPOSITE_CC_C_ENABLE";

                case BarcodeType.CompositeTLC39:
                    return "COMPOSITE_TLC-39_ENABLE";

                case BarcodeType.DataMatrix:
                    return "DATA_MATRIX_ENABLE";

                case BarcodeType.Descrete2of5:
                    return "DISCRETE_2_OF_5_ENABLE";

                case BarcodeType.EmulationEan128:
                    return "EMUL_EAN128";

                case BarcodeType.Ean13:
                    return "EAN-13_ENABLE";

                case BarcodeType.Ean13_2SuppsEnabled:
                    return "EAN-13_DIGIT2";

                case BarcodeType.Ean13_5SuppsEnabled:
                    return "EAN-13_DIGIT5";

                case BarcodeType.Ean8:
                    return "EAN-8_ENABLE";

                case BarcodeType.ExpandedGS1:
                    return "GS1_EXPANDED_ENABLE";

                case BarcodeType.Gs1LimitedDatabar:
                    return "GS1_DATABAR-14_LIMITED_ENABLE";

                case BarcodeType.Gs1OmniDirectionalDatabar:
                    return "GS1_DATABAR-14_ENABLE";

                case BarcodeType.HanXin:
                    return "HAN_XIN_ENABLE";

                case BarcodeType.Int2of5:
                    return "INTERLEAVED_2_OF_5_ENABLE";

                case BarcodeType.IsbtEnabled:
                    return "CODE_128_ISBT_128";

                case BarcodeType.Japanpostal:
                    return "JAPAN_POSTAL_ENABLE";

                case BarcodeType.Matrix2of5:
                    return "MATRIX_2_OF_5_ENABLE";

                case BarcodeType.Maxicode:
                    return "MAXICODE_ENABLE";

                case BarcodeType.MicroPdf417:
                    return "MICROPDF417_ENABLE";

                case BarcodeType.MicroQr:
                    return "MICROQR_ENABLE";

                case BarcodeType.Msi:
                    return "MSI_ENABLE";

                case BarcodeType.NetherlandsKixCode:
                    return "NETHERLANDS_KIX_CODE_ENABLE";

                case BarcodeType.OcrTemplate:
                    return "OCR_TEMPLATE";

                case BarcodeType.Pdf417:
                    return "PDF417_ENABLE";

                case BarcodeType.QrCode:
                    return "QR_CODE_ENABLE";

                case BarcodeType.TriopticCode39:
                    return "TRIOPTIC_CODE_39_ENABLE";

                case BarcodeType.UkPostal:
                    return "UK_POSTAL_ENABLE";

                case BarcodeType.UpcA:
                    return "UPC-A_ENABLE";

                case BarcodeType.UpcE:
                    return "UPC-E_ENABLE";

                case BarcodeType.UpcE1:
                    return "UPC-E1_ENABLE";

                case BarcodeType.UpuFicsPostal:
                    return "UPU_FICS_POSTAL_ENABLE";

                case BarcodeType.UsPostnet:
                    return "US_POSTNET_ENABLE";

                case BarcodeType.UsPlanet:
                    return "US_PLANET_ENABLE";

                case BarcodeType.DotCode:
                    return "DOTCODE_ENABLE";

                case BarcodeType.GridMatrix:
                    return "GRID_MATRIX_ENABLE";

                case BarcodeType.GS1QR:
                    return "GS1_QR_CODE_ENABLE";

                case BarcodeType.Databar14:
                    return "GS1_DATABAR-14_ENABLE";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Writes 0 for every BarcodeType value, including values with no mapping, which go out
        /// with an empty parameter name.
        /// </summary>
        private void DisbaleBarcodeTypes()
        {
            foreach (BarcodeType barcodeType in Enum.GetValues(typeof(BarcodeType)))
            {
                DisableBarcodeType(barcodeType);
            }
        }

        #region InitializationScanner
        /// <summary>
        /// Gets the engine from the HDMSManager singleton and opens it. This has to run before
        /// anything uses _scanManager, which is why the constructor calls it while OnResume only
        /// reapplies settings.
        /// </summary>
        private void InitializeScanner()
        {
            _scanManager = (ScanManager)HDMSManager.Instance.GetModuleManager(HDMSManager.MODULE_TYPE.Scanner);
            _scanManager.Open();
            _scanManager.DisableScanKey(false);

            // Settings are applied only after Open, on the handle just obtained.
            InitializeScannerSettings();
        }

        private void InitializeScannerSettings()
        {
            // First-run defaults come before the per-session settings. The decode mode, empty
            // prefix, broadcast target and Enter suffix below are rewritten on every call, from
            // the constructor and from each OnResume.
            SetFirstRunSettings();
            _scanManager.SetDecodeMode(0);
            _scanManager.BarcodePrefix(string.Empty);
            // Points the engine's output at SCAN_ACTION with the value under
            // EXTRA_SCAN_DATA_BARCODE_VALUE, matching the receiver's filter and extra lookup.
            _scanManager.BroadcastSetting(SCAN_ACTION, EXTRA_SCAN_DATA_BARCODE_VALUE);
            _scanManager.SetParameterInt("BARCODE_APPEND_ENTER", 0);
        }

        /// <summary>
        /// Runs the defaults once per app data store. Any stored value other than the string False,
        /// including the empty default on a fresh install, triggers them, and the flag is then
        /// written. If Edit returns null the flag is not stored, so the defaults run again on the
        /// next call.
        /// </summary>
        private void SetFirstRunSettings()
        {
            var preferences = PreferenceManager.GetDefaultSharedPreferences(_context);
            if (preferences.GetString(FIRST_RUN, string.Empty) != bool.FalseString)
            {
                SetDefaultScannerSettings();
                ToggleDefaultBarcodeTypes(true);
                preferences.Edit()?.PutString(FIRST_RUN, bool.FalseString).Commit();
            }
        }

        private void SetDefaultScannerSettings()
        {
            // Beep and vibration are switched on, and the sound setting is chosen from the raw
            // Build.Manufacturer, lowercased so that any casing of amber matches.
            _scanManager.SetParameterString("SCANNER_BEEP_ENABLE", "1");
            _scanManager.DecodeVibration(true);
            if (Build.Manufacturer.ToLowerInvariant().Contains("amber"))
            {
                _scanManager.DecodeSound(1);
            }
            else
            {
                _scanManager.DecodeSound(0);
            }
        }

        /// <summary>
        /// Returns true whether it registers now or was already registered; each new registration
        /// creates a fresh receiver instance.
        /// </summary>
        private bool RegisterReceiverIfNeeded()
        {
            if (_isRegisteredReceiver)
            {
                return true;
            }
            _receiver = new HDMSBarcodeReceiver(this);
            _context.RegisterReceiver(_receiver, new IntentFilter(SCAN_ACTION));
            _isRegisteredReceiver = true;
            return _isRegisteredReceiver;
        }

        /// <summary>
        /// Returns false when nothing is registered, so OnPause followed by Dispose unregisters
        /// only once.
        /// </summary>
        private bool TryUnRegisterReceiver()
        {
            if (_receiver != null && _isRegisteredReceiver)
            {
                _context.UnregisterReceiver(_receiver);
                _isRegisteredReceiver = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes 1 or 0 to the default symbology set and to the EAN check digit transmission
        /// flags. In this class it is only called with true, from EnableDefaultBarcodeTypes and
        /// from first-run setup.
        /// </summary>
        private void ToggleDefaultBarcodeTypes(bool toggle)
        {
            var convertedToggle = toggle ? 1 : 0;
            _scanManager.SetParameterInt("EAN-8_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("EAN-8_TRANSMIT_CHECK_DIGIT", convertedToggle);
            _scanManager.SetParameterInt("EAN-13_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("EAN-13_TRANSMIT_CHECK_DIGIT", convertedToggle);
            _scanManager.SetParameterInt("CODE_128_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("PDF417_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("DATA_MATRIX_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("QR_CODE_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("CODE_128_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("GS1_DATABAR-14_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("GS1_DATABAR-14_LIMITED_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("GS1_EXPANDED_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("GS1_DATABAR-14_LIMITED_ENABLE", convertedToggle);
            _scanManager.SetParameterInt("CODE_128_ENABLE", convertedToggle);
        }

        /// <summary>
        /// Holds the owning scanner and forwards each SCAN_ACTION intent to it.
        /// </summary>
        private class HDMSBarcodeReceiver : BroadcastReceiver
        {
            /// <summary>
            /// Extra under which the engine's symbology name arrives.
            /// </summary>
            private const string EXTRA_SCAN_DATA_BARCODE_TYPE = "scandata_symbology";
            private HdmsBarcodeScanner _scanner;

            public HDMSBarcodeReceiver(HdmsBarcodeScanner scanner)
            {
                _scanner = scanner;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                // TurnOff is called before the result is read or passed on.
                _scanner.TurnOff();

                var barcode = intent.GetStringExtra(EXTRA_SCAN_DATA_BARCODE_VALUE);
                var barcodeType = intent.GetStringExtra(EXTRA_SCAN_DATA_BARCODE_TYPE);

                // Example: the type EAN-13 with an 18-character value reaches OnScan as
                // Ean13_5SuppsEnabled, and an unlisted type name reaches it as Unknown.
                var convertedBarcodeType = ConvertStringToBarcodeType(barcode, barcodeType);

                _scanner.OnScan(barcode, convertedBarcodeType);
            }
        }
        #endregion
    }
}
