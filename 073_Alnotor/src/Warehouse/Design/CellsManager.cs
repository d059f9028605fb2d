/*
 * Manages the tree node that holds a collection of Cell objects. It adds an AddCell command and
 * creates cells from it or from pasted objects. Each new or pasted cell gets a CellManager child
 * node, with its Name and Barcode kept unique among the sibling nodes. Cells cannot be copied or
 * renamed through this node.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using System.Drawing.Design;

namespace Alnotor.Warehouse.Design
{
    class CellsManager : EnvObjectManager
    {
        /// <summary>
        /// Treats two cells as equal when their Barcode strings match, and hashes on Barcode to
        /// stay consistent with that.
        /// </summary>
        class CellComparer : IEqualityComparer<Cell>
        {
            #region IEqualityComparer<Cell> Members

            public bool Equals(Cell x, Cell y)
            {
                return x.Barcode == y.Barcode;
            }

            public int GetHashCode(Cell obj)
            {
                return obj.Barcode.GetHashCode();
            }

            #endregion
        }
        public override bool CanBeCopied
        {
            get
            {
                return false;
            }
        }
        public override bool NameEditable
        {
            get { return false; }
        }

        public CellsManager(CellCollection cells, EnvironmentHost host)
            : base(cells, host)
        {
        }

        /// <summary>
        /// Puts AddCell ahead of the commands the base manager contributes.
        /// </summary>
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            commands.Add(Commands.AddCell);
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command)
        {
            if (command == Commands.AddCell)
            {
                // Reports success only when a tree node was actually created for the new cell.
                return AddCell(new Cell()) != null;
            }
            else
            {
                return base.ExecuteCommand(command);
            }
        }

        private TreeListNode AddCell(Cell cell)
        {
            // Builds a fresh name from the translated "Cell" base that no sibling node uses yet.
            cell.Name = Host.FindNewName(MultiLang.TR.Translate(@"BLJaGg-2259", @"Cell"), "Name", ObjectNode.Nodes);
            // Uses an empty base, so the barcode is generated only from what is needed to differ
            // from existing sibling barcodes.
            cell.Barcode = Host.FindNewName("", "Barcode", ObjectNode.Nodes);
            CellManager manager = new CellManager(cell, Host);
            TreeListNode Newnode = Host.AddNode(manager, ObjectNode);
            // Records the new node as a paste so undo can remove it, then selects it for the user.
            Host.TreeList.undoRedo.AddPaste(Host, Newnode);
            Host.SelectNewNode(Newnode);
            return Newnode;
        }

        public override TreeListNode PasteItem(object obj)
        {
            if (obj is Cell)
            {
                return PasteCell(obj as Cell);
            }
            else
            {
                return base.PasteItem(obj);
            }
        }

        /// <summary>
        /// Renames only on a clash: a pasted cell keeps its Name and Barcode when both are unique
        /// among siblings. Unlike AddCell, no undo entry is recorded and the node is not selected
        /// here.
        /// </summary>
        private TreeListNode PasteCell(Cell cell)
        {
            if (!Host.IsUniqueName(cell, cell.Name, "Name", ObjectNode.Nodes))
            {
                cell.Name = Host.FindNewName(MultiLang.TR.Translate(@"BLJaGg-2259", @"Cell"), "Name", ObjectNode.Nodes);
            }
            if (!Host.IsUniqueName(cell, cell.Barcode, "Barcode", ObjectNode.Nodes))
            {
                cell.Barcode = Host.FindNewName("", "Barcode", ObjectNode.Nodes);
            }
            CellManager manager = new CellManager(cell, Host);
            return Host.AddNode(manager, ObjectNode);
        }

        public override string GetDisplayText()
        {
            return MultiLang.TR.Translate(@"BLJaFA-2258", @"Cell Templates");
        }

        public override Type[] SupportedChildTypes
        {
            get
            {
                return new Type[] { typeof(Cell) };
            }
        }
    }
}
