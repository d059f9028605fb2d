namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The manager of a document type's node in the configuration tree. Written from its callers; so far the
	/// members they call, and the rename and Remove that the other managers of the tree offer.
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

		/// <summary>Users see and edit the alias; the name is a GUID. A type without an alias (a configuration not made in the designer) shows its name, not a blank node.</summary>
		public override string GetDisplayText()
		{
			return string.IsNullOrEmpty(DocumentType.Alias) ? DocumentType.Name : DocumentType.Alias;
		}

		public override bool IsNameChanged
		{
			get { return DocumentType.Name != loadedName; }
		}

		/// <summary>The tree's editor renames the alias.</summary>
		public override bool NameEditable
		{
			get { return true; }
		}

		public override string GetName()
		{
			return DocumentType.Alias;
		}

		public override bool SetName(string name, string oldName)
		{
			if (name == oldName)
				return true;
			if (Validate("Alias", name, oldName))
			{
				DocumentType.Alias = name;
				Host.NotifyChanged(this);
				UpdateView();
				return true;
			}
			return false;
		}

		/// <summary>The type's own node offers Remove (its branches do not): the configuration is changed, and the section's collection is linked from the tree as it is saved.</summary>
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			if (contextItem == this)
				commands.Add(Commands.Remove);
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Remove && contextItem == this)
			{
				Host.RemoveNode(ObjectNode);
				Host.NotifyChanged(this);
				return true;
			}
			return base.ExecuteCommand(command, contextItem);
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
