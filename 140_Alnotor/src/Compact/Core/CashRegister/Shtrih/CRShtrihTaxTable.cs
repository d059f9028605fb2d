/*
 * Translates a tax rate into a position in the inherited row table: the rate is first mapped to a
 * fixed tag value, then the rows are scanned for that tag and the match's 1-based position is
 * returned, or -1 if nothing matches.
 */
using Alnotor.Warehouse.Compact;


namespace Alnotor.Compact.Core.CashRegister.Shtrih
{
    /// <summary>
    /// Overload GetTaxNumber due to numbering issues in shtrih-driver
    /// </summary>
    public class CRShtrihTaxTable : CRTaxTable
    {
        /// <summary>
        /// Example: Twenty maps to tag 1, so a Tag-1 row at index 0 yields 1.
        /// </summary>
        public override int GetTaxNumber(CRTaxRate taxRate)
        {
            int taxTagValue = GetTaxTagValue(taxRate);

            if (taxTagValue < 0)
                return -1;

            for (int i = 0; i < _rows.Count; i++)
            {
                // The first matching row wins, so rows with duplicate tags are never reached.
                if (_rows[i].Tag == taxTagValue)
                    return (i + 1); //TaxNumber start from 1 in Shtrih
            }

            return -1;
        }


        /// <summary>
        /// Eighteen and Twenty share tag 1, and their paired variants share tag 5. Rates with no
        /// case here return -1.
        /// </summary>
        private int GetTaxTagValue(CRTaxRate taxRate)
        {
            switch (taxRate)
            {
                case CRTaxRate.No:
                    return 4;
                case CRTaxRate.Zero:
                    return 3;
                case CRTaxRate.Ten:
                    return 2;
                case CRTaxRate.Eighteen:
                case CRTaxRate.Twenty:
                    return 1;
                case CRTaxRate.TenHundreedTen:
                    return 6;
                case CRTaxRate.EighteenHundreedEighteen:
                case CRTaxRate.TwentyHundreedTwenty:
                    return 5;
                default:
                    return -1;
            }
        }
    }
}
