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
		internal new EnvironmentTree TreeList
		{
			get { return base.TreeList as EnvironmentTree; }
		}
	}
}
