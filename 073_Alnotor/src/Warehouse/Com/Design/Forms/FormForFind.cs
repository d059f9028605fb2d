/*
 * Show keeps one modeless, topmost search window over the designer's environment tree, and it
 * finds nodes whose object, serialized to XML, contains the typed text, ignoring case. Find next
 * keeps a lazy iterator between clicks. The iterator walks forward or backward from the first
 * selected node and is rebuilt when the text, the direction or the selection changes. When it runs
 * out, it is reset to a forward iterator over the whole tree. Find all collects every match with
 * its path into a results control whose callback switches tabs and selects the node. Typed strings
 * form a history that is read from the registry at construction and written back on close.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alnotor.Warehouse.Design;
using Microsoft.Win32;
using System.Security;
using Alnotor.Common;

#endregion

namespace Alnotor.Warehouse.Com.Design.Forms
{
	/// <summary>
	/// Компонент дизайнера, показывает диалог поиска
	/// </summary>
	internal partial class FormForFind : Form
	{
		#region Fields

		/// <summary>
		/// Search history as pairs of text and last-used time. Only LoadHistory creates it, so it
		/// stays null for an instance built with forFind true.
		/// </summary>
		private List<KeyValuePair<string, DateTime>> findList;
		Alnotor.Warehouse.Design.EnvironmentControl environmentControl;
		/// <summary>
		/// Live iterator kept across Search calls so that each Find next advances by exactly one
		/// match instead of starting over.
		/// </summary>
		System.Collections.Generic.IEnumerator<DevExpress.XtraTreeList.Nodes.TreeListNode> Enumerator;
		/// <summary>
		/// Maps tree nodes to object managers for IndexOfInNode and GetOm. It is taken from the
		/// first EnvironmentTree child of environmentControl.
		/// </summary>
		Alnotor.Warehouse.Design.EnvironmentHost EnvironmentHost;
		/// <summary>
		/// The escaped template that Enumerator was built for. A different template forces a new
		/// iterator.
		/// </summary>
		string SearchStr;
		/// <summary>
		/// Last node reached by the search. If the tree's selection no longer contains it, Search
		/// starts again from the new selection.
		/// </summary>
		DevExpress.XtraTreeList.Nodes.TreeListNode CurrentNode;

		#endregion

		#region Static Fields

		/// <summary>
		/// The open dialog, or null. FormClosed clears it so the next Show builds a fresh window.
		/// </summary>
		private static FormForFind singlton;

		/// <summary>
		/// The registry value under this key holds a flat string array that alternates search text
		/// and DateTime.ToBinary, stored as a decimal string.
		/// </summary>
		private const string keyName = @"HKEY_CURRENT_USER\Software\Alnotor Soft\ZalvaVik";
		private const string regValueName = "FindHistory";

		#endregion

		#region Public Properties

		#endregion

		#region Events

		#endregion

		#region Overrides

		#endregion

		#region Constructors

		/// <summary>
		/// With forFind true, no controls are built and no history is loaded; that bare instance
		/// serves only the static FindAll.
		/// </summary>
		internal FormForFind(Alnotor.Warehouse.Design.EnvironmentControl environmentControl, bool forFind = false)
		{
			if (!forFind)
				this.InitializeComponent();
			this.environmentControl = environmentControl;
			TopMost = true;
			if (!forFind)
				LoadHistory();
		}

		#endregion

		#region Static Methods
		/// <summary>
		/// Later calls only refocus the existing window, so an environmentControl passed after the
		/// first call is ignored.
		/// </summary>
		internal static void Show(Alnotor.Warehouse.Design.EnvironmentControl environmentControl)
		{
			if (singlton == null)
			{
				singlton = new FormForFind(environmentControl);
				singlton.Show();
			}
			singlton.Focus();
		}

		#endregion

		#region Methods



		void AddToFindList(string str)
		{
			if (String.IsNullOrEmpty(str))
				return;
			for (int i = 0; i < findList.Count; i++)
			{
				// Matching ignores case. The entry is replaced with the new casing and the current
				// time, so typing "foo" after "Foo" keeps a single entry that sorts first.
				if (String.Equals(str, findList[i].Key, StringComparison.CurrentCultureIgnoreCase))
				{
					findList[i] = new KeyValuePair<string, DateTime>(str, DateTime.Now);
						SetComboboxList();
					return;
				}
			}
			findList.Add(new KeyValuePair<string, DateTime>(str, DateTime.Now));
			SetComboboxList();
		}

		/// <summary>
		/// Sorts the history newest first, keeps at most ten entries and refills the drop-down. The
		/// textBox1 check covers the controlless instance.
		/// </summary>
		void SetComboboxList()
		{
			if (findList == null || findList.Count == 0)
				return;
			findList = findList.OrderByDescending(kv => kv.Value).ToList();
			if (findList.Count > 10)
				findList = findList.Take(10).ToList();
			if (textBox1 != null)
			{
				textBox1.Items.Clear();
				foreach (var item in findList)
				{
					textBox1.Items.Add(item.Key);
				}
			}
		}

		void LoadHistory()
		{
			findList = new List<KeyValuePair<string, DateTime>>();
			var list = (string[])Registry.GetValue(keyName, regValueName, null);
			if (list == null)
				return;
			// Entries come in pairs: element i is the text and element i+1 is its timestamp.
			for (int i = 0; i < list.Length; i += 2)
			{
				string str = list[i];
				var arg2 = DateTime.FromBinary(long.Parse(list[i + 1]));
				findList.Add(new KeyValuePair<string, DateTime>(str, arg2));
			}
			SetComboboxList();
		}

		void SaveHistory()
		{
			findList = findList.OrderBy(kv => kv.Value).ToList();
			if (findList.Count > 10)
				findList = findList.Take(10).ToList();
			// Flattens the pairs back into the alternating layout that LoadHistory reads.
			var list = new List<string>();
			foreach (var item in findList)
			{
				list.Add(item.Key);
				list.Add(item.Value.ToBinary().ToString());
			}
			// An empty history writes nothing, so a value already stored stays as it is.
			if (list.Count > 0)
				Registry.SetValue(keyName, regValueName, list.ToArray());
		}
		/// <summary>
		/// Walks the tree depth-first and adds the runtime type of each node's object to HS.
		/// </summary>
		void findTypes(HashSet<Type> HS, DevExpress.XtraTreeList.Nodes.TreeListNodes nodes, Alnotor.Warehouse.Design.EnvironmentHost EnvironmentHost)
		{
			if (nodes == null)
				return;
			for (var node = nodes.FirstNode; node != null; node = node.NextNode)
			{
				var om = EnvironmentHost.GetManager(node);
				if (om != null && om.Object != null)
					HS.Add(om.Object.GetType());
				findTypes(HS, node.Nodes, EnvironmentHost);
			}
		}
		/// <summary>
		/// The direction the current Enumerator was built for. Search compares it with rbDown to
		/// decide whether to restart.
		/// </summary>
		private bool DirectionDown = true;
		/// <summary>
		/// Objects that yield an empty string here are Environment instances and any type whose
		/// name contains "Collection" in any case.
		/// </summary>
		static string SaveObjectToString(object obj)
		{
			if (obj == null || obj is Environment)
				return "";
			if (obj.GetType().Name.IndexOf(@"Collection", StringComparison.CurrentCultureIgnoreCase) > -1)
				return "";
			var ser = new DataCollection.Xml.XmlSerializer();
			WarehouseModelReference.FillSerializer(ser);
			return ser.Serialize(obj);
		}
		/// <summary>
		/// Serializes the node's object again on every check, so searching a large tree serializes
		/// each object it visits.
		/// </summary>
		bool IndexOfInNode(DevExpress.XtraTreeList.Nodes.TreeListNode node, string str)
		{
			var om = EnvironmentHost.GetManager(node);
			if (om != null && om.Object != null && SaveObjectToString(om.Object).IndexOf(str, StringComparison.CurrentCultureIgnoreCase) > -1)
				return true;
			return false;
		}
		bool GetOm(DevExpress.XtraTreeList.Nodes.TreeListNode node, out IObjectManager om)
		{
			om = EnvironmentHost.GetManager(node);
			if (om != null && om.Object != null)
				return true;
			return false;
		}
		/// <summary>
		/// Builds a backslash-separated path by prefixing ancestors' names, for example
		/// "Doc\Table\Field". Ancestors without an object are skipped, and the walk stops at an
		/// EnvironmentManager node.
		/// </summary>
		string GetDisplayText(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			IObjectManager om;
			if (!GetOm(node, out om))
				return "";
			var str = new System.Text.StringBuilder(CompareConfigForm.GetDisplayTextOrDocumentTypeName(om));
			node = node.ParentNode;
			while (node != null)
			{
				if (node.Tag is EnvironmentManager)
					break;
				IObjectManager om1 = null;
				if (GetOm(node, out om1))
					str.Insert(0, CompareConfigForm.GetDisplayTextOrDocumentTypeName(om1) + @"\");
				node = node.ParentNode;
			}
			return str.ToString();
		}
		/// <summary>
		/// Forward order: the start node, its subtree, then each following sibling with its
		/// subtree. After that it climbs to the parent and repeats, and it stops at the root
		/// without wrapping around.
		/// </summary>
		IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> FindObject(DevExpress.XtraTreeList.Nodes.TreeListNode nodeOrig, string str, bool isFirst = false)
		{
			if (nodeOrig == null)
				yield break;
			var node = nodeOrig;
			while (node != null)
			{
				if (IndexOfInNode(node, str))
					yield return node;
				// When called on a parent during the climb, isFirst skips that parent's own
				// subtree, which holds the branch already searched.
				if (!isFirst || node != nodeOrig)
					foreach (var node1 in FindObjects(node.Nodes, str))
						yield return node1;
				node = node.NextNode;
			}
			node = nodeOrig.ParentNode;
			foreach (var node1 in FindObject(node, str, true))
				yield return node1;
		}
		IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> FindObjects(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes, string str)
		{
			if (nodes == null)
				yield break;
			var node = nodes.FirstNode;
			while (node != null)
			{
				if (IndexOfInNode(node, str))
					yield return node;
				foreach (var node1 in FindObjects(node.Nodes, str))
					yield return node1;
				node = node.NextNode;
			}
		}
		/// <summary>
		/// Backward order: the start node, then each previous sibling followed by its children from
		/// last to first, then the same for the parent. The start node's own subtree is never
		/// entered.
		/// </summary>
		IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> FindObjectBack(DevExpress.XtraTreeList.Nodes.TreeListNode nodeOrig, string str)
		{
			if (nodeOrig == null)
				yield break;
			var node = nodeOrig;
			while (node != null)
			{
				if (IndexOfInNode(node, str))
					yield return node;
				if (node != nodeOrig)
					foreach (var node1 in FindObjectsBack(node.Nodes, str))
						yield return node1;
				node = node.PrevNode;
			}
			node = nodeOrig.ParentNode;
			foreach (var node1 in FindObjectBack(node, str))
				yield return node1;
		}
		/// <summary>
		/// Siblings are visited from last to first, and each node is tested before its descendants.
		/// </summary>
		IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> FindObjectsBack(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes, string str)
		{
			if (nodes == null)
				yield break;
			var node = nodes.LastNode;
			while (node != null)
			{
				if (IndexOfInNode(node, str))
					yield return node;
				foreach (var node1 in FindObjectsBack(node.Nodes, str))
					yield return node1;
				node = node.PrevNode;
			}
		}
		/// <summary>
		/// Resolves the host once and reuses it, recording the direction only when the host is
		/// first found.
		/// </summary>
		void setEnvironmentHost()
		{
			if (EnvironmentHost != null)
				return;
			foreach (var ctrl in environmentControl.Controls)
			{
				var et = ctrl as Alnotor.Warehouse.Design.EnvironmentTree;
				if (et != null)
				{
					this.DirectionDown = rbDown.Checked;
					EnvironmentHost = et.EnvironmentHost;
					return;
				}
			}
		}
		/// <summary>
		/// Clears the cached host, then searches forward over the whole tree. If no EnvironmentTree
		/// child exists, the sequence is empty and the host stays null.
		/// </summary>
		IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> GetEnumAll(string str)
		{
			EnvironmentHost = null;
			foreach (var ctrl in environmentControl.Controls)
			{
				var et = ctrl as Alnotor.Warehouse.Design.EnvironmentTree;
				if (et != null)
				{
					this.DirectionDown = true;
					EnvironmentHost = et.EnvironmentHost;
					return FindObjects(EnvironmentHost.TreeList.Nodes, str);
				}
			}
			return new DevExpress.XtraTreeList.Nodes.TreeListNode[] { };
		}
		/// <summary>
		/// The first selected node is the starting point. With nothing selected, the search falls
		/// back to the whole tree and forces the direction to down.
		/// </summary>
		IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> GetEnum(string str)
		{
			var treeList = environmentControl.TreeList;
			DirectionDown = rbDown.Checked;
			var Node = treeList.Selection.Count > 0 ? treeList.Selection[0] : null;
			if (Node != null)
			{
				this.CurrentNode = Node;
				setEnvironmentHost();
				if (DirectionDown)
					return FindObject(this.CurrentNode, str);
				else
					return FindObjectBack(this.CurrentNode, str);
			}
			return GetEnumAll(str);
		}
		void saveEdit()
		{
			var treeList = environmentControl.TreeList;
			// при поиске убирается редактор
			if (treeList.Selection.Count == 1)
			{
				var editor = treeList.ActiveEditor;
				if (editor != null)
					treeList.EndCurrentEdit();
			}
		}
		/// <summary>
		/// Also records CurrentNode, so the next Search sees it still selected and continues. Any
		/// exception from the tree is swallowed.
		/// </summary>
		void SelectNode(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			if (node == null)
				return;
			var treeList = environmentControl.TreeList;
			CurrentNode = node;
			try
			{
				treeList.SetFocusedNode(node);
				// Only the clear runs between the suppress and resume calls. The add comes after
				// the resume.
				treeList.SuppressSelectionChanged();
				treeList.Selection.Clear();
				treeList.ResumeSelectionChanged();
				treeList.Selection.Add(node);
				treeList.MakeNodeVisible(node);
				treeList.InvalidateNode(node);
				treeList.InvalidateNodes();
			}
			catch
			{ }
		}
		void Search()
		{
			var template = textBox1.Text.Trim();
			AddToFindList(template);
			// Saved objects are XML, so the search text is escaped the same way before matching.
			// For example, "a<b" becomes "a&lt;b", which is how that text appears in the
			// serialized content.
			template = SecurityElement.Escape(template);
			var treeList = environmentControl.TreeList;
			// Switching the radio button between searches restarts the walk from the current
			// selection in the new direction.
			var neeToRestartFind = this.DirectionDown != rbDown.Checked; 
			if (Enumerator == null || this.SearchStr != template || !treeList.Selection.Contains(this.CurrentNode) ||  neeToRestartFind)
			{
				SearchStr = template;
				Enumerator = GetEnum(template).GetEnumerator();
			}
			// Each call advances the iterator by one. The found node is shown through the
			// tab-aware path in FindEndSelectNode.
			if (Enumerator.MoveNext())
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode node = Enumerator.Current;
				environmentControl.Focus();
				FindEndSelectNode(node);
			}
			else
			{
				// SearchStr is the escaped form, so searching "a<b" reports "a&lt;b".
				var message = String.Format(MultiLang.TR.Translate("BLI1hA-1925", "Can't find '{0}'."), SearchStr);
				MessageBox.Show(message);
				// After running out, the next Find next starts from the top of the whole tree
				// unless a condition above rebuilds the iterator first.
				Enumerator = GetEnumAll(template).GetEnumerator();
			}
		}
		void saveChanged()
		{
			var treeList = environmentControl.TreeList;
			var editor = treeList.ActiveEditor;
			if (editor != null && editor.OldEditValue != editor.EditValue)
				// если открыт редактор и есть изменения то сохранение выполняется при закрытии например в ColumnPossitionComboBoxEx
				treeList.CloseEditor();
		}
		private void button1_Click(object sender, EventArgs e)
		{
			saveChanged();
			Search();
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			// Find next is enabled only for text that is not blank after trimming.
			button1.Enabled = !String.IsNullOrEmpty(textBox1.Text.Trim());
		}

		/// <summary>
		/// Clears the instance before saving, so Show creates a new window afterwards.
		/// </summary>
		private void FormForFind_FormClosed(object sender, FormClosedEventArgs e)
		{
			singlton = null;
			SaveHistory();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Unlike the button, Enter searches without calling saveChanged and even when the text is
		/// blank. An empty template matches every node with an object, because IndexOf of an empty
		/// string returns 0.
		/// </summary>
		private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar =='\r')
			{
				Search();
			}
		}

		/// <summary>
		/// Collects every match in forward tree order, each with the path from GetDisplayText.
		/// </summary>
		bool FindAll(string template)
		{
			var foundNodes = new List<EnvironmentTree.FindItem>();
			template = SecurityElement.Escape(template);
			foreach (var node in GetEnumAll(template))
			{
				foundNodes.Add(new EnvironmentTree.FindItem(node, GetDisplayText(node), ""));
			}
			// With no match, the method returns false, so button3_Click leaves the dialog open for
			// another try.
			if (foundNodes.Count == 0)
			{
				MessageBox.Show(String.Format(MultiLang.TR.Translate("BLI1hQ-1926", "Nothing was found on the line '{0}'."), template));
				return false;
			}
			var resultCtrl = new Alnotor.Warehouse.Com.Design.Forms.OperationReferencesControl(foundNodes, SelectNode);
			environmentControl.EnvironmentHost.MainForm.AddOperationReferences(resultCtrl, String.Format(MultiLang.TR.Translate("BLJX6A-2233", "Objects containing '{0}'"), template));
			return true;
		}

		private void button3_Click(object sender, EventArgs e)
		{
			var template = textBox1.Text.Trim();
			AddToFindList(template);
			if (FindAll(template))
				Close();
		}
		/// <summary>
		/// Starts from the parent, so the node itself is never returned. The result is the nearest
		/// ancestor tagged with an ActionMainManager, or null for a null node.
		/// </summary>
		private ActionMainManager FindActionMainManager(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			// Если ActionMainManager, тогда он уже найден
			for (DevExpress.XtraTreeList.Nodes.TreeListNode current = node?.ParentNode; current != null; current = current.ParentNode)
			{
				ActionMainManager amm = current.Tag as ActionMainManager;
				if (amm != null)
				{
					return amm;
				}
			}
			return null;
		}

		// Выбор вкладки и ноды
		public void SelectNode(IObjectManager om, ActionMainManager amm)
		{
			// Открыть ветку с вкладками
			amm.ObjectNode.Expanded = true;
			// Заполняем вкладки
			EnvironmentHost.MainForm.environmentControl1.CreateEnvironmentControl(EnvironmentHost.MainForm.environmentControl1,
							amm, amm.ObjectNode);
			// The matched node itself is not selected. The tab node supplies a host, and
			// host.GetView gives that host's node for the same object, which is then selected.
			DevExpress.XtraTreeList.Nodes.TreeListNode node = EnvironmentControl.FindTabAlgorithmNode(amm.ObjectNode, amm);
			DocumentTypesHost host = (node.Tag as ActionMainManager).Host;
			// Получить ноду искомого объекта
			DevExpress.XtraTreeList.Nodes.TreeListNode n = host.GetView(om);
			// Показать ноду искомого объекта
			SelectNode1(n);
		}
		// Выбор ноды (перенесено с той разницей что он не скрывает фокус)
		public void SelectNode1(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			// Uses the node's own tree list, because the node can belong to a tab view rather than
			// environmentControl.TreeList. Unlike SelectNode, it neither updates CurrentNode nor
			// scrolls to the node.
			try
			{
				DevExpress.XtraTreeList.TreeList treeList = node.TreeList;
				treeList.SetFocusedNode(node);
				treeList.Selection.Clear();
				treeList.Selection.Add(node);
				treeList.InvalidateNode(node);
				treeList.InvalidateNodes();
			}
			catch
			{ }
		}
		// Выбор ноды с учетом, не актуально ли окно дизайнера, выделения вкладок
		public void FindEndSelectNode(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			// Nodes without an ActionMainManager ancestor live in the main tree. Other nodes are
			// reached through their tab, using the node's Tag as the object manager.
			ActionMainManager amm = FindActionMainManager(node);
			if (amm == null)
			{
				// только переключаем в нужную вкладку
				Form mainDesignForm = EnvironmentHost.MainForm.environmentControl1.ParentForm; // Form дизайнер
				// Raises the designer window only when another MDI child is active.
				if (EnvironmentHost.MainForm.ActiveMdiChild != mainDesignForm)
					mainDesignForm.BringToFront();// переключить окно на дизайнер
				SelectNode(node);
				return;
			}
			IObjectManager om = node.Tag as IObjectManager;
			SelectNode(om, amm);
		}
		public void SelectNode(EnvironmentTree.FindItem item)
		{
			// проверка на наличие вкладки, затем выбор ноды
			SelectorNode.CheckNode(item, EnvironmentHost.MainForm.EnvironmentHost);

			// A node whose TreeList is null is no longer in a tree, so the result is stale and the
			// user is asked to search again.
			if (item == null || item.Node == null || item.Node.TreeList == null)
			{
				MessageBox.Show(MultiLang.TR.Translate("BLI1eA-1924", "The node has been deleted! Repeat the search"));
				return;
			}
			DevExpress.XtraTreeList.Nodes.TreeListNode node = item.Node;
			FindEndSelectNode(node);
		}

		#endregion

		// поддержка запуска с Ctrl + F из рабочих алгоритмов, какая по методу алгоритма форма не важно
		public static bool FindAll(Alnotor.Warehouse.Design.EnvironmentControl environmentControl, string template)
		{
			// Uses a throwaway instance without controls or history just to run the instance
			// FindAll; using disposes it afterwards.
			using (var FormForFind = new FormForFind(environmentControl, true))
				return FormForFind.FindAll(template);
		}
	}
}
