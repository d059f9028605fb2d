/*
 * Lists the two aggregation pack kinds. AGGREGATION has value zero and is the default.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum AggregationPackAggregationType
    {
        AGGREGATION,
        UPDATE,
    }
}
