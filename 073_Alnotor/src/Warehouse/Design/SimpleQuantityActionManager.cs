/*
 * Designer manager for a quantity-entry action that shows which object's quantity is set. It uses
 * plain text for lists and coloured text for the tree.
 */
using MultiLang;

namespace Alnotor.Warehouse.Design
{
	internal class SimpleQuantityActionManager : VisualActionManager
	{
		public SimpleQuantityActionManager(SimpleQuantityAction action, DocumentTypesHost host)
			: base(action, host)
		{
		}

		private SimpleQuantityAction Sa => Action as SimpleQuantityAction;

		public override string GetDisplayText()
		{
			// With no QuantityObject the display falls back to SelectedProduct.Quantity;
			// otherwise, for example "Item" gives "Item.[Quantity, CurrentQuantity]".
			if (string.IsNullOrEmpty(Sa.QuantityObject))
				return TR.Translate("BLI3jA-1981", "SelectedProduct.Quantity = Entering the quantity");
			return string.Format(TR.Translate("BLI3ig-1980", "{0}.[Quantity, CurrentQuantity]  = Entering the quantity"), Sa.QuantityObject);
		}

		public override string GetColorizedDisplayText()
		{
			var text = "";
			var sa = Sa;
			// Same fallback as the plain text, with the variable name coloured and the entry label
			// in bold.
			if (string.IsNullOrEmpty(Sa.QuantityObject))
				return TextColorizer.Current.ColorizeVarAuto("SelectedProduct") + ".Quantity" + " = " + TextColorizer.Current.ColorizeBold(TR.Translate("BLI3hQ-1979", "Entering the quantity"), true);
			return TextColorizer.Current.ColorizeVarAuto(Sa.QuantityObject) + ".[Quantity, CurrentQuantity]" + " = " + TextColorizer.Current.ColorizeBold(TR.Translate("BLI3hQ-1979", "Entering the quantity"), true);
		}
	}
}
