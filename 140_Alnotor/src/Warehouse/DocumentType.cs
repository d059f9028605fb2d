/*
 * Describes one configured kind of warehouse document: flags, texts and collections that govern
 * how such documents are listed, created, opened and processed, plus the action list that scripts
 * their handling. The schema constructor builds an instance from XML in two passes, attributes
 * first and then child nodes, with initializing set so the menu-rebuild hook stays quiet. It then
 * snapshots the actions as XML for GetOriginalActionsCopy. WriteObjectData writes back in the same
 * two-pass order. Merge copies another instance through the setters, and license status is cached
 * per instance until EmptyLicenseCache clears it.
 */
namespace Alnotor.Warehouse
{
    using System;
    using System.ComponentModel;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Alnotor.DataCollection;
    using Alnotor.DataCollection.Xml;
    using Alnotor.Parsing;
    using Alnotor.Warehouse.Compact;

    #region DocumentType

    /// <summary>
    /// Тип документа. Задает поведение системы при обработке документов этого типа.
    /// </summary>
    [EntityType(EntityTypeCode.DocumentType)]
    [EntityBind("Alnotor.Warehouse.DocumentType")]
    [Summary(
       "Тип документа. Задает поведение системы при обработке документов этого типа",
       "")]
    [System.Runtime.InteropServices.Guid("f9ec0921-215d-4ca4-bdf5-861765180c2e")]
    [Intellisense(true)]
    public class DocumentType : IXmlSelfSerializable, IActivity
    {

        #region fields

        string name;
        bool clientCreating;
        bool autoCreateNewDocument;
        bool autoStartNewDocumentCreation;
        bool autoStartNewDocumentCreationForEmptyList;
        bool autoOpenSingleDocument;
        bool inaccessibleForDocumentAbsence;
        bool showDeclaredQuantities;
        string alias;
        /// <summary>
        /// Cached transliteration of Name, filled lazily by Uni; null means it must be recomputed,
        /// and the Name setter resets it.
        /// </summary>
        string _uni;
        bool input;
        bool output;
        string labelTypeName;
        bool manualDocumentSelection;
        /// <summary>
        /// Defaults to true, so server barcodes are checked unless the configuration turns this
        /// off.
        /// </summary>
        bool checkServerBarcodes = true;
        bool barcodeDocumentSelection;
        /// <summary>
        /// XML snapshot of the action collection, taken at the end of the schema constructor;
        /// GetOriginalActionsCopy deserializes it to hand out an untouched copy.
        /// </summary>
        string _backupActionsXml;
        /// <summary>
        /// Serializer used both to take the actions snapshot and to rebuild copies from it.
        /// </summary>
        Alnotor.DataCollection.Xml.XmlSerializer _actSerializer = new Alnotor.DataCollection.Xml.XmlSerializer();
        ActionCollection actions;
        /// <summary>
        /// Optional factory; when set, the Actions getter calls it instead of DeserializeActions
        /// whenever the collection is null or empty.
        /// </summary>
        public ActionsCreate ActionsCreateCall;
        bool cyclic;
        bool manualExit;
        bool fullscreen;

        InfoStringCollection infoStrings = new InfoStringCollection();

        FieldInfoCollection fields = new FieldInfoCollection();
        DocumentTableInfoCollection tables = new DocumentTableInfoCollection();
        FieldInfoCollection columns = new FieldInfoCollection();
        int removingDelay;
        bool _virtual;
        private bool removeAfterFinish;
        /// <summary>
        /// Defaults to true; like checkServerBarcodes and allowRemoveDocuments it starts enabled,
        /// while the other flags start false.
        /// </summary>
        private bool runDataExchangeOnDocumentCompleted = true;
        private string documentSelectionText = "";
        bool writeChangeInfoToDocument;
        bool showDocumentsFromServerInList;
        int refreshTimeForServerList;
        bool showFinishedServerDocuments;
        bool showInProcessServerDocuments;
        bool askWarehouseBeforeDocumentSelection;
        bool allowRemoveDocuments = true;

        /// <summary>
        /// True only while the schema constructor runs, so that property setters called from XML
        /// loading do not trigger OnPropertyChanged's menu rebuild.
        /// </summary>
        bool initializing;
        /// <summary>
        /// Default height of the main button: 34 device-independent pixels.
        /// </summary>
        private Alnotor.CompactForms.Length defaultMainButtonHeight = new Alnotor.CompactForms.Length(34, Alnotor.CompactForms.LengthUnits.Dips);
        private string itemFormat = "";
        /// <summary>
        /// Color.Empty means no color was configured; the schema constructor can fill it from the
        /// alias prefix or from a buttonColor attribute.
        /// </summary>
        private System.Drawing.Color buttonColor = System.Drawing.Color.Empty;
        /// <summary>
        /// License cache with three states: null means not checked yet, an empty string means
        /// licensed, and any other text is the message shown for demo mode.
        /// </summary>
        private string isDemoByLicense;
        /// <summary>
        /// Holds an expression, or null when none is set; the setters turn an empty string into
        /// null.
        /// </summary>
        private string visible;
        private string enabled;
        private string beforeDocumentOpeningOperation;
        private bool allowExchangeDataForServerDocs = true;

