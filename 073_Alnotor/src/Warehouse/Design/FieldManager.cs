/*
 * Shows one FieldInfo as a designer tree node, with commands, display text, icons, renaming and a
 * property designer that can hide SQL index properties. Names are checked for uniqueness across
 * the owning field list, including nested folder nodes, through DirFieldsManager helpers. The
 * static helpers here also walk through those folders. Removal is handed to whichever owning
 * manager sits above the node. The optional hideFields array is passed on to fields added from
 * this one and merged into the designer's hidden list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Com.Design.Forms;

namespace Alnotor.Warehouse.Design
{
	internal class FieldManager : ObjectManager
    {
        private const string FIELD_NAME = "FieldName";
        private readonly string[] _hideFields;

		public FieldManager(FieldInfo field, DesignHost host,string[] hideFields=null)
			: base(field, host)
		{
			_hideFields = hideFields;
		}//end FieldManager(...)

        public override bool CanBeCopied { get { return true; } }

        public FieldInfo FieldInfo => Object as FieldInfo;

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Up);
			commands.Add(Commands.Down);
			commands.Add(Commands.Remove);
            // Find references needs the main form's environment control, so the command is offered
            // only when that control exists.
            if(GetEnvironmentHost()?.MainForm?.environmentControl1 != null)
            {
                commands.Add(Commands.FindReferences);
            }

            base.CollectCommands(commands, contextItem);
        }//end void CollectCommands(...)

        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            if(command == Commands.AddField) return AddField();
            else if(command == Commands.Remove) return Remove();
            else if(command == Commands.FindReferences)
                return FormForFind.FindAll(GetEnvironmentHost().MainForm.environmentControl1,FieldInfo.FieldName);
            else return base.ExecuteCommand(command,contextItem);
        }//end void ExecuteCommand(...)
		
        /// <summary>
        /// Climbs past folder, field and parameter nodes and returns the first ancestor that is
        /// none of these. For a field inside a folder under a FieldsManager node, it returns the
        /// FieldsManager node.
        /// </summary>
        public static TreeListNode GetOwnerFieldsManagerNode(TreeListNode node)
        {
            object obj = node.Tag;
            DirFieldsManager dirMan = obj as DirFieldsManager;
            if(dirMan != null) return GetOwnerFieldsManagerNode(node.ParentNode);

            FieldManager fm = obj as FieldManager;
            if(fm!=null || obj is ParameterManager)
            {
                return GetOwnerFieldsManagerNode(node.ParentNode);
            }
            return node;
        }

        /// <summary>
        /// Creates a String-typed field named uniquely among the children of
        /// GetParentNode(ObjectNode), and gives it this field's hidden property list.
        /// </summary>
        protected virtual bool AddField()
        {
            FieldInfo fi = new FieldInfo();
            TreeListNode parentNode = GetParentNode(ObjectNode);
            fi.FieldName = FindNewName(parentNode.Nodes);
            fi.FieldType = typeof(String).Name;
            FieldManager fm = new FieldManager(fi, Host, _hideFields);

             TreeListNode node = Host.AddNode(fm, ObjectNode);
            GetEnvironmentHost().SelectNewNode(node);
            return true;
        }//end bool AddField()

        /// <summary>
        /// The first matching parent manager removes the field itself, so its own bookkeeping stays
        /// in step. Only when the parent is none of these is the node removed directly.
        /// </summary>
        private bool Remove()
        {
            IObjectManager parentManager = Host.GetManager(ObjectNode.ParentNode);
            if(parentManager is FieldsManager)
                return (parentManager as FieldsManager).RemoveField(this);
            else if(parentManager is TableManager) 
                return (parentManager as TableManager).RemoveField(this);
            else if(parentManager is EnvTableManager)
                return (parentManager as EnvTableManager).RemoveField(this);
            else if(parentManager is ProductFieldsManager)
                return (parentManager as ProductFieldsManager).RemoveField(this);
            if(parentManager is PalletManager)
                return (parentManager as PalletManager).RemoveField(this);
            if(parentManager is DirFieldsManager)
                return (parentManager as DirFieldsManager).RemoveField(this);
            Host.RemoveNode(ObjectNode);
            return true;
        }//end bool Remove()

        public override string GetDisplayText()
		{
			return  string.Format("{0}:{1}",FieldInfo.FieldName,FieldInfo.FieldType);
        }

        /// <summary>
        /// Exact type comparison, so subclasses of these managers do not count as head field lists.
        /// </summary>
        private bool isHeadField(Type typeTag)
        {
            return typeTag == typeof(FieldsManager) || 
                typeTag == typeof(ProductFieldsManager) || 
                typeTag == typeof(EnvironmentCommonFieldsManager);
        }

        /// <summary>
        /// A field inside a folder is judged by the folder's parent; only one folder level is
        /// looked through, and a null tag counts as a table-part field.
        /// </summary>
        private bool isHeadField()
        {
            object parentTag = ObjectNode.ParentNode.Tag;
            if(parentTag is DirFieldsManager) parentTag = ObjectNode.ParentNode.ParentNode.Tag;
            if(parentTag == null) return false;
            return isHeadField(parentTag.GetType());  
        }

        /// <summary>
        /// Editable fields try the index icon first, then the head or table-part icon. Read-only
        /// fields choose only between their own head and table-part icons.
        /// </summary>
        public override string  GetIconName()
        {
            if(!FieldInfo.ReadOnly) 
            {
                if(FieldInfo.IsSQLIndex) 
                    return "Поле с индексом"; 
                if(isHeadField())
                    return "Документ - Поле шапки";
                return "Документ - Поле табличной части";
            }//end if(Table)


            if(isHeadField())
                return "Документ - выч поле шапки";
            return "Документ - выч поле табличной части";
        }

        public override bool NameEditable { get { return true; } }

        public override string GetName()
        {
            return FieldInfo.FieldName;
        }

        /// <summary>
        /// An unchanged name succeeds without checks. Otherwise the name must pass Validate and is
        /// then written through NamePropertyAccessor, reported to the host and redrawn.
        /// </summary>
        public override bool SetName(string name, string oldName)
        {
            if(name == oldName) return true;
            if(Validate(FIELD_NAME, name, oldName))
            {
                NamePropertyAccessor npa = new NamePropertyAccessor();
                npa.SetProperty(FieldInfo, FIELD_NAME, name);
                Host.NotifyChanged(this);
                UpdateView();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds every field name under nodes to the set, descending into folder nodes; other node
        /// types are skipped.
        /// </summary>
        internal static void CollectFieldInfo(TreeListNodes nodes,HashSet<string> listFieldInfoNames)
        {
            foreach(TreeListNode nd in nodes)
            {
                FieldManager fieldMan = nd.Tag as FieldManager;
                if(fieldMan == null)
                {
                    DirFieldsManager dirMan = nd.Tag as DirFieldsManager;
                    if(dirMan != null)
                        CollectFieldInfo(dirMan.ObjectNode.Nodes, listFieldInfoNames);
                    continue; 
                }

                listFieldInfoNames.Add((fieldMan.Object as FieldInfo).FieldName); 
            }
        }

        /// <summary>
        /// Tries names from one above the count of names already used, moving up until one is free.
        /// With field1 and field2 taken, the count is 2, so field3 is tried first and returned.
        /// </summary>
        public static string FindNewName(TreeListNodes nodes)
		{
            var names = DirFieldsManager.CollectDirNamesAndFieldNames(nodes, null);
            int i = names.Count;
			string ret;
			do
			{
                i++;
				ret = "field"+i;
            }while(names.Contains(ret));
			return ret;
		}

		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			if(propertyName == FIELD_NAME)
			{
				string newStringValue = newValue as string;
				// The checks run in order: not empty, then letters and digits only, then unique
				// across the owner's fields and folders. Each failure shows a balloon and rejects
				// the value.
				if(newStringValue == null || newStringValue == string.Empty)
				{
					Host.ShowBallon(ObjectNode,  MultiLang.TR.Translate("BLI4hQ-2003","The name cannot be empty!"));
					return false;
                }
                if(!newStringValue.IsLettersOrDigits())
                {
                    Host.ShowBallon(ObjectNode, MultiLang.TR.Translate("BLI3dg-1977", "The name must contain only letters and numbers!"));
                    return false;
                }

                if(!DirFieldsManager.CheckUniqueDirFieldAndFieldNames(newStringValue, ObjectNode))
                {
                    string msg = MultiLang.TR.Translate("BLI4fw-2002", "The name must be unique (considering folders)!");
                    // A more specific message from DirFieldsManager replaces the generic one when
                    // it is available.
                    string extendMsg= DirFieldsManager.GetErrorStringNotUniqueFieldName(newStringValue, ObjectNode);
                    if(extendMsg != null) msg = extendMsg;
                    Host.ShowBallon(ObjectNode, msg);
                    return false;
                }//end if(uniq)
            }
            else if(propertyName == "IsSQLKeyIndex")
            {
                // Turning the key index on only shows a warning; the value is still passed on to
                // the base rules.
                bool newVal = (bool)newValue;
                if(newVal)
                {
                    MessageBox.Show(MultiLang.TR.Translate("BN56pA-2555", "It is possible to clear the table if the index is not unique!"), "ZalvaVik", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
			return base.Validate(propertyName, newValue, oldValue);
		}


        public enum DesignTypeCode
        {
            String = 0,
            Boolean = 1,
            DateTime = 2,
            Double = 3,
            Decimal = 4,
            Int32 = 5,
            Object = 6
        }

        /// <summary>
        /// Hides the SQL key and substring index properties when the parent is a TableManager, or a
        /// DataTableManager or EnvTableManager whose table is not an SQL table. Only in that case
        /// are the constructor's hideFields merged in, without duplicates. An exception is logged
        /// and leaves the list as built so far, and an empty list yields no designer.
        /// </summary>
        public override IDesigner GetDesigner()
        {
            var hideFields = new List<string>();
            try
            {
                var tag = ObjectNode.ParentNode.Tag;
                if(tag is DataTableManager || tag is EnvTableManager || tag is TableManager)
                {
                    DocumentTableInfo docInfo = null;
                    if(tag is DataTableManager)
                        docInfo = (tag as DataTableManager).TableInfo;
                    else if(tag is EnvTableManager)
                        docInfo = (tag as EnvTableManager).DocumentTable;

                    if(tag is TableManager || !docInfo.IsSQLTable)
                    {
                        string[] tmpHid = new string[] { nameof(FieldInfo.IsSQLKeyIndex), nameof(FieldInfo.IsSQLSubstringIndex) };
                        if(_hideFields != null) hideFields.AddRange(_hideFields);
                        foreach(var hField in tmpHid)
                        {
                            if(!hideFields.Contains(hField)) hideFields.Add(hField);                        
                        }//end foreach(i)
                    }
                }
            }
            catch(Exception ex)
            {
                Log.Write("FieldManager.GetDesigner", ex);
            }

            var arr= hideFields.ToArray();
            if(arr == null || arr.Length==0) return null;

            return new FieldInfoDesigner(FieldInfo, arr);
        }
    }
}
