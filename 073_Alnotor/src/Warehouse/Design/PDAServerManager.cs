/*
 * Opens a device information page for the host's connector. The page form is created on the first
 * Edit, kept in a field and reused after that. When the form is disposed, its Disposed handler
 * clears the field, so the next Edit builds a new form. A reused form is refreshed instead of
 * rebuilt.
 */
using System;

using DevExpress.XtraTreeList;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>Докачиватель КПК через сервер</summary>
	class PDAServerManager : EnvObjectManager
	{
		private Form form;

		public PDAServerManager(EnvironmentHost host) : base(new object(), host)
		{
		}
		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLJdwg-2341", "Terminals on the server");
		}

		public override System.Windows.Forms.Control EditControl
		{
			get
			{
				return form;
			}
		}
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			// Edit is offered only when the context item is this node itself.
			if (contextItem == this)
			{
				commands.Add(Commands.Edit);
			}			
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Edit)
			{
				Edit();
				return true;
			}
			return base.ExecuteCommand(command, contextItem);
		}

		private void InitForm()
		{
			form = new DeviceInfoForm(Host.Connector);
			form.Disposed += form_Disposed;
		}

		private void form_Disposed(object sender, EventArgs e)
		{
			form = null;
		}

		private void Edit()
		{
			bool isNew = false;
			if (form == null)
			{
				InitForm();
				isNew = true;
			}
			Host.ShowPage(form);
			if (!isNew && form is DeviceInfoForm)
			{
				((DeviceInfoForm)form).Refresh();
			}
		}
	}
}
