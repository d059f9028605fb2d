using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer's property grid (EditorMainForm.MainPropertyGrid). Written from its callers; so far what
	/// they call.
	/// </summary>
	public class EnvPropertyGrid : PropertyGrid
	{
	}
}
