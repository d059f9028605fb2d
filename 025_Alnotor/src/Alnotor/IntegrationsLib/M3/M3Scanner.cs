/*
 * Drives an M3 scanner through the ScanEmul service with Android broadcasts and passes decoded
 * barcodes to the BarcodeScanner base. The constructor registers a barcode receiver, starts the
 * service, sets its output options and picks a control scheme: on the M3UL20F model mainly the
 * hardware scan key is switched, on other models intent output is switched while the key stays on.
 * _isEnabled gates OnIntentReceive, so barcodes arriving while off are dropped. Pause and dispose
 * call TurnOn; resume restores the saved state. InternalConst holds shared actions, extras, codes
 * and type mappings.
 */
extern alias android;
namespace Alnotor.IntegrationsLib.M3
{
    using FormStack = android::Alnotor.CompactForms.FormStack;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Android.Content;
    using Android.Content.PM;
    using Android.Net;
    using Android.OS;
    using Android.Views;
    using Alnotor.Barcoding;
    using Alnotor.Compact.API23Plus.Utils;
    using Alnotor.CompactForms;
    using Alnotor.Warehouse.Compact;
    using Alnotor.Warehouse.Compact.Preferences;

    public class M3Scanner : Alnotor.Barcoding.BarcodeScanner, IIntentReceiverCallback
    {
        /// <summary>
        /// Broadcast actions, extra names, symbology codes, status bits and conversions between
        /// codes, names and BarcodeType; M3MobilePC10IntentScanner reads them too.
        /// </summary>
        public static class InternalConst
        {
            /// <summary>
            /// Read by M3MobilePC10IntentScanner.SetDefaultSupplementalSettings, which sends each
            /// key as a symbology code together with its value.
            /// </summary>
            public static readonly Dictionary<int, int> DefaultSuplimentarySettings = new Dictionary<int, int>
            {
                { 16, 2 }
            };

            /// <summary>
            /// Symbology codes that EnableAllBarcode turns on one by one with value 1, in this
            /// order; the named entries are const, so they can be listed before their declarations.
            /// </summary>
            public static readonly int[] ar =
            {
                Type_Code_39, Type_UPC_A, Type_UPC_E0, Type_EAN_JAN_13, Type_EAN_JAN_8,
                Type_Interleaved_2_5, Type_Codabar, Type_Code_128, Type_Code_93, Type_Code_11,
                Type_MSI_Plessey, Type_Trioptic_Code, 14, Type_PDF417, Type_Data_Matrix,
                Type_GS1_DataBar_Expanded, Type_GS1_DataBar_Limited, Type_Han_Xin, Type_Matrix_2_5, Type_MaxiCode,
                Type_Micro_PDF417, Type_QR_Code, Type_Telepen, MAX_TYPE,
            Type_Aztec_Code, Type_GS1_128
            };

            public const int Type_Aztec_Code = 574;
            public const int Type_Code_39 = 0;
            public const int Type_UPC_A = 1;
            public const int Type_UPC_E0 = 2;
            public const int Type_EAN_JAN_13 = 3;
            public const int Type_EAN_JAN_8 = 4;

            public const int Type_Interleaved_2_5 = 6;
            public const int Type_Codabar = 7;
            public const int Type_Code_128 = 8;
            public const int Type_Code_93 = 9;
            public const int Type_Code_11 = 10;
            public const int Type_MSI_Plessey = 11;
            public const int Type_Trioptic_Code = 13;
            public const int Type_GS1_128 = 47;
            public const int Type_PDF417 = 15;
            public const int Type_Data_Matrix = 292;
            public const int Type_GS1_DataBar_Expanded = 340;
            public const int Type_GS1_DataBar_Limited = 339;
            public const int Type_Han_Xin = 1167;
            public const int Type_Matrix_2_5 = 618;
            public const int Type_MaxiCode = 294;
            public const int Type_Micro_PDF417 = 227;
            public const int Type_QR_Code = 293;
            public const int Type_Telepen = 30;
            public const int MAX_TYPE = 35;

