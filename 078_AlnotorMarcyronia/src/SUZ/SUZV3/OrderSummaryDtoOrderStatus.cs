/*
 * Lists six order summary states. CREATED is the zero default value.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum OrderSummaryDtoOrderStatus
    {
        CREATED,
        PENDING,
        DECLINED,
        APPROVED,
        READY,
        CLOSED,
    }
}
