namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The members of the hosts that name the designer's windows and tree (EditorMainForm, EnvironmentTree);
	/// they are compiled with those. Written from their callers.
	/// </summary>
	public partial class EnvironmentHost
	{
		/// <summary>The designer's main window (the compare window sets its own).</summary>
		public EditorMainForm MainForm { get; set; }

		/// <summary>The tree of the host's EnvironmentControl, with its undo history.</summary>
		internal new EnvironmentTree TreeList
		{
			get { return base.TreeList as EnvironmentTree; }
		}
	}

	public partial class DocumentTypesHost
	{
		internal new EnvironmentTree TreeList
		{
			get { return base.TreeList as EnvironmentTree; }
		}
	}
}