            public const string SCANNER_ACTION_BARCODE = @"com.android.server.scannerservice.broadcast";
            public const string SCANNER_ACTION_ENABLE = @"com.android.server.scannerservice.m3onoff";
            public const string SCANNER_ACTION_IS_ENABLE = @"com.android.server.scannerservice.m3onoff.ison";
            public const string SCANNER_ACTION_STATUS = @"scanemul.action.status";
            public const string SCANNER_ACTION_START = @"android.intent.action.M3SCANNER_BUTTON_DOWN";
            public const string SCANNER_ACTION_CANCEL = @"android.intent.action.M3SCANNER_BUTTON_UP";
            public const string SCANNER_ACTION_SETTING_CHANGE = @"com.android.server.scannerservice.settingchange";
            public const string SCANNER_ACTION_PARAMETER = @"android.intent.action.SCANNER_PARAMETER";
            public const string SCANNER_ACTION_IS_ENABLE_ANSWER = "com.android.server.scannerservice.m3onoff.ison.answer";
            public const string SCANNER_EXTRA_STATUS = @"scanemul.extra.status";
            public const string SCANNER_EXTRA_BARCODE_DATA = @"m3scannerdata";
            public const string SCANNER_EXTRA_BARCODE_CODE_TYPE = @"m3scanner_code_type";
            public const string SCANNER_EXTRA_ENABLE = @"scanneronoff";
            public const string STARTUP_SYSTEM = "com.android.server.startupservice.system";
            public const string STARTUP_SYSTEM_RESPONSE = "com.android.server.startupservice.system.response";
            public const string GET_SERIAL = "get_serial";
            /// <summary>
            /// Status values are single bits (1, 2, 4, 8), so one status extra may combine several;
            /// the PC10 scanner tests them with a bitwise AND.
            /// </summary>
            public const int SCANNER_STATUS_SCANNER_OPEN_FAIL = 1;
            public const int SCANNER_STATUS_SCANNER_CLOSE_FAIL = 2;
            public const int SCANNER_STATUS_SCANNER_OPEN_SUCCESS = 4;
            public const int SCANNER_STATUS_SCANNER_CLOSE_SUCCESS = 8;

            /// <summary>
            /// Exact, case-sensitive match on the code type name the service reports; any other
            /// name, including null, gives UNKNOWN.
            /// </summary>
            public static BarcodeType GetTypeFromString(string codeType)
            {
                switch (codeType)
                {
                    case "EAN-8":
                        return BarcodeType.EAN8;
                    case "EAN-13":
                        return BarcodeType.EAN13;
                    case "EAN-13 + 2 Supplementa":
                        return BarcodeType.EAN13WithAddOn2;
                    case "EAN-13 + 5 Supplementa":
                        return BarcodeType.EAN13WithAddOn5;
                    case "EAN-128":
                        return BarcodeType.Gs1128;
                    case "PDF-417":
                        return BarcodeType.Pdf417;
                    case "DataMatrix":
                        return BarcodeType.DataMatrix;
                    case "QR Code":
                        return BarcodeType.QrCode;
                    case "UPC-A":
                        return BarcodeType.UPCAll;
                    case "UPC-A + 2 Supplementa":
                        return BarcodeType.UPCAllWithAddOn;
                    case "UPC-A + 5 Supplementa":
                        return BarcodeType.UPCAllWithAddOn2;
                    case "Code 39":
                        return BarcodeType.Code39;
                    case "Code 93":
                        return BarcodeType.Code93;
                    case "GS1 DataBar Expanded":
                        return BarcodeType.RSS14Expanded;
                    case "Code 128":
                        return BarcodeType.Code128;
                    default:
                        return BarcodeType.UNKNOWN;
                }
            }

