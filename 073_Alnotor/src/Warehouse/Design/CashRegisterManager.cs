/*
 * Tree-node manager for one cash register in the environment editor. It offers the Add and Remove
 * commands, handles Remove itself by asking the host to drop its node, and passes everything else
 * to the base manager. Renames go through Validate; on success the host is notified and the view
 * refreshed. Id values must be non-empty and unique among the sibling nodes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Alnotor.Warehouse;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	class CashRegisterManager : EnvObjectManager
	{
		public CashRegisterManager(ICashRegister cashRegister, EnvironmentHost host) : base(cashRegister, host) { }

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Add);
			commands.Add(Commands.Remove);
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Remove)
			{
				return RemoveCashRegister();
			}
			else
			{
				return base.ExecuteCommand(command, contextItem);
			}
		}

		public override void OnPasted()
		{
			// A pasted copy gets a new GUID as its Id so it does not share the Id of the register
			// it was copied from.
			this.CashRegister.Id = Guid.NewGuid().ToString();
		}

		public Alnotor.Warehouse.CashRegister CashRegister
		{
			// Yields null when the managed object is not a CashRegister.
			get { return this.Object as Alnotor.Warehouse.CashRegister; }
		}

		private bool RemoveCashRegister()
		{
			this.Host.RemoveNode(this.ObjectNode);
			return true;
		}

		#region IObjectManager Stuff

		public override string GetDisplayText()
		{
			return string.Format(MultiLang.TR.Translate("BLJfXg-2380"/*POS: {0}*/, "POS: {0}"), this.CashRegister.CashRegisterName);
		}

		public override string GetIconName()
		{
			return "ККМ";
		}

		public override bool NameEditable
		{
			get { return false; }
		}

		public override bool CanBeCopied
		{
			get { return true; }
		}

		public override string GetName()
		{
			return this.CashRegister.CashRegisterName;
		}

		public override bool SetName(string name, string oldName)
		{

			// An unchanged name is accepted without validation or change notification.
			if (name == oldName)
				return true;

			// The register name has no checks of its own here, so the base manager decides.
			if (Validate("CashRegisterName", name, oldName))
			{
				this.CashRegister.CashRegisterName = name;
				this.Host.NotifyChanged(this);
				this.UpdateView();
				return true;
			}

			return false;
		}

		public override bool Validate(string propertyName, Object newValue, Object oldValue)
		{
			if (propertyName == "Id")
			{
				string id = newValue as string;
				if (id == null || id == string.Empty)
				{
					this.Host.ShowBallon(this.ObjectNode, MultiLang.TR.Translate("BLJdSQ-2326"/*The Id must not be empty!*/, "The Id must not be empty!"));
					return false;
				}

				// Uniqueness is checked against the nodes under this node's parent, which is the
				// list the register itself belongs to.
				if (!this.Host.IsUniqueName(this.CashRegister, id, "Id", this.ObjectNode.ParentNode.Nodes))
				{
					this.Host.ShowBallon(this.ObjectNode, MultiLang.TR.Translate("BLJaQQ-2260"/*The Id must be unique!*/, "The Id must be unique!"));
					return false;
				}
			}
			// Properties other than Id, and Id values that passed the checks above, still go
			// through the base validation.
			return base.Validate(propertyName, newValue, oldValue);
		}

		#endregion
	}
}
