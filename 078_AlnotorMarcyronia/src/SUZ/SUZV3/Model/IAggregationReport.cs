namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// Marks the third-version aggregation report bodies of all product groups.
    /// </summary>
    public interface IAggregationReport
    {
    }
}
