/*
 * Lists seven data order response states. An unset value reads as REQUESTED, which is value zero.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum DataOrderResponseStatus
    {
        REQUESTED,
        RECEIVED,
        REJECTED,
        IN_USE,
        EXHAUSTED,
        CLOSED,
        REPORTED,
    }
}
