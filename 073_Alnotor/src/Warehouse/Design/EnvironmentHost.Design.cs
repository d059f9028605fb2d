using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The members of the hosts that name the designer's windows and tree (EditorMainForm, EnvironmentTree);
	/// they are compiled with those. Written from their callers.
	/// </summary>
	public partial class EnvironmentHost
	{
		/// <summary>The designer's main window (the compare window sets its own).</summary>
		public EditorMainForm MainForm { get; set; }

		// The database's books: EnvironmentControl sets them as the designer opens a database and reads them
		// back (Link...) to save them; the Show... switches are the sections of the tree it builds.

		public Authorization Authorization { get; private set; }

		public void SetAuthorization(Authorization authorization)
		{
			Authorization = authorization;
		}

		public PrintersBook Printers { get; private set; }

		public void SetPrinters(PrintersBook printers)
		{
			Printers = printers;
		}

		public PrintersBook LinkPrintersBook()
		{
			LinkItems(typeof(PrintersManager), PrintersBook.PrinterMappings);
			return Printers;
		}

		private CashRegistersBook cashRegisters;

		public void SetCashRegisters(CashRegistersBook cashRegisters)
		{
			this.cashRegisters = cashRegisters;
		}

		public CashRegistersBook LinkCashRegistersBook()
		{
			return cashRegisters;
		}

		private PalletsBook pallets;

		public void SetPallets(PalletsBook pallets)
		{
			this.pallets = pallets;
		}

		public PalletsBook LinkPalletsBook()
		{
			LinkItems(typeof(PalletsManager));
			return pallets;
		}

		public CellCollection Cells { get; private set; }

		public void SetCells(CellCollection cells)
		{
			Cells = cells;
		}

		public ServerTasks ServerTasks { get; private set; }

		public void SetServerTasks(ServerTasks serverTasks)
		{
			ServerTasks = serverTasks;
		}

		public ServerTasks LinkServerTasks()
		{
			return ServerTasks;
		}

		public ServerEvents LinkServerEvents()
		{
			LinkItems(typeof(ConnectorsManager));
			return ServerEvents;
		}

		/// <summary>
		/// A book's section in the tree (printers, pallets, connectors): its collection holds the items of the
		/// section's nodes, in their order, as the add commands only make nodes; with no such section, the book as set.
		/// Where the book keeps the items' own apart (the printers' mappings), that collection holds the nodes under the items'.
		/// </summary>
		private void LinkItems(System.Type sectionType, System.Collections.IList itemsBelow = null)
		{
			ObjectManager section = FindServerDataManager(sectionType) as ObjectManager;
			if (section == null)
				return;
			section.ContentObject.Clear();
			itemsBelow?.Clear();
			foreach (TreeListNode node in section.ObjectNode.Nodes)
			{
				section.ContentObject.Add(GetManager(node).Object);
				if (itemsBelow != null)
					foreach (TreeListNode below in node.Nodes)
						itemsBelow.Add(GetManager(below).Object);
			}
		}

		public ServerEvents.InvokeInfoCollection InvokeInfo { get; private set; }

		public void SetInvokeInfo(ServerEvents.InvokeInfoCollection invokeInfo)
		{
			InvokeInfo = invokeInfo;
		}

		public bool ShowEnvrSettings { get; set; }
		public bool ShowDocuments { get; set; }
		public bool ShowWarehouses { get; set; }
		public bool ShowUsers { get; set; }
		public bool ShowPallets { get; set; }
		public bool ShowPrinters { get; set; }
		public bool ShowLabels { get; set; }
		public bool ShowConnectors { get; set; }

		/// <summary>
		/// The configuration with the tree's edits: the add commands only make nodes, so the document types' and
		/// operations' sections (each activity with its algorithm) and their field collections are linked back from
		/// their nodes, in the tree's order, as a folder's removal links them.
		/// </summary>
		public Alnotor.Warehouse.Environment LinkEnvironmentWhereChanged()
		{
			LinkNodes(base.TreeList.Nodes);
			return Environment;
		}

		private void LinkNodes(TreeListNodes nodes)
		{
			foreach (TreeListNode node in nodes)
			{
				LinkNodes(node.Nodes);
				if (node.Tag is FieldsManager)
					DirFieldsManager.LinkFieldsInfo((FieldsManager)node.Tag);
				else if (node.Tag is IParentDirDocTypesOrOperations)
					DirDocTypesOrOperationsManager.LinkDirDocTypesOrOperations((IParentDirDocTypesOrOperations)node.Tag);
			}
		}

		/// <summary>The errors the managers find in the objects as they are checked.</summary>
		internal ConfigErrorCollection LinkErrors { get; } = new ConfigErrorCollection();

		/// <summary>The designer's property grid, which shows the selected object.</summary>
		public EnvPropertyGrid PropertyGrid
		{
			get { return EditorMainForm.MainPropertyGrid; }
		}

		// The commands of the toolbars and context menus: a node's manager offers its own (contextItem is itself),
		// its ancestors' managers those they carry out for it (ObjectManager.CollectCommands/ExecuteCommand).

		public CommandCollection GetContextCommands(TreeListNode node)
		{
			CommandCollection commands = new CommandCollection();
			IObjectManager contextItem = GetManager(node);
			for (TreeListNode n = node; n != null; n = n.ParentNode)
			{
				ObjectManager manager = GetManager(n) as ObjectManager;
				if (manager != null)
					manager.CollectCommands(commands, contextItem);
			}
			commands.RemoveDublicatesAndSort();
			return commands;
		}

		/// <summary>The commands of the selection: those every selected node has, for one node or for several.</summary>
		public CommandCollection GetContextCommands()
		{
			CommandCollection commands = null;
			foreach (IObjectManager manager in SelectedManagers)
				commands = CommandCollection.Intersect(commands, GetContextCommands(GetView(manager)));
			if (commands == null)
				return new CommandCollection();
			commands.RemoveCommands(SelectedManagers.Length > 1 ? CommandApplication.SingletargetOnly : CommandApplication.MultitargetOnly);
			return commands;
		}

		/// <summary>The node's manager, else the nearest ancestor's, carries the command out.</summary>
		public bool ExecuteCommand(Command command, TreeListNode node)
		{
			IObjectManager contextItem = GetManager(node);
			for (TreeListNode n = node; n != null; n = n.ParentNode)
			{
				ObjectManager manager = GetManager(n) as ObjectManager;
				if (manager != null && manager.ExecuteCommand(command, contextItem))
					return true;
			}
			return false;
		}

		/// <summary>The command on each selected node.</summary>
		public bool ExecuteCommand(Command command)
		{
			bool executed = false;
			foreach (IObjectManager manager in SelectedManagers)
				executed |= ExecuteCommand(command, GetView(manager));
			return executed;
		}

		/// <summary>A command by its name (the menus' items).</summary>
		public bool ExecuteCommand(string name)
		{
			foreach (Command command in GetAllCommands())
				if (command.Name == name)
					return ExecuteCommand(command);
			return false;
		}

		/// <summary>Every command of the designer (Commands).</summary>
		public Command[] GetAllCommands()
		{
			var commands = new System.Collections.Generic.List<Command>();
			foreach (System.Reflection.PropertyInfo property in typeof(Commands).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
				if (property.PropertyType == typeof(Command))
					commands.Add((Command)property.GetValue(null, null));
			return commands.ToArray();
		}

		/// <summary>The control that shows the selected objects: the designer's property grid.</summary>
		public System.Windows.Forms.Control CurrentEditControl
		{
			get { return PropertyGrid; }
		}

		/// <summary>The tree holds edits not saved yet.</summary>
		public bool IsChanged { get; set; }

		public void UpdateSelectedView()
		{
			foreach (IObjectManager manager in SelectedManagers)
				UpdateView(manager);
		}

		public void RefreshSelectedManagers()
		{
			OnSelectedManagersChanged();
		}

		/// <summary>
		/// The selection goes to the designer's property grid, as the compare window's host puts it there: an object
		/// manager's PropertiesObject, another manager's object, each through GetComponentWrapper. None is shown for
		/// no manager (EnvironmentControl.OnSelectionChanged's when no node is focused) nor for a PropertiesObject of
		/// null (the tables' sections): the grid takes no null.
		/// </summary>
		protected override void OnSelectedManagersChanged()
		{
			PropertyGrid.SelectedObjects = SelectedManagers.Select(m => m is ObjectManager ? ((ObjectManager)m).PropertiesObject : m?.Object)
				.Where(o => o != null).Select(GetComponentWrapper).ToArray();
			base.OnSelectedManagersChanged();
		}

		/// <summary>The selected node's manager (the first of the selection).</summary>
		public IObjectManager GetCurrentManager()
		{
			IObjectManager[] managers = SelectedManagers;
			return managers.Length > 0 ? managers[0] : null;
		}

		/// <summary>A manager asks the main window to show its page.</summary>
		public void ShowPage(System.Windows.Forms.Form form)
		{
			if (ShowFormPage != null)
				ShowFormPage(this, form, true);
		}

		/// <summary>The tree's manager of the given class (the server's data sections: logs, products, tables).</summary>
		public IObjectManager FindServerDataManager(System.Type managerType)
		{
			for (TreeListNode node = base.TreeList.Nodes.FirstNode; node != null; node = node.Next())
			{
				IObjectManager manager = GetManager(node);
				if (manager != null && manager.GetType() == managerType)
					return manager;
			}
			return null;
		}

		internal LogsManager GetLogsManager()
		{
			return FindServerDataManager(typeof(LogsManager)) as LogsManager;
		}

		internal DocumentTypesManager GetDocumentsMngr()
		{
			return FindServerDataManager(typeof(DocumentTypesManager)) as DocumentTypesManager;
		}

		/// <summary>The object in the property grid with the properties its designer keeps.</summary>
		public object GetComponentWrapper(object component)
		{
			if (component == null)
				return null;
			Special.Design.PropertyDescriptorCollection properties = new Special.Design.PropertyDescriptorCollection();
			PropertyDescriptorCollectionEx filtered = new PropertyDescriptorCollectionEx();
			foreach (System.ComponentModel.PropertyDescriptor property in System.ComponentModel.TypeDescriptor.GetProperties(component))
				filtered.Add(property);
			IDesigner designer = GetDesigner(component);
			if (designer != null)
				designer.FilterProperties(filtered);
			foreach (System.ComponentModel.PropertyDescriptor property in filtered)
				properties.Add(property);
			return new EnvPropertiesWrapper(component, properties, this);
		}

		/// <summary>The designer a configuration class names in its [Designer] attribute, made for the object and this host.</summary>
		public IDesigner GetDesigner(object component)
		{
			// the model names its designers with its own attribute (115's Alnotor.Warehouse.Design.DesignerAttribute)
			DesignerAttribute attribute = (DesignerAttribute)Attribute.GetCustomAttribute(component.GetType(), typeof(DesignerAttribute));
			System.Type type = attribute == null ? null : System.Type.GetType(attribute.DesignerTypeName, false);
			if (type == null || !typeof(IDesigner).IsAssignableFrom(type))
				return null;
			foreach (System.Reflection.ConstructorInfo constructor in type.GetConstructors())
			{
				System.Reflection.ParameterInfo[] parameters = constructor.GetParameters();
				if (parameters.Length == 2 && parameters[0].ParameterType.IsInstanceOfType(component) && parameters[1].ParameterType.IsInstanceOfType(this))
					return (IDesigner)constructor.Invoke(new object[] { component, this });
				if (parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(component))
					return (IDesigner)constructor.Invoke(new object[] { component });
			}
			return null;
		}

		/// <summary>The text of a manager's Save command: its node's text.</summary>
		public string GetSaveItemText(IObjectManager manager)
		{
			return manager.GetDisplayText();
		}

		/// <summary>The objects saved on their own: the configuration's books and the document types and operations.</summary>
		public bool IsRootSavingObj(object managerOrObject)
		{
			object obj = managerOrObject is IObjectManager ? ((IObjectManager)managerOrObject).Object : managerOrObject;
			return obj is DocumentType || obj is Operation || obj is Alnotor.Warehouse.Environment;
		}

		public bool IsSelectedNode(TreeListNode node)
		{
			return System.Array.IndexOf(SelectedManagers, GetManager(node)) >= 0;
		}

		/// <summary>Selects the node's manager (null: none).</summary>
		public void SelectNode(TreeListNode node)
		{
			SelectNewNode(node);
		}

		/// <summary>The node of a configuration object shown and, if asked, selected.</summary>
		public void ShowObjectNode(object configObject, bool selectNode = true)
		{
			TreeListNode node = GetView(configObject);
			if (node == null)
				return;
			for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
				parent.Expanded = true;
			if (selectNode)
				SelectNewNode(node);
		}

		/// <summary>The node's object has no error of the last check.</summary>
		public bool IsCorrect(TreeListNode node)
		{
			IObjectManager manager = GetManager(node);
			if (manager == null)
				return true;
			foreach (ConfigError error in LinkErrors)
				if (error.TargetObj == manager.Object)
					return false;
			return true;
		}

		/// <summary>The edit controls leave the grid of the closed tab.</summary>
		public void DisconnectFromGrid()
		{
			if (PropertyGrid != null && IsSelectedNode(base.TreeList.FocusedNode))
				PropertyGrid.SelectedObject = null;
		}

		/// <summary>The toolbars of the designer's window, which show the selection's commands.</summary>
		internal CommandsManager CommandsManager { get; set; }

		// Connectors' states on the server, as the connectors' managers set them.
		private readonly System.Collections.Generic.Dictionary<string, Alnotor.Connectivity.ConnectorState> connectorStates = new System.Collections.Generic.Dictionary<string, Alnotor.Connectivity.ConnectorState>();

		public event System.EventHandler ConnectorStateChanged;

		public Alnotor.Connectivity.ConnectorState GetConnectorState(string connectorId)
		{
			Alnotor.Connectivity.ConnectorState state;
			return connectorStates.TryGetValue(connectorId, out state) ? state : Alnotor.Connectivity.ConnectorState.Disabled;
		}

		public void SetConnectorState(string connectorId, Alnotor.Connectivity.ConnectorState state)
		{
			connectorStates[connectorId] = state;
			if (ConnectorStateChanged != null)
				ConnectorStateChanged(this, System.EventArgs.Empty);
		}

		/// <summary>A saved object: the tree's edits of it are no longer pending.</summary>
		public void OnItemSaved(object obj)
		{
			IObjectManager manager = GetManager(obj);
			if (manager != null)
				UpdateView(manager);
		}

		/// <summary>The actions' palette is hidden (a tab of an algorithm shows its own).</summary>
		public void HideActionsPanel()
		{
			if (MainForm != null)
				MainForm.HideActionsPanel();
		}

		// Saving: a manager's Save hands its object to the database's connector (upload: the server takes it now).

		public bool SaveTablesInfo(bool upload, DocumentTableInfoCollection tables, TreeListNode node)
		{
			Connector.SetTablesInfo(tables);
			return true;
		}

		/// <summary>
		/// One label written to the database, beside the others (the connector's SetLabelTemplate takes a data server
		/// only; its SetLabelTemplates a folder database too).
		/// </summary>
		public bool SaveLabel(LabelTemplate label, bool upload)
		{
			Connector.SetLabelTemplates(new LabelTemplateCollection(new System.Collections.Generic.List<LabelTemplate> { label }), false);
			return true;
		}

		/// <summary>The labels' section saved: the database's labels are those of the tree.</summary>
		public bool SaveLabels(bool upload)
		{
			Connector.SetLabelTemplates(LinkLabelTemplates(), true);
			return true;
		}

		/// <summary>A printer model's folder saved: its labels, filed under its name.</summary>
		internal bool SaveDirLabels(DirLabelsManager manager, TreeListNode node, string dirName, bool upload)
		{
			Connector.SetLabelTemplates(new LabelTemplateCollection(LinkLabels(node.Nodes, dirName)), false);
			return true;
		}

		public bool SaveProductSchema(ProductSchema schema, bool upload)
		{
			Connector.SetProductSchema(schema);
			return true;
		}

		public bool SavePallets(bool upload)
		{
			Connector.SetPallets(LinkPalletsBook());
			return true;
		}

		/// <summary>The printers' section is saved only when each printer passes its node's check (a print-to-image printer names its folder).</summary>
		internal bool CheckPrinters(PrintersManager printers)
		{
			foreach (TreeListNode node in printers.ObjectNode.Nodes)
				if (!((PrinterManager)GetManager(node)).CheckImagePrinter(true))
					return false;
			return true;
		}

		public bool SavePrinters(bool upload)
		{
			Connector.SetPrintersBook(LinkPrintersBook());
			return true;
		}

		public bool SaveServerTasks(bool upload)
		{
			Connector.SetServerTasks(ServerTasks);
			return true;
		}

		public bool SaveServerEvents(bool upload)
		{
			Connector.SetServerEvents(ServerEvents);
			return true;
		}

		/// <summary>A connector is kept in the server's events book.</summary>
		public bool SaveConnector(object connector, bool upload)
		{
			return SaveServerEvents(upload);
		}

		public bool SaveUsersAndGroups(bool upload = false)
		{
			Connector.SetUsersAndGroups(Users, Alnotor.Warehouse.Authorization.Groups);
			return true;
		}

		/// <summary>The users of the database's authorization book.</summary>
		public UserCollection Users
		{
			get { return Alnotor.Warehouse.Authorization.Users; }
		}

		/// <summary>The users' window saved its changes: the users' nodes are built again.</summary>
		public void SetUpdateUserGroups(System.Collections.IEnumerable changedUsers, System.Collections.IEnumerable removedUsers)
		{
			SaveUsersAndGroups();
			RefreshUsers();
		}

		/// <summary>The users' section is made again from the books: its groups, each with its users below it.</summary>
		public void RefreshUsers()
		{
			UserGroupsManager manager = FindServerDataManager(typeof(UserGroupsManager)) as UserGroupsManager;
			if (manager == null)
				return;
			RecursiveCreateObjectManagers(manager);
			foreach (UserGroup group in manager.UserGroups)
				BuildUserGroupBranch(group, base.TreeList, manager.ObjectNode);
		}

		/// <summary>A user is added to a group: there must be one.</summary>
		public void CheckAddUser()
		{
			if (Alnotor.Warehouse.Authorization.Groups.Count == 0)
				throw new System.InvalidOperationException(MultiLang.TR.Translate("LC_NoUserGroupSpecified", "No user group is specified"));
		}

		/// <summary>Renaming a node's object keeps its name unique among its siblings.</summary>
		public void UserNameChanging(TreeListNode node, string name, string oldName)
		{
			NameChanging(node, name, oldName);
		}

		public void LabelNameChanging(TreeListNode node, string name, string oldName)
		{
			NameChanging(node, name, oldName);
		}

		public void ConnectorIdChanging(TreeListNode node, string id, string oldId)
		{
			Alnotor.Connectivity.ConnectorState state = GetConnectorState(oldId);
			connectorStates.Remove(oldId);
			connectorStates[id] = state;
		}

		private void NameChanging(TreeListNode node, string name, string oldName)
		{
			IObjectManager manager = GetManager(node);
			if (node.ParentNode != null && name != oldName && !IsUniqueName(manager.Object, name, "Name", node.ParentNode.Nodes))
				throw new System.ArgumentException(name);
		}

		/// <summary>The object's manager has edits not saved yet.</summary>
		public bool IsObjectChanged(object obj)
		{
			IObjectManager manager = GetManager(obj);
			return manager != null && manager.IsChanged;
		}

		/// <summary>The manager of the document type or operation whose algorithm holds the action.</summary>
		public ObjectManager GetActionOwnerManager(Action action)
		{
			return GetManager(DocumentTypesHost.GetActivityByAction(action)) as ObjectManager;
		}

		public bool IsActionInDocument(Action action)
		{
			return DocumentTypesHost.GetActivityByAction(action) is DocumentType;
		}

		/// <summary>Errors found outside the configuration's check go to the errors panel.</summary>
		internal void ShowErrors(ConfigErrorCollection errors)
		{
			LinkErrors.Clear();
			LinkErrors.AddRange(errors);
			if (MainForm != null)
				MainForm.ShowConfigErrors(errors);
		}

		/// <summary>The configuration's check: the users and their groups.</summary>
		internal ConfigErrorCollection CheckConfiguration()
		{
			LinkErrors.Clear();
			LinkErrors.AddRange(new UsersValidator(Alnotor.Warehouse.Authorization.Groups, Users, Environment).GetErrors());
			return LinkErrors;
		}

		/// <summary>The tree's events reach the host (its selection) and its icons the managers.</summary>
		public void Initialize(DevExpress.XtraTreeList.TreeList treeList, ImageStorage imageStorage)
		{
			DocumentTypesHost.ImageStorage = imageStorage;
			treeList.SelectionChanged += delegate
			{
				IObjectManager[] managers = new IObjectManager[treeList.Selection.Count];
				for (int i = 0; i < managers.Length; i++)
					managers[i] = GetManager(treeList.Selection[i]);
				SelectedManagers = managers;
			};
		}

		/// <summary>The host of an algorithm's page: the same configuration and books over the page's tree.</summary>
		internal EnvironmentHost Clone(EnvironmentTree treeList, OwnerEnvironment ownerEnvironment)
		{
			EnvironmentHost clone = new EnvironmentHost(treeList);
			clone.MainForm = MainForm;
			clone.environment = environment;
			clone.Connector = Connector;
			clone.ConnectedToServer = ConnectedToServer;
			clone.Authorization = Authorization;
			clone.Printers = Printers;
			clone.cashRegisters = cashRegisters;
			clone.pallets = pallets;
			clone.Cells = Cells;
			clone.Labels = Labels;
			clone.ServerEvents = ServerEvents;
			clone.ServerTasks = ServerTasks;
			clone.InvokeInfo = InvokeInfo;
			clone.CommandsManager = CommandsManager;
			return clone;
		}

		/// <summary>The configuration's tree is made again from its root.</summary>
		public void BuildTree()
		{
			while (base.TreeList.Nodes.Count > 0)
				RemoveNode(base.TreeList.Nodes[0]);
			if (Environment == null)
				return;
			EnvironmentManager root = new EnvironmentManager(Environment, this);
			TreeListNode node = AddNode(root, null);
			RecursiveCreateObjectManagers(root);
			RefreshUsers();
			BuildItemsBranch(typeof(PrintersManager), item => new PrinterManager((Printer)item, this),
				item => PrintersBook.PrinterMappings.FindByPrinterId(((Printer)item).Id).Select(mapping => new PrinterMappingManager(mapping, this)));
			BuildItemsBranch(typeof(PalletsManager), item => new PalletManager((Pallet)item, this));
			BuildItemsBranch(typeof(ConnectorsManager), item => new ConnectorManager((Alnotor.Connectivity.IConnectivityBase)item, this, true));
			if (ShowLabels && Labels != null)
				BuildLabelsBranch(node);
			node.Expanded = true;
		}

		/// <summary>
		/// A book's section shown (printers, pallets, connectors): a node for each of its items, with the item's own below
		/// it; where the book keeps the items' own apart (a printer's mappings, by the printer's Id), those too.
		/// </summary>
		private void BuildItemsBranch(System.Type sectionType, Func<object, ObjectManager> createManager, Func<object, IEnumerable<ObjectManager>> managersBelow = null)
		{
			ObjectManager section = FindServerDataManager(sectionType) as ObjectManager;
			if (section == null)
				return;
			foreach (object item in section.ContentObject)
			{
				ObjectManager manager = createManager(item);
				AddNode(manager, section.ObjectNode);
				RecursiveCreateObjectManagers(manager);
				if (managersBelow != null)
					foreach (ObjectManager below in managersBelow(item))
						AddNode(below, manager.ObjectNode);
			}
		}

		/// <summary>
		/// The labels' section: the printer models' folders (the labels' DirName), then the labels outside them.
		/// </summary>
		private void BuildLabelsBranch(TreeListNode parentNode)
		{
			TreeListNode labelsNode = AddNode(new LabelsManager(Labels, this), parentNode);
			List<LabelTemplate> labels = new List<LabelTemplate>();
			foreach (LabelTemplate label in Labels)
				labels.Add(label);
			foreach (IGrouping<string, LabelTemplate> folder in labels.Where(l => !String.IsNullOrEmpty(l.DirName)).GroupBy(l => l.DirName))
			{
				TreeListNode folderNode = AddNode(new DirLabelsManager(folder.ToList(), this, folder.Key), labelsNode);
				foreach (LabelTemplate label in folder)
					AddNode(new LabelManager(label, this), folderNode);
			}
			foreach (LabelTemplate label in labels.Where(l => String.IsNullOrEmpty(l.DirName)))
				AddNode(new LabelManager(label, this), labelsNode);
		}

		/// <summary>An algorithm's page: its actions under a root of their own in the page's tree.</summary>
		internal ActionMainManager BuildAlgoritmBranch(ActionMainManager actionMainManager, TreeListNode node)
		{
			ActionMainManager algorithm = new ActionMainManager((ActionCollection)actionMainManager.Object, DocumentTypesHost);
			DocumentTypesHost.AddNode(algorithm, null);
			DocumentTypesHost.RecursiveCreateObjectManagers(algorithm, true);
			algorithm.AlgorithmTreeBuilded = true;
			return algorithm;
		}

		/// <summary>A group's node (a pasted one's too) with its users (those of its Id) below it.</summary>
		public TreeListNode BuildUserGroupBranch(UserGroup group, DevExpress.XtraTreeList.TreeList treeList, TreeListNode parentNode)
		{
			TreeListNode node = AddNode(new UserGroupManager(group, this), parentNode);
			foreach (User user in Users)
				if (user.GroupId == group.Id)
					AddNode(new UserManager(user, this), node);
			return node;
		}

		// A node moved in the tree (DesignEdit's undo): its object leaves its parent's collection and joins the new one's.

		public void RemoveFromCollection(TreeListNode node)
		{
			ObjectManager parent = GetManager(node.ParentNode) as ObjectManager;
			if (parent != null && parent.ContentObject != null)
				parent.ContentObject.Remove(GetManager(node).Object);
		}

		public void AddToCollection(TreeListNode node)
		{
			ObjectManager parent = GetManager(node.ParentNode) as ObjectManager;
			if (parent != null && parent.ContentObject != null)
				parent.ContentObject.Insert(node.ParentNode.Nodes.IndexOf(node), GetManager(node).Object);
		}

		// A table moved between a document type's tables and the configuration's (the undo of such a move): its node
		// goes, the table leaves the one collection for the other, and a node of the other kind is made at the index.

		internal void MoveTableFromDocTablesToEnvTables(DocumentTableInfo table, TableManager tableManager, EnvTablesManager envTablesManager, int index)
		{
			TreeListNode parent = tableManager.ObjectNode.ParentNode;
			((TablesManager)DocumentTypesHost.GetManager(parent)).DocumentTables.Remove(table);
			DocumentTypesHost.RemoveNode(tableManager.ObjectNode);
			envTablesManager.DocumentTables.Add(table);
			EnvTableManager manager = new EnvTableManager(table, this);
			AddNode(manager, envTablesManager.ObjectNode, index < 0 ? envTablesManager.ObjectNode.Nodes.Count : index);
			RecursiveCreateObjectManagers(manager);
		}

		internal void MoveTableFromEnvTablesToDocTables(DocumentTableInfo table, EnvTableManager envTableManager, TablesManager tablesManager, int index)
		{
			((EnvTablesManager)GetManager(envTableManager.ObjectNode.ParentNode)).DocumentTables.Remove(table);
			RemoveNode(envTableManager.ObjectNode);
			tablesManager.DocumentTables.Add(table);
			TableManager manager = new TableManager(table, DocumentTypesHost);
			DocumentTypesHost.AddNode(manager, tablesManager.ObjectNode, index < 0 ? tablesManager.ObjectNode.Nodes.Count : index);
			DocumentTypesHost.RecursiveCreateObjectManagers(manager);
		}

		/// <summary>A manager asks the designer's window to show one of its pages.</summary>
		public event ShowFormEventHandler ShowFormPage;

		/// <summary>The tree of the host's EnvironmentControl, with its undo history.</summary>
		internal new EnvironmentTree TreeList
		{
			get { return base.TreeList as EnvironmentTree; }
		}

		/// <summary>An action type's help text: the actions' help file is in no part, so there is none (the help command shows nothing).</summary>
		public static string GetActionHelpFromXml(string actionTypeName)
		{
			return null;
		}

		/// <summary>The icon of an action type of the model, by its [Icon] name, as the tree shows it.</summary>
		public static System.Drawing.Image GetActionImage(string actionTypeName)
		{
			System.Type type = typeof(Action).Assembly.GetType(typeof(Action).Namespace + "." + actionTypeName);
			object[] attrs = type == null ? new object[0] : type.GetCustomAttributes(typeof(IconAttribute), true);
			return attrs.Length == 0 ? null : ImageStorage.GetImage(((IconAttribute)attrs[0]).IconName);
		}
		/// <summary>A configuration may be saved as a new version when there is one and a connector to take it.</summary>
		public bool CanSaveNewVersion(Alnotor.Warehouse.Environment env, StorageConnector connector)
		{
			return env != null && connector != null;
		}

		/// <summary>
		/// Before a save: the tables' renames are already in the model's objects, which the tree's managers edit
		/// themselves, and no part keeps files named after a table, so nothing is left to do.
		/// </summary>
		public void RenameTables()
		{
		}

		/// <summary>See RenameTables: the algorithms' changes are already in the activities' action lists.</summary>
		public void CheckAlgorithmChanged()
		{
		}

		/// <summary>Before the barcode templates are edited: the schema's templates are the ones the tree edits.</summary>
		public void LinkProductSchemaBarcodeTemplates()
		{
		}
	}

	public partial class DocumentTypesHost
	{
		/// <summary>
		/// The tree's manager of an action: the designer's managers are named after the action classes they edit
		/// (ScanAction, ScanActionManager), a subclass takes its base's; other visual actions get VisualActionManager,
		/// the rest ActionManager.
		/// </summary>
		public IObjectManager CreateObjectManager(Action action)
		{
			for (System.Type type = action.GetType(); type != typeof(Action); type = type.BaseType)
			{
				System.Type managerType = typeof(ActionManager).Assembly.GetType(typeof(ActionManager).Namespace + "." + type.Name + "Manager");
				if (managerType != null && typeof(ActionManager).IsAssignableFrom(managerType))
					return (IObjectManager)System.Activator.CreateInstance(managerType, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new object[] { action, this }, null);
			}
			if (action is VisualAction)
				return new VisualActionManager(action, this);
			return new ActionManager(action, this);
		}

		internal new EnvironmentTree TreeList
		{
			get { return base.TreeList as EnvironmentTree; }
		}
	}
}
