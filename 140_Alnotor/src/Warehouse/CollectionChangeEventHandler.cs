// Moved here from WarehouseDelegates.cs: the model (Alnotor.Warehouse.Com) compiles it; the other delegates
// there repeat 115's Interfaces.generated.cs.

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Shares its name with System.ComponentModel.CollectionChangeEventHandler. A file importing
	/// both namespaces must qualify it.
	/// </summary>
	public delegate void CollectionChangeEventHandler(object sender, object o, int index);
}
