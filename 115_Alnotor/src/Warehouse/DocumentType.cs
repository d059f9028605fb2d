/*
 * Holds the settings of one kind of warehouse document, and a collection of such settings in which
 * no name appears twice. DocumentType stores plain settings behind properties. Most of its setters
 * store the value and, only on an actual change, call an empty virtual On...Changed hook for
 * subclasses. It also derives a transliterated key (Uni) from Name and decides from that key and
 * FilePath whether the file name is the standard generated one. DocumentTypeCollection wraps
 * CollectionBase and routes inserts through OnInsert, so no instance and no case-insensitively
 * equal Name is added twice. It forbids in-place replacement and offers FindBy... filters that
 * return new collections of the same DocumentType instances.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

using Alnotor.Infrastructure;
using Alnotor.Collections;
using Alnotor.Common;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	// ----------------------------------------------------------------
	// DocumentType
	// ----------------------------------------------------------------
	[EntityType(EntityTypeCode.Class)]
	[EntityBind("Alnotor.Warehouse.DocumentType")]
	[ComVisible(true)]
	[Guid("f9ec0921-215d-4ca4-bdf5-861765180c2e")]
	[ProgId("Alnotor.Warehouse.DocumentType")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.DocumentTypeDesigner, Alnotor.ZalvaVik.Design")]
	public class DocumentType : IActivity
	{
		/// <summary>
		/// Full path of the document type's file; every assignment through FilePath recomputes
		/// isGeneratedFileName from it.
		/// </summary>
		private string 			_filePath		= null;

		[XmlSerializable(XmlSerializationType.Internal)]
		[ComVisible(false)]
		public string FilePath
		{
			get { return _filePath; }
			set
			{
				_filePath = value;
				// The check runs after the path is stored because it reads FilePath. The Name
				// setter in this class does not call it, so if Name is still empty at this moment
				// the flag becomes true and stays so until FilePath is set again or the check is
				// called.
				CheckGeneratedFileName();
			}
		}

		/// <summary>
		/// Builds the standard file name from the cached Uni key and Operation.additionExtension,
		/// e.g. key K and extension E give "K.E"; FilePath is not consulted.
		/// </summary>
		internal string GetGenFileName()
		{
			return Uni + "." + Operation.additionExtension;
		}

		/// <summary>
		/// Returns the standard name when the flag says the file follows it, otherwise only the
		/// last segment of FilePath, e.g. "dir/a.xml" gives "a.xml" when the flag is false.
		/// </summary>
		internal string GetFileName()
		{
			if (isGeneratedFileName)
				return GetGenFileName();
			else
				return Path.GetFileName(FilePath);
		}

		// Проверяет, можно ли исходя из текущего имени объекта
		// и его имени файла, получить генерируемое имя файла.
		internal void CheckGeneratedFileName()
		{
			// With no name or no path there is nothing to compare, so the object is treated as
			// using the generated name.
			if (string.IsNullOrEmpty(this.name) ||
				string.IsNullOrEmpty(this.FilePath))
			{
				this.isGeneratedFileName = true;
				return;
			}

			string gen = GetGenFileName();
			string file = Path.GetFileName(FilePath);
			// Only the last path segment is compared, ignoring case: with Uni K and extension E, a
			// path ending in "k.e" or "K.E" sets the flag, and any other file name clears it.
			this.isGeneratedFileName = gen.Equals(file, StringComparison.OrdinalIgnoreCase);
		}

        /// <summary>
        /// Starts true, so a fresh object without a path reports a generated name; GetFileName
        /// reads it and IActivity.IsGeneratedFileName exposes it.
        /// </summary>
        internal bool isGeneratedFileName = true; // Имеет ли объект стандартное наименование файла

		/// <summary>
		/// Backing field of the primary key; DocumentTypeCollection compares it ignoring case, and
		/// Uni is transliterated from it.
		/// </summary>
		private string name			= null;
		private bool   showDeclaredQuantities		= false;
		private string @alias		= null;
		/// <summary>
		/// Cache of the transliterated Name; null means not yet computed, and the Name setter
		/// resets it on every real change.
		/// </summary>
		private string _uni			= null;
		private bool   input		= false;
		private bool   output		= false;
		private string labelTypeName= null;
		private bool   manualDocumentSelection = true;
		private bool   barcodeDocumentSelection = true;
		private bool checkServerBarcodes = true;
		/// <summary>
		/// Created in the constructor with this object as owner, so it is not null after
		/// construction; the Actions property has no setter.
		/// </summary>
		private ActionCollection actions   = null;
		private bool   cyclic			= false;
		private bool fullscreen = false;
		private bool clientCreating = true;
		private bool autoCreateNewDocument = false;
		private bool autoStartNewDocumentCreation = false;
		private bool autoStartNewDocumentCreationForEmptyList = false;
		private bool autoOpenSingleDocument = false;
		private bool inaccessibleForDocumentAbsence = false; // при отсутствии документа в своей очереди
		private bool   manualExit		= false;
		/// <summary>
		/// The child collections are created together with the object and exposed only through
		/// getters, so callers fill them rather than replace them.
		/// </summary>
		private InfoStringCollection infoStrings		= new InfoStringCollection();
		private FieldInfoCollection  fields			 	= new FieldInfoCollection();
		private DocumentTableInfoCollection tables = new DocumentTableInfoCollection();
		private FieldInfoCollection columns = new FieldInfoCollection();

		private int removingDelay = 0; // Свойство оставлено для совместимости, нигде не используется

		private bool runDataExchangeOnDocumentCompleted = true; // Закрывать после рабочей ТСД требуется синхронизировать ТСД с сервером
		private string documentSelectionText = "";
		private bool _virtual = false;

		// При закрытии документа на клиенте его нужно удалить с сервера, пока не получится, аттач к документу "Удаление с сервера"
		// На логику документа влияет только наличие аттача, само свойство клиенту без разницы,
		// это лишь информация на экране, загружается автоматически в свойстве аттача.
		private bool removeAfterFinish = false;

		#region ID3: Назначить с убиранием версии из документа
		// Записать в документ сведения об изменении задания
		private bool writeChangeInfoToDocument = false;
		#endregion

		#region ID3: Запрашивать документы из Backoffice
		private bool showDocumentsFromServerInList = false; //показывать ли документы с сервера в списке
		private int refreshTimeForServerList = 0; //время последнего обновления списка документов с сервера (одновременно флаг автообновления списка)
		private bool showFinishedServerDocuments = false; //показывать ли завершенные документы с сервера
		private bool showInProcessServerDocuments = false; //показывать ли документы в процессе работы с сервера
		#endregion

		#region ID3: Инфо о складе - опросить перед выбором документа
		private bool askWarehouseBeforeDocumentSelection = false;
		#endregion

		private bool allowRemoveDocuments = true;

		/// <summary>
		/// ID3: Высота кнопки главного меню
		/// </summary>
		private Length defaultMainButtonHeight = new Length(34, LengthUnits.Pixels);
		/// <summary>
		/// Starts as an empty string, unlike ButtonColor, Visible and Enabled, which hold null when
		/// unset.
		/// </summary>
		private string itemFormat = "";

		/// <summary>
		/// ID3: Цвет кнопки в главном меню
		/// </summary>
		private string buttonColor = null;

        /// <summary>
        /// свойство "разрешать выгружать данные для документа, полученного с сервера"
        /// </summary>
        private bool allowExchangeDataForServerDocs = true;

        /// <summary>
        /// свойство "проводить выгрузку данных перед открытием документа"
        /// </summary>
        private NeedExchangeForDocumentType _needExchangeDataBeforeOpen = NeedExchangeForDocumentType.OnlyForServer;

        /// <summary>
        /// Both hold null rather than an empty string, because their setters turn "" into null.
        /// </summary>
        private string visible = null;
        private string enabled = null;

        public DocumentType()
		{
			// Field initializers cannot refer to this, so the owner-aware action collection is
			// created here.
			this.actions	 = new ActionCollection(this);
		}

		[Primary] public string Name
		{
			get { return this.name; }
			set
			{
				// Only a real change clears the Uni cache and raises the hook; assigning the same
				// string does nothing.
				if (this.name != value)
				{
					this.name = value;
					// Clearing the cache makes the next Uni read transliterate the new name;
					// isGeneratedFileName is not recomputed here.
					this._uni = null;
					this.OnNameChanged();
				}
			}
		}

		/// <summary>
		/// Empty extension point for subclasses, called after the new name is stored and the cache
		/// is cleared.
		/// </summary>
		protected virtual void OnNameChanged()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ClientCreating
		{
			get { return this.clientCreating; }
			set
			{
				if (this.clientCreating != value)
				{
					this.clientCreating = value;
					this.OnClientCreatingChanged();
				}
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool AutoCreateNewDocument
		{
			get { return this.autoCreateNewDocument; }
			// These three auto-create flags only store the value and raise no change hook.
			set { if (this.autoCreateNewDocument != value) this.autoCreateNewDocument = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool AutoStartNewDocumentCreation
		{
			get { return this.autoStartNewDocumentCreation; }
			set { if (this.autoStartNewDocumentCreation != value) this.autoStartNewDocumentCreation = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool AutoStartNewDocumentCreationForEmptyList
		{
			get { return this.autoStartNewDocumentCreationForEmptyList; }
			set { if (this.autoStartNewDocumentCreationForEmptyList != value) this.autoStartNewDocumentCreationForEmptyList = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool AutoOpenSigleDocument
		{
			get { return this.autoOpenSingleDocument; }
			set
			{
				// Unlike most setters here, this one assigns unconditionally and raises no hook.
				this.autoOpenSingleDocument = value;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool InaccessibleForDocumentAbsence
		{
			get { return this.inaccessibleForDocumentAbsence; }
			set
			{
				this.inaccessibleForDocumentAbsence = value;
			}
		}

		protected virtual void OnClientCreatingChanged()
		{
		}
		
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design"), Browsable(false)]
		public bool ShowDeclaredQuantities
		{
			get { return this.showDeclaredQuantities; }
			set
			{
				if (this.showDeclaredQuantities != value)
				{
					this.showDeclaredQuantities = value;
					this.OnShowDeclaredQuantitiesChanged();
				}
			}
		}
		
		protected virtual void OnShowDeclaredQuantitiesChanged()
		{
		}

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string Alias
		{
			get { return this.@alias; }
			set
			{
				if (this.@alias != value)
				{
					this.@alias = value;
					this.OnAliasChanged();
				}
			}
		}
		
		protected virtual void OnAliasChanged()
		{
		}

		public string Uni
		{
			get
			{
				// Computed lazily from Name; if the translit call returns null, the cache stays
				// empty and the call repeats on the next read.
				if (this._uni == null)
					this._uni = Translit.GetBestTranslit(this.Name, null);
				return this._uni;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design"), Browsable(false)]
		public bool Input
		{
			get { return this.input; }
			set
			{
				if (this.input != value)
				{
					this.input = value;
					this.OnInputChanged();
				}
			}
		}
		
		protected virtual void OnInputChanged()
		{
		}
		
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design"), Browsable(false)]
		public bool Output
		{
			get { return this.output; }
			set
			{
				if (this.output != value)
				{
					this.output = value;
					this.OnOutputChanged();
				}
			}
		}
		
		protected virtual void OnOutputChanged()
		{
		}

		[Browsable(false)]
		public string LabelTypeName
		{
			get { return this.labelTypeName; }
			set
			{
				if (this.labelTypeName != value)
				{
					this.labelTypeName = value;
					this.OnLabelTypeNameChanged();
				}
			}
		}
		
		protected virtual void OnLabelTypeNameChanged()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ManualDocumentSelection
		{
			get { return this.manualDocumentSelection; }
			set
			{
				if (this.manualDocumentSelection != value)
				{
					this.manualDocumentSelection = value;
					this.OnManualDocumentSelectionChanged();
				}
			}
		}
		
		protected virtual void OnManualDocumentSelectionChanged()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool BarcodeDocumentSelection
		{
			get { return this.barcodeDocumentSelection; }
			set
			{
				if (this.barcodeDocumentSelection != value)
				{
					this.barcodeDocumentSelection = value;
					this.OnBarcodeDocumentSelectionChanged();
				}
			}
		}

		protected virtual void OnBarcodeDocumentSelectionChanged()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool CheckServerBarcodes
		{
			get { return this.checkServerBarcodes; }
			set
			{
				if (this.checkServerBarcodes != value)
				{
					this.checkServerBarcodes = value;
				}
			}
		}

		[DefaultValue("code: new Alnotor.Warehouse.ActionCollection()")]
		[Browsable(false)]
		public ActionCollection Actions
		{
			get { return this.actions; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool Cyclic
		{
			get { return this.cyclic; }
			set
			{
				if (this.cyclic != value)
				{
					this.cyclic = value;
					this.OnCyclicChanged();
				}
			}
		}

		protected virtual void OnCyclicChanged()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool Fullscreen
		{
			get { return this.fullscreen; }
			set { this.fullscreen = value; }
		}

		/// <summary>
		/// Read-only view of the same field that Fullscreen writes; it has no setter of its own.
		/// </summary>
		public bool FullscreenValue
		{
			get { return this.fullscreen; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ManualExit
		{
			get { return this.manualExit; }
			set
			{
				if (this.manualExit != value)
				{
					this.manualExit = value;
					this.OnManualExitChanged();
				}
			}
		}

		protected virtual void OnManualExitChanged()
		{
		}

		[DefaultValue("code: new Alnotor.Warehouse.InfoStringCollection()")]
		[Browsable(false)]
		public InfoStringCollection InfoStrings
		{
			get { return this.infoStrings; }
		}

		[DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
		[Browsable(false)]
		public FieldInfoCollection Fields
		{
			get { return this.fields; }
		}

		[Browsable(false)]
		public DocumentTableInfoCollection Tables
		{
			get { return this.tables; }
		}

		[DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
		[Browsable(false)]
		public FieldInfoCollection Columns
		{
			get { return this.columns; }
		}

		[Browsable(false)]
		public int RemovingDelay
		{
			get { return this.removingDelay; }
			set { this.removingDelay = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool RunDataExchangeOnDocumentCompleted
		{
			get { return this.runDataExchangeOnDocumentCompleted; }
			set { this.runDataExchangeOnDocumentCompleted = value; }
		}
		
		public string DocumentSelectionText
		{
			get { return this.documentSelectionText; }
			set { this.documentSelectionText = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool Virtual
		{
			get { return this._virtual; }
			set { this._virtual = value; }
		}

		/// <summary>
		/// Created on first access and returned on every later call. Its settings start as the
		/// field defaults, and any change made to it is seen by every caller.
		/// </summary>
		public static DocumentType Empty
		{
			get
			{
				if (empty == null)
				{
					empty = new DocumentType();
				}
				return empty;
			}
		}

		/// <summary>
		///     Если true - при закрытии документа он удаляется с сервера
		///     Если false - встает в очередь на удаление и удаляется при появлении связи
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool RemoveAfterFinish
		{
			get { return this.removeAfterFinish; }
			set { this.removeAfterFinish = value; }
		}

		#region ID3: Назначить с убиранием версии из документа
		/// <summary>
		/// Записать в документ сведения об измении задания
		/// </summary>
		[Browsable(false)]
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool WriteChangeInfoToDocument
		{
		    get { return this.writeChangeInfoToDocument; }
		    set { this.writeChangeInfoToDocument = value; }
		}
		#endregion

		#region ID3: Запрашивать документы из Backoffice

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ShowDocumentsFromServerInList
		{
			get { return this.showDocumentsFromServerInList; }
			set { this.showDocumentsFromServerInList = value; }
		}

		public int RefreshTimeForServerList
		{
			get { return this.refreshTimeForServerList; }
			set { this.refreshTimeForServerList = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ShowFinishedServerDocuments
		{
			get { return this.showFinishedServerDocuments; }
			set { this.showFinishedServerDocuments = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ShowInProcessServerDocuments
		{
			get { return this.showInProcessServerDocuments; }
			set { this.showInProcessServerDocuments = value; }
		}

		#endregion

		#region ID3: Инфо о складе - опросить перед выбором документа

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool AskWarehouseBeforeDocumentSelection
		{
			get { return this.askWarehouseBeforeDocumentSelection; }
			set { this.askWarehouseBeforeDocumentSelection = value; }
		}

		#endregion

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool AllowRemoveDocuments
		{
			get { return this.allowRemoveDocuments; }
			set { this.allowRemoveDocuments = value; }
		}

		public Length DefaultMainButtonHeight
		{
			get { return this.defaultMainButtonHeight; }
			set { this.defaultMainButtonHeight = value; }
		}

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ItemFormat
		{
			get { return this.itemFormat; }
			set { this.itemFormat = value; }
		}

		#region Непубличное - Видимость в меню, разрешения выгрузки

		public string ButtonColor
		{
			get { return this.buttonColor; }
			set
			{
				// Empty input is stored as null, so "no colour" has one representation.
				if (string.IsNullOrEmpty(value))
					this.buttonColor = null;
				else
					this.buttonColor = value;
			}
		}

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        [Browsable(false)]
        public bool AllowExchangeDataForServerDocs
        {
            get { return this.allowExchangeDataForServerDocs; }
            set 
            {
                // чтобы не было такого, что "на сервере проводить нельзя, а локально только для серверных"
                if (value && _needExchangeDataBeforeOpen == Warehouse.NeedExchangeForDocumentType.No)
                {
                    // Example: with No stored, assigning true makes NeedExchangeDataBeforeOpen
                    // read "OnlyForServer"; assigning false leaves it untouched, and either way
                    // the flag itself is written as false.
                    _needExchangeDataBeforeOpen = Warehouse.NeedExchangeForDocumentType.OnlyForServer;
                }
                // убираем полностью это свойство
                this.allowExchangeDataForServerDocs = false; 
            }            
        }

        [Editor("Alnotor.Warehouse.Design.NeedExchangeForDocumentTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.NeedExchangeForDocumentTypeConverter, Alnotor.ZalvaVik.Design")]
        public string NeedExchangeDataBeforeOpen
        {
            // Returns the enum member name, e.g. "OnlyForServer" for the initial value.
            get { return _needExchangeDataBeforeOpen.ToString(); }
            // Parsing ignores case, so "onlyforserver" maps to OnlyForServer. An unknown name
            // throws ArgumentException and null throws ArgumentNullException; in both cases the
            // previous value stays.
            set { _needExchangeDataBeforeOpen = (NeedExchangeForDocumentType)Enum.Parse(typeof(NeedExchangeForDocumentType), value, true); }
        }

        // Видимость документа в меню, FORUM-479
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Visible
        {
            get { return this.visible; }
            set
            {
                // As with ButtonColor, an empty string is kept as null.
                if (string.IsNullOrEmpty(value))
                    this.visible = null;
                else
                    this.visible = value;
            }
        }

        // Доступность документа в меню, FORUM-479
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Enabled
        {
            get { return this.enabled; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    this.enabled = null;
                else
                    this.enabled = value;
            }
        }
        #endregion

        [Editor("Alnotor.Warehouse.Design.OperationReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string BeforeDocumentOpeningOperation { get { return beforeDocumentOpeningOperation; } set { beforeDocumentOpeningOperation = value; } }

        [Editor("Alnotor.Warehouse.Design.OperationReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string OnUploadDocumentToServer { get; set; }

        /// <summary>
        /// Plain auto-properties with no normalisation: unlike Visible and Enabled, they keep an
        /// empty string as is.
        /// </summary>
        public string FilterForSendingToDevice { get; set; }
        public string FilterForSendingFromDevice { get; set; }
		public string FilterForShowingInList { get; set; }
		public string SortingInList { get; set; }
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PlayFinishSound { get; set; } /* воспроизводить звук окончания или нет */

		public override string ToString()
		{
			 // Returns Name, which is null for a new object such as Empty.
			 return this.Name;
		}

        /// <summary>
        /// операция, выполняемая перед открытием документа
        /// </summary>
        private string beforeDocumentOpeningOperation;

        /// <summary>
        /// Explicit IActivity members, reachable only through the interface, expose the same flag
        /// and generator that GetFileName uses.
        /// </summary>
        bool IActivity.IsGeneratedFileName
        {
            get
            {
                return this.isGeneratedFileName;
            }
        }

        string IActivity.GenerateFileName()
        {
            // Returns the generated name even when isGeneratedFileName is false and the real file
            // has another name.
            return GetGenFileName();
        }

        /// <summary>
        /// Backing field of Empty; null until its first read.
        /// </summary>
        private static DocumentType empty;
	}

	// ----------------------------------------------------------------
	// DocumentTypeCollection : CollectionBase
	// ----------------------------------------------------------------
	[EntityType(EntityTypeCode.Collection)]
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.DocumentTypeCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DocumentTypeCollection : CollectionBase
	{
		public DocumentTypeCollection()
		{}

		/// <summary>
		/// Checks the type of every element before adding any, so a wrongly typed element throws
		/// with nothing added.
		/// </summary>
		public DocumentTypeCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			
			foreach (object item in collection)
				this.OnValidate(item);
			// Adding through List runs OnInsert, so repeated items or names in the source
			// collection are rejected.
			foreach (object item in collection)
				this.List.Add(item);
		}

		/// <summary>
		/// Rebuilds the collection from serialized data. It reads the "_items" array and, through
		/// reflection, stores a new ArrayList of it in CollectionBase's private list field, which
		/// bypasses OnValidate and OnInsert.
		/// </summary>
		private DocumentTypeCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			Array _items = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(String)), typeof(int));
			
			FieldInfo fieldInfo = typeof(CollectionBase).GetField("list", BindingFlags.Instance|BindingFlags.NonPublic);
			fieldInfo.SetValue(this, new ArrayList(_items));
		}

		/// <summary>
		/// Runs on adds and removes made through List; the element type is checked against
		/// DocumentType before the base validation.
		/// </summary>
		protected override void OnValidate(Object element)
		{
			CheckCollectionItemType(element, typeof(DocumentType));
			base.OnValidate(element);
		}

		/// <summary>
		/// Two checks run before the base insert: first the same instance already present, then
		/// another item whose Name matches ignoring case. Adding "Receipt" next to "RECEIPT"
		/// therefore throws ArgumentException.
		/// </summary>
		protected override void OnInsert(Int32 index, Object value)
		{
			//Check duplicates
			if ( this.List.Contains(value) )
				throw new ArgumentException(GetType().ToString() + " cannot contain dublicates.");
			
			//Check duplicates columns
			DocumentType item = value as DocumentType;
			if (this.FindByName(item.Name) != null)
				throw new ArgumentException("DocumentTypeCollection already contains element with Name = " + item.Name.ToString() + ".");
			
			base.OnInsert(index, value);
		}

		/// <summary>
		/// Any assignment through IList's indexer throws NotSupportedException. To swap an item,
		/// remove it and add the replacement, so OnInsert checks it.
		/// </summary>
		protected override void OnSet(Int32 index, Object oldValue, Object newValue)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Goes through List, so OnValidate and OnInsert run and a repeat throws; returns the index
		/// of the new item.
		/// </summary>
		public Int32 Add(DocumentType documentType)
		{
			return this.List.Add( documentType );
		}

		/// <summary>
		/// Matching uses Equals, which DocumentType does not override here, so items are compared
		/// by reference.
		/// </summary>
		public int IndexOf(DocumentType documentType)
		{
			return this.List.IndexOf( documentType );
		}

		public bool Contains(DocumentType documentType)
		{
			return this.List.Contains( documentType );
		}

		public void Remove(DocumentType documentType)
		{
			// Through CollectionBase this validates the type and throws ArgumentException when the
			// item is not present.
			this.List.Remove( documentType );
		}

		public DocumentType this[ int index ]
		{
			// An index outside 0..Count-1 throws ArgumentOutOfRangeException from the underlying
			// list.
			get { return ( List[index] as DocumentType ); }
		}

		/// <summary>
		/// Returns the first item whose Name equals the argument ignoring case, or null. OnInsert
		/// relies on it, so names are unique under that comparison.
		/// </summary>
		public DocumentType FindByName(String name)
		{
			if( this.Count == 0 ) return null;
			else
			{
				foreach(DocumentType item in this)
					if (String.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
						return item;
				return null;
			}
		}

		/// <summary>
		/// The filters below share one shape: an empty collection returns a new empty result,
		/// otherwise matching items are added to a fresh collection. The result holds the same
		/// DocumentType references, so changes made through it affect the originals.
		/// </summary>
		public DocumentTypeCollection FindByClientCreating(bool clientCreating)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach(DocumentType item in this)
					if (item.ClientCreating == clientCreating)
						result.Add( item );
				return result;
			}
		}

		public DocumentTypeCollection FindByShowDeclaredQuantities(bool showDeclaredQuantities)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach(DocumentType item in this)
					if (item.ShowDeclaredQuantities == showDeclaredQuantities)
						result.Add( item );
				return result;
			}
		}

		/// <summary>
		/// Alias is compared with ==, which is ordinal and case-sensitive, unlike the Name and Uni
		/// lookups.
		/// </summary>
		public DocumentTypeCollection FindByAlias(String alias)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach(DocumentType item in this)
					if (item.Alias == alias)
						result.Add( item );
				return result;
			}
		}

		/// <summary>
		/// Uni is compared ignoring case, and reading it fills each item's cache where empty.
		/// </summary>
		public DocumentTypeCollection FindByUni(String uni)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach (DocumentType item in this)
					if (String.Equals(item.Uni, uni, StringComparison.OrdinalIgnoreCase))
						result.Add(item);
				return result;
			}
		}

		public DocumentTypeCollection FindByInput(bool input)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach(DocumentType item in this)
					if (item.Input == input)
						result.Add( item );
				return result;
			}
		}

		public DocumentTypeCollection FindByOutput(bool output)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach(DocumentType item in this)
					if (item.Output == output)
						result.Add( item );
				return result;
			}
		}

		public DocumentTypeCollection FindByLabelTypeName(String labelTypeName)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach(DocumentType item in this)
					if (item.LabelTypeName == labelTypeName)
						result.Add( item );
				return result;
			}
		}

		public DocumentTypeCollection FindByManualDocumentSelection(bool manualDocumentSelection)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach(DocumentType item in this)
					if (item.ManualDocumentSelection == manualDocumentSelection)
						result.Add( item );
				return result;
			}
		}

		public DocumentTypeCollection FindByBarcodeDocumentSelection(bool barcodeDocumentSelection)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach(DocumentType item in this)
					if (item.BarcodeDocumentSelection == barcodeDocumentSelection)
						result.Add( item );
				return result;
			}
		}

		public DocumentTypeCollection FindByCyclic(bool cyclic)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach(DocumentType item in this)
					if (item.Cyclic == cyclic)
						result.Add( item );
				return result;
			}
		}

		public DocumentTypeCollection FindByManualExit(bool manualExit)
		{
			if( this.Count == 0 ) return new DocumentTypeCollection();
			else
			{
				DocumentTypeCollection result = new DocumentTypeCollection();
				foreach(DocumentType item in this)
					if (item.ManualExit == manualExit)
						result.Add( item );
				return result;
			}
		}

	}
}
