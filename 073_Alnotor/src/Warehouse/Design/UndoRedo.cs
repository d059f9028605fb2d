/*
 * Keeps the undo and redo histories as two ItsAlmostAStack instances, each constructed with 64.
 * Undo pops a command, runs it and pushes it onto the redo history; Redo does the reverse.
 * Recording a new command clears the redo history, and every change refreshes command state
 * through envControl.UpdateCommandsManager. Node removals and moves can be collected into a group
 * created beforehand and then pushed as one entry, after which the group is reset. Static helpers
 * choose and set the tree selection around deletions.
 */
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	public class UndoRedo
	{
		private const int stackSize = 64;

		private ItsAlmostAStack<IUndoRedo> stack = new ItsAlmostAStack<IUndoRedo>(64);

		private ItsAlmostAStack<IUndoRedo> stackRedo = new ItsAlmostAStack<IUndoRedo>(64);

		internal EnvironmentControl envControl;

        public GroupRemoveNodeUndoRedo GroupRemoveNodeUndoRedo { get; set; }

        public GroupMoveNode<MoveNodeInOtherParentUndoRedo> GroupMoveNodeInOtherParentUndoRedo { get; set; }
        public GroupMoveNode<MoveNodeInParentUndoRedo> GroupMoveNodeInParentUndoRedo { get; set; }

        public bool CanUndo
		{
			get
			{
				return this.stack.Count > 0;
			}
		}

		public bool CanRedo
		{
			get
			{
				return this.stackRedo.Count > 0;
			}
		}

		internal UndoRedo(EnvironmentControl envControl)
		{
			this.envControl = envControl;
		}

		/// <summary>
		/// Only envControl is copied, so the new instance starts with empty histories and no open
		/// groups.
		/// </summary>
		internal UndoRedo(UndoRedo undoRedo)
		{
			this.envControl = undoRedo.envControl;
		}

		public void Undo()
		{
			if (this.CanUndo)
			{
				IUndoRedo undoRedo = this.stack.Pop();
				undoRedo.Undo();
				// Pushing onto the redo history never clears anything, because clearing only
				// applies when the target is the undo history.
				this.AddToStack(ref this.stackRedo, undoRedo, false);
				this.envControl.UpdateCommandsManager();
			}
		}

		public void Redo()
		{
			if (this.CanRedo)
			{
				IUndoRedo undoRedo = this.stackRedo.Pop();
				undoRedo.Redo();
				// Passing true keeps the remaining redo entries, so several redos can follow one
				// another.
				this.AddToStack(ref this.stack, undoRedo, true);
				this.envControl.UpdateCommandsManager();
			}
		}

		/// <summary>
		/// Only the undo history is emptied here.
		/// </summary>
		public void Clear()
		{
			this.stack.Clear();
		}

		/// <summary>
		/// Every push sets the command's Owner. A reference comparison with the undo history
		/// decides the clearing: a new action clears the redo history, while a command returning
		/// from redo does not.
		/// </summary>
		private void AddToStack(ref ItsAlmostAStack<IUndoRedo> st, IUndoRedo value, bool notClearStackRedo = false)
		{
			value.Owner = this;
			st.Push(value);
			if (((object)st == ((object)this.stack)) && (!notClearStackRedo))
            {
				this.stackRedo.Clear();
			}
		}

		public void AddEditableText(ObjectManager objectManager, string newValue)
		{
			this.AddToStack(ref this.stack, new ObjectManagerEditableTextUndoRedo(objectManager, newValue), false);
			this.envControl.UpdateCommandsManager();
		}

		public void AddSetProperty(PropertyGrid propertyGrid, IObjectManager om, PropertyDescriptor propertyDescriptor, object oldValue)
		{
			this.AddToStack(ref this.stack, new SetPropertyUndoRedo(propertyGrid, om, propertyDescriptor, oldValue), false);
			this.envControl.UpdateCommandsManager();
		}

		public void AddSetName(EnvironmentHost host, IObjectManager om, string newName, string oldName)
		{
			// An unchanged name records nothing.
			if (newName == oldName)
            {
				return;
            }
			this.AddToStack(ref this.stack, new SetNameUndoRedo(host, om, newName, oldName), false);
			this.envControl.UpdateCommandsManager();
		}

		public void AddSetNewDirection(EnvironmentHost host, ActionDirection direction, string newName)
		{
			if (direction.Direction == newName)
            {
				return;
            }
			this.AddToStack(ref this.stack, new DirectionUndoRedo(host, direction, newName), false);
			this.envControl.UpdateCommandsManager();
		}

        public void AddGroupRemoveNodeUndoRedo()
		{
			try
			{
				// The group is pushed only when it exists and reports CanAddToStack. The finally
				// block resets it either way, so the next removal is recorded on its own unless a
				// new group is created.
				if (this.GroupRemoveNodeUndoRedo != null && (this.GroupRemoveNodeUndoRedo.CanAddToStack()))
				{
					this.AddToStack(ref this.stack, this.GroupRemoveNodeUndoRedo, false);
					this.envControl.UpdateCommandsManager();
				}
			}
			finally
			{
				this.GroupRemoveNodeUndoRedo = null;
			}
		}

		/// <summary>
		/// Maps the type argument to the matching group property through an object cast; any other
		/// type gives null.
		/// </summary>
		public GroupMoveNode<T> GetGroupMoveNode<T>() where T : UndoRedoBase
		{
			if (typeof(T) == typeof(MoveNodeInParentUndoRedo))
				return (GroupMoveNode<T>)(object)GroupMoveNodeInParentUndoRedo;
			else if (typeof(T) == typeof(MoveNodeInOtherParentUndoRedo))
				return (GroupMoveNode<T>)(object)GroupMoveNodeInOtherParentUndoRedo;

			return null;
		}

		public void SetNullGroupMoveNode<T>() where T : UndoRedoBase
		{
			if (typeof(T) == typeof(MoveNodeInParentUndoRedo))
				GroupMoveNodeInParentUndoRedo = null;
			else if (typeof(T) == typeof(MoveNodeInOtherParentUndoRedo))
				GroupMoveNodeInOtherParentUndoRedo = null;
		}

		private void AddGroupMoveNode<T>(GroupMoveNode<T> result) where T : UndoRedoBase
		{
			try
			{
				if (result != null && result.CanAddToStack())
				{
					AddToStack(ref this.stack, result, false);
					envControl.UpdateCommandsManager();
				}
			}
			finally
			{
                SetNullGroupMoveNode<T>();
			}
		}
		/// <summary>
		/// Each group is pushed as a separate entry, in-parent moves first. When both groups can be
		/// pushed, one Undo reverts the other-parent moves before the in-parent ones.
		/// </summary>
		public void AddGroupMoveNode()
		{
			try
			{
				AddGroupMoveNode<MoveNodeInParentUndoRedo>(GroupMoveNodeInParentUndoRedo);
				AddGroupMoveNode<MoveNodeInOtherParentUndoRedo>(GroupMoveNodeInOtherParentUndoRedo);
			}
			finally
			{
				GroupMoveNodeInParentUndoRedo = null;
				GroupMoveNodeInOtherParentUndoRedo = null;
			}
		}

		public void AddRemoveNodeUndoRedo(DesignHost host, TreeListNode node)
		{
			IObjectManager objectManager = host.GetManager(node);

			// Removals of these manager kinds are never recorded here; directory document types
			// use AddRemoveDirDocTypesUndoRedo instead.
			if (objectManager is DirDocTypesOrOperationsManager || objectManager is ClientDiagnosticsManager)
				return;

			if (this.CanUndo)
			{
				IUndoRedo undoRedo = this.stack.Peek();
				// A removal that follows a table move recorded less than 500 milliseconds earlier
				// is not recorded separately.
				if ((undoRedo is MoveTableFromEnvTablesToDocTablesUndoRedo || undoRedo is MoveTableFromDocTablesToEnvTablesUndoRedo)
					&& (DateTime.Now - undoRedo.CreateDate).TotalMilliseconds < 500)
					return;
			}

            RemoveNodeUndoRedo rn = new RemoveNodeUndoRedo(host, node);
			// While a removal group is open, the command joins the group instead of the undo
			// history.
			if (this.GroupRemoveNodeUndoRedo != null)
				this.GroupRemoveNodeUndoRedo.Add(rn);
			else
				AddToStack(ref this.stack, rn, false);
			this.envControl.UpdateCommandsManager();
		}


		public void CreateGroupRemoveNodeUndoRedo(TreeList treeList)
		{
            this.GroupRemoveNodeUndoRedo = new GroupRemoveNodeUndoRedo(treeList);
		}

		public void CreateGroupMoveNode(TreeList treeList)
		{
			GroupMoveNodeInParentUndoRedo = new GroupMoveNode<MoveNodeInParentUndoRedo>(treeList);
			GroupMoveNodeInOtherParentUndoRedo = new GroupMoveNode<MoveNodeInOtherParentUndoRedo>(treeList);
		}

		internal void AddRemoveDirDocTypesUndoRedo(DirDocTypesOrOperationsManager sourceManager)
		{
			this.AddToStack(ref this.stack, new UndoRedoDirDocTypes(sourceManager), false);
			this.envControl.UpdateCommandsManager();
		}

		public void AddMoveNodeInParent(EnvironmentHost host, TreeListNode sourceNode)
		{
			MoveNodeInParentUndoRedo sourceNode2 = new MoveNodeInParentUndoRedo(host, sourceNode);
			if (this.GroupMoveNodeInParentUndoRedo != null)
            {
				// A grouped move is flagged so it leaves the selection alone when it runs.
				sourceNode2.isGroup = true;
				this.GroupMoveNodeInParentUndoRedo.Add(sourceNode2);
			}
            else
            {
				this.AddToStack(ref this.stack, sourceNode2, false);
			}
			this.envControl.UpdateCommandsManager();
		}
		public void AddMoveNodeInOtherParent(EnvironmentHost host, TreeListNode sourceNode)
		{
			MoveNodeInOtherParentUndoRedo sourceNode2 = new MoveNodeInOtherParentUndoRedo(host, sourceNode);
			if (this.GroupMoveNodeInOtherParentUndoRedo != null)
			{
				sourceNode2.isGroup = true;
				this.GroupMoveNodeInOtherParentUndoRedo.Add(sourceNode2);
			}
			else
			{
				this.AddToStack(ref this.stack, sourceNode2, false);
			}
			this.envControl.UpdateCommandsManager();
		}

		internal void AddMoveTableFromEnvTablesToDocTables(EnvironmentHost host, DocumentTableInfo sourceTable)
		{
			this.AddToStack(ref this.stack, new MoveTableFromEnvTablesToDocTablesUndoRedo(host, sourceTable), false);
			this.envControl.UpdateCommandsManager();
		}

		internal void AddMoveTableFromDocTablesToEnvTables(EnvironmentHost host, DocumentTableInfo sourceTable)
		{
			this.AddToStack(ref this.stack, new MoveTableFromDocTablesToEnvTablesUndoRedo(host, sourceTable), false);
			this.envControl.UpdateCommandsManager();
		}

		internal void AddPaste(EnvironmentHost host, TreeListNode sourceNode)
		{
			this.AddToStack(ref this.stack, new PasteUndoRedo(host, sourceNode), false);
			this.envControl.UpdateCommandsManager();
		}

		internal void AddGroupActions(GroupActionsUndoRedo gaud)
		{
			this.AddToStack(ref this.stack, gaud, false);
			this.envControl.UpdateCommandsManager();
		}

		/// <summary>
		/// Focuses the node, replaces the tree selection with it alone, and makes its manager the
		/// host's only selected manager.
		/// </summary>
		public static void SetSelectedNode(DesignHost host, TreeListNode node)
		{
			node.TreeList.FocusedNode = node;
			ArrayList arrayList = new ArrayList();
			arrayList.Add(node);
            node.TreeList.Selection.Clear();
			node.TreeList.Selection.Add(arrayList);
			IObjectManager objectManager = host.GetManager(node);
			host.SelectedManagers = new IObjectManager[] { objectManager };
		}

		/// <summary>
		/// When the node is selected, the selection moves to its next sibling, else its previous
		/// sibling, else its parent; if none of these exists, the selection is cleared.
		/// </summary>
		public static void CheckDeletedSelectedNode(DesignHost host, TreeListNode node)
		{
			if (node.TreeList.Selection.Contains(node))
			{
				if (node.NextNode != null)
                {
					UndoRedo.SetSelectedNode(host, node.NextNode);
					return;
				}
                if (node.PrevNode != null)
                {
                    UndoRedo.SetSelectedNode(host, node.PrevNode);
					return;
				}
                if (node.ParentNode != null)
                {
                    UndoRedo.SetSelectedNode(host, node.ParentNode);
					return;
				}
				node.TreeList.Selection.Clear();
			}
		}

		public static void DeleteNode(DesignHost host, TreeListNode node)
		{
			TreeListNode treeListNode = null;
			// The replacement is chosen while the node is still linked to its siblings and parent,
			// and it is selected only after the deletion.
			if (node.TreeList.Selection.Contains(node))
			{
				if (node.NextNode != null)
					treeListNode = node.NextNode;
				else if (node.PrevNode != null)
					treeListNode = node.PrevNode;
				else if (node.ParentNode != null)
					treeListNode = node.ParentNode;
				else
				{
					node.TreeList.FocusedNode = null;
					node.TreeList.Selection.Clear();
				}
			}
			host.TreeList.DeleteNode(node);
            if (treeListNode != null)
            {
                UndoRedo.SetSelectedNode(host, treeListNode);
			}
		}
	}
}
