namespace Alnotor.Collections
{
    /// <summary>
    /// Параметры блокировки для доступа к коллекциям
    /// </summary>
    public class ThreadSafeLock
    {
        /// <summary>
        /// Таймаут получения блокировки
        /// </summary>
        /// <remarks>
        /// Вкл/Выкл детекция состояния дедлока: <see cref="Alnotor.Log"/>LockTimeout
        /// </remarks>
        public static int Timeout = 5000;
    }
}
