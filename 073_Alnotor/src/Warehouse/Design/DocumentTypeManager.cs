namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The manager of a document type's node in the configuration tree. Written from its callers; so far the
	/// members they call.
	/// </summary>
	public class DocumentTypeManager : ActivityManager
	{
		private readonly string loadedName;

		public DocumentTypeManager(DocumentType documentType, DocumentTypesHost host)
			: base(documentType, host)
		{
			loadedName = documentType.Name;
		}

		public DocumentType DocumentType
		{
			get { return (DocumentType)Object; }
		}

		/// <summary>Users see and edit the alias; the name is a GUID.</summary>
		public override string GetDisplayText()
		{
			return DocumentType.Alias;
		}

		public override bool IsNameChanged
		{
			get { return DocumentType.Name != loadedName; }
		}
	}
}
