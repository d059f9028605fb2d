/*
 * Lists four payment kinds, with explicit numeric values from 0 to 3.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public enum PaymentType
    {
        Cash = 0,
        CreditCard = 1,
        Credit = 2,
        Tare = 3
    }
}
