/*
 * Lists four operation kinds with fixed values 0 to 3; each has a refund counterpart.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public enum OperationType
    {
        Buy = 0,
        RefundBuy = 1,
        Sale = 2,
        RefundSale = 3
    }
}
