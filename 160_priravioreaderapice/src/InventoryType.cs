/*
 * Inventory kinds: None is 0, and the others count up from 1 in declared order.
 */
namespace priravio.reader.api.ce
{
	public enum InventoryType {
		None = 0,
		Multiple,
		Single,
		Selection,
		Filtering,
		AccessControl
	}
}
