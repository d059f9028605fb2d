/*
 * Connects a handheld's built-in scan engine to the RemoteBarcodeScannerBase contract. The
 * constructor registers a broadcast receiver for SCAN_ACTION, then opens the ScanManager and tells
 * it to broadcast decoded text under that action and extra. Trigger keys F10–F12 start a decode on
 * press and stop it on release. Each broadcast is unpacked by the nested receiver, its symbology
 * name mapped to a BarcodeType and passed to OnScan. Parameters are saved to the private
 * "ScannerSettings" preferences on disconnect and reloaded every time settings are initialized,
 * while a "firstrun" flag applies defaults once.
 */
using Android;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Remote;
using Com.Hyatta.Hdms;
using Com.Hyatta.Hdms.Configuration;
using Com.Hyatta.Hdms.Scanner;
using Java.Util;
using System;
using System.Text;

namespace ZalvaVik.Jalrilor
{
    class DefaultJalrilorBarcodeScanner : RemoteBarcodeScannerBase
    {
        /// <summary>
        /// Decoded text lengths that DetermineWhichEan tells apart: 13 digits alone, 13 plus a
        /// 2-digit add-on gives 15, and 13 plus a 5-digit add-on gives 18.
        /// </summary>
        private const int EAN13_LENGTH = 13;
        private const int EAN13_2Supps_LENGTH = 15;
        private const int EAN13_5Supps_LENGTH = 18;

        /// <summary>
        /// The action and extra key are handed to BroadcastSetting and read back by the receiver,
        /// so each pair of uses must hold exactly the same string or scans never arrive.
        /// </summary>
        private const string SCAN_ACTION = "SCAN_DATA_BARCODE";
        private const string EXTRA_SCAN_DATA_BARCODE_VALUE = "SCAN_DATA_BAROCDE_VALUE";

        private const string SETTINGS_PACKAGE = "com.hyatta.hscan";
        private const string SETTINGS_ACTIVITY = "com.hyatta.scansettings.activity.MainActivity";

        /// <summary>
        /// Key in the default preferences; it holds bool.FalseString once the first-run defaults
        /// have been applied.
        /// </summary>
        private const string FIRST_RUN = "firstrun";

        /// <summary>
        /// Only gates trigger presses: broadcasts are still forwarded to OnScan while turned off.
        /// </summary>
        private bool _turnedOn;
        /// <summary>
        /// Set only when this class started a decode, so key-up never stops a decode it did not
        /// start.
        /// </summary>
        private bool _isScanning;
        /// <summary>
        /// Keeps registration and unregistration of the receiver to one each, whatever order
        /// Connect, Disconnect and Dispose are called in.
        /// </summary>
        private bool _isRegisteredReceiver;

        private Context _context;

        /// <summary>
        /// Fetched in InitializeScanner from the constructor; every other member assumes it is
        /// already set.
        /// </summary>
        private ScanManager _scanManager;
        private JalrilorReceiver _receiver;

        public override bool IsTurnedOn => _turnedOn;
        public override bool IsSettingsAvailable => true;

        /// <summary>
        /// The receiver is registered before the scanner is opened and configured.
        /// </summary>
        public DefaultJalrilorBarcodeScanner(Context context) : base(context)
        {
            _context = context;
            RegisterReceiverIfNeeded();
            InitializeScanner();
        }

        #region Interaction
        /// <summary>
        /// Only flips the flag: the module stays open, and a decode already running is still
        /// stopped on key-up because that checks _isScanning.
        /// </summary>
        public override void TurnOff() => _turnedOn = false;
        public override void TurnOn() => _turnedOn = true;

        public override void StartScannerModule() => _scanManager.Open();
        public override void StopScannerModule() => _scanManager.Close();

        /// <summary>
        /// Writes 0 under the parameter name of the type; a type with no mapping is written under
        /// the empty string.
        /// </summary>
        public override void DisableBarcodeType(BarcodeType type) => _scanManager.SetParameterInt(ConvertBarcodeTypeToString(type), 0);
        public override void EnableDefaultBarcodeTypes() => ToggleDefaultBarcodeTypes(true);

        /// <summary>
        /// Opens the scanner's own settings screen by explicit package and activity name.
        /// </summary>
        public override void ShowSettings()
        {
            var intent = new Intent().SetComponent(new ComponentName(SETTINGS_PACKAGE, SETTINGS_ACTIVITY));
            context.StartActivity(intent);
        }

