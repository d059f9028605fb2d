namespace Alnotor.Warehouse.EDO {
	/// <summary>
	///  Helper class to host android resources as constants
	/// </summary>
	public class Resource: global::_Microsoft.Android.Resource.Designer.Resource {
	}
}
