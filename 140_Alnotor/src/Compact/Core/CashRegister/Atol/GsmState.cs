namespace Alnotor.Compact.Core.CashRegister.Atol
{
    /// <summary>
    /// Тип соединения GPRS
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>Синхронный режим</summary>
        Sync = 0,
        /// <summary>Асинхронный режим</summary>
        Async = 1
    }

    /// <summary>
    /// Протокол, по которому происходит обмен данными с сервером
    /// Значение протокола определяется режимом 0x52 параметром 0x13
    /// </summary>
    public enum ProtocolType
    {
        /// <summary>Протокол TCP</summary>
        Tcp = 1,
        /// <summary>Протокол UDP</summary>
        Udp = 2
    }

    /// <summary>
    /// Состояние GSM-криптомодуля
    /// Функция GetGsmState
    /// </summary>    
    public enum GsmState
    {
        /// <summary>
        /// ЗОтключен
        /// </summary>
        Off = 0,
        /// <summary>
        /// Идет инициализация
        /// </summary>
        Initializing = 1,
        /// <summary>
        /// Зарегистрирован в сети
        /// </summary>
        Registered = 2,
        /// <summary>
        /// Установлено соединение
        /// </summary>
        Connecting = 3,
        /// <summary>
        /// Подключен к серверуы
        /// </summary>
        Connected = 4,
        /// <summary>
        /// Соединение закрывается
        /// </summary>
        Disconnecting = 5
    }
}
