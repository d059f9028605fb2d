using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The members of DesignHost that build the tree from the managers (ObjectManager.CreateChildManagers); they
	/// are compiled with the designer core. Written from their callers.
	/// </summary>
	public abstract partial class DesignHost
	{
		/// <summary>A node for the manager at that place among the parent's nodes.</summary>
		public TreeListNode AddNode(IObjectManager manager, TreeListNode parentNode, int index)
		{
			TreeListNode node = AddNode(manager, parentNode);
			treeList.SetNodeIndex(node, index);
			return node;
		}

		/// <summary>
		/// The nodes below an object's (or a manager's) node are made again from its managers: the old child nodes
		/// go, each child manager gets a node under its own host, and so on down. Expand opens the nodes made
		/// (an algorithm's actions as they are pasted); document types and operations stay closed.
		/// </summary>
		public void RecursiveCreateObjectManagers(object managerOrObject, bool expand = false)
		{
			TreeListNode node = GetView(managerOrObject);
			ObjectManager manager = GetManager(managerOrObject) as ObjectManager;
			if (node == null || manager == null)
				return;
			foreach (TreeListNode child in new List<TreeListNode>(EnumerateNodes(node.Nodes)))
				RemoveNode(child);
			foreach (IObjectManager childManager in manager.CreateChildManagers())
			{
				DesignHost childHost = childManager is ObjectManager ? ((ObjectManager)childManager).Host : this;
				childHost.AddNode(childManager, node);
				childHost.RecursiveCreateObjectManagers(childManager, expand);
			}
			// A document types' or operations' section: its activities, in the project's folders where it has them.
			IParentDirDocTypesOrOperations section = manager as IParentDirDocTypesOrOperations;
			if (section != null && section.GetProjectFolderService() != null)
				DirDocTypesOrOperationsManager.BuildDirDocTypesOrOperationsBranch(section, treeList, node, section.Host.DocumentTypesHost);
			else if (section != null)
				foreach (IActivity activity in section.DocTypesOrOperations)
				{
					ActivityManager activityManager = section.CreateIActivityManager(activity);
					section.Host.DocumentTypesHost.AddNode(activityManager, node);
					section.Host.DocumentTypesHost.RecursiveCreateObjectManagers(activityManager);
				}
			if (manager is ActionMainManager)
				((ActionMainManager)manager).AlgorithmTreeBuilded = true;
			if (expand)
				node.Expanded = true;
		}

		/// <summary>
		/// The name kept when no other node's object has it (the node's own object, already added, aside), else the
		/// prefix and a number (a pasted action's name).
		/// </summary>
		public string FindNewName(string name, string propertyName, TreeListNodes nodes, TreeListNode node)
		{
			object obj = node == null || GetManager(node) == null ? null : GetManager(node).Object;
			if (IsUniqueName(obj, name, propertyName, nodes))
				return name;
			int i = nodes.Count;
			string newName;
			do
			{
				i++;
				newName = name + i;
			}
			while (!IsUniqueName(obj, newName, propertyName, nodes));
			return newName;
		}
	}
}
