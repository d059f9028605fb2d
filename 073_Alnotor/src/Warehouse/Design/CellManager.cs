/*
 * Presents a warehouse Cell as a node in the designer tree. It offers Remove, Up and Down
 * commands, shows the cell's name as the node label, and allows the name to be edited in place. A
 * name edit goes through Validate first. Only an accepted name is written to the Cell, reported to
 * the host and redrawn. Validate also checks barcodes, which must be non-empty and unique among
 * the nodes under the same parent.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	internal class CellManager : EnvObjectManager
	{
		public CellManager(Cell cell, EnvironmentHost host) : base(cell, host)
		{
		}

		public override bool CanBeCopied
		{
			get { return true; }
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			// Remove, Up and Down are added before the commands that the base manager contributes.
			commands.Add(Commands.Remove);
			commands.Add(Commands.Up);
			commands.Add(Commands.Down);

			base.CollectCommands (commands, contextItem);
		}

		/// <summary>
		/// Only Remove is handled here. Up, Down and every other command fall through to the base
		/// implementation.
		/// </summary>
		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if(command == Commands.Remove)
				return Remove();

			return base.ExecuteCommand (command, contextItem);
		}

		/// <summary>
		/// Reports success as soon as the host has removed the node, with no confirmation step.
		/// </summary>
		private bool Remove()
		{
			// удаляем данные из нода
			Host.RemoveNode(ObjectNode);
			return true;
		}

		public Cell Cell
		{
			get { return Object as Cell; }
		}

		public override string GetDisplayText()
		{
			return String.Format(MultiLang.TR.Translate("BLJaCg-2256","Cell: {0}"), Cell.Name);
		}

		public override bool NameEditable
		{ 
			get{ return true; }
		}

		public override string GetName()
		{
			return Cell.Name;
		}

		public override bool SetName(string name, string oldName)
		{
			// An unchanged name returns true without validating, notifying or redrawing, so
			// renaming to the same text does not mark the document as changed.
			if(name == oldName)
				return true;

			if(Validate("Name", name, oldName))
			{
				Cell.Name = name;
				Host.NotifyChanged(this);
				UpdateView();

				return true;
			}

			return false;
		}

		/// <summary>
		/// On the first failed rule it shows a balloon on this node and returns false. Properties
		/// other than Name and Barcode always pass. A non-string value counts as empty, because the
		/// as-cast gives null.
		/// </summary>
		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			if (propertyName == "Name")
			{
			    string s = newValue as string;
			    
				if(s == null || s == string.Empty)
				{
					Host.ShowBallon(base.ObjectNode, MultiLang.TR.Translate("BLI2UA-1959","The name should not be empty!"));
					return false;
				}
			}
			if (propertyName == "Barcode")
			{
				string s = newValue as string;

				if(s == null || s == string.Empty)
				{
					Host.ShowBallon(base.ObjectNode, MultiLang.TR.Translate("BLJaDQ-2257","The barcode should not be empty!"));
					return false;
				}
				// Only the nodes under this cell's parent are passed in, so uniqueness is judged
				// among siblings.
				if(!Host.IsUniqueName(Cell, s, "Barcode", base.ObjectNode.ParentNode.Nodes))
				{
					Host.ShowBallon(base.ObjectNode, MultiLang.TR.Translate("BLJaBw-2255","The barcode must be unique!"));
					return false;
				}
			}

			return true;
		}
	}
}
