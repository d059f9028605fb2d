/*
 * Lists three rounding choices with fixed values: No 0, Sum 1, Position 2.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public enum RoundType
    {
        No = 0,
        Sum = 1,
        Position = 2
    }
}
