using System;

namespace Alnotor.Connectivity
{

    /// <summary>
    /// Типы событий.<br></br>
    /// Скобочками обозначены соответствующие названия событий, применявшиеся в конфигураторе SMARTS 1.
    /// </summary>
    [Flags]
    public enum EventType
    {
        /// <summary>
        /// Все события (не может быть определен как обработчик, только для RaiseEvent)
        /// </summary>
        AllEvents = 0,

        /// <summary>
        /// 1. Получить сведения о документе (Получение сведений о документе)
        /// </summary>
        GetDocument = 1,

        /// <summary>
        /// 2. Документ закрыт (Документ закрывается)
        /// </summary>
        DocumentFinished = 2,

        /// <summary>
        /// 3. Документ назначен (Документ назначается)
        /// </summary>
        DocumentAppointed = 3,

        /// <summary>
        /// 4. Получить сведения о документах (Получение сведений о документах)
        /// </summary>
        ListDocuments = 4,

        /// <summary>
        /// 5. Запрос таблицы (Запрос таблиц)
        /// </summary>
        TableRequest = 5,

        /// <summary>
        /// 6. Не найден товар в номенклатуре документа приёмки (Не найден товар в номенклатуре)
        /// </summary>
        ProductNotFound = 6,

        /// <summary>
        /// 7. Не найдены товары в номенклатуре документа приемки (Не найдены товары в номенклатуре)
        /// </summary>
        ProductsNotFound = 7,

        /// <summary>
        /// 8. Документ зарегистрирован в СБ (Документ регистрируется в СБ)
        /// </summary>
        DocumentAdded = 8,

        /// <summary>
        /// 9. Документ добавляется в хранилище СБ (Документ добавляется в хранилище СБ)
        /// </summary>
        DocumentAdding = 9,

        /// <summary>
        /// 10. Документ назначается (Документ назначается)
        /// </summary>
        DocumentAppointing = 10,

        /// <summary>
        /// 11. Документ изменен (Документ изменяется)
        /// </summary>
        DocumentChanged = 11,

        /// <summary>
        /// 12. Снятие с выполнения (Документ снимается с выполннения)
        /// </summary>
        DocumentReleased = 12,

        /// <summary>
        /// 13. Документ удален из СБ (Документ удаляется из СБ)
        /// </summary>
        DocumentRemoved = 13,

        /// <summary>
        /// 14. Получить сведения о товарах (Получение сведений о товарах)
        /// </summary>
        ListProducts = 14,

        /// <summary>
        /// 15. Поиск товаров по части имени (Поиск товаров по части имени)
        /// </summary>
        GetProductByPartOfName = 15,

        /// <summary>
        /// 16. Перечитана конфигурация SMARTS
        /// </summary>
        EnvironmentUpdated = 16,

        /// <summary>
        /// 17. Поиск ячейки по ID (Поиск ячейки по ID)
        /// </summary>
        GetCellById = 17,

        /// <summary>
        /// 18. Поиск ячейки по штрих коду (Поиск ячейки по штрих коду)
        /// </summary>
        GetCellByBarcode = 18,

        /// <summary>
        /// 19. Начало выгрузки товаров
        /// </summary>
        BeginProductsUploading = 19,

        /// <summary>
        /// 20. Начало выгрузки товара
        /// </summary>
        ProductUploading = 20,

        /// <summary>
        /// 21. Окончание выгрузки товаров
        /// </summary>
        ProductsUploaded = 21,

        /// <summary>
        /// 22. Начало выгрузки таблицы
        /// </summary>
        BeginTableUploading = 22,

        /// <summary>
        /// 23. Выгрузка строки таблицы
        /// </summary>
        RowUploading = 23,

        /// <summary>
        /// 24. Окончание выгрузки таблицы
        /// </summary>
        TableUploaded = 24,

        /// <summary>
        /// 25. Передача лицензии
        /// </summary>
        LicenseUploaded = 25,


        /// <summary>
        /// Ошибки при обработке событий
        /// </summary>
        ErrorProcessor = 0x00008000
    }

    /// <summary>
    /// Статусы коннектора.
    /// </summary>
    [Flags]
    public enum ConnectorState
    {
        /// <summary>
        /// Не инициализирован
        /// </summary>
        NotInitialized = 0x00000001,

        /// <summary>
        /// Инициализирован
        /// </summary>
        Initialized = 0x00000002,

        /// <summary>
        /// Выключен
        /// </summary>
        Disabled = 0x00000004,

        /// <summary>
        /// Включен
        /// </summary>
        Enabled = 0x00000008,

        /// <summary>
        /// The designer's flags of a connector on the server (073's ConnectorManager): it is there, it runs.
        /// </summary>
        Exists = 0x00000010,

        Running = 0x00000020
    }

    /// <summary>
    /// Задает направление обмена данными.
    /// </summary>
    [Obsolete]
    public enum FlowDirection
    {
        /// <summary>
        /// Входящие данные
        /// </summary>
        FromSmarts,

        /// <summary>
        /// Исходящие данные
        /// </summary>
        ToSmarts
    }

    /// <summary>
    /// Тип поиска по имени приложения.<br></br>
    /// Типы поиска: полное совпадение, по шаблону, по регулярному выражению.
    /// </summary>
    public enum AppNameMatchingType
    {
        /// <summary>
        /// Полное совпадение
        /// </summary>
        Exact,

        /// <summary>
        /// шаблоны "?" - любой символ, "*" - любая последовательность любых символов, 
        /// если требуется поиск с вхождением символов '?' и '*', т.е. "*" должно обозначать служебный символ "*" предваряется сиволом "\"
        /// </summary>
        WildCard,

        /// <summary>
        /// регулярные выражения
        /// </summary>
        RegEx
    }

}
