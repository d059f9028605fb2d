using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// ObjectFieldsChangeTracking's OnChange: the changed fields by name with their new values, and the parameter the
	/// tracking was started with (FieldChangesTracker's handler). Written from its callers (in no part).
	/// </summary>
	public delegate void OnChangeCallback(Dictionary<string, object> dictFields, object objParam);
}
