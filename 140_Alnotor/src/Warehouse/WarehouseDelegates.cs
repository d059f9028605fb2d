using System.Collections;

namespace Alnotor.Warehouse
{
	public delegate void OnRetriveList(IList list);

	public delegate void OnServerListNotFound(NotFoundArgs args);
}
