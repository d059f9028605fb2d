using System.Collections.Generic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// DocumentTypesHost's members for the algorithms' tree: the actions' nodes made and linked back into the
	/// document types' and operations' action lists. Written from their callers, compiled with the designer core.
	/// </summary>
	public partial class DocumentTypesHost
	{
		/// <summary>The host of the whole configuration tree.</summary>
		public EnvironmentHost MainHost
		{
			get { return EnvironmentHost; }
		}

		/// <summary>The icons of the tree (EnvironmentHost.Initialize).</summary>
		public ImageStorage ImageStorage { get; set; }

		/// <summary>A node's value changed: the tree draws it again.</summary>
		public void UpdateTreeList(TreeListNode node = null)
		{
			if (node != null)
				node.TreeList.RefreshNode(node);
			else
				base.TreeList.Refresh();
		}

		/// <summary>A node for a manager under the root node.</summary>
		public TreeListNode CreateView(TreeListNode rootNode, IObjectManager manager)
		{
			return AddNode(manager, rootNode);
		}

		/// <summary>An action's node was added: the handheld being debugged gets it too.</summary>
		internal void OnActionAdded(int index, ActionManager manager)
		{
			if (Debugger.Instance.Connected)
				Debugger.Instance.ActionAdd(index, manager);
		}

		/// <summary>
		/// An action is renamed (newName null: its node goes): the name stays unique among the activity's actions.
		/// </summary>
		internal bool ActionNameChanging(TreeListNode node, Action action, string newName, string oldName)
		{
			if (newName == null)
				return true;
			IActivity activity = GetActivityByAction(action);
			if (activity == null)
				return true;
			foreach (Action other in EnumerateActions(activity.Actions))
				if (other != action && other.Name == newName)
					return false;
			return true;
		}

		/// <summary>A node of the document types' tree is selected: the property grid shows its manager's object.</summary>
		public void Select(TreeListNode node)
		{
			IObjectManager manager = node == null ? null : node.Tag as IObjectManager;
			environmentHost.PropertyGrid.SelectedObject = manager == null ? null : environmentHost.GetComponentWrapper(manager.Object);
		}

		private static IEnumerable<Action> EnumerateActions(ActionCollection actions)
		{
			foreach (Action action in actions)
			{
				yield return action;
				GroupAction group = action as GroupAction;
				if (group != null)
					foreach (Action inner in EnumerateActions(group.Actions))
						yield return inner;
			}
		}

		/// <summary>The names of the actions a direction of the action can lead to: the other actions of its activity.</summary>
		public string[] GetAvaibleDirections(Action action)
		{
			List<string> names = new List<string>();
			IActivity activity = GetActivityByAction(action);
			if (activity != null)
				foreach (Action other in EnumerateActions(activity.Actions))
					if (other != action)
						names.Add(other.Name);
			return names.ToArray();
		}

		// A pasted or inserted action's own nodes (a group's actions, a visual action's keys) are made below its node.

		public void FillGroupAction(GroupAction action, TreeList treeList, TreeListNode node)
		{
			RecursiveCreateObjectManagers(node.Tag, true);
		}

		public void FillConditionAction(ConditionAction action, TreeList treeList, TreeListNode node)
		{
			RecursiveCreateObjectManagers(node.Tag, true);
		}

		public void FillVisualAction(VisualAction action, TreeList treeList, TreeListNode node)
		{
			RecursiveCreateObjectManagers(node.Tag, true);
		}

		/// <summary>A group's actions become those of its nodes, in their order; a screen's keys those of its key nodes.</summary>
		public void LinkAction(Action action, TreeListNode node)
		{
			VisualAction visual = action as VisualAction;
			if (visual != null)
			{
				visual.KeyJumps.Clear();
				foreach (TreeListNode child in node.Nodes)
					if (child.Tag is KeyJumpManager)
						visual.KeyJumps.Add(((KeyJumpManager)child.Tag).KeyJump);
			}
			GroupAction group = action as GroupAction;
			if (group == null)
				return;
			group.Actions.Clear();
			LinkChildActions(group.Actions, node);
		}

		/// <summary>The activity's actions become those of the algorithm's nodes.</summary>
		public void LinkActions(IActivity activity, TreeListNode node)
		{
			LinkChildActions(activity.Actions, node);
		}

		private void LinkChildActions(ActionCollection actions, TreeListNode node)
		{
			foreach (TreeListNode child in node.Nodes)
			{
				ActionManager manager = GetManager(child) as ActionManager;
				if (manager == null)
					continue;
				actions.Add(manager.Action);
				LinkAction(manager.Action, child);
			}
		}

		/// <summary>The document type's algorithm is linked from its node's algorithm branch.</summary>
		public void LinkDocumentType(DocumentType documentType, TreeListNode node)
		{
			LinkActivity(documentType, node);
		}

		public void LinkOperation(Operation operation, TreeListNode node)
		{
			LinkActivity(operation, node);
		}

		private void LinkActivity(IActivity activity, TreeListNode node)
		{
			foreach (TreeListNode child in node.Nodes)
			{
				ActionMainManager algorithm = GetManager(child) as ActionMainManager;
				if (algorithm != null && algorithm.AlgorithmTreeBuilded)
				{
					activity.Actions.Clear();
					LinkActions(activity, child);
				}
			}
		}

		/// <summary>The algorithm's branch is made again from its actions (a tab wrote its edits back).</summary>
		internal void ReBuildAlgorithmTree(ActionMainManager algorithm)
		{
			RecursiveCreateObjectManagers(algorithm);
			algorithm.AlgorithmTreeBuilded = true;
		}

		/// <summary>
		/// Once the user agrees, the actions under the nodes, and the actions of their groups, get new ids, unique as
		/// the ones a pasted action gets; true when they were renumbered.
		/// </summary>
		public bool Renumerate(TreeListNodes nodes)
		{
			if (System.Windows.Forms.MessageBox.Show(MultiLang.TR.Translate("BLJf6A-2384", "Renumber") + "?", "ZalvaVik",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
				return false;
			RenumerateNodes(nodes);
			return true;
		}

		private void RenumerateNodes(TreeListNodes nodes)
		{
			foreach (TreeListNode node in nodes)
			{
				Action action = GetManager(node) == null ? null : GetManager(node).Object as Action;
				if (action != null)
					action.Id = System.Guid.NewGuid().ToString();
				RenumerateNodes(node.Nodes);
			}
		}
	}
}