            /// <summary>
            /// Converts a numeric symbology code to BarcodeType; codes with no case, including
            /// Type_EAN_JAN_13 and Type_EAN_JAN_8, give UNKNOWN.
            /// </summary>
            public static BarcodeType GetTypeFromTypeCode(int symbologyCodeType)
            {
                switch (symbologyCodeType)
                {
                    case Type_Aztec_Code:
                        return BarcodeType.Aztec;
                    case Type_Code_39:
                        return BarcodeType.Code39;
                    case Type_Codabar:
                        return BarcodeType.Codabar;
                    case Type_Code_128:
                        return BarcodeType.Code128;
                    case Type_Code_93:
                        return BarcodeType.Code93;
                    case Type_Code_11:
                        return BarcodeType.Code11;
                    case Type_Data_Matrix:
                        return BarcodeType.DataMatrix;
                    case Type_GS1_128:
                        return BarcodeType.Gs1128;
                    case Type_GS1_DataBar_Expanded:
                        return BarcodeType.RSS14Expanded;
                    case Type_GS1_DataBar_Limited:
                        return BarcodeType.RSSLimited;
                    case Type_Han_Xin:
                        return BarcodeType.HanXin;
                    case Type_Interleaved_2_5:
                        return BarcodeType.CODE25;
                    case Type_Matrix_2_5:
                        return BarcodeType.Matrix25;
                    case Type_MaxiCode:
                        return BarcodeType.MaxiCode;
                    case Type_MSI_Plessey:
                        return BarcodeType.MSICode;
                    case Type_Micro_PDF417:
                        return BarcodeType.MicroPdf417;
                    case Type_PDF417:
                        return BarcodeType.Pdf417;
                    case Type_QR_Code:
                        return BarcodeType.QrCode;
                    case Type_Telepen:
                        return BarcodeType.Telepen;
                    case Type_Trioptic_Code:
                        return BarcodeType.TriOptic;
                    case Type_UPC_A:
                        return BarcodeType.UPCAll;
                    case Type_UPC_E0:
                        return BarcodeType.UPCE;
                    default:
                        return BarcodeType.UNKNOWN;
                }
            }

            /// <summary>
            /// Reverse direction, e.g. QrCode gives 293 and EAN13 gives 3; any type without a code,
            /// such as EAN13WithAddOn2, gives -1.
            /// </summary>
            public static int GetSymbologyCodeFromBarcodeType(BarcodeType btype)
            {
                switch (btype)
                {
                    case BarcodeType.Aztec:
                        return Type_Aztec_Code;
                    case BarcodeType.Code39:
                        return Type_Code_39;
                    case BarcodeType.Codabar:
                        return Type_Codabar;
                    case BarcodeType.Code128:
                        return Type_Code_128;
                    case BarcodeType.Code93:
                        return Type_Code_93;
                    case BarcodeType.Code11:
                        return Type_Code_11;
                    case BarcodeType.DataMatrix:
                        return Type_Data_Matrix;
                    case BarcodeType.EAN8:
                        return Type_EAN_JAN_8;
                    case BarcodeType.EAN13:
                        return Type_EAN_JAN_13;
                    case BarcodeType.Gs1128:
                        return Type_GS1_128;
                    case BarcodeType.RSS14Expanded:
                        return Type_GS1_DataBar_Expanded;
                    case BarcodeType.RSSLimited:
                        return Type_GS1_DataBar_Limited;
                    case BarcodeType.HanXin:
                        return Type_Han_Xin;
                    case BarcodeType.CODE25:
                        return Type_Interleaved_2_5;
                    case BarcodeType.Matrix25:
                        return Type_Matrix_2_5;
                    case BarcodeType.MaxiCode:
                        return Type_MaxiCode;
                    case BarcodeType.MSICode:
                        return Type_MSI_Plessey;
                    case BarcodeType.MicroPdf417:
                        return Type_Micro_PDF417;
                    case BarcodeType.Pdf417:
                        return Type_PDF417;
                    case BarcodeType.QrCode:
                        return Type_QR_Code;
                    case BarcodeType.Telepen:
                        return Type_Telepen;
                    case BarcodeType.TriOptic:
                        return Type_Trioptic_Code;
                    case BarcodeType.UPCAll:
                        return Type_UPC_A;
                    case BarcodeType.UPCE:
                        return Type_UPC_E0;
                    default:
                        return -1;
                }
            }
        }

