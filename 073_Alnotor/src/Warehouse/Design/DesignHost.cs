using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The base of the designer's hosts (EnvironmentHost for the configuration tree, DocumentTypesHost for a
	/// document type's editor): the tree list the host shows its objects in. Written from its callers; so far the
	/// members the built files call.
	/// </summary>
	public abstract partial class DesignHost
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

		private Dictionary<object, IObjectManager> objectManagers = new Dictionary<object, IObjectManager>(new ReferenceComparer());
		private Dictionary<object, TreeListNode> views = new Dictionary<object, TreeListNode>(new ReferenceComparer());

		/// <summary>
		/// A host over another's tree list (the document types' host in the configuration's tree) keeps its nodes and
		/// managers with the other's, so either finds the node of any manager the tree shows (the tree's selection).
		/// </summary>
		protected void ShareViews(DesignHost host)
		{
			objectManagers = host.objectManagers;
			views = host.views;
		}

		/// <summary>The node shows the manager, which stands for its object (the node's Tag is the manager).</summary>
		public void Associate(IObjectManager manager, TreeListNode node)
		{
			node.Tag = manager;
			views[manager] = node;
			if (manager.Object != null)
				objectManagers[manager.Object] = manager;
		}

		public void Deassociate(IObjectManager manager)
		{
			views.Remove(manager);
			if (manager.Object != null && GetManager(manager.Object) == manager)
				objectManagers.Remove(manager.Object);
		}

		public IObjectManager GetManager(TreeListNode node)
		{
			return node == null ? null : node.Tag as IObjectManager;
		}

		/// <summary>The manager of an object the tree shows (or of a node, or the manager itself).</summary>
		public IObjectManager GetManager(object obj)
		{
			if (obj is TreeListNode)
				return GetManager((TreeListNode)obj);
			IObjectManager manager;
			if (obj != null && objectManagers.TryGetValue(obj, out manager))
				return manager;
			return obj as IObjectManager;
		}

		/// <summary>The node that shows a manager, or the manager of an object; null when the tree does not show it.</summary>
		public TreeListNode GetView(object managerOrObject)
		{
			TreeListNode node;
			if (managerOrObject == null)
				return null;
			if (views.TryGetValue(managerOrObject, out node))
				return node;
			IObjectManager manager = GetManager(managerOrObject);
			return manager != null && views.TryGetValue(manager, out node) ? node : null;
		}

		/// <summary>A node for the manager under the parent node (null: at the root), showing its display text.</summary>
		public TreeListNode AddNode(IObjectManager manager, TreeListNode parentNode)
		{
			TreeListNode node = treeList.AppendNode(new object[] { manager.GetDisplayText() }, parentNode);
			Associate(manager, node);
			return node;
		}

		/// <summary>The node leaves the tree with its children; their managers are no longer associated.</summary>
		public void RemoveNode(TreeListNode node)
		{
			if (node == null)
				return;
			foreach (TreeListNode child in new List<TreeListNode>(EnumerateNodes(node.Nodes)))
				RemoveNode(child);
			IObjectManager manager = GetManager(node);
			if (manager != null)
				Deassociate(manager);
			treeList.DeleteNode(node);
		}

		/// <summary>The node of a manager (or of an object's manager) shows its display text again.</summary>
		public void UpdateView(object managerOrObject)
		{
			TreeListNode node = GetView(managerOrObject);
			IObjectManager manager = GetManager(node);
			if (manager != null)
				node.SetValue(0, manager.GetDisplayText());
		}

		/// <summary>A warning balloon at the node (a name refused, ...).</summary>
		public void ShowBallon(TreeListNode node, string text)
		{
			TreeListUtil.ShowBallon(node, text);
		}

		public void RemoveNode(IObjectManager manager)
		{
			RemoveNode(GetView(manager));
		}

		private static IEnumerable<TreeListNode> EnumerateNodes(TreeListNodes nodes)
		{
			foreach (TreeListNode node in nodes)
				yield return node;
		}

		private class ReferenceComparer : IEqualityComparer<object>
		{
			bool IEqualityComparer<object>.Equals(object x, object y)
			{
				return ReferenceEquals(x, y);
			}

			public int GetHashCode(object obj)
			{
				return RuntimeHelpers.GetHashCode(obj);
			}
		}

		/// <summary>
		/// No other object shown by the nodes has the name in that property (compared ignoring case); obj itself
		/// does not count.
		/// </summary>
		public bool IsUniqueName(object obj, string name, string propertyName, TreeListNodes nodes)
		{
			foreach (TreeListNode node in nodes)
			{
				IObjectManager manager = GetManager(node);
				object other = manager == null ? null : manager.Object;
				if (other == null || ReferenceEquals(other, obj))
					continue;
				System.Reflection.PropertyInfo property = other.GetType().GetProperty(propertyName);
				if (property != null && string.Equals(Convert.ToString(property.GetValue(other, null)), name, StringComparison.CurrentCultureIgnoreCase))
					return false;
			}
			return true;
		}

		/// <summary>
		/// The prefix and a number, unique among the nodes' objects in that property; counting starts after the
		/// number of nodes (three nodes: "Cell4" first).
		/// </summary>
		public string FindNewName(string prefix, string propertyName, TreeListNodes nodes)
		{
			int i = nodes.Count;
			string name;
			do
			{
				i++;
				name = prefix + i;
			}
			while (!IsUniqueName(null, name, propertyName, nodes));
			return name;
		}

		private static readonly Clipboard copyBuffer = new Clipboard();

		/// <summary>The designer's copy buffer, one for every host (it goes over the system clipboard).</summary>
		public Clipboard CopyBuffer
		{
			get { return copyBuffer; }
		}

		private int suppressNotifyChanged;

		/// <summary>Something in the tree changed (the main window marks the configuration modified).</summary>
		public event EventHandler Changed;

		/// <summary>The manager (or the manager of the object) is marked changed and the host's listeners are told.</summary>
		public void NotifyChanged(object managerOrObject)
		{
			if (suppressNotifyChanged > 0)
				return;
			IObjectManager manager = GetManager(managerOrObject);
			if (manager != null)
				manager.OnChanged();
			OnChanged();
		}

		protected virtual void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		/// <summary>While suppressed (a removal in progress), NotifyChanged does nothing.</summary>
		public void SuppressNotifyChanged()
		{
			suppressNotifyChanged++;
		}

		public void ResumeNotifyChanged()
		{
			suppressNotifyChanged--;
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

		/// <summary>The object of the first selected node (null when nothing is selected).</summary>
		public object SelectedObject
		{
			get { return selectedManagers.Length > 0 && selectedManagers[0] != null ? selectedManagers[0].Object : null; }
			set { SelectedManagers = new IObjectManager[] { GetManager(value) }; }
		}

		/// <summary>The objects of the selected nodes.</summary>
		public object[] SelectedObjects
		{
			get
			{
				object[] objects = new object[selectedManagers.Length];
				for (int i = 0; i < objects.Length; i++)
					objects[i] = selectedManagers[i] == null ? null : selectedManagers[i].Object;
				return objects;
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
