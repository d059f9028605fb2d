/*
 * Drives a scanner through a scan service reached by Android broadcasts and by a settings file.
 * The constructor registers a receiver for data and symbology broadcasts, then opens the service,
 * asks it to save its settings, snapshots the file, turns off scan-to-key, writes a key-remap
 * file, runs first-start steps and requests a reload. Barcode types are switched by editing lines
 * of that file and requesting a reload, or by a settings broadcast when the file is absent. The
 * configured key starts and stops a software scan while _canScan is set, and each result reaches
 * OnScan once both its broadcasts arrive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Alnotor.CompactForms;
using Console = System.Console;
using Environment = Android.OS.Environment;
using Thread = System.Threading.Thread;

namespace Alnotor.Compact.Hardware.UnitechElectronics
{
    /// <summary>
    /// IsTurnedOn reports _canScan, which is false after construction, so software scans are
    /// ignored until TurnOnInternal or OnResume sets it.
    /// </summary>
    public class EA630Scanner : BarcodeScanner
    {
        /// <summary>
        /// Broadcast action names for the scan service; the receive-data and receive-symbology
        /// actions use the same strings as KEY_SCAN_DATA and KEY_SCAN_DATATYPE.
        /// </summary>
        private const string KEY_TRIGGER_SOFTWARE_SCAN = "unitech.scanservice.software_scankey";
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
        private const string KEY_FILE_NAME_FOR_SCANNER_SETTINGS = "USISETTING.CFG";

        /// <summary>
        /// Passed to LR.Get for the first-start dialog, so changing the wording changes the
        /// argument LR.Get receives.
        /// </summary>
        private const string _messageAboutReassigningKeys = "Make sure that you have the scan buttons configured correctly. " +
                                                            "To do this, go to the application -KeyRemap-, enable -Enable Key Remap-, click on the three dots in the upper right corner, " +
                                                            "click on import. After these actions, the device will be ready for use.";
        private readonly Context _context;
        private BroadcastReceiver _scanReceiver;
        /// <summary>
        /// Guards OpenScanService and CloseScanService so each sends its broadcast only when the
        /// state actually changes.
        /// </summary>
        private bool _scanServerIsOpen;
        /// <summary>
        /// Gates StartScan and StopScan; set by OnResume and TurnOnInternal, cleared by OnPause and
        /// TurnOffInternal.
        /// </summary>
        private bool _canScan;
        /// <summary>
        /// File that ToggleBarcodeTypeViaFile edits and that the default snapshot is read from and
        /// restored to.
        /// </summary>
        private string _pathToFileSettings = @"/sdcard/USISETTING.CFG";
        /// <summary>
        /// Full text of the settings file as last read; it stays null until the file has been found
        /// once, and WriteDefaultScanServiceSettings does nothing while it is null.
        /// </summary>
        private string _defaultScanServiceSettings;
        /// <summary>
        /// Key compared by OnGlobalKeyDown and OnGlobalKeyUp, and written by CreateSettingsForKeys
        /// for both barcode-scan entries.
        /// </summary>
        private Keycode _scanButton;

        public override bool IsTurnedOn
        {
            get
            {
                return _canScan;
            }
        }

        #region Dictionaries
        //Parameters which used to switch BarcodeType via the scan service settings file
        Dictionary<BarcodeType, int> _barcodesParametersForTSD = new Dictionary<BarcodeType, int>
        {
            {BarcodeType.UPCA, 1},
            {BarcodeType.UPCE, 2},
            {BarcodeType.UPCE1, 12},
            {BarcodeType.EAN8, 4},
            {BarcodeType.EAN13, 3},
            {BarcodeType.Bookland, 83},
            {BarcodeType.Code128, 8},
            {BarcodeType.EAN128, 14},
            {BarcodeType.ISBT128, 84},
            {BarcodeType.Code39, 0},
            {BarcodeType.Trioptic, 86},
            {BarcodeType.Code93, 9},
            {BarcodeType.Code11, 10},
            {BarcodeType.Interleaved2of5, 6},
            {BarcodeType.Discrete2of5, 5},
            {BarcodeType.Codabar, 7},
            {BarcodeType.MSI, 11},
            {BarcodeType.Matrix2of5, 618},
            {BarcodeType.USPostnet, 89},
            {BarcodeType.USPlanet, 90},
            {BarcodeType.UKPostal, 91},
            {BarcodeType.JapanPostal, 290},
            {BarcodeType.AustralianPost, 291},
            {BarcodeType.NetherlandsKIX, 326},
            {BarcodeType.USPS4CB, 592},
            {BarcodeType.UPUFICS, 611},
            {BarcodeType.GS1DataBarOmnidirectional, 338},
            {BarcodeType.GS1DataBarLimited, 339},
            {BarcodeType.GS1DataBarExpanded, 340},
            {BarcodeType.CompositeCCC, 341},
            {BarcodeType.CompositeCCAB, 342},
            {BarcodeType.CompositeTLC39, 371},

            {BarcodeType.PDF417, 15},
            {BarcodeType.MicroPDF417, 227},
            {BarcodeType.Code16K, 123},
            {BarcodeType.DataMatrix, 292},
            {BarcodeType.MaxiCode, 294},
            {BarcodeType.QRCode, 293},
            {BarcodeType.MicroQR, 573},
            {BarcodeType.Aztec, 574},
            {BarcodeType.HanXin, 1167},
            {BarcodeType.UPCAAdd2, 3001},
            {BarcodeType.UPCAAdd5, 3002},
            {BarcodeType.UPCEAdd2, 3005},
            {BarcodeType.UPCEAdd5, 3006},
            {BarcodeType.EAN13Add2, 3013},
            {BarcodeType.EAN13Add5, 3014},
            {BarcodeType.DotCode, 3019},
            {BarcodeType.Nec2of5, 3020}
        };

        //Parameters which used to switch BarcodeType via sendBroadcast
        Dictionary<BarcodeType, int> _barcodesHexForTSD = new Dictionary<BarcodeType, int>
        {
            {BarcodeType.PDF417, 15},
            {BarcodeType.MicroPDF417, 227},
            {BarcodeType.DataMatrix, 292},
            {BarcodeType.MaxiCode, 294},
            {BarcodeType.QRCode, 293},
            {BarcodeType.Aztec, 574},
            {BarcodeType.HanXin, 1167},
            {BarcodeType.DotCode, 3019},
            {BarcodeType.CompositeCCC, 341},
            {BarcodeType.CompositeTLC39, 371},
            {BarcodeType.Coupon, 85},
            {BarcodeType.Nec2of5, 3020},
            {BarcodeType.USPostnet, 89},
            {BarcodeType.USPlanet, 90},
            {BarcodeType.UKPostal, 91},
            {BarcodeType.JapanPostal, 290},
            {BarcodeType.AustralianPost, 291},
            {BarcodeType.NetherlandsKIX, 326},
            {BarcodeType.GS1DataBar, 338},
            {BarcodeType.GS1DataBarLimited, 339},
            {BarcodeType.GS1DataBarExpanded, 340},
            {BarcodeType.UPCA, 1},
            {BarcodeType.UPCE, 85},
            {BarcodeType.MicroQR, 85},
        };
        #endregion

        /// <summary>
        /// The receiver listens for both actions because ScannerResultReceiver joins one data and
        /// one symbology broadcast into a single result. The context is kept for every later
        /// broadcast and file setting.
        /// </summary>
        public EA630Scanner(Context context)
        {
            _context = context;

            _scanReceiver = new ScannerResultReceiver(OnScanCallback);
            var scanFilter = new IntentFilter();
            scanFilter.AddAction(KEY_RECEIVE_SCANNED_DATA);
            scanFilter.AddAction(KEY_RECEIVE_SYMBOLOGY_DATA);
            context.RegisterReceiver(_scanReceiver, scanFilter);

            OpenScaner();
        }

        /// <summary>
        /// The service is opened before any settings request, the save request is sent before the
        /// file is read into the default snapshot, and the final load request follows the
        /// scan-to-key, key-file and first-start changes.
        /// </summary>
        private void OpenScaner()
        {
            OpenScanService();
            SaveScanServiceSettings();
            ReadDefaultScanServiceSettings();

            SetStateScan2Key(false);
            CreateSettingsForKeys();
            FirstRun();

            LoadScanServerSettings();
        }

        /// <summary>
        /// Switches a type by rewriting its line in the settings file and then requesting a reload.
        /// For EAN13Add2 (parameter 3013) with enable true, every "\n3013,0" becomes "\n3013,1"; a
        /// line already at the target value, or one at the very start of the file, is left as it
        /// is. Types missing from _barcodesParametersForTSD are ignored, a missing file falls back
        /// to ToggleBarcodeTypesViaIntent, and each file edit blocks the calling thread for one
        /// second.
        /// </summary>
        private void ToggleBarcodeTypeViaFile(BarcodeType barcode, bool enable)
        {
            if (_barcodesParametersForTSD.ContainsKey(barcode))
            {
                if (File.Exists(_pathToFileSettings))
                {
                    Thread.Sleep(1000);
                    var data = File.ReadAllText(_pathToFileSettings);

                    // Convert.ToInt32 of a bool gives 1 or 0, so the search text carries the
                    // opposite state and the replacement carries the requested one.
                    data = data.Replace(
                        $"\n{_barcodesParametersForTSD[barcode]},{Convert.ToInt32(!enable)}",
                        $"\n{_barcodesParametersForTSD[barcode]},{Convert.ToInt32(enable)}");

                    File.WriteAllText(_pathToFileSettings, data);
                    LoadScanServerSettings();
                }
                else
                {
                    Log.Write($"ScanService settings file is not available", Log.LogType.ERROR);
                    // The fallback sends the change as a settings broadcast only; nothing is
                    // written to the file.
                    ToggleBarcodeTypesViaIntent(barcode, enable);
                }
            }
        }
        /// <summary>
        /// Replaces the snapshot only when the file exists; otherwise the earlier snapshot, or
        /// null, is kept.
        /// </summary>
        private void ReadDefaultScanServiceSettings()
        {
            if (File.Exists(_pathToFileSettings))
            {
                _defaultScanServiceSettings = File.ReadAllText(_pathToFileSettings);
            }
        }
        /// <summary>
        /// Restores the file only when both the file and a snapshot exist; a missing file is not
        /// recreated.
        /// </summary>
        private void WriteDefaultScanServiceSettings()
        {
            if (File.Exists(_pathToFileSettings))
            {
                if (_defaultScanServiceSettings != null)
                {
                    File.WriteAllText(_pathToFileSettings, _defaultScanServiceSettings);
                }
            }
        }
        /// <summary>
        /// The "firstrun" preference is read with default "", so any value other than "false",
        /// including a missing key, counts as a first start. On that start the EAN13 add-on types
        /// are enabled through the file (two toggles, so two seconds of sleep), the setup message
        /// is queued and "false" is stored.
        /// </summary>
        private void FirstRun()
        {
            void ShowFirstRunMessage()
            {
                void ShowMessage(object o)
                {
                    MessageBox.Show(
                        _context,
                        LR.Get(_messageAboutReassigningKeys),
                        LR.Get("Initial setup"),
                        MessageBoxButtons.OK
                        );
                }

                // Queued on the thread pool, so FirstRun, and with it the constructor, returns
                // without waiting for the dialog.
                System.Threading.ThreadPool.QueueUserWorkItem(ShowMessage);
            }

            void FirstRunEnableEAN13_2_5()
            {
                ToggleBarcodeTypeViaFile(BarcodeType.EAN13Add2, true);
                ToggleBarcodeTypeViaFile(BarcodeType.EAN13Add5, true);
            }

            var settings = PreferenceManager.GetDefaultSharedPreferences(_context);
            if (settings.GetString("firstrun", "") != "false")
            {
                FirstRunEnableEAN13_2_5();
                ShowFirstRunMessage();
                // When Edit returns null nothing is stored, and the first-start steps run again on
                // the next construction.
                settings.Edit()?.PutString("firstrun", "false").Commit();
            }
        }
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
        /// Retakes the default snapshot on every resume, so EnableDefaultBarcodeTypes restores the
        /// file as it stood at the latest resume, earlier EnableBarcodeType edits included, not as
        /// it was at construction.
        /// </summary>
        protected override void OnResume()
        {
            SetStateCanScan(true);
            SaveScanServiceSettings();
            ReadDefaultScanServiceSettings();
        }

        /// <summary>
        /// Only clears _canScan; the service stays open and no settings are saved.
        /// </summary>
        protected override void OnPause()
        {
            SetStateCanScan(false);
        }

        protected override void TurnOnInternal()
        {
            SetStateCanScan(true);
        }

        protected override void TurnOffInternal()
        {
            SetStateCanScan(false);
        }

        /// <summary>
        /// Sends the start broadcast once; further calls do nothing until CloseScanService clears
        /// the flag. With a null context nothing is sent and the flag stays false.
        /// </summary>
        private void OpenScanService()
        {
            if (!_scanServerIsOpen && _context != null)
            {
                var intent = new Intent(KEY_ENABLE_SCAN_SERVICE);
                intent.PutExtra("start", true);
                _context.SendBroadcast(intent);
                _scanServerIsOpen = true;
            }
        }
        /// <summary>
        /// Sends the load request with an empty Path extra; ToggleBarcodeTypeViaFile and
        /// EnableDefaultBarcodeTypes send it after changing the file.
        /// </summary>
        private void LoadScanServerSettings()
        {
            var intent = new Intent(KEY_LOAD_SCANNER_SETTINGS);
            intent.PutExtra("Path", string.Empty);
            _context.SendBroadcast(intent);
        }
        /// <summary>
        /// Sends the save request with an empty Path extra; it comes before each snapshot and after
        /// DisableAllBarcodes.
        /// </summary>
        private void SaveScanServiceSettings()
        {
            var intent = new Intent(KEY_SAVE_SCANNER_SETTINGS);
            intent.PutExtra("Path", string.Empty);
            _context.SendBroadcast(intent);
        }
        /// <summary>
        /// Builds a key-remap XML document with remapping enabled and six key entries, each with
        /// Wakeup 0; both barcode-scan entries take the current _scanButton value. Every exception
        /// is caught and logged, so a write failure never reaches OpenScaner.
        /// </summary>
        private void CreateSettingsForKeys()
        {
            try
            {
                var doc = new XDocument
                    (
                        new XElement("KeysConfig",
                            new XElement("KeyRemapEnabled", true),
                            new XElement("Key",
                                new XElement("KeyName", "VOLUME_UP"),
                                new XElement("KeyCode", (int)Keycode.VolumeUp),
                                new XElement("Wakeup", 0)),
                            new XElement("Key",
                                new XElement("KeyName", "VOLUME_DOWN"),
                                new XElement("KeyCode", (int)Keycode.VolumeDown),
                                new XElement("Wakeup", 0)),
                            new XElement("Key",
                                new XElement("KeyName", "SCAN_GUN"),
                                new XElement("KeyCode", (int)Keycode.ThumbsUp),
                                new XElement("Wakeup", 0)),
                            new XElement("Key",
                                new XElement("KeyName", "FUNCTION_2"),
                                new XElement("KeyCode", (int)Keycode.ThumbsDown),
                                new XElement("Wakeup", 0)),
                            new XElement("Key",
                                new XElement("KeyName", "BARCODE_SCAN_1"),
                                new XElement("KeyCode", (int)_scanButton),
                                new XElement("Wakeup", 0)),
                            new XElement("Key",
                                new XElement("KeyName", "BARCODE_SCAN_2"),
                                new XElement("KeyCode", (int)_scanButton),
                                new XElement("Wakeup", 0))
                            )
                    );

                XDeclaration declaration = new XDeclaration("1.0", "utf-8", "yes");
                doc.Declaration = declaration;
                doc.Declaration.Encoding = "utf-8";
                // The file is written twice; the XmlTextWriter save below replaces this one, and
                // its UTF8Encoding(false) writes no byte-order mark.
                doc.Save("/sdcard/keys_config.txt");

                using (var _writer = new XmlTextWriter("/sdcard/keys_config.txt", new UTF8Encoding(false)))
                {
                    doc.Save(_writer);
                }

                // A missing file after both saves is turned into a FileNotFoundException, so the
                // first catch logs its own message.
                if (!File.Exists("/sdcard/keys_config.txt"))
                {
                    throw new FileNotFoundException();
                }
            }
            catch (FileNotFoundException ex)
            {
                Log.Write("The file with the key settings is missing", ex, Log.LogType.ERROR);
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// Restores the snapshot into the file and requests a reload; with no snapshot or no file,
        /// only the reload request is sent.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            WriteDefaultScanServiceSettings();
            LoadScanServerSettings();
        }
        /// <summary>
        /// With enableOnlyThis, the disable-all and save broadcasts go out before the file edit. If
        /// the type is not in _barcodesParametersForTSD, those two broadcasts are all the call
        /// sends.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (enableOnlyThis)
            {
                DisableAllBarcodes();
                SaveScanServiceSettings();
            }
            ToggleBarcodeTypeViaFile(type, true);
        }

        /// <summary>
        /// NUM is the intent type number cast to sbyte, which keeps its low 8 bits, and EXTEND is
        /// set for numbers above 239. For Aztec, 61758 gives NUM 62 and EXTEND true, and EXT is 574
        /// from _barcodesHexForTSD divided by 256, which is 2. An unlisted type gives -1, so NUM is
        /// -1 and EXTEND is false.
        /// </summary>
        private void ToggleBarcodeTypesViaIntent(BarcodeType barcodeType, bool enable)
        {
            int barcodeSupportType = ConvertBarcodeToIntentType(barcodeType);
            bool extend = barcodeSupportType > 239;

            Bundle bundle = new Bundle();
            bundle.PutInt("INDEX", 1);
            bundle.PutBoolean("EXTEND", extend);
            bundle.PutByte("NUM", (sbyte)barcodeSupportType);
            // Convert.ToSByte of a bool gives 1 to enable and 0 to disable.
            bundle.PutByte("VALUE", Convert.ToSByte(enable));

            if (extend)
            {
                // TryGetValue leaves extValue at 0 for a type missing from the dictionary, so EXT
                // is then 0.
                _barcodesHexForTSD.TryGetValue(barcodeType, out int extValue);
                extValue /= 256; //since byte is a 8-bit number
                bundle.PutByte("EXT", (sbyte) extValue);
            }

            Intent i = new Intent().SetAction(KEY_SCANSERVICE_SETTING).PutExtras(bundle);
            _context.SendBroadcast(i);
        }

        private void DisableAllBarcodes()
        {
            Intent intent = new Intent(KEY_SCANSERVICE_DISABLE_ALL);
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// Does nothing while _canScan is false or the context is null; StopScan sends the same
        /// action with scan set to false.
        /// </summary>
        public void StartScan()
        {
            if (_context != null && _canScan)
            {
                var scanIntent = new Intent(KEY_TRIGGER_SOFTWARE_SCAN);
                scanIntent.PutExtra("scan", true);
                _context.SendBroadcast(scanIntent);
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

        #region Droid events
        /// <summary>
        /// Only the first key-down of a press starts a scan; auto-repeat events while the key is
        /// held have a nonzero RepeatCount and are left unhandled.
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e) //нажатие на кнопку сканера
        {
            if (e.KeyCode == _scanButton
                && e.Event.RepeatCount == 0) //this boolean is needed for long press
            {
                StartScan();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stops the scan on release; only _scanButton events are marked handled.
        /// </summary>
        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e) //отжатие на кнопку сканера
        {
            if (e.KeyCode == _scanButton
                && e.Event.RepeatCount == 0) //this boolean is needed for long press
            {
                StopScan();
                e.Handled = true;
            }
        }
        #endregion

        #region Conversions
        /// <summary>
        /// Maps the int "text" extra of the symbology broadcast to a BarcodeType. Several numbers
        /// share a type (3 and 106 both give Code128), any unlisted number gives Unknown, and a
        /// null bundle returns default(BarcodeType) without reaching the switch.
        /// </summary>
        private static BarcodeType ConvertIntentToBarcodeType(Bundle bundle)
        {
            if (bundle != null)
            {
                switch(bundle.GetInt("text"))
                {
                    case 1: return BarcodeType.Code39;
                    case 2: return BarcodeType.Codabar;
                    case 16: return BarcodeType.UPCE1;
                    case 23: return BarcodeType.Coupon;
                    case 25: return BarcodeType.ISBT128;
                    case 26: return BarcodeType.MicroPDF417;
                    case 30: return BarcodeType.USPostnet;
                    case 31: return BarcodeType.USPlanet;
                    case 37: return BarcodeType.MaxiCode;
                    case 39: return BarcodeType.UKPostal;
                    case 48: return BarcodeType.RSS14;
                    case 49: return BarcodeType.RSSLimited;
                    case 50: return BarcodeType.RSSExpanded;
                    case 72: return BarcodeType.UPCAAdd2;
                    case 80: return BarcodeType.UPCE1Add2;
                    case 137: return BarcodeType.UPCAAdd5;
                    case 90: return BarcodeType.UCCComposite;
                    case 3:
                    case 106: return BarcodeType.Code128;
                    case 27:
                    case 119: return BarcodeType.DataMatrix;
                    case 28:
                    case 115: return BarcodeType.QRCode;
                    case 17:
                    case 114: return BarcodeType.PDF417;
                    case 5: return BarcodeType.Standard2of5;
                    case 7: return BarcodeType.Code93;
                    case 8: return BarcodeType.UPCA;
                    case 11: return BarcodeType.EAN13;
                    case 12: return BarcodeType.Code11;
                    case 14: return BarcodeType.MSI;
                    case 10:
                    case 68: return BarcodeType.EAN8;
                    case 15:
                    case 73:
                    case 125: return BarcodeType.EAN128;
                    case 32: return BarcodeType.Code32;
                    case 136: return BarcodeType.UPCAAdd5;
                    case 139: return BarcodeType.EAN13Add5;
                    default: return BarcodeType.Unknown;
                }
            }

            return default(BarcodeType);
        }
        /// <summary>
        /// Gives the number that ToggleBarcodeTypesViaIntent sends; unlisted types give -1, and
        /// numbers above 239 take the extended path there.
        /// </summary>
        private static int ConvertBarcodeToIntentType(BarcodeType barcodeType)
        {
            switch (barcodeType)
            {
                case BarcodeType.UPCA:
                    return 1;
                case BarcodeType.UPCE:
                    return 2;
                case BarcodeType.UPCE1:
                    return 12;
                case BarcodeType.Coupon:
                    return 85;
                case BarcodeType.Nec2of5:
                    return 79;
                case BarcodeType.DotCode:
                    return 46;
                case BarcodeType.HanXin:
                    return 72;
                case BarcodeType.Aztec:
                    return 61758;
                case BarcodeType.MaxiCode:
                    return 61478;
                case BarcodeType.Code128:
                    return 8;
                case BarcodeType.MSI:
                    return 11;
                case BarcodeType.Code16K:
                    return 123;
                case BarcodeType.CompositeTLC39:
                    return 61555;
                case BarcodeType.CompositeCCAB:
                    return 61526;
                case BarcodeType.CompositeCCC:
                    return 61525;
                case BarcodeType.UPUFICS:
                    return 61795;
                case BarcodeType.USPS4CB:
                    return 61776;
                case BarcodeType.NetherlandsKIX:
                    return 61510;
                case BarcodeType.AustralianPost:
                    return 61475;
                case BarcodeType.JapanPostal:
                    return 61474;
                case BarcodeType.UKPostal:
                    return 91;
                case BarcodeType.USPlanet:
                    return 90;
                case BarcodeType.USPostnet:
                    return 89;
                case BarcodeType.GS1DataBarOmnidirectional:
                    return 61581;
                case BarcodeType.GS1DataBarExpanded:
                    return 61524;
                case BarcodeType.GS1DataBarLimited:
                    return 61523;
                case BarcodeType.GridMatrix:
                    return 61522;
                case BarcodeType.Interleaved2of5:
                    return 6;
                case BarcodeType.Discrete2of5:
                    return 5;
                case BarcodeType.Matrix2of5:
                    return 61802;
                case BarcodeType.Trioptic:
                    return 13;
                case BarcodeType.EAN128:
                    return 14;
                case BarcodeType.EAN13Add2:
                    return 82;
                case BarcodeType.ISBT128:
                    return 84;
                case BarcodeType.EAN8:
                    return 4;
                case BarcodeType.EAN13:
                    return 3;
                case BarcodeType.Code39:
                    return 0;
                case BarcodeType.Code93:
                    return 9;
                case BarcodeType.Codabar:
                    return 7;
                case BarcodeType.Code11:
                    return 10;
                case BarcodeType.PDF417:
                    return 15;
                case BarcodeType.MicroPDF417:
                    return 227;
                case BarcodeType.QRCode:
                    return 61477;
                case BarcodeType.DataMatrix:
                    return 61476;
                default:
                    return -1;
            }
        }
        #endregion

        #region Event receivers (Broadcasts)
        /// <summary>
        /// Forwards each joined result to OnScan with true as the third argument.
        /// </summary>
        void OnScanCallback(string barcode, BarcodeType codetype)
        {
            OnScan(barcode, codetype, true);
        }

        /// <summary>
        /// A data broadcast stores its text in _barcode; a later symbology broadcast invokes the
        /// callback with that text and the converted type, then clears it. A symbology broadcast
        /// with no data before it gives an empty barcode, and a second data broadcast before the
        /// symbology one replaces the first.
        /// </summary>
        private class ScannerResultReceiver : BroadcastReceiver
        {
            private string _barcode = string.Empty;
            private readonly Action<string, BarcodeType> _onScanCallback;

            public ScannerResultReceiver(Action<string, BarcodeType> onScanCallback)
            {
                _onScanCallback = onScanCallback;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                string strContent = string.Empty;
                BarcodeType barcodeType1D = BarcodeType.Unknown;
                if (KEY_RECEIVE_SCANNED_DATA.Equals(intent.Action))
                {
                    Bundle bundle = intent.Extras;
                    if (bundle != null)
                    {
                        // Newlines are stripped, so "123\n" is reported as "123".
                        strContent = bundle.GetString("text").Replace("\n", "");
                        _barcode = strContent;
                    }
                }

                if (KEY_RECEIVE_SYMBOLOGY_DATA.Equals(intent.Action))
                {
                    barcodeType1D = ConvertIntentToBarcodeType(intent.Extras);
                    _onScanCallback.Invoke(_barcode, barcodeType1D);
                    _barcode = string.Empty;
                }
            }
        }
        private void SetStateVibration(bool state)
        {
            var intent = new Intent(KEY_SET_VIBRATION);
            intent.PutExtra("vibration", state);
            _context.SendBroadcast(intent);
        }

        private void SetStateSound(bool state)
        {
            var intent = new Intent(KEY_SET_SOUND);
            intent.PutExtra("sound", state);
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// Sends the close broadcast only while the service is open and clears the flag, so a later
        /// OpenScanService sends its start broadcast again.
        /// </summary>
        private void CloseScanService()
        {
            if (_scanServerIsOpen && _context != null)
            {
                var intent = new Intent(KEY_CLOSE_SCAN_SERVICE);
                intent.PutExtra("close", true);
                _context.SendBroadcast(intent);
                _scanServerIsOpen = false;
            }
        }
        #endregion
    }
}
