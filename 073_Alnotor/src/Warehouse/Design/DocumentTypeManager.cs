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

		/// <summary>A document type's branches: its header's fields, its lines' columns, its tables and its algorithm.</summary>
		public override IObjectManager[] CreateChildManagers()
		{
			return new IObjectManager[]
			{
				new FieldsMainManager(DocumentType.Fields, Host),
				new ColumnsMainManager(DocumentType.Columns, Host),
				new TablesManager(DocumentType.Tables, Host),
				new ActionMainManager(DocumentType.Actions, Host)
			};
		}

		/// <summary>The algorithms' command that numbers their actions again.</summary>
		public static readonly Command Renumerate = new Command("Renumerate", MultiLang.TR.Translate("BLJf6A-2384", "Renumber"), "Перенумеровать", "edit", 300);

		/// <summary>The handheld being debugged runs a document of this type: its algorithm is not edited meanwhile.</summary>
		internal bool IsDebugCurrentDoc
		{
			get
			{
				Debugger debugger = Debugger.Instance;
				return debugger.Connected && debugger.DebugDocument != null && debugger.DebugDocument.DocumentTypeName == DocumentType.Name;
			}
		}
	}
}
