/*
 * Drives the handheld's scanner through the HDMS ScanManager and receives its results as
 * broadcasts. The constructor registers a receiver for SCAN_ACTION, opens the scan manager and
 * applies settings, writing first-run defaults once through shared preferences. Pressing F10, F11
 * or F12 while turned on starts decoding and releasing the key stops it; the nested receiver then
 * converts the broadcast symbology name to a BarcodeType and calls OnScan. Pause unregisters the
 * receiver, resume registers it again and reapplies settings, and the enable and disable methods
 * translate BarcodeType values into scanner parameter names.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Hardware;
using Com.Hyatta.Hdms;
using Com.Hyatta.Hdms.Scanner;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Jalrilor
{
    /// <summary>
    /// Barcode scanner driver for the Jalrilor handhelds, driven through the HDMS scan manager;
    /// scanned codes arrive as broadcasts that a private receiver hands to OnScan.
    /// </summary>
    public class DefaultJalrilorBarcodeScanner : BarcodeScanner
    {
        /// <summary>
        /// Set only by TurnOnInternal and TurnOffInternal. Key down starts decoding only while this
        /// is true, but the scan manager stays open either way.
        /// </summary>
        private volatile bool _turnedOn;
        /// <summary>
        /// True from a key down that started decoding until the matching key up, so key up never
        /// stops a decode it did not start.
        /// </summary>
        private volatile bool _isScanning;
        /// <summary>
        /// Guards registration so the receiver is registered at most once and unregistered only
        /// when registered; the constructor, OnResume, OnPause and Dispose all go through it.
        /// </summary>
        private volatile bool _isRegisteredReceiver;
        private Context _context;
        private Com.Hyatta.Hdms.Scanner.ScanManager _scanManager;
        private JalrilorReceiver _receiver;
        /// <summary>
        /// These lengths tell the EAN-13 variants apart in DetermineWhichEan: 13 digits alone, 13
        /// plus a 2-digit supplement gives 15, and 13 plus a 5-digit supplement gives 18.
        /// </summary>
        private const int EAN13_LENGTH = 13;
        private const int EAN13_2Supps_LENGTH = 15;
        private const int EAN13_5Supps_LENGTH = 18;
        /// <summary>
        /// Used both as the action the scanner is told to broadcast and as the receiver's intent
        /// filter; the two must match for any scan to arrive.
        /// </summary>
        private const string SCAN_ACTION = "SCAN_DATA_BARCODE";
        /// <summary>
        /// This extra key is passed to BroadcastSetting and read back by JalrilorReceiver, so both
        /// sides stay in step through this one constant.
        /// </summary>
        private const string EXTRA_SCAN_DATA_BARCODE_VALUE = "SCAN_DATA_BAROCDE_VALUE";
        private const string BARCODE_SETTINGS_ACTIVITY_PACKAGE = "com.hyatta.scansettings";
        private const string JALRILOR_DEMO_APP_PACKAGE = "com.hyatta.hscan";
        private const string BARCODE_SETTINGS_ACTIVITY_FOR_M50 = "com.hyatta.scansettings.activity.SymbologySettingsActivity3";
        private const string BARCODE_SETTINGS_ACTIVITY_FOR_D40 = "com.hyatta.scansettings.activity.SymbologySettings";
        private const string DEMO_SCAN_ACTIVITY = "com.hyatta.hscan.MainActivity";
        private const string FIRST_RUN = "FIRST_RUN";
        /// <summary>
        /// Settings screens keyed by Build.Model. Lazy defers building each descriptor until
        /// ShowSettings first asks for that model.
        /// </summary>
        private readonly Dictionary<string, Lazy<DataNativeBarcodeSettingsActivity>> _deviceBarcodeSettingsActivity;


        public override bool IsTurnedOn
        {
            get { return _turnedOn; }
        }

        public override bool IsSettingsAvailable
        {
            get { return true; }
        }

        public DefaultJalrilorBarcodeScanner(Context context)
        {
            _deviceBarcodeSettingsActivity = new Dictionary<string, Lazy<DataNativeBarcodeSettingsActivity>>();

            _deviceBarcodeSettingsActivity.Add(
              "MS8389",
              new Lazy<DataNativeBarcodeSettingsActivity>(() => new DataNativeBarcodeSettingsActivity(BARCODE_SETTINGS_ACTIVITY_PACKAGE,
                  BARCODE_SETTINGS_ACTIVITY_FOR_D40)));

            _deviceBarcodeSettingsActivity.Add(
                "MS8589",
                new Lazy<DataNativeBarcodeSettingsActivity>(() => new DataNativeBarcodeSettingsActivity(BARCODE_SETTINGS_ACTIVITY_PACKAGE,
                    BARCODE_SETTINGS_ACTIVITY_FOR_M50)));

            _deviceBarcodeSettingsActivity.Add(
                "MS8689",
                new Lazy<DataNativeBarcodeSettingsActivity>(() => new DataNativeBarcodeSettingsActivity(JALRILOR_DEMO_APP_PACKAGE,
                    DEMO_SCAN_ACTIVITY)));

            // The context must be stored before the next two calls, because registering the
            // receiver and reading the first-run preference both go through it.
            this._context = context;
            RegisterReceiverIfNeeded();
            InitializeScanner();
        }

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
            // Writes 0 to the parameter named by ConvertBarcodeTypeToString. Gs1Databar and
            // GsDatabar share one name, so disabling either turns off both.
            _scanManager.SetParameterInt(ConvertBarcodeTypeToString(type), 0);
        }

        public override void EnableDefaultBarcodeTypes()
        {
            // Switches on the fixed set in ToggleDefaultBarcodeTypes without disabling any other
            // type already enabled.
            ToggleDefaultBarcodeTypes(true);
        }

        public override void ShowSettings()
        {
            // Opens the vendor settings screen listed for the current model, and does nothing for
            // a model not in the table. Only an exception falls back to the base ShowSettings,
            // after logging.
            try
            {
                if (_deviceBarcodeSettingsActivity.ContainsKey(Build.Model))
                {
                    var config = _deviceBarcodeSettingsActivity[Build.Model].Value;
                    var activity = new Intent();
                    activity.SetClassName(config.PackageName, config.ActivityName);
                    // Android requires a new task when an activity is started from a context that
                    // is not itself an activity.
                    activity.SetFlags(ActivityFlags.NewTask);
                    _context.StartActivity(activity);
                }
            }
            catch (Exception exp)
            {
                Log.Write(exp);
                base.ShowSettings();
            }
        }

        protected override void OnPause()
        {
            // After this, broadcasts sent while paused reach no receiver; OnResume registers a
            // fresh one.
            TryUnRegisterReceiver();

            base.OnPause();
        }

        protected override void OnResume()
        {
            RegisterReceiverIfNeeded();
            // Settings are reapplied on each resume, so the prefix, broadcast routing and Enter
            // suffix are restored; the scan manager itself is not reopened here.
            InitializeScannerSettings();

            base.OnResume();
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            // All types are disabled first and the requested one is enabled afterwards; in the
            // other order the loop would turn the chosen type off again.
            if (enableOnlyThis)
            {
                DisbaleBarcodeTypes();
            }

            _scanManager.SetParameterInt(ConvertBarcodeTypeToString(type), 1);
        }

        protected override void Dispose(bool disposing)
        {
            // The scan manager is closed before the receiver is removed. TryUnRegisterReceiver
            // does nothing if OnPause already unregistered it.
            _scanManager.Close();
            TryUnRegisterReceiver();
            base.Dispose(disposing);
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // Only the F10 to F12 trigger keys count. RepeatCount 0 ignores the auto-repeat events
            // sent while a key is held, so one press starts one decode.
            if (e.KeyCode == Keycode.F10 || e.KeyCode == Keycode.F11 || e.KeyCode == Keycode.F12)
                if (e.Event.RepeatCount == 0)
                    if (_turnedOn)
                    {
                        // The manager is opened again on every press, just before decoding starts.
                        _scanManager.Open();
                        _scanManager.StartDecode();

                        _isScanning = true;
                    }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            // Stops only a decode this class started, as tracked by _isScanning, so a release
            // while turned off does nothing.
            if (e.KeyCode == Keycode.F10 || e.KeyCode == Keycode.F11 || e.KeyCode == Keycode.F12)
                if (e.Event.RepeatCount == 0)
                    if (_isScanning)
                    {
                        _scanManager.StopDecode();
                        _isScanning = false;
                    }
        }

        private static BarcodeType DetermineWhichEan(string barcode)
        {
            // Example: a 13-character result stays Ean13, a 15-character one becomes Ean13Digit2
            // and an 18-character one Ean13Digit5. Any other length falls back to Ean13.
            switch (barcode.Length)
            {
                case EAN13_LENGTH:
                    return BarcodeType.Ean13;
                case EAN13_2Supps_LENGTH:
                    return BarcodeType.Ean13Digit2;
                case EAN13_5Supps_LENGTH:
                    return BarcodeType.Ean13Digit5;
                default:
                    return BarcodeType.Ean13;
            }
        }

        private static BarcodeType ConvertStringToBarcodeType(string barcode, string barcodeTypeFromIntent)
        {
            // Maps the symbology name from the broadcast to a BarcodeType, and only EAN-13 also
            // looks at the decoded text. An unknown or null name falls to default and yields -1,
            // outside the named types.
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
                    return BarcodeType.Gs1;
                case "ISBT 128":
                    return BarcodeType.Isbt128;
                case "Code 39":
                    return BarcodeType.Code39;
                case "Code 93":
                    return BarcodeType.Code93;
                case "Code 11":
                    return BarcodeType.Code11;
                case "Industrial 2 of 5":
                    return BarcodeType.Industrial25;
                case "Interleaved 2 of 5":
                    return BarcodeType.Itf;
                case "Codobar":
                    return BarcodeType.Codabar;
                case "MSI":
                    return BarcodeType.Msi;
                case "Matrix 2 of 5":
                    return BarcodeType.Matrix25;
                case "China Post":
                    return BarcodeType.ChinaPost;
                case "UK Postal ENABLE":
                    return BarcodeType.UkPostal;
                case "GS1 DataBar":
                    return BarcodeType.GsDatabar;
                case "PDF417":
                    return BarcodeType.Pdf417;
                case "MicroPDF417":
                    return BarcodeType.Pdf417Micro;
                case "Data Matrix":
                    return BarcodeType.DataMatrix;
                case "QR Code":
                    return BarcodeType.Qr;
                case "Micro QR Code":
                    return BarcodeType.QrMicro;
                case "Aztec":
                    return BarcodeType.Aztec;
                case "Han Xin":
                    return BarcodeType.HanXin;
                case "Grid Matrix":
                    return BarcodeType.GridMatrix;
                case "CodablockF":
                    return BarcodeType.CodaBlockF;
                case "DotCode":
                    return BarcodeType.DotCode;
                default:
                    return (BarcodeType)(-1);
            }
        }

        private static string ConvertBarcodeTypeToString(BarcodeType barcodeType)
        {
            // Converts a BarcodeType to a scanner parameter name, the reverse of
            // ConvertStringToBarcodeType but not its mirror. Any type without a case here yields
            // an empty name.
            switch (barcodeType)
            {
                case BarcodeType.AustraliaPost:
                    return "AUSTRALIA_POSTAL_ENABLE";
                case BarcodeType.Aztec:
                    return "AZTEC_ENABLE";
                case BarcodeType.Composite_EAN13:
                    return "EAN-13_BOOKLAND_EAN";
                case BarcodeType.Codabar:
                    return "CODABAR_ENABLE";
                case BarcodeType.Code11:
                    return "CODE_11_ENABLE";
                case BarcodeType.Code128:
                    return "CODE_128_ENABLE";
                case BarcodeType.Code32:
                    return "CODE_32_ENABLE";
                case BarcodeType.Code39:
                    return "CODE_39_ENABLE";
                case BarcodeType.Code93:
                    return "CODE_93_ENABLE";
                case BarcodeType.Composite_CC_AB:
                    return "COMPOSITE_CC_AB_ENABLE";
                case BarcodeType.Composite_CC_C:
                    return "COMPOSITE_CC_C_ENABLE";
                case BarcodeType.Composite_CC_C_TLC39:
                    return "COMPOSITE_TLC-39_ENABLE";
                case BarcodeType.DataMatrix:
                    return "DATA_MATRIX_ENABLE";
                case BarcodeType.Discrete25:
                    return "DISCRETE_2_OF_5_ENABLE";
                case BarcodeType.Gs1:
                    return "EMUL_EAN128";
                case BarcodeType.Ean13:
                    return "EAN-13_ENABLE";
                case BarcodeType.Ean13Digit2:
                    return "EAN-13_DIGIT2";
                case BarcodeType.Ean13Digit5:
                    return "EAN-13_DIGIT5";
                case BarcodeType.Ean8:
                    return "EAN-8_ENABLE";
                case BarcodeType.Gs1Expanded:
                    return "GS1_EXPANDED_ENABLE";
                case BarcodeType.GsDatabarLimited:
                    return "GS1_DATABAR-14_LIMITED_ENABLE";
                case BarcodeType.Gs1Databar:
                    return "GS1_DATABAR-14_ENABLE";
                case BarcodeType.HanXin:
                    return "HAN_XIN_ENABLE";
                case BarcodeType.Itf:
                    return "INTERLEAVED_2_OF_5_ENABLE";
                case BarcodeType.Isbt128:
                    return "CODE_128_ISBT_128";
                case BarcodeType.JapanPost:
                    return "JAPAN_POSTAL_ENABLE";
                case BarcodeType.Matrix25:
                    return "MATRIX_2_OF_5_ENABLE";
                case BarcodeType.MaxiCode:
                    return "MAXICODE_ENABLE";
                case BarcodeType.Pdf417Micro:
                    return "MICROPDF417_ENABLE";
                case BarcodeType.QrMicro:
                    return "MICROQR_ENABLE";
                case BarcodeType.Msi:
                    return "MSI_ENABLE";
                case BarcodeType.Neth:
                    return "NETHERLANDS_KIX_CODE_ENABLE";
                case BarcodeType.Ocr:
                    return "OCR_TEMPLATE";
                case BarcodeType.Pdf417:
                    return "PDF417_ENABLE";
                case BarcodeType.Qr:
                    return "QR_CODE_ENABLE";
                case BarcodeType.TrioptiCode39:
                    return "TRIOPTIC_CODE_39_ENABLE";
                case BarcodeType.UkPostal:
                    return "UK_POSTAL_ENABLE";
                case BarcodeType.UpcA:
                    return "UPC-A_ENABLE";
                case BarcodeType.UpcE:
                    return "UPC-E_ENABLE";
                case BarcodeType.UpcE1:
                    return "UPC-E1_ENABLE";
                case BarcodeType.UpuFics:
                    return "UPU_FICS_POSTAL_ENABLE";
                case BarcodeType.Postnet:
                    return "US_POSTNET_ENABLE";
                case BarcodeType.PostnetPlanet:
                    return "US_PLANET_ENABLE";
                case BarcodeType.DotCode:
                    return "DOTCODE_ENABLE";
                case BarcodeType.GridMatrix:
                    return "GRID_MATRIX_ENABLE";
                case BarcodeType.GsQr:
                    return "GS1_QR_CODE_ENABLE";
                case BarcodeType.GsDatabar:
                    return "GS1_DATABAR-14_ENABLE";
                default:
                    return string.Empty;
            }
        }

        private void DisbaleBarcodeTypes()
        {
            // Walks every value defined in BarcodeType, including ones with no parameter name, and
            // calls DisableBarcodeType on each.
            foreach (BarcodeType type in Enum.GetValues(typeof (BarcodeType)))
            {
                DisableBarcodeType(type);
            }
        }

        private void InitializeScanner()
        {
            // Fetches the scanner module from the HDMS singleton and opens it. Every other member
            // uses _scanManager, so this must run in the constructor before any of them.
            _scanManager = (ScanManager) HDMSManager.Instance.GetModuleManager(HDMSManager.MODULE_TYPE.Scanner);
            _scanManager.Open();

            InitializeScannerSettings();
        }

        private void InitializeScannerSettings()
        {
            // SetFirstRunSettings writes its defaults only once, while the three calls after it
            // run every time.
            SetFirstRunSettings();

            _scanManager.BarcodePrefix(string.Empty);
            // Routes each decoded result to a broadcast with SCAN_ACTION and the value extra that
            // JalrilorReceiver reads.
            _scanManager.BroadcastSetting(SCAN_ACTION, EXTRA_SCAN_DATA_BARCODE_VALUE);
            _scanManager.SetParameterInt("BARCODE_APPEND_ENTER", 0);
        }

        private void SetFirstRunSettings()
        {
            var sharedPreferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(_context);
            // Any stored value other than "False" counts as a first run, including a missing key
            // read as the default.
            if (sharedPreferences.GetString(FIRST_RUN, string.Empty) != bool.FalseString)
            {
                SetDefaultScannerSettings();
                ToggleDefaultBarcodeTypes(true);
                // Writing "False" makes later runs skip the defaults. If Edit returns null,
                // nothing is stored and the defaults are applied again next time.
                sharedPreferences.Edit()?.PutString(FIRST_RUN, bool.FalseString).Commit();
            }
        }

        private void SetDefaultScannerSettings()
        {
            // These are applied only on a first run, so later runs do not overwrite these
            // parameters.
            _scanManager.SetDecodeMode(0);
            _scanManager.SetParameterString("SCANNER_BEEP_ENABLE", "1");
            _scanManager.DecodeVibration(true);
            _scanManager.DecodeSound(0);
        }

        private bool RegisterReceiverIfNeeded()
        {
            // Returns true both when already registered and after registering. Each new
            // registration creates a fresh receiver.
            if (_isRegisteredReceiver)
                return true;

            _receiver = new JalrilorReceiver(this);
            _context.RegisterReceiver(_receiver, new IntentFilter(SCAN_ACTION));

            _isRegisteredReceiver = true;
            return _isRegisteredReceiver;
        }

        private bool TryUnRegisterReceiver()
        {
            // Returns false when nothing is registered, so OnPause followed by Dispose unregisters
            // only once.
            if (_receiver != null && _isRegisteredReceiver)
            {
                _context.UnregisterReceiver(_receiver);
                _isRegisteredReceiver = false;
                return true;
            }

            return false;
        }

        private void ToggleDefaultBarcodeTypes(bool toggle)
        {
            // The same parameter list is written with 1 to enable or 0 to disable. It includes the
            // EAN check-digit transmit settings as well as the enable flags.
            var toggleResult = toggle ? 1 : 0;

            _scanManager.SetParameterInt("EAN-8_ENABLE", toggleResult);
            _scanManager.SetParameterInt("EAN-8_TRANSMIT_CHECK_DIGIT", toggleResult);
            _scanManager.SetParameterInt("EAN-13_ENABLE", toggleResult);
            _scanManager.SetParameterInt("EAN-13_TRANSMIT_CHECK_DIGIT", toggleResult);
            _scanManager.SetParameterInt("CODE_128_ENABLE", toggleResult);
            _scanManager.SetParameterInt("PDF417_ENABLE", toggleResult);
            _scanManager.SetParameterInt("DATA_MATRIX_ENABLE", toggleResult);
            _scanManager.SetParameterInt("QR_CODE_ENABLE", toggleResult);
            _scanManager.SetParameterInt("CODE_128_ENABLE", toggleResult);
            _scanManager.SetParameterInt("GS1_DATABAR-14_ENABLE", toggleResult);
            _scanManager.SetParameterInt("GS1_DATABAR-14_LIMITED_ENABLE", toggleResult);
            _scanManager.SetParameterInt("GS1_EXPANDED_ENABLE", toggleResult);
            _scanManager.SetParameterInt("GS1_DATABAR-14_LIMITED_ENABLE", toggleResult);
            _scanManager.SetParameterInt("CODE_128_ENABLE", toggleResult);
        }
        
        private class JalrilorReceiver : BroadcastReceiver
        {
            /// <summary>
            /// Key of the symbology name extra that ConvertStringToBarcodeType maps.
            /// </summary>
            const string EXTRA_SCAN_DATA_BARCODE_TYPE = "scandata_symbology";
            private DefaultJalrilorBarcodeScanner _scanner;

            public JalrilorReceiver(DefaultJalrilorBarcodeScanner scanner)
            {
                _scanner = scanner;
            }

            /// <summary>
            /// Registered only for SCAN_ACTION. It reads the decoded text and the symbology name
            /// and passes both, after conversion, to the outer scanner's OnScan.
            /// </summary>
            public override void OnReceive(Context context, Intent intent)
            {
                string resultsString = intent.GetStringExtra(EXTRA_SCAN_DATA_BARCODE_VALUE);
                string resultsType = intent.GetStringExtra(EXTRA_SCAN_DATA_BARCODE_TYPE);

                _scanner.OnScan(resultsString, ConvertStringToBarcodeType(resultsString, resultsType), true);
            }
        }
    }
}
