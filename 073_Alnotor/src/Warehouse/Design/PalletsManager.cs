/*
 * Manages the collection node of pallets. It adds pallets with generated barcodes, and it pastes
 * copied pallets while keeping barcodes unique among siblings. Copy and cut go through the host's
 * buffer, and saving is handed to the host's pallet save.
 */
using System;
using MultiLang;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	internal class PalletsManager : EnvObjectManager
	{
		public PalletsManager(PalletCollection pallets, EnvironmentHost host)
			: base(pallets, host)
		{
		}
		protected override string GetAddText()
		{
			return "barcode of the container".Tr("BLJdzQ-2344");
		}
		/// <summary>
		/// Copies the host's whole current selection; the given manager is not used.
		/// </summary>
		private void Copy(IObjectManager om)
		{
			this.Host.CopyBuffer.Copy(this.Host, this.Host.SelectedObjects);
		}
		/// <summary>
		/// Cut copies first, then removes every selected node from the tree.
		/// </summary>
		private void Cut(IObjectManager om)
		{
			this.Copy(om);

			foreach (IObjectManager mngr in Host.SelectedManagers)
				this.Host.RemoveNode(mngr);
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Add);
			// Save is offered only when connected to a server. Paste is always listed, but the
			// clipboard check decides whether it is enabled.
			if (this.Host.ConnectedToServer)
				commands.Add(Commands.SaveItem);
			commands.Add(Commands.Paste, this.ShouldPasteCommandBeEnabled());
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Add)
				return this.AddPallet();
			else if (command == Commands.Copy)
			{
				// Copy and Cut call LinkEnvironmentWhereChanged on the host before touching the
				// buffer.
				this.Host.LinkEnvironmentWhereChanged();
				this.Copy(contextItem);
				return true;
			}
			else if (command == Commands.Cut)
			{
				this.Host.LinkEnvironmentWhereChanged();
				this.Cut(contextItem);
				return true;
			}
			else if (command == Commands.Paste)
			{
				this.Paste(contextItem);
				return true;
			}
			return base.ExecuteCommand(command, contextItem);
		}

		public override Type[] SupportedChildTypes
		{
			get { return new Type[] { typeof(Pallet) }; }
		}
		private bool AddPallet()
		{
			Pallet pallet = new Pallet();
			pallet.Barcode = this.Host.FindNewName("", "Barcode", this.ObjectNode.Nodes);
			PalletManager pm = new PalletManager(pallet, this.Host);
			TreeListNode node = this.Host.AddNode(pm, this.ObjectNode);
			this.Host.SelectNewNode(node);
			return true;
		}

		/// <summary>
		/// Objects that are not pallets return null. A pasted barcode that clashes with a sibling
		/// is replaced by a freshly generated one; a unique barcode is kept.
		/// </summary>
		public override TreeListNode PasteItem(object pasteObj)
		{
			Pallet pallet = pasteObj as Pallet;
			if (pallet == null)
				return null;

			if (!this.Host.IsUniqueName(pallet, pallet.Barcode, "Barcode", this.ObjectNode.Nodes))
			{
				pallet.Barcode = this.Host.FindNewName("", "Barcode", this.ObjectNode.Nodes);
			}

			PalletManager pm = new PalletManager(pallet, this.Host);
			return this.Host.AddNode(pm, this.ObjectNode);
		}

		public override string GetDisplayText()
		{
			return "Container barcodes".Tr("BLIKew-1579");
		}

		public override string GetIconName()
		{
			return "Паллеты";
		}

		public override bool Save(bool upload)
		{
			return this.Host.SavePallets(upload);
		}
	}
}
