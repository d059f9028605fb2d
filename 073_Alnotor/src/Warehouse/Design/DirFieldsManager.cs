/*
 * Manages a folder node in a designer tree that groups field definitions under a parent fields
 * manager. Each DirFieldsManager wraps a FieldInfoCollection and keeps that collection's DirName
 * in step with the folder's name. Static helpers do several jobs: they build folder branches from
 * a flat field collection by grouping on DirName, paste or move folders and rename folders or
 * fields that clash, and rebuild the parent's flat field list from the tree (LinkFieldsInfo)
 * before name checks. Name checks gather folder, field and parameter names case-insensitively
 * through nested folders, and they can add the base field names of the enclosing document line,
 * document header or inventory schema.
 */
namespace Alnotor.Warehouse.Design
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;

	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Nodes;

	using MultiLang;

	/// <summary>
	/// Менеджер каталога полей
	/// </summary>
	internal class DirFieldsManager : ObjectManager
	{
		/// <summary>
		/// Backs NameEditable. AddDirFields sets it to true. AddFields sets it to false only when
		/// the host is a configuration-compare host.
		/// </summary>
		private bool canModify;

		/// <summary>
		/// Owner that creates field managers and holds the flat Fields list. Adding, removing and
		/// unlinking fields here update both this folder's Fields and parent.Fields.
		/// </summary>
		private IParentDirFieldsManager parent;

		public string DirName { get; set; }

		public DirFieldsManager(IParentDirFieldsManager parent, FieldInfoCollection fic, DesignHost host, string DirName, bool canModify = false)
			: base(fic, host)
		{
			this.DirName = DirName;
			this.canModify = canModify;
			this.parent = parent;

			// Stamps the folder name onto the collection itself. PasteDirFields falls back to
			// fields.DirName when no field carries a folder name.
			fic.DirName = DirName;
		}

		public FieldInfoCollection Fields
		{
			get
			{
				return Object as FieldInfoCollection;
			}
		}

		/// <summary>
		/// Scans every sibling node under this folder's parent, including this folder's own node.
		/// It compares only against managers whose exact runtime type is DirFieldsManager, using a
		/// case-insensitive current-culture comparison.
		/// </summary>
		public bool DirNameExist(string dirName)
		{
			TreeListNodes nodes = ObjectNode.ParentNode.Nodes;
			foreach (TreeListNode item in nodes)
			{
				IObjectManager manager = Host.GetManager(item);
				if (manager.GetType() == typeof(DirFieldsManager))
				{
					DirFieldsManager dfm = manager as DirFieldsManager;
					if (string.Equals(dirName, dfm.DirName, StringComparison.CurrentCultureIgnoreCase))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Refuses every command while the folder has no name, and shows a message instead of
		/// delegating to the base class.
		/// </summary>
		public override bool ExecuteCommand(Command command)
		{
			if (string.IsNullOrEmpty(DirName))
			{
				MessageBox.Show(string.Format(TR.Translate("BLJasQ-2265", "No name is set for the folder")));
				return false;
			}

			return base.ExecuteCommand(command);
		}

		public override string GetDisplayText()
		{
			return DirName;
		}

		public override string GetIconName()
		{
			return "fieldsfolder";
		}

		public override bool NameEditable
		{
			get
			{
				return canModify;
			}
		}

		public override string GetName()
		{
			return DirName;
		}

		/// <summary>
		/// Checks run in this order: an unchanged name is accepted before trimming, then the
		/// trimmed name must be non-empty and made only of letters or digits, then it is checked
		/// against sibling folders, and finally against all names under the owning fields node.
		/// Child FieldInfo entries keep their old DirName until LinkFieldsInfo or
		/// CheckMoveDirFields rewrites them from the folder name.
		/// </summary>
		public override bool SetName(string name, string oldName)
		{
			if (name == oldName)
			{
				return true;
			}
			name = name.Trim();

			if (string.IsNullOrEmpty(name))
			{
				MessageBox.Show(TR.Translate("BLJarQ-2264", "you cannot write a folder with an empty name"));
				return false;
			}
			if (!name.IsLettersOrDigits())
			{
				MessageBox.Show(TR.Translate("BLI3dg-1977", "The name must contain only letters and numbers!"));
				return false;
			}

			if (DirNameExist(name))
			{
				MessageBox.Show(string.Format(TR.Translate("BLJatg-2266", "A folder named '{0}' already exists"), name));
				return false;
			}

			// Checks the name against folder, field and parameter names under the owning fields
			// node, and against the base field names of its scope. This folder's node is passed as
			// the node to skip.
			if (!CheckUniqueDirFieldAndFieldNames(name, ObjectNode))
			{
				string msg = string.Format(TR.Translate("BLJauA-2267", "A field named '{0}' already exists"), name);
				// The specific message says whether a field, a folder or a base field clashed. It
				// replaces the generic text only when one was found.
				string errorString = GetErrorStringNotUniqueFieldName(name, ObjectNode);
				if (errorString != null)
				{
					msg = errorString;
				}
				MessageBox.Show(msg, name);
				return false;
			}

			// The name is written to both the manager and its collection so that both stay equal
			// before listeners are notified and the view is refreshed.
			DirName = name;
			Fields.DirName = DirName;
			Host.NotifyChanged(this);
			UpdateView();
			return true;
		}

		public override Type[] SupportedChildTypes
		{
			get
			{
				return new Type[] { typeof(FieldInfo) };
			}
		}

		/// <summary>
		/// Paste is listed in every case, but whether it is enabled comes from
		/// ShouldPasteCommandBeEnabled. Base commands are appended after these four.
		/// </summary>
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.AddField);
			commands.Add(Commands.Paste, ShouldPasteCommandBeEnabled());
			commands.Add(Commands.Remove);
			commands.Add(Commands.Copy);
			base.CollectCommands(commands, contextItem);
		}

		/// <summary>
		/// Only AddField and Remove are handled here. Every other command goes to the base
		/// implementation.
		/// </summary>
		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.AddField)
			{
				return AddField();
			}
			else if (command == Commands.Remove)
			{
				return RemoveDir();
			}

			return base.ExecuteCommand(command, contextItem);
		}

		/// <summary>
		/// Creates a blank field through the parent, tags it with this folder's name, attaches its
		/// node under this folder and registers it in the parent's list. When the tree is an
		/// EnvironmentTree, the new node is recorded as a paste so it can be undone.
		/// </summary>
		private bool AddField()
		{
			FieldManager fm = parent.CreateFieldManager();
			fm.FieldInfo.DirName = DirName;

			TreeListNode fieldNode = Host.AddNode(fm, ObjectNode);
			parent.AddNewFieldInfo(fm.FieldInfo);

			EnvironmentTree et = Host.TreeList as EnvironmentTree;
			if (et != null)
			{
				et.undoRedo.AddPaste(GetEnvironmentHost(), fieldNode);
			}

			if (Fields != null)
			{
				// The Contains check keeps the same FieldInfo from being listed twice in this
				// folder's collection.
				if (!Fields.Contains(fm.FieldInfo))
				{
					Fields.Add(fm.FieldInfo);
				}
			}

			EnvironmentHost eh = Host as EnvironmentHost;
			if (null != eh)
			{
				eh.SelectNewNode(fieldNode);
			}

			return true;
		}

		/// <summary>
		/// Adds an existing field definition under this folder. GetFieldNames first rebuilds the
		/// parent's flat list from the tree, and CheckFieldName renames the field with a "_N"
		/// suffix if its name is taken. The field is not added to this folder's Fields here.
		/// </summary>
		public TreeListNode AddField(FieldInfo fieldInfo)
		{
			var names = GetFieldNames(parent);
			CheckFieldName(names, fieldInfo);

			FieldManager fm = parent.CreateFieldManager(fieldInfo);
			TreeListNode fieldNode = Host.AddNode(fm, ObjectNode);
			parent.AddNewFieldInfo(fm.FieldInfo);

			EnvironmentHost eh = Host as EnvironmentHost;
			if (null != eh)
			{
				eh.SelectNewNode(fieldNode);
			}

			// The folder name is assigned after the manager and node are created, so anything that
			// reads DirName during creation still sees the incoming value.
			fieldInfo.DirName = DirName;
			return fieldNode;
		}

		/// <summary>
		/// After the base handling, the removed child's object is dropped from the parent's flat
		/// list. The cast assumes that anything found in that list is a FieldInfo.
		/// </summary>
		public override void OnChildManagerRemoved(IObjectManager om)
		{
			base.OnChildManagerRemoved(om);
			if (parent.Fields.Contains(om.Object))
			{
				parent.Fields.Remove((FieldInfo)om.Object);
			}
		}

		/// <summary>
		/// Returns null for anything other than a FieldInfo. The pasted field keeps its name if no
		/// folder or field anywhere under the parent manager already uses it; otherwise it gets a
		/// suffixed name from FindNewFieldName.
		/// </summary>
		public override DevExpress.XtraTreeList.Nodes.TreeListNode PasteItem(object obj)
		{
			FieldInfo fieldInfo = obj as FieldInfo;
			if (null == fieldInfo)
			{
				return null;
			}

			fieldInfo.FieldName = FindNewFieldName(parent as ObjectManager, fieldInfo.FieldName);
			TreeListNode node = Host.TreeList.AppendNode(new object[] { "Поле" }, this.ObjectNode);
			FieldManager fieldManager = parent.CreateFieldManager(fieldInfo);
			Fields.Add(fieldInfo);

			Host.Associate(fieldManager, node);
			fieldManager.UpdateView();
			return node;
		}

		/// <summary>
		/// Counts the direct child folders of the manager's node, which gives the position for a
		/// new folder. With two folders among the children the result is 2, so AddDirFields moves
		/// the new folder node to index 2.
		/// </summary>
		internal static int FindIndexForInsert(ObjectManager manager)
		{
			int res = 0;
			TreeListNodes nodes = manager.ObjectNode.Nodes;
			foreach (TreeListNode node in nodes)
			{
				IObjectManager n = manager.Host.GetManager(node);
				if (n != null)
				{
					if (n.GetType() == typeof(DirFieldsManager))
					{
						res++;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Starting from null, the collection adds base field names. The method returns true only
		/// when newName is in neither the tree names nor the base names.
		/// </summary>
		internal static bool CheckUniqueDirFieldAndFieldNames(string newName, TreeListNode node)
		{
			var parent = FieldManager.GetOwnerFieldsManagerNode(node);
			HashSet<string> fieldNames = CollectDirNamesAndFieldNames(parent.Nodes, null, node);
			bool res = !fieldNames.Contains(newName);

			return res;
		}

		/// <summary>
		/// Returns a message describing which kind of name clashed, or null when nothing clashed.
		/// </summary>
		internal static string GetErrorStringNotUniqueFieldName(string newFieldName, TreeListNode node)
		{
			var parent = FieldManager.GetOwnerFieldsManagerNode(node);
			string errorString = GetStringErrorNonUniqueFielName(newFieldName, parent.Nodes, node);
			return errorString;
		}

		/// <summary>
		/// Collects only the names of direct child folders, read from node tags, using a
		/// case-insensitive set.
		/// </summary>
		private static HashSet<string> CollectDirNames(ObjectManager manager)
		{
			HashSet<string> result = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
			foreach (TreeListNode node in manager.ObjectNode.Nodes)
			{
				var dirFieldsManager = node.Tag as DirFieldsManager;
				if (dirFieldsManager != null)
				{
					result.Add(dirFieldsManager.DirName);
				}
			}
			return result;
		}

		/// <summary>
		/// Recursive name set for a manager's subtree that holds folder names and FieldManager
		/// names. Unlike the public overload, it has no skip node, no parameter names and no base
		/// field names.
		/// </summary>
		private static HashSet<string> CollectDirNamesAndFieldNames(ObjectManager manager, HashSet<string> result = null)
		{
			if (result == null)
			{
				result = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
			}
			foreach (TreeListNode node in manager.ObjectNode.Nodes)
			{
				object tag = node.Tag;
				var dirFieldsManager = tag as DirFieldsManager;
				if (dirFieldsManager != null)
				{
					result.Add(dirFieldsManager.DirName);
					CollectDirNamesAndFieldNames(dirFieldsManager, result);
				}
				else
				{

					var fieldManager = tag as FieldManager;
					if (fieldManager != null)
					{
						result.Add(fieldManager.FieldInfo.FieldName);
					}
				}
			}
			return result;
		}


		/// <summary>
		/// Climbs the tree from the nodes' parent and remembers the node it came from, which tells
		/// it which branch it is in. A document type reached through the columns node uses line
		/// base names, one reached through the fields node uses header base names, and a product
		/// schema reached through product fields uses inventory base names. The first matching
		/// scope decides the result.
		/// </summary>
		private static bool FindInBaseFields(string fieldName, TreeListNodes nodes, out string errorString)
		{
			errorString = null;

			var parentNode = nodes.ParentNode;
			TreeListNode previousParentNode = null;
			while (parentNode != null)
			{
				if (parentNode.Tag is DocumentTypeManager)
				{
					if (previousParentNode.Tag is ColumnsMainManager)
					{
						bool result = BaseColumnsMainManager.GetBaseColumnsNames().Contains(fieldName, StringComparer.CurrentCultureIgnoreCase);
						if (result)
						{
							errorString = TR.Translate("BYS-iw-2589", "Can't duplicate an existing main field of the document line!");
						}
						return result;
					}
					else if (previousParentNode.Tag is FieldsManager)
					{
						bool result = BaseFieldsMainManager.GetBaseFieldNames().Contains(fieldName, StringComparer.CurrentCultureIgnoreCase);
						if (result)
						{
							errorString = TR.Translate("BYS-kg-2590", "Can't duplicate an existing main field of the document header!");
						}
						return result;
					}
				}
				else if (parentNode.Tag is ProductSchemaManager && previousParentNode.Tag is ProductFieldsManager)
				{
					bool result = ProductBaseFieldsManager.GetProductBaseFieldNames().Contains(fieldName, StringComparer.CurrentCultureIgnoreCase);
					if (result)
					{
						errorString = TR.Translate("BYS-lQ-2591", "Can't duplicate an existing main field of the inventory!");
					}
					return result;
				}
				// A document type reached through any other child does not stop the climb. The
				// search goes on toward the root and returns false if no scope matches.
				previousParentNode = parentNode;
				parentNode = parentNode.ParentNode;
			}

			return false;
		}

		/// <summary>
		/// Uses the same upward walk as FindInBaseFields, but merges the whole base name list of
		/// the first matching scope into result instead of testing one name.
		/// </summary>
		private static void AddBaseFields(HashSet<string> result, TreeListNodes nodes)
		{

			var parentNode = nodes.ParentNode;
			TreeListNode previousParentNode = null;
			while (parentNode != null)
			{
				if (parentNode.Tag is DocumentTypeManager)
				{
					if (previousParentNode.Tag is ColumnsMainManager)
					{
						result.UnionWith(BaseColumnsMainManager.GetBaseColumnsNames());
						return;
					} else if (previousParentNode.Tag is FieldsManager)
					{
						result.UnionWith(BaseFieldsMainManager.GetBaseFieldNames());
						return;
					}
				}
				else if (parentNode.Tag is ProductSchemaManager && previousParentNode.Tag is ProductFieldsManager)
				{
					result.UnionWith(ProductBaseFieldsManager.GetProductBaseFieldNames());
					return;
				}
				previousParentNode = parentNode;
				parentNode = parentNode.ParentNode;
			}
		}

		/// <summary>
		/// Case-insensitive set of folder, field and parameter names throughout nested folders.
		/// Base field names are added only by the outermost call, which is the one that starts with
		/// a null result. Recursive calls pass the shared set.
		/// </summary>
		public static HashSet<string> CollectDirNamesAndFieldNames(TreeListNodes nodes, HashSet<string> result = null, TreeListNode skipNode = null)
		{
			bool addBaseFieldNames = false;
			if (result == null)
			{
				result = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
				addBaseFieldNames = true;
			}
			foreach (TreeListNode node in nodes)
			{
				object tag = node.Tag;
				if (node == skipNode)
				{
					var skippedDirFieldsManager = tag as DirFieldsManager;
					if (skippedDirFieldsManager == null)
					{
						// A skipped node that is not a folder adds nothing to the set.
						continue;
					}
					CollectDirNamesAndFieldNames(skippedDirFieldsManager.ObjectNode.Nodes, result, skipNode);
				}
				var dirFieldsManager = tag as DirFieldsManager;
				if (dirFieldsManager != null)
				{
					result.Add(dirFieldsManager.DirName);
					CollectDirNamesAndFieldNames(dirFieldsManager.ObjectNode.Nodes, result, skipNode);
				}
				else
				{

					var fieldManager = tag as FieldManager;
					if (fieldManager != null)
					{
						result.Add(fieldManager.FieldInfo.FieldName);
					}
					else
					{
						ParameterManager pm = tag as ParameterManager;
						if (pm != null)
						{
							result.Add(pm.FieldInfo.FieldName);
						}
					}
				}
			}
			// Base names are looked up from the nodes passed to the outermost call, so the scope
			// is the one that encloses those nodes.
			if (addBaseFieldNames)
			{
				AddBaseFields(result, nodes);
			}
			return result;
		}

		/// <summary>
		/// Walks the tree like CollectDirNamesAndFieldNames, but keeps field and parameter names
		/// apart from folder names so a caller can report which kind clashed. Both sets must be
		/// passed in, because the null defaults are not replaced here.
		/// </summary>
		public static void GetStringErrorNonUniqueFieldName(TreeListNodes nodes, HashSet<string> fieldNames = null, HashSet<string> dirNames = null, TreeListNode skipNode = null)
		{
			foreach (TreeListNode node in nodes)
			{
				object tag = node.Tag;
				if (node == skipNode)
				{
					var skippedDirFieldsManager = tag as DirFieldsManager;
					if (skippedDirFieldsManager == null)
					{
						continue;
					}
					GetStringErrorNonUniqueFieldName(skippedDirFieldsManager.ObjectNode.Nodes, fieldNames, dirNames, skipNode);
				}
				var dirFieldsManager = tag as DirFieldsManager;
				if (dirFieldsManager != null)
				{
					dirNames.Add(dirFieldsManager.DirName);
					GetStringErrorNonUniqueFieldName(dirFieldsManager.ObjectNode.Nodes, fieldNames, dirNames, skipNode);
				}
				else
				{

					var fieldManager = tag as FieldManager;
					if (fieldManager != null)
					{
						fieldNames.Add(fieldManager.FieldInfo.FieldName);
					}
					else
					{
						ParameterManager pm = tag as ParameterManager;
						if (pm != null)
						{
							fieldNames.Add(pm.FieldInfo.FieldName);
						}
					}
				}
			}
		}

		/// <summary>
		/// Field names are checked before folder names, and both before base names. For example, if
		/// "Amount" is both a field and a folder, the field message is returned. Null means the
		/// name is free.
		/// </summary>
		public static string GetStringErrorNonUniqueFielName(string fieldName, TreeListNodes nodes, TreeListNode skipNode = null)
		{
			HashSet<string> fieldNames = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
			HashSet<string> dirNames = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

			GetStringErrorNonUniqueFieldName(nodes, fieldNames, dirNames, skipNode);
			if (fieldNames.Contains(fieldName))
			{
				return TR.Translate("BYS-lg-2592", "Can't duplicate an existing field!");
			}
			else if (dirNames.Contains(fieldName))
			{
				return TR.Translate("BYS-lw-2593", "Can't duplicate an existing folder name!");
			}

			string errorString;
			if (FindInBaseFields(fieldName, nodes, out errorString))
			{
				return errorString;
			}

			return null;
		}

		/// <summary>
		/// Both folder and field names in the manager's subtree block a name. The counter starts at
		/// 1 before the first test, so with no requested name the first candidate is "Fields1",
		/// even if "Fields" is free. For "Main" with "Main" and "Main!!!1" taken, the result is
		/// "Main!!!2".
		/// </summary>
		internal static string FindNewDirName(ObjectManager manager, string dirName = null)
		{
			HashSet<string> names = CollectDirNamesAndFieldNames(manager);
			if (!string.IsNullOrEmpty(dirName) && !names.Contains(dirName))
			{
				return dirName;
			}


			string name = string.IsNullOrEmpty(dirName) ? "Fields" : dirName + "!!!";
			string result;
			int i = 0;
			do
			{
				i++;
				result = name + i.ToString();
			}
			while (names.Contains(result));

			return result;
		}

		/// <summary>
		/// Unlike FindNewDirName, the unnumbered base is tried first. With nothing requested and
		/// "field" taken, the candidates go "field1", "field2", and so on. For a taken "Qty" the
		/// result is "Qty!!!" if that is free.
		/// </summary>
		internal static string FindNewFieldName(ObjectManager manager, string fieldName = null)
		{
			HashSet<string> names = CollectDirNamesAndFieldNames(manager);

			if (!string.IsNullOrEmpty(fieldName) && !names.Contains(fieldName))
			{
				return fieldName;
			}

			string name = "field";
			if (!string.IsNullOrEmpty(fieldName))
			{
				name = fieldName + "!!!";
			}

			int i = 0;
			string result = name;
			while (names.Contains(result))
			{
				result = name + (++i).ToString();
			}

			return result;
		}

		/// <summary>
		/// Добавить каталог полей
		/// </summary>
		internal static bool AddDirFields(ObjectManager manager)
		{

			// The new folder starts with an empty collection. Fields added later go into it
			// through AddField.
			FieldInfoCollection fields = new FieldInfoCollection();

			// The index is computed before the new node is appended, so only existing folders are
			// counted.
			int index = FindIndexForInsert(manager);
			string dirName = FindNewDirName(manager);
			TreeListNode dirNode = manager.Host.TreeList.AppendNode(new object[] { "DirNameПолей" }, manager.ObjectNode);
			// A folder created here is always renamable, because canModify is true.
			DirFieldsManager dfm = new DirFieldsManager(manager as IParentDirFieldsManager, fields, manager.Host, dirName, true);
			manager.Host.TreeList.SetNodeIndex(dirNode, index);

			manager.Host.Associate(dfm, dirNode);

			EnvironmentHost eh = manager.GetEnvironmentHost();
			if (eh != null)
			{
				// Recording the new node as a paste lets undo remove the folder.
				eh.TreeList.undoRedo.AddPaste(eh, dirNode);
			}
			dfm.UpdateView();
			manager.Host.NotifyChanged(dfm);
			UndoRedo.SetSelectedNode(manager.Host, dirNode);

			return true;
		}

		/// <summary>
		/// Вставка каталога полей в дерево
		/// </summary>
		internal static TreeListNode PasteDirFields(ObjectManager manager, FieldInfoCollection fields, string dirName = null)
		{
			var parent = manager as IParentDirFieldsManager;
			if (parent == null)
			{
				return null;
			}

			if (dirName == null)
			{
				dirName = fields.OfType<FieldInfo>().FirstOrDefault()?.DirName;
				if(dirName == null)
				{
					dirName = fields.DirName;
					if (dirName == null)
					{
						return null;
					}
				}
				
			}

			dirName = FindNewDirName(manager, dirName);

			// Passing true makes AddFields rename pasted fields whose names clash, using "_N"
			// suffixes, before their nodes are created.
			TreeListNode dirNode = AddFields(parent, dirName, fields, parent.Host.TreeList, manager.ObjectNode, true);

			// Pasted fields are also registered in the parent's flat list, and Contains skips any
			// that are already there.
			if (parent.Fields != null)
			{
				foreach (FieldInfo field in fields)
				{
					if (!parent.Fields.Contains(field))
					{
						parent.Fields.Add(field);
					}
				}
			}
			UndoRedo.SetSelectedNode(manager.Host, dirNode);

			return dirNode;
		}

		/// <summary>
		/// Вставка каталога полей или поля
		/// </summary>
		internal static TreeListNode PasteDirFieldOrField(ObjectManager parentManager, object pasteObj)
		{
			IParentDirFieldsManager parent = parentManager as IParentDirFieldsManager;
			var fic = pasteObj as FieldInfoCollection;
			if (fic != null)
			{	//Вставка каталога с полями
				return PasteDirFields(parentManager, fic);
			}

			var fieldInfo = pasteObj as FieldInfo;
			if (null == fieldInfo)
			{
				return null;
			}

			EnvironmentHost eth = parentManager.GetEnvironmentHost();
			fieldInfo.FieldName = FindNewFieldName(parentManager);
			var node = eth.TreeList.AppendNode(new object[] { "Поле" }, parentManager.ObjectNode);
			FieldManager fieldManager = parent.CreateFieldManager(fieldInfo);
			DesignHost host = parent.Host;
			host.Associate(fieldManager, node);
			fieldManager.UpdateView();
			return node;
		}

		/// <summary>
		/// Обновление имен полей при перетаскивании каталога
		/// </summary>
		internal static void CheckMoveDirFields(object sourceObj, IObjectManager sourceObjMngr, TreeListNode targetNode)
		{
			DirFieldsManager sourceDirFieldsMngr = sourceObjMngr as DirFieldsManager;
			if (sourceDirFieldsMngr == null)
			{
				return;
			}
			IParentDirFieldsManager target = targetNode.ParentNode.Tag as IParentDirFieldsManager;
			if (target == null)
			{
				return;
			}
			ObjectManager parentManager = target as ObjectManager;
			DesignHost host = parentManager.Host;

			sourceDirFieldsMngr.DirName = FindNewDirName(parentManager, sourceDirFieldsMngr.DirName);

			HashSet<string> fieldNames = GetFieldNames(target);

			// CollectDirFields rebuilds the folder's collection from its child nodes, so the loop
			// sees the tree's current fields.
			FieldInfoCollection fics = CollectDirFields(sourceDirFieldsMngr);

			foreach (FieldInfo field in fics)
			{
				if (!CheckFieldName(fieldNames, field))
				{
					host.UpdateView(field);
				}
				field.DirName = sourceDirFieldsMngr.DirName;
			}
		}

		/// <summary>
		/// Called before the folder node is removed. It refills this folder's collection from its
		/// FieldManager children and takes those same entries out of the parent's flat list.
		/// </summary>
		internal void LinkAndRemoveFields()
		{
			Fields.Clear();
			var parentFields = parent.Fields;
			foreach (TreeListNode node in ObjectNode.Nodes)
			{
				var fm = Host.GetManager(node) as FieldManager;
				if (fm != null)
				{
					if (fm.FieldInfo != null)
					{
						Fields.Add(fm.FieldInfo);
						if (parentFields != null)
						{
							if (parentFields.Contains(fm.FieldInfo))
							{
								parentFields.Remove(fm.FieldInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Asks for confirmation only when the folder has at least one child, and No is the default
		/// button. Children are unlinked before the node is removed.
		/// </summary>
		public bool RemoveDir()
		{
			if (ObjectNode.FirstNode != null)
			{
				string message = TR.Translate("BLJayg-2268", "You are deleting a folder that already contains fields. Continue deleting?");
				DialogResult res = MessageBox.Show(message, TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (res == DialogResult.No)
				{
					return false;
				}
			}
			LinkAndRemoveFields();
			Host.RemoveNode(ObjectNode);
			return true;
		}

		/// <summary>
		/// Removes the field from this folder's list and from the parent's list when present, then
		/// removes its node from the tree.
		/// </summary>
		public bool RemoveField(FieldManager om)
		{
			if (Fields.Contains(om.FieldInfo))
			{
				Fields.Remove(om.FieldInfo);
			}
			if (parent.Fields != null && parent.Fields.Contains(om.FieldInfo))
			{
				parent.Fields.Remove(om.FieldInfo);
			}

			Host.RemoveNode(om.ObjectNode);
			return true;
		}

		/// <summary>
		/// Returns true and reserves the name when it is free. Otherwise it appends "_" and the
		/// smallest free number, renames the field and returns false. For example, with "Qty" and
		/// "Qty_1" taken, the field becomes "Qty_2". Reserving each name keeps fields in the same
		/// batch from colliding with one another.
		/// </summary>
		private static bool CheckFieldName(HashSet<string> fieldNames, FieldInfo field)
		{
			if (!fieldNames.Contains(field.FieldName))
			{
				fieldNames.Add(field.FieldName);
				return true;
			}

			string name = field.FieldName + "_";
			int i = 1;
			while (true)
			{
				string newname = name + i.ToString();
				if (!fieldNames.Contains(newname))
				{
					field.FieldName = newname;
					fieldNames.Add(newname);
					return false;
				}
				i++;
			}
		}

		/// <summary>
		/// Rebuilds the parent's flat list from the tree before collecting names, so that list
		/// matches the current nodes. The returned set has no base field names.
		/// </summary>
		private static HashSet<string> GetFieldNames(IParentDirFieldsManager parent)
		{
			LinkFieldsInfo(parent);

			ObjectManager parentManager = parent as ObjectManager;
			HashSet<string> fieldNames = CollectDirNamesAndFieldNames(parentManager);
			return fieldNames;
		}

		/// <summary>
		/// Builds one folder node, then one child node per field in collection order. A plain
		/// ICollection is first wrapped in a new FieldInfoCollection. Name checks use a set
		/// gathered before the new folder is attached, which prevents the pasted fields from
		/// matching themselves.
		/// </summary>
		internal static TreeListNode AddFields(IParentDirFieldsManager parent, string DirName, ICollection collection, TreeList treeList, TreeListNode rootNode, bool checkUniqueFieldName = false)
		{
			FieldInfoCollection fields = collection as FieldInfoCollection;
			if (fields == null)
			{
				fields = new FieldInfoCollection(collection);
			}

			HashSet<string> fieldNames = null;
			if (checkUniqueFieldName)
			{
				fieldNames = GetFieldNames(parent);
			}

			DesignHost host = parent.Host;
			TreeListNode dirNode = treeList.AppendNode(new object[] { "DirNameЭтикетки" }, rootNode);
			DirFieldsManager dfm = new DirFieldsManager(parent, fields, host, DirName, !IsCompareConfig(host));

			host.Associate(dfm, dirNode);
			dfm.UpdateView();

			foreach (FieldInfo field in fields)
			{
				if (checkUniqueFieldName)
				{
					CheckFieldName(fieldNames, field);
				}

				TreeListNode fieldNode = treeList.AppendNode(new object[] { "Поле" }, dirNode);
				FieldManager fm = parent.CreateFieldManager(field);
				host.Associate(fm, fieldNode);
				fm.UpdateView();
			}
			return dirNode;
		}

		/// <summary>
		/// Also true for a document-types host whose EnvironmentHost is a configuration-compare
		/// host.
		/// </summary>
		private static bool IsCompareConfig(DesignHost host)
		{
			if (host is EnviropmentHostForCompareConfig)
			{
				return true;
			}
			else
			{
				var dth = host as DocumentTypesHost;
				if (dth != null)
				{
					return dth.EnvironmentHost is EnviropmentHostForCompareConfig;
				}
			}
			return false;
		}

		/// <summary>
		/// Does nothing for a null or empty collection. In normal hosts, fields are grouped by
		/// DirName, and each named group becomes a folder in key order, with fields sorted by name
		/// and no uniqueness check. Fields with no folder name become loose nodes, appended after
		/// every folder.
		/// </summary>
		internal static void BuildFieldsBranch(IParentDirFieldsManager parent, FieldInfoCollection fields, TreeList treeList, TreeListNode rootNode)
		{
			if (fields == null || fields.Count == 0)
			{
				return;
			}
			DesignHost host = parent.Host;

			List<FieldInfo> basket = new List<FieldInfo>();

			if (!IsCompareConfig(host))
			{
				var groups = fields.OfType<FieldInfo>().
					GroupBy(p => p.DirName).OrderBy(g => g.Key).
					Select(g => new { DirName = g.Key, fields = g.OrderBy(l => l.FieldName).ToList() });
				foreach (var g in groups)
				{
					if (String.IsNullOrEmpty(g.DirName))
					{
						// Only one group can have a null-or-empty key per call to GroupBy, though
						// null and "" form separate groups. If both occur, their fields are
						// collected together in the basket.
						basket.AddRange(g.fields);
					}
					else
					{
						AddFields(parent, g.DirName, g.fields, treeList, rootNode);
					}
				}
			}
			else
			{
				// In configuration-compare hosts no folders are built. Every field becomes a loose
				// node, sorted by name, whatever its DirName.
				basket = fields.OfType<FieldInfo>().OrderBy(f => f.FieldName).ToList();
			}

			foreach (FieldInfo field in basket)
			{
				TreeListNode fieldNode = treeList.AppendNode(new object[] { "Поле" }, rootNode);

				IObjectManager fm;
				// Loose entries get parameter managers when the parent also implements
				// IParametersManager, and field managers otherwise.
				if (parent is IParametersManager)
				{
					fm = (parent as IParametersManager).CreateParameterManager(field);
				}
				else
				{
					fm = parent.CreateFieldManager(field);
				}
				host.Associate(fm, fieldNode);
				fm.UpdateView();
			}
		}

		/// <summary>
		/// Writes the trimmed folder name into every child's FieldInfo and passes each one to the
		/// callback or to the collection. With a null or empty folder name, the children are
		/// neither renamed nor collected.
		/// </summary>
		internal static void LinkFieldsDirName(DesignHost host, FieldInfoCollection fields, TreeListNode rootNode, string dirName, Action<FieldInfo> addFieldInfo)
		{
			if (string.IsNullOrEmpty(dirName))
			{
				return;
			}
			dirName = dirName.Trim();
			foreach (TreeListNode child in rootNode.Nodes)
			{
				FieldInfo info = ExtractFieldInfoFromObjectManager(host.GetManager(child));
				info.DirName = dirName;
				if (addFieldInfo != null)
				{
					addFieldInfo(info);
				}
				else
				{
					fields.Add(info);
				}
			}
		}

		/// <summary>
		/// A PalletManager receives the rebuilt fields through AddDefinedField rather than by
		/// direct adds to its collection. The collection is still cleared first.
		/// </summary>
		internal static void LinkFieldsInfo(IParentDirFieldsManager parent)
		{
			ObjectManager parentManager = parent as ObjectManager;
			Action<FieldInfo> addFieldInfo = null;
			PalletManager pm = parentManager as PalletManager;
			if (pm != null)
			{
				addFieldInfo = pm.AddDefinedField;
			}
			LinkFieldsInfo(parentManager.Host, parent.Fields, parentManager.ObjectNode, addFieldInfo);
		}

		/// <summary>
		/// This is the reverse of BuildFieldsBranch. It clears the collection and refills it in
		/// tree order. Fields inside folders take the folder's name. Loose fields get a null
		/// DirName, except in configuration-compare hosts, where they keep their DirName.
		/// </summary>
		internal static void LinkFieldsInfo(DesignHost host, FieldInfoCollection collection, TreeListNode rootNode, Action<FieldInfo> addFieldInfo = null)
		{
			if (collection != null)
			{
				collection.Clear();
			}

			// Same test as IsCompareConfig, written inline.
			bool locCompareConfig = host is EnviropmentHostForCompareConfig || (host as DocumentTypesHost)?.EnvironmentHost is EnviropmentHostForCompareConfig;
			
			foreach (TreeListNode node in rootNode.Nodes)
			{
				IObjectManager child = host.GetManager(node);
				DirFieldsManager dfm = child as DirFieldsManager;
				if (dfm != null)
				{
					LinkFieldsDirName(host, collection, node, dfm.DirName, addFieldInfo);
				}
				else
				{
					var info = ExtractFieldInfoFromObjectManager(child);
					if (!locCompareConfig)
					{
						info.DirName = null;
					}
					if (addFieldInfo != null)
					{
						addFieldInfo(info);
					}
					else
					{
						collection.Add(info);
					}
				}
			}
		}

		/// <summary>
		/// Clears and refills the folder's own collection from its child nodes, skipping nodes that
		/// have no FieldInfo. It returns that same collection instance.
		/// </summary>
		public static FieldInfoCollection CollectDirFields(DirFieldsManager dfm)
		{
			dfm.Fields.Clear();
			foreach (TreeListNode node in dfm.ObjectNode.Nodes)
			{
				IObjectManager child = dfm.Host.GetManager(node);
				FieldInfo info = ExtractFieldInfoFromObjectManager(child);
				if (info != null)
				{
					dfm.Fields.Add(info);
				}
			}
			return dfm.Fields;
		}

		/// <summary>
		/// Parameter nodes hold a ParameterPropertiesWrapper, so the FieldInfo is unwrapped from
		/// it. Any other object that is not a FieldInfo yields null.
		/// </summary>
		private static FieldInfo ExtractFieldInfoFromObjectManager(IObjectManager manager)
		{
			if (manager == null || manager.Object == null)
			{
				return null;
			}

			if (manager.Object is ParameterPropertiesWrapper)
			{
				return (manager.Object as ParameterPropertiesWrapper).FieldInfo;
			}

			return manager.Object as FieldInfo;
		}
	}
}
