/*
 * Tree-node manager for the cash register collection. Add opens NewCashRegisterForm, gives the
 * result a generated Id, wraps it in a CashRegisterManager, and adds and selects its node. Pasted
 * registers get a fresh Id and name in a similar way. Save is passed to the host, and the save
 * command is offered only while the host is connected to a server.
 */
using System;
using System.Windows.Forms;
using Alnotor.Warehouse;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	class CashRegistersManager : EnvObjectManager
	{
		public CashRegistersManager(CashRegisterCollection cashRegisters, EnvironmentHost host)
			: base(cashRegisters, host)
		{
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Add);
			if (this.Host.ConnectedToServer)
				commands.Add(Commands.SaveItem);
			base.CollectCommands(commands, contextItem);
		}

		public override System.Type[] SupportedChildTypes
		{
			// Only CashRegister objects are accepted as children of this node.
			get { return new System.Type[] { typeof(Alnotor.Warehouse.CashRegister) }; }
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Add)
			{
				return AddCashRegister();
			}
			else
			{
				return base.ExecuteCommand(command, contextItem);
			}
		}

		private bool AddCashRegister()
		{
			// When the form returns null, nothing is added, but the command still returns true.
			ICashRegister n = NewCashRegisterForm.AddCashRegister();
			if (n != null)
			{
				try
				{
					// Reflection finds a writable Id on the concrete type, if one exists, and
					// FindNewName builds the value from the type name and this node's children.
					// Any exception in this step is ignored, and the register is added with
					// whatever Id it already had.
					System.Reflection.PropertyInfo id = n.GetType().GetProperty("Id");
					if (id != null && id.CanWrite)
					{
						string newID = Host.FindNewName(n.GetType().Name, "Id", this.ObjectNode.Nodes);
						id.SetValue(n, newID, null);
					}
				}
				catch
				{
				}

				CashRegisterManager crm = new CashRegisterManager(n, this.Host);
				TreeListNode node = this.Host.AddNode(crm, this.ObjectNode);
				this.Host.SelectNewNode(node);
			}

			return true;
		}

		private void RemoveCashRegister(CashRegisterManager om)
		{
			this.Host.RemoveNode(om);
		}


		public override TreeListNode PasteItem(object obj)
		{
			// Any object other than a CashRegister throws InvalidCastException here. Both the Id
			// and the name are regenerated against this node's children, so the copy does not
			// clash with the existing registers.
			CashRegister cashRegister = (CashRegister)obj;
			cashRegister.Id = Host.FindNewName("", "Id", this.ObjectNode.Nodes);
			cashRegister.CashRegisterName = Host.FindNewName("cashRegister", "CashRegisterName", this.ObjectNode.Nodes);

			CashRegisterManager crm = new CashRegisterManager(cashRegister, this.Host);
			return Host.AddNode(crm, ObjectNode);
		}

		#region IObjectManager Stuff

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLJVLg-2193"/*Cash registers*/, "Cash registers");
		}

		public override string GetIconName()
		{
			return "ККМы";
		}

		public override bool Save(bool upload)
		{
			return this.Host.SaveCashRegisters(upload);
		}
		#endregion

	}
}
