/*
 * Shows one document table as a node in the designer tree and keeps that node and its editing form
 * in step with the table. The constructor subscribes to the environment's table manager for this
 * table. A schema change rebuilds the open form's columns, and any other change refreshes the node
 * text and the form caption. Edit builds a TableForm the first time and shows it. Clear asks for
 * confirmation, then empties the table through an accessor. The form reference is dropped when the
 * form is disposed, so the next Edit builds a new one.
 */
using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	class DataTableManager : EnvObjectManager
	{
		private DocumentTableInfo tableInfo;

		/// <summary>
		/// The base class gets a fresh placeholder object, so Object is not the table; the table is
		/// reached only through TableInfo. If the host has no EnvTableManager for this table, no
		/// handlers are attached and an open form is never refreshed from outside.
		/// </summary>
		public DataTableManager(DocumentTableInfo tableInfo, EnvironmentHost envHost)
			: base(new object(), envHost)
		{ 
			this.tableInfo = tableInfo;
			EnvTableManager em = envHost.GetManager(tableInfo) as EnvTableManager;
			if (em != null)
			{
				em.TableChanged += new System.EventHandler(this.envTableMgr_TableChanged);
				em.Changed += new System.EventHandler(this.envTableMgr_Changed);
			}
		}

		public DocumentTableInfo TableInfo
		{
			get { return tableInfo; }
		}

		TableForm form;

		private void InitForm()
		{
			form = new TableForm(tableInfo, GetEnvironmentHost());
			form.Disposed += new EventHandler(form_Disposed);
		}

		/// <summary>
		/// This stays null until the first Edit, and becomes null again once the form is disposed.
		/// </summary>
		public override Control EditControl 
		{
			get { return form; }
		}

		#region Command processing

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			if (contextItem == this)
			{
				commands.Add(Commands.Edit);
				commands.Add(Commands.Clear);
			}
			base.CollectCommands (commands, contextItem);
		}

		public override bool ExecuteCommand(Command command)
		{
			if (command == Commands.Edit)
				return Edit();
			if (command == Commands.Clear)
				return Clear();
			return base.ExecuteCommand (command);
		}

		private bool Edit()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				bool newForm = false;
				// A form built here has just loaded from tableInfo. Only a reused form needs
				// RefreshTable, which picks up rows that changed while it was hidden.
				if (form == null)
				{
					InitForm();
					newForm = true;
				}

				Host.ShowPage(form);
				if (!newForm)
					form.RefreshTable();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			return true;
		}

		private bool Clear()
		{
			DialogResult res = MessageBox.Show(
				MultiLang.TR.Translate("BLJakg-2263", "Are you sure you want to clear the table?"),
				MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"), 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Warning);
			// Answering No still returns true, so the command counts as handled.
			if (res == DialogResult.No)
				return true;

			TableAccessor acc = null;
			// With a server connector the table is cleared through the server. Without one, a file
			// accessor opens the storage file that GetTableFileName derives from the table name
			// and type.
			if (Host.Connector != null)
				acc = Host.Connector.GetTableAccessor(tableInfo.Name);
			else
				acc = TableAccessor.CreateTableAccessorForFile(tableInfo, GetTableFileName(tableInfo), DataUtil.Serializer);

			// If no accessor is obtained, nothing is cleared, but the command still reports
			// success.
			if (acc == null)
				return true;
			
			acc.Clear();
			acc.Dispose();
			if (form != null)
				form.RefreshTable();

			return true;
		}

		private string GetTableFileName(DocumentTableInfo tableInfo)
		{
			// Tables are stored as Tables/Alnotor.Warehouse.Table_<name>.sqlite for SQL tables and
			// Tables/<name>.xml for the rest.
			if (tableInfo.IsSQLTable)
				return System.IO.Path.Combine(Settings.CurrentSettings.CurrentDataStorage, System.IO.Path.Combine("Tables", "Alnotor.Warehouse.Table_" + tableInfo.Name + ".sqlite"));
			else
				return System.IO.Path.Combine(Settings.CurrentSettings.CurrentDataStorage, System.IO.Path.Combine("Tables", tableInfo.Name + ".xml"));
		}

		#endregion

		#region ObjectManager members

		public override string GetDisplayText()
		{
			return TableInfo.Name;
		}

		public override string GetIconName()
		{
			return "Табличная часть";
		}

		#endregion

		#region handlers

		private void form_Disposed(object sender, EventArgs e)
		{
			form = null;
		}

		private void envTableMgr_TableChanged(object sender, EventArgs e)
		{
			if (form != null)
				form.CreateColumns();
		}

		private void envTableMgr_Changed(object sender, EventArgs e)
		{
			this.UpdateView();
			if (form != null)
				form.UpdateText();
		}

		#endregion handlers
	}
}
