/*
 * Manages the printer collection node of the design tree. It offers Add and, while connected to a
 * server, SaveItem. It creates or pastes printers as PrinterManager child nodes and saves them
 * through the host. New and pasted printers each get a fresh GUID id and a name made unique among
 * this node's children, so a copy never shares an id or a name with a sibling.
 */
using System;

using Alnotor.Warehouse;

using DevExpress.XtraTreeList.Nodes;

using MultiLang;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Менеджер принтеров
    /// </summary>
    class PrintersManager : EnvObjectManager
    {
        public PrintersManager(PrinterCollection printers, EnvironmentHost host)
            : base(printers, host)
        {

        }

        protected override String GetAddText() { return TR.Translate("BLI29Q-1971", "printer"); }

        /// <summary>
        /// Add is always offered, but SaveItem only while the host has a server connection; base
        /// commands are appended after these.
        /// </summary>
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            commands.Add(Commands.Add);
            if (Host.ConnectedToServer)
            {
                commands.Add(Commands.SaveItem);
            }
            base.CollectCommands(commands, contextItem);
        }

        public override Type[] SupportedChildTypes
        {
            get { return new Type[] { typeof(Printer) }; }
        }

        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            if (command == Commands.Add)
            {
                return AddPrinter();
            }
            return base.ExecuteCommand(command, contextItem);
        }

        /// <summary>
        /// Builds the printer, wraps it in a PrinterManager, adds it under this node and selects
        /// it; returns true so the command counts as handled.
        /// </summary>
        private bool AddPrinter()
        {
            Printer printer = new Printer();
            printer.Id = Guid.NewGuid().ToString();
            // FindNewName derives the name from the translated base word, checked against the
            // PrinterName values of this node's current children.
            printer.PrinterName = Host.FindNewName(TR.Translate("BLIKXw-868", "Printer"), "PrinterName", ObjectNode.Nodes);
            PrinterManager pManager = new PrinterManager(printer, Host);
            TreeListNode printerNode = Host.AddNode(pManager, ObjectNode);
            Host.SelectNewNode(printerNode);
            return true;
        }

        /// <summary>
        /// The pasted printer object itself is reused. Its id and name are overwritten even when
        /// they were already unique, and unlike Add the new node is not selected.
        /// </summary>
        public override TreeListNode PasteItem(object obj)
        {
            Printer oldPrinter = (Printer)obj;
            oldPrinter.Id = Guid.NewGuid().ToString();
            oldPrinter.PrinterName = Host.FindNewName("printer", "PrinterName", ObjectNode.Nodes);
            PrinterManager pManager = new PrinterManager(oldPrinter, Host);

            TreeListNode printerNode = Host.AddNode(pManager, ObjectNode);
            return printerNode;
        }

        public override string GetDisplayText()
        {
            return TR.Translate("BLIKew-1580", "Printers"); ;
        }

        public override string GetIconName()
        {
            return "Принтеры";
        }

        /// <summary>
        /// CheckPrinters runs first; if it fails, nothing is saved and false is returned.
        /// </summary>
        public override bool Save(bool upload)
        {
            if (!Host.CheckPrinters(this))
                return false;

            return Host.SavePrinters(upload);

        }
    }
}
