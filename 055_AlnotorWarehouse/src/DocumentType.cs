using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Common.API;
using Alnotor.Warehouse.Helpers;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Тип документа. Задает поведение системы при обработке документов этого типа
    /// </summary>
    [EntityType(EntityTypeCode.Entity), EntityBind("Alnotor.Warehouse.DocumentType")]
    [Summary("Тип документа. Задает поведение системы при обработке документов этого типа")]
    [ProgId("Alnotor.Warehouse.DocumentType"), Guid("f9ec0921-215d-4ca4-bdf5-861765180c2e")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.DocumentTypeDesigner, Alnotor.ZalvaVik.Design")] // joined from 115's copy: the designer's property grid takes this class's designer from it
    public class DocumentType : IActivity, IXmlSerializableNotify
    {
        private string name;
        private bool clientCreating;
        private bool autoCreateNewDocument;
        private bool autoStartNewDocumentCreation;
        private bool autoStartNewDocumentCreationForEmptyList;
        private bool autoOpenSingleDocument;
        private bool inaccessibleForDocumentAbsence;
        private bool showDeclaredQuantities;
        private string alias;
        private string _uni;
        private bool input;
        private bool output;
        private string labelTypeName;
        private bool manualDocumentSelection;
        private bool barcodeDocumentSelection;
        private bool cyclic;
        private bool manualExit;
        private bool fullscreen;
        private FieldInfoCollection allFields;
        private FieldInfoCollection defaultFields;
        private FieldInfoCollection allColumns;
        private FieldInfoCollection defaultColumns;
        private int removingDelay;
        private bool _virtual;
        private bool removeAfterFinish;
        private bool writeChangeInfoToDocument;
        private int refreshTimeForServerList;
        private bool showDocumentsFromServerInList;
        private bool showFinishedServerDocuments;
        private bool showInProcessServerDocuments;
        private bool askWarehouseBeforeDocumentSelection;
        private string buttonColor;
        private string visible;
        private string enabled;
        private string beforeDocumentOpeningOperation;
        private ActionCollection actions = new ActionCollection();
        private InfoStringCollection infoStrings = new InfoStringCollection();
        private FieldInfoCollection fields = new FieldInfoCollection();
        private DocumentTableInfoCollection tables = new DocumentTableInfoCollection();
        private FieldInfoCollection columns = new FieldInfoCollection();
        private bool runDataExchangeOnDocumentCompleted = true;
        private string documentSelectionText = "";
        private bool allowRemoveDocuments = true;
        private Length defaultMainButtonHeight = new Length(34, LengthUnits.Pixels);
        private string itemFormat = "";
        private bool allowExchangeDataForServerDocs = true;

        /// <summary>
        /// Клиентский конструктор
        /// </summary>
        public DocumentType()
        {
            // Both collections point their parent at this type at construction; deserialization
            // replaces the collections, so Deserialized re-links them.
            fields.SetParent(this);
            columns.SetParent(this);
        }

        /// <summary>
        /// Defaults to true, unlike the other flags, which start false.
        /// </summary>
        bool checkServerBarcodes = true;

        /// <summary>
        /// The first letter in this literal may not be a Latin C, so lookups by the plain English
        /// spelling might not match this name.
        /// </summary>
        [LocalizedName("Сheck" + "ServerBarcodes")]
        public bool CheckServerBarcodes
        {
            get { return checkServerBarcodes; }
            set 
            {
                // Only the field is set here; no change handler exists for this property.
                if (checkServerBarcodes != value)
                {
                    checkServerBarcodes = value;
                    
                }
            }
        }

        #region Attributes of XML

        /// <summary>
        /// Наименование типа.
        /// </summary>
        [LocalizedName("Name", "ru-RU")]
        [LocalizedName("Name")]
        [Summary("Уникальное имя типа документов.")]
        [Primary]
        public string Name
        {
            get { return name; }
            set
            {
                // A rename clears the cached Uni so the next read re-derives it from the new name.
                if (name != value)
                {
                    name = value;
                    // Without this reset Uni would keep the transliteration of the previous name.
                    _uni = null;
                    OnNameChanged();
                }
            }
        }

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.Name">Name</see>.
        /// </summary>
        protected virtual void OnNameChanged() { }

 /// <summary>
 /// Not written to XML; it is computed from Name each time it is read.
 /// </summary>
 [XmlSerializable(XmlSerializationType.None)]
        public string DisplayName
        {
            get
            {
                // The resource key is "Document." plus the type name, e.g. "Document.Приход" for a
                // type named "Приход".
                string key = "Document." + name;
                string text = LR.Get(key, "DisplayNames", (CultureInfo)null);
                // The lookup is treated as a miss when it returns the key itself; the raw name is
                // shown then.
                if (text == key)
                    return name;
                return text;
            }
            // The setter is empty, so assigned values are ignored and the getter always resolves
            // through the resources.
            set {}
        }

        [XmlSerializable(XmlSerializationType.None)]
        [ApiNonSerializable]
        public string FilePath { get; set; }

        /// <summary>
        /// The file name is built from Uni, so renaming the type also changes the file it maps to.
        /// </summary>
        public string GenerateFileName()
        {
            return Uni + ".mslx";
        }

        /// <summary>
        /// Клиентское создание документов
        /// </summary>
        [LocalizedName("ClientCreating", "ru-RU")]
        [LocalizedName("ClientCreating")]
        [Summary("Признак возможности создания документов на клиенте. Если true -  пользователь может сам заводить новые пустые документы. Если false -  документы могут быть получены только с сервера.")]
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

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.ClientCreating">ClientCreating</see>.
        /// </summary>
        protected virtual void OnClientCreatingChanged() { }

        /// <summary>
        /// Признак того, что при старте программы необходимо
        /// автоматически создать новые пустые документы этого типа
        /// </summary>
        public bool AutoCreateNewDocument
        {
            get { return autoCreateNewDocument; }
            set
            {
                if (autoCreateNewDocument != value)
                {
                    // No change handler is raised for this property, unlike Name or
                    // ClientCreating.
                    autoCreateNewDocument = value;
                }
            }
        }

        /// <summary>
        /// Признак того, что при обработке действия по обработке отсутствующего документа
        /// необходимо открыть любой подходящий серверный документ режима выбора, если их много
        /// или открыть его, если он один без вывода окна выбора документов
        /// </summary>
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



        /// <summary>
        /// Признак того, что при выводе списка серверных документов
        /// необходимо автоматически инициировать генерацию пустого документа
        /// </summary>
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
        
        /// <summary>
        /// Признак того, что в режиме выбора документов из серверных если есть только один подходящий
        /// необходимо сразу его открыть без вывода окна с выбором документа
        /// </summary>
        public bool AutoOpenSigleDocument
        {
            get { return autoOpenSingleDocument; }
            // The property name is spelled "Sigle"; serialized settings and callers bind to that
            // spelling.
            set {  autoOpenSingleDocument = value; }
        }

        public bool InaccessibleForDocumentAbsence
        {
            get { return inaccessibleForDocumentAbsence; }
            set { inaccessibleForDocumentAbsence = value; }
        }

        /// <summary>
        /// Информация об открытости для пользователя заявленного в документе количества товара.
        /// </summary>
        [LocalizedName("ShowDeclaredQuantities", "ru-RU")]
        [LocalizedName("ShowDeclaredQuantities")]
        [Summary("Признак открытости для пользователя заявленного в документе количества товара. true – информация о заявленном количестве доступна. false - заявленное количество не отображается.")]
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

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.ShowDeclaredQuantities">ShowDeclaredQuantities</see>.
        /// </summary>
        protected virtual void OnShowDeclaredQuantitiesChanged() { }

        /// <summary>
        /// Отображаемое наименование типа.
        /// </summary>
        [LocalizedName("Alias", "ru-RU")]
        [LocalizedName("Alias")]
        [Summary("Отображаемое наименование типа документов.")]
        public string Alias
        {
            get { return alias; }
            set
            {
                if (alias != value)
                {
                    alias = value;
                    OnAliasChanged();
                }
            }
        }

        /// <summary>
        /// Уникальное англоязычное имя.
        /// </summary>
        [LocalizedName("Uni", "ru-RU")]
        [LocalizedName("Uni")]
        [Summary("Уникальное англоязычное имя.")]
        public string Uni
        {
            get
            {
                // Computed lazily and cached; only a change of Name clears the cache.
                if (_uni == null)
                {
                    // The transliteration runs on Name as it is at first read; a null Name reaches
                    // GetBestTranslit unchanged.
                    _uni = Translit.GetBestTranslit(Name, null);
                }
                return _uni;
            }
            // The setter is empty, so Uni can be changed only by renaming the type.
            set { }
        }

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.Alias">Alias</see>.
        /// </summary>
        protected virtual void OnAliasChanged() { }

        /// <summary>
        /// Признак того, что при выполнении данной операции товар прибывает на склад.
        /// Работает в сочетании со свойством <see cref="Alnotor.Warehouse.DocumentType.Output">Output</see>.
        /// Если оба этих свойства одновременно выставлены true или false - внутренняя операция.
        /// </summary>
        [LocalizedName("Input", "ru-RU")]
        [LocalizedName("Input")]
        [Summary("Признак того, что при выполнении данной операции товар прибывает на склад. Работает в сочетании со свойством <see cref=\"Alnotor.Warehouse.DocumentType.Output\">Output</see>. Если оба этих свойства одновременно выставлены true или false - внутренняя операция.")]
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

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.Input">Input</see>.
        /// </summary>
        protected virtual void OnInputChanged() { }

        /// <summary>
        /// Признак того, что при выполнении данной операции товар покидает склад.
        /// Работает в сочетании со свойством <see cref="Alnotor.Warehouse.DocumentType.Input">Input</see>.
        /// Если оба этих свойства одновременно выставлены true или false - внутренняя операция.
        /// </summary>
        [LocalizedName("Output", "ru-RU")]
        [LocalizedName("Output")]
        [Summary("Признак того, что при выполнении данной операции товар покидает склад. Работает в сочетании со свойством <see cref=\"Alnotor.Warehouse.DocumentType.Input\">Input</see>. Если оба этих свойства одновременно выставлены true или false - внутренняя операция.")]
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

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.Output">Output</see>.
        /// </summary>
        protected virtual void OnOutputChanged() { }

        /// <summary>
        /// Тип этикетки, привязанной к документу
        /// </summary>
        [LocalizedName("LabelTypeName", "ru-RU")]
        [LocalizedName("LabelTypeName")]
        [Summary("Тип этикетки, привязанной к документу.")]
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

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.LabelTypeName">LabelTypeName</see>.
        /// </summary>
        protected virtual void OnLabelTypeNameChanged() { }

        /// <summary>
        /// Возможность выбора документа из списка. Если true - возможно, false - нет.
        /// </summary>
        [LocalizedName("ManualDocumentSelection")]
        [Summary("Возможность выбора документа из списка. Если true - возможно, false - нет.")]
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

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.ManualDocumentSelection">ManualDocumentSelection</see>.
        /// </summary>
        protected virtual void OnManualDocumentSelectionChanged() { }

        /// <summary>
        /// Возможность выбора документа по штрихкоду. Если true - выбор по штрихкоду возможен, false - нет.
        /// </summary>
        [LocalizedName("BarcodeDocumentSelection")]
        [Summary("Возможность выбора документа по штрихкоду. Если true - выбор по штрихкоду возможен, false - нет.")]
        public bool BarcodeDocumentSelection
        {
            get { return barcodeDocumentSelection; }
            set
            {
                if (barcodeDocumentSelection != value)
                {
                    barcodeDocumentSelection = value;
                    OnBarcodeDocumentSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.BarcodeDocumentSelection">BarcodeDocumentSelection</see>.
        /// </summary>
        protected virtual void OnBarcodeDocumentSelectionChanged() { }

        /// <summary>
        /// Действия, описывающие технологию выполнения документа на мобильном терминале.
        /// </summary>
        [LocalizedName("Actions")]
        [Summary("Коллекция действий, описывающих логику обработки документа на мобильном терминале.")]
        [DefaultValue("code: new Alnotor.Warehouse.ActionCollection()")]
        public ActionCollection Actions
        {
            get { return actions; }
        }

        /// <summary>
        /// Циклическая обработка документа.
        /// Показывает - следует ли зациклить процесс, описанный <see cref="Alnotor.Warehouse.DocumentType.Actions">действиями</see>.
        /// </summary>
        [LocalizedName("Cyclic")]
        [Summary("Циклическая обработка документа. Показывает следует ли зациклить процесс, описанный <see cref=\"Alnotor.Warehouse.DocumentType.Actions\">действиями</see>.")]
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

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.Cyclic">Cyclic</see>.
        /// </summary>
        protected virtual void OnCyclicChanged() { }

        /// <summary>
        /// Признак ручного выхода из документа
        /// </summary>
        [LocalizedName("ManualExit")]
        [Summary("Показывает, возможен ли ручной выход из режима редактирования документа, через соответствующий пункт меню.")]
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

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.DocumentType.ManualExit">ManualExit</see>.
        /// </summary>
        protected virtual void OnManualExitChanged() { }

        /// <summary>
        /// Nothing needs preparing before the XML is read.
        /// </summary>
        void IXmlSerializableNotify.Deserializing()
        {
        }

        /// <summary>
        /// The XML reader supplies new collection objects with no parent, so the links are rebuilt
        /// after loading.
        /// </summary>
        void IXmlSerializableNotify.Deserialized()
        {
            // пересоздаем связи
            if (columns != null) columns.SetParent(this);
            // A collection left null by the XML is skipped rather than dereferenced.
            if (fields != null) fields.SetParent(this);
        }

        /// <summary>
        /// Признак того, что колонки должны быть оформлены гриды как таблица в полноэкранном режиме.
        /// </summary>
        public bool Fullscreen
        {
        	get { return fullscreen; }
        	set { fullscreen = value; }
        }

        /// <summary>
        /// Read-only view of the same field that Fullscreen reads and writes.
        /// </summary>
        public bool FullscreenValue
        {
            get { return fullscreen; }
        }

        /// <summary>
        /// With no path the type falls back to the generated name; otherwise the file part of FilePath
        /// is compared with it, ignoring case.
        /// </summary>
        bool IActivity.IsGeneratedFileName
        {
            get
            {
                return string.IsNullOrEmpty(FilePath) ||
                    GenerateFileName().Equals(System.IO.Path.GetFileName(FilePath), StringComparison.OrdinalIgnoreCase);
            }
        }

        #endregion

        #region Элементы (тип XML)

        /// <summary>
        /// Информационные строки, отображаемые на экране (например текущая паллета или ячейка).
        /// </summary>
        [LocalizedName("InfoStrings", "ru-RU")]
        [LocalizedName("InfoStrings")]
        [Summary("Информационные строки, отображаемые на экране (например текущая паллета или ячейка).")]
        [DefaultValue("code: new Alnotor.Warehouse.InfoStringCollection()")]
        public InfoStringCollection InfoStrings
        {
            get { return infoStrings; }
        }

        /// <summary>
        /// Коллекция описаний дополнительных полей документа.
        /// </summary>
        [LocalizedName("Fields", "ru-RU")]
        [LocalizedName("Fields")]
        [Summary("Коллекция описаний дополнительных полей документа.")]
        [DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
        public FieldInfoCollection Fields
        {
            get { return fields; }
        }

        /// <summary>
        /// Not serialized: built on first read from the defaults followed by this type's own
        /// fields.
        /// </summary>
        [XmlSerializable(XmlSerializationType.None)]
        public FieldInfoCollection AllFields 
        {
            get 
            {
                // Built once and cached; later changes to Fields do not reach this combined list.
                // Defaults come first, so they precede the custom fields in the result.
                if (allFields == null) { allFields = new FieldInfoCollection(); allFields.AddRange(DefaultFields); allFields.AddRange(fields); allFields.SetParent(this); }
                return allFields;
            }
            set { }
        }

        /// <summary>
        /// Дефолтные поля
        /// </summary>
        [XmlSerializable(XmlSerializationType.None)]
        public FieldInfoCollection DefaultFields
        {
            get
            {
                // The defaults come from the Document class and are cached after the first read.
                if (defaultFields == null) { defaultFields = TypeToFieldInfoHelper.GetDefaultFields(typeof(Alnotor.Warehouse.Document), ""); defaultFields.SetParent(this); }
                return defaultFields;
            }
            set { }
        }

        /// <summary>
        /// Коллекция описаний дополнительных табличных частей документов.
        /// </summary>
        public DocumentTableInfoCollection Tables
        {
            get { return tables; }
        }

        /// <summary>
        /// Коллекция описаний дополнительных колонок документа.
        /// </summary>
        [LocalizedName("Columns")]
        [Summary("Коллекция описаний дополнительных колонок документа.")]
        [DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
        public FieldInfoCollection Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// Not serialized: the default item columns followed by this type's own columns, cached
        /// like AllFields.
        /// </summary>
        [XmlSerializable(XmlSerializationType.None)]
        public FieldInfoCollection AllColumns
        {
            get
            {
                // The cache is never cleared here, so columns added later are missing from this
                // list.
                if (allColumns == null) { allColumns = new FieldInfoCollection(); allColumns.AddRange(DefaultColumns); allColumns.AddRange(columns); allColumns.SetParent(this); }
                return allColumns;
            }
            set { }
        }

        /// <summary>
        /// Дефолтные колонки
        /// </summary>
        [XmlSerializable(XmlSerializationType.None)]
        public FieldInfoCollection DefaultColumns
        {
            get
            {
                // The default columns come from DocumentItem, the document line, not from Document
                // itself.
                if (defaultColumns == null) { defaultColumns = TypeToFieldInfoHelper.GetDefaultFields(typeof(Alnotor.Warehouse.DocumentItem), ""); defaultColumns.SetParent(this); }
                return defaultColumns;
            }
            set { }
        }

        #endregion

        #region Поля (тип XML)

        public int RemovingDelay
        {
            get { return removingDelay; }
            set { removingDelay = value; }
        }

        public bool RunDataExchangeOnDocumentCompleted
        {
            get { return runDataExchangeOnDocumentCompleted; }
            set { runDataExchangeOnDocumentCompleted = value; }
        }

        public string DocumentSelectionText
        {
            get { return documentSelectionText; }
            set { documentSelectionText = value; }
        }
        
        public bool Virtual
        {
            get { return _virtual; }
            set { _virtual = value; }
        }

        public bool RemoveAfterFinish
        {
            get { return removeAfterFinish; }
            set { removeAfterFinish = value; }
        }

        public bool WriteChangeInfoToDocument
        {
            get { return writeChangeInfoToDocument; }
            set { writeChangeInfoToDocument = value; }
        }

        public int RefreshTimeForServerList
        {
            get { return refreshTimeForServerList; }
            set { refreshTimeForServerList = value; }
        }

        public bool ShowDocumentsFromServerInList
        {
            get { return showDocumentsFromServerInList; }
            set { showDocumentsFromServerInList = value; }
        }

        public bool ShowFinishedServerDocuments
        {
            get { return showFinishedServerDocuments; }
            set { showFinishedServerDocuments = value; }
        }

        public bool ShowInProcessServerDocuments
        {
            get { return showInProcessServerDocuments; }
            set { showInProcessServerDocuments = value; }
        }

        public bool AskWarehouseBeforeDocumentSelection
        {
            get { return askWarehouseBeforeDocumentSelection; }
            set { askWarehouseBeforeDocumentSelection = value; }
        }

        public bool AllowRemoveDocuments
        {
            get { return allowRemoveDocuments; }
            set { allowRemoveDocuments = value; }
        }

        public Length DefaultMainButtonHeight
        {
            get { return defaultMainButtonHeight; }
            set { defaultMainButtonHeight = value; }
        }

        public string ItemFormat
        {
            get { return itemFormat; }
            set { itemFormat = value; }
        }

        public string ButtonColor
        {
            get { return buttonColor; }
            set
            {
                // An empty string is stored as null, so "" and null read back the same way.
                if (string.IsNullOrEmpty(value))
                {
                    buttonColor = null;
                    return;
                }
                buttonColor = value;
            }
        }

        public bool AllowExchangeDataForServerDocs
        {
            get { return allowExchangeDataForServerDocs; }
            set { allowExchangeDataForServerDocs = value; }
        }

        public NeedExchangeForDocumentType NeedExchangeDataBeforeOpen { get; set; }

        public string Visible
        {
            get { return visible; }
            set
            {
                // Empty input becomes null, in the same way as ButtonColor.
                if (string.IsNullOrEmpty(value))
                {
                    visible = null;
                    return;
                }
                visible = value;
            }
        }

        public string Enabled
        {
            get { return enabled; }
            set
            {
                // Empty input becomes null, in the same way as Visible.
                if (string.IsNullOrEmpty(value))
                {
                    enabled = null;
                    return;
                }
                enabled = value;
            }
        }

        public string BeforeDocumentOpeningOperation
        {
            get { return beforeDocumentOpeningOperation; }
            set { beforeDocumentOpeningOperation = value; }
        }

        public string OnUploadDocumentToServer { get; set; }

        public string FilterForSendingToDevice { get; set; }

        public string FilterForSendingFromDevice { get; set; }

        public string FilterForShowingInList { get; set; }

        public string SortingInList { get; set; }

        public bool PlayFinishSound { get; set; }

        #endregion
    }
}
