/*
 * Reads and writes application settings as typed properties on a single shared instance, backed by
 * the default SharedPreferences of Common.Context. Each property getter or setter calls one of
 * four private helpers, which open the default preferences, read or write one key and then dispose
 * the handle. Nothing is cached in the object, so every read goes back to storage and sees the
 * last committed value. Keys are public constants so other code can address the same entries,
 * though the RFID properties spell their keys as literals with the same text.
 */
using Android.Content;
using AndroidX.Preference;

namespace Alnotor.Warehouse.Compact.Preferences
{
    /// <summary>
    /// Основной класс работы с настройками приложения
    /// </summary>
    public class PreferenceUtils
    {
        #region Свойства
        /// <summary>
        /// Экземпляр класса
        /// </summary>
        private static PreferenceUtils _instance;
        /// <summary>
        /// Экземпляр класса
        /// </summary>
        public static PreferenceUtils Instance
        {
            // The instance is created on first access and every later call returns that same
            // object; no lock guards the check.
            get
            {
                if (_instance == null)
                {
                    _instance = new PreferenceUtils();
                }
                return _instance;
            }
        }
        #endregion Свойства

        #region Внутренние константы для хранения настроек
        /// <summary>
        /// Public so that other code reading or writing these entries uses exactly the same keys as
        /// the properties below.
        /// </summary>
        public const string BT_SCANNER_URL_PREF_NAME = "bluetoothScannerUrl";
        public const string BT_SCANNER_USING = "bluetoothScannerUsing";
        public const string BT_SCANNER_BARCODE_END_DETERMINE_TYPE = "bluetoothScannerBarcodeEndDetermineType";
        public const string BT_SCANNER_CUSTOM_SEPARATOR_SYMBOL = "bluetoothScannerCustomSeparatorSymbol";
        public const string BT_SCANNER_RECEIVING_BARCODE_TIMEOUT = "bluetoothScannerAdditionalBarcodeReceivingTimeout";
        /// <summary>
        /// Same text as the literal in BTExternalRfidUrl, so renaming only this constant would
        /// split the two onto different entries.
        /// </summary>
        public const string BT_EXTERNAL_RFID_URL_PREF_NAME = "externalRfidReaderUrl";
        /// <summary>
        /// Same text as the literal in BTExternalRfidEnabled; both must change together.
        /// </summary>
        public const string BT_EXTERNAL_RFID_USING = "externalRfidModuleUsing";

        #endregion Внутренние константы для хранения настроек

        /// <summary>
        /// Конструктор класса
        /// </summary>
        private PreferenceUtils()
        {

        }

        /// <summary>
        /// Получить строковое значение из соответствующего хранилища
        /// </summary>
        private string GetString(string name, string defaultValue = "")
        {
            // A fresh handle is fetched on every call and disposed once the single value is read.
            using (Android.Content.ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Common.Context))
            {
                // Returns defaultValue when the key is absent; Android throws if the key holds a
                // non-string value.
                return prefs.GetString(name, defaultValue);
            }
        }

        private void SetString(string name, string value)
        {
            using (Android.Content.ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Common.Context))
            {
                ISharedPreferencesEditor editor = prefs.Edit();
                editor.PutString(name, value);
                // Commit writes synchronously before returning, so a read made right after this
                // call sees the new value.
                editor.Commit();
            }
        }

        private bool GetBoolean(string name, bool defaultValue = false)
        {
            using (Android.Content.ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Common.Context))
            {
                // Returns defaultValue when the key is absent, so each caller decides the meaning
                // of a never-saved flag.
                return prefs.GetBoolean(name, defaultValue);
            }
        }

        private void SetBoolean(string name, bool value)
        {
            using (Android.Content.ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Common.Context))
            {
                ISharedPreferencesEditor editor = prefs.Edit();
                editor.PutBoolean(name, value);
                // Synchronous commit, as in SetString, so the flag is stored before the setter
                // returns.
                editor.Commit();
            }
        }

        #region Параметры первого запуска
        /// <summary>
        /// Ключ признака первого запуска приложения в хранилище
        /// </summary>
        private const string IS_FIRST_RUN = "IS_FIRST_RUN";

        /// <summary>
        /// Признак первого запуска приложения
        /// </summary>
        public bool IsFirstRun
        {
            get
            {
                // Defaults to true, so the app counts as on its first run until something sets
                // this to false.
                return GetBoolean(IS_FIRST_RUN, true);
            }
            set
            {
                SetBoolean(IS_FIRST_RUN, value);
            }
        }
        #endregion Параметры первого запуска

        #region Изменения для подключения внешних модулей Сканирования и Rfid по bluetooth
        /// <summary>
        /// Параметр работы подключения внешних устройств, адрес устройства сканера по bluetooth
        /// </summary>
        public string ExternalScannerUrl
        {
            get
            {
                // An empty string means no scanner address has been saved yet.
                return GetString(BT_SCANNER_URL_PREF_NAME, "");
            }
            set
            {
                SetString(BT_SCANNER_URL_PREF_NAME, value);
            }
        }

        /// <summary>
        /// Параметр работы подключения внешних устройств, адрес устройства Rfid по bluetooth
        /// </summary>
        public string BTExternalRfidUrl
        {
            get
            {
                // Literal equal to BT_EXTERNAL_RFID_URL_PREF_NAME; an empty string means no RFID
                // address is stored.
                return GetString("externalRfidReaderUrl", "");
            }
            set
            {
                SetString("externalRfidReaderUrl", value);
            }
        }

        /// <summary>
        /// Параметр работы подключения внешних устройств, использовать сканер, подключаемый по bluetooth
        /// </summary>
        public bool ExternalScannerEnabled
        {
            get
            {
                // The scanner counts as disabled until it is explicitly turned on.
                return GetBoolean(BT_SCANNER_USING, false);
            }
            set
            {
                SetBoolean(BT_SCANNER_USING, value);
            }
        }

        /// <summary>
        /// Параметр работы подключения внешних устройств, использовать прибор Rfid, подключаемый по bluetooth
        /// </summary>
        public bool BTExternalRfidEnabled
        {
            get
            {
                // Literal equal to BT_EXTERNAL_RFID_USING; the reader counts as disabled until it
                // is explicitly set.
                return GetBoolean("externalRfidModuleUsing", false);
            }
            set
            {
                SetBoolean("externalRfidModuleUsing", value);
            }
        }

        #endregion Изменения для подключения внешних модулей Сканирования и Rfid по bluetooth
    }
}