        /// <summary>
        /// Returns false when the receiver is not registered; otherwise it saves parameters and
        /// restores defaults first (see TryUnRegisterReceiver).
        /// </summary>
        public override bool DisconnectFromDecoder() => TryUnRegisterReceiver();

        /// <summary>
        /// Re-registering is a no-op if still registered; the broadcast setup and stored parameters
        /// are reapplied before the result of Open is returned.
        /// </summary>
        public override bool ConnectToDecoder()
        {
            RegisterReceiverIfNeeded();
            InitializeScannerSettings();
            return _scanManager.Open();
        }

        /// <summary>
        /// With enableOnlyThis, every BarcodeType value is first written 0 and then the requested
        /// one is written 1, e.g. QR leaves QR_CODE_ENABLE as the only mapped name at 1.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (enableOnlyThis)
            {
                DisbaleBarcodeTypes();
            }
            _scanManager.SetParameterInt(ConvertBarcodeTypeToString(type), 1);
        }
        /// <summary>
        /// Closes the module, then runs the same unregister path as DisconnectFromDecoder, so
        /// saving and resetting happen only if the receiver was still registered.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _scanManager.Close();
            TryUnRegisterReceiver();
            base.Dispose(disposing);
        }
        /// <summary>
        /// RepeatCount 0 ignores the auto-repeat events sent while a key is held, so one press
        /// starts one decode; Open comes first so a module closed by StopScannerModule is reopened.
        /// </summary>
        protected override void OnGlobalKeyDown(Android.Views.View.KeyEventArgs e)
        {
            if (e.KeyCode == Android.Views.Keycode.F10 ||
                e.KeyCode == Android.Views.Keycode.F11 ||
                e.KeyCode == Android.Views.Keycode.F12)
            {
                if (e.Event.RepeatCount == 0 && _turnedOn)
                {
                    _scanManager.Open();
                    _scanManager.StartDecode();
                    _isScanning = true;
                }
            }
        }
        /// <summary>
        /// Stops only a decode that OnGlobalKeyDown started, and clears the flag so a second
        /// release does nothing.
        /// </summary>
        protected override void OnGlobalKeyUp(Android.Views.View.KeyEventArgs e)
        {
            if (e.KeyCode == Android.Views.Keycode.F10 ||
                e.KeyCode == Android.Views.Keycode.F11 ||
                e.KeyCode == Android.Views.Keycode.F12)
            {
                if (e.Event.RepeatCount == 0 && _isScanning)
                {
                    _scanManager.StopDecode();
                    _isScanning = false;
                }
            }

        }
        #endregion

        #region Logic 

        /// <summary>
        /// Chooses the EAN variant by text length, e.g. an 18-character result gives EAN13_5Supps;
        /// any length other than 15 or 18 falls back to plain EAN13.
        /// </summary>
        static BarcodeType DetermineWhichEan(string barcode)
        {
            switch (barcode.Length)
            {
                case EAN13_LENGTH:
                    return BarcodeType.EAN13;
                case EAN13_2Supps_LENGTH:
                    return BarcodeType.EAN13_2Supps;
                case EAN13_5Supps_LENGTH:
                    return BarcodeType.EAN13_5Supps;
                default:
                    return BarcodeType.EAN13;
            }
        }

        /// <summary>
        /// Matches the symbology extra exactly and case-sensitively. Only "EAN-13" looks at the
        /// barcode text, and a null or unknown name (null falls through to default) yields
        /// (BarcodeType)(-1).
        /// </summary>
        static BarcodeType ConvertStringToBarcodeType(string barcode, string barcodeTypeFromIntent)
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
                    return BarcodeType.EAN8;
                case "EAN-13":
                    return DetermineWhichEan(barcode);
                case "Code 128":
                    return BarcodeType.Code128;
                case "GS1-128 (UCC/EAN-128)":
                    return BarcodeType.EAN128;
                case "ISBT 128":
                    return BarcodeType.ISBT128;
                case "Code 39":
                    return BarcodeType.Code39;
                case "Code 93":
                    return BarcodeType.Code93;
                case "Code 11":
                    return BarcodeType.Code11;
                case "Industrial 2 of 5":
                    return BarcodeType.Industrial2of5;
                case "Interleaved 2 of 5":
                    return BarcodeType.Interleaved2of5;
                case "Codobar":
                    return BarcodeType.Codabar;
                case "MSI":
                    return BarcodeType.MSI;
                case "Matrix 2 of 5":
                    return BarcodeType.Matrix2of5;
                case "China Post":
                    return BarcodeType.ChinaPostal;
                case "UK Postal ENABLE":
                    return BarcodeType.UKPostal;
                case "GS1 DataBar":
                    return BarcodeType.GS1_Databar_Stacked;
                case "PDF417":
                    return BarcodeType.PDF417;
                case "MicroPDF417":
                    return BarcodeType.MicroPDF;
                case "Data Matrix":
                    return BarcodeType.DataMatrix;
                case "QR Code":
                    return BarcodeType.QR;
                case "Micro QR Code":
                    return BarcodeType.MicroQR;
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
                    return (BarcodeType)(-1);
            }
        }
        /// <summary>
        /// Gives the ScanManager parameter name that SetParameterInt writes 0 or 1 to for a type;
        /// types without a case get the empty string.
        /// </summary>
        static string ConvertBarcodeTypeToString(BarcodeType barcodeType)
        {
            switch (barcodeType)
            {
                case BarcodeType.AustraliaPostal:
                    return "AUSTRALIA_POSTAL_ENABLE";
                case BarcodeType.Aztec:
                    return "AZTEC_ENABLE";
                case BarcodeType.BooklandEan:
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
                case BarcodeType.Composite_CCAB:
                    return "COMPOSITE_CC_AB_ENABLE";
                case BarcodeType.Composite_CCC:
                    return "COMPOSITE_CC_C_ENABLE";
                case BarcodeType.Chinese2of5:
                    return "COMPOSITE_TLC-39_ENABLE";
                case BarcodeType.DataMatrix:
                    return "DATA_MATRIX_ENABLE";
                case BarcodeType.Discrete2of5:
                    return "DISCRETE_2_OF_5_ENABLE";
                case BarcodeType.EAN128:
                    return "EMUL_EAN128";
                case BarcodeType.EAN13:
                    return "EAN-13_ENABLE";
                case BarcodeType.EAN13_2Supps:
                    return "EAN-13_DIGIT2";
                case BarcodeType.EAN13_5Supps:
                    return "EAN-13_DIGIT5";
                case BarcodeType.EAN8:
                    return "EAN-8_ENABLE";
                case BarcodeType.GS1_Databar_ExpOmni:
                    return "GS1_EXPANDED_ENABLE";
                case BarcodeType.GS1_Databar_Limited:
                    return "GS1_DATABAR-14_LIMITED_ENABLE";
                case BarcodeType.GS1_Databar_Omni:
                    return "GS1_DATABAR-14_ENABLE";
                case BarcodeType.HanXin:
                    return "HAN_XIN_ENABLE";
                case BarcodeType.Interleaved2of5:
                    return "INTERLEAVED_2_OF_5_ENABLE";
                case BarcodeType.ISBT128:
                    return "CODE_128_ISBT_128";
                case BarcodeType.JapanesePostal:
                    return "JAPAN_POSTAL_ENABLE";
                case BarcodeType.Matrix2of5:
                    return "MATRIX_2_OF_5_ENABLE";
                case BarcodeType.MaxiCode:
                    return "MAXICODE_ENABLE";
                case BarcodeType.MicroPDF:
                    return "MICROPDF417_ENABLE";
                case BarcodeType.MicroQR:
                    return "MICROQR_ENABLE";
                case BarcodeType.MSI:
                    return "MSI_ENABLE";
                case BarcodeType.NetherlandsKixPostal:
                    return "NETHERLANDS_KIX_CODE_ENABLE";
                case BarcodeType.OcrTemplate:
                    return "OCR_TEMPLATE";
                case BarcodeType.PDF417:
                    return "PDF417_ENABLE";
                case BarcodeType.QR:
                    return "QR_CODE_ENABLE";
                case BarcodeType.Trioptic_Code39:
                    return "TRIOPTIC_CODE_39_ENABLE";
                case BarcodeType.UKPostal:
                    return "UK_POSTAL_ENABLE";
                case BarcodeType.UpcA:
                    return "UPC-A_ENABLE";
                case BarcodeType.UpcE:
                    return "UPC-E_ENABLE";
                case BarcodeType.UpcE1:
                    return "UPC-E1_ENABLE";
                case BarcodeType.UPU_FICS_Postal:
                    return "UPU_FICS_POSTAL_ENABLE";
                case BarcodeType.USPostnet:
                    return "US_POSTNET_ENABLE";
                case BarcodeType.USPlanet:
                    return "US_PLANET_ENABLE";
                case BarcodeType.DotCode:
                    return "DOTCODE_ENABLE";
                case BarcodeType.GridMatrix:
                    return "GRID_MATRIX_ENABLE";
                case BarcodeType.GS1_QR:
                    return "GS1_QR_CODE_ENABLE";
                case BarcodeType.GS1_Databar_Stacked:
                    return "GS1_DATABAR-14_ENABLE";
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region Initialization and settings

        /// <summary>
        /// Walks every defined BarcodeType value, including those ConvertBarcodeTypeToString has no
        /// name for.
        /// </summary>
        private void DisbaleBarcodeTypes()
        {
            foreach (BarcodeType type in Enum.GetValues(typeof(BarcodeType)))
            {
                DisableBarcodeType(type);
            }
        }

        /// <summary>
        /// Gets the scanner module from the HDMSManager singleton and opens it before any settings
        /// are written.
        /// </summary>
        private void InitializeScanner()
        {
            _scanManager = (ScanManager)HDMSManager.Instance.GetModuleManager(HDMSManager.MODULE_TYPE.Scanner);
            _scanManager.Open();
            InitializeScannerSettings();
        }

        /// <summary>
        /// First-run defaults come first, then the prefix, broadcast target and
        /// BARCODE_APPEND_ENTER are rewritten on every call, and stored parameters load last so
        /// they override what came before.
        /// </summary>
        private void InitializeScannerSettings()
        {
            SetFirstRunSettings();
            _scanManager.BarcodePrefix(string.Empty);
            _scanManager.BroadcastSetting(SCAN_ACTION, EXTRA_SCAN_DATA_BARCODE_VALUE);
            _scanManager.SetParameterInt("BARCODE_APPEND_ENTER", 0);
            LoadSettingsFromSharedPreferences();
        }

        /// <summary>
        /// A missing key reads as the empty string, so any value other than "False" counts as a
        /// first run. With Edit()?. the write is skipped if Edit returns null.
        /// </summary>
        private void SetFirstRunSettings()
        {
            var sharedPrefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(_context);
            if (sharedPrefs.GetString(FIRST_RUN, string.Empty) != bool.FalseString)
            {
                SetDefaultScannerSettings();
                ToggleDefaultBarcodeTypes(true);
                sharedPrefs.Edit()?.PutString(FIRST_RUN, bool.FalseString).Commit();
            }
        }

        private void SetDefaultScannerSettings()
        {
            _scanManager.SetDecodeMode(ScanManager.DecodeMode.SINGLE_TODSPLAY);
            _scanManager.SetParameterString("SCANNER_BEEP_ENABLE", "1");
            _scanManager.DecodeVibration(true);
            _scanManager.DecodeSound(0);
        }

        /// <summary>
        /// Returns true at once when already registered; otherwise it creates a fresh receiver that
        /// holds a reference back to this scanner.
        /// </summary>
        private bool RegisterReceiverIfNeeded()
        {
            if (_isRegisteredReceiver)
            {
                return true;
            }

            _receiver = new JalrilorReceiver(this);

            _context.RegisterReceiver(_receiver, new IntentFilter(SCAN_ACTION));
            _isRegisteredReceiver = true;
            return _isRegisteredReceiver;
        }

        /// <summary>
        /// By reflection, each public static string field of ScannerConstantParamKey gives its name
        /// as the preferences key and its value as the scanner parameter. A key never saved reads
        /// as 0, and that 0 is written to the scanner.
        /// </summary>
        public void LoadSettingsFromSharedPreferences()
        {
            var properties = typeof(ScannerConstantParamKey);
            var fields = properties.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            var sharedPrefs = _context.GetSharedPreferences("ScannerSettings", FileCreationMode.Private);

            foreach (var field in fields)
            {
                if (field.FieldType != typeof(string))
                {
                    continue;
                }
                var name = field.Name;
                int defVal = sharedPrefs.GetInt(name, 0);
                _scanManager.SetParameterInt((string)field.GetValue(null), defVal);
            }
        }

        /// <summary>
        /// The reverse of LoadSettingsFromSharedPreferences: each parameter is read with a fallback
        /// of 1 and stored under the field name, and everything is written in one Commit.
        /// </summary>
        public void SaveSettingsToSharedPreferences()
        {
            var properties = typeof(ScannerConstantParamKey);
            var fields = properties.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            var sharedPrefs = _context.GetSharedPreferences("ScannerSettings", FileCreationMode.Private);
            var edit = sharedPrefs.Edit();

            foreach (var field in fields)
            {
                if (field.FieldType != typeof(string))
                {
                    continue;
                }
                var name = field.Name;
                int defVal = _scanManager.GetParameterInt((string)field.GetValue(null), 1);
                edit.PutInt(name, defVal);
            }
            edit.Commit();
        }

        /// <summary>
        /// Parameters are saved before the barcode types are reset and the decode mode is switched,
        /// so the stored values are the current ones rather than the defaults applied next.
        /// </summary>
        private bool TryUnRegisterReceiver()
        {
            if (_receiver != null && _isRegisteredReceiver)
            {
                SaveSettingsToSharedPreferences();
                ToggleDefaultBarcodeTypes(true);
                _scanManager.SetDecodeMode(ScanManager.DecodeMode.HYATTA_ENGINE);
                _context.UnregisterReceiver(_receiver);
                _isRegisteredReceiver = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the same value to a fixed list of parameter names; every caller in this class
        /// passes true.
        /// </summary>
        private void ToggleDefaultBarcodeTypes(bool toggle)
        {
            var toggleValue = toggle ? 1 : 0;
            _scanManager.SetParameterInt("EAN-8_ENABLE", toggleValue);
            _scanManager.SetParameterInt("EAN-8_TRANSMIT_CHECK_DIGIT", toggleValue);
            _scanManager.SetParameterInt("EAN-13_ENABLE", toggleValue);
            _scanManager.SetParameterInt("EAN-13_TRANSMIT_CHECK_DIGIT", toggleValue);
            _scanManager.SetParameterInt("CODE_128_ENABLE", toggleValue);
            _scanManager.SetParameterInt("PDF417_ENABLE", toggleValue);
            _scanManager.SetParameterInt("DATA_MATRIX_ENABLE", toggleValue);
            _scanManager.SetParameterInt("QR_CODE_ENABLE", toggleValue);
            _scanManager.SetParameterInt("CODE_128_ENABLE", toggleValue);
            _scanManager.SetParameterInt("GS1_DATABAR-14_ENABLE", toggleValue);
            _scanManager.SetParameterInt("GS1_DATABAR-14_LIMITED_ENABLE", toggleValue);
            _scanManager.SetParameterInt("GS1_EXPANDED_ENABLE", toggleValue);
            _scanManager.SetParameterInt("GS1_DATABAR-14_LIMITED_ENABLE", toggleValue);
            _scanManager.SetParameterInt("CODE_128_ENABLE", toggleValue);
        }
        #endregion

        #region OS Events
        /// <summary>
        /// Holds the scanner so it can call OnScan, and is created anew each time
        /// RegisterReceiverIfNeeded registers one.
        /// </summary>
        private class JalrilorReceiver : BroadcastReceiver
        {
            /// <summary>
            /// Extra that carries the symbology name which ConvertStringToBarcodeType matches
            /// against.
            /// </summary>
            private const string EXTRA_SCAN_DATA_BARCODE_TYPE = "scandata_symbology";

            private DefaultJalrilorBarcodeScanner _scanner;

            public JalrilorReceiver(DefaultJalrilorBarcodeScanner scanner)
            {
                _scanner = scanner;
            }

            /// <summary>
            /// Because it is registered through Context.RegisterReceiver without a handler, this
            /// runs on the main thread, so OnScan does too.
            /// </summary>
            public override void OnReceive(Context context, Intent intent)
            {
                var barcode = intent.GetStringExtra(EXTRA_SCAN_DATA_BARCODE_VALUE);
                var barcodeTypeFromIntent = intent.GetStringExtra(EXTRA_SCAN_DATA_BARCODE_TYPE);
                _scanner.OnScan(barcode, ConvertStringToBarcodeType(barcode, barcodeTypeFromIntent));
            }
        }
        #endregion
    }
}
