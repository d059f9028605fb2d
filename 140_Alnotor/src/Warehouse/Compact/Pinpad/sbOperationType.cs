/*
 * Pinpad operation kinds, implicitly numbered 0 through 6 in declared order.
 */
namespace Alnotor.Warehouse.Compact.Pinpad
{
    public enum sbOperationType
    {
        CardPayment,
        CashPayment,
        Reversal,
        CardRefund,
        CashRefund,
        GetOperationList,
        Reconciliation
    }
}
