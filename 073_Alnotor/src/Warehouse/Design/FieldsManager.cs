using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The base of the managers of a field collection under a document type or an operation (the parameters,
	/// the return values): the parent of its field and folder nodes, as ProductFieldsManager is for the
	/// products. Written from its callers; so far the members they call.
	/// </summary>
	internal abstract class FieldsManager : DcmtObjectManager, IParentDirFieldsManager
	{
		private readonly string[] hideFields;

		protected FieldsManager(FieldInfoCollection fields, DocumentTypesHost host, string[] hideFields)
			: base(fields, host)
		{
			this.hideFields = hideFields;
		}

		public FieldInfoCollection Fields
		{
			get { return Object as FieldInfoCollection; }
		}

		FieldManager IParentDirFieldsManager.CreateFieldManager()
		{
			FieldInfo fi = new FieldInfo();
			fi.FieldName = FieldManager.FindNewName(ObjectNode.Nodes);
			fi.FieldType = "String";
			return new FieldManager(fi, Host, hideFields);
		}

		FieldManager IParentDirFieldsManager.CreateFieldManager(FieldInfo fieldInfo)
		{
			return new FieldManager(fieldInfo, Host, hideFields);
		}

		void IParentDirFieldsManager.AddNewFieldInfo(FieldInfo fieldInfo)
		{
			if (!Fields.Contains(fieldInfo))
				Fields.Add(fieldInfo);
		}

		TreeListNode IParentDirFieldsManager.PasteDirFieldOrField(object pasteObj)
		{
			return DirFieldsManager.PasteDirFieldOrField(this, pasteObj);
		}

		public override IObjectManager[] CreateChildManagers()
		{
			ObjectManagerCollection children = new ObjectManagerCollection();
			foreach (FieldInfo field in Fields)
				children.Add(new FieldManager(field, Host, hideFields));
			return children.ToArray();
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.AddField);
			base.CollectCommands(commands, contextItem);
		}

		/// <summary>A new String field with a name unique under the node (the collection takes it when the tree is linked).</summary>
		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command != Commands.AddField)
				return base.ExecuteCommand(command, contextItem);
			FieldManager manager = ((IParentDirFieldsManager)this).CreateFieldManager();
			TreeListNode node = Host.AddNode(manager, ObjectNode);
			Host.EnvironmentHost.TreeList.undoRedo.AddPaste(Host.EnvironmentHost, node);
			Host.SelectNewNode(node);
			return true;
		}

		/// <summary>The field leaves the collection, then its node the tree (as a table's fields).</summary>
		public bool RemoveField(FieldManager manager)
		{
			Fields.Remove(manager.FieldInfo);
			Host.RemoveNode(manager.ObjectNode);
			return true;
		}
	}

	/// <summary>The parameters' and the return values' managers: each makes its own field nodes.</summary>
	internal interface IParametersManager
	{
		IObjectManager CreateParameterManager(FieldInfo info);
	}
}
