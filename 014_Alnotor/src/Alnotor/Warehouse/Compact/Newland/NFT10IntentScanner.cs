/*
 * Drives a scan engine entirely through Android broadcasts: settings go out as ACTION_BAR_SCANCFG
 * and per-symbology config intents, and decoded results come back as nlscan.action.SCANNER_RESULT
 * intents caught by a nested receiver. The constructor registers that receiver and powers the
 * engine. On the app's first run, as recorded in shared preferences, it also enables default
 * symbologies and a scan mode. Turning the scanner on or off switches the hardware trigger
 * buttons, not power. Pause and resume save and restore that state. Results are filtered to
 * successful, non-empty reads, and their type code is mapped to BarcodeType before OnScan.
 */
using Android.Content;
using Android.Preferences;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact.Newland;
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Newland
{
    public class NFT10IntentScanner : BarcodeScanner
    {
        /// <summary>
        /// These are the keys of int extras on ACTION_BAR_SCANCFG broadcasts. For example, the
        /// power key carries 1 or 0.
        /// </summary>
        public const string barcodeConfigExtraPower = "EXTRA_SCAN_POWER";
        public const string barcodeConfigExtraScanAutoEnter = "EXTRA_SCAN_AUTOENT";
        public const string barcodeConfigExtraScanInterval = "EXTRA_SCAN_INTERVAL";
        public const string barcodeConfigExtraScanLed = "EXTRA_SCAN_NOTY_LED";
        public const string barcodeConfigExtraScanMode = "EXTRA_SCAN_MODE";
        public const string barcodeConfigExtraScanSound = "EXTRA_SCAN_NOTY_SND";
        public const string barcodeConfigExtraTriggerMode = "EXTRA_TRIG_MODE";
        public const string barcodeConfigIntent = "ACTION_BAR_SCANCFG";
        /// <summary>
        /// This is the action the receiver is registered for. SCAN_STATE, SCAN_BARCODE1 and
        /// SCAN_BARCODE_TYPE are read from it.
        /// </summary>
        public const string barcodeReadIntent = "nlscan.action.SCANNER_RESULT";
        public const string barcodeReadIntentExtraBarcode = "SCAN_BARCODE1";
        /// <summary>
        /// Used as the action of per-symbology config broadcasts, which carry CODE_ID, PROPERTY and
        /// VALUE string extras.
        /// </summary>
        public const string barcodeReadIntentExtraBARCODE_CFG = "ACTION_BARCODE_CFG";
        public const string barcodeReadIntentExtraBarcodeType = "SCAN_BARCODE_TYPE";
        public const string barcodeReadIntentExtraState = "SCAN_STATE";

        /// <summary>
        /// ToggleAllBarcodeTypes walks these names and sends one broadcast per entry in list order.
        /// Names listed twice, such as RSS and QR, are sent twice.
        /// </summary>
        private List<string> allBarcode = new List<string>
        {
            "PDF417",
            "EAN8",
            "EAN13",
            "CODE128",
            "UCCEAN128",
            "QR",
            "DM",
            "RSS",
            "AIM128",
            "ISSN",
            "ISBN",
            "UPCE",
            "UPCA",
            "ITF",
            "ITF6",
            "ITF14",
            "MATRIX25",
            "IND25",
            "STD25",
            "CODE39",
            "CODABAR",
            "CODE93",
            "CODE11",
            "PLSY",
            "MSIPLSY",
            "RSS",
            "PDF417",
            "QR",
            "DM",
            "CSC",
            "AZTEC",
            "MICROPDF",
            "MICROQR",
            "COMPOSITE",
            "MAXICODE",
            "DOTCODE",
            "CODABAR",
            "CODE49",
            "CODE16K"
        };

        /// <summary>
        /// The eight symbologies that TurnOnDefaultBarcodeTypes enables on first run.
        /// </summary>
        private List<string> defaultBarcode = new List<string>
        {
            "PDF417",
            "EAN8",
            "EAN13",
            "CODE128",
            "UCCEAN128",
            "QR",
            "DM",
            "RSS"
        };

        private Context context;
        /// <summary>
        /// Set only by TurnOnInternal and TurnOffInternal. OnPause and Dispose leave it unchanged.
        /// </summary>
        private bool isTurnedOn;
        private CommonNewlandIntentReceiver receiver;
        /// <summary>
        /// OnPause captures IsTurnedOn here so that OnResume can restore the same trigger state.
        /// </summary>
        private bool savedStateTurnedOn;

        public NFT10IntentScanner(Context context)
        {
            this.context = context;

            RegisterReceiver();
            ToggleScan(true);

            // The flag lives in the app's default shared preferences, so these broadcasts are sent
            // once per install, not once per instance. The flag is written before the config
            // broadcasts go out.
            if (IsFirstRun())
            {
                SetFirstRun();
                TurnOnDefaultBarcodeTypes();
                StartConfig();
            }
        }

        public override bool IsTurnedOn => isTurnedOn;

        /// <summary>
        /// Sends one Enable=1 broadcast per default type. For EAN13 the same intent object is sent
        /// again with PROPERTY replaced, first by Digit2 and then by Digit5. A first run therefore
        /// sends 8 + 2 = 10 broadcasts.
        /// </summary>
        void TurnOnDefaultBarcodeTypes()
        {
            foreach (var type in defaultBarcode)
            {
                var intent = new Intent(barcodeReadIntentExtraBARCODE_CFG);
                intent.PutExtra("CODE_ID", type);
                intent.PutExtra("PROPERTY", "Enable");
                intent.PutExtra("VALUE", "1");

                context.SendBroadcast(intent);

                if (type == "EAN13")
                {
                    intent.PutExtra("CODE_ID", type);
                    intent.PutExtra("PROPERTY", "Digit2");
                    intent.PutExtra("VALUE", "1");

                    context.SendBroadcast(intent);

                    intent.PutExtra("CODE_ID", type);
                    intent.PutExtra("PROPERTY", "Digit5");
                    intent.PutExtra("VALUE", "1");

                    context.SendBroadcast(intent);
                }
            }
        }

        /// <summary>
        /// Disables the trigger buttons but keeps isTurnedOn, so IsTurnedOn still reports the value
        /// from before the pause.
        /// </summary>
        protected override void OnPause()
        {
            savedStateTurnedOn = IsTurnedOn;
            ToggleButtonScaner(false);
        }

        /// <summary>
        /// Routing through TurnOnInternal or TurnOffInternal brings both the buttons and isTurnedOn
        /// to the saved state. A resume without an earlier pause reads false and turns the buttons
        /// off.
        /// </summary>
        protected override void OnResume()
        {
            if (savedStateTurnedOn)
            {
                TurnOnInternal();
            }
            else
            {
                TurnOffInternal();
            }
        }

        /// <summary>
        /// Trigger buttons are switched back on when disposed, so the device buttons work again
        /// outside the app. The receiver is unregistered here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Deinitialize();

            // With the null check, a second Dispose skips unregistering, but Deinitialize still
            // sends its broadcast again.
            if (receiver != null)
            {
                context.UnregisterReceiver(receiver);
                receiver = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the three trigger buttons are switched, through ToggleButtonScaner. Engine power
        /// set by ToggleScan is left unchanged. The broadcast is sent even when the flag already
        /// holds the requested value.
        /// </summary>
        protected override void TurnOffInternal()
        {
            ToggleButtonScaner(false);
            isTurnedOn = false;
        }

        protected override void TurnOnInternal()
        {
            ToggleButtonScaner(true);
            isTurnedOn = true;
        }

        public override void ShowSettings()
        {
            // The engine is powered on before the vendor settings activity opens.
            ToggleScan(true);

            Intent newLandScanSetupIntent = new Intent();
            newLandScanSetupIntent.SetClassName("com.nlscan.android.scansettings", "com.nlscan.android.scansettings.MainActivity");
            // Android requires NewTask when StartActivity is called from a context that is not an
            // Activity.
            newLandScanSetupIntent.SetFlags(ActivityFlags.NewTask);

            context.StartActivity(newLandScanSetupIntent);
        }

        /// <summary>
        /// Gives the CODE_ID name for config broadcasts. All four Rs variants map to RSS, so
        /// toggling any one of them switches the whole family. An unmapped type gives UNKNOWN,
        /// which is sent unchanged.
        /// </summary>
        private string ConvertBarcodeToIntentType(BarcodeType barcodeType)
        {
            switch (barcodeType)
            {
                case BarcodeType.Code128:
                    return "CODE128";
                case BarcodeType.UccEan128:
                    return "UCCEAN128";
                case BarcodeType.Isbn:
                    return "ISBN";
                case BarcodeType.Ean8:
                    return "EAN8";
                case BarcodeType.Ean13:
                    return "EAN13";
                case BarcodeType.Upc_E:
                    return "UPCE";
                case BarcodeType.Upc_A:
                    return "UPCA";
                case BarcodeType.Code39:
                    return "CODE39";
                case BarcodeType.Code93:
                    return "CODE93";
                case BarcodeType.Codabar:
                    return "CODABAR";
                case BarcodeType.Signature:
                    return "CSC";
                case BarcodeType.Itf:
                    return "ITF";
                case BarcodeType.IndustrialM25:
                    return "IND25";
                case BarcodeType.Matrix25:
                    return "MATRIX25";
                case BarcodeType.Code11:
                    return "CODE11";
                case BarcodeType.Plessey:
                    return "PLSY";
                case BarcodeType.RsExpanded:
                    return "RSS";
                case BarcodeType.RsLimited:
                    return "RSS";
                case BarcodeType.RsOmni:
                    return "RSS";
                case BarcodeType.RsStacked:
                    return "RSS";
                case BarcodeType.Pdf417:
                    return "PDF417";
                case BarcodeType.MicroPdf:
                    return "MICROPDF";
                case BarcodeType.QrCode:
                    return "QR";
                case BarcodeType.MicroQr:
                    return "MICROQR";
                case BarcodeType.Aztec:
                    return "AZTEC";
                case BarcodeType.DataMatrix:
                    return "DM";
                case BarcodeType.Code49:
                    return "CODE49";
                default:
                    return "UNKNOWN";
            }
        }

        /// <summary>
        /// Maps the SCAN_BARCODE_TYPE int to BarcodeType. Several codes share a result: 8, 11 and
        /// 12 all give Ean13, and 3, 4 and 5 give UccEan128. Any unlisted code, including the -1
        /// used when the extra is absent, becomes (BarcodeType)(-1).
        /// </summary>
        private BarcodeType ConvertIntentToBarcodeType(int value)
        {
            switch (value)
            {
                case 2: //CODE_128
                    return BarcodeType.Code128;
                case 4: //GS1_128
                    return BarcodeType.UccEan128;
                case 5: //GS1_14
                    return BarcodeType.UccEan128;
                case 3: //UM_128
                    return BarcodeType.UccEan128;
                case 6: //ISBN
                    return BarcodeType.Isbn;
                case 7: //EAN8
                    return BarcodeType.Ean8;
                case 8: //EAN13
                case 11: //UPC_E1
                case 12: //issn
                    return BarcodeType.Ean13;
                case 9: //UPC_E0
                    return BarcodeType.Upc_E;
                case 10: //UPC_A
                    return BarcodeType.Upc_A;
                case 13: //CODE39
                    return BarcodeType.Code39;
                case 14:  //CODE93
                    return BarcodeType.Code93;
                case 16: //CODABAR 
                    return BarcodeType.Codabar;
                case 22: //CSC
                    return BarcodeType.Signature;
                case 23:  //I2of5
                    return BarcodeType.Itf;
                case 25: //INVERTED_25
                    return BarcodeType.IndustrialM25;
                case 24: //Matrix 25
                    return BarcodeType.Matrix25;
                case 27: //Code 11
                    return BarcodeType.Code11;
                case 28: //PLSY
                    return BarcodeType.Plessey;
                case 30: //COMPOSITE_RSS14
                    return BarcodeType.RsExpanded;
                case 31: //COMPOSITE_TRUNCATED_RSS
                    return BarcodeType.RsLimited;
                case 32: //COMPOSITE_STACKED_RSS
                    return BarcodeType.RsOmni;
                case 33: //COMPOSITE_6330
                    return BarcodeType.Composite;
                case 35: //UPC_A_GS1_128
                    return BarcodeType.UpcAGs1128;
                case 37: //UPC_Ean
                case 38: //UPC_Ean
                    return BarcodeType.UpcEan;
                case 39: //STD39
                    return BarcodeType.Code49;
                case 43: //STACKED_RSS12
                    return BarcodeType.RsStacked;
                case 256: //PDF417
                    return BarcodeType.Pdf417;
                case 257: //MICROPDF
                    return BarcodeType.MicroPdf;
                case 258: //QR
                    return BarcodeType.QrCode;
                case 259: //MICROQR
                    return BarcodeType.MicroQr;
                case 260: //AZTEC
                    return BarcodeType.Aztec;
                case 261: //DM
                    return BarcodeType.DataMatrix;
                case 262: //MAXICODE
                    return BarcodeType.Maxicode;
                case 268: //GM
                    return BarcodeType.Gm;
                case 269: //KP Code 
                    return BarcodeType.KpCode;
                case 270: //Han Xin Code 
                    return BarcodeType.HanXin;
                case 512: //WWJP
                    return BarcodeType.JapanPostal;
                case 515: //IMP
                    return BarcodeType.Imp;
                case 516: //POST_CODE
                    return BarcodeType.Bpo;
                default:
                    return (BarcodeType)(-1);
            }
        }

        void Deinitialize()
        {
            ToggleButtonScaner(true);
        }

        bool IsFirstRun()
        {
            // The flag is stored as the string "true" or "false". A missing key defaults to
            // "true", so a fresh install counts as a first run.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString("firstrun", "true") == "true";
        }

        void SetFirstRun()
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString("firstrun", "false").Apply();
        }

        /// <summary>
        /// A scan is produced only when SCAN_STATE is exactly "ok" and SCAN_BARCODE1 is non-empty.
        /// Any other state, and any empty barcode, is dropped without notice.
        /// </summary>
        void OnIntentBarcode(Intent intent)
        {
            if (intent.HasExtra(barcodeReadIntentExtraState))
            {
                var state = intent.GetStringExtra(barcodeReadIntentExtraState);

                try
                {
                    if (!String.IsNullOrEmpty(state))
                    {
                        if (state == "ok")
                        {
                            if (intent.HasExtra(barcodeReadIntentExtraBarcode))
                            {
                                var barcode = intent.GetStringExtra(barcodeReadIntentExtraBarcode);

                                if (!String.IsNullOrEmpty(barcode))
                                {
                                    // The value stays -1 when SCAN_BARCODE_TYPE is missing, which
                                    // leads to the default branch of ConvertIntentToBarcodeType.
                                    int intentType = -1;

                                    if (intent.HasExtra(barcodeReadIntentExtraBarcodeType))
                                    {
                                        intentType = intent.GetIntExtra(barcodeReadIntentExtraBarcodeType, -1);
                                    }

                                    // TurnOffAfterSuccessScan runs before the scan is delivered
                                    // through OnScan.
                                    TurnOffAfterSuccessScan();
                                    OnScan(barcode, ConvertIntentToBarcodeType(intentType));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from conversion or OnScan are logged by message only and are not
                    // rethrown, so the receiver's own catch never sees them.
                    Log.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Registration of broadcast listener
        /// </summary>
        void RegisterReceiver()
        {
            receiver = new CommonNewlandIntentReceiver(this);
            // Registered on the constructor's context, and Dispose unregisters on that same
            // context.
            context.RegisterReceiver(receiver, new IntentFilter(barcodeReadIntent));
        }

        /// <summary>
        /// Powers the engine, then sends scan mode 3, auto-enter 0 and trigger mode 2 as int extras
        /// in one ACTION_BAR_SCANCFG broadcast.
        /// </summary>
        void StartConfig()
        {
            ToggleScan(true);

            Intent intent = new Intent(barcodeConfigIntent);
            intent.GetBundleExtra("CODE_ID");
            intent.PutExtra(barcodeConfigExtraScanMode, 3);
            intent.PutExtra(barcodeConfigExtraScanAutoEnter, 0);
            intent.PutExtra(barcodeConfigExtraTriggerMode, 2);
            context.SendBroadcast(intent);
        }

        void StopScan()
        {
            // The stop action is sent with no extras.
            Intent intent = new Intent("nlscan.action.STOP_SCAN");
            context.SendBroadcast(intent);
        }

        /// <summary>
        /// Sets every name in allBarcode to VALUE 1 or 0, with a separate broadcast for each.
        /// </summary>
        void ToggleAllBarcodeTypes(bool enable)
        {
            foreach (var type in allBarcode)
            {
                var intent = new Intent(barcodeReadIntentExtraBARCODE_CFG);
                intent.PutExtra("CODE_ID", type);
                intent.PutExtra("PROPERTY", "Enable");
                intent.PutExtra("VALUE", enable ? "1" : "0");

                context.SendBroadcast(intent);
            }
        }

        void ToggleBarcodeTypes(bool enable, BarcodeType barcodeType)
        {
            // An unmapped type sends CODE_ID UNKNOWN.
            var type = ConvertBarcodeToIntentType(barcodeType);

            var intent = new Intent(barcodeReadIntentExtraBARCODE_CFG);
            intent.PutExtra("CODE_ID", type);
            intent.PutExtra("PROPERTY", "Enable");
            intent.PutExtra("VALUE", enable ? "1" : "0");

            context.SendBroadcast(intent);
        }

        /// <summary>
        /// The same 1 or 0 goes to the left, right and main trigger extras, so the three buttons
        /// are always switched together.
        /// </summary>
        void ToggleButtonScaner(bool enable)
        {
            Intent intent = new Intent(barcodeConfigIntent);
            intent.PutExtra("TRIGGER_MODE_LEFT", enable ? 1 : 0);
            intent.PutExtra("TRIGGER_MODE_RIGHT", enable ? 1 : 0);
            intent.PutExtra("TRIGGER_MODE_MAIN", enable ? 1 : 0);
            context.SendBroadcast(intent);
        }

        /// <summary>
        /// Sets only the power extra: 1 for on, 0 for off.
        /// </summary>
        void ToggleScan(bool enable)
        {
            Intent intent = new Intent(barcodeConfigIntent);
            intent.PutExtra(barcodeConfigExtraPower, enable ? 1 : 0);
            context.SendBroadcast(intent);
        }

        /// <summary>
        /// Passes Android result broadcasts on to the scanner. It holds the scanner through a
        /// WeakReference, so being registered does not keep the scanner alive. Once the scanner is
        /// collected, broadcasts are ignored.
        /// </summary>
        class CommonNewlandIntentReceiver : BroadcastReceiver
        {
            WeakReference<NFT10IntentScanner> scanner;

            public CommonNewlandIntentReceiver(NFT10IntentScanner scanner)
            {
                this.scanner = new WeakReference<NFT10IntentScanner>(scanner);
            }

            public override void OnReceive(Context context, Intent intent)
            {
                NFT10IntentScanner nfT10IntentScanner = null;

                // Exceptions that escape OnIntentBarcode are logged here instead of propagating
                // out of OnReceive.
                if (this.scanner != null && this.scanner.TryGetTarget(out nfT10IntentScanner))
                {
                    try
                    {
                        nfT10IntentScanner.OnIntentBarcode(intent);
                    }
                    catch (Exception e)
                    {
                        Log.Write("Error getting barcode", e);
                    }
                }
            }
        }
    }
}
