/*
 * Builds the tree nodes for a document's tables and their fields. EnvTablesManager owns the table
 * collection, creates one EnvTableManager per table, adds, pastes and removes tables, and raises
 * TableAdded and TableRemoved; the host saves the whole collection in one call. EnvTableManager
 * creates a FieldManager per field and keeps the table's field list and its tree nodes in step on
 * add, paste and remove. Any field manager's Changed event is raised again as TableChanged. It
 * also tracks a rename since the last save through OldName and IsNameChanged, and TableValidator
 * checks the multi-column search index list against the table's fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using MultiLang;
using Alnotor.Warehouse.Plugins;

namespace Alnotor.Warehouse.Design
{
	class EnvTableManager : EnvObjectManager, IParentDirFieldsManager
	{
		public EnvTableManager(DocumentTableInfo table, EnvironmentHost host)
			: base(table, host)
		{
			// oldName starts as the name at creation and is reset to the current name after each
			// save.
			oldName = table.Name;
		}

		public DocumentTableInfo DocumentTable { get { return (Object as DocumentTableInfo); } }

		public override IObjectManager[] CreateChildManagers()
		{
			ObjectManagerCollection coll = new ObjectManagerCollection();
			foreach (FieldInfo f in DocumentTable.Fields)
			{
				// Fields loaded with the table get "EanAI" as the third argument, while added or
				// pasted fields get null.
				FieldManager fm = new FieldManager(f, Host, new[] { "EanAI" });
				fm.Changed += manager_Changed;
				coll.Add(fm);
			}
			return coll.ToArray();
		}

		private bool isNameChanged;
		public bool IsNameChanged { get { return isNameChanged; } }

		private string oldName;
		public string OldName { get { return oldName; } }

		public override Type[] SupportedChildTypes
		{
			get
			{
				return new[] { typeof(FieldInfo), typeof(FieldInfoCollection) };
			}
		}
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.AddField);
			commands.Add(Commands.Copy);
			commands.Add(Commands.Remove);
			commands.Add(Commands.EditData);
			commands.Add(Commands.AddDirFields);
			base.CollectCommands(commands, contextItem);

			// UploadItem is removed after the base adds its commands, so the table node offers no
			// upload command.
			if (commands.Contains(Commands.UploadItem))
				commands.Remove(Commands.UploadItem);
		}
		public override string GetDisplayText()
		{
			return string.Format(TR.Translate("BLI3fA-1978", "Table: {0}"), DocumentTable.Name);
		}
		public override string GetIconName()
		{
			return "Табличная часть";
		}

		public override bool NameEditable { get { return true; } }
		public override string GetName() { return DocumentTable.Name; }
		public override bool SetName(string name, string oldName)
		{
			// Equal names succeed with no validation and no change notification. Otherwise
			// Validate, which also flags the rename, must pass before NamePropertyAccessor sets
			// the name and the host and listeners are notified.
			if (name == oldName) return true;
			if (Validate("Name", name, oldName))
			{
				NamePropertyAccessor npa = new NamePropertyAccessor();
				npa.SetProperty(DocumentTable, "Name", name);
				Host.NotifyChanged(this);
				OnChanged();
				return true;
			}
			return false;
		}

		private bool ValidateMultiColumnSearchIndexList(string newMultiColumnSearchIndexList)
		{
			string errorMessage = TableValidator.ValidateMultiColumnSearchIndexList(DocumentTable, newMultiColumnSearchIndexList);
			if (!String.IsNullOrEmpty(errorMessage))
			{
				Host.ShowBallon(ObjectNode, errorMessage);
				return false;
			}
			return true;
		}

		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			// The base check runs first. Only when it passes is a changed Name recorded, or the
			// index list checked against the fields; the Name branch still returns the base
			// result.
			bool res = base.Validate(propertyName, newValue, oldValue);
			if (res && propertyName == "Name")
			{
				string newName = newValue as string;
				string oldName = oldValue as string;
				if (newName != oldName)
					isNameChanged = true;
			}
			else if (res && propertyName == "MultiColumnSearchIndexList")
			{
				return ValidateMultiColumnSearchIndexList(newValue as string);
			}
			return res;
		}

		public override void OnSaved()
		{
			// After a save the current name becomes the baseline that later renames are compared
			// with.
			base.OnSaved();
			isNameChanged = false;
			oldName = DocumentTable.Name;
		}
		private bool EditData()
		{
			// Searches the children of the server data tables node for the manager whose TableInfo
			// equals this table and runs its Edit command. True is returned whether or not one is
			// found.
			DataTablesManager dtm = (Host.FindServerDataManager(typeof(DataTablesManager)) as DataTablesManager);
			for (TreeListNode n = dtm.ObjectNode.Nodes.FirstNode; n != null; n = n.NextNode)
			{
				DataTableManager em = (Host.GetManager(n) as DataTableManager);
				if (em.TableInfo == this.DocumentTable)
				{
					em.ExecuteCommand(Commands.Edit);
					return true;
				}
			}
			return true;
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.AddField) return AddField();
			if (command == Commands.Remove) return Remove();
			if (command == Commands.EditData) return EditData();
			if (command == Commands.AddDirFields) return DirFieldsManager.AddDirFields(this);
			return base.ExecuteCommand(command, contextItem);
		}
		internal bool Remove()
		{
			// Under an EnvTablesManager the parent also removes the table from the collection;
			// otherwise only the tree node goes.
			IObjectManager parentManager = Host.GetManager(ObjectNode.ParentNode);
			if (parentManager is EnvTablesManager)
			{
				return (parentManager as EnvTablesManager).RemoveTable(this);
			}
			Host.RemoveNode(ObjectNode);
			return true;
		}

		public event EventHandler TableChanged;
		void OnTableChanged()
		{
			if (TableChanged != null)
				TableChanged(this, EventArgs.Empty);
		}


		/// <summary>
		/// A new field gets a generated name and type String. Its node is added and recorded for
		/// undo before the field joins the table's list.
		/// </summary>
		private bool AddField()
		{
			FieldInfo fi = new FieldInfo();
			fi.FieldName = FieldManager.FindNewName(ObjectNode.Nodes);
			fi.FieldType = "String";
			FieldManager fm = new FieldManager(fi, Host, null);
			fm.Changed += manager_Changed;
			TreeListNode tln = Host.AddNode(fm, ObjectNode);
			Host.TreeList.undoRedo.AddPaste(Host, tln);
			DocumentTable.Fields.Add(fi);
			Host.SelectNewNode(tln);
			OnTableChanged();
			return true;
		}

		public override TreeListNode PasteItem(object obj)
		{
			// A FieldInfoCollection is pasted as a set through DirFieldsManager.
			var fields = obj as FieldInfoCollection;
			if (fields != null)
				return DirFieldsManager.PasteDirFields(this, fields, null);

			// A single field is pasted only while the host's selected object is a field. It gets a
			// name that is new in this table, and unlike AddField no undo entry is recorded.
			if (!(Host.SelectedObject is FieldInfo)) return null;

			var dest = obj as FieldInfo;
			if (dest == null) 
				return null;

			dest.FieldName = DirFieldsManager.FindNewFieldName(this, dest.FieldName);

			FieldManager fm = new FieldManager(dest, Host, null);
			fm.Changed += manager_Changed;
			TreeListNode tln = Host.AddNode(fm, ObjectNode);
			DocumentTable.Fields.Add(dest);
			Host.SelectNewNode(tln);
			OnTableChanged();
			return tln;
		}

		public bool RemoveField(FieldManager om)
		{
			// Removes both the tree node and the table's entry, then raises TableChanged.
			Host.RemoveNode(om.ObjectNode);
			DocumentTable.Fields.Remove(om.FieldInfo);
			OnTableChanged();
			return true;
		}

		void manager_Changed(object sender, EventArgs e)
		{
			OnTableChanged();
		}

		DesignHost IParentDirFieldsManager.Host
		{
			get { return Host; }
		}

		FieldManager IParentDirFieldsManager.CreateFieldManager()
		{
			FieldInfo fi = new FieldInfo();
			fi.FieldName = FieldManager.FindNewName(ObjectNode.Nodes);
			fi.FieldType = "String";
			FieldManager fm = new FieldManager(fi, Host, null);
			fm.Changed += manager_Changed;
			return fm;
		}

		FieldManager IParentDirFieldsManager.CreateFieldManager(FieldInfo fieldInfo)
		{
			FieldManager fm = new FieldManager(fieldInfo, Host, null);
			fm.Changed += manager_Changed;
			return fm;
		}

		void IParentDirFieldsManager.AddNewFieldInfo(FieldInfo fieldInfo)
		{
			// Skips fields already in the list, so adding the same FieldInfo twice leaves one
			// entry.
			if (!DocumentTable.Fields.Contains(fieldInfo))
			{
				DocumentTable.Fields.Add(fieldInfo);
			}
		}

		TreeListNode IParentDirFieldsManager.PasteDirFieldOrField(object pasteObj)
		{
			return DirFieldsManager.PasteDirFieldOrField(this, pasteObj);
		}

		FieldInfoCollection IParentDirFieldsManager.Fields
		{
			get { return DocumentTable.Fields; }
		}
	}

	class TableValidator
	{
		/// <summary>
		/// Returns empty when every listed field exists; otherwise a message followed by the
		/// missing names joined by commas. Entries are split on commas and trimmed, and each may
		/// carry an order word after a space; only the field part is checked. For "Code, Name desc,
		/// Qty" on a table with Code and Name, the field Name is taken from "Name desc", and Qty is
		/// reported after "Field not found".
		/// </summary>
		public static string ValidateMultiColumnSearchIndexList(DocumentTableInfo DocumentTable, string newMultiColumnSearchIndexList)
		{
			var notFoundFields = new List<string>();
			if (String.IsNullOrEmpty(newMultiColumnSearchIndexList))
				return String.Empty;

			string[] parts = newMultiColumnSearchIndexList.Split(',');
			if (parts.Length == 0)
				return String.Empty;

			IEnumerable<FieldInfo> fields = DocumentTable.Fields.OfType<FieldInfo>();

			foreach (string part in parts)
			{
				string fieldAndOrder = part.Trim();
				string[] fieldAndOrderParts = fieldAndOrder.Split(' ');
				string fieldName = fieldAndOrder;
				string order = "asc";
				// An entry with no space is taken whole as the field name.
				if (fieldAndOrderParts.Length >= 2)
				{
					fieldName = fieldAndOrderParts[0];
					order = fieldAndOrderParts[1];
				}

				if (!fields.Any(f => f.FieldName == fieldName))
				{
					notFoundFields.Add(fieldName);
				}
			}

			if (notFoundFields.Count > 0)
			{
				string message = TR.Translate("BLJe_w-2378", "Field not found");
				// Two or more missing names switch to the plural message.
				if (notFoundFields.Count > 1)
					message = TR.Translate("BLJe_w-2377", "No fields found");
				return message + String.Join(",", notFoundFields.ToArray());
			}
			return String.Empty;
		}

		/// <summary>
		/// Yields at most one error, which wraps the validator's message; an empty message gives an
		/// empty collection.
		/// </summary>
		public static ConfigErrorCollection CheckTable(DocumentTableInfo table)
		{
			ConfigErrorCollection res = new ConfigErrorCollection();
			string check = ValidateMultiColumnSearchIndexList(table, table.MultiColumnSearchIndexList);
			if (String.IsNullOrEmpty(check))
				return res;
			ConfigError ce = new ConfigError(table, string.Format(TR.Translate("BN56lA-2554", "Indexes for a set of fields: {0}"), check));
			res.Add(ce);
			return res;
		}
	}

	class EnvTablesManager : EnvObjectManager
	{
		public EnvTablesManager(DocumentTableInfoCollection tables, EnvironmentHost host)
			: base(tables, host) { }

		public override object PropertiesObject
		{
			get
			{
				return null;
			}
		}

		public DocumentTableInfoCollection DocumentTables { get { return (Object as DocumentTableInfoCollection); } }

		public override IObjectManager[] CreateChildManagers()
		{
			ObjectManagerCollection coll = new ObjectManagerCollection();
			foreach (DocumentTableInfo t in DocumentTables)
			{
				coll.Add(new EnvTableManager(t, Host));
			}
			return coll.ToArray();
		}

		protected override string GetAddText()
		{
			return TR.Translate("BLJe7g-2376", "table");
		}
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Add);
			commands.Add(Commands.Paste);
			base.CollectCommands(commands, contextItem);

			if (commands.Contains(Commands.UploadItem))
				commands.Remove(Commands.UploadItem);
		}
		public override Type[] SupportedChildTypes
		{
			get
			{
				return new[] { typeof(DocumentTableInfo) };
			}
		}
		/// <summary>
		/// Both ExecuteCommand overloads handle Add the same way; success means a node was created.
		/// </summary>
		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Add)
			{
				return AddTable() != null;
			}
			return base.ExecuteCommand(command, contextItem);
		}
		public override bool ExecuteCommand(Command command)
		{
			if (command == Commands.Add)
			{
				return AddTable() != null;
			}
			return base.ExecuteCommand(command);
		}

		public override TreeListNode PasteItem(object obj)
		{
			// A pasted table keeps its name unless a sibling already uses it, in which case a
			// generated name replaces it. Any other object throws.
			if (obj is DocumentTableInfo)
			{
				DocumentTableInfo t = (DocumentTableInfo)obj;
				if (!Host.IsUniqueName(t, t.Name, "Name", ObjectNode.Nodes))
				{
					t.Name = FindNewName();
				}
				// The table is not added to DocumentTables here; AddTable does that.
				return AddTable(t);
			}
			else
				throw new InvalidOperationException("pasteObj must be DocumentTableInfo");
		}
		
		public event TableEventHandler TableAdded;
		/// <summary>
		/// With no argument, a new table with a generated name is created. The table joins the
		/// collection before its node is built; the node is recorded for undo and selected, and
		/// TableAdded fires last.
		/// </summary>
		private TreeListNode AddTable(DocumentTableInfo table = null)
		{
			if (table == null)
			{
				table = new DocumentTableInfo();
				table.Name = FindNewName();
			}
			DocumentTables.Add(table);
			EnvTableManager om = new EnvTableManager(table, Host);
			TreeListNode tln = Host.AddNode(om, ObjectNode);
			Host.TreeList.undoRedo.AddPaste(Host, tln);
			Host.SelectNewNode(tln);
			if (TableAdded != null)
				TableAdded(this, table);
			return tln;
		}

		private string FindNewName()
		{
			// Counting starts from the current table count and goes up until the name is free.
			// With 3 tables it tries NewTable4, then NewTable5 if NewTable4 is taken. The format
			// is translated, so the actual prefix depends on the translation.
			int count = DocumentTables.Count;
			string name;
			do
			{
				count++;
				name = string.Format(TR.Translate("BLJe7A-2375", "NewTable{0}"), count.ToString());
			}
			while (DocumentTables.FindByName(name) != null);
			return name;
		}

		public event TableEventHandler TableRemoved;
		public bool RemoveTable(EnvTableManager om)
		{
			// The table leaves the collection before TableRemoved fires, and its node is removed
			// afterwards.
			DocumentTables.Remove(om.DocumentTable);
			if (TableRemoved != null)
				TableRemoved(this, om.DocumentTable);
			Host.RemoveNode(om);
			return true;
		}

		public override string GetDisplayText()
		{
			return TR.Translate("BLJe6g-2374", "Table structure");
		}
		public override string GetIconName()
		{
			return "Табличные части";
		}
		public override bool Save(bool upload)
		{
			// Saves the whole table collection through the host in one call, passing this node
			// along.
			return Host.SaveTablesInfo(upload, DocumentTables, ObjectNode);
		}
	}
}
