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
			return ServerEvents;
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

		/// <summary>The configuration with the tree's edits: the tree's managers edit its own objects.</summary>
		public Alnotor.Warehouse.Environment LinkEnvironmentWhereChanged()
		{
			return Environment;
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

		/// <summary>A manager asks the designer's window to show one of its pages.</summary>
		public event ShowFormEventHandler ShowFormPage;

		/// <summary>The tree of the host's EnvironmentControl, with its undo history.</summary>
		internal new EnvironmentTree TreeList
		{
			get { return base.TreeList as EnvironmentTree; }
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
