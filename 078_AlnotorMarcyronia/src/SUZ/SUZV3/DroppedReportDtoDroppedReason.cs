/*
 * Holds a single dropped reason, DEFECT, which is also its zero default.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum DroppedReportDtoDroppedReason
    {
        DEFECT,
    }
}
