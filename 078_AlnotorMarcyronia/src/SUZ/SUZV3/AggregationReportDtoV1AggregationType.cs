/*
 * Lists the same two aggregation kinds for report payloads. AGGREGATION is zero and the default.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum AggregationReportDtoV1AggregationType
    {
        AGGREGATION,
        UPDATE,
    }
}
