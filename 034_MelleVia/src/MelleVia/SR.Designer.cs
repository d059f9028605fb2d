namespace MelleVia {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SR() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelleVia.SR", typeof(SR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Метод доступа пока не реализован.
        /// </summary>
        public static string accessMethod_not_implemented {
            get {
                return ResourceManager.GetString("accessMethod_not_implemented", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимое значение di. При преобразовании массива битов, для AI содержимое массива битов оказалось слишком большим для преобразования в значение. Воспроизведение массива битов биты должны быть очищены.
        /// </summary>
        public static string ANSI_invalid_di_value {
            get {
                return ResourceManager.GetString("ANSI_invalid_di_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код содержит неизвестный код: di. Воспроизведение маркировки не поддерживается.
        /// </summary>
        public static string ANSI_unknown_di {
            get {
                return ResourceManager.GetString("ANSI_unknown_di", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Авто.
        /// </summary>
        public static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на At least one antenna is not physically connected; RFID Manager library cannot control full antenna set..
        /// </summary>
        public static string Cannot_manage_antennas {
            get {
                return ResourceManager.GetString("Cannot_manage_antennas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Префикс компании не имеет достаточно битов для кодирования информации.
        /// </summary>
        public static string Company_prefix_too_big {
            get {
                return ResourceManager.GetString("Company_prefix_too_big", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные не в пределах емкости памяти.
        /// </summary>
        public static string Data_are_out_of_memory_bank {
            get {
                return ResourceManager.GetString("Data_are_out_of_memory_bank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат данных не поддерживается.
        /// </summary>
        public static string dataFormat_not_implemented {
            get {
                return ResourceManager.GetString("dataFormat_not_implemented", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДЕМО.
        /// </summary>
        public static string DEMO {
            get {
                return ResourceManager.GetString("DEMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заголовок EPC HEX строки не поддерживается. Н требуется RFID Manager лицензия от Alnotor..
        /// </summary>
        public static string EPC_header_not_supported {
            get {
                return ResourceManager.GetString("EPC_header_not_supported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка во время блокировки.
        /// </summary>
        public static string ErrorWhileLocking {
            get {
                return ResourceManager.GetString("ErrorWhileLocking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HEX строка имеет нечетное количество символов.
        /// </summary>
        public static string HexOddNumberError {
            get {
                return ResourceManager.GetString("HexOddNumberError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не подлежащие печати ASCII символ не внутри MemoryBank.ascii диапазоне символов.
        /// </summary>
        public static string Illegal_char_for_ASCII {
            get {
                return ResourceManager.GetString("Illegal_char_for_ASCII", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимый символ в строка не относится к алфавиту..
        /// </summary>
        public static string Illegal_char_for_encoding {
            get {
                return ResourceManager.GetString("Illegal_char_for_encoding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неправильный.
        /// </summary>
        public static string Invalid {
            get {
                return ResourceManager.GetString("Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный EAN13.
        /// </summary>
        public static string Invalid_EAN13 {
            get {
                return ResourceManager.GetString("Invalid_EAN13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно выполнить кодирование этот код EAN-13, unsupported input parameters.
        /// </summary>
        public static string Invalid_EAN13_cannot_evaluate {
            get {
                return ResourceManager.GetString("Invalid_EAN13_cannot_evaluate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимо указывать значения префикс компании 2 раза для EAN13 кодов.
        /// </summary>
        public static string Invalid_EAN13_company_prefix_2x {
            get {
                return ResourceManager.GetString("Invalid_EAN13_company_prefix_2x", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный EAN8.
        /// </summary>
        public static string Invalid_EAN8 {
            get {
                return ResourceManager.GetString("Invalid_EAN8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно выполнить кодирование этот код EAN-8, unsupported input parameters.
        /// </summary>
        public static string Invalid_EAN8_cannot_evaluate {
            get {
                return ResourceManager.GetString("Invalid_EAN8_cannot_evaluate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный заголовок EPC.
        /// </summary>
        public static string Invalid_EPC_header {
            get {
                return ResourceManager.GetString("Invalid_EPC_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный GTIN.
        /// </summary>
        public static string Invalid_GTIN {
            get {
                return ResourceManager.GetString("Invalid_GTIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно выполнить кодирование этот GTIN, unsupported input parameters.
        /// </summary>
        public static string Invalid_GTIN_cannot_evaluate {
            get {
                return ResourceManager.GetString("Invalid_GTIN_cannot_evaluate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимо RESERVED строка размер.
        /// </summary>
        public static string Invalid_RESERVED_string {
            get {
                return ResourceManager.GetString("Invalid_RESERVED_string", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неправильная строка.
        /// </summary>
        public static string Invalid_TagID_string {
            get {
                return ResourceManager.GetString("Invalid_TagID_string", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимый TID строка.
        /// </summary>
        public static string Invalid_TID_string {
            get {
                return ResourceManager.GetString("Invalid_TID_string", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный url.
        /// </summary>
        public static string Invalid_url {
            get {
                return ResourceManager.GetString("Invalid_url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Инвентаризация еще не завершилось.
        /// </summary>
        public static string Inventory_is_in_progress {
            get {
                return ResourceManager.GetString("Inventory_is_in_progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма количества битов указательных префикса компании и ссылка элемента не подходит для EAN13 значения.
        /// </summary>
        public static string Item_reference_and_company_prefix_too_big {
            get {
                return ResourceManager.GetString("Item_reference_and_company_prefix_too_big", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Также ссылка элемент имеет слишком много битов для кодирования информации.
        /// </summary>
        public static string Item_reference_too_big {
            get {
                return ResourceManager.GetString("Item_reference_too_big", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Также ссылка элемент имеет слишком много битов для кодирования информации для соответствия EAN13.
        /// </summary>
        public static string Item_reference_too_big_for_EAN13 {
            get {
                return ResourceManager.GetString("Item_reference_too_big_for_EAN13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Manufacturer Device ID слишком велик.
        /// </summary>
        public static string MDID_too_big {
            get {
                return ResourceManager.GetString("MDID_too_big", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Требуемый блок памяти заблокирован, ни открыт для записи.
        /// </summary>
        public static string MemoryLocked {
            get {
                return ResourceManager.GetString("MemoryLocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не-EPCglobal теги не поддерживаются.
        /// </summary>
        public static string Non_EPCglobal_tag {
            get {
                return ResourceManager.GetString("Non_EPCglobal_tag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задано TID строка пуста.
        /// </summary>
        public static string Null_TID_string {
            get {
                return ResourceManager.GetString("Null_TID_string", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение....
        /// </summary>
        public static string Read_wait {
            get {
                return ResourceManager.GetString("Read_wait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранный тип ридера не поддерживается этим методом доступа.
        /// </summary>
        public static string Reader_not_supported {
            get {
                return ResourceManager.GetString("Reader_not_supported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Несанкционированный доступ RFID библиотеки к EPC коды. Необходимо RFID Manager лицензия от Alnotor..
        /// </summary>
        public static string ReadingEPCwithLibraryLicense {
            get {
                return ResourceManager.GetString("ReadingEPCwithLibraryLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Требуемый блок памяти не был выбран.
        /// </summary>
        public static string RequiredMemoryBankWasNotSelected {
            get {
                return ResourceManager.GetString("RequiredMemoryBankWasNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Два или более RfidDataFilters содержат деактивирует с определениями той же памяти. Это может не ту, что вы хотите, потому что тег будет демонтируется, если любой из них удовлетворяет его..
        /// </summary>
        public static string RFID_contradicting_where_conditions {
            get {
                return ResourceManager.GetString("RFID_contradicting_where_conditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RFID-ридер соединение уже существует..
        /// </summary>
        public static string RFID_reader_connection_already_exists {
            get {
                return ResourceManager.GetString("RFID_reader_connection_already_exists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RFID-ридер соединения уже существует, и был открыт на другом ридер Adapater объект.
        /// </summary>
        public static string RFID_reader_connection_already_exists_with_you {
            get {
                return ResourceManager.GetString("RFID_reader_connection_already_exists_with_you", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RFID-ридер не подключен.
        /// </summary>
        public static string RFID_reader_is_not_connected {
            get {
                return ResourceManager.GetString("RFID_reader_is_not_connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всех Остальных.
        /// </summary>
        public static string SGTIN_AllOthers {
            get {
                return ResourceManager.GetString("SGTIN_AllOthers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для надежной транспортировки( Gross)).
        /// </summary>
        public static string SGTIN_FullCaseForTransport {
            get {
                return ResourceManager.GetString("SGTIN_FullCaseForTransport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пакет для торговли Группировка( банки).
        /// </summary>
        public static string SGTIN_PackTradeItemGrouping {
            get {
                return ResourceManager.GetString("SGTIN_PackTradeItemGrouping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Точки продажи Торговая Item( штук).
        /// </summary>
        public static string SGTIN_PointOfSaleTradeItem {
            get {
                return ResourceManager.GetString("SGTIN_PointOfSaleTradeItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зарезервировано((
        /// </summary>
        public static string SGTIN_Reserved1 {
            get {
                return ResourceManager.GetString("SGTIN_Reserved1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зарезервировано((
        /// </summary>
        public static string SGTIN_Reserved2 {
            get {
                return ResourceManager.GetString("SGTIN_Reserved2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единица в пределах Торговая Item( Деталь или компонент).
        /// </summary>
        public static string SGTIN_UnitInsideTradeItem {
            get {
                return ResourceManager.GetString("SGTIN_UnitInsideTradeItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единичной нагрузки( палетам и так далее..).
        /// </summary>
        public static string SGTIN_UnitLoad {
            get {
                return ResourceManager.GetString("SGTIN_UnitLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения должны быть больше нуля.
        /// </summary>
        public static string Should_be_above_zero {
            get {
                return ResourceManager.GetString("Should_be_above_zero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По номеру торговой слишком большой и не может быть закодировано с SGTIN.
        /// </summary>
        public static string TMN_too_big {
            get {
                return ResourceManager.GetString("TMN_too_big", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Библиотечная UII заголовка неизвестно. Операция невалидна..
        /// </summary>
        public static string UII_LibraryItem {
            get {
                return ResourceManager.GetString("UII_LibraryItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно открыть соединение для чтения.
        /// </summary>
        public static string Unable_to_open_connection_to_reader {
            get {
                return ResourceManager.GetString("Unable_to_open_connection_to_reader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Непредвиденный конец на память банка.
        /// </summary>
        public static string Unexpected_end_of_memory_bank {
            get {
                return ResourceManager.GetString("Unexpected_end_of_memory_bank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на До.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение слишком долго, чтобы поместиться в указанное количество бит.
        /// </summary>
        public static string Value_is_tool_long_to_fit_into_bits {
            get {
                return ResourceManager.GetString("Value_is_tool_long_to_fit_into_bits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения не в памяти банка.
        /// </summary>
        public static string Values_are_out_of_memory_bank {
            get {
                return ResourceManager.GetString("Values_are_out_of_memory_bank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Виртуальная ридер.
        /// </summary>
        public static string Virtual_reader_name {
            get {
                return ResourceManager.GetString("Virtual_reader_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись....
        /// </summary>
        public static string Write_wait {
            get {
                return ResourceManager.GetString("Write_wait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Попытка записи, без открытия лицензии RFID библиотеки..Необходимо RFID Manager лицензия от Alnotor..
        /// </summary>
        public static string WritingWithoutLicense {
            get {
                return ResourceManager.GetString("WritingWithoutLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown RFID field '{0}'. (RfidCommandParserV2's text; written from it)
        /// </summary>
        public static string Unknown_rfid_field {
            get {
                return ResourceManager.GetString("Unknown_rfid_field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown value '{0}'. (RfidCommandParserV2's text; written from it)
        /// </summary>
        public static string Unknown_value {
            get {
                return ResourceManager.GetString("Unknown_value", resourceCulture);
            }
        }
    }
}
