/*
 * Lists four pool states. PENDING is the zero default value.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum PoolDtoStatus
    {
        PENDING,
        REJECTED,
        READY,
        CLOSED,
    }
}
