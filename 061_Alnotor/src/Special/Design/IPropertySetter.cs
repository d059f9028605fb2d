using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Special.Drawing;
using Special.Gui;

namespace Special.Design
{
	/// <summary>
	/// Implement this interface to provide setting <i>PropertyName</i>
	///	property of any component with value of NewValue specified.
	/// </summary>
	/// <remarks>
	/// Used by any editor to inform user about new value of property.
	/// For example, <see cref="AdornersEditor"/> uses it to inform
	/// myObject about new visual adornment specified.
	/// </remarks>
	public interface IPropertySetter
	{
		/// <summary>
		/// Set specified property.
		/// </summary>
		/// <param name="component">Component to set property.</param>
		/// <param name="propertyName">Component value to set.</param>
		/// <param name="newValue">New component value.</param>
		void SetProperty(object component, string propertyName, 
			object newValue);
	}
}
