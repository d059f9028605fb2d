namespace Alnotor.Warehouse
{
    /// <summary>
    ///     Cache scroll direction
    /// </summary>
    public enum CacheDirection
    {
        /// <summary>
        ///     Forward caching mode: from start index to the end
        /// </summary>
        Forward,

        /// <summary>
        ///     Bidirectional caching: overlapped cache from start index to the end and from start index to the beginning
        /// </summary>
        Bidirectional
    }
}
