namespace Alnotor.Platform.Metadata
{
    /// <summary>
    ///     This is an object field which can be indexed by full text search
    /// </summary>
    public interface IIndexedFieldInfo : IFieldInfo
    {
        /// <summary>
        ///     This field is indexed (for filtering).
        /// </summary>
        bool Indexed { get; set; }

        /// <summary>
        ///     This field is indexed as a full-text (for searching).
        /// </summary>
        bool FullTextSearch { get; set; }
    }
}
