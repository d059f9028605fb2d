namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary>
    /// Values are numeric codes matched against server replies. They are out of order, so only the
    /// assigned numbers matter, and Timeout uses 421 rather than a small code.
    /// </summary>
    public enum ApiErrorCode
    {
        /// <summary>
        /// Тайм-аут операции (10 сек. для установления соединения с сервером Атол (не с ККТ) и передачи запроса)
        /// </summary>
        Timeout = 421,
        // Чтобы не путать со стандартной ошибкой неверного токена
        /// <summary>
        /// Токен из кода стандартной ошибки сервера для кодов проверки кизов
        /// </summary>
        CorrectMarkCode = 15,
        /// <summary>
        /// Неверный токен
        /// </summary>
        ExpiredToken = 11,
        /// <summary>
        /// Неподдерживаемая версия протокола взаимодействия
        /// </summary>
        UnsupportedProtocolVersionErrorCode = 21,
    }
}
