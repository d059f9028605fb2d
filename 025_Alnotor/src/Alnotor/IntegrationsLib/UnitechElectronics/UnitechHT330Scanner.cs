/*
 * Drives a scan service entirely through broadcast intents. The constructor registers a receiver
 * for the data and data-type actions, enables the service and switches off scan2key. On the app's
 * first run it also pushes symbology settings and shows a one-time message. Pressing and releasing
 * the scan key sends software trigger start and stop broadcasts while the scanner is on. Each scan
 * arrives as a data broadcast followed by a data-type broadcast, and OnScan runs on the second.
 * Enabling or disabling a BarcodeType becomes a setting broadcast built from the lookup tables.
 */
using Android.Content;
using Android.OS;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Android.Preferences;
using Alnotor.Compact.Core;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.IntegrationsLib.UnitechElectronics
{
    class UnitechHT330Scanner : BarcodeScanner, IIntentReceiverCallback
    {
        private const string KEY_TRIGGER_SOFTWARE_SCAN = "unitech.scanservice.software_scankey";
        private const string KEY_ENABLE_SCAN_SERVICE = "unitech.scanservice.start";
        private const string KEY_SCAN_DATATYPE = "unitech.scanservice.datatype";
        private const string KEY_SCAN_DATA = "unitech.scanservice.data";
        private const string KEY_SCANSERVICE_SETTING = "unitech.scanservice.setting";
        private const string KEY_SCANSERVICE_DISABLE_ALL = "unitech.scanservice.disable_all";
        private const string KEY_SET_SCAN2KEY = "unitech.scanservice.scan2key_setting";
        protected const string KEY_SAVE_SCANNER_SETTINGS = "unitech.scanservice.save_setting";
        protected const string KEY_LOAD_SCANNER_SETTINGS = "unitech.scanservice.load_setting";
        private const string _messageAboutReassigningKeysManually = "Make sure that you have the scan buttons configured correctly. To do this, go to the application -KeyRemap-, enable -Enable Key Remap-," +
            " click on SCAN_KEY and in Action field remap to key -UNKNOWN (0)-.";
        private BroadcastReceiver _scanReceiver;
        private bool _scanServerIsOpen = false;
        private bool _canScan = false;
        private IntentFilter _filter = new IntentFilter();

        /// <summary>
        /// Used only for extended settings, where the value divided by 0x100 becomes the EXT byte.
        /// Every type whose entry in _barcodeTypeToIntentDictionary exceeds 239 has an entry here;
        /// for Aztec, 0x23E / 0x100 gives 2.
        /// </summary>
        private readonly Dictionary<BarcodeType, int> _EXTIntentParameterForBarcodes = new Dictionary<BarcodeType, int>()
        {
            {BarcodeType.DataMatrix, 0x124},
            {BarcodeType.MaxiCode, 0x126},
            {BarcodeType.QRCode, 0x125},
            {BarcodeType.Aztec, 0x23E},
            {BarcodeType.JapanPost, 0x122},
            {BarcodeType.AustralianPost, 0x123},
            {BarcodeType.MicroQR, 0x23D},
            {BarcodeType.Matrix2of5, 0x26A},
            {BarcodeType.USPS4CB, 0x250 },
        };
        /// <summary>
        /// Maps the integer in the "text" extra of a data-type broadcast to a BarcodeType; codes
        /// not listed become (BarcodeType)(-1).
        /// </summary>
        private readonly Dictionary<int, BarcodeType> _intentToBarcodeTypeDictionary = new Dictionary<int, BarcodeType>
        {
            {0x0A, BarcodeType.UPC_A},
            {0x09, BarcodeType.UPC_E},
            {0x0B, BarcodeType.Bookland},
            {0x0208, BarcodeType.AustralianPost},
            {0x0104, BarcodeType.Aztec},
            {0x10, BarcodeType.Codabar},
            {0x1B, BarcodeType.Code11},
            {0x02, BarcodeType.Code128},
            {0x0D, BarcodeType.Code39},
            {0x0E, BarcodeType.Code93},
            {0x0105, BarcodeType.DataMatrix},
            {0x03, BarcodeType.EAN128},
            {0x08, BarcodeType.EAN13},
            {0x07, BarcodeType.EAN8},
            {0x11, BarcodeType.Interleaved2of5},
            {0x0209, BarcodeType.JapanPost},
            {0x18, BarcodeType.Matrix2of5},
            {0x0106, BarcodeType.MaxiCode},
            {0x101, BarcodeType.MicroPDF417},
            {0x103, BarcodeType.MicroQR},
            {0x1C, BarcodeType.MSI},
            {0x100, BarcodeType.PDF417},
            {0x102, BarcodeType.QRCode},
            {0x200, BarcodeType.USPostnet},
            {0x203, BarcodeType.USPlanet},
            {0x201, BarcodeType.USPS4CB},
        };

        /// <summary>
        /// Gives the setting number sent when a type is toggled. Values above 239 go out as
        /// extended settings, with only their low byte as NUM.
        /// </summary>
        private readonly Dictionary<BarcodeType, int> _barcodeTypeToIntentDictionary = new Dictionary<BarcodeType, int>
        {
            {BarcodeType.UPC_A, 0x01},
            {BarcodeType.UPC_E, 0x02},
            {BarcodeType.Bookland, 0x53},
            {BarcodeType.AustralianPost, 0xF023},
            {BarcodeType.Aztec, 0xF13E},
            {BarcodeType.Codabar, 0x07},
            {BarcodeType.Code11, 0x0a},
            {BarcodeType.Code128, 0x08},
            {BarcodeType.Code39, 0x00},
            {BarcodeType.Code93, 0x09},
            {BarcodeType.DataMatrix, 0xF024},
            {BarcodeType.EAN128, 0x0e},
            {BarcodeType.EAN13, 0x03},
            {BarcodeType.EAN8, 0x04},
            {BarcodeType.Interleaved2of5, 0x06},
            {BarcodeType.JapanPost, 0xF022},
            {BarcodeType.Matrix2of5, 0xF16A},
            {BarcodeType.MaxiCode, 0xF026},
            {BarcodeType.MicroPDF417, 0xE3},
            {BarcodeType.MicroQR, 0xF13D},
            {BarcodeType.MSI, 0x0b},
            {BarcodeType.PDF417, 0x0F},
            {BarcodeType.QRCode, 0xF025},
            {BarcodeType.USPostnet, 0x59},
            {BarcodeType.USPlanet, 0x5A},
            {BarcodeType.USPS4CB, 0xF150},
        };


        /// <summary>
        /// Each pair is sent once, on the first run, as the EXT and NUM bytes of an extended
        /// setting with VALUE 1.
        /// </summary>
        private List<(int index, int num)> _parametersForFirstRunSymbologySetup = new List<(int index, int num)>()
                {
                    (0x0B, 0xC9),
                    (0x0B, 0xCA),
                    (0x0B, 0xC5),
                    (0x0B, 0xC6),
                    (0x00, 0x28),
                    (0x0B, 0xB9),
                    (0x0B, 0xBA),
                    (0x00, 0x22)
                };

        private readonly Context _context;
        /// <summary>
        /// Not assigned in this class, so it keeps Keycode's default value 0. The first-run message
        /// asks for the scan key to be remapped to UNKNOWN (0), which is what the key handlers
        /// compare against.
        /// </summary>
        private Keycode _scanButton;
        /// <summary>
        /// Holds the text of the last data broadcast until the matching data-type broadcast
        /// delivers it, and is cleared after each delivery.
        /// </summary>
        private string _barcode = string.Empty;
        /// <summary>
        /// Only trailing newlines are stripped from scanned text.
        /// </summary>
        private readonly char[] _characterForTrimming = new[] { '\n' };

        /// <summary>
        /// Reports _canScan, which gates only the software trigger; OnIntentReceive forwards scan
        /// data whether or not it is set.
        /// </summary>
        public override bool IsTurnedOn
        {
            get
            {
                return _canScan;
            }
        }

        /// <summary>
        /// The receiver listens for both actions because each scan arrives as one broadcast of
        /// each.
        /// </summary>
        public UnitechHT330Scanner(Context context)
        {
            _context = context;
            _scanReceiver = new IntentReceiver(this);
            _filter.AddAction(KEY_SCAN_DATA);
            _filter.AddAction(KEY_SCAN_DATATYPE);
            _context.SafeRegisterReceiver(_scanReceiver, _filter, exported: true);
            OpenScaner();
        }

        /// <summary>
        /// The setting broadcasts are sent only after the enable broadcast.
        /// </summary>
        private void OpenScaner()
        {
            OpenScanService();
            SetStateScan2Key(false);
            FirstRun();
        }

        private void OpenScanService()
        {
            // _scanServerIsOpen is never reset here, so the enable broadcast goes out once per
            // instance.
            if (!_scanServerIsOpen && _context != null)
            {
                Intent enableScanIntent = new Intent(KEY_ENABLE_SCAN_SERVICE);
                _context.SendBroadcast(enableScanIntent);
                _scanServerIsOpen = true;
            }
        }

        private void SetStateScan2Key(bool state)
        {
            Intent intentSetState = new Intent(KEY_SET_SCAN2KEY);
            intentSetState.PutExtra("scan2key", state);
            _context.SendBroadcast(intentSetState);
        }

        private void FirstRun()
        {
            var _sharedPs = PreferenceManager.GetDefaultSharedPreferences(this._context);
            // A missing key reads as "", which differs from bool.FalseString ("False"), so setup
            // runs on the first start. Afterward the stored "False" skips it, also for new
            // instances, because the default shared preferences belong to the app.
            if (_sharedPs.GetString("firstrun", "") != bool.FalseString)
            {
                FirstRunSymbologySetup();
                ShowFirstRunMessage();
                var _prefsEditor = _sharedPs.Edit();
                if (_prefsEditor != null)
                {
                    // Commit writes synchronously. If the editor is null, the flag is not stored
                    // and setup repeats on the next start.
                    _prefsEditor.PutString("firstrun", bool.FalseString).Commit();
                }
            }
        }

        private void FirstRunSymbologySetup()
        {
            // One broadcast per pair, each with INDEX 2 and EXTEND true. The (sbyte)(byte) cast
            // keeps the bit pattern, so 0xC9 goes out as -55, which is 0xC9 as a Java byte.
            foreach ((int index, int num) i in _parametersForFirstRunSymbologySetup)
            {
                Bundle b = new Bundle();
                b.PutInt("INDEX", 2);
                b.PutBoolean("EXTEND", true);
                b.PutByte("EXT", (sbyte)(byte)i.index);
                b.PutByte("NUM", (sbyte)(byte)i.num);
                b.PutByte("VALUE", 1);
                var intentSetSymbology = new Intent().SetAction(KEY_SCANSERVICE_SETTING).PutExtras(b);
                _context.SendBroadcast(intentSetSymbology);
            }
        }

        private void ShowFirstRunMessage()
        {
            // Runs as a thread-pool work item, so the constructor returns without waiting for the
            // message.
            ThreadPool.QueueUserWorkItem(o =>
            {
                MessageBox.Show(_context, LR.Get(_messageAboutReassigningKeysManually), LR.Get("Initial setup"), MessageBoxButtons.OK);
            });
        }

        /// <summary>
        /// Called on every OnResume with the same path that LoadScanServerSettings sends, so
        /// EnableDefaultBarcodeTypes requests the settings saved at the last resume.
        /// </summary>
        private void SaveScanServiceSettings()
        {
            Intent saveScanServiceSettingsIntent = new Intent();
            Bundle b = new Bundle();
            b.PutString("Path", "/sdcard/");
            saveScanServiceSettingsIntent.SetAction(KEY_SAVE_SCANNER_SETTINGS).PutExtras(b);
            _context.SendBroadcast(saveScanServiceSettingsIntent);
        }

        private void LoadScanServerSettings()
        {
            Intent loadScaner = new Intent();
            Bundle b = new Bundle();
            b.PutString("Path", "/sdcard/");
            loadScaner.SetAction(KEY_LOAD_SCANNER_SETTINGS).PutExtras(b);
            _context.SendBroadcast(loadScaner);
        }

        private void SetStateCanScan(bool canScan)
        {
            _canScan = canScan;
        }
        /// <summary>
        /// Values above 239 are sent as extended settings. For Aztec, 0xF13E is above 239, so the
        /// (sbyte) cast gives NUM the low byte 0x3E and EXT becomes 0x23E / 0x100 = 2. Code128 maps
        /// to 0x08 and is sent as NUM 8 with no EXT. An unmapped type yields -1, which is not above
        /// 239, so it goes out as NUM -1. VALUE is 1 to enable and 0 to disable.
        /// </summary>
        private void ToggleBarcodeTypesViaIntent(BarcodeType barcodeType, bool enable)
        {
            int intentParameter = ConvertBarcodeTypeToIntent(barcodeType);
            bool extend = intentParameter > 239;
            Bundle b = new Bundle();
            b.PutInt("INDEX", 1);
            b.PutBoolean("EXTEND", extend);
            b.PutByte("NUM", (sbyte)intentParameter);
            b.PutByte("VALUE", (sbyte)Convert.ToByte(enable));
            if (extend)
            {
                _EXTIntentParameterForBarcodes.TryGetValue(barcodeType, out int ext);
                ext /= 0x100;
                b.PutByte("EXT", (sbyte)ext);
            }
            var intentSetSymbology = new Intent().SetAction(KEY_SCANSERVICE_SETTING).PutExtras(b);
            _context.SendBroadcast(intentSetSymbology);
        }

        private void DisableAllBarcodes()
        {
            Intent disableAll = new Intent();
            disableAll.SetAction(KEY_SCANSERVICE_DISABLE_ALL);
            _context.SendBroadcast(disableAll);
        }

        private int ConvertBarcodeTypeToIntent(BarcodeType barcodeType)
        {
            if (_barcodeTypeToIntentDictionary.TryGetValue(barcodeType, out int res))
                return res;
            else return -1;
        }

        /// <summary>
        /// Only the first down event of a press starts a scan, since RepeatCount is 0 only then.
        /// The event is marked handled even when _canScan is false and nothing is sent.
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (e.KeyCode == _scanButton && e.Event.RepeatCount == 0)
            {
                StartScan();
                e.Handled = true;
            }
        }

        private void StartScan()
        {
            if (_context != null && _canScan)
            {
                Intent startScaner = new Intent(KEY_TRIGGER_SOFTWARE_SCAN);
                startScaner.PutExtra("scan", true);
                _context.SendBroadcast(startScaner);
            }
        }

        /// <summary>
        /// If the scanner was turned off while the key was held, StopScan sends nothing for this
        /// release.
        /// </summary>
        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (e.KeyCode == _scanButton && e.Event.RepeatCount == 0)
            {
                StopScan();
                e.Handled = true;
            }
        }

        private void StopScan()
        {
            if (_context != null && _canScan)
            {
                Intent stopScaner = new Intent(KEY_TRIGGER_SOFTWARE_SCAN);
                stopScaner.PutExtra("scan", false);
                _context.SendBroadcast(stopScaner);
            }
        }

        /// <summary>
        /// A missing bundle and an unlisted code both give (BarcodeType)(-1). A bundle without
        /// "text" reads as 0, which is not mapped. For example, 0x0D gives Code39.
        /// </summary>
        private BarcodeType ConvertIntentToBarcodeType(Bundle bundle)
        {
            if (bundle != null)
            {
                int barcodeType = bundle.GetInt("text");
                if (_intentToBarcodeTypeDictionary.TryGetValue(barcodeType, out BarcodeType turnedType))
                    return turnedType;
                else return (BarcodeType)(-1);
            }
            else return (BarcodeType)(-1);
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
        /// Re-registers the receiver that OnPause removed, then saves the service settings that
        /// EnableDefaultBarcodeTypes later loads.
        /// </summary>
        protected override void OnResume()
        {
            _context.SafeRegisterReceiver(_scanReceiver, _filter, exported: true);
            SaveScanServiceSettings();
        }

        protected override void OnPause()
        {
            _context.UnregisterReceiver(_scanReceiver);
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            // Every type is disabled first when only the given one should remain, and the enable
            // broadcast is sent after it.
            if (enableOnlyThis)
                DisableAllBarcodes();
            ToggleBarcodeTypesViaIntent(type, true);

        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            ToggleBarcodeTypesViaIntent(type, false);
        }

        /// <summary>
        /// Loads the settings saved at the last OnResume, so type changes made since then are
        /// undone.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            LoadScanServerSettings();
        }

        /// <summary>
        /// The data broadcast stores its trimmed text in _barcode. The following data-type
        /// broadcast maps the type, passes the stored text to OnScan and clears it. A type
        /// broadcast with no data broadcast before it reports an empty string, and when two data
        /// broadcasts arrive in a row only the second text is kept.
        /// </summary>
        public void OnIntentReceive(Context context, Intent intent)
        {
            string text = string.Empty;
            BarcodeType type = (BarcodeType)(-1);
            if (KEY_SCAN_DATA.Equals(intent.Action))
            {
                Bundle b = intent.Extras;
                if (b != null)
                {
                    text = b.GetString("text").TrimEnd(_characterForTrimming);
                    _barcode = text;
                }
            }
            if (KEY_SCAN_DATATYPE.Equals(intent.Action))
            {
                Bundle b = intent.Extras;
                type = ConvertIntentToBarcodeType(b);
                OnScanCallback(_barcode, type);
                _barcode = string.Empty;
            }
        }
        private void OnScanCallback(string barcode, BarcodeType codetype)
        {
            OnScan(barcode, codetype, true);
        }
    }
}
