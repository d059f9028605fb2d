namespace Alnotor.Connectivity.Marcyronia
{
    /// <summary>
    /// Тип свойства инвока
    /// </summary>
    public enum InvokePropertyType
    {
        /// <summary>
        /// Входное
        /// </summary>
        Argument,

        /// <summary>
        /// Выходное
        /// </summary>
        Result
    }
}
