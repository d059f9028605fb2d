/*
 * Lists sixteen usage types that a data report request can carry. A default, unset value equals
 * INVALID_CIS_STATUS, the zero member.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum DataReportRequestUsageType
    {
        INVALID_CIS_STATUS,
        GENERATED,
        ISSUED,
        USED,
        UTILISED,
        ELIMINATED,
        PACKED,
        UNPACKED,
        DROPPED_OUT,
        SOLD_OUT,
        SALE_IN_PROGRESS,
        LOST,
        USAGE_PAUSED,
        USAGE_FORBIDDEN,
        CONSUMED,
        DUPLICATED,
    }
}
