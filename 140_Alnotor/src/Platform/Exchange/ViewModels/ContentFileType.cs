namespace Alnotor.Platform.Exchange.ViewModels
{
    /// <summary>
    ///     Тип загружаемого файла
    /// </summary>
    public enum ContentFileType
    {
        /// <summary>
        /// Unknown is 0 and the default value.
        /// </summary>
        Unknown = 0,

        // Xml настройки устройства, включая настройки сканирования
        Environment = 1,

        // Xml данные об авторизации
        Authorization = 2,

        // Xml, привязанный к Namespace 
        CustomSettings = 3,

        // HYDB файл
        HYDB = 4,

        // Файлы шаблонов
        LabelTemplates = 5,

        // Inventory.txt
        Inventory = 6,

        /// <summary>
        /// Every member has an explicit value, so reordering members keeps their numbers.
        /// </summary>
        Locations = 7,

        Containers = 8,

        Table = 9,

        // Фискальное устройство
        FiscalDevices = 10,

        // Обычный файл
        Regular = 11,

        // Лицензия
        License = 12
    }
}
