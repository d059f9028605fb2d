/*
 * Lists two tax choices with sparse values: No is 0 and VAT 100.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public enum TaxType
    {
        No = 0,
        VAT = 100
    }
}
