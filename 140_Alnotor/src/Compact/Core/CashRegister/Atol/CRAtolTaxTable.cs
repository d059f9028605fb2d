/*
 * Turns a tax rate into a 1-based row number by mapping the rate to a tag and finding the first
 * row with that tag, returning -1 when none matches.
 */
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.CashRegister.Atol
{
	public class CRAtolTaxTable: CRTaxTable
	{
		public override int GetTaxNumber(CRTaxRate taxRate)
		{
			var tagValue = GetTagValue(taxRate);
			if (tagValue < 0) return -1;
			// The result is the index plus one, so a match at index 2 yields 3.
			for (var i = 0; i < _rows.Count; i++)
				if (_rows[i].Tag == tagValue) return i + 1;
			return -1;
		}

		private int GetTagValue(CRTaxRate taxRate)
		{
			switch (taxRate)
			{
				case CRTaxRate.No: return 1105;
				case CRTaxRate.Zero: return 1104;
				case CRTaxRate.Ten: return 1103;
				// Eighteen and Twenty share tag 1102, so both resolve to the same row.
				case CRTaxRate.Eighteen: return 1102;
				case CRTaxRate.Twenty: return 1102;
				case CRTaxRate.TenHundreedTen: return 1107;
				case CRTaxRate.EighteenHundreedEighteen: return 1106;
				case CRTaxRate.TwentyHundreedTwenty: return 1106;
				default: return -1;
			}
		}
	}
}
