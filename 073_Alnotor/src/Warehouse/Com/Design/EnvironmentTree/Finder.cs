/*
 * Finds every place in the environment that refers to one operation by name and lists them as
 * clickable references. BuildPopup adds a single menu button for operation nodes, and clicking it
 * runs ShowRefOperation. That calls Find, which fills the shared result list in a fixed order:
 * first the operation tree under the environment root, then document-type events, the
 * server-operation connector, document tables and server tasks. Each hit becomes a FindItem
 * holding the tree node, a backslash-separated path and the name of the property, table, task or
 * document type that holds the reference. The static helpers use the same method-string parsing to
 * gather every operation name reachable from tables, the connector and server tasks into a
 * caller's set, and the connector property list they scan is built once by reflection and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Alnotor.Warehouse.Com.Design.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using MultiLang;

namespace Alnotor.Warehouse.Com.Design.EnvironmentTree
{
	/// <summary>
	/// One row of the references list: the tree node to jump to, its path text, and the property,
	/// table, task or document-type name where the operation name was found.
	/// </summary>
	public class FindItem
	{
		public TreeListNode Node { get; set; }

		public string DisplayName { get; set; }

		public string PropertyName { get; set; }

		public FindItem(TreeListNode Node, string DisplayName, string PropertyName)
		{
			this.Node = Node;
			this.DisplayName = DisplayName;
			this.PropertyName = PropertyName;
		}
	}

	public class FinderDirections
	{
		#region Additional fields for Operations

		TreeListNode targetNode;
		Alnotor.Warehouse.Design.EnvironmentHost Host;
		/// <summary>
		/// Name of the operation being searched for, read from the target node's value; every match
		/// below is a plain string equality against it.
		/// </summary>
		string directionName;
		Action<OperationReferencesControl> AddOperationReferences;

		#endregion Additional fields for Operations

		#region Additional fields for serverOperation
		/// <summary>
		/// Shared by all instances and filled on the first read of ServerOperationProps.
		/// </summary>
		static List<System.Reflection.PropertyInfo> serverOperationProps;
		#endregion

		/// <summary>
		/// Starts with the node's own text, then walks up and prepends each ancestor that has a
		/// manager with an object, stopping before the environment-manager node; ancestors without
		/// an object are skipped, so for Step under Proc under Ops under the root the text is
		/// Ops\Proc\Step.
		/// </summary>
		string GetDisplayText(TreeListNode node, Alnotor.Warehouse.Design.IObjectManager om)
		{
			StringBuilder result = new StringBuilder(Alnotor.Warehouse.Design.CompareConfigForm.GetDisplayTextOrDocumentTypeName(om));
			node = node.ParentNode;
			while (node != null)
			{
				if (node.Tag is Alnotor.Warehouse.Design.EnvironmentManager)
					break;
				Alnotor.Warehouse.Design.IObjectManager ioManager = null;
				if (GetOm(node, out ioManager))
					result.Insert(0, Alnotor.Warehouse.Design.CompareConfigForm.GetDisplayTextOrDocumentTypeName(ioManager) + @"\");
				node = node.ParentNode;
			}
			return result.ToString();
		}

		/// <summary>
		/// Accumulates hits from Find and the AddRef methods; this same list object becomes the
		/// references control's data source.
		/// </summary>
		List<FindItem> result = new List<FindItem>();

		#region find operations
		internal FinderDirections(TreeListNode targetNode, Alnotor.Warehouse.Design.EnvironmentHost Host, Action<OperationReferencesControl> AddOperationReferences)
		{
			this.targetNode = targetNode;
			this.Host = Host;
			// The direct cast throws if the node's value is not an Operation, which is why
			// BuildPopup first checks the node's tag.
			Operation op = (Operation)Alnotor.Warehouse.Design.CompareConfigForm.GetNodeValue(Host, targetNode);
			this.directionName = op.Name;
			this.AddOperationReferences = AddOperationReferences;
		}

		#region Build Popup
		public static void BuildPopup(PopupMenu popupMenu, Alnotor.Warehouse.Design.EnvironmentHost Host, TreeListNode targetNode, BarManager barManager, Action<OperationReferencesControl> AddOperationReferences)
		{
			// Non-operation nodes get no button, and the popup is left unchanged.
			if (!(targetNode.Tag is Alnotor.Warehouse.Design.OperationManager))
				return;
			FinderDirections finder = new FinderDirections(targetNode, Host, AddOperationReferences);
			popupMenu.Manager.BeginInit();

			// Cтили отображения конопок меню.
			string caption = TR.Translate("BLJe2w-2372", "Find all links Ctrl+Left");
			ItemClickEventHandler itemClickEvent = new ItemClickEventHandler(finder.item_ItemClick);
			BarButtonItem barButtonItem = new BarButtonItem(barManager, caption);
			barButtonItem.Caption = caption;
			barButtonItem.Enabled = true;
			barButtonItem.ItemClick += itemClickEvent;
			barButtonItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			popupMenu.Manager.Items.Add(barButtonItem);
			// The second argument sets BeginGroup, which is true only when this button is the
			// manager's sole item.
			popupMenu.LinksPersistInfo.Add(new LinkPersistInfo(barButtonItem, popupMenu.Manager.Items.Count == 1));

			popupMenu.Manager.EndInit();
		}

		/// <summary>
		/// Double-clicks in the shown control go to a SelectorNode built from the host, not to this
		/// class's SelectNode.
		/// </summary>
		internal void ShowRefOperation()
		{
			Find();
			if (result.Count > 0)
			{
				Alnotor.Warehouse.Design.SelectorNode selector = new Alnotor.Warehouse.Design.SelectorNode(Host);
				OperationReferencesControl referencesControl = new Design.Forms.OperationReferencesControl(result, selector.SelectNode);
				AddOperationReferences(referencesControl);
			}
			else
			{
				MessageBox.Show(TR.Translate("BLJe2A-2371", "No operation references found"));
			}
		}
		#endregion Build Popup

		private void item_ItemClick(object sender, ItemClickEventArgs e)
		{
			ShowRefOperation();
		}

		/// <summary>
		/// Focuses the node, then clears the selection while change notifications are suppressed,
		/// and adds the node only after resuming them; any exception, for example from a node no
		/// longer in the tree, is swallowed.
		/// </summary>
		public void SelectNode(FindItem item)
		{
			try
			{
				var selectableNode = item.Node;
				var list = Host.TreeList;
				list.SetFocusedNode(selectableNode);
				list.SuppressSelectionChanged();
				list.Selection.Clear();
				list.ResumeSelectionChanged();
				list.Selection.Add(selectableNode);
				list.MakeNodeVisible(selectableNode);
				list.InvalidateNode(selectableNode);
				list.InvalidateNodes();
			}
			catch { }
		}

		/// <summary>
		/// Nearest ancestor tagged with the EnvironmentManager; null when there is none, and then
		/// Find searches nothing.
		/// </summary>
		TreeListNode FindRoot()
		{
			var node = targetNode.ParentNode;
			while (node != null)
			{
				if (node.Tag is Alnotor.Warehouse.Design.EnvironmentManager)
					return node;
				node = node.ParentNode;
			}
			return null;
		}

		void AppendResult(TreeListNode Node, string DisplayName, string PropertyName)
		{
			result.Add(new FindItem(Node, DisplayName, PropertyName));
		}

		/// <summary>
		/// One object can yield several rows: a ConditionAction whose Yes and No directions both
		/// name the operation gives two, and a VisualAction gives one row per matching key jump.
		/// </summary>
		void AppendNode(TreeListNode node, Alnotor.Warehouse.Design.IObjectManager om)
		{
			var obj = om.Object;
			#region Procedures
			if (obj is OperationAction)
			{
				var operationAction = (OperationAction)obj;
				if (operationAction.OperationName == directionName)
					AppendResult(node, GetDisplayText(node, om), "OperationName");
			}
			if (obj is ConditionAction)
			{
				var conditionAction = (ConditionAction)obj;
				if (conditionAction.NoDirection == directionName)
					AppendResult(node, GetDisplayText(node, om), "NoDirection");
				if (conditionAction.YesDirection == directionName)
					AppendResult(node, GetDisplayText(node, om), "YesDirection");
			}
			if (obj is VisualAction)
			{
				var visualAction = (VisualAction)obj;
				foreach (KeyToAction item in visualAction.KeyJumps)
				{
					if (item.Action == directionName)
						AppendResult(node, GetDisplayText(node, om), "KeyToAction");
				}
			}
			if (obj is QuestionAction)
			{
				var questionAction = (QuestionAction)obj;
				foreach (var button in questionAction.ButtonDirections.ToArray())
				{
					if (button == directionName)
						AppendResult(node, GetDisplayText(node, om), "ButtonDirection");
				}
			}
			// Second OperationAction check; the same object may already have produced an
			// OperationName row above.
			if (obj is OperationAction)
			{
				var operationAction = (OperationAction)obj;
				if (operationAction.AbortDirection == directionName)
					AppendResult(node, GetDisplayText(node, om), "AbortDirection");
			}
			#endregion
		}

		/// <summary>
		/// True only when the host has a manager for the node and that manager holds an object;
		/// callers skip nodes that fail this but still recurse into their children.
		/// </summary>
		bool GetOm(TreeListNode node, out Alnotor.Warehouse.Design.IObjectManager om)
		{
			om = Host.GetManager(node);
			if (om != null && om.Object != null)
				return true;
			return false;
		}

		/// <summary>
		/// Depth-first walk in which prev is the previous sibling at this level only. The target
		/// itself yields a NextDirection row only when it has a preceding sibling and an empty
		/// NextDirection, and a target that is first among its siblings falls through to AppendNode
		/// instead.
		/// </summary>
		void FindNodes(TreeListNodes nodes)
		{
			if (nodes == null)
				return;

			var node = nodes.FirstNode;
			TreeListNode prev = null;
			while (node != null)
			{
				#region
				Alnotor.Warehouse.Design.IObjectManager om = null;
				if (GetOm(node, out om))
				{
					if (node == targetNode && prev != null)
					{

						var obj = om.Object;
						if (obj is Action)
						{
							var action = (Action)obj;
							if (action.NextDirection == "")
							{
								AppendResult(node, Alnotor.Warehouse.Design.CompareConfigForm.GetDisplayTextOrDocumentTypeName(om), "NextDirection");
							}
						}
					}
					else
					{
						AppendNode(node, om);
					}
				}
				#endregion
				FindNodes(node.Nodes);
				prev = node;
				node = node.NextNode;
			}
		}
		/// <summary>
		/// Depth-first walk that records only OperationAction nodes whose OperationName matches.
		/// </summary>
		void FindOperationNodes(TreeListNodes nodes)
		{
			if (nodes == null)
				return;

			var node = nodes.FirstNode;
			while (node != null)
			{
				#region
				Alnotor.Warehouse.Design.IObjectManager om = null;
				if (GetOm(node, out om))
				{
					var obj = om.Object;
					if (obj is OperationAction)
					{
						var operationAction = (OperationAction)obj;
						if (operationAction.OperationName == directionName)
							AppendResult(node, GetDisplayText(node, om), "OperationName");
					}
				}
				#endregion
				FindOperationNodes(node.Nodes);
				node = node.NextNode;
			}
		}

		/// <summary>
		/// Returns the first connector of the server-operation type, or null when the
		/// document-types host has none.
		/// </summary>
		internal static Alnotor.Connectivity.ServerOperationConnector FindServerOperationConnector(Alnotor.Warehouse.Design.EnvironmentHost envHost)
		{
			var docType = envHost.DocumentTypesHost;
			foreach (var connector in docType.GetConnectors())
			{
				if (connector is Alnotor.Connectivity.ServerOperationConnector)
					return connector as Alnotor.Connectivity.ServerOperationConnector;
			}
			return null;
		}

		/// <summary>
		/// Public ConnectorTypical properties carrying EventHandlerPropertyAttribute, filtered on
		/// the first attribute's EventType as an int: values 5 through 7 and 14 through 15 are
		/// dropped, so 6 is excluded and 8 is kept.
		/// </summary>
		internal static List<PropertyInfo> ServerOperationProps
		{
			get
			{
				if (serverOperationProps == null)
				{
					serverOperationProps = new List<PropertyInfo>();
					var properties = typeof(Alnotor.Connectivity.ConnectorTypical).GetProperties();
					foreach (var item in properties)
					{
						var listAttributes = item.GetCustomAttributes(typeof(Alnotor.Connectivity.EventHandlerPropertyAttribute), true).OfType<Alnotor.Connectivity.EventHandlerPropertyAttribute>();
						if (listAttributes != null && listAttributes.Any())
						{
							var attr = listAttributes.First();
							var eventType = (int)attr.EventType;
							if ((eventType < 5 || eventType > 7) && (eventType < 14 || eventType > 15))
								serverOperationProps.Add(item);
						}
					}
				}

				return serverOperationProps;
			}
		}

		/// <summary>
		/// Поиск в таблицах документов
		/// </summary>
		internal static List<DocumentTableInfo> FindOperationNameInTables(string operationName, Alnotor.Warehouse.Design.EnvironmentHost envHost)
		{
			var result = new List<DocumentTableInfo>();
			// Tables of each document type are searched before the environment-level tables, which
			// fixes the order of the results.
			var env = envHost.LinkEnvironmentWhereChanged();
			#region Проверка в таблицах
			foreach (DocumentType docType in env.DocumentTypes)
			{
				FindOperationInTableMethod(operationName, result, docType.Tables);
			}
			FindOperationInTableMethod(operationName, result, env.Tables);
			#endregion

			return result;
		}

		/// <summary>
		/// Strips a connector prefix. "Foo" gives "Foo", and " id : Foo " gives "Foo" when id
		/// equals the server-operation connector id. A prefix with any other id gives null, so the
		/// string never matches an operation name, and null or empty input is returned as is.
		/// </summary>
		static string GetTableMethod(string method)
		{
			if (string.IsNullOrEmpty(method))
				return method;
			int pos = method.IndexOf(':');
			if (pos == -1)
				return method;
			var soId = method.Substring(0, pos).Trim();
			if (soId != Alnotor.Connectivity.ServerOperationConnector.ServerOperationConnectorId)
				return null;
			return method.Substring(pos + 1).Trim();
		}
		/// <summary>
		/// Поиск операции в таблицах документов
		/// </summary>
		static void FindOperationInTableMethod(string operationName, List<DocumentTableInfo> result, DocumentTableInfoCollection tables)
		{
			foreach (DocumentTableInfo table in tables)
			{
				if (GetTableMethod(table.Method) == operationName)
					result.Add(table);
			}
		}
		/// <summary>
		/// Поиск операции работающий в задачах сервера
		/// </summary>
		static void FindOperationInServerTasks(string operationName, List<ServerTask> result, ServerTaskCollection tasks)
		{
			foreach (ServerTask task in tasks)
			{
				if (GetTableMethod(task.Method) == operationName)
					result.Add(task);
			}
		}

		/// <summary>
		/// Поиск в таблицах документов
		/// </summary>
		internal static void AddOperationNamesInTables(Alnotor.Warehouse.Design.EnvironmentHost envHost, HashSet<string> reachableOperations)
		{
			var env = envHost.LinkEnvironmentWhereChanged();
			#region Проверка в таблицах
			foreach (DocumentType docType in env.DocumentTypes)
			{
				AddOperationInTableMethod(reachableOperations, docType.Tables);
			}
			AddOperationInTableMethod(reachableOperations, env.Tables);
			#endregion
		}

		/// <summary>
		/// Поиск операции в таблицах документов
		/// </summary>
		static void AddOperationInTableMethod(HashSet<string> reachableOperations, DocumentTableInfoCollection tables)
		{
			foreach (DocumentTableInfo table in tables)
			{
				var method = GetTableMethod(table.Method);
				// Null from a foreign prefix and empty methods are skipped; the set collapses
				// duplicates.
				if (!string.IsNullOrEmpty(method))
					reachableOperations.Add(method);
			}
		}
		/// <summary>
		/// Поиск операции работающий в задачах сервера
		/// </summary>
		static void AddOperationInServerTasks(HashSet<string> reachableOperations, ServerTaskCollection tasks)
		{
			foreach (ServerTask task in tasks)
			{
				var method = GetTableMethod(task.Method);
				if (!string.IsNullOrEmpty(method))
					reachableOperations.Add(method);
			}
		}


		/// <summary>
		/// Adds into the caller's set, so names already present are kept and repeats are ignored.
		/// </summary>
		internal static void AddReachableOperationsInTablesAndSOC(Alnotor.Warehouse.Design.EnvironmentHost envHost, HashSet<string> reachableOperations)
		{
			AddOperationNamesInTables(envHost, reachableOperations);

			// Добавить операции из таблицы соединителей серверной операции
			AddOperationNamesInServerOperationConnector(envHost, reachableOperations);

			// Добавить операции из таблицы задач
			AddOperationInServerTasks(reachableOperations, envHost.ServerTasks.Tasks);
		}

		internal static bool OperationNameInTableMethodExists(string operationName, Alnotor.Warehouse.Design.EnvironmentHost envHost)
		{
			var result = FindOperationNameInTables(operationName, envHost);
			return result.Count > 0;
		}

		/// <summary>
		/// Stops at the first property, in ServerOperationProps order, whose string value equals
		/// the name; serverProp is that property's name, or null when nothing matches or no
		/// connector exists.
		/// </summary>
		internal static bool FindOperationNameInServerOperationConnector(string operationName, Alnotor.Warehouse.Design.EnvironmentHost envHost, out Alnotor.Connectivity.ServerOperationConnector soc, out string serverProp)
		{
			soc = FindServerOperationConnector(envHost);
			serverProp = null;
			if (soc == null)
				return false;
			// FIND SERVER OPERATION
			foreach (var item in ServerOperationProps)
			{
				var value = item.GetValue(soc, null) as string;
				if (value == operationName)
				{
					serverProp = item.Name;
					return true;
				}
			}
			return false;
		}

		internal static void AddOperationNamesInServerOperationConnector(Alnotor.Warehouse.Design.EnvironmentHost envHost, HashSet<string> result)
		{
			if (result == null)
				result = new HashSet<string>();
			var soc = FindServerOperationConnector(envHost);
			if (soc == null)
				return;
			// FIND SERVER OPERATION
			foreach (var item in ServerOperationProps)
			{
				// Non-string property values become null through the as-cast and are skipped.
				var value = item.GetValue(soc, null) as string;
				if (!string.IsNullOrEmpty(value))
					result.Add(value);
			}
		}

		internal static bool FindOperationNameInServerOperationConnector(string operationName, Alnotor.Warehouse.Design.EnvironmentHost envHost)
		{
			Alnotor.Connectivity.ServerOperationConnector soc;
			string property;
			return FindOperationNameInServerOperationConnector(operationName, envHost, out soc, out property);
		}

		/// <summary>
		/// Reports at most one connector property even if several name the operation, because the
		/// search stops at the first match.
		/// </summary>
		void AddRefToServerOperation()
		{
			Alnotor.Connectivity.ServerOperationConnector soc;
			string property;
			if (FindOperationNameInServerOperationConnector(directionName, Host, out soc, out property))
			{
				var manager = Host.GetManager(soc) as Alnotor.Warehouse.Design.ObjectManager;
				if (manager != null)
				{
					var objectNode = manager.ObjectNode;
					AppendResult(objectNode, GetDisplayText(objectNode, manager), property);
				}
			}
		}

		void AddRefToTableMethod()
		{
			var foundTables = FindOperationNameInTables(directionName, Host);
			foreach (var table in foundTables)
			{
				// Tables whose manager is not an ObjectManager produce no row; the row is labelled
				// with the table name.
				var manager = Host.GetManager(table) as Alnotor.Warehouse.Design.ObjectManager;
				if (manager != null)
				{
					var objectNode = manager.ObjectNode;
					AppendResult(objectNode, GetDisplayText(objectNode, manager), table.Name);
				}
			}
		}
		void AddRefToServerTask()
		{
			var foundServerTask = new List<ServerTask>();
			FindOperationInServerTasks(directionName, foundServerTask, Host.ServerTasks.Tasks);
			foreach (var task in foundServerTask)
			{
				// Same pattern as the table search, labelled with the task name.
				var manager = Host.GetManager(task) as Alnotor.Warehouse.Design.ObjectManager;
				if (manager != null)
				{
					var objectNode = manager.ObjectNode;
					AppendResult(objectNode, GetDisplayText(objectNode, manager), task.Name);
				}
			}
		}


		void AddRefToDocumentTypeEvent()
		{
			var docTypes = Host.DocumentTypesHost.DocumentTypes;
			foreach (DocumentType docType in docTypes)
			{
				// One row per document type, even when both event operations name the operation.
				if (directionName == docType.BeforeDocumentOpeningOperation || directionName == docType.OnUploadDocumentToServer)
				{
					var docManager = Host.GetManager(docType) as Alnotor.Warehouse.Design.ObjectManager;
					if (docManager != null)
					{
						var objectNode = docManager.ObjectNode;
						AppendResult(objectNode, GetDisplayText(objectNode, docManager), docType.Name);
					}
				}
			}
		}

		/// <summary>
		/// Ищет все ссылки на операцию для операций.
		/// </summary>
		void Find()
		{
			// The call order below sets the row order: tree hits, document-type events, connector,
			// tables, then server tasks.
			var rootNode = FindRoot();
			if (rootNode == null)
				return;
			//!--Резульат ищем по таблице операций. Операции таких типов, которые не фигурируют в других таблицах,
			//--не будут обнаружены.
			FindOperationNodes(rootNode.Nodes);

			// Ищем в BeforeDocling
			AddRefToDocumentTypeEvent();

			// Ищем в серверной операции
			AddRefToServerOperation();

			// Ищем методы в таблицах документов
			AddRefToTableMethod();

			// Ищем методы в серверных задачах
			AddRefToServerTask();
		}
		#endregion find operations
	}
}
