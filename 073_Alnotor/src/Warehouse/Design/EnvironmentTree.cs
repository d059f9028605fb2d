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

		/// <summary>The tree of the compare window (no edits go back to a configuration).</summary>
		internal bool forCompareConfig;

		/// <summary>A direction's arrow is being dragged to another node.</summary>
		internal bool NodeLinkMoving { get; set; }

		/// <summary>The indicator column shows no step names (it is narrowed).</summary>
		internal bool IndicatorCollapsed { get; set; }

		internal bool IsCanUndo
		{
			get { return undoRedo != null && undoRedo.CanUndo; }
		}

		internal bool IsCanRedo
		{
			get { return undoRedo != null && undoRedo.CanRedo; }
		}

		// The nodes selected one after the other, for the back and forward commands.
		private readonly System.Collections.Generic.List<DevExpress.XtraTreeList.Nodes.TreeListNode> history = new System.Collections.Generic.List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
		private int historyIndex = -1;
		private bool navigating;

		internal bool IsCanBackward
		{
			get { return historyIndex > 0; }
		}

		internal bool IsCanForward
		{
			get { return historyIndex < history.Count - 1; }
		}

		internal void NavigateBackward()
		{
			if (IsCanBackward)
				Navigate(--historyIndex);
		}

		internal void NavigateForward()
		{
			if (IsCanForward)
				Navigate(++historyIndex);
		}

		internal void NavigateClear()
		{
			history.Clear();
			historyIndex = -1;
		}

		private void Navigate(int index)
		{
			navigating = true;
			try
			{
				FocusedNode = history[index];
			}
			finally
			{
				navigating = false;
			}
		}

		public EnvironmentTree()
		{
			FocusedNodeChanged += delegate { RememberFocusedNode(); };
		}

		private void RememberFocusedNode()
		{
			if (navigating || FocusedNode == null || (historyIndex >= 0 && history[historyIndex] == FocusedNode))
				return;
			history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
			history.Add(FocusedNode);
			historyIndex = history.Count - 1;
		}

		/// <summary>The first visible row is kept inside the tree when a node above it goes.</summary>
		internal void RepairTopVisibleNodeIndex()
		{
			if (TopVisibleNodeIndex > 0)
				TopVisibleNodeIndex--;
		}
	}
}
