/*
 * Manages the tree nodes for a document's additional tabular parts. TablesManager wraps the table
 * collection and creates a TableManager per DocumentTableInfo, and each TableManager creates
 * FieldManagers for its fields. Adding a table or a field creates the object with a generated
 * name, puts it in its collection and the tree, records an undo step and selects the new node. A
 * pasted table gets a new name if its name clashes, and has IsSQLTable and
 * MultiColumnSearchIndexList reset. A pasted field is renamed through DirFieldsManager. Table
 * removal goes through the parent TablesManager, and field removal through RemoveField, so both
 * the collection entry and the node are removed.
 */
using System;
using Alnotor.Warehouse;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for Tables.
	/// </summary>
	internal class TableManager : DcmtObjectManager, IParentDirFieldsManager
	{
		/// <summary>
		/// Не отображаемые для ручной настройки поля таблиц
		/// </summary>
		public static string[] HideFields = new string[] { "IsSQLTable", "MultiColumnSearchIndexList" };

		public TableManager(DocumentTableInfo table, DocumentTypesHost host) : base(table, host)
		{
		}

		public DocumentTableInfo DocumentTable 
		{
			get { return Object as DocumentTableInfo; }
		}

		public override Type[] SupportedChildTypes
		{
			// Field collections are accepted next to single fields; PasteItem hands them to
			// DirFieldsManager.
			get { return new Type[] { typeof(FieldInfo), typeof(FieldInfoCollection) }; }
		}

		public override IObjectManager[] CreateChildManagers()
		{
			ObjectManagerCollection children = new ObjectManagerCollection();
			foreach(FieldInfo field in DocumentTable.Fields)
			{
				// Fields loaded from the table get "EanAI" as the third argument, while fields
				// that are added or pasted get null.
				children.Add(new FieldManager(field, Host, new string[] { "EanAI" }));
			}
			return children.ToArray();
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.AddField);
			commands.Add(Commands.Remove);
			commands.Add(Commands.Copy);
			commands.Add(Commands.AddDirFields);
			base.CollectCommands (commands, contextItem);
		}

		public override string GetDisplayText()
		{
			return string.Format(MultiLang.TR.Translate("BLI3fA-1978", "Table: {0}"), DocumentTable.Name); 
		}

		public override string GetIconName()
		{
			return "Табличная часть";
		}

		public override bool NameEditable
		{
			get { return true; }
		}

		public override string GetName()
		{
			return DocumentTable.Name;
		}

		public override bool SetName(string name, string oldName)
		{
			// An unchanged name returns true without validation, without a notification and
			// without a view refresh.
			if (name == oldName)
				return true;
			if (Validate("Name", name, oldName))
			{
				DocumentTable.Name = name;
				Host.NotifyChanged(this);
				UpdateView();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Проверяет корректность имени таблиц
		/// </summary>
		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			if (propertyName == "Name")
			{
				string value = newValue as string;
				// Any character other than a letter or digit is rejected, so "Table 1" fails
				// because of the space.
				if (!value.IsLettersOrDigits())
				{
					Host.ShowBallon(ObjectNode, MultiLang.TR.Translate("BLI3dg-1977", "The name must contain only letters and numbers!"));
					return false;
				}
			}
			return base.Validate(propertyName, newValue, oldValue);
		}


		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.AddField)
			{
				return AddField();
			}
			else if (command == Commands.Remove)
			{
				return Remove();
			}
			else if (command == Commands.AddDirFields)
			{
				return DirFieldsManager.AddDirFields(this);
			}
			else
			{
				return base.ExecuteCommand(command, contextItem);
			}
		}

		private bool AddField()
		{
			FieldInfo fi = new FieldInfo();
			// The new field is named by FieldManager.FindNewName over the current child nodes, and
			// its type defaults to "String".
			fi.FieldName = FieldManager.FindNewName(ObjectNode.Nodes);
			fi.FieldType = "String";
			FieldManager fieldManager = new FieldManager(fi, Host, null);
			TreeListNode newNode = Host.AddNode(fieldManager, ObjectNode);
			// The undo step is recorded as a paste after the node exists but before the field is
			// added to the table.
			Host.EnvironmentHost.TreeList.undoRedo.AddPaste(Host.EnvironmentHost, newNode); 
			DocumentTable.Fields.Add(fi);
			Host.SelectNewNode(newNode);
			return true;
		}

		/// <summary>
		/// These explicit interface members let DirFieldsManager build fields for this table.
		/// CreateFieldManager only creates a manager and does not add the field to the table or the
		/// tree.
		/// </summary>
		FieldManager IParentDirFieldsManager.CreateFieldManager()
		{
			FieldInfo fi = new FieldInfo();
			fi.FieldName = FieldManager.FindNewName(ObjectNode.Nodes);
			fi.FieldType = "String";
			FieldManager fieldManager = new FieldManager(fi, Host, null);
			return fieldManager;
		}

		FieldManager IParentDirFieldsManager.CreateFieldManager(FieldInfo fieldInfo)
		{
			FieldManager fieldManager = new FieldManager(fieldInfo, Host, null);
			return fieldManager;
		}


		/// <summary>
		/// Добавляет поле таблицы
		/// </summary>
		void IParentDirFieldsManager.AddNewFieldInfo(FieldInfo fieldInfo)
		{
			// The Contains check keeps the same FieldInfo object from being added twice.
			if(!DocumentTable.Fields.Contains(fieldInfo))
				DocumentTable.Fields.Add(fieldInfo);
		}

		TreeListNode IParentDirFieldsManager.PasteDirFieldOrField(object pasteObj)
		{
			return DirFieldsManager.PasteDirFieldOrField(this, pasteObj);
		}

		FieldInfoCollection IParentDirFieldsManager.Fields
		{
			get { return DocumentTable.Fields; }
		}


		public override TreeListNode PasteItem(object pasteObj)
		{
			// A pasted field collection is delegated to DirFieldsManager with this table as the
			// parent.
			FieldInfoCollection fis = pasteObj as FieldInfoCollection;
			if(fis != null)
			{
				return DirFieldsManager.PasteDirFields(this, fis, null);
			}

			// A single field is pasted only while the host's selected object is a FieldInfo;
			// otherwise null is returned and nothing is added.
			if(!(Host.SelectedObject is FieldInfo))
				return null;

			FieldInfo fi = pasteObj as FieldInfo;
			if (fi == null)
				return null;
			
			//Если тут уникальный fi  в этой таблице fields ставим его
			fi.FieldName = DirFieldsManager.FindNewFieldName(this, fi.FieldName);

			FieldManager fieldManager = new FieldManager(fi, Host, null);
			TreeListNode newItem = Host.AddNode(fieldManager, ObjectNode);
			DocumentTable.Fields.Add(fi);
			Host.SelectNewNode(newItem);
			return newItem;
		}

		public bool RemoveField(FieldManager om)
		{
			// The field leaves the table's collection and the tree together.
			DocumentTable.Fields.Remove(om.FieldInfo);
			Host.RemoveNode(om.ObjectNode);
			return true;
		}

		internal bool Remove()
		{
			// When the parent is a TablesManager, it removes the table from the collection as well
			// as the node; otherwise only the node goes.
			IObjectManager manager = Host.GetManager(ObjectNode.ParentNode);
			if (manager is TablesManager)
			{
				return (manager as TablesManager).RemoveTable(this);
			}
			Host.RemoveNode(ObjectNode);
			return true;
		}

		public override IDesigner GetDesigner()
		{
			string[] hideFields = HideFields;
            if (hideFields == null || hideFields.Length == 0)
				return null;
			return new DocumentTableInfoDesigner(DocumentTable, hideFields);
		}
		
	}

	/// <summary>
	/// Summary description for TablesManager.
	/// </summary>
	internal class TablesManager : DcmtObjectManager
	{
		public TablesManager(DocumentTableInfoCollection tables, DocumentTypesHost host) : base(tables, host)
		{
		}

		public override object PropertiesObject
		{
			get { return null; }
		}

		public DocumentTableInfoCollection DocumentTables 
		{
			get { return Object as DocumentTableInfoCollection; }
		}

		public override IObjectManager[] CreateChildManagers()
		{
			ObjectManagerCollection children = new ObjectManagerCollection();
			foreach(DocumentTableInfo table in DocumentTables)
			{
				children.Add(new TableManager(table, Host));
			}
			return children.ToArray();
		}

		protected override string GetAddText() 
		{ 
			return MultiLang.TR.Translate("BLLnYg-2440", "the tabular part"); 
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Add);
			// Paste is registered without an enabled flag, unlike the basement row collection.
			commands.Add(Commands.Paste);
			base.CollectCommands(commands, contextItem);
		}
		

		public override Type[] SupportedChildTypes
		{
			get	{ return new Type[] { typeof(FieldInfo), typeof(DocumentTableInfo) }; }
		}

		/// <summary>
		/// Both ExecuteCommand overloads route Add to AddTable, so the command works with or
		/// without a context item.
		/// </summary>
		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Add)
			{
				return AddTable();
			}
			else
			{
				return base.ExecuteCommand(command, contextItem);
			}
		}

		public override bool ExecuteCommand(Command command)
		{
			if (command == Commands.Add)
			{
				return AddTable();
			}
			else
			{
				return base.ExecuteCommand(command);
			}

		}

		/// <summary>
		/// Calls to AddTable() bind here and not to the overload with an optional parameter,
		/// because C# prefers a candidate that needs no defaulted arguments. The table is added to
		/// the collection before its node is created, and its IsSQLTable and index list are left as
		/// they are.
		/// </summary>
		private bool AddTable()
		{
			DocumentTableInfo dti = new DocumentTableInfo();
			dti.Name = FindNewName();
			DocumentTables.Add(dti);
			TableManager tableManager = new TableManager(dti, Host);
			TreeListNode newNode = Host.AddNode(tableManager, ObjectNode);
			Host.EnvironmentHost.TreeList.undoRedo.AddPaste(Host.EnvironmentHost, newNode);
			Host.SelectNewNode(newNode);
			return true;
		}

        /// <summary>
        /// Формирует новую табличную часть  и добавляет в список управления
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
		private TreeListNode AddTable(DocumentTableInfo table = null)
		{
			// Without a table, a new one is created with a generated name; a passed table keeps
			// its name.
			if (table == null)
			{
				table = new DocumentTableInfo();
				table.Name = FindNewName();
			}

			//Указыаем что таблица не является таблицей SQL
			table.IsSQLTable = false;

			//Отчичтаем индексы в ней, чтобы определялись автоматически
			//если это необходимо
			table.MultiColumnSearchIndexList = null;

			// After the two resets, the table is added to the collection, gets its node and undo
			// step, and is selected. The new node is returned to PasteItem.
			DocumentTables.Add(table);
			TableManager tableManager = new TableManager(table, Host);
			TreeListNode newNode = Host.AddNode(tableManager, ObjectNode);
			Host.EnvironmentHost.TreeList.undoRedo.AddPaste(Host.EnvironmentHost, newNode);
			Host.SelectNewNode(newNode);

			return newNode;
		}

		public override TreeListNode PasteItem(object obj)
		{
			if(obj is DocumentTableInfo)
			{
				DocumentTableInfo table = (DocumentTableInfo)obj;
				// A name already used by a sibling table node is replaced with a generated one.
				if (!Host.IsUniqueName(table, table.Name, "Name", ObjectNode.Nodes))
				{
					table.Name = FindNewName();
				}
				return AddTable(table);
			}

            // Objects that are not DocumentTableInfo, including fields, are not pasted here, and
            // null is returned.
            return null;
		}

		private string FindNewName()
		{
			// Counting starts at Count + 1 and rises until FindByName finds no table of that name.
			// For example, with two tables the first try is "NewTable3", then "NewTable4" if that
			// is taken.
			int i = DocumentTables.Count;
			string name;
			do
			{
				i++;

				name = string.Format(MultiLang.TR.Translate("BLJe7A-2375", "NewTable{0}"), i.ToString());
			}
			while (DocumentTables.FindByName(name) != null);

			return name;
		}
		
		public bool RemoveTable(TableManager om)
		{
			// The table leaves the collection first, and then its node is removed through the
			// host.
			DocumentTables.Remove(om.DocumentTable);
			Host.RemoveNode(om);
			return true;
		}

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLI3YA-1976", "Additional tabular parts");
		}

		public override string GetIconName()
		{
			return "Табличные части";
		}

	}
}
