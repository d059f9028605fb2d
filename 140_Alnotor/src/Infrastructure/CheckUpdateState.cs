namespace Alnotor.Infrastructure
{
    /// <summary>
    ///     Определяет состояние обновлений
    /// </summary>
    public enum CheckUpdateState
    {
        /// <summary>
        ///     Состояние обновления неизвестно
        /// </summary>
        None = 0,

        /// <summary>
        ///     Доступно обновление
        /// </summary>
        UpdateAvailable = 1,

        /// <summary>
        ///     Обновление недоступно
        /// </summary>
        UpdateUnAvailable = 2
    }
}
