/*
 * Manages one printer node. Its PrinterName is the editable name, its children are printer
 * mappings, and Id and the image folder are checked before edits are accepted. New and pasted
 * mappings are stamped with this printer's Id so they point at it, and a pasted printer gets a
 * fresh GUID as its Id.
 */
using System;
using System.Collections.Generic;
using MultiLang;
using Alnotor.Warehouse;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	internal class PrinterManager : EnvObjectManager
	{
		public PrinterManager(Printer printer, EnvironmentHost host)
			: base(printer, host)
		{

		}

		protected override string GetAddText()
		{
			return "binding the printer".Tr("BLJdoA-2337");
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Add);
			commands.Add(Commands.Remove);
			base.CollectCommands(commands, contextItem);
		}
		public override Type[] SupportedChildTypes
		{
			get { return new Type[] { typeof(PrinterMapping) }; }
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Add)
				return this.AddMapping();
			else if (command == Commands.Remove)
				return this.Remove();
			return base.ExecuteCommand(command, contextItem);
		}

		public Printer Printer
		{
			get { return this.Object as Printer; }
		}

		/// <summary>
		/// Links the new mapping to this printer through PrinterId before its node is added and
		/// selected.
		/// </summary>
		private bool AddMapping()
		{
			PrinterMapping mapping = new PrinterMapping();
			mapping.PrinterId = this.Printer.Id;
			PrinterMappingManager pmm = new PrinterMappingManager(mapping, this.Host);
			TreeListNode node = this.Host.AddNode(pmm, this.ObjectNode);
			this.Host.SelectNewNode(node);
			return true;
		}

		private bool Remove()
		{
			this.Host.RemoveNode(this.ObjectNode);
			return true;
		}

		/// <summary>
		/// Points the pasted mapping at this printer, overwriting any PrinterId it carried.
		/// </summary>
		public override TreeListNode PasteItem(object obj)
		{
			PrinterMapping mapping = (PrinterMapping)obj;
			mapping.PrinterId = this.Printer.Id;

			PrinterMappingManager pmm = new PrinterMappingManager(mapping, this.Host);
			return this.Host.AddNode(pmm, this.ObjectNode);
		}

		/// <summary>
		/// Replaces the Id with a new GUID string, so the copy does not share the Id of its source.
		/// </summary>
		public override void OnPasted()
		{
			this.Printer.Id = System.Guid.NewGuid().ToString();
		}

		public override string GetDisplayText()
		{
			return string.Format("Printer: {0}".Tr("BLJdnw-2336"), this.Printer.PrinterName);
		}

		public override string GetIconName()
		{
			return "Принтер";
		}

		public override bool NameEditable
		{
			get { return true; }
		}
		public override bool CanBeCopied
		{
			get { return true; }
		}

		public override string GetName()
		{
			return this.Printer.PrinterName;
		}

		/// <summary>
		/// Renaming validates under PrinterName. Only Id and the image folder have their own rules
		/// here, so the name goes to the base validation.
		/// </summary>
		public override bool SetName(string name, string oldName)
		{
			if (name == oldName)
				return true;

			if (this.Validate("PrinterName", name, oldName))
			{
				this.Printer.PrinterName = name;
				this.Host.NotifyChanged(this);
				this.UpdateView();
				return true;
			}
			return false;
		}

		/// <summary>
		/// With chekDir true, the printer's own folder is checked and str is ignored; otherwise str
		/// is checked. The check fails only when the folder is null or empty and the connection
		/// string equals the literal compared here.
		/// </summary>
		public bool CheckImagePrinter(bool chekDir, string str = null)
		{
			if (chekDir)
				str = this.Printer.DirPrintLabelImage;

			if ( string.IsNullOrEmpty(str) && this.Printer.ConnectionString == "Печать в изображение" )
			{
				this.Host.ShowBallon( this.ObjectNode, "The folder for saving images should not be empty!".Tr( "BLJdsA-2338" ) );
				return false;
			}
			return true;
		}

		/// <summary>
		/// Id must be non-empty and unique among siblings. DirPrintLabelImage returns the folder
		/// check's result directly and skips the base validation.
		/// </summary>
		public override bool Validate( string propertyName, object newValue, object oldValue )
		{
			if ( propertyName == "Id" )
			{
				string value = newValue as string;
				if ( value == null || value == string.Empty )
				{
					this.Host.ShowBallon( this.ObjectNode, "The Id must not be empty!".Tr( "BLJdSQ-2326" ) );
					return false;
				}
				if ( !this.Host.IsUniqueName( this.Printer, value, "Id", this.ObjectNode.ParentNode.Nodes ) )
				{
					this.Host.ShowBallon( this.ObjectNode, "The Id must be unique!".Tr( "BLJaQQ-2260" ) );
					return false;
				}
			}
			else if (propertyName == "DirPrintLabelImage")
			{
				string dPLI = newValue as string;
				return CheckImagePrinter( false, dPLI );
			}

			return base.Validate( propertyName, newValue, oldValue );
		}
	}
}
