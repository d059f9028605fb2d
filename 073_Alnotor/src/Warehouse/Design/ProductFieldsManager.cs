/*
 * Shows a FieldInfoCollection as a tree node with one FieldManager child per field, and handles
 * adding, pasting and removing fields. Adding and removing a field changes both the collection and
 * the tree: the field goes into or out of Fields together with its node. Directory field groups
 * are handed to DirFieldsManager. DirFieldsManager then calls back through the
 * IParentDirFieldsManager members to create managers, register fields and paste.
 */
using System;
using System.Collections.Generic;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Members that DirFieldsManager calls on the owning manager to create, register and paste
    /// fields.
    /// </summary>
    interface IParentDirFieldsManager
    {
        DesignHost Host { get; }
        FieldInfoCollection Fields { get; }
        FieldManager CreateFieldManager();
        FieldManager CreateFieldManager(FieldInfo fieldInfo);
        void AddNewFieldInfo(FieldInfo fieldInfo);
        TreeListNode PasteDirFieldOrField(object pasteObj);
    }

    class ProductFieldsManager : EnvObjectManager, IParentDirFieldsManager
    {
        public ProductFieldsManager(FieldInfoCollection fields, EnvironmentHost host) : base(fields, host)
		{
		}

		public FieldInfoCollection Fields
		{
			get { return Object as FieldInfoCollection; }
		}

		public override IObjectManager[] CreateChildManagers()
		{
            var list = new ObjectManagerCollection();
			foreach (FieldInfo field in Fields)
			{
                // Every child receives the same shared hideFields name list.
                list.Add(new FieldManager(field, Host, hideFields));                
			}
			return list.ToArray();
		}

		public override Type[] SupportedChildTypes
		{
			get
			{
				return new Type[] { typeof(FieldInfo), typeof(FieldInfoCollection) };
			}
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.AddField);
			// Paste is always listed, but it is enabled only when ShouldPasteCommandBeEnabled
			// allows it.
			commands.Add(Commands.Paste, this.ShouldPasteCommandBeEnabled());
		    commands.Add(Commands.AddDirFields);			
			base.CollectCommands(commands, contextItem);
		}
        

		public override TreeListNode PasteItem(object obj)
		{
			FieldInfoCollection collection = obj as FieldInfoCollection;
			if (collection != null)
			{
                // A field collection is pasted only while a FieldInfoCollection is the selected
                // object. Otherwise nothing is added and the method returns null.
                if (!(Host.SelectedObject is FieldInfoCollection))
                    return null;
                return DirFieldsManager.PasteDirFields(this, collection, null);
			}
			else if (obj is FieldInfo)
			{
				FieldInfo field = (FieldInfo)obj;
                // Before its node is built, the pasted field gets a new name from
                // FindNewFieldName, based on its current name.
                field.FieldName = DirFieldsManager.FindNewFieldName(this, field.FieldName);
				FieldManager fm = new FieldManager(field, Host, hideFields);
                return Host.AddNode(fm, ObjectNode);
            }
			return null;
		}


		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLI26Q-1970", "Additional fields");
		}

		public override string GetIconName()
		{
			return "Документ - Поле шапки";
		}

		public override bool NameEditable
		{
			get
			{
				return false;
			}
		}
        

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.AddField)
			{
				return AddField();
			}
            else if (command == Commands.AddDirFields)
            {
                return DirFieldsManager.AddDirFields(this);
            }
			return base.ExecuteCommand(command, contextItem);
		}

		private bool AddField()
		{
			FieldInfo fi = new FieldInfo();
            // The default name is chosen from the sibling tree nodes, not from Fields.
            fi.FieldName = FieldManager.FindNewName(ObjectNode.Nodes);
            fi.FieldType = "String";
            FieldManager fm = new FieldManager(fi, Host, hideFields);
			TreeListNode node = Host.AddNode(fm, ObjectNode);
			// Records the new node in undo/redo as a paste.
			Host.TreeList.undoRedo.AddPaste(Host, node);
			// The Contains check keeps a duplicate out of Fields when the field is already there.
			if (Fields != null && !Fields.Contains(fi))
				this.Fields.Add(fi);
			Host.SelectNewNode(node);
			return true;
		}

        public bool RemoveField(FieldManager om)
        {
            // A field that is missing from Fields is still removed from the tree.
            if (this.Fields.Contains(om.FieldInfo))
                this.Fields.Remove(om.FieldInfo);
            Host.RemoveNode(om.ObjectNode);
            return true;
        }

        /// <summary>
        /// Uses the same defaults as AddField, but the manager is only built. It is not added to
        /// the tree or to Fields.
        /// </summary>
        FieldManager IParentDirFieldsManager.CreateFieldManager()
        {
            FieldInfo fi = new FieldInfo();
            fi.FieldName = FieldManager.FindNewName(ObjectNode.Nodes);
            fi.FieldType = "String";
            FieldManager fm = new FieldManager(fi, Host, hideFields);
            return fm;
        }

        FieldManager IParentDirFieldsManager.CreateFieldManager(FieldInfo fieldInfo)
        {
            FieldManager fieldManager = new FieldManager(fieldInfo, Host, hideFields);
            return fieldManager;
        }

        /// <summary>
        /// A field that is already registered is ignored.
        /// </summary>
        void IParentDirFieldsManager.AddNewFieldInfo(FieldInfo fieldInfo)
        {
            if (!Fields.Contains(fieldInfo))
                Fields.Add(fieldInfo);
        }

        TreeListNode IParentDirFieldsManager.PasteDirFieldOrField(object pasteObj)
        {
            return DirFieldsManager.PasteDirFieldOrField(this, pasteObj);
        }

        /// <summary>
        /// One static array is shared by all instances. It holds property names that are passed to
        /// each FieldManager.
        /// </summary>
        private static string[] hideFields = new string[] { "IsSQLIndex", "IsSQLKeyIndex", "IsSQLSubstringIndex", "EanAI" };
    }
}
