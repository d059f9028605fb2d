/*
 * Environment tree node that offers an Edit command on itself and shows a UnitsForm for its
 * storage connector. The form is created on the first Edit and reused after that. When the form is
 * disposed, the node drops it. Display text and icon name come from localization resources.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	internal class UnitEditManager : EnvObjectManager
	{
		StorageConnector connector;
		UnitsForm form = null;
		
		public UnitEditManager(StorageConnector connector, EnvironmentHost envHost)
			: base(new object(), envHost)
		{
			this.connector = connector;
		}


		void InitForm()
		{
			form = new UnitsForm(Connector);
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

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			// Edit is added only when this manager is the context item; the base commands follow
			// either way.
			if (contextItem == this) commands.Add(Commands.Edit);
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Edit)
			{
				Edit();
				return true;
			}
			else return base.ExecuteCommand(command, contextItem);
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
			// A form that was just built is not refreshed; an existing one reloads its units after
			// it is shown.
			if (!isNew) form.RefreshUnits();
		}

		public override string GetDisplayText()
		{
			return Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\UnitEditManager.cs:101");
		}
		
		public override string GetIconName()
		{
			return Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\UnitEditManager.cs:105");
		}

		private void form_Disposed(object sender, EventArgs e)
		{
			// Clearing the reference makes the next Edit build a new form, so a disposed one is
			// never shown.
			form = null;
		}
	}
}
