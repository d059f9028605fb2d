using System.Collections.Generic;
using DevExpress.XtraTreeList;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Entries gathered while one command runs on several nodes (a group removal, a group move), undone as one
	/// step: undo in reverse order, redo in order. Written from its callers (UndoRedo).
	/// </summary>
	public class GroupUndoRedo<T> : UndoRedoBase where T : UndoRedoBase
	{
		private readonly List<T> items = new List<T>();
		private readonly TreeList treeList;

		public GroupUndoRedo(TreeList treeList)
		{
			this.treeList = treeList;
		}

		public void Add(T item)
		{
			items.Add(item);
		}

		/// <summary>An empty group is not recorded.</summary>
		public bool CanAddToStack()
		{
			return items.Count > 0;
		}

		public override void Undo()
		{
			treeList.BeginUpdate();
			try
			{
				for (int i = items.Count - 1; i >= 0; i--)
					items[i].Undo();
			}
			finally
			{
				treeList.EndUpdate();
			}
		}

		public override void Redo()
		{
			treeList.BeginUpdate();
			try
			{
				foreach (T item in items)
					item.Redo();
			}
			finally
			{
				treeList.EndUpdate();
			}
		}
	}

	public class GroupMoveNode<T> : GroupUndoRedo<T> where T : UndoRedoBase
	{
		public GroupMoveNode(TreeList treeList) : base(treeList)
		{
		}
	}

	/// <summary>Several actions' entries undone as one step (UndoRedo.AddGroupActions).</summary>
	public class GroupActionsUndoRedo : GroupUndoRedo<UndoRedoBase>
	{
		public GroupActionsUndoRedo(TreeList treeList) : base(treeList)
		{
		}
	}

	public class GroupRemoveNodeUndoRedo : GroupUndoRedo<RemoveNodeUndoRedo>
	{
		public GroupRemoveNodeUndoRedo(TreeList treeList) : base(treeList)
		{
		}
	}
}
