namespace Alnotor.Warehouse
{
    /// <summary>
    ///     Common interface which provides cache manipulation methods
    /// </summary>
    public interface ICacheManagement
    {
        /// <summary>
        ///     Sets cache mode into bidirectional mode
        /// </summary>
        void SetBidirectionalCacheMode();

        /// <summary>
        ///     Current cache mode
        /// </summary>
        CacheDirection CacheDirection { get; }
    }
}
