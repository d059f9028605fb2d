/*
 * Drives the scan service on Unitech handhelds through Android broadcasts and exposes it as a
 * BarcodeScanner. At construction it registers one receiver for two broadcasts: one carries the
 * decoded text, the other the symbology code. It then opens the service, snapshots the service's
 * settings file on the SD card, copies key-remap files and, on first run, enables EAN-13 add-ons.
 * Symbologies are switched by editing lines in that settings file and asking the service to reload
 * it, or by a settings broadcast when the file cannot be used. Scan results reach OnScan only when
 * the symbology broadcast follows the data broadcast.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.Content;
using Alnotor.CompactForms;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Compact.Core;
using Alnotor.Compact.Core.Android;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.UnitechElectronics
{
    /// <summary>
    /// Receives scan broadcasts through IIntentReceiverCallback, and triggers scans on the hardware
    /// key only while the scanner is turned on.
    /// </summary>
    public class UnitechDefaultScanner : BarcodeScanner, IIntentReceiverCallback
    {
        // Константы Unitech (ScanDefine)
        private const string KEY_TRIGGER_SOFTWARE_SCAN = "unitech.scanservice.software_scankey";
        /// <summary>
        /// The data and symbology actions are separate strings, so each received intent matches at
        /// most one of the two branches in OnIntentReceive.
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
        /// Both the service's save/load requests and the file edits in ToggleBarcodeTypeViaFile
        /// work on this file in the SD card root.
        /// </summary>
        private const string KEY_FILE_NAME_FOR_SCANNER_SETTINGS = "USISETTING.CFG";
        /// <summary>
        /// These three texts are shown once, on first run. The first one applies when the key
        /// config files could be written to the SD card. The other two give manual remap steps for
        /// the EA520 and HT330 models.
        /// </summary>
        private const string _messageAboutReassigningKeys = "Make sure that you have the scan buttons configured correctly. To do this, go to the application -KeyRemap-, enable -Enable Key Remap-, click on the three dots in the upper right corner, click on import. After these actions, the device will be ready for use.";
        private const string _messageAboutReassigningKeysManuallyEA520 = "Make sure that you have the scan buttons configured correctly. To do this, go to the application -KeyRemap-, enable -Enable Key Remap-, click on SCAN_LEFT and in Action field remap to key -UNKNOWN (0)-. Do the same with SCAN_RIGHT.";
        private const string _messageAboutReassigningKeysManuallyHT330 = "Make sure that you have the scan buttons configured correctly. To do this, go to the application -KeyRemap-, enable -Enable Key Remap-, click on SCAN_KEY and in Action field remap to key -UNKNOWN (0)-.";
        private readonly Context _context;
        private BroadcastReceiver _scanReceiver;
        private bool _isDisposed;
        /// <summary>
        /// Set by OpenScanService and cleared by CloseScanService, so the start broadcast is sent
        /// at most once while the service is open.
        /// </summary>
        private bool _scanServerIsOpen;
        /// <summary>
        /// Gates StartScan and StopScan; flipped only through TurnOnInternal and TurnOffInternal.
        /// </summary>
        private bool _canScan;
        /// <summary>
        /// Tracks registration so OnPause, OnResume and Dispose never unregister twice or register
        /// twice.
        /// </summary>
        private bool _receiverRegistered;
        /// <summary>
        /// Computed once in the constructor. Every file-based step is skipped when it is false.
        /// </summary>
        private readonly bool _sdcardAccessible;
        private string _pathToFileSettings = "/sdcard/" + KEY_FILE_NAME_FOR_SCANNER_SETTINGS;
        /// <summary>
        /// Snapshot of the settings file taken after a save request. EnableDefaultBarcodeTypes
        /// writes it back to restore the service's state.
        /// </summary>
        private string _defaultScanServiceSettings;
        /// <summary>
        /// Code of each symbology as it appears in the settings file. A line "\n&lt;code&gt;,&lt;0
        /// or 1&gt;" holds its state; for example EAN13 is toggled by rewriting "\n3,0" to "\n3,1".
        /// Types absent here cannot be toggled at all, by file or by intent.
        /// </summary>
        private Dictionary<BarcodeType, int> _barcodesParametersForTSD = new Dictionary<BarcodeType, int>()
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
            {BarcodeType.TriOptic39, 86},
            {BarcodeType.Code93, 9},
            {BarcodeType.Code11, 10},
            {BarcodeType.InterleavedTwoOfFive, 6},
            {BarcodeType.Discrete2of5, 5},
            {BarcodeType.Codabar, 7},
            {BarcodeType.MSI, 11},
            {BarcodeType.Matrix2of5, 618},
            {BarcodeType.USPostnet, 89},
            {BarcodeType.USPlanet, 90},
            {BarcodeType.UKPostal, 91},
            {BarcodeType.JapanPostal, 290},
            {BarcodeType.AustralianPost, 291},
            {BarcodeType.NetherlandsKix, 326},
            {BarcodeType.USPS4CB, 592},
            {BarcodeType.UPUFICS, 611},
            {BarcodeType.GS1DataBar14, 338},
            {BarcodeType.GS1DataBarLimited, 339},
            {BarcodeType.GS1DataBarExpanded, 340},
            {BarcodeType.CompositeC, 341},
            {BarcodeType.CompositeAB, 342},
            {BarcodeType.CompositeTLC39, 371},
            {BarcodeType.PDF417, 15},
            {BarcodeType.MicroPdf417, 227},
            {BarcodeType.Code16K, 123},
            {BarcodeType.DataMatrix, 292},
            {BarcodeType.MaxiCode, 294},
            {BarcodeType.QRCode, 293},
            {BarcodeType.MicroQR, 573},
            {BarcodeType.Aztec, 574},
            {BarcodeType.HanXin, 1167},
            {BarcodeType.UPCAAddon2, 3001},
            {BarcodeType.UPCAAddon5, 3002},
            {BarcodeType.UPCEAddon2, 3005},
            {BarcodeType.UPCEAddon5, 3006},
            {BarcodeType.EAN13Addon2, 3013},
            {BarcodeType.EAN13Addon5, 3014},
            {BarcodeType.UPCEANAddon2, 3019},
            {BarcodeType.UPCEANAddon5, 3020},
        };
        /// <summary>
        /// Read only when building an extended settings broadcast: the value divided by 256 becomes
        /// the EXT byte. A type missing here gets EXT 0.
        /// </summary>
        private Dictionary<BarcodeType, int> _barcodesHexForTSD = new Dictionary<BarcodeType, int>()
        {
            {BarcodeType.PDF417, 15},
            {BarcodeType.MicroPdf417, 227},
            {BarcodeType.DataMatrix, 292},
            {BarcodeType.MaxiCode, 294},
            {BarcodeType.QRCode, 293},
            {BarcodeType.Aztec, 574},
            {BarcodeType.HanXin, 1167},
            {BarcodeType.UPCEANAddon2, 3019},
            {BarcodeType.CompositeC, 341},
            {BarcodeType.CompositeTLC39, 371},
            {BarcodeType.Coupon, 85},
            {BarcodeType.UPCEANAddon5, 3020},
            {BarcodeType.USPostnet, 89},
            {BarcodeType.USPlanet, 90},
            {BarcodeType.UKPostal, 91},
            {BarcodeType.JapanPostal, 290},
            {BarcodeType.AustralianPost, 291},
            {BarcodeType.NetherlandsKix, 326},
            {BarcodeType.GS1DataBar, 338},
            {BarcodeType.GS1DataBarLimited, 339},
            {BarcodeType.GS1DataBarExpanded, 340},
            {BarcodeType.UPCA, 1},
            {BarcodeType.UPCE, 85},
            {BarcodeType.MicroQR, 85},
            {BarcodeType.CompositeAB, 342},
            {BarcodeType.UPUFICS, 611},
            {BarcodeType.USPS4CB, 592},
            {BarcodeType.Matrix2of5, 618},
        };
        /// <summary>
        /// Device model selects both the key-config resource name and the manual first-run message.
        /// </summary>
        private string _modelDevice = Build.Model;
        private string _settingsFileName = "key_config.xml";
        private Keycode _scanButton;
        /// <summary>
        /// Shared by the constructor and OnResume so re-registration listens for the same two
        /// actions.
        /// </summary>
        private IntentFilter _filter = new IntentFilter();
        /// <summary>
        /// Holds the text from a data broadcast until the matching symbology broadcast arrives.
        /// </summary>
        private string _barcode = string.Empty;
        private readonly char[] _characterForTrimming = {'\n'};

        public override bool IsTurnedOn => _canScan;

        public UnitechDefaultScanner(Context context)
        {
            // Probed before anything else, because OpenScaner at the end of the constructor
            // depends on it.
            _sdcardAccessible = IsSdcardAccessible();

            _context = context;

            // Wraps this instance as its callback, so received broadcasts are handed to
            // OnIntentReceive.
            var intentReceiver = new IntentReceiver(this);

            _filter.AddAction(KEY_RECEIVE_SCANNED_DATA);
            _filter.AddAction(KEY_RECEIVE_SYMBOLOGY_DATA);

            // The receiver is registered before the service is started, so results broadcast right
            // after startup are not missed.
            _context.SafeRegisterReceiver(_scanReceiver ?? (_scanReceiver = intentReceiver), _filter, true);
            _receiverRegistered = true;

            OpenScaner();
        }

        private void OpenScaner()
        {
            // The steps run in a fixed order. The service is started, then asked to save its
            // settings. That saved file is snapshotted as the defaults, and the key files are
            // written. Scan-to-key is then turned off and first-run toggles are applied to the
            // file. Finally the service is told to reload the file, which picks up those toggles.
            OpenScanService();
            if (_sdcardAccessible)
            {
                SaveScanServiceSettings();
                ReadDefaultScanServiceSettings();
                CreateSettingsForKeys();
            }
            // Sent even without SD card access. Turning scan-to-key off keeps scans arriving as
            // data broadcasts rather than as key input.
            SetStateScan2Key(false);
            FirstRun();
            if (_sdcardAccessible)
            {
                LoadScanServerSettings();
            }
        }

        /// <summary>
        /// Probes write access by creating and deleting a uniquely named file in /sdcard. Only
        /// UnauthorizedAccessException is turned into false.
        /// </summary>
        private static bool IsSdcardAccessible()
        {
            try
            {
                var guid = Guid.NewGuid();
                System.IO.File.Create($"/sdcard/{guid}.txt");
                System.IO.File.Delete($"/sdcard/{guid}.txt");
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Flips one symbology by text replacement in the settings file. Enabling TriOptic39 (code
        /// 86) replaces "\n86,0" with "\n86,1". If the line already has the target value, the file
        /// is unchanged. The reload request is sent in both cases.
        /// </summary>
        private void ToggleBarcodeTypeViaFile(BarcodeType barcode, bool enable)
        {
            if (_barcodesParametersForTSD.ContainsKey(barcode))
            {
                // Without the file or SD card access, the change falls back to a settings
                // broadcast instead.
                if (System.IO.File.Exists(_pathToFileSettings) && _sdcardAccessible)
                {
                    Thread.Sleep(1000);  // Здесь имеет место проблема, когда читается файл с неполной автозаписью

                    string fileContent = System.IO.File.ReadAllText(_pathToFileSettings);

                    fileContent = fileContent.Replace($"\n{_barcodesParametersForTSD[barcode]},{Convert.ToInt32(!enable)}",
                        $"\n{_barcodesParametersForTSD[barcode]},{Convert.ToInt32(enable)}");

                    // Only the file is changed here; the service applies it after the reload
                    // request below.
                    System.IO.File.WriteAllText(_pathToFileSettings, fileContent);

                    if (_sdcardAccessible)
                    {
                        LoadScanServerSettings();
                    }
                }
                else
                {
                    Log.Write("ScanService settings file is not available");
                    ToggleBarcodeTypesViaIntent(barcode, enable);
                }
            }
        }

        /// <summary>
        /// Leaves the previous snapshot unchanged when the file does not exist yet.
        /// </summary>
        private void ReadDefaultScanServiceSettings()
        {
            if (System.IO.File.Exists(_pathToFileSettings))
            {
                _defaultScanServiceSettings = System.IO.File.ReadAllText(_pathToFileSettings);
            }
        }

        /// <summary>
        /// Does nothing until a snapshot was taken and the file exists.
        /// </summary>
        private void WriteDefaultScanServiceSettings()
        {
            if (System.IO.File.Exists(_pathToFileSettings) && _defaultScanServiceSettings != null)
            {
                System.IO.File.WriteAllText(_pathToFileSettings, _defaultScanServiceSettings);
            }
        }

        /// <summary>
        /// The flag is stored as a string. Any value other than "false", including a missing key
        /// (read as ""), counts as a first run.
        /// </summary>
        private void FirstRun()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(_context);

            if (prefs.GetString("firstrun", "") != "false")
            {
                FirstRunEnableEAN13_2_5();

                ShowFirstRunMessage();

                var editor = prefs.Edit();
                // The flag is committed only after the toggles and the message request, so an
                // exception before this line repeats the first-run steps on the next start.
                editor?.PutString("firstrun", "false").Commit();
            }
        }

        /// <summary>
        /// Both add-ons exist in _barcodesParametersForTSD (3013 and 3014), so they go through the
        /// file or the intent path.
        /// </summary>
        private void FirstRunEnableEAN13_2_5()
        {
            ToggleBarcodeTypeViaFile(BarcodeType.EAN13Addon2, true);
            ToggleBarcodeTypeViaFile(BarcodeType.EAN13Addon5, true);
        }

        /// <summary>
        /// Queued on the thread pool so the constructor does not wait on the message box.
        /// </summary>
        private void ShowFirstRunMessage()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                // With SD card access the key config files were written, so the user only needs to
                // import them.
                if (_sdcardAccessible)
                {
                    MessageBox.Show(_context, LR.Get(_messageAboutReassigningKeys), LR.Get("Initial setup"), MessageBoxButtons.OK);
                    return;
                }

                // Models other than EA520 and HT330 get no message when the SD card cannot be
                // written.
                switch (_modelDevice)
                {
                    case "EA520":
                        MessageBox.Show(_context, LR.Get(_messageAboutReassigningKeysManuallyEA520), LR.Get("Initial setup"), MessageBoxButtons.OK);
                        return;
                    case "HT330":
                        MessageBox.Show(_context, LR.Get(_messageAboutReassigningKeysManuallyHT330), LR.Get("Initial setup"), MessageBoxButtons.OK);
                        return;
                }
            });
        }

        private void SetStateScan2Key(bool state)
        {
            // Broadcasts the scan-to-key switch with a boolean "scan2key" extra.
            var intent = new Intent(KEY_SET_SCAN2KEY);
            intent.PutExtra("scan2key", state);
            _context.SendBroadcast(intent);
        }

        private void SetStateCanScan(bool state)
        {
            _canScan = state;
        }

        /// <summary>
        /// Re-registers the receiver removed in OnPause. It also re-snapshots the settings, so
        /// restoring defaults later uses the state from the latest resume.
        /// </summary>
        protected override void OnResume()
        {
            if (!_receiverRegistered)
            {
                _context.SafeRegisterReceiver(_scanReceiver, _filter, true);
                _receiverRegistered = true;
            }

            if (_sdcardAccessible)
            {
                SaveScanServiceSettings();
                ReadDefaultScanServiceSettings();
            }
        }

        /// <summary>
        /// Unregisters so no scan broadcasts are handled while paused; OnResume restores it.
        /// </summary>
        protected override void OnPause()
        {
            if (_receiverRegistered)
            {
                _context.UnregisterReceiver(_scanReceiver);
                _receiverRegistered = false;
            }
        }

        /// <summary>
        /// Turning on only sets the flag. The service itself stays open either way.
        /// </summary>
        protected override void TurnOnInternal()
        {
            SetStateCanScan(true);
        }

        protected override void TurnOffInternal()
        {
            SetStateCanScan(false);
        }

        private void OpenScanService()
        {
            if (!_scanServerIsOpen && _context != null)
            {
                var startScanServiceIntent = new Intent(KEY_ENABLE_SCAN_SERVICE);
                _context.SendBroadcast(startScanServiceIntent);
                _scanServerIsOpen = true;
            }
        }

        //Вызывает загрузку настроек из файла
        private void LoadScanServerSettings()
        {
            if (!System.IO.File.Exists(_pathToFileSettings))
                return;

            var loadScanServerSettingsIntent = new Intent(KEY_LOAD_SCANNER_SETTINGS);
            loadScanServerSettingsIntent.PutExtra("Path", string.Empty);
            _context.SendBroadcast(loadScanServerSettingsIntent);
        }

        //Вызывает запись настроек в файл
        private void SaveScanServiceSettings()
        {
            var scanSettingsIntent = new Intent(KEY_SAVE_SCANNER_SETTINGS);
            scanSettingsIntent.PutExtra("Path", string.Empty);
            _context.SendBroadcast(scanSettingsIntent);
        }

        /// <summary>
        /// Copies a model-specific key config from embedded resources to the SD card. For model
        /// "EA520" it looks for resource "…Resources.EA520key_config.xml".
        /// </summary>
        private void CreateSettingsForKeys()
        {
            try
            {
                var settingsFileName = $"{_modelDevice}{_settingsFileName}";
                var resource = $"Alnotor.IntegrationsLib.UnitechElectronics.Resources.{settingsFileName}";
                var manifestResources = GetType().Assembly.GetManifestResourceNames();

                // Models without a matching resource leave the SD card untouched.
                if (!manifestResources.ContainsCaseInsensitive(resource))
                {
                    return;
                }
                using (var stream = GetType().Assembly.GetManifestResourceStream(resource))
                using (var keyConfigReader = new StreamReader(stream, Encoding.UTF8))
                {
                    var keyConfig = keyConfigReader.ReadToEnd();
                    // The text is written twice, as key_config.xml and keys_config.txt, in UTF-8
                    // without a byte order mark.
                    var utf8NoBOM = new UTF8Encoding(false);
                    System.IO.File.WriteAllText("/sdcard/" + _settingsFileName, keyConfig, utf8NoBOM);
                    System.IO.File.WriteAllText("/sdcard/keys_config.txt", keyConfig, utf8NoBOM);
                }

                // A missing copy after writing is reported through the FileNotFoundException
                // branch. Other exceptions are logged too, and none leaves this method.
                if (!System.IO.File.Exists("/sdcard/keys_config.txt"))
                {
                    throw new FileNotFoundException();
                }
            }
            catch (FileNotFoundException e)
            {
                Log.Write("The file with the key settings is missing", e);
            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Restores the snapshot taken at start or the latest resume, then asks the service to
        /// reload it.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            WriteDefaultScanServiceSettings();
            if (_sdcardAccessible)
            {
                LoadScanServerSettings();
            }
        }

        /// <summary>
        /// For exclusive enabling, every symbology is first switched off by broadcast. The settings
        /// are then saved to the file, so the file edit starts from an all-off state.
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

        //На данный момент в TSD отсутствует возможность настройки файла настроек
        private void ToggleBarcodeTypesViaIntent(BarcodeType barcodeType, bool enable)
        {
            var barcode = ConvertBarcodeToIntentType(barcodeType);
            if (barcode < 0)
                return;
            // Codes above 239 do not fit the NUM byte alone and are sent as extended. An unknown
            // type maps to -1 and sends nothing.
            var isBarcodeExtended = barcode > 239;

            var bundle = new Bundle();
            bundle.PutInt("INDEX", 1);
            bundle.PutBoolean("EXTEND", isBarcodeExtended);
            // The cast keeps the low 8 bits of the code. For Aztec (0xF13E) NUM is 0x3E, that is
            // 62. MicroPdf417 (227) is not extended, so NUM is the byte 0xE3, which reads as -29
            // when signed.
            bundle.PutByte("NUM", (sbyte)barcode);
            bundle.PutByte("VALUE", (sbyte)Convert.ToByte(enable));

            if (isBarcodeExtended)
            {
                // EXT comes from a different table than NUM. For Aztec it is 574 / 256 = 2 in
                // integer division; without an entry it is 0 / 256 = 0.
                _barcodesHexForTSD.TryGetValue(barcodeType, out var hex);
                hex = hex / 256;
                bundle.PutByte("EXT", (sbyte)hex);
            }

            var broadcast = new Intent().SetAction(KEY_SCANSERVICE_SETTING).PutExtras(bundle);
            _context.SendBroadcast(broadcast);
        }

        /// <summary>
        /// One broadcast switches off every symbology; EnableBarcodeType relies on it for exclusive
        /// enabling.
        /// </summary>
        private void DisableAllBarcodes()
        {
            var disableAllIntent = new Intent(KEY_SCANSERVICE_DISABLE_ALL);
            _context.SendBroadcast(disableAllIntent);
        }

        //Посылает широковещательное сообщение на триггер сканирования.
        public void StartScan()
        {
            if (_context != null && _canScan)
            {
                var scanIntent = new Intent(KEY_TRIGGER_SOFTWARE_SCAN);
                scanIntent.PutExtra("scan", true);
                _context.SendBroadcast(scanIntent);
            }
        }

        // Прекращение сканирования для кнопок.
        public void StopScan()
        {
            if (_context != null && _canScan)
            {
                var stopIntent = new Intent(KEY_TRIGGER_SOFTWARE_SCAN);
                stopIntent.PutExtra("scan", false);
                _context.SendBroadcast(stopIntent);
            }
        }
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // RepeatCount 0 ignores auto-repeat, so holding the key sends one start. The event is
            // marked handled so the key goes no further.
            if (e.KeyCode == _scanButton && e.Event.RepeatCount == 0)
            {
                StartScan();
                e.Handled = true;
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            // Releasing the scan key stops the scan that the matching key-down started.
            if (e.KeyCode == _scanButton && e.Event.RepeatCount == 0)
            {
                StopScan();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Maps the integer "text" extra of a symbology broadcast to a BarcodeType. Several codes
        /// share a type; 15, 73 and 125 all give EAN128. Unknown codes give None, and a null bundle
        /// gives the enum's default value.
        /// </summary>
        private BarcodeType ConvertIntentToBarcodeType(Bundle bundle)
        {
            BarcodeType barcodeType;
            if (bundle != null)
            {
                switch (bundle.GetInt("text"))
                {
                    case 1:
                        return BarcodeType.Code39;
                    case 2:
                        return BarcodeType.Codabar;
                    case 3:
                    case 106:
                        return BarcodeType.Code128;
                    case 5:
                        return BarcodeType.Standard2of5;
                    case 7:
                        return BarcodeType.Code93;
                    case 8:
                        return BarcodeType.UPCA;
                    case 10:
                    case 68:
                        return BarcodeType.EAN8;
                    case 11:
                        return BarcodeType.EAN13;
                    case 12:
                        return BarcodeType.Code11;
                    case 14:
                        return BarcodeType.MSI;
                    case 15:
                    case 73:
                    case 125:
                        return BarcodeType.EAN128;
                    case 16:
                        return BarcodeType.UPCE1;
                    case 17:
                    case 114:
                        return BarcodeType.PDF417;
                    case 23:
                        return BarcodeType.Coupon;
                    case 25:
                        return BarcodeType.ISBT128;
                    case 26:
                        return BarcodeType.MicroPdf417;
                    case 27:
                    case 119:
                        return BarcodeType.DataMatrix;
                    case 28:
                    case 115:
                        return BarcodeType.QRCode;
                    case 30:
                        return BarcodeType.USPostnet;
                    case 31:
                        return BarcodeType.USPlanet;
                    case 32:
                        return BarcodeType.Code32;
                    case 37:
                        return BarcodeType.MaxiCode;
                    case 39:
                        return BarcodeType.UKPostal;
                    case 48:
                        return BarcodeType.RSS14;
                    case 49:
                        return BarcodeType.RSSLimited;
                    case 50:
                        return BarcodeType.RSSExpanded;
                    case 72:
                        return BarcodeType.UPCAAddon2;
                    case 80:
                        return BarcodeType.UPCE1Addon2;
                    case 90:
                        return BarcodeType.UKPlessey;
                    case 136:
                    case 137:
                        return BarcodeType.UPCAAddon5;
                    case 139:
                        return BarcodeType.EAN13Addon5;
                    default:
                        barcodeType = BarcodeType.None;
                        break;
                }
            }
            else
            {
                barcodeType = default(BarcodeType);
            }
            return barcodeType;
        }

        /// <summary>
        /// Gives the code used by ToggleBarcodeTypesViaIntent. Small values go in NUM directly.
        /// Values above 239, such as 0xF025 for QRCode, are sent as extended. Any unlisted type
        /// returns -1 and no broadcast is sent.
        /// </summary>
        private int ConvertBarcodeToIntentType(BarcodeType barcodeType)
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
                case BarcodeType.UPCEANAddon5:
                    return 79;
                case BarcodeType.UPCEANAddon2:
                    return 46;
                case BarcodeType.HanXin:
                    return 72;
                case BarcodeType.Aztec:
                    return 0xF13E;
                case BarcodeType.MaxiCode:
                    return 0xF026;
                case BarcodeType.Code128:
                    return 8;
                case BarcodeType.MSI:
                    return 11;
                case BarcodeType.Code16K:
                    return 123;
                case BarcodeType.CompositeTLC39:
                    return 0xF073;
                case BarcodeType.CompositeAB:
                    return 0xF056;
                case BarcodeType.CompositeC:
                    return 0xF055;
                case BarcodeType.UPUFICS:
                    return 0xF163;
                case BarcodeType.USPS4CB:
                    return 0xF150;
                case BarcodeType.NetherlandsKix:
                    return 0xF046;
                case BarcodeType.AustralianPost:
                    return 0xF023;
                case BarcodeType.JapanPostal:
                    return 0xF022;
                case BarcodeType.UKPostal:
                    return 91;
                case BarcodeType.USPlanet:
                    return 90;
                case BarcodeType.USPostnet:
                    return 89;
                case BarcodeType.GS1DataBar14:
                    return 0xF08D;
                case BarcodeType.GS1DataBarExpanded:
                    return 0xF054;
                case BarcodeType.GS1DataBarLimited:
                    return 0xF053;
                case BarcodeType.GS1DataBarOmnidirectional:
                    return 0xF052;
                case BarcodeType.InterleavedTwoOfFive:
                    return 6;
                case BarcodeType.Discrete2of5:
                    return 5;
                case BarcodeType.Matrix2of5:
                    return 0xF16A;
                case BarcodeType.TriOptic39:
                    return 13;
                case BarcodeType.EAN128:
                    return 14;
                case BarcodeType.EAN13Addon2:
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
                case BarcodeType.MicroPdf417:
                    return 227;
                case BarcodeType.QRCode:
                    return 0xF025;
                case BarcodeType.DataMatrix:
                    return 0xF024;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Scan results come as two broadcasts. The data broadcast only stores the trimmed text.
        /// The symbology broadcast then reports that text with its type and clears it. A symbology
        /// broadcast with no data before it reports an empty string. A second data broadcast before
        /// the symbology replaces the stored text.
        /// </summary>
        public void OnIntentReceive(Context context, Intent intent)
        {
            var result = string.Empty;
            var type = BarcodeType.None;
            if (KEY_RECEIVE_SCANNED_DATA.Equals(intent.Action))
            {
                var extras = intent.Extras;
                if (extras != null)
                {
                    // Only trailing newlines are removed, for example "4601234567890\n" becomes
                    // "4601234567890".
                    result = extras.GetString("text").TrimEnd(_characterForTrimming);
                    _barcode = result;
                }
            }
            if (KEY_RECEIVE_SYMBOLOGY_DATA.Equals(intent.Action))
            {
                var extras = intent.Extras;
                type = ConvertIntentToBarcodeType(extras);

                OnScanCallback(_barcode, type);
                _barcode = string.Empty;
            }
        }

        /// <summary>
        /// Passes true as the third argument of OnScan for every received scan.
        /// </summary>
        private void OnScanCallback(string barcode, BarcodeType codetype)
        {
            OnScan(barcode, codetype, true);
        }

        //Включает/Выключает вибро при сканировании
        private void SetStateVibration(bool state)
        {
            var vibrationIntent = new Intent(KEY_SET_VIBRATION);
            vibrationIntent.PutExtra("vibration", state);
            _context.SendBroadcast(vibrationIntent);
        }

        //Включает/Выключает звук при сканировании
        private void SetStateSound(bool state)
        {
            var soundIntent = new Intent(KEY_SET_SOUND);
            soundIntent.PutExtra("sound", state);
            _context.SendBroadcast(soundIntent);
        }

        /// <summary>
        /// Sends the close action with "close" set to true, and only when the service was marked
        /// open. Clearing the flag lets OpenScanService start the service again.
        /// </summary>
        private void CloseScanService()
        {
            if (_context != null && _scanServerIsOpen)
            {
                var closeScanServiceIntent = new Intent(KEY_CLOSE_SCAN_SERVICE);
                closeScanServiceIntent.PutExtra("close", true);
                _context.SendBroadcast(closeScanServiceIntent);
                _scanServerIsOpen = false;
            }
        }

        /// <summary>
        /// Cleanup runs once, guarded by _isDisposed. The receiver is unregistered only if still
        /// registered, then disposed and released. Exceptions, including those from the base
        /// Dispose, are logged and not rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!_isDisposed)
                {
                    _isDisposed = true;
                    if (disposing)
                    {
                        if (_receiverRegistered)
                        {
                            _context.UnregisterReceiver(_scanReceiver);
                            _receiverRegistered = false;
                        }
                        _scanReceiver.Dispose();
                        _scanReceiver = null;

                    }
                }
                // Runs on every call, including repeated ones, because it sits outside the
                // _isDisposed check.
                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }
    }
}
