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
		private EnvironmentControl envControl;
		private int suppressSelectionChanged;

		internal void SetUndoRedo(EnvironmentControl envControl)
		{
			this.envControl = envControl;
			undoRedo = new UndoRedo(envControl);
		}

		/// <summary>The host of the control the tree belongs to.</summary>
		internal EnvironmentHost EnvironmentHost
		{
			get { return envControl.EnvironmentHost; }
		}

		/// <summary>The node whose in-place editor changed its height (MyMemo), for the row height it is drawn with.</summary>
		internal ForCalcHeightNode ChangedHeightNode { get; set; }

		/// <summary>While suppressed, changes of the selection are not announced (a selection being replaced).</summary>
		internal void SuppressSelectionChanged()
		{
			suppressSelectionChanged++;
		}

		internal void ResumeSelectionChanged()
		{
			suppressSelectionChanged--;
		}

		protected override void OnSelectionChanged()
		{
			if (suppressSelectionChanged == 0)
				base.OnSelectionChanged();
		}
	}
}
