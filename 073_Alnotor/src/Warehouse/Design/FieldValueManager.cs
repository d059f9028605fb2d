/*
 * Shows one FieldValue as an editable tree node that can add sibling values, remove itself and be
 * renamed. New and changed names are checked against the other nodes under the same parent, so
 * names stay unique among siblings.
 */
using System;
using MultiLang;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	internal class FieldValueManager : DcmtObjectManager
	{
		public FieldValueManager(object editValue, DocumentTypesHost host)
			: base(editValue, host)
		{
		}//end FieldValueManager(...)

        public FieldValue FieldValue => Object as FieldValue;

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Add);
			commands.Add(Commands.Remove);

			base.CollectCommands (commands, contextItem);
		}

		public override bool ExecuteCommand (Command command)
		{
			if(command == Commands.Add) return AddField();
			else if(command == Commands.Remove) return Remove();
			return base.ExecuteCommand(command);
		}
		
		/// <summary>
		/// Added under this node's parent, so the new value is a sibling, named from the translated
		/// base and made unique among those siblings.
		/// </summary>
		private bool AddField()
		{
			FieldValue field = new FieldValue();
			field.FieldName = Host.FindNewName(TR.Translate("BLIKeQ-1560","Field"), "FieldName", ObjectNode.ParentNode.Nodes);
			FieldValueManager fm = new FieldValueManager(field, Host);
			TreeListNode node = Host.AddNode(fm, ObjectNode.ParentNode);
			Host.SelectNewNode(node);
			return true;
		}//end bool AddField()

		private bool Remove()
		{
			Host.RemoveNode(ObjectNode);
			return true;
		}//end bool Remove()

		public override string GetDisplayText()
		{
			return string.Format(TR.Translate("BLLm4w-2429","Field: {0}"),FieldValue.FieldName);
		}

		public override bool NameEditable { get { return true; } }

		public override string  GetName()
		{
			return FieldValue.FieldName;
		}

		/// <summary>
		/// An unchanged name succeeds at once; otherwise it must pass Validate before it is stored,
		/// reported to the host and redrawn.
		/// </summary>
		public override bool SetName(string name, string oldName)
		{
			if(name == oldName) return true;
			if(Validate("FieldName", name, oldName))
			{
				FieldValue.FieldName = name;
				Host.NotifyChanged(this);
				UpdateView();
				return true;
			}
			return false;
		}


		/// <summary>
		/// Rejects a null or empty name and one already used under the same parent, showing a
		/// balloon for each case.
		/// </summary>
		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			if(propertyName == "FieldName")
			{
				string newStringValue = newValue as string;
				if(newStringValue == null || newStringValue == string.Empty)
				{

					Host.ShowBallon(ObjectNode, TR.Translate("BLLm6Q-2431","The field name cannot be empty!"));
					return false;
				}
				if(!Host.IsUniqueName(FieldValue, newStringValue, "FieldName", ObjectNode.ParentNode.Nodes))
				{
					Host.ShowBallon(ObjectNode, TR.Translate("BLLm6A-2430","The field name must be unique!"));
					return false;
				}
			}
			return base.Validate (propertyName, newValue, oldValue);
		}

	}
}