        private readonly IntentReceiver _receiver;
        private readonly Context _context;

        private bool _isEnabled;
        /// <summary>
        /// Set once in the constructor by an exact Build.Model comparison; selects the control
        /// scheme used by the on/off and lifecycle methods.
        /// </summary>
        private bool isUL20F;

        /// <summary>
        /// State recorded by SaveState; SavedLastState marks that a save happened and, once true,
        /// stays true.
        /// </summary>
        private bool SavedStateOn;

        private bool SavedLastState;

        /// <summary>
        /// Mirrors the last value sent by IntentScanActionEnable: true only after a 1.
        /// </summary>
        private bool scannerActionEnable;
        /// <summary>
        /// Set on M3UL20F when the scan key is pressed while enabled; cleared when a barcode
        /// arrives or when TurnOffInternal sends intent output off.
        /// </summary>
        internal bool scanKeyDown;
        private ManualResetEvent encodingSettingMRE;
        private bool alreadyRegistered;
        /// <summary>
        /// Key code that OnGlobalKeyDown treats as the scan key.
        /// </summary>
        private Keycode scanKeyCode = Keycode.ThumbsUp;
        private object encodingAllowed = new object();
        private string waitFor = string.Empty;

        public M3Scanner(Context context)
        {
            _context = context;
            encodingSettingMRE = new ManualResetEvent(false);
            _receiver = new IntentReceiver(this);
            // isUL20F is still false during this call, so RegisterReceiver sends no intent-output
            // request here; the model branch below does that.
            RegisterReceiver();

            // InitScanner can block for up to 30 seconds while it waits for the ScanEmul service
            // to start.
            InitScanner();

            isUL20F = Build.Model == "M3UL20F";
            if (isUL20F)
            {
                // M3UL20F: intent output on, hardware key press off until TurnOnInternal enables
                // it.
                IntentScanActionEnable(1);
                ScanButtonEnable(false);
                scannerActionEnable = true;
                return;
            }

            // Other models: key press stays on and intent output is off until TurnOnInternal turns
            // it on. _isEnabled starts false, so no scan is reported before that.
            IntentScanActionEnable(0);
            ScanButtonEnable(true);
        }

        public override bool IsTurnedOn => _isEnabled;

        protected override void OnPause()
        {
            base.OnPause();
            // SaveState records the current state and then calls TurnOn, all before the receiver
            // is removed.
            SaveState();
            UnRegisterReceiver();
        }

        protected override void OnResume()
        {
            base.OnResume();
            RegisterReceiver();
            // ResumeState puts back the saved on/off state; the M3UL20F block then resends intent
            // output on and sets key press to match _isEnabled.
            ResumeState();

            if (isUL20F)
            {
                IntentScanActionEnable(1);
                if (_isEnabled)
                {
                    ScanButtonEnable(true);
                }
                else
                {
                    ScanButtonEnable(false);
                }
            }
        }

        private void SaveState()
        {
            SavedStateOn = IsTurnedOn;
            SavedLastState = true;
            TurnOn();
        }

