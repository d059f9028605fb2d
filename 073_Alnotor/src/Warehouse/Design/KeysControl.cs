using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The main window's keys panel (EditorMainForm.KeysControl, docked in its own panel). Written from its
	/// callers; they use it as a control only.
	/// </summary>
	internal class KeysControl : UserControl
	{
	}
}
