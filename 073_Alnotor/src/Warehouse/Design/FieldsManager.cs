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