        private void ResumeState()
        {
            // Nothing has been saved before the first SaveState, so the current state is kept.
            if (!SavedLastState)
            {
                return;
            }

            if (SavedStateOn)
            {
                TurnOn();
            }
            else
            {
                TurnOff();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Calls TurnOn before unregistering, as SaveState does on pause.
            TurnOn();
            UnRegisterReceiver();

            base.Dispose(disposing);
        }

        protected override void TurnOnInternal()
        {
            if (!_isEnabled)
            {
                // M3UL20F switches the hardware key; intent output is re-sent only when the last
                // request sent was off.
                if (isUL20F)
                {
                    if (!scannerActionEnable)
                    {
                        IntentScanActionEnable(1);
                    }

                    ScanButtonEnable(true);
                }
                else
                {
                    IntentScanActionEnable(1);
                }

                _isEnabled = true;
            }
        }

        protected override void TurnOffInternal()
        {
            if (_isEnabled)
            {
                if (isUL20F)
                {
                    // A pressed scan key marks a scan in progress; intent output is then sent off,
                    // and because scannerActionEnable becomes false the next TurnOnInternal sends
                    // it on again.
                    if (scanKeyDown)
                    {
                        IntentScanActionEnable(0);
                        scanKeyDown = false;
                    }

                    ScanButtonEnable(false);
                }
                else
                {
                    IntentScanActionEnable(0);
                }

                _isEnabled = false;
            }
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // Records scan key presses only on M3UL20F while enabled; every key event still goes
            // to the base handler.
            if (_isEnabled)
            {
                if (isUL20F)
                {
                    if (e.KeyCode == scanKeyCode)
                    {
                        scanKeyDown = true;
                    }
                }
            }

            base.OnGlobalKeyDown(sender, e);
        }

        public void OnBarcode(string barcode, string type)
        {
            // TurnOffAfterSuccessScan runs first on every call, before the data is trimmed or
            // reported.
            TurnOffAfterSuccessScan();

            if (!string.IsNullOrEmpty(barcode))
            {
                barcode = barcode.TrimEnd(new char[] { '\r', '\n', ' ' });
            }

            // Every barcode is reported as BarcodeType.UNKNOWN, whatever type name the intent
            // carried.
            OnScan(barcode, BarcodeType.UNKNOWN, true);
        }

        private BarcodeType Barcode2BarcodeType(string value)
        {
            if (value == "EAN-128")
            {
                return BarcodeType.Gs1128;
            }

            return BarcodeType.UNKNOWN;
        }

        #region IPreferences

        public override void ShowSettings()
        {
            // Settings are not changed from here; the message points the user to the ScanEmul app.
            MessageBox.Show(AppPreferencesActivity.TheActivity, LR.Get("To configure scanner, use ScanEmul app."),
                LR.Get("Barcode reader settings"));
        }

        #endregion

        #region Receiver register / unregister

        private void DeregisterRecevier()
        {
            _context.UnregisterReceiver(_receiver);
        }

        private void TheActivity_OnActivityResultEvent(object sender, ActivityResultEventArgs e)
        {
            // Re-registers after an activity result; the alreadyRegistered guard makes this a
            // no-op while still registered.
            RegisterReceiver();
        }

        private void RegisterReceiver()
        {
            if (alreadyRegistered)
            {
                return;
            }

            // Only barcode broadcasts are subscribed, so OnIntentReceive sees no other action.
            var filter = new IntentFilter();
            filter.AddAction(InternalConst.SCANNER_ACTION_BARCODE);
            _context.SafeRegisterReceiver(_receiver, filter, true);
            alreadyRegistered = true;

            // On M3UL20F intent output is re-sent on each fresh registration, for example from
            // OnResume.
            if (isUL20F)
            {
                IntentScanActionEnable(1);
            }
        }

        private void UnRegisterReceiver()
        {
            // No-op unless registered, so OnPause and Dispose can both call it.
            if (!alreadyRegistered)
            {
                return;
            }

            var filter = new IntentFilter();
            filter.AddAction(InternalConst.SCANNER_ACTION_BARCODE);
            _context.UnregisterReceiver(_receiver);
            alreadyRegistered = false;
        }
        #endregion

        #region Settings

        public override bool ShowScanButton => false;

        private void IntentScanActionEnable(int i)
        {
            // Extra value 1 turns intent output on and 0 turns it off; scannerActionEnable records
            // which was sent.
            var intent = new Intent(InternalConst.SCANNER_ACTION_ENABLE, null);
            intent.PutExtra(InternalConst.SCANNER_EXTRA_ENABLE, i);
            _context.SendBroadcast(intent);
            scannerActionEnable = i == 1;
        }

        /// <summary>
        /// Sent as an ordered broadcast with setting key_press and key_press_value 1 or 0.
        /// </summary>
        public void ScanButtonEnable(bool enable)
        {
            var intent = new Intent(InternalConst.SCANNER_ACTION_SETTING_CHANGE);
            intent.PutExtra("setting", "key_press");
            intent.PutExtra("key_press_value", enable ? 1 : 0);
            _context.SendOrderedBroadcast(intent, null);
        }

        private void ScannerActionCancel()
        {
            var intent = new Intent(InternalConst.SCANNER_ACTION_START, null);
            _context.SendOrderedBroadcast(intent, null);
        }

        private void InitScanner()
        {
            try
            {
                var pkg = "net.m3mobile.app.scanemul";
                var serviceName = "net.m3mobile.app.scanemul.StartService";
                // Looks for the StartService entry in the ScanEmul package; if the package is
                // missing, GetPackageInfo throws, the catch below logs it and no settings are
                // sent.
                var sInfo = FormStack.OwnerForm.PackageManager.GetPackageInfo(pkg, PackageInfoFlags.Services).Services?.FirstOrDefault(s => s.Name.Equals(serviceName));
                if (sInfo != null)
                {
                    var name = new ComponentName(pkg, serviceName);
                    Intent i = new Intent();
                    i.SetComponent(name);
                    DateTime start = DateTime.Now;
                    // Retries every 500 ms until Android returns a component name; after 30000 ms,
                    // about 60 attempts, it logs a timeout and returns without sending the
                    // settings.
                    while (FormStack.OwnerForm.StartForegroundService(i) == null)
                    {
                        if ((DateTime.Now - start).TotalMilliseconds > 30000)
                        {
                            Log.Write(LR.GetLog("Timeout of service startup ScanEmul"), Log.LogType.Unknown);
                            return;
                        }

                        Thread.Sleep(500);
                    }
                }

                // Reached when the service started or was not listed; UpdateSetting("end_char", 6)
                // sends setting end_char with end_char_value 6.
                UpdateSetting("end_char", 6);
                UpdateSetting("output_mode", 2);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        private void UpdateSetting(string name, int value)
        {
            // The value extra name is the setting name plus "_value", e.g. "output_mode" becomes
            // "output_mode_value".
            UpdateSetting(name, name + "_value", value);
        }

        private void UpdateSetting(string name, string settingName, int value)
        {
            var intent = new Intent(InternalConst.SCANNER_ACTION_SETTING_CHANGE);
            intent.PutExtra("setting", name);
            intent.PutExtra(settingName, value);
            _context.SendOrderedBroadcast(intent, null);
        }

        #endregion

        public void OnIntentReceive(Context context, Intent intent)
        {
            // Barcodes received while disabled are dropped, not queued.
            if (!_isEnabled)
            {
                return;
            }

            if (intent.Action.Equals(InternalConst.SCANNER_ACTION_BARCODE))
            {
                var barcode = intent.GetStringExtra(InternalConst.SCANNER_EXTRA_BARCODE_DATA);
                var codeType = intent.GetStringExtra(InternalConst.SCANNER_EXTRA_BARCODE_CODE_TYPE);
                if (!string.IsNullOrEmpty(barcode))
                {
                    // A delivered barcode ends the key-press scan, so a later TurnOffInternal does
                    // not send intent output off for it.
                    scanKeyDown = false;
                    OnBarcode(barcode, codeType);
                }
                else
                {
                    var Symbology = intent.Extras.GetInt("symbology", -1);
                    var Value = intent.Extras.GetInt("value", -1);
                }
            }
        }
    }
}
