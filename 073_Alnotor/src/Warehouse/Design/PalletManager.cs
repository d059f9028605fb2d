/*
 * Manages one pallet node in the design tree. The barcode serves as the pallet's editable, unique
 * name, and each entry of DefinedFields appears as a child field node. Tree commands reach
 * ExecuteCommand, which sends them to local add, remove and paste handlers or to DirFieldsManager
 * helpers, and those helpers call back through the explicit IParentDirFieldsManager members. The
 * property grid gets a wrapper that hides DefinedFields, so fields are edited only as tree nodes.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.DataCollection;
using MultiLang;

namespace Alnotor.Warehouse.Design
{
	internal class PalletManager : EnvObjectManager, IParentDirFieldsManager
	{
		public PalletManager(Pallet pallet, EnvironmentHost host)
			: base(pallet, host)
		{
		}

		private static Type[] supportedChildTypes = new Type[] { typeof(FieldInfo), typeof(FieldInfoCollection) };

		public Pallet Pallet
		{
			get { return this.Object as Pallet; }
		}
		public override Type[] SupportedChildTypes
		{
			get { return supportedChildTypes; }
		}

		/// <summary>
		/// Does nothing when there is no pallet or no collection; otherwise it empties the existing
		/// collection in place.
		/// </summary>
		public void ClearDefinedFields()
		{
			if (this.Pallet != null && this.Pallet.DefinedFields != null)
				this.Pallet.DefinedFields.Clear();
		}

		/// <summary>
		/// Creates DefinedFields on first use and appends the field without checking for a
		/// duplicate.
		/// </summary>
		public void AddDefinedField(FieldInfo fieldInfo)
		{
			if (this.Pallet == null)
				return;

			if (this.Pallet.DefinedFields == null)
				this.Pallet.DefinedFields = new FieldInfoCollection();

			this.Pallet.DefinedFields.Add(fieldInfo);
		}

		/// <summary>
		/// Builds one FieldManager per defined field, in collection order; a null collection gives
		/// an empty array.
		/// </summary>
		public override IObjectManager[] CreateChildManagers()
		{
			if (this.Pallet.DefinedFields == null)
				return new IObjectManager[0];

			ObjectManagerCollection res = new ObjectManagerCollection();
			
			foreach (FieldInfo fi in this.Pallet.DefinedFields)
			{
				res.Add(this.CreateFieldManager(fi));
			}

			return res.ToArray();
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.AddField);
			commands.Add(Commands.Remove);
			commands.Add(Commands.Up);
			commands.Add(Commands.Down);
			commands.Add(Commands.AddDirFields);

			base.CollectCommands(commands, contextItem);
		}

		/// <summary>
		/// Paste is handled here only when the full clipboard check passes. Otherwise Paste, like
		/// any unmatched command, falls through to the base class.
		/// </summary>
		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Remove)
				return this.Remove();
			else if (command == Commands.AddField)
				return this.AddField();
			else if (command == Commands.Paste && CanPasteClipboardContentFullCheck())
			{
				this.Paste(contextItem);
				return true;
			}
			else if (command == Commands.AddDirFields)
			{
				return DirFieldsManager.AddDirFields(this);
			}


			return base.ExecuteCommand(command, contextItem);
		}

		private bool Remove()
		{
			this.Host.RemoveNode(this.ObjectNode);
			return true;
		}

		/// <summary>
		/// Drops the field from DefinedFields when it is present, then removes the field's node; it
		/// returns true whenever it completes.
		/// </summary>
		public bool RemoveField(FieldManager om)
		{
			if (this.Pallet != null)
				if (this.Pallet.DefinedFields.Contains(om.FieldInfo))
					this.Pallet.DefinedFields.Remove(om.FieldInfo);
			this.Host.RemoveNode(om.ObjectNode);
			return true;
		}

		public override string GetDisplayText()
		{
			return string.Format("Barcode: {0}".Tr("BLJd3Q-2346"), this.Pallet.Barcode);
		}

		public override string GetIconName()
		{
			return "Паллета";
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
			return this.Pallet.Barcode;
		}

		/// <summary>
		/// An unchanged name is accepted without validation. A valid new name is stored, reported
		/// to the host and redrawn; a rejected one leaves the barcode as it was and returns false.
		/// </summary>
		public override bool SetName(string name, string oldName)
		{
			if (name == oldName)
				return true;

			if (this.Validate("Barcode", name, oldName))
			{
				this.Pallet.Barcode = name;
				this.Host.NotifyChanged(this);
				this.UpdateView();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Barcode must be non-empty and unique among sibling nodes, compared by the Barcode
		/// property. A failure shows a balloon on this node and returns false. Other properties,
		/// and a Barcode that passes, go to the base validation.
		/// </summary>
		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			if (propertyName == "Barcode")
			{
				string value = newValue as string;
				if (value == null || value == string.Empty)
				{
					this.Host.ShowBallon(this.ObjectNode, "The barcode cannot be empty!".Tr("BLJd2Q-2345"));
					return false;
				}
				if (!this.Host.IsUniqueName(this.Pallet, value, "Barcode", this.ObjectNode.ParentNode.Nodes))
				{
					this.Host.ShowBallon(this.ObjectNode, "The barcode must be unique!".Tr("BLJaBw-2255"));
					return false;
				}
			}
			return base.Validate(propertyName, newValue, oldValue);
		}

		/// <summary>
		/// Adds a String field with a generated name. The node is added and recorded for undo as a
		/// paste before the field joins DefinedFields, and the node is then selected.
		/// </summary>
		private bool AddField()
		{
			FieldInfo fieldInfo = new FieldInfo();
			fieldInfo.FieldName = FieldManager.FindNewName(this.ObjectNode.Nodes);
			fieldInfo.FieldType = "String";
			FieldManager om = this.CreateFieldManager(fieldInfo);
			TreeListNode node = this.Host.AddNode(om, this.ObjectNode);

			this.Host.TreeList.undoRedo.AddPaste(this.Host, node);

			if (this.Pallet.DefinedFields == null)
				this.Pallet.DefinedFields = new FieldInfoCollection();
			if (this.Pallet.DefinedFields != null && !this.Pallet.DefinedFields.Contains(fieldInfo))
				this.Pallet.DefinedFields.Add(fieldInfo);
			this.Host.SelectNewNode(node);
			return true;
		}

		/// <summary>
		/// A FieldInfoCollection is passed whole to DirFieldsManager. A single FieldInfo is pasted
		/// only while a field is the selected object; its name is made unique first, and its node
		/// is added and selected without this method adding the field to DefinedFields.
		/// </summary>
		public override TreeListNode PasteItem(object pasteObj)
		{
			FieldInfoCollection fitCol = pasteObj as FieldInfoCollection;

			if (fitCol != null)
			{
				return DirFieldsManager.PasteDirFields(this, fitCol, null);
			}

			if (!(this.Host.SelectedObject is FieldInfo))
				return null;

			FieldInfo fi = pasteObj as FieldInfo;
			if (fi == null)
				return null;

			fi.FieldName = DirFieldsManager.FindNewFieldName(this, fi.FieldName);
			FieldManager om = this.CreateFieldManager(fi);
			TreeListNode node = this.Host.AddNode(om, this.ObjectNode);
			this.Host.SelectNewNode(node);
			return node;
		}

		/// <summary>
		/// Both the local path and the interface path build field managers here, so each one gets
		/// these three SQL index property names.
		/// </summary>
		private FieldManager CreateFieldManager(FieldInfo field)
		{
			return new FieldManager(field, this.Host, new string[] { "IsSQLIndex", "IsSQLKeyIndex", "IsSQLSubstringIndex" });
		}
		public override IDesigner GetDesigner()
		{
			return new FilterHiddenProperties(this.Pallet, new string[] { "DefinedFields".ToLower() });
		}
		class FilterHiddenProperties : IDesigner
		{
			private object _component;
			private string[] _hiddenFields;
			public FilterHiddenProperties(object comp, string[] hiddenFields)
			{
				_component = comp;
				_hiddenFields = hiddenFields;
			}
			public object Component
			{
				get { return _component; }
			}
			/// <summary>
			/// Removes descriptors in place: n advances only when nothing was removed, because a
			/// removal shifts the next descriptor into slot n. With [a, definedfields, b], removing
			/// the one at 1 moves b to 1, and b is checked next.
			/// </summary>
			public void FilterProperties(PropertyDescriptorCollectionEx properties)
			{
				for (int n = 0; ; )
				{
					if (n >= properties.Count)
					{
						break;
					}
					System.ComponentModel.PropertyDescriptor pd = properties[n];
					if (Array.IndexOf(_hiddenFields, pd.Name.ToLower()) >= 0)
					{
						properties.Remove(pd);
					}
					else
					{
						n++;
					}
				}
			}
		}

		#region IParentDirFieldsManager Members

		Design.DesignHost IParentDirFieldsManager.Host
		{
			get { return this.Host; }
		}

		/// <summary>
		/// Uses the same defaults as AddField, but returns the manager without adding a node or
		/// touching DefinedFields.
		/// </summary>
		FieldManager IParentDirFieldsManager.CreateFieldManager()
		{
			FieldInfo fieldInfo = new FieldInfo();
			fieldInfo.FieldName = FieldManager.FindNewName(this.ObjectNode.Nodes);
			fieldInfo.FieldType = "String";
			FieldManager res = this.CreateFieldManager(fieldInfo);
			return res;
		}

		FieldManager IParentDirFieldsManager.CreateFieldManager(FieldInfo fieldInfo)
		{
			FieldManager res = this.CreateFieldManager(fieldInfo);
			return res;
		}

		void IParentDirFieldsManager.AddNewFieldInfo(FieldInfo fieldInfo)
		{
			this.AddDefinedField(fieldInfo);
		}

		TreeListNode IParentDirFieldsManager.PasteDirFieldOrField(object pasteObj)
		{
			return DirFieldsManager.PasteDirFieldOrField(this, pasteObj);
		}

		FieldInfoCollection IParentDirFieldsManager.Fields
		{
			// Null when there is no pallet or no collection.
			get { return this.Pallet?.DefinedFields; }
		}
		#endregion
	}
}
