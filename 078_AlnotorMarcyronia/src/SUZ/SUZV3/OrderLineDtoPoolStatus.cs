/*
 * Lists six pool states of an order line. REQUESTED is the zero default.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum OrderLineDtoPoolStatus
    {
        REQUESTED,
        BEGIN,
        COMMIT,
        CLOSED,
        DELETED,
        REJECTED,
    }
}
