/*
 * Tree node for one barcode template string, which is wrapped in a BarcodeTemplate object. The
 * template is changed through a modal editor dialog or through SetName. A changed value is written
 * back to the wrapper, the host is notified and the node's view is updated. The template text is
 * also the node's caption.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraTreeList;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	class ProductBarcodeTemplateManager : EnvObjectManager
	{
		public ProductBarcodeTemplateManager(BarcodeTemplate bt, EnvironmentHost host) : base(bt, host)
		{
		}
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Edit, true);
			commands.Add(Commands.Remove);
			base.CollectCommands(commands, contextItem);
		}
		public override bool ExecuteCommand(Command command)
		{
			if (command == Commands.Edit)
			{
				return Edit();
			}
			else if (command == Commands.Remove)
			{
				return Remove();
			}
			return base.ExecuteCommand(command);
		}


		private bool Edit()
		{
			BarcodeTemplateEditorForm form = new BarcodeTemplateEditorForm(true);
			form.AssignEditMode = false;
			form.EditText = Template;
			// A cancelled dialog still returns true, because the command counts as handled even
			// though nothing changed.
			if(form.ShowDialog() != DialogResult.OK)
				return true;
			// If the text is unchanged, the change notification and the view update are skipped.
			if(Template == form.EditText)
				return true;
			Template = form.EditText;
			Host.NotifyChanged(this);
			UpdateView();
			return true;
		}
		private bool Remove()
		{
			Host.RemoveNode(ObjectNode);
			return true;
		}
		public string Template
		{
			get { return (Object as BarcodeTemplate).Template; }
			set { (Object as BarcodeTemplate).Template = value; }
		}
		public override bool CanBeCopied
		{
			get
			{
				return true;
			}
		}
		public override bool NameEditable
		{
			get
			{
				return false;
			}
		}
		public override bool SetName(string name, string oldName)
		{
			// As in Edit, an unchanged name leaves the template and the host untouched.
			if (name == oldName)
				return true;
			Template = name;
			Host.NotifyChanged(this);
			UpdateView();
			return true;
		}
		public override string GetIconName()
		{
			return "Документ - Поле табличной части";
		}
		public override string GetDisplayText()
		{
			return Template;
		}
	}
}
