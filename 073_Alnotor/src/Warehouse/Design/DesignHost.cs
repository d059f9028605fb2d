using System;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The base of the designer's hosts (EnvironmentHost for the configuration tree, DocumentTypesHost for a
	/// document type's editor): the tree list the host shows its objects in. Written from its callers; so far the
	/// members the built files call.
	/// </summary>
	public abstract class DesignHost
	{
		private TreeList treeList;

		protected DesignHost(TreeList treeList)
		{
			this.treeList = treeList;
		}

		public TreeList TreeList
		{
			get { return treeList; }
		}

		private IObjectManager[] selectedManagers = new IObjectManager[0];

		public event EventHandler SelectedManagersChanged;

		/// <summary>The managers of the selected nodes; setting them tells the host's listeners.</summary>
		public IObjectManager[] SelectedManagers
		{
			get { return selectedManagers; }
			set
			{
				selectedManagers = value;
				OnSelectedManagersChanged();
			}
		}

		protected virtual void OnSelectedManagersChanged()
		{
			if (SelectedManagersChanged != null)
				SelectedManagersChanged(this, EventArgs.Empty);
		}

		/// <summary>A node just added becomes the focused and only selected one.</summary>
		public virtual void SelectNewNode(TreeListNode newNode)
		{
			treeList.Selection.Clear();
			treeList.Selection.Add(newNode);
			treeList.FocusedNode = newNode;
			SelectedManagers = new IObjectManager[] { newNode.Tag as IObjectManager };
		}
	}
}
