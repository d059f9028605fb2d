using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// EditorMainForm's members that its other parts and the hosts call and no part holds; written from their
	/// callers, compiled with the designer's core: a configuration opened (empty, from a folder, from the database's
	/// connector) and saved (to the connector or to a folder), the window's title and its pages.
	/// </summary>
	public partial class EditorMainForm
	{
		/// <summary>The actions' palette is hidden (EnvironmentHost.HideActionsPanel).</summary>
		internal void HideActionsPanel()
		{
			SetVisiblePanel(actionsDockPanel, false);
		}

		/// <summary>Errors a search found go to the errors panel (EnvironmentHost.ShowErrors).</summary>
		internal void ShowConfigErrors(ConfigErrorCollection errors)
		{
			errorsControl1.SetErrors(errors);
		}

		/// <summary>The title: the program, the database's name, a star while there are unsaved edits.</summary>
		private void SetWindowText(string name)
		{
			windowsText = name ?? string.Empty;
			SetWindowText();
		}

		private void SetWindowText()
		{
			base.Text = formText + (windowsText.Length > 0 ? " - " + windowsText : "") + (changed ? " *" : "");
		}

		/// <summary>The unsaved edits are saved (Yes), dropped (No), or the step is given up (Cancel).</summary>
		private DialogResult AskForSave()
		{
			DialogResult res = MessageBox.Show(this, MultiLang.TR.Translate("BLI11w-1940", "Save the changes?"), this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (res == DialogResult.Yes && !Save())
				return DialogResult.Cancel;
			return res;
		}

		/// <summary>The configuration goes where it came from: the database's connector or the current folder.</summary>
		private bool Save()
		{
			bool saved = connector != null
				? SaveAllToServer(connector)
				: IsConnectedToFolder && SaveAllToFolder(Settings.CurrentSettings.CurrentDataStorage, true, true);
			if (saved)
			{
				changed = false;
				EnvironmentHost.IsChanged = false;
				SetWindowText();
			}
			return saved;
		}

		private void New()
		{
			if (changed && AskForSave() == DialogResult.Cancel)
				return;
			OpenEmpty();
		}

		/// <summary>The configuration and its books, as the tree holds them.</summary>
		private void LinkAll()
		{
			environment = environmentControl1.GetEnvironment();
			labels = environmentControl1.GetLabels();
			printers = environmentControl1.GetPrinters();
			pallets = environmentControl1.GetPallets();
			serverEvents = environmentControl1.GetServerEvents();
			serverTasks = environmentControl1.GetServerTasks();
		}

		private bool SaveAllToServer(StorageConnector conn)
		{
			try
			{
				LinkAll();
				conn.SetEnvironment(environment);
				conn.SetAuthorization(autorization);
				conn.SetPrintersBook(printers);
				conn.SetCashRegistersBook(cashRegisters);
				conn.SetPallets(pallets);
				conn.SetLabelTemplates(labels, true);
				conn.SetServerEvents(serverEvents);
				conn.SetServerTasks(serverTasks);
				return true;
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				MessageBox.Show(String.Format(MultiLang.TR.Translate("BLIV_A-1757", "Error: {0}"), ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>The configuration's objects, a file each named after its class (as the handheld's folder exchange reads them).</summary>
		private object[] GetBooks()
		{
			return new object[] { environment, autorization, printers, cashRegisters, pallets, labels, serverEvents, serverTasks };
		}

		private bool SaveAllToFolder(string folder, bool saveLabels, bool saveServerData)
		{
			try
			{
				LinkAll();
				Directory.CreateDirectory(folder);
				foreach (object book in GetBooks())
					if (book != null && (saveLabels || !(book is LabelTemplateCollection)) && (saveServerData || !(book is ServerEvents || book is ServerTasks)))
						DataUtil.SaveObjectToFile(book, Path.Combine(folder, book.GetType().FullName + ".xml"));
				return true;
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				MessageBox.Show(String.Format(MultiLang.TR.Translate("BLIV_A-1757", "Error: {0}"), ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		private static T LoadBook<T>(string folder) where T : class
		{
			string fileName = Path.Combine(folder, typeof(T).FullName + ".xml");
			return File.Exists(fileName) ? DataUtil.LoadObjectFromFile(fileName) as T : null;
		}

		/// <summary>A configuration saved in a folder (SaveAllToFolder's files).</summary>
		private bool OpenFromFolder(string folder)
		{
			Alnotor.Warehouse.Environment env = LoadBook<Alnotor.Warehouse.Environment>(folder);
			if (env == null)
				return false;
			environment = env;
			autorization = LoadBook<Authorization>(folder) ?? new Authorization();
			printers = LoadBook<PrintersBook>(folder);
			cashRegisters = LoadBook<CashRegistersBook>(folder);
			pallets = LoadBook<PalletsBook>(folder) ?? new PalletsBook();
			labels = LoadBook<LabelTemplateCollection>(folder) ?? new LabelTemplateCollection();
			serverEvents = LoadBook<ServerEvents>(folder) ?? new ServerEvents();
			serverTasks = LoadBook<ServerTasks>(folder) ?? new ServerTasks();
			ShowConfiguration();
			SetWindowText(folder);
			return true;
		}

		/// <summary>The configuration of the database the connector reaches.</summary>
		private bool OpenFromConnector(StorageConnector connector)
		{
			try
			{
				environment = connector.GetEnvironment();
				autorization = connector.GetAuthorization();
				printers = connector.GetPrintersBook();
				cashRegisters = connector.GetCashRegistersBook();
				pallets = connector.GetPallets();
				labels = new LabelTemplateCollection();
				foreach (string name in connector.GetAvailableLabelNames())
					labels.Add(connector.GetLabelTemplate(name));
				serverEvents = connector.GetServerEvents();
				serverTasks = connector.GetServerTasks();
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				MessageBox.Show(String.Format(MultiLang.TR.Translate("BLIV_A-1757", "Error: {0}"), ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			environmentControl1.SetStorageConnector(connector);
			ShowConfiguration();
			return true;
		}

		private bool OpenFromServer(StorageConnector connector)
		{
			return ConnectToServer(connector);
		}

		/// <summary>A new configuration with empty books (the printers' and cash registers' books are the model's static ones).</summary>
		private void OpenEmpty()
		{
			environment = new Alnotor.Warehouse.Environment();
			autorization = new Authorization();
			printers = null;
			cashRegisters = null;
			pallets = new PalletsBook();
			labels = new LabelTemplateCollection();
			serverEvents = new ServerEvents();
			serverTasks = new ServerTasks();
			isOpenEmpty = true;
			ShowConfiguration();
		}

		/// <summary>The tree shows the configuration held.</summary>
		private void ShowConfiguration()
		{
			environmentControl1.SetEnvironment(environment);
			environmentControl1.SetAuthorization(autorization);
			environmentControl1.SetPrinters(printers);
			environmentControl1.SetCashRegisters(cashRegisters);
			environmentControl1.SetPallets(pallets);
			environmentControl1.SetLabels(labels);
			environmentControl1.SetServerEvents(serverEvents);
			environmentControl1.SetServerTasks(serverTasks);
			environmentControl1.SetInvokeInfo(invokeInfo);
			environmentControl1.BuildTree();
			// the designer's file hides the tree until a configuration is open; nothing else shows it
			environmentControl1.Visible = true;
			changed = false;
			SetVisiblePanells(true);
			SetWindowText();
		}

		/// <summary>The server events' call parameters of the file (none: an empty list).</summary>
		private void LoadInvokeInfo(string fileName)
		{
			invokeInfo = File.Exists(fileName) ? DataUtil.LoadObjectFromFile(fileName) as ServerEvents.InvokeInfoCollection : new ServerEvents.InvokeInfoCollection();
		}

		/// <summary>The pages (MDI children) close; one that refuses keeps the window open.</summary>
		private bool CloseOpenedMdiForm()
		{
			foreach (Form form in MdiChildren)
			{
				form.Close();
				if (!form.IsDisposed && form.Visible)
					return false;
			}
			return true;
		}

		/// <summary>The panels stay hidden (the designer is disconnected).</summary>
		private void SetNotVisiblePanels(bool visible)
		{
			SetVisiblePanells(visible);
		}

		/// <summary>A page's tree becomes the one the commands work on.</summary>
		private void mdiForm_Activated(object sender, EventArgs e)
		{
			EnvironmentControl control = GetEnvironmentControl(sender as Control);
			if (control != null)
				control.EnvironmentControl1_Enter();
		}

		private void Form_EnterOrLeave(object sender, EventArgs e)
		{
			mdiForm_Activated(sender, e);
		}

		private static EnvironmentControl GetEnvironmentControl(Control control)
		{
			if (control == null)
				return null;
			foreach (Control child in control.Controls)
				if (child is EnvironmentControl)
					return (EnvironmentControl)child;
			return null;
		}

		/// <summary>The tree of the active page, else the main one.</summary>
		internal EnvironmentTree GetActiveTree()
		{
			EnvironmentControl control = GetEnvironmentControl(ActiveMdiChild);
			return (control ?? environmentControl1).TreeList;
		}

		/// <summary>An algorithm opens in its own page (the settings' choice).</summary>
		public bool OpenAlgorithmInTab { get; set; }

		/// <summary>A page's algorithm has edits not written back (a star on its tab).</summary>
		internal void SetChangedTabAlgorithm(ActionMainManager manager, bool isChanged)
		{
			foreach (Form form in MdiChildren)
				if (form.Tag == manager)
					form.Text = form.Text.TrimEnd(' ', '*') + (isChanged ? " *" : "");
		}

		/// <summary>The compared configuration's changes were taken: the tree shows it.</summary>
		internal void RecalcEnvironment(Alnotor.Warehouse.Environment env, object[] modifiedObjects)
		{
			environment = env;
			environmentControl1.SetEnvironment(env);
			environmentControl1.BuildTree();
			changed = true;
			SetWindowText();
		}

		/// <summary>The connector of the database the window is connected to (its device information, its connectors' states).</summary>
		private StorageConnector GetConnector()
		{
			return connector;
		}

		private void saveButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			Save();
		}

		private void findButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			Find();
		}

		/// <summary>The search window over the configuration's tree.</summary>
		private void Find()
		{
			Alnotor.Warehouse.Com.Design.Forms.FormForFind.Show(environmentControl1);
		}

		/// <summary>The settings window at a page; the settings are saved when it closes with OK.</summary>
		private void EditSettings(bool showDebug, int page)
		{
			SettingsForm form = new SettingsForm(Settings.CurrentSettings);
			form.ShowPage(page);
			if (form.ShowDialog(this) == DialogResult.OK)
				Settings.SaveCurrentSettings();
		}

		private void barButtonItem9_ItemClick(object sender, ItemClickEventArgs e)
		{
			EditSettings(false, 0);
		}

		/// <summary>Exit.</summary>
		private void barButtonItem14_ItemClick(object sender, ItemClickEventArgs e)
		{
			Close();
		}

		/// <summary>The database's products page (the tree's products manager).</summary>
		private void EditProducts()
		{
			IObjectManager manager = EnvironmentHost.FindServerDataManager(typeof(ProductEditManager));
			if (manager != null)
				manager.ExecuteCommand(Commands.Edit, manager);
		}

		/// <summary>The database's documents page (the tree's documents manager).</summary>
		private void EditDocuments()
		{
			IObjectManager manager = EnvironmentHost.FindServerDataManager(typeof(DocumentsManager));
			if (manager != null)
				manager.ExecuteCommand(Commands.Edit, manager);
		}

		/// <summary>The configuration compared with a server's or with a folder's.</summary>
		private void barButtonCompareConfigServer_ItemClick(object sender, ItemClickEventArgs e)
		{
			new CompareConfigForm(this, true).Show();
		}

		private void barButtonCompareConfigFile_ItemClick(object sender, ItemClickEventArgs e)
		{
			new CompareConfigForm(this, false).Show();
		}
	}
}
