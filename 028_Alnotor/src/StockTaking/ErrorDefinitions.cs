/*
 * Holds shared broken-rule definitions; this one is an error for a line with no inventory item
 * set.
 */
using Alnotor.Eaf;

namespace Alnotor.StockTaking
{
	public class ErrorDefinitions
	{
		#region Inventory Objects Rules

		public static readonly BrokenRuleDefinition inventoryObjectNotSetDifinition = new BrokenRuleDefinition(BrokenRuleType.Error, "Инвентарная позиция в строке не задана.");

		#endregion

	}
}
