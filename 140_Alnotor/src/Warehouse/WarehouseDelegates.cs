using System.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Shares its name with System.ComponentModel.CollectionChangeEventHandler. A file importing
	/// both namespaces must qualify it.
	/// </summary>
	public delegate void CollectionChangeEventHandler(object sender, object o, int index);

	public delegate void OnRetriveList(IList list);

	public delegate void OnServerListNotFound(NotFoundArgs args);
}
