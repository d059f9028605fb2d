using System.Collections;

namespace Alnotor.Warehouse
{
	public delegate void OnRetriveList(IList list);

	public delegate void OnServerListNotFound(NotFoundArgs args);

	/// <summary>
	/// Builds a document type's or operation's actions in code (a compiled configuration such as 050's) instead of
	/// reading them from the configuration; DocumentType.Actions and Operation.Actions call it when it is set.
	/// </summary>
	public delegate ActionCollection ActionsCreate();
}
