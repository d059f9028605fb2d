/*
 * Describes one receipt line: quantity, price, tax and tax type, name and section code, plus
 * optional discount, markup and storno flags.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaApiPositionType
	{
		private decimal Count;
		private decimal Price;
		private decimal Tax;
		private long TaxType;
		private string PositionName;
		/// <summary>
		/// These nullable fields separate "not set" (null) from an explicit zero or false. For
		/// example, Discount = 0 means a stated zero discount.
		/// </summary>
		private decimal? Discount;
		private decimal? Markup;
		private string SectionCode;
		private bool? IsStorno;
		private bool? MarkupDeleted;
		private bool? DiscountDeleted;

		/// <summary>
		/// Property names differ from field names: Count is Quantity, Price is PositionPrice,
		/// PositionName is PosName and SectionCode is Section. Search for both names.
		/// </summary>
		public decimal Quantity { get { return Count; } set { Count = value; } }
		public decimal PositionPrice { get { return Price; } set { Price = value; } }
		public decimal TaxValue { get { return Tax; } set { Tax = value; } }
		/// <summary>
		/// Kept as long and cast both ways, so an unknown code gives an undefined TaxType value
		/// instead of an error.
		/// </summary>
		public TaxType TaxTypeValue { get { return (TaxType)TaxType; } set { TaxType = (long)value; } }
		public string PosName { get { return PositionName; } set { PositionName = value; } }
		public decimal? DiscountValue { get { return Discount; } set { Discount = value; } }
		public decimal? MarkupValue { get { return Markup; } set { Markup = value; } }
		public string Section { get { return SectionCode; } set { SectionCode = value; } }
		public bool? Storno { get { return IsStorno; } set { IsStorno = value; } }
		public bool? IsMarkupDeleted { get { return MarkupDeleted; } set { MarkupDeleted = value; } }
		public bool? IsDiscountDeleted { get { return DiscountDeleted; } set { DiscountDeleted = value; } }
	}
}
