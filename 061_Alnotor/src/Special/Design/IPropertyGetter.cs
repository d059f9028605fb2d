using System.ComponentModel.Design;

namespace Special.Design
{
	/// <summary>
	/// Implement this interface to provide getting properties of specified component.
	/// </summary>
	/// <remarks>
	/// Used by <see cref="Special.Typography.PrintProvider"/> to output properties
	/// of control on background of empty page with header.
	/// </remarks>
	public interface IPropertyGetter
	{
		/// <summary>
		/// Get specified parameter of object.
		/// </summary>
		/// <param name="component">Component to get property from.</param>
		/// <param name="propertyName">Component value to get.</param>
		/// <returns>Component value specified.</returns>
		object GetProperty(object component, string propertyName);
	}
}
