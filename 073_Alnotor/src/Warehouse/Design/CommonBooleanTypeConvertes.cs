/*
 * Boolean converters that show translated yes/no labels in place of true/false.
 */
namespace Alnotor.Warehouse.Design
{
	class NotFillBooleanTypeConverter : CommonBooleanTypeConverter
	{
		public NotFillBooleanTypeConverter()
		{
			// For true this shows "Do not fill", so the label reads the opposite way from "Check"
			// below.
			this.yes = MultiLang.TR.Translate("BqH6CA-2611", "Do not fill");
			this.no = MultiLang.TR.Translate("BqH6Sg-2612", "Fill");
		}
	}
	class CheckBooleanTypeConverter : CommonBooleanTypeConverter
	{
		public CheckBooleanTypeConverter() 
		{
			this.yes = MultiLang.TR.Translate("BLJGyg-2102", "Check");
			this.no = MultiLang.TR.Translate("BqH6YA-2613", "Do not check");
		}
	}
}
