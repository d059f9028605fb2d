namespace Alnotor.Connectivity
{
    /// <summary>
    /// Нужен ли терминалу обмен документами (<see cref="IWarehouseDataProvider.NeedExchangeDocuments"/>).
    /// </summary>
    public enum NeedExchangeState
    {
        /// <summary>
        /// Обмен не нужен
        /// </summary>
        NoNeed,

        /// <summary>
        /// Обмен только документами, назначенными лично пользователю
        /// </summary>
        PartialExchange,

        /// <summary>
        /// Полный обмен
        /// </summary>
        FullExchange
    }
}
