/*
 * Tax type codes stored as long and numbered 1 to 9, so a default value of 0 matches no named
 * member.
 */
namespace Alnotor.Warehouse.Compact.FiscalDataObjects
{
    public enum KnownTaxType : long
    {
        VAT18 = 1,
        VAT10 = 2,
        VAT118 = 3,
        VAT110 = 4,
        VAT20 = 5,
        VAT120 = 6,
        VAT0 = 7,
        /// <summary>
        /// без НДС
        /// </summary>
        NONE = 8,
        VAT12 = 9
    }
}
