/*
 * Represents the Documents node of the designer tree, whose only command of its own is Edit. Edit
 * opens a DocumentsForm on a host page. The form is built with its buttons hidden on the first
 * Edit, and it is reused and refreshed on later ones. It is forgotten when disposed, so the next
 * Edit builds a new one. The connector is only stored and exposed through Connector.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.Design
{
	[ComVisible(false)]
	class DocumentsManager : EnvObjectManager
	{
		private StorageConnector connector;
		private DocumentsForm form;

		/// <summary>
		/// The base receives a placeholder object, so Object does not hold the connector.
		/// </summary>
		public DocumentsManager(StorageConnector connector, EnvironmentHost envHost): base(new object(), envHost)
		{
			this.connector = connector;
		}

		void InitForm()
		{
			this.form = new DocumentsForm(GetEnvironmentHost());
			form.ShowButtons = false;
			form.Disposed += new EventHandler(form_Disposed);
		}

		public StorageConnector Connector
		{
			get { return connector; }
		}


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
			}
			base.CollectCommands (commands, contextItem);
		}

		public override bool ExecuteCommand(Command command)
		{
			if (command == Commands.Edit)
				return Edit();
			return base.ExecuteCommand (command);
		}

		private bool Edit()
		{
			// A newly built form has already loaded its list. Only a form that was reused calls
			// RefreshDocuments.
			bool newForm = false;
			if (form == null)
			{
				InitForm();
				newForm = true;
			}
			Host.ShowPage(form);
			if (!newForm)
				form.RefreshDocuments();

			return true;
		}

		#endregion


		#region ObjectManager members

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLIKaw-1393", "Documents");
		}
		
		public override string GetIconName()
		{
			return "Документы";
		}

		#endregion


		#region event handlers

		/// <summary>
		/// Clearing the field here is what makes the next Edit rebuild the form rather than show a
		/// disposed control.
		/// </summary>
		private void form_Disposed(object sender, EventArgs e)
		{
			form = null;
		}

		#endregion
	}
}