        #endregion // fields

        #region ctor

        [Intellisense(false)]
        public DocumentType()
        {
        }

        #endregion // ctor


        /// <summary>
        /// Excluded from XML serialization, so it is never read or written by the schema
        /// constructor or WriteObjectData.
        /// </summary>
        [XmlSerializable(XmlSerializationType.None)]
        public string FilePath { get; set; }

        #region Name Property

        /// <summary>
        /// Уникальное имя типа документов.
        /// </summary>
        [LocalizedName("Name", "ru-RU")]
        [LocalizedName("Name", "")]
        [Summary("Уникальное имя типа документов.", "")]
        [Primary]
        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    // Dropping the cached transliteration makes Uni compute it again from the new
                    // name on its next read.
                    name = value;
                    _uni = null;
                    OnNameChanged();
                }
            }
        }

        protected virtual void OnNameChanged()
        {

        }

        #endregion // Name Property

        #region ClientCreating Property

        /// <summary>
        /// Признак возможности создания документов на клиенте. 
        /// Если true -  пользователь может сам заводить новые пустые документы.
        /// Если false -  документы могут быть получены только с сервера.
        /// </summary>
        [LocalizedName("ClientCreating", "ru-RU")]
        [LocalizedName("ClientCreating", "")]
        [Summary("Признак возможности создания документов на клиенте. Если true -  пользователь может сам заводить новые пустые документы. Если false -  документы могут быть получены только с сервера.", "")]
        public bool ClientCreating
        {
            get { return clientCreating; }
            set
            {
                if (clientCreating != value)
                {
                    clientCreating = value;
                    OnClientCreatingChanged();
                }
            }
        }
        ///<summary>
        /// Признак автоматического создания нового документа после завершения и вызова методов обобщения данных.
        ///</summary>
        public bool AutoCreateNewDocument
        {
            get { return autoCreateNewDocument; }
            set
            {
                if (autoCreateNewDocument != value)
                {
                    autoCreateNewDocument = value;
                }
            }
        }

        ///<summary>
        /// Признак автоматического начала создания нового документа после завершения и вызова методов обобщения данных.
        ///</summary>
        public bool AutoStartNewDocumentCreation
        {
            get { return autoStartNewDocumentCreation; }
            set
            {
                if (autoStartNewDocumentCreation != value)
                {
                    autoStartNewDocumentCreation = value;
                }
            }
        }
        ///<summary>
        /// Признак автоматического начала создания нового документа, в случае если нет ни одного историчесго, после завершения и вызова методов обобщения данных.
        ///</summary>
        public bool AutoStartNewDocumentCreationForEmptyList
        {
            get { return autoStartNewDocumentCreationForEmptyList; }
            set
            {
                if (autoStartNewDocumentCreationForEmptyList != value)
                {
                    autoStartNewDocumentCreationForEmptyList = value;
                }
            }
        }
        public bool AutoOpenSigleDocument
        {
            get { return autoOpenSingleDocument; }
            set
            {
                autoOpenSingleDocument = value;
            }
        }
        public bool InaccessibleForDocumentAbsence
        {
            get { return inaccessibleForDocumentAbsence; }
            set
            {
                inaccessibleForDocumentAbsence = value;
            }
        }

        /// <summary>
        /// Rebuilds the main menu after a displayed property changes; of the setters shown, only
        /// Alias calls it. Nothing happens during XML loading or before a main form exists.
        /// </summary>
        protected virtual void OnPropertyChanged(string strName)
        {
            if (MainApp.MainForm != null && !initializing)
            {
                // Invoke runs the rebuild on the form's UI thread and blocks the caller until it
                // finishes, so a setter called from a worker thread waits for the menu to be
                // rebuilt.
                MainApp.MainForm.Invoke(new ThreadStart(() =>
                {
                    MainApp.MainForm.CreateMainMenu();
                }));
            }
        }
        protected virtual void OnClientCreatingChanged()
        {

        }

        #endregion // ClientCreating

        #region ShowDeclaredQuantities Property

        /// <summary>
        /// Признак открытости для пользователя заявленного в документе количества товара. 
        /// true – информация о заявленном количестве доступна.
        /// false - заявленное количество не отображается.
        /// </summary>
        [LocalizedName("ShowDeclaredQuantities", "ru-RU")]
        [LocalizedName("ShowDeclaredQuantities", "")]
        [Summary("Признак открытости для пользователя заявленного в документе количества товара. true – информация о заявленном количестве доступна. false - заявленное количество не отображается.", "")]
        public bool ShowDeclaredQuantities
        {
            get { return showDeclaredQuantities; }
            set
            {
                if (showDeclaredQuantities != value)
                {
                    showDeclaredQuantities = value;
                    OnShowDeclaredQuantitiesChanged();
                }
            }
        }

        protected virtual void OnShowDeclaredQuantitiesChanged()
        {

        }

        #endregion // ShowDeclaredQuantities

        #region Alias Property

        /// <summary>
        /// Отображаемое наименование типа документов.
        /// </summary>
        [LocalizedName("Alias", "ru-RU")]
        [LocalizedName("Alias", "")]
        [Summary("Отображаемое наименование типа документов.", "")]
        public string Alias
        {
            get { return alias; }
            set
            {
                if (this.alias != value)
                {
                    this.alias = value;
                    this.OnPropertyChanged("Alias");
                }
            }
        }

        #endregion // Alias Property

        #region Uni Property

        /// <summary>
        /// Уникальное англоязычное имя.
        /// </summary>
        [LocalizedName("Uni", "ru-RU")]
        [LocalizedName("Uni", "")]
        [Summary("Уникальное англоязычное имя.", "")]
        public string Uni
        {
            // Computed on first read and cached; because the Name setter clears the cache, the
            // value always follows the current name.
            get
            {
                if (_uni == null)
                    _uni = Translit.GetBestTranslit(this.Name, null);
                return _uni;
            }
        }

        #endregion // Uni Property

        #region Input Property

        /// <summary>
        /// Признак того, что при выполнении данной операции товар прибывает на склад. Работает в сочетании со свойством 
        /// <see cref="Alnotor.Warehouse.DocumentType.Output">Output</see>. 
        /// Если оба этих свойства одновременно выставлены true или false - внутренняя операция.
        /// </summary>
        [LocalizedName("Input", "ru-RU")]
        [LocalizedName("Input", "")]
        [Summary("Признак того, что при выполнении данной операции товар прибывает на склад. Работает в сочетании со свойством <see cref=\"Alnotor.Warehouse.DocumentType.Output\">Output</see>. Если оба этих свойства одновременно выставлены true или false - внутренняя операция.", "")]
        public bool Input
        {
            get { return input; }
            set
            {
                if (input != value)
                {
                    input = value;
                    OnInputChanged();
                }
            }
        }

        protected virtual void OnInputChanged()
        {

        }

        #endregion // Input Property

        #region Output Property

        /// <summary>
        /// Признак того, что при выполнении данной операции товар покидает склад. Работает в сочетании со свойством 
        /// <see cref="Alnotor.Warehouse.DocumentType.Input">Input</see>.
        /// Если оба этих свойства одновременно выставлены true или false - внутренняя операция.
        /// </summary>
        [LocalizedName("Output", "ru-RU")]
        [LocalizedName("Output", "")]
        [Summary("Признак того, что при выполнении данной операции товар покидает склад. Работает в сочетании со свойством <see cref=\"Alnotor.Warehouse.DocumentType.Input\">Input</see>. Если оба этих свойства одновременно выставлены true или false - внутренняя операция.", "")]
        public bool Output
        {
            get { return output; }
            set
            {
                if (output != value)
                {
                    output = value;
                    OnOutputChanged();
                }
            }
        }

        protected virtual void OnOutputChanged()
        {

        }

        #endregion // Output Property

        #region LabelTypeName Property

        /// <summary>
        /// Тип этикетки, привязанной к документу.
        /// </summary>
        [LocalizedName("LabelTypeName", "ru-RU")]
        [LocalizedName("LabelTypeName", "")]
        [Summary("Тип этикетки, привязанной к документу.", "")]
        public string LabelTypeName
        {
            get { return labelTypeName; }
            set
            {
                if (labelTypeName != value)
                {
                    labelTypeName = value;
                    OnLabelTypeNameChanged();
                }
            }
        }

        protected virtual void OnLabelTypeNameChanged()
        {

        }

        #endregion // LabelTypeName Property

        #region ManualDocumentSelection Property

        /// <summary>
        /// Возможность выбора документа из списка. Если true - возможно, false - нет.
        /// </summary>
        [LocalizedName("ManualDocumentSelection", "")]
        [Summary("Возможность выбора документа из списка. Если true - возможно, false - нет.", "")]
        public bool ManualDocumentSelection
        {
            get { return manualDocumentSelection; }
            set
            {
                if (manualDocumentSelection != value)
                {
                    manualDocumentSelection = value;
                    OnManualDocumentSelectionChanged();
                }
            }
        }

        protected virtual void OnManualDocumentSelectionChanged()
        {

        }

        #endregion // ManualDocumentSelection Property

        #region BarcodeDocumentSelection Property

        /// <summary>
        /// Возможность выбора документа по штрихкоду. Если true - выбор по штрихкоду возможен, false - нет.
        /// </summary>
        [LocalizedName("BarcodeDocumentSelection", "")]
        [Summary("Возможность выбора документа по штрихкоду. Если true - выбор по штрихкоду возможен, false - нет.", "")]
        public bool BarcodeDocumentSelection
        {
            // The static switch EnableBarcodeDocumentSelection gates every instance: with it false
            // this reads false even when the stored flag is true, and Merge and WriteObjectData
            // see that gated value.
            get { return EnableBarcodeDocumentSelection && barcodeDocumentSelection; }
            set
            {
                if (barcodeDocumentSelection != value)
                {
                    barcodeDocumentSelection = value;
                    OnBarcodeDocumentSelectionChanged();
                }
            }
        }

        protected virtual void OnBarcodeDocumentSelectionChanged()
        {

        }
        #endregion // BarcodeDocumentSelection Property

        #region CheckServerBarcodes Property

        [LocalizedName("СheckServerBarcodes", "")]
        public bool CheckServerBarcodes
        {
            get { return checkServerBarcodes; }
            set
            {
                if (checkServerBarcodes != value)
                {
                    checkServerBarcodes = value;
                }
            }
        }
        #endregion // CheckServerBarcodes Property

        #region Actions Property

        /// <summary>
        /// Коллекция действий, описывающих логику обработки документа на мобильном терминале.
        /// </summary>
        [LocalizedName("Actions", "")]
        [Summary("Коллекция действий, описывающих логику обработки документа на мобильном терминале.", "")]
        [DefaultValue("code: new Alnotor.Warehouse.ActionCollection()")]
        public ActionCollection Actions
        {
            // Lazily ensures a non-null collection whose ParentDocumentType is this instance.
            get
            {
                // An empty collection is treated like a missing one, so an empty action list is
                // rebuilt on every read.
                if (actions == null || actions.Count == 0)
                {
                    if (ActionsCreateCall != null)
                    {
                        try
                        {
                            // If the factory throws, the exception is only logged and the old
                            // value stays; that value is then replaced below if it is null.
                            actions = ActionsCreateCall();
                        }
                        catch (Exception x1)
                        {
                            Log.Write("ActionsCreateCall", x1);
                        };
                    }
                    else
                        DeserializeActions();

                    // Last fallback: an empty collection owned by this type. Because it is empty,
                    // the next read goes through this rebuild path again.
                    if (actions == null)
                        actions = new ActionCollection(this);

                    actions.ParentDocumentType = this;
                }
                else
                    if (actions.ParentDocumentType == null)
                        actions.ParentDocumentType = this;
                return actions;
            }
        }
        /// <summary>
        /// Получает исходный набор действий, загружен при создании 
        /// </summary>
        /// <returns></returns>
        public ActionCollection GetOriginalActionsCopy()
        {
            // Works only after the schema constructor has stored _backupActionsXml; each call
            // returns a fresh collection re-parented to this type, so changes to it do not touch
            // Actions.
            ActionCollection copy = (ActionCollection)_actSerializer.Deserialize(_backupActionsXml);
            copy.ParentDocumentType = this;
            return copy;
        }
        private bool DeserializeActions()
        {

            return false;
        }
        #endregion // Actions Property

        #region Cyclic Property

        /// <summary>
        /// Циклическая обработка документа. 
        /// Показывает следует ли зациклить процесс, описанный <see cref="Alnotor.Warehouse.DocumentType.Actions">действиями</see>.
        /// </summary>
        [LocalizedName("Cyclic", "")]
        [Summary("Циклическая обработка документа. Показывает следует ли зациклить процесс, описанный <see cref=\"Alnotor.Warehouse.DocumentType.Actions\">действиями</see>.", "")]
        public bool Cyclic
        {
            get { return cyclic; }
            set
            {
                if (cyclic != value)
                {
                    cyclic = value;
                    OnCyclicChanged();
                }
            }
        }

        protected virtual void OnCyclicChanged()
        {

        }

        #endregion // Cyclic Property

        #region ManualExit property

        /// <summary>
        /// Показывает, возможен ли ручной выход из режима редактирования документа, через соответствующий пункт меню.
        /// </summary>
        [LocalizedName("ManualExit", "")]
        [Summary("Показывает, возможен ли ручной выход из режима редактирования документа, через соответствующий пункт меню.", "")]
        public bool ManualExit
        {
            get { return manualExit; }
            set
            {
                if (manualExit != value)
                {
                    manualExit = value;
                    OnManualExitChanged();
                }
            }
        }

        protected virtual void OnManualExitChanged()
        {

        }

        #endregion // ManualExit property

        #region Fullscreen property

        public bool Fullscreen
        {
            get { return fullscreen; }
            set
            {
                fullscreen = value;
            }
        }
        /// <summary>
        /// Read-only view of the same field that Fullscreen reads and writes.
        /// </summary>
        public bool FullscreenValue
        {
            get { return fullscreen; }
        }

        #endregion // Fullscreen property

        #region InfoStrings property

        /// <summary>
        /// Информационные строки, отображаемые на экране (например текущая палета или ячейка).
        /// </summary>
        [LocalizedName("InfoStrings", "ru-RU")]
        [LocalizedName("InfoStrings", "")]
        [Summary("Информационные строки, отображаемые на экране (например текущая палета или ячейка).", "")]
        [DefaultValue("code: new Alnotor.Warehouse.InfoStringCollection()")]
        public InfoStringCollection InfoStrings
        {
            get { return infoStrings; }
        }

        #endregion // InfoStrings property

        #region Fields property

        /// <summary>
        /// Has no setter; the schema constructor fills the private field by reflection, mapping the
        /// XML member name with a lowercased first letter to the field name.
        /// </summary>
        [LocalizedName("Fields", "ru-RU")]
        [LocalizedName("Fields", "")]
        [DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
        public FieldInfoCollection Fields
        {
            get { return fields; }
        }

        #endregion // Fields property
        #region Tables property

        public DocumentTableInfoCollection Tables
        {
            get { return tables; }
        }

        #endregion // Tables property
        #region Columns property

        [LocalizedName("Columns", "")]
        [DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
        public FieldInfoCollection Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// Like Fields, exposed without a setter and filled by reflection during XML loading.
        /// </summary>
        ErrorCollection errors = new ErrorCollection();

        /// <summary> The errors an operation of this type can add to its document (ErrorAddAction), as the configuration lists them. </summary>
        public ErrorCollection Errors
        {
            get { return errors; }
        }

        #endregion // Columns property

        #region RemovingDelay Property

        public int RemovingDelay
        {
            get { return removingDelay; }
            set
            {
                removingDelay = value;
            }
        }


        #endregion // RemovingDelay Property
        #region RunDataExchangeOnDocumentCompleted Property

        public bool RunDataExchangeOnDocumentCompleted
        {
            get { return runDataExchangeOnDocumentCompleted; }
            set
            {
                runDataExchangeOnDocumentCompleted = value;
            }
        }

        #endregion // RunDataExchangeOnDocumentCompleted Property

        #region DocumentSelectionText Property

        public string DocumentSelectionText
        {
            get { return documentSelectionText; }
            set
            {
                documentSelectionText = value;
            }
        }

        #endregion // DocumentSelectionText Property

        #region Virtual Property

        public bool Virtual
        {
            get { return _virtual; }
            set
            {
                _virtual = value;
            }
        }

        #endregion // Virtual Property

        #region RemoveAfterFinish Property

        public bool RemoveAfterFinish
        {
            get { return removeAfterFinish; }
            set
            {
                removeAfterFinish = value;
            }
        }

        #endregion // RemoveAfterFinish Property

        #region WriteChangeInfoToDocument Property

        public bool WriteChangeInfoToDocument
        {
            get { return writeChangeInfoToDocument; }
            set
            {
                writeChangeInfoToDocument = value;
            }
        }

        #endregion // WriteChangeInfoToDocument Property

        #region ShowDocumentsFromServerInList Property

        public bool ShowDocumentsFromServerInList
        {
            get { return showDocumentsFromServerInList; }
            set
            {
                showDocumentsFromServerInList = value;
            }
        }

        #endregion // ShowDocumentsFromServerInList Property

        #region RefreshTimeForServerList Property

        public int RefreshTimeForServerList
        {
            get { return refreshTimeForServerList; }
            set
            {
                refreshTimeForServerList = value;
            }
        }

        #endregion // RefreshTimeForServerList Property

        #region ShowFinishedServerDocuments Property

        public bool ShowFinishedServerDocuments
        {
            get { return showFinishedServerDocuments; }
            set
            {
                showFinishedServerDocuments = value;
            }
        }

        #endregion // ShowFinishedServerDocuments Property

        #region ShowInProcessServerDocuments Property

        public bool ShowInProcessServerDocuments
        {
            get { return showInProcessServerDocuments; }
            set
            {
                showInProcessServerDocuments = value;
            }
        }

        #endregion // ShowInProcessServerDocuments Property

        #region AskWarehouseBeforeDocumentSelection Property

        public bool AskWarehouseBeforeDocumentSelection
        {
            get { return askWarehouseBeforeDocumentSelection; }
            set
            {
                askWarehouseBeforeDocumentSelection = value;
            }
        }

        #endregion // AskWarehouseBeforeDocumentSelection Property

        #region AllowRemoveDocuments Property

        public bool AllowRemoveDocuments
        {
            get { return allowRemoveDocuments; }
            set
            {
                allowRemoveDocuments = value;
            }
        }

        #endregion // AllowRemoveDocuments Property

        #region DefaultMainButtonHeight Property

        public Alnotor.CompactForms.Length DefaultMainButtonHeight
        {
            get { return defaultMainButtonHeight; }
            set { defaultMainButtonHeight = value; }
        }

        #endregion // DefaultMainButtonHeight Property
        #region ItemFormat Property

        public string ItemFormat
        {
            get { return itemFormat; }
            set { itemFormat = value; }
        }

        #endregion // ItemFormat Property
        #region ButtonColor Property

        public System.Drawing.Color ButtonColor
        {
            get { return buttonColor; }
            set { buttonColor = value; }
        }

        #endregion // ButtonColor Property


        /// <summary>
        /// Lazily created shared default instance. Every caller of Empty gets the same object, so
        /// changes made to it are seen everywhere.
        /// </summary>
        static DocumentType empty = null;
        /// <summary>
        /// Описание стандартного типа документа
        /// </summary>
        public static DocumentType Empty
        {
            get
            {
                if (empty == null) empty = new DocumentType();
                return empty;
            }
        }

        #region IXmlSelfSerializable Members

        /// <summary>
        /// Builds the instance from an XML serialization schema. The attribute pass comes first,
        /// then the node pass, and finally the action snapshot. initializing is reset in finally,
        /// so even a failing load leaves setters able to rebuild the menu afterwards.
        /// </summary>
        [Intellisense(false)]
        public DocumentType(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            try
            {
                this.initializing = true;

                // First pass reads attribute entries only; an attribute missing from the XML
                // (null) leaves the field at its default.
                foreach (XmlSerializationSchemaEntry entry in schema.Entries)
                {
                    if (entry.TreatAsAttribute)
                    {
                        string strValue = formater.ReadAttribute(schema, entry.XmlMemberName, false);
                        if (strValue != null)
                        {
                            // The alias attribute may carry a color prefix in braces. Example:
                            // "{Red} Receipt" gives "}" at index 4, so the color text is
                            // Substring(1, 3) = "Red" and the title is the trimmed remainder
                            // "Receipt".
                            if (String.Compare(entry.XmlMemberName, "alias", true) == 0)
                            {
                                if (strValue.StartsWith("{"))
                                {
                                    int newline = strValue.IndexOf("}");
                                    if (newline != -1)
                                    {
                                        string aliasTitle = strValue.Substring(newline + 1).Trim();
                                        string strcolour = strValue.Substring(1, newline - 1);
                                        try
                                        {
                                            // If the color text does not convert, the catch falls
                                            // through to the generic assignment below, which
                                            // stores the whole string, braces included, as the
                                            // alias.
                                            this.buttonColor = (System.Drawing.Color)Convertion.Convert(strcolour, typeof(System.Drawing.Color));

                                            this.alias = aliasTitle;
                                            // Skips the generic assignment, since color and title
                                            // were already stored directly in the fields.
                                            continue;
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                            }
                            else if (String.Compare(entry.XmlMemberName, "buttonColor", true) == 0)
                            {
                                // A buttonColor attribute that fails to convert is skipped
                                // silently and leaves buttonColor at Color.Empty.
                                try
                                {
                                    this.buttonColor = (System.Drawing.Color)Convertion.Convert(strValue, typeof(System.Drawing.Color));
                                    continue;
                                }
                                catch
                                {
                                    continue;

                                }
                            }
                            // Generic path: converts the text to the member's declared type and
                            // assigns it through the property setter, so change hooks run, but
                            // initializing keeps OnPropertyChanged inert.
                            entry.BasedOn.SetValue(this, Convertion.Convert(strValue, entry.MemberType), null);
                        }
                    }
                }

                // Second pass handles child-node entries; it runs after all attributes are set.
                foreach (XmlSerializationSchemaEntry entry in schema.Entries)
                {
                    if (!entry.TreatAsAttribute)
                    {
                        // The formatter receives this instance as the owner while reading the node
                        // value.
                        object objValue = formater.ReadNode(this, schema, entry.XmlMemberName, false);
                        if (entry.BasedOn.CanWrite)
                            entry.BasedOn.SetValue(this, objValue, null);
                        else
                        {
                            // For read-only properties the value goes into the private field whose
                            // name is the member name with its first letter lowercased, for
                            // example "Columns" to "columns". If no such field exists, the value
                            // is dropped.
                            string strFieldName = Char.ToLower(entry.XmlMemberName[0]) + entry.XmlMemberName.Substring(1);
                            System.Reflection.FieldInfo fi = GetType().GetField(strFieldName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                            if (fi != null)
                                fi.SetValue(this, objValue);
                        }
                    }
                }
                // Reading Actions here guarantees a non-null collection before the snapshot on the
                // next line serializes the field directly.
                Actions.ParentActivity = this;
                _backupActionsXml = _actSerializer.Serialize(actions);
            }
            finally
            {
                this.initializing = false;
            }

        }

        /// <summary>
        /// Copies the other type's settings onto this one through the public setters, so change
        /// hooks fire and the Name setter resets the Uni cache. Actions, Errors, FilePath,
        /// BeforeDocumentOpeningOperation and AllowExchangeDataForServerDocs are left as they are.
        /// Returns false after logging if any step throws, with the properties copied up to that
        /// point kept.
        /// </summary>
        public bool Merge(DocumentType docType)
        {
            try
            {
                // Goes through the Alias setter, so outside initialization a changed alias
                // rebuilds the main menu on the UI thread.
                Alias = docType.Alias;
                NeedExchangeDataBeforeOpen = docType.NeedExchangeDataBeforeOpen;
                AllowRemoveDocuments = docType.AllowRemoveDocuments;
                AskWarehouseBeforeDocumentSelection = docType.AskWarehouseBeforeDocumentSelection;
                AutoCreateNewDocument = docType.AutoCreateNewDocument;
                AutoOpenSigleDocument = docType.AutoOpenSigleDocument;
                AutoStartNewDocumentCreation = docType.AutoStartNewDocumentCreation;
                AutoStartNewDocumentCreationForEmptyList = docType.AutoStartNewDocumentCreationForEmptyList;
                // Copies the gated getter value, so with EnableBarcodeDocumentSelection off this
                // instance stores false.
                BarcodeDocumentSelection = docType.BarcodeDocumentSelection;
                ButtonColor = docType.ButtonColor;
                CheckServerBarcodes = docType.CheckServerBarcodes;
                ClientCreating = docType.ClientCreating;
                // The collection objects are kept and refilled with the other instance's items, so
                // code holding references to Columns, Fields, InfoStrings or Tables still sees the
                // current contents.
                Columns.Clear();
                foreach(FieldInfo info in docType.Columns)
                {
                    Columns.Add(info);
                }
                Cyclic = docType.Cyclic;
                DefaultMainButtonHeight = docType.DefaultMainButtonHeight;
                DocumentSelectionText = docType.DocumentSelectionText;
                Fields.Clear();
                foreach(FieldInfo info in docType.Fields)
                {
                    Fields.Add(info);
                }
                Fullscreen = docType.Fullscreen;
                InaccessibleForDocumentAbsence = docType.InaccessibleForDocumentAbsence;
                InfoStrings.Clear();
                foreach(InfoString info in docType.InfoStrings)
                {
                    InfoStrings.Add(info);
                }
                Input = docType.Input;
                ItemFormat = docType.ItemFormat;
                LabelTypeName = docType.LabelTypeName;
                ManualDocumentSelection = docType.ManualDocumentSelection;
                ManualExit = docType.ManualExit;
                Name = docType.Name;
                Output = docType.Output;
                RefreshTimeForServerList = docType.RefreshTimeForServerList;
                RemoveAfterFinish = docType.RemoveAfterFinish;
                RemovingDelay = docType.RemovingDelay;
                RunDataExchangeOnDocumentCompleted = docType.RunDataExchangeOnDocumentCompleted;
                ShowDeclaredQuantities = docType.ShowDeclaredQuantities;
                ShowDocumentsFromServerInList = docType.ShowDocumentsFromServerInList;
                ShowFinishedServerDocuments = docType.ShowFinishedServerDocuments;
                ShowInProcessServerDocuments = docType.ShowInProcessServerDocuments;
                Tables.Clear();
                foreach (DocumentTableInfo info in docType.Tables)
                {
                    Tables.Add(info);
                }
                Virtual = docType.Virtual;
                Visible = docType.Visible;
                Enabled = docType.Enabled;
                OnUploadDocumentToServer = docType.OnUploadDocumentToServer;
                FilterForSendingFromDevice = docType.FilterForSendingFromDevice;
                FilterForShowingInList = docType.FilterForShowingInList;
                SortingInList = docType.SortingInList;
                PlayFinishSound = docType.PlayFinishSound;
                WriteChangeInfoToDocument = docType.WriteChangeInfoToDocument;
                return true;
            }
            catch(Exception ex)
            {
                Log.Write("DocumentType::Merge failed", ex);
                return false;
            }
        }


        #region AllowExchangeDataForServerDocs Property

        public bool AllowExchangeDataForServerDocs
        {
            get { return allowExchangeDataForServerDocs; }
            set
            {
                allowExchangeDataForServerDocs = value;
            }
        }

        #endregion // AllowExchangeDataForServerDocs Property

        #region NeedExchangeDataBeforeOpen Property

        public NeedExchangeForDocumentType NeedExchangeDataBeforeOpen { get; set; }

        #endregion // NeedExchangeDataBeforeOpen Property

        /// <summary>
        /// Writes every entry through its getter in two passes, attributes first, then child nodes,
        /// matching the order the schema constructor reads. Alias is written as stored, without the
        /// brace color prefix.
        /// </summary>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            foreach (XmlSerializationSchemaEntry entry in schema.Entries)
            {
                if (entry.TreatAsAttribute)
                {
                    formater.WriteAttribute(schema, entry.XmlMemberName, entry.BasedOn.GetValue(this, null), false);
                }
            }
            foreach (XmlSerializationSchemaEntry entry in schema.Entries)
            {
                if (!entry.TreatAsAttribute)
                {
                    object objValue = entry.BasedOn.GetValue(this, null);
                    // The last argument is true only when the value is non-null and its runtime
                    // type differs from the member's declared type.
                    formater.WriteNode(schema, entry.XmlMemberName, objValue, objValue != null && objValue.GetType() != entry.MemberType);
                }
            }
        }
        #endregion
        #region Res Property

        /// <summary>
        /// True when the license check returns a non-empty message; an empty or null result counts
        /// as licensed.
        /// </summary>
        public bool IsDemoByLicense
        {
            get
            {
                return !string.IsNullOrEmpty(GetIsNotLicenseWithMessage());
            }
        }
        /// <summary>
        /// Returns the demo-mode message, or an empty string when the type is licensed. It checks
        /// the shared static message first, then the per-instance cache, and only then asks
        /// MainApp, caching the answer in isDemoByLicense.
        /// </summary>
        internal string GetIsNotLicenseWithMessage()
        {
            try
            {
                // A non-empty shared message overrides every instance's own status.
                if (!string.IsNullOrEmpty(commonIsDemoByLicense))
                    return commonIsDemoByLicense;
                if (isDemoByLicense != null)
                    return isDemoByLicense;

                // Virtual types that MainApp says need no license are cached as licensed without
                // calling CheckLicense.
                if (Virtual && !MainApp.IsVirtualDocNeedLicense(this.Name))
                {
                    this.isDemoByLicense = "";
                    return this.isDemoByLicense;
                }

                // If CheckLicense returns null, the cache stays null and the check is repeated on
                // the next call.
                this.isDemoByLicense = MainApp.CheckLicense(this.Name, Virtual);
                return this.isDemoByLicense;
            }
            catch(Exception ex)
            {
                // On failure the exception message is cached as the demo reason, or a localized
                // demo text if the message is empty, so the type then reads as demo until the
                // cache is cleared.
                if (!string.IsNullOrEmpty(ex.Message))
                    isDemoByLicense = ex.Message;
                else
                    isDemoByLicense = LR.Get("The device is in DEMO mode!");
                return isDemoByLicense;
            }


        }

        /// <summary>
        /// Clears only this instance's cache; EmptyLicenseCache also clears the shared message for
        /// all types.
        /// </summary>
        public void CleanLicenseStatus()
        {
            isDemoByLicense = null;
        }

        #endregion // Res Property

        /// <summary>
        /// Выражение
        /// </summary>
        public string Visible
        {
            get { return visible; }
            set
            {
                // Empty input is stored as null so that later checks for an expression only need a
                // null-or-empty test.
                if (string.IsNullOrEmpty(value))
                {
                    visible = null;
                }
                else
                    visible = value;
            }
        }




        public string Enabled
        {
            get { return enabled; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    enabled = null;
                }
                else
                    enabled = value;
            }
        }





        /// <summary>
        /// Evaluates the Enabled expression. With no expression the type is enabled. The expression
        /// sees this document type as the variable "Item" in a temporary session built on the
        /// active one. Only a boolean false result disables it; any other result, or an evaluation
        /// error, which is logged with the Ignore type, keeps it enabled.
        /// </summary>
        internal bool CalcEnabledValue()
        {
            if (string.IsNullOrEmpty(enabled))
                return true;
            try
            {
                ActionSessionTemp torigin = new ActionSessionTemp(ActionSession.ActiveSession, new string[] { "Item" });

                torigin.SetVariableValue("Item", this);

                var v = SessionHelper.FindTemplateValue(this.Enabled, true, torigin);

                if ((v is bool) && ((bool)v == false))
                    return false;

                return true;
            }
            catch (Exception)
            {
                Log.Write(string.Format(LR.GetLog("Could not evaluate expression '{0}' for document type '{1}'"), this.enabled, this.Name), Log.LogType.Ignore);
                return true;
            }
        }

        /// <summary>
        /// Static switch shared by all instances; BarcodeDocumentSelection returns false for every
        /// type while it is off.
        /// </summary>
        private static bool enableBarcodeDocumentSelection = true;
        public static bool EnableBarcodeDocumentSelection
        {
            get { return enableBarcodeDocumentSelection; }
            set { enableBarcodeDocumentSelection = value; }
        }

        #region BeforeDocumentOpeningOperation Property

        public string BeforeDocumentOpeningOperation
        {
            get { return beforeDocumentOpeningOperation; }
            set
            {
                beforeDocumentOpeningOperation = value;
            }
        }

        #endregion // BeforeDocumentOpeningOperation Property

        /// <summary>
        /// Операция запускаемая при завершении документа и при передаче на сервер.
        /// </summary>
        public string OnUploadDocumentToServer { get; set; }

        /// <summary>
        /// Операция запускаемая при завершении документа и при передаче на сервер.
        /// </summary>
        [XmlSerializable(XmlSerializationType.None)]
        public Operation OnUploadDocumentToServerOperation
        {
            // Looks the operation up by name in the global operation list on every read; an empty
            // name gives null without a lookup. It is excluded from serialization, and only the
            // name is stored.
            get
            {
                if (string.IsNullOrEmpty(OnUploadDocumentToServer))
                    return null;
                return Alnotor.Warehouse.Environment.Operations.FindByName(OnUploadDocumentToServer);
            }
        }
        public string FilterForSendingFromDevice { get; set; }
        public string FilterForShowingInList { get; set; }
        public string SortingInList { get; set; }
		/// <summary>
		/// Проигрывать ли звук после закрытия документа.
		/// </summary>
		public bool PlayFinishSound { get; set; }

        /// <summary>
        /// Resets the shared license message and every registered document type's cache, so each
        /// type is checked again on its next GetIsNotLicenseWithMessage call.
        /// </summary>
        public static void EmptyLicenseCache()
        {
            commonIsDemoByLicense = null;
            foreach (DocumentType item in Alnotor.Warehouse.Environment.DocumentTypes)
            {
                item.CleanLicenseStatus();
            }
        }
        /// <summary>
        /// Shared license message; when non-empty it is returned for every type before its own
        /// cache is consulted.
        /// </summary>
        private static string commonIsDemoByLicense = null;
        /// <summary>
        /// Ignores the workflow argument and returns this type's Actions, which the getter ensures
        /// is non-null.
        /// </summary>
        ActionCollection IActivity.GetActionsForActivity(Alnotor.Warehouse.Compact.IActionWorkflow wf)
        {
            return Actions;
        }
    }
    #endregion // DocumentType
}
