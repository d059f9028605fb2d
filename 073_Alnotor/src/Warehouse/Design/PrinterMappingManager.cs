/*
 * Manages one printer-mapping leaf node. The mapping can be copied and removed, and its warehouse,
 * user, document type and label are shown together in one caption.
 */
using System;
using System.Collections.Generic;
using MultiLang;

namespace Alnotor.Warehouse.Design
{
	internal class PrinterMappingManager : EnvObjectManager
	{
		public PrinterMappingManager(PrinterMapping printerMapping, EnvironmentHost host)
			: base(printerMapping, host)
		{

		}
		public PrinterMapping PrinterMapping
		{
			get { return this.Object as PrinterMapping; }
		}

		public override bool CanBeCopied
		{
			get { return true; }
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Remove);
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Remove)
				return this.Remove();
			return base.ExecuteCommand(command, contextItem);
		}

		/// <summary>
		/// Removes this mapping's own node from the tree and reports success.
		/// </summary>
		private bool Remove()
		{
			this.Host.RemoveNode(this.ObjectNode);
			return true;
		}

		public override string GetDisplayText()
		{
			// Joins the four mapping fields with hyphens in a localized format; for example, W1,
			// anna, Invoice and L2 give W1-anna-Invoice-L2.
			return string.Format("Printer Binding: {0}-{1}-{2}-{3}".Tr("BLI2-w-1972"),
				this.PrinterMapping.WarehouseId,
				this.PrinterMapping.UserName,
				this.PrinterMapping.DocumentTypeName,
				this.PrinterMapping.LabelName);
		}

		public override string GetIconName()
		{
			return "Привязка принтера";
		}
	}
}
