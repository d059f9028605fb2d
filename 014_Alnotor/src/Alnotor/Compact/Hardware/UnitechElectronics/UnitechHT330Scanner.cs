using Android.Content;
using Android.OS;
using Android.Preferences;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Compact.Hardware.UnitechElectronics
{
    /// <summary>
    /// Driver for the Unitech HT330 scanner. It talks to the vendor scan service only through
    /// broadcasts, and receives scan results through one registered receiver.
    /// </summary>
    class UnitechHT330Scanner : BarcodeScanner
    {
        /// <summary>
        /// Тригер, который отвечает за запуск и остановку сканирования
        /// </summary>
        private const string KEY_TRIGGER_SOFTWARE_SCAN = "unitech.scanservice.software_scankey";

        private const string KEY_ENABLE_SCAN_SERVICE = "unitech.scanservice.start";

        /// <summary>
        /// Тип отсканированного штрихкода
        /// </summary>
        private const string KEY_SCAN_DATATYPE = "unitech.scanservice.datatype";

        /// <summary>
        /// Данные отсканированного штрихкода
        /// </summary>
        private const string KEY_SCAN_DATA = "unitech.scanservice.data";

        /// <summary>
        /// Параметры сканирования
        /// </summary>
        private const string KEY_SCANSERVICE_SETTING = "unitech.scanservice.setting";

        /// <summary>
        /// Отключает все отсканированные штрихкоды
        /// </summary>
        private const string KEY_SCANSERVICE_DISABLE_ALL = "unitech.scanservice.disable_all";

        /// <summary>
        /// Установить кнопку сканера в режим буквы / клавиши scan2key (w / o сканирования),
        ///  <c>TRUE</c> только режим клавиши (без сканирования), <c> FALSE </c> нормальный режим сканирования
        /// </summary>       
        private const string KEY_SET_SCAN2KEY = "unitech.scanservice.scan2key_setting";

        /// <summary>
        /// Сохранить настройки штрихкода во флеш-память устройства
        /// </summary>
        protected const string KEY_SAVE_SCANNER_SETTINGS = "unitech.scanservice.save_setting";

        /// <summary>
        /// Затянуть настройки штрихкода из флеш-памяти устройства
        /// </summary>
        protected const string KEY_LOAD_SCANNER_SETTINGS = "unitech.scanservice.load_setting";

        /// <summary>
        /// Shown once, on first run. It is passed through LR.Get, so the text doubles as the
        /// localization key and must not be edited on its own.
        /// </summary>
        private const string _messageAboutReassigningKeysManually = "Make sure that you have the scan buttons configured correctly." +
            " To do this, go to the application -KeyRemap-, enable -Enable Key Remap-, click on SCAN_KEY and in Action field remap to key -UNKNOWN (0)-.";

        /// <summary>
        /// Объект ресивера сканера
        /// </summary>
        BroadcastReceiver _scanReceiver;

        /// <summary>
        /// Флаг состояния сервиса сканирования
        /// </summary>
        private bool _scanServerIsOpen;

        /// <summary>
        /// Включен ли сканер
        /// </summary>
        private bool _canScan;

        /// <summary>
        /// Проверка включён ли сканер или нет
        /// </summary>
        public override bool IsTurnedOn => _canScan;

        /// <summary>
        /// Фильтер, критерии для созданного ресивера
        /// </summary>
        IntentFilter _filter = new IntentFilter();

        /// <summary>
        /// представляет словарь для отображения парметров из intent в типы ШК
        /// </summary>
        private readonly Dictionary<BarcodeType, int> _EXTIntentParameterForBarcodes = new Dictionary<BarcodeType, int>()
        {
            { BarcodeType.DataMatrix, 0x124 },
            { BarcodeType.MaxiCode, 0x126 },
            { BarcodeType.QR, 0x125 },
            { BarcodeType.Aztec, 0x23E },
            { BarcodeType.JapanPostal, 0x122 },
            { BarcodeType.AustralianPostal, 0x123 },
            { BarcodeType.MicroQR, 0x23D },
            { BarcodeType.Matrix2of5, 0x26A },
            { BarcodeType.Usps4Cb, 0x250 }
        };

        /// <summary>
        /// Словарь соответствия вариантов параметров intent и типа ШК
        /// параметр => Тип ШК
        /// </summary>
        private readonly Dictionary<int, BarcodeType> _intentToBarcodeTypeDictionary = new Dictionary<int, BarcodeType>
        {
            { 0xA, BarcodeType.UpcA },
            { 0x9, BarcodeType.UpcE },
            { 0xB, BarcodeType.Bookland },
            { 0x208, BarcodeType.AustralianPostal },
            { 0x104, BarcodeType.Aztec },
            { 0x10, BarcodeType.Codabar },
            { 0x1B, BarcodeType.Code11 },
            { 0x2, BarcodeType.Code128 },
            { 0xD, BarcodeType.Code39 },
            { 0xE, BarcodeType.Code93 },
            { 0x105, BarcodeType.DataMatrix },
            { 0x3, BarcodeType.Ean128 },
            { 0x8, BarcodeType.Ean13 },
            { 0x7, BarcodeType.Ean8 },
            { 0x11, BarcodeType.Itf },
            { 0x209, BarcodeType.JapanPostal },
            { 0x18, BarcodeType.Matrix2of5 },
            { 0x106, BarcodeType.MaxiCode },
            { 0x101, BarcodeType.MicroPdf417 },
            { 0x103, BarcodeType.MicroQR },
            { 0x1C, BarcodeType.Msi },
            { 0x100, BarcodeType.Pdf417 },
            { 0x102, BarcodeType.QR },
            { 0x200, BarcodeType.UsPostnet },
            { 0x203, BarcodeType.UsPlanet },
            { 0x201, BarcodeType.Usps4Cb }
        };

        /// <summary>
        /// Словарь соответствия типов ШК для intent
        /// </summary>
        private readonly Dictionary<BarcodeType, int> _barcodeTypeToIntentDictionary = new Dictionary<BarcodeType, int>
        {
            {BarcodeType.UpcA, 0X01},
            {BarcodeType.UpcE, 0X02},
            {BarcodeType.Bookland, 0X53},
            {BarcodeType.AustralianPostal, 0XF023},
            {BarcodeType.Aztec, 0XF13E},
            {BarcodeType.Codabar, 0X07},
            {BarcodeType.Code11, 0X0A},
            {BarcodeType.Code128, 0X08},
            {BarcodeType.Code39, 0X00},
            {BarcodeType.Code93, 0X09},
            {BarcodeType.DataMatrix, 0XF024},
            {BarcodeType.Ean128, 0X0E},
            {BarcodeType.Ean13, 0X03},
            {BarcodeType.Ean8, 0X04},
            {BarcodeType.Itf, 0X06},
            {BarcodeType.JapanPostal, 0XF022},
            {BarcodeType.Matrix2of5, 0XF16A},
            {BarcodeType.MaxiCode, 0XF026},
            {BarcodeType.MicroPdf417, 0XE3},
            {BarcodeType.MicroQR, 0XF13D},
            {BarcodeType.Msi, 0X0B},
            {BarcodeType.Pdf417, 0X0F},
            {BarcodeType.QR, 0XF025},
            {BarcodeType.UsPostnet, 0X59},
            {BarcodeType.UsPlanet, 0X5A},
            {BarcodeType.Usps4Cb, 0XF150},
        };

        /// <summary>
        /// Pairs sent by FirstRunSymbologySetup. Each pair becomes one setting broadcast, with
        /// Byte1 as EXT, Byte2 as NUM and VALUE fixed at 1.
        /// </summary>
        readonly List<(int Byte1, int Byte2)> _parametersForFirstRunSymbologySetup = new List<(int, int)>
        {
            //выключение Datamatrix
            (Byte1:0x0b, Byte2:0xc9),
            (Byte1:0x0b, Byte2:0xca),
            //выключение QR
            (Byte1:0x0b, Byte2:0xc5),
            (Byte1:0x0b,Byte2:0xc6),
            //выключение Ean128
            (Byte1:0x00,Byte2:0x28),
            //выключение Pdf417
            (Byte1: 0x0b,Byte2:0xb9),
            (Byte1: 0x0b,Byte2:0xba),
            //Выключение Upc-A
            (Byte1: 0x00,Byte2:0x22)
        };


        /// <summary>
        /// Контекст для общения со сканером
        /// </summary>
        private readonly Context _context;

        /// <summary>
        /// кнопка сканирования
        /// </summary>
        private Android.Views.Keycode _scanButton = Android.Views.Keycode.Unknown;

        /// <summary>
        /// The receiver is registered before OpenScaner runs, so results produced by the start-up
        /// broadcasts are not lost.
        /// </summary>
        public UnitechHT330Scanner(Context context)
        {
            _context = context;
            //CreateReceiver
            ScannerResultReceiver receiver = new ScannerResultReceiver(
                OnScanCallback,
                ConvertIntentToBarcodeType
            );
            //Добавление критериев фильтрации
            _filter.AddAction(KEY_SCAN_DATA);
            // Both the data action and the datatype action go to the same receiver.
            _filter.AddAction(KEY_SCAN_DATATYPE);
            //Регистрация ресивера и его фильтров;
            context.RegisterReceiver(_scanReceiver ?? (_scanReceiver = receiver), _filter);
            // Starts the service, turns off scan2key, then runs first-run setup, in that order.
            OpenScaner();
        }

        /// <summary>
        /// Функция обратного вызова после сканирования
        /// </summary>       
        private void OnScanCallback(string barcode, BarcodeType codetype)
        {
            // Every scan result is passed on with the third argument set to true.
            OnScan(barcode, codetype, true);
        }

        /// <summary>
        /// Функция запускающая сканер
        /// </summary>
        private void OpenScaner()
        {
            // Разрешить конечному пользователю использовать сервис сканирования
            // Это должно быть выполнено первым, чтобы обеспечить доступность сканера.
            OpenScanService();

            // Переключение между сканированием и кнопкой буквы
            // false, сканирование можно использовать, true не опознает сканирование
            SetStateScan2Key(false);

            // Запуск операций первого запуска приложения сканера
            FirstRun();
        }

        /// <summary>
        /// Метод делающий сервис сканирования сканирования доступным
        /// </summary>
        private void OpenScanService()
        {
            // Разрешить конечному пользователю использовать сервис сканирования
            // Это должно быть выполнено первым, чтобы обеспечить доступность сканера.
            if (!_scanServerIsOpen && _context != null)
            {
                // This is sent at most once per instance. The flag below blocks a repeat even if
                // the service later stops.
                Intent serviceIntent = new Intent(KEY_ENABLE_SCAN_SERVICE);
                _context.SendBroadcast(serviceIntent);
                _scanServerIsOpen = true;
            }
        }

        /// <summary>
        /// Метод переключает между сканированием и кнопкой буквы
        /// </summary>
        /// <param name="state">Статус</param>
        private void SetStateScan2Key(bool state)
        {
            Intent scanToKeyIntent = new Intent(KEY_SET_SCAN2KEY);
            // false keeps the button as a scan trigger. true makes it a plain key that does not
            // scan.
            scanToKeyIntent.PutExtra("scan2key", state);
            _context.SendBroadcast(scanToKeyIntent);
        }

        /// <summary>
        /// Метод отвечающий за первичную настройку сканера
        /// </summary>
        private void FirstRun()
        {
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(_context);
            // bool.ToString gives "False". Any other stored value, including the empty default for
            // a missing key, counts as first run, so setup repeats until the commit succeeds.
            if (preferences.GetString("firstrun", "") != false.ToString())
            {
                FirstRunSymbologySetup();
                ShowFirstRunMessage();

                // Отмечаем, что первый пробег завершен
                ISharedPreferencesEditor editor = preferences.Edit();
                // Commit writes synchronously. If Edit returns null, nothing is stored and setup
                // runs again on the next start.
                editor?.PutString("firstrun", false.ToString()).Commit();
            }
        }

        /// <summary>
        /// Метод отвечающий за первичную настройку доступных символов для сканирования
        /// </summary>
        private void FirstRunSymbologySetup()
        {
            foreach (var param in _parametersForFirstRunSymbologySetup)
            {
                Bundle bundle = new Bundle();
                // First-run settings use INDEX 2, while ToggleBarcodeTypesViaIntent uses INDEX 1.
                // Keep them distinct.
                bundle.PutInt("INDEX", 0x00000002);
                bundle.PutBoolean("EXTEND", true);
                bundle.PutByte("EXT", (sbyte)param.Byte1);
                bundle.PutByte("NUM", (sbyte)param.Byte2);
                bundle.PutByte("VALUE", (sbyte)0x01);
                Intent scanSettingIntent = new Intent().SetAction(KEY_SCANSERVICE_SETTING);
                scanSettingIntent.PutExtras(bundle);
                _context.SendBroadcast(scanSettingIntent);
            }
        }

        /// <summary>
        /// Метод показывающий сообщение при первой настройке сканера
        /// </summary>
        private void ShowFirstRunMessage()
        {
            // Queued on the thread pool so the constructor is not blocked while the dialog waits
            // for OK.
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                MessageBox.Show(_context, LR.Get(_messageAboutReassigningKeysManually), LR.Get("Initial setup"), MessageBoxButtons.OK);
            });
        }

        /// <summary>
        /// Метод для сохранения настроек в память устройства
        /// </summary>
        private void SaveScanServiceSettings()
        {
            Intent saveIntent = new Intent();
            Bundle bundle = new Bundle();
            bundle.PutString("Path", "/sdcard/");
            saveIntent.SetAction(KEY_SAVE_SCANNER_SETTINGS);
            saveIntent.PutExtras(bundle);
            _context.SendBroadcast(saveIntent);
        }

        /// <summary>
        /// Метод для загрузки парметров сканера из памяти устройства
        /// </summary>
        private void LoadScanServerSettings()
        {
            Intent loadIntent = new Intent();
            Bundle bundle = new Bundle();
            bundle.PutString("Path", "/sdcard/");
            loadIntent.SetAction(KEY_LOAD_SCANNER_SETTINGS);
            loadIntent.PutExtras(bundle);
            _context.SendBroadcast(loadIntent);
        }

        /// <summary>
        /// Метод вызывающийся при включении сканера
        /// </summary>
        /// <param name="canScan">Разрешение на использование сканера</param>
        private void SetStateCanScan(bool canScan)
        {
            _canScan = canScan;
        }

        /// <summary>
        /// Метод для поддержки передачи в формате, специфическом для Android.
        /// </summary>               
        private void ToggleBarcodeTypesViaIntent(BarcodeType barcodeType, bool enable)
        {
            int barcode = ConvertBarcodeTypeToIntent(barcodeType);
            // Codes above 0xEF are extended. For example, Aztec 0xF13E is extended, Code128 0x08
            // is not. An unmapped type gives -1, so it is not extended.
            bool extend = barcode > 0xef;
            Bundle bundle = new Bundle();
            bundle.PutInt("INDEX", 0x00000001);
            bundle.PutBoolean("EXTEND", extend);
            // The cast keeps only the low byte, so Aztec 0xF13E sends NUM 0x3E.
            bundle.PutByte("NUM", (sbyte)barcode);
            // VALUE is 1 to enable and 0 to disable.
            bundle.PutByte("VALUE", (sbyte)Convert.ToByte(enable));

            if (extend)
            {
                // Every type with an extended code also has an entry in
                // _EXTIntentParameterForBarcodes. A type added to one map needs the other as well,
                // or EXT becomes 0.
                _EXTIntentParameterForBarcodes.TryGetValue(barcodeType, out var intent);
                // EXT is the high byte of the entry. For example, Aztec 0x23E / 0x100 = 2.
                intent = intent / 0x100;
                bundle.PutByte("EXT", (sbyte)intent);
            }
            Intent intent1 = new Intent().SetAction(KEY_SCANSERVICE_SETTING);
            intent1.PutExtras(bundle);
            _context.SendBroadcast(intent1);
        }

        /// <summary>
        /// Метод для выключения всех типов ШК
        /// </summary>
        private void DisableAllBarcodes()
        {
            Intent intent = new Intent();
            intent.SetAction(KEY_SCANSERVICE_DISABLE_ALL);
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// Метод для конвертации данных в intent тип
        /// </summary>       
        private int ConvertBarcodeTypeToIntent(BarcodeType barcodeType)
        {
            if (_barcodeTypeToIntentDictionary.TryGetValue(barcodeType, out var result))
            {
                return result;
            }
            // -1 marks a type the service has no code for.
            return -1;
        }

        /// <summary>
        /// Отслеживание нажатия кнопки сканирования
        /// </summary>
        /// <param name="sender">Кто вызвал метод</param>
        /// <param name="e">Нажатая кнопка</param>
        protected override void OnGlobalKeyDown(object sender, Android.Views.View.KeyEventArgs e)
        {
            // RepeatCount 0 means holding the key does not resend the start broadcast on each
            // auto-repeat.
            if (e.KeyCode == _scanButton && e.Event.RepeatCount == 0)
            {
                StartScan();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Метод запускающий сканер 
        /// </summary>
        private void StartScan()
        {
            // Nothing is sent while the scanner is turned off or the context is null.
            if (_context != null && _canScan)
            {
                var intent = new Intent(KEY_TRIGGER_SOFTWARE_SCAN);
                intent.PutExtra("scan", true);
                _context.SendBroadcast(intent);
            }
        }

        /// <summary>
        /// Отслеживание отпускания кнопки сканирования
        /// </summary>
        /// <param name="sender">Кто вызвал метод</param>
        /// <param name="e">Отпускаемая кнопка</param>
        protected override void OnGlobalKeyUp(object sender, Android.Views.View.KeyEventArgs e)
        {
            if (e.KeyCode == _scanButton && e.Event.RepeatCount == 0)
            {
                StopScan();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Метод остановки сканера
        /// </summary>
        private void StopScan()
        {
            if (_context != null && _canScan)
            {
                var intent = new Intent(KEY_TRIGGER_SOFTWARE_SCAN);
                intent.PutExtra("scan", false);
                _context.SendBroadcast(intent);
            }
        }

        /// <summary>
        /// Конвертация intent в тип ШК
        /// </summary>
        private BarcodeType ConvertIntentToBarcodeType(Bundle bundle)
        {
            if (bundle != null)
            {
                // The symbology code is read from the "text" extra. Codes not in the map give
                // Unknown.
                var typeBarcode = bundle.GetInt("text");
                if (_intentToBarcodeTypeDictionary.TryGetValue(typeBarcode, out var result))
                {
                    return result;
                }
                // A missing bundle and an unmapped code both give Unknown.
                return BarcodeType.Unknown;
            }
            return BarcodeType.Unknown;
        }

        /// <summary>
        /// Метод вызывающий метод включения сканера
        /// </summary>
        protected override void TurnOnInternal()
        {
            // This only sets the flag. The service itself stays open, and the flag gates StartScan
            // and StopScan.
            SetStateCanScan(true);
        }

        /// <summary>
        /// Метод вызывающий метод остановки сканера
        /// </summary>
        protected override void TurnOffInternal()
        {
            SetStateCanScan(false);
        }

        /// <summary>
        /// Метод перезапускающий сканер
        /// </summary>
        protected override void OnResume()
        {
            // Pairs with the unregister in OnPause. The receiver must not be registered twice.
            _context.RegisterReceiver(_scanReceiver, _filter);
            // Saves the service settings to "/sdcard/" on every resume.
            SaveScanServiceSettings();
        }

        /// <summary>
        /// Метод останавливающий сканер
        /// </summary>
        protected override void OnPause()
        {
            _context.UnregisterReceiver(_scanReceiver);
        }

        /// <summary>
        /// Метод включает тип штрихкода
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            // Disabling everything first leaves the requested type as the only enabled one.
            if (enableOnlyThis) DisableAllBarcodes();
            ToggleBarcodeTypesViaIntent(type, enable: true);
        }

        /// <summary>
        /// Метод выключает тип штрихкода
        /// </summary>
        public override void DisableBarcodeType(BarcodeType type)
        {
            ToggleBarcodeTypesViaIntent(type, enable: false);
        }

        /// <summary>
        /// Метод загружающий настройки типов штрихкодов 
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            // Defaults are whatever the service loads from "/sdcard/", where OnResume saved them.
            LoadScanServerSettings();
        }
    }
}
