namespace Special.Design
{
	/// <summary>
	/// The editable property list that designers filter (FilterProperties) and that ComponentPropertiesWrapper shows
	/// in the property grid: the framework's collection, created empty and writable. Written from its callers.
	/// </summary>
	public class PropertyDescriptorCollection : System.ComponentModel.PropertyDescriptorCollection
	{
		public PropertyDescriptorCollection() : base(null)
		{
		}
	}
}
