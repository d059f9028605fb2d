/*
 * Drives a Unitech scan service entirely through Android broadcasts and a settings file on
 * external storage. Construction registers a receiver for scan results, opens the service,
 * snapshots the service's settings file, copies a model-specific key map to /sdcard, turns
 * scan-to-key off, runs one-time setup, then asks the service to reload the file. Symbologies are
 * switched by rewriting "parameter,flag" lines in USISETTING.CFG and broadcasting a load request,
 * with a per-symbology intent as the fallback when the file or storage is unavailable. Scans start
 * and stop on the hardware key only while TurnOn has set the scan flag, and results come back
 * through ScannerResultReceiver, which maps the reported type and forwards it to OnScan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Handler = Android.OS.Handler;

namespace Alnotor.Compact.Hardware.UnitechElectronics
{
    /// <summary>
    /// Default imager scanner for Unitech devices.
    /// </summary>
    public class UnitechDefaultScanner : BarcodeScanner
    {
        // scanService command key
        private const string KEY_TRIGGER_SOFTWARE_SCAN = "unitech.scanservice.software_scankey";
        /// <summary>
        /// The receiver listens on the data and datatype actions. The KEY_SCAN_DATA and
        /// KEY_SCAN_DATATYPE constants below carry the same two action strings.
        /// </summary>
        private const string KEY_RECEIVE_SCANNED_DATA = "unitech.scanservice.data";
        private const string KEY_RECEIVE_SYMBOLOGY_DATA = "unitech.scanservice.datatype";
        private const string KEY_CLOSE_SCAN_SERVICE = "unitech.scanservice.close";
        private const string KEY_ENABLE_SCAN_SERVICE = "unitech.scanservice.start";
        private const string KEY_SCAN_DATATYPE = "unitech.scanservice.datatype";
        private const string KEY_SCAN_DATA = "unitech.scanservice.data";
        private const string KEY_SCANSERVICE_SETTING = "unitech.scanservice.setting";
        private const string KEY_SCANSERVICE_DISABLE_ALL = "unitech.scanservice.disable_all";
        private const string KEY_SET_VIBRATION = "unitech.scanservice.vibration";
        private const string KEY_SET_SOUND = "unitech.scanservice.sound";
        private const string KEY_SET_SCAN2KEY = "unitech.scanservice.scan2key_setting";
        private const string KEY_SAVE_SCANNER_SETTINGS = "unitech.scanservice.save_setting";
        private const string KEY_LOAD_SCANNER_SETTINGS = "unitech.scanservice.load_setting";
        /// <summary>
        /// Bare file name only. Every read and write in this class goes through the full path held
        /// in _pathToFileSettings.
        /// </summary>
        private const string KEY_FILE_NAME_FOR_SCANNER_SETTINGS = "USISETTING.CFG";

        /// <summary>
        /// Shown by ShowFirstRunMessage when storage is writable, which is the branch in which
        /// CreateSettingsForKeys tries to copy a key map to /sdcard for import.
        /// </summary>
        private const string _messageAboutReassigningKeys =
            "Make sure that you have the scan buttons configured correctly. To do this, go to the application -KeyRemap-, enable -Enable Key Remap-, click on the three dots in the upper right corner, click on import. After these actions, the device will be ready for use.";
        /// <summary>
        /// Shown instead of the import text when storage is not writable and the model string is
        /// exactly "EA520".
        /// </summary>
        private const string _messageAboutReassigningKeysManuallyEA520 =
            "Make sure that you have the scan buttons configured correctly. To do this, go to the application -KeyRemap-, enable -Enable Key Remap-, click on SCAN_LEFT and in Action field remap to key -UNKNOWN (0)-. Do the same with SCAN_RIGHT.";
        /// <summary>
        /// Shown when storage is not writable and the model string is exactly "HT330". Other models
        /// in that case get no message.
        /// </summary>
        private const string _messageAboutReassigningKeysManuallyHT330 =
            "Make sure that you have the scan buttons configured correctly. To do this, go to the application -KeyRemap-, enable -Enable Key Remap-, click on SCAN_KEY and in Action field remap to key -UNKNOWN (0)-.";

        private readonly Context _context;
        private BroadcastReceiver _scanReceiver;
        /// <summary>
        /// Set after the start broadcast and cleared by CloseScanService, so the start request is
        /// sent at most once per open/close cycle.
        /// </summary>
        private bool _scanServerIsOpen;
        /// <summary>
        /// Starts false, so nothing is scanned until TurnOnInternal runs. It gates StartScan and
        /// StopScan and is what IsTurnedOn reports.
        /// </summary>
        private bool _canScan;
        /// <summary>
        /// Probed once in the constructor. Every file edit, snapshot and save/load broadcast path
        /// checks it.
        /// </summary>
        private readonly bool _sdcardAccessible;
        private readonly string _pathToFileSettings = "/sdcard/USISETTING.CFG";
        /// <summary>
        /// Full text of the settings file as captured by ReadDefaultScanServiceSettings. It stays
        /// null until a read finds the file, and EnableDefaultBarcodeTypes writes it back.
        /// </summary>
        private string _defaultScanServiceSettings;

        /// <summary>
        /// Parameter number per symbology, matched at the start of a settings-file line as
        /// "number,0" or "number,1". ToggleBarcodeTypeViaFile acts only on types that have an entry
        /// here. A type absent from this table, for example GS1_DATABAR_OMNI, is toggled neither by
        /// file nor by the intent fallback.
        /// </summary>
        private readonly Dictionary<BarcodeType, int> _barcodesParametersForTSD = new Dictionary<BarcodeType, int>
        {
            {BarcodeType.UPC_A, 1},
            {BarcodeType.UPC_E, 2},
            {BarcodeType.UPC_E1, 12},
            {BarcodeType.EAN_8, 4},
            {BarcodeType.EAN_13, 3},
            {BarcodeType.BOOKLAND, 83},
            {BarcodeType.CODE128, 8},
            {BarcodeType.CODE128_GS1, 14},
            {BarcodeType.ISBT128, 84},
            {BarcodeType.CODE39, 0},
            {BarcodeType.TRIOPTIC, 86},
            {BarcodeType.CODE93, 9},
            {BarcodeType.CODE11, 10},
            {BarcodeType.INTERLEAVED_2_5, 6},
            {BarcodeType.DISCRETE_2_5, 5},
            {BarcodeType.CODABAR, 7},
            {BarcodeType.MSI_PLESSEY, 11},
            {BarcodeType.MATRIX_2_5, 618},
            {BarcodeType.US_POSTNET, 89},
            {BarcodeType.US_PLANET, 90},
            {BarcodeType.UK_POST, 91},
            {BarcodeType.JAPAN_POST, 290},
            {BarcodeType.AUSPOST, 291},
            {BarcodeType.KIX, 326},
            {BarcodeType.USPS_4CB, 592},
            {BarcodeType.UPU_FICS, 611},

            {BarcodeType.CHINAPOST, 338},
            {BarcodeType.GS1_DATABAR_LIMITED, 339},
            {BarcodeType.GS1_DATABAR_EXPANDED, 340},
            {BarcodeType.COMPOSITE_C, 341},
            {BarcodeType.COMPOSITE_AB, 342},
            {BarcodeType.TLC39, 371},
            {BarcodeType.PDF417, 15},
            {BarcodeType.MICRO_PDF417, 227},
            {BarcodeType.CODABLOCK, 123},

            {BarcodeType.DATAMATRIX, 292},
            {BarcodeType.MAXICODE, 294},
            {BarcodeType.QR_CODE, 293},
            {BarcodeType.MICRO_QR, 573},
            {BarcodeType.AZTEC, 574},

            {BarcodeType.HANXIN, 1167},
            {BarcodeType.UPC_A_2, 3001},
            {BarcodeType.UPC_A_5, 3002},
            {BarcodeType.UPC_E_2, 3005},
            {BarcodeType.UPC_E_5, 3006},
            {BarcodeType.EAN_13_2, 3013},
            {BarcodeType.EAN_13_5, 3014},
            {BarcodeType.GRID_MATRIX, 3019},
            {BarcodeType.DOTCODE, 3020}
        };

        /// <summary>
        /// Read only for extended intent codes in ToggleBarcodeTypesViaIntent, where the value
        /// divided by 256 becomes the EXT byte. For example, AZTEC gives 574 / 256 = 2.
        /// </summary>
        private readonly Dictionary<BarcodeType, int> _barcodesHexForTSD = new Dictionary<BarcodeType, int>
        {
            {BarcodeType.PDF417, 15},
            {BarcodeType.MICRO_PDF417, 227},
            {BarcodeType.DATAMATRIX, 292},
            {BarcodeType.MAXICODE, 294},
            {BarcodeType.QR_CODE, 293},
            {BarcodeType.AZTEC, 574},
            {BarcodeType.HANXIN, 1167},
            {BarcodeType.GRID_MATRIX, 3019},
            {BarcodeType.COMPOSITE_C, 341},
            {BarcodeType.TLC39, 371},
            {BarcodeType.COUPON_CODE1, 85},
            {BarcodeType.DOTCODE, 3020},
            {BarcodeType.US_POSTNET, 89},
            {BarcodeType.US_PLANET, 90},
            {BarcodeType.UK_POST, 91},
            {BarcodeType.JAPAN_POST, 290},
            {BarcodeType.AUSPOST, 291},
            {BarcodeType.KIX, 326},
            {BarcodeType.GS1_DATABAR, 338},
            {BarcodeType.GS1_DATABAR_LIMITED, 339},
            {BarcodeType.GS1_DATABAR_EXPANDED, 340},
            {BarcodeType.UPC_A, 1},
            {BarcodeType.UPC_E, 85},
            {BarcodeType.MICRO_QR, 85},
            {BarcodeType.COMPOSITE_AB, 342},
            {BarcodeType.UPU_FICS, 611},
            {BarcodeType.USPS_4CB, 592},
            {BarcodeType.MATRIX_2_5, 618}
        };

        /// <summary>
        /// Compared against model strings in ShowFirstRunMessage and prefixed to the embedded
        /// resource name in CreateSettingsForKeys.
        /// </summary>
        private string _modelDevice = Build.Model;
        /// <summary>
        /// Suffix of the embedded key-map resource and also the name of the copy written to
        /// /sdcard.
        /// </summary>
        private string _settingsFileName = "key_config.xml"; 


        /// <summary>
        /// Key whose first down event starts a software scan and whose up event stops it.
        /// </summary>
        private Keycode _scanButton;
        public override bool IsTurnedOn => _canScan;
        /// <summary>
        /// Shared by the constructor and OnResume, so every registration listens for the same two
        /// actions.
        /// </summary>
        private IntentFilter _filter = new IntentFilter();

        /// <summary>
        /// The storage probe runs first because OpenScaner branches on its result. The receiver is
        /// registered before the scan service is opened. Any exception from the probe other than
        /// UnauthorizedAccessException leaves the constructor.
        /// </summary>
        public UnitechDefaultScanner(Context context)
        {
            _sdcardAccessible = IsSdcardAccessible();
            _context = context;
            var result = new ScannerResultReceiver(OnScanCallback, ConvertIntentToBarcodeType);

            _filter.AddAction(KEY_RECEIVE_SCANNED_DATA);
            _filter.AddAction(KEY_RECEIVE_SYMBOLOGY_DATA);
            // _scanReceiver is still null here, so the new receiver is stored and registered.
            // OnPause and OnResume later unregister and re-register this same instance.
            context.RegisterReceiver(_scanReceiver ?? (_scanReceiver = result), _filter);

            OpenScaner();
        }

        /// <summary>
        /// The order matters. The snapshot of the settings file is taken before FirstRun rewrites
        /// the EAN add-on lines, so the defaults exclude those edits. The final load request makes
        /// the service apply whatever the file now holds.
        /// </summary>
        private void OpenScaner()
        {
            OpenScanService();
            if (_sdcardAccessible)
            {
                SaveScanServiceSettings(); //this is done from dev sdk example
                // Taken right after the save request and before any edits made by this class.
                ReadDefaultScanServiceSettings();
                CreateSettingsForKeys(Build.Model);
            }

            // Switches the service's scan-to-key mode off.
            SetStateScan2Key(false);
            FirstRun();
            if (_sdcardAccessible)
            {
                LoadScanServerSettings(); //this is done from dev sdk example
            }
        }

        /// <summary>
        /// Checks writability by creating and deleting a uniquely named file under /sdcard. Only
        /// UnauthorizedAccessException maps to false; any other I/O exception propagates to the
        /// caller.
        /// </summary>
        static bool IsSdcardAccessible()
        {
            try
            {
                Guid testPrefix = Guid.NewGuid();
                using (File.Create("/sdcard/" + testPrefix + ".txt"))
                {
                }
                File.Delete("/sdcard/" + testPrefix + ".txt");
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Edits the service's settings file in place and then asks the service to reload it. Types
        /// with no entry in _barcodesParametersForTSD return without any action. When the file is
        /// missing or storage is not writable, a single-symbology intent is sent instead.
        /// </summary>
        private void ToggleBarcodeTypeViaFile(BarcodeType barcode, bool enable)
        {
            if (_barcodesParametersForTSD.ContainsKey(barcode))
            {
                if (File.Exists(_pathToFileSettings) && _sdcardAccessible)
                {
                    // Blocks the calling thread for one second before every read. On first run
                    // this happens twice inside the constructor.
                    System.Threading.Thread.Sleep(1000);
                    var settingsForFile = File.ReadAllText(_pathToFileSettings);
                    // Example: EAN_13_5 has parameter 3014, so enabling it replaces "\n3014,0"
                    // with "\n3014,1". A line already in the target state, or an absent one,
                    // leaves the text unchanged, but the file is still rewritten and a reload is
                    // still requested. Only lines that follow a newline can match.
                    settingsForFile = settingsForFile.Replace(
                        $"\n{_barcodesParametersForTSD[barcode]},{Convert.ToInt32(!enable)}",
                        $"\n{_barcodesParametersForTSD[barcode]},{Convert.ToInt32(enable)}");
                    File.WriteAllText(_pathToFileSettings, settingsForFile);
                    if (_sdcardAccessible)
                        LoadScanServerSettings(); //this is done from dev sdk example                    
                }
                else
                {
                    // Fallback path for when the file is absent or storage is not writable.
                    Log.Write("ScanService settings file is not available");
                    ToggleBarcodeTypesViaIntent(barcode, enable);
                }
            }
        }

        /// <summary>
        /// The snapshot is replaced only when the file exists; otherwise the previous value,
        /// possibly null, is kept.
        /// </summary>
        private void ReadDefaultScanServiceSettings()
        {
            if (File.Exists(this._pathToFileSettings))
            {
                this._defaultScanServiceSettings = File.ReadAllText(this._pathToFileSettings);
            }
        }

        /// <summary>
        /// Writes the snapshot back only when both the file and a captured snapshot exist;
        /// otherwise it does nothing.
        /// </summary>
        private void WriteDefaultScanServiceSettings()
        {
            if (File.Exists(this._pathToFileSettings) && this._defaultScanServiceSettings != null)
            {
                File.WriteAllText(this._pathToFileSettings, this._defaultScanServiceSettings);
            }
        }

        /// <summary>
        /// Any stored value other than the string "false", including the empty default, counts as a
        /// first run. The flag is written only after setup and the message have been queued.
        /// </summary>
        private void FirstRun()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(_context);
            var firstrun = prefs.GetString("firstrun", "");
            if (firstrun != "false")
            {
                FirstRunEnableEAN13_2_5();
                ShowFirstRunMessage();
                var editor = prefs.Edit();
                // Commit writes synchronously. If Edit returns null, nothing is stored and setup
                // runs again on the next construction.
                editor?.PutString("firstrun", "false").Commit();
            }
        }

        /// <summary>
        /// Enables both EAN-13 add-on variants. Each call goes through the one-second wait when the
        /// settings file is present.
        /// </summary>
        private void FirstRunEnableEAN13_2_5()
        {
            ToggleBarcodeTypeViaFile(BarcodeType.EAN_13_2, true);
            ToggleBarcodeTypeViaFile(BarcodeType.EAN_13_5, true);
        }

        /// <summary>
        /// Queued to the thread pool so the constructor does not wait on the dialog. The text is
        /// passed through LR.Get before display.
        /// </summary>
        private void ShowFirstRunMessage()
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                if (_sdcardAccessible)
                {
                    MessageBox.Show(_context, LR.Get(_messageAboutReassigningKeys), LR.Get("Initial setup"), MessageBoxButtons.Ok);
                }
                else
                {
                    switch (_modelDevice)
                    {
                        case "EA520":
                            MessageBox.Show(_context, LR.Get(_messageAboutReassigningKeysManuallyEA520), LR.Get("Initial setup"), MessageBoxButtons.Ok);
                            return;
                        case "HT330":
                            MessageBox.Show(_context, LR.Get(_messageAboutReassigningKeysManuallyHT330), LR.Get("Initial setup"), MessageBoxButtons.Ok);
                            return;
                    }
                }
            });
        }

        /// <summary>
        /// Broadcasts the scan-to-key setting with a boolean "scan2key" extra; the constructor
        /// sends false.
        /// </summary>
        private void SetStateScan2Key(bool state)
        {
            var intent = new Intent(KEY_SET_SCAN2KEY);
            intent.PutExtra("scan2key", state);
            _context.SendBroadcast(intent);
        }

        private void SetStateCanScan(bool state)
        {
            _canScan = state;
        }

        /// <summary>
        /// Registers the same receiver and filter again, then refreshes the defaults snapshot.
        /// After a resume, EnableDefaultBarcodeTypes therefore restores the file as it stood at
        /// that resume, not as it stood at construction.
        /// </summary>
        protected override void OnResume()
        {
            _context.RegisterReceiver(_scanReceiver, _filter);
            if (_sdcardAccessible)
            {
                SaveScanServiceSettings(); //this is done from dev sdk example
                ReadDefaultScanServiceSettings();
            }
        }

        /// <summary>
        /// Must follow a registration from the constructor or OnResume, because Android rejects
        /// unregistering a receiver that is not registered.
        /// </summary>
        protected override void OnPause()
        {
            _context.UnregisterReceiver(_scanReceiver);
        }

        /// <summary>
        /// Only flips the local flag; nothing is sent to the scan service.
        /// </summary>
        protected override void TurnOnInternal()
        {
            SetStateCanScan(true);
        }
        protected override void TurnOffInternal()
        {
            SetStateCanScan(false);
        }

        /// <summary>
        /// Does nothing without a context or when already open. CloseScanService clears the flag so
        /// this can send again.
        /// </summary>
        private void OpenScanService()
        {
            if (!_scanServerIsOpen && _context != null)
            {
                var intent = new Intent(KEY_ENABLE_SCAN_SERVICE);
                _context.SendBroadcast(intent);
                _scanServerIsOpen = true;
            }
        }

        /// <summary>
        /// Skipped when the file is absent. The Path extra is sent as an empty string.
        /// </summary>
        private void LoadScanServerSettings()
        {
            if (!File.Exists(_pathToFileSettings))
                return;

            var intent = new Intent(KEY_LOAD_SCANNER_SETTINGS);
            intent.PutExtra("Path", string.Empty);
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// Unlike the load request, this save request is sent without checking that the file
        /// exists.
        /// </summary>
        private void SaveScanServiceSettings()  
        {
            var intent = new Intent(KEY_SAVE_SCANNER_SETTINGS);
            intent.PutExtra("Path", string.Empty);
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// Builds a resource name from the model, for example "...Resources.EA520key_config.xml"
        /// for model EA520. If no embedded resource matches, it returns silently. If one matches,
        /// the XML is saved to /sdcard twice: once as key_config.xml and once as keys_config.txt.
        /// Every exception is logged and none reaches the caller.
        /// </summary>
        private void CreateSettingsForKeys(string model)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                var documentPath = Android.OS.Environment.ExternalStorageDirectory.CanonicalPath;
                var nameSettingsFile = string.Format("{0}{1}", _modelDevice, _settingsFileName);
                var fullPathForFile = "Alnotor.Compact.Hardware.UnitechElectronics.Resources." + nameSettingsFile;
                // Checks the assembly's resource list first, so a model without a bundled key map
                // ends here.
                var checkAssist = GetType().Assembly.GetManifestResourceNames().ContainsCaseInsensitive(fullPathForFile);
                if (!checkAssist) return;
                
                Stream stream = GetType().Assembly.GetManifestResourceStream(fullPathForFile);
                XDocument xmlDoc = XDocument.Load(stream);
                var dec = new XDeclaration("1.0", "utf-8", "yes");

                // Sets the declaration to version 1.0, utf-8, standalone yes before either save.
                xmlDoc.Declaration = dec;
                xmlDoc.Declaration.Encoding = "utf-8";
                xmlDoc.Save("/sdcard/" + _settingsFileName);

                // This second copy goes through an XmlTextWriter with UTF8Encoding(false), so it
                // is written without a byte-order mark.
                using (var writer = new XmlTextWriter(string.Format("/sdcard/keys_config.txt"), new UTF8Encoding(false)))
                {
                    xmlDoc.Save(writer);
                }
                // The thrown exception is caught by the handler below and logged with the
                // key-settings message.
                if (!File.Exists($"/sdcard/keys_config.txt"))
                    throw new FileNotFoundException();
            }
            catch (FileNotFoundException ex)
            {
                Log.Write("The file with the key settings is missing", ex);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Restores the snapshot and asks the service to reload. If no snapshot was captured, the
        /// write is skipped, but a reload is still requested when the file exists and storage is
        /// writable.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            WriteDefaultScanServiceSettings();
            if (_sdcardAccessible)
            {
                LoadScanServerSettings(); //this is done from dev sdk example
            }
        }

        /// <summary>
        /// With enableOnlyThis, the method first sends disable-all and a save request so the file
        /// can reflect the all-off state. It then flips this one type's line. The one-second wait
        /// inside ToggleBarcodeTypeViaFile falls between that save request and the file read.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (enableOnlyThis)
            {
                DisableAllBarcodes();
                if (_sdcardAccessible)
                {
                    SaveScanServiceSettings();
                }
            }
            ToggleBarcodeTypeViaFile(type, true);
        }

        /// <summary>
        /// Sends one symbology switch as a bundle: INDEX is always 1, and VALUE is 1 to enable or 0
        /// to disable.
        /// </summary>
        private void ToggleBarcodeTypesViaIntent(BarcodeType barcodeType, bool enable)
        {
            int barcodeIntent = ConvertBarcodeToIntentType(barcodeType);
            if (barcodeIntent < 0)
                return;
            // Codes above 239 are sent as extended. NUM keeps only the low byte of the code and
            // EXT carries the high byte of the value in _barcodesHexForTSD. For QR_CODE, 61477 is
            // 0xF025, so NUM is 0x25 = 37, and 293 / 256 = 1, so EXT is 1. A type absent from that
            // table sends EXT 0. An unmapped type sends nothing.
            bool extended = barcodeIntent > 239;

            Bundle bundle = new Bundle();
            bundle.PutInt("INDEX", 1);
            bundle.PutBoolean("EXTEND", extended);
            // In C#'s default unchecked context the cast keeps the low 8 bits. For example,
            // MICRO_PDF417 is 227, which is not extended, and it travels as -29 (0xE3).
            bundle.PutByte("NUM", (sbyte)barcodeIntent);
            bundle.PutByte("VALUE", (sbyte)Convert.ToByte(enable));

            if (extended)
            {
                _barcodesHexForTSD.TryGetValue(barcodeType, out int barcodeHex);
                barcodeHex = barcodeHex / 256;
                bundle.PutByte("EXT", (sbyte)barcodeHex);
            }

            var intent = new Intent().SetAction(KEY_SCANSERVICE_SETTING).PutExtras(bundle);
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// Broadcasts a disable-all request with no extras.
        /// </summary>
        private void DisableAllBarcodes()
        {
            var intent = new Intent(KEY_SCANSERVICE_DISABLE_ALL);
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// Sends nothing when the context is null or scanning is turned off. The "scan" extra is
        /// true here and false in StopScan.
        /// </summary>
        public void StartScan()
        {
            if (_context != null && _canScan)
            {
                var intent = new Intent(KEY_TRIGGER_SOFTWARE_SCAN);
                intent.PutExtra("scan", true);
                _context.SendBroadcast(intent);
            }
        }

        public void StopScan()
        {
            if (_context != null && _canScan)
            {
                var intent = new Intent(KEY_TRIGGER_SOFTWARE_SCAN);
                intent.PutExtra("scan", false);
                _context.SendBroadcast(intent);
            }
        }

        /// <summary>
        /// The RepeatCount check means auto-repeat events while the key is held do not resend the
        /// start. Marking the event handled consumes the key.
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (e.KeyCode == _scanButton && e.Event.RepeatCount == 0)
            {
                // падение  
                StartScan();
                e.Handled = true;
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (e.KeyCode == _scanButton && e.Event.RepeatCount == 0)
            {
                // подъем  
                StopScan();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Maps the int under "text" to a type. Several codes share one type; for example, 28 and
        /// 115 both give QR_CODE. Unknown codes and a missing value give None. A null bundle
        /// returns the enum's zero value.
        /// </summary>
        private BarcodeType ConvertIntentToBarcodeType(Bundle bundle)
        {
            if (bundle != null)
            {
                int barcodeType = bundle.GetInt("text", 0);
                switch (barcodeType)
                {
                    case 1:
                        return BarcodeType.CODE39;
                    case 2:
                        return BarcodeType.CODABAR;
                    case 3:
                    case 106:
                        return BarcodeType.CODE128;
                    case 5:
                        return BarcodeType.IATA;
                    case 7:
                        return BarcodeType.CODE93;
                    case 8:
                        return BarcodeType.UPC_A;
                    case 10:
                    case 68:
                        return BarcodeType.EAN_8;
                    case 11:
                        return BarcodeType.EAN_13;
                    case 12:
                        return BarcodeType.CODE11;
                    case 14:
                        return BarcodeType.MSI_PLESSEY;
                    case 15:
                    case 73:
                    case 125:
                        return BarcodeType.CODE128_GS1;
                    case 16:
                        return BarcodeType.UPC_E1;
                    case 17:
                    case 114:
                        return BarcodeType.PDF417;
                    case 23:
                        return BarcodeType.COUPON_CODE1;
                    case 25:
                        return BarcodeType.ISBT128;
                    case 26:
                        return BarcodeType.MICRO_PDF417;
                    case 27:
                    case 119:
                        return BarcodeType.DATAMATRIX;
                    case 28:
                    case 115:
                        return BarcodeType.QR_CODE;
                    case 31:
                        return BarcodeType.US_PLANET;
                    case 32:
                        return BarcodeType.CODE32;
                    case 30:
                        return BarcodeType.US_POSTNET;
                    case 37:
                        return BarcodeType.MAXICODE;
                    case 39:
                        return BarcodeType.UK_POST;
                    case 48:
                        return BarcodeType.RSS_14;
                    case 49:
                        return BarcodeType.RSS_LIMITED;
                    case 50:
                        return BarcodeType.RSS_EXPANDED;
                    case 72:
                        return BarcodeType.UPC_A_2;
                    case 80:
                        return BarcodeType.UPC_E1_2;
                    case 136:
                    case 137:
                        return BarcodeType.UPC_A_5;
                    case 90:
                        return BarcodeType.DPD;
                    case 139:
                        return BarcodeType.EAN_13_5;
                    default:
                        return BarcodeType.None;
                }
            }
            return default(BarcodeType);
        }

        /// <summary>
        /// Returns -1 for types with no code, and the caller then sends nothing. CODE39 maps to 0,
        /// which is still sent. Codes above 239 take the extended path.
        /// </summary>
        private int ConvertBarcodeToIntentType(BarcodeType barcodeType)
        {
            switch (barcodeType)
            {
                case BarcodeType.UPC_A:
                    return 1;
                case BarcodeType.UPC_E:
                    return 2;
                case BarcodeType.UPC_E1:
                    return 12;
                case BarcodeType.COUPON_CODE1:
                    return 85;
                case BarcodeType.DOTCODE:
                    return 79;
                case BarcodeType.GRID_MATRIX:
                    return 46;
                case BarcodeType.HANXIN:
                    return 72;
                case BarcodeType.AZTEC:
                    return 61758;
                case BarcodeType.MAXICODE:
                    return 61478;
                case BarcodeType.CODE128:
                    return 8;
                case BarcodeType.MSI_PLESSEY:
                    return 11;
                case BarcodeType.CODABLOCK:
                    return 123;
                case BarcodeType.TLC39:
                    return 61555;
                case BarcodeType.COMPOSITE_AB:
                    return 61526;
                case BarcodeType.COMPOSITE_C:
                    return 61525;
                case BarcodeType.UPU_FICS:
                    return 61795;
                case BarcodeType.USPS_4CB:
                    return 61776;
                case BarcodeType.KIX:
                    return 61510;
                case BarcodeType.AUSPOST:
                    return 61475;
                case BarcodeType.JAPAN_POST:
                    return 61474;
                case BarcodeType.UK_POST:
                    return 91;
                case BarcodeType.US_PLANET:
                    return 90;
                case BarcodeType.US_POSTNET:
                    return 89;
                case BarcodeType.CHINAPOST:
                    return 61581;
                case BarcodeType.GS1_DATABAR_EXPANDED:
                    return 61524;
                case BarcodeType.GS1_DATABAR_LIMITED:
                    return 61523;
                case BarcodeType.GS1_DATABAR_OMNI:
                    return 61522;
                case BarcodeType.INTERLEAVED_2_5:
                    return 6;
                case BarcodeType.DISCRETE_2_5:
                    return 5;
                case BarcodeType.MATRIX_2_5:
                    return 61802;
                case BarcodeType.TRIOPTIC:
                    return 13;
                case BarcodeType.CODE128_GS1:
                    return 14;
                case BarcodeType.EAN_13_2:
                    return 82;
                case BarcodeType.ISBT128:
                    return 84;                
                case BarcodeType.EAN_8:
                    return 4;
                case BarcodeType.EAN_13:
                    return 3;
                case BarcodeType.CODE39:
                    return 0;
                case BarcodeType.CODE93:
                    return 9;
                case BarcodeType.CODABAR:
                    return 7;
                case BarcodeType.CODE11:
                    return 10;                
                case BarcodeType.PDF417:
                    return 15;
                case BarcodeType.MICRO_PDF417:
                    return 227;
                case BarcodeType.QR_CODE:
                    return 61477;
                case BarcodeType.DATAMATRIX:
                    return 61476;
                default:
                    return -1;              
            }
        }

        /// <summary>
        /// Forwards each decoded result to the base OnScan with true as the third argument.
        /// </summary>
        private void OnScanCallback(string barcode, BarcodeType codetype)
        {
            OnScan(barcode, codetype, true);
        }
      
        /// <summary>
        /// Broadcasts a vibration on/off setting with a boolean "vibration" extra.
        /// </summary>
        private void SetStateVibration(bool state)
        {
            var intent = new Intent(KEY_SET_VIBRATION);
            intent.PutExtra("vibration", state);
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// Broadcasts a sound on/off setting with a boolean "sound" extra.
        /// </summary>
        private void SetStateSound(bool state)
        {
            var intent = new Intent(KEY_SET_SOUND);
            intent.PutExtra("sound", state);
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// Sends the close request only while the service is marked open. Clearing the flag lets a
        /// later OpenScanService send the start request again.
        /// </summary>
        private void CloseScanService()
        {
            if (_context != null && _scanServerIsOpen)
            {
                var intent = new Intent(KEY_CLOSE_SCAN_SERVICE);
                intent.PutExtra("close", true);
                _context.SendBroadcast(intent);
                _scanServerIsOpen = false;
            }
        }
    }
}
