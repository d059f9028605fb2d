namespace MelleVia.Server
{
    /// <summary>
    /// Расширения коллекций и перечислимых типов
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Расширенная информация о коде события
        /// </summary>
        /// <param name="eventCode">Код события</param>
        /// <returns>Описание события</returns>
        public static string GetDefaultDescription(this RfidObjectEventCode eventCode)
        {
            // Any code not listed here, including integers cast to the enum without a matching
            // member, gets "Unknown".
            switch (eventCode)
            {
                case RfidObjectEventCode.Register:
                    return "Заведение объекта";
                case RfidObjectEventCode.SeenSold:
                    return "Обнаружен проданный объект";
                case RfidObjectEventCode.SeenNotSold:
                    return "Обнаружен не проданный объект";
                case RfidObjectEventCode.Return:
                    return "Возврат";
                case RfidObjectEventCode.Sell:
                    return "Продажа";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Цвет для отображения события в таблице
        /// </summary>
        /// <param name="eventCode">Код события</param>
        /// <returns>Цвет события</returns>
        public static string GetDefaultColor(this RfidObjectEventCode eventCode)
        {
            // Colours are HTML hex strings. Codes not listed get an empty string, so callers must
            // be ready for no colour.
            switch (eventCode)
            {
                case RfidObjectEventCode.Register:
                    return "#8AB8E6"; // Заведение объекта - светло синий
                case RfidObjectEventCode.SeenSold:
                    return "#339966"; // Обнаружен проданный объект - насыщенный зелёный
                case RfidObjectEventCode.SeenNotSold:
                    return "#E27070"; // Обнаружен не проданный объект - насыщенный красный
                case RfidObjectEventCode.Return:
                    return "#999999"; // Возврат - серый
                case RfidObjectEventCode.Sell:
                    return "#0099FF"; // Продажа - насыщенный синий
                default:
                    return "";
            }
        }

    }
}
