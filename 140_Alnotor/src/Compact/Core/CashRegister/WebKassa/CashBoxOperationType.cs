/*
 * Holds two operation kinds: In, value 0 and default, and Out, 1.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public enum CashBoxOperationType
    {
        In,
        Out
    }

}
