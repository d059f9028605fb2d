namespace System.Linq
{
    /// <summary>
    /// The order a query's OrderBy/OrderByDescending asks for.
    /// </summary>
    public enum SortOrder
    {
        Unspecified,
        Ascending,
        Descending,
    }
}
