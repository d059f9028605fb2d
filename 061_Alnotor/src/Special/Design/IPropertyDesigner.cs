namespace Special.Design
{
	/// <summary>
	/// Reads and writes the properties of the components on a design page.
	/// </summary>
	public interface IPropertyDesigner : IPropertyGetter, IPropertySetter
	{
	}
}
