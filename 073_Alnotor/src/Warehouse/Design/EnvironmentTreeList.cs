using DevExpress.XtraTreeList;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The configuration tree of an EnvironmentControl: a tree list with the control's undo history.
	/// Written from its callers; so far the members they call.
	/// </summary>
	internal class EnvironmentTree : TreeList
	{
		internal UndoRedo undoRedo;

		internal void SetUndoRedo(EnvironmentControl envControl)
		{
			undoRedo = new UndoRedo(envControl);
		}
	}
}
