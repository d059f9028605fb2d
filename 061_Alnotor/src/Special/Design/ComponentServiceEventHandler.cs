using System.ComponentModel.Design;

namespace Special.Design
{
	/// <summary>
	/// Provides components in design process.
	/// </summary>
	public delegate void ComponentServiceEventHandler(ComponentService service, 
		object sender, ComponentServiceEventArgs e);
}
