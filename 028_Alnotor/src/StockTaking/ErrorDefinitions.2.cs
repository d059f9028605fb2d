/*
 * Holds one shared Error-type broken-rule definition whose message says a row's inventory item is
 * not set.
 */
using Alnotor.Eaf;

namespace Alnotor.StockTaking
{
    public class ErrorDefinitions
    {
        public static readonly BrokenRuleDefinition inventoryObjectNotSetDifinition =
            new BrokenRuleDefinition(BrokenRuleType.Error, "Инвентарная позиция в строке не задана.");
    }
}
