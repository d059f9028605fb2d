namespace MelleVia.Server
{

    /// <summary> Идентификаторы режимов работы RFID-считывателя </summary>
    public enum RfidServerReaderModeId
    {
        /// <summary>
        /// Отключено
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// Считывания
        /// </summary>
        Reading = 1,

        /// <summary>
        /// Противокражный режим
        /// </summary>
        AntiTheft = 2,
    }
}
