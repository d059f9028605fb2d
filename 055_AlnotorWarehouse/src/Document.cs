/*
 * Holds one warehouse document: a header, per-user states, declared task lines, the lines the user
 * actually performed (current items) and extra tables, and writes itself to and reads itself from
 * XML. When loaded in lazy mode only the header, fields and states are kept, and the first read of
 * DeclaredItems, CurrentItems or Tables reloads the rest from FilePath; ReturnToLazy drops them
 * again. CommitItem narrows the declared lines with sorted filters, then CommitDeclared spreads
 * the committed quantity over declared lines and records each part in current items through
 * CommitCurrent, which may merge it with a matching current line. Setters that change appointment,
 * warehouse, states or hosting are wrapped in Changing/Changed calls to the owning
 * DocumentCollection. Row additions and removals in tables of server-hosted documents are passed
 * to ChangesTrackingManager.
 */
using System;
using System.Collections.Specialized;
using System.Collections;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using Alnotor.DataCollection.Xml;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using System.Collections.Generic;
using System.IO;
using Alnotor.Common.API;
using System.Linq;

using Alnotor;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Документ. Основная единица взаимодействия между учетной системой и пользователем. Содержит описание задания, назначенного к выполнению, и, собственно результат выполнения задания.
    /// </summary>
    [EntityType(EntityTypeCode.Document)]
    [EntityBind("Alnotor.Warehouse.Document")]
    [Summary("Документ. Основная единица взаимодействия между учетной системой и пользователем. Содержит описание задания, назначенного к выполнению, и, собственно результат выполнения задания")]
    [Guid("240bce8e-7811-4c3d-994e-ea84638fec48")]
    [ProgId("Alnotor.Warehouse.Document")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Document : Expandable, IXmlSelfSerializable
    {
        /// <summary>
        /// True while tables, declared items and current items are not held in memory and must be
        /// reread from FilePath; DeserializeFull in lazy mode and ReturnToLazy set it,
        /// LoadLazyPartInternal clears it.
        /// </summary>
        private bool isLazyState = false;

        private string id;
        private string name;
        private string appointment;
        private string userId;
        private string userName;
        private string documentTypeName;
        /// <summary>
        /// Created in every constructor with this document as owner; the ExtendedFields setter
        /// ignores assignments, so this instance is the only one.
        /// </summary>
        private DocumentExtendedFields _extendedFields;
        /// <summary>
        /// Replaced on every read of CombinedItems by CombineItems, so it only holds the view built
        /// by the latest read.
        /// </summary>
        private DocumentItemCollection combinedItems;
        /// <summary>
        /// Together with the next field, forms a flag that IsInUpdatingState treats as expired 60
        /// seconds after the last SetUpdatingState call.
        /// </summary>
        private bool _inUpdatingState;
        private DateTime _inUpdatingStateLastChanged;
        private string warehouseId;
        private string barcode;
        private int priority;
        private string description;
        private bool distributeByBarcode;
        private bool serverHosted;
        private int licenseStatus;
        private bool notOpenedYet;
        /// <summary>
        /// Device info set by SetDeviceInfo and used by the next WriteObjectData only; that call
        /// sets it back to null after writing the user and warehouse attributes from it.
        /// </summary>
        private DeviceInfo di;
        private ServerHostedEditInfo serverHostedEditInfo;
        /// <summary>
        /// Collection that is told before and after any change that alters the in-process hash; set
        /// through SetDocumentHashCollection, and while it is null the Raise methods do nothing.
        /// </summary>
        private DocumentCollection _hashDocumentCollection;

        /// <summary>
        /// Both dates start at construction time; DeserializeFull overwrites them from the XML
        /// attributes.
        /// </summary>
        private DateTime lastChangeDate = DateTime.Now;
        private DateTime createDate = DateTime.Now;
        /// <summary>
        /// Created by the field initializers so the item collections are never null after
        /// construction; each constructor still has to bind them to this document through
        /// InternalSetDocument.
        /// </summary>
        private DocumentItemCollection declaredItems = new DocumentItemCollection();
        private DocumentItemCollection currentItems = new DocumentItemCollection();
        /// <summary>
        /// Device strings default to empty and their setters turn null into "", so readers never
        /// see null unless DeserializeFull reads a missing attribute.
        /// </summary>
        private string deviceId = "";
        private string deviceName = "";
        private string deviceIP = "";
        private DocumentTableCollection tables = new DocumentTableCollection();
        private DocumentStateCollection states = new DocumentStateCollection();
        /// <summary>
        /// Separate lock used only by SetStateInProcess, so changing in-process state does not
        /// contend with the lock(this) held during lazy loading.
        /// </summary>
        private object _lockInProcess = new object();

        /// <summary>
        /// Called by the getters of DeclaredItems, CurrentItems and Tables. After the lazy part is
        /// in memory it reports the use to DocumentStorage.UseDoc on every call, whether or not
        /// anything was loaded.
        /// </summary>
        internal void LoadLazyPart()
        {
            LoadLazyPartInternal();
            DocumentStorage.UseDoc(this);
        }

        /// <summary>
        /// Does the reload under lock(this) so two threads reading the collections at the same time
        /// cannot both read the file; when the document is not lazy it returns at once.
        /// </summary>
        private void LoadLazyPartInternal()
        {
            lock (this)
            {
                if (!isLazyState)
                    return;

                // A lazy document needs its file to reload from; an empty path or a missing file
                // ends in an exception, and isLazyState stays true so a later read tries again.
                if (String.IsNullOrEmpty(this.FilePath))
                    throw new Exception(String.Format("Невозможно подгрузить отложенную часть документа '{0}', так как путь к файлу не сохранен в объекте.", this.FilePath));

                if (!File.Exists(this.FilePath))
                    throw new Exception(String.Format("Невозможно подгрузить отложенную часть документа '{0}', так как файл отсутствует.", this.FilePath));

                // Reads a whole second Document from the same file and takes only its collections;
                // header values, fields and states of this object are left as they are.
                Document d = DocumentStorage.LoadDocumentFromFile(this.FilePath, false);

                this.declaredItems = d.declaredItems;
                // The collections were bound to the temporary document while it was being read, so
                // they are rebound here; without it their lines would report the temporary object
                // as their document.
                declaredItems.InternalSetDocument(this);

                currentItems = d.currentItems;
                currentItems.InternalSetDocument(this);

                tables = d.tables;
                // Every table row gets CreateGuid, as DeserializeFull does for tables read
                // directly.
                foreach (var tbl in tables)
                {
                    foreach (var row in tbl.Rows)
                    {
                        row.CreateGuid();
                    }
                }

                // Cleared only after all three collections are in place, so an exception above
                // leaves the document still lazy.
                isLazyState = false;
            }
        }

        /// <summary>
        /// Frees the tables and item collections so only header and states stay in memory. Skipped
        /// for server-hosted documents and when there is no file on disk, since LoadLazyPart could
        /// not bring the contents back.
        /// </summary>
        internal void ReturnToLazy()
        {
            lock (this)
            {
                if (isLazyState || serverHosted)
                    return;

                if (String.IsNullOrEmpty(this.FilePath) || !File.Exists(this.FilePath))
                    return;

                // Fresh empty collections take the place of the loaded ones; they are bound to
                // this document so code that reads the fields directly, such as GetDeclaredItems,
                // still finds a bound empty collection.
                tables = new DocumentTableCollection();
                declaredItems = new DocumentItemCollection();
                currentItems = new DocumentItemCollection();

                declaredItems.InternalSetDocument(this);
                currentItems.InternalSetDocument(this);

                isLazyState = true;
            }
        }

        /// <summary>
        /// Set by DeserializeFull and WriteObjectData from the formatter's "FilePath" context
        /// parameter; only a non-empty value replaces the stored path, and lazy loading depends on
        /// it.
        /// </summary>
        public string FilePath { get; private set; }

        #region Конструкторы
        /// <summary>
        /// Инициализирует новый экземпляр класса Document.
        /// </summary>
        /// <param name="documentType">Тип документа в рамках которого создается данный документ.</param>
        public Document(DocumentType documentType)
        {
            // Экструз полей документа
            _extendedFields = new DocumentExtendedFields(this);
            
            // The initialized item collections are bound to this document before anything else
            // reads them.
            declaredItems.InternalSetDocument(this);
            currentItems.InternalSetDocument(this);

            // Only the name of the type is kept, not the object; the DocumentType property looks
            // it up by name on each read. A null documentType throws here.
            DocumentTypeName = documentType.Name;
            // Starts watching row additions and removals so that server-hosted changes can be
            // recorded.
            BeginViewTables();
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса Document.
        /// </summary>
        public Document()
        {
            // Same setup as the typed constructor, but the type name stays empty and the extended
            // fields are created after the subscription.
            declaredItems.InternalSetDocument(this);
            currentItems.InternalSetDocument(this);
            BeginViewTables();

            // Экструз полей документа
            _extendedFields = new DocumentExtendedFields(this);
            
        }

        #endregion

        #region Отслеживание изменений серверного документа

        //Флажок, посредством которого можно было бы обеспечить временную приостановку отслеживания изменений
        private bool _trackingEnabled = true;

        /// <summary>
        /// Called by both in-memory constructors and at the end of DeserializeFull. Removing the
        /// handler before adding it keeps a single subscription when the method runs more than
        /// once. Reading Tables loads the lazy part first.
        /// </summary>
        public void BeginViewTables()
        {
            // Подписка на новые таблицы
            this.Tables.DocumentTableAdded -= Tables_DocumentTableAdded;
            // New tables get their row handlers through Tables_DocumentTableAdded, existing ones
            // through the loop below.
            this.Tables.DocumentTableAdded += Tables_DocumentTableAdded;

            // Подписка на добавление/удаление строк в новые таблицы
            foreach (var tbl in this.Tables)
                SubscribeTableRowsModificationEvents(tbl);
        }

        /// <summary>
        /// Undoes BeginViewTables for the table collection and every table in it; tables added
        /// afterwards get no row handlers until BeginViewTables runs again.
        /// </summary>
        public void StopViewTables()
        {
            // Отписка от добавления новых таблиц
            this.Tables.DocumentTableAdded -= Tables_DocumentTableAdded;

            // Отписка от добавления/удаления строк в таблицах
            foreach (var tbl in this.Tables)
            {
                tbl.Rows.Added -= Rows_Added;
                tbl.Rows.Removed -= Rows_Removed;
            }
        }
    

        /// <summary>
        /// Attaches both row handlers to one table; called for each table present at
        /// BeginViewTables and for each table added later.
        /// </summary>
        private void SubscribeTableRowsModificationEvents(DocumentTable documentTable)
        {
            //Прежде чем подписаться, отпишемся. Так будет надежнее (иначе могла возникнуть рассинхронизация, 
            //когда вызывалась функция StopViewTables, а строки в коллекцию добавлялись дополнительно).
            
            documentTable.Rows.Added -= Rows_Added;
            documentTable.Rows.Added += Rows_Added;

            documentTable.Rows.Removed -= Rows_Removed;
            documentTable.Rows.Removed += Rows_Removed;
        }

        /// <summary>
        /// Runs when a table joins the collection, so rows added to tables created after
        /// subscription are still tracked.
        /// </summary>
        void Tables_DocumentTableAdded(object sender, DocumentAddedEventArgs ea)
        {
            SubscribeTableRowsModificationEvents(ea.DocumentTable);
        }

        /// <summary>
        /// Records a row removal for server-hosted documents only; client documents ignore row
        /// events. The change carries the table name, the row, its index and false for removal.
        /// </summary>
        private void Rows_Removed(object sender, object o, int index)
        {
            if (!this.ServerHosted)
                return;
        
            // Changes are keyed by table name, so a sender that is not a RowCollection or has no
            // parent table is ignored.
            RowCollection rowCollection = sender as RowCollection;
            if(rowCollection == null || rowCollection.ParentTable == null)
                return;

            Row removingRow = o as Row;
            if (removingRow == null) 
                return;

            // The final false marks this change as a removal; Rows_Added passes true.
            var change = new AddRemoveInDocTableChange(rowCollection.ParentTable.Name, removingRow, index, false);
            ChangesTrackingManager.SaveForDocument(this, change);
        }

        /// <summary>
        /// Counterpart of Rows_Removed for added rows, with the same server-hosted check and the
        /// same guards on sender and row type.
        /// </summary>
        private void Rows_Added(object sender, object o, int index)
        {

            if (!this.ServerHosted)
                return;
        
            RowCollection rowCollection = sender as RowCollection;
            if (rowCollection == null || rowCollection.ParentTable == null)
                return;

            Row addingRow = o as Row;
            if (addingRow == null) 
                return;

            // The final true marks the change as an addition at the given index.
            var change = new AddRemoveInDocTableChange(rowCollection.ParentTable.Name, addingRow, index, true);
            ChangesTrackingManager.SaveForDocument(this, change);
        }

        /// <summary>
        /// Отслеживается ли этот документ в данный момент
        /// </summary>
        public bool IsTrackingEnabled
        {
            // Reflects the flag switched by StopTracking and StartTracking; it starts as true for
            // every new document.
            get { return _trackingEnabled; }
        }

        /// <summary>
        /// Приостанавливает запись событий (только для серверного документа)
        /// </summary>
        public void StopTracking()
        {
            // Only clears the flag; callers that record changes read it through IsTrackingEnabled.
            _trackingEnabled = false;
        }


        /// <summary>
        /// Возобновляет запись событий (только для серверного документа)
        /// </summary>
        public void StartTracking()
        {
            // Sets the flag back; changes made while it was off are not recorded again afterwards.
            _trackingEnabled = true;
        }

        #endregion
    
        /// <summary>
        /// Every file name built below passes Id through FileNameNormalizer first, so the raw Id
        /// never appears directly in a path.
        /// </summary>
        private static string NormalizeDocumentName(string docName)
        {
            return FileNameNormalizer.NormalizeFileNameString(docName);
        }

        [ComVisible(false)]
        [Intellisense(false)]
        public string GetCommonDocumentFileName()
        {
            // For an Id the normalizer leaves unchanged, such as 42, the result is "doc_42.xml";
            // it does not depend on the document type, unlike GetDocumentFileNameByDocumentType.
            return GetCommonDocumentFileNameWithoutExt(this.Id) + ".xml";
        }

        [ComVisible(false)]
        [Intellisense(false)]
        public string GetCommonTrackDocumentFileName() //для серверного документа
        {
            // Same "doc_" stem as the common XML name, with the ".track" extension used for
            // server-side change tracking.
            return "doc_" + Document.NormalizeDocumentName(this.Id) + ".track";
        }
        
        [ComVisible(false)]
        [Intellisense(false)]
        public string GetBackupDocumentFileName(string backupType)
        {
            DateTime dt = DateTime.Now;
            // Adds the current local time as "dd.MM.yyyy_hh.mm.ss" and the backup type, then
            // ".xml". The "hh" part is the 12-hour clock, so the name has no AM/PM marker.
            return "doc_" + Document.NormalizeDocumentName(this.Id) + string.Format("_{0}_{1}", dt.ToString("dd.MM.yyyy_hh.mm.ss"), backupType) + ".xml";
        }

        [ComVisible(false)]
        [Intellisense(false)]
        public string GetBackupTrackDocumentFileName(string backupType)
        {
            DateTime dt = DateTime.Now;
            // Same stem and time stamp as GetBackupDocumentFileName, with the ".track" extension.
            return "doc_" + Document.NormalizeDocumentName(this.Id) + string.Format("_{0}_{1}", dt.ToString("dd.MM.yyyy_hh.mm.ss"), backupType) + ".track";
        }

        [ComVisible(false)]
        [Intellisense(false)]
        public string GetDocumentFileNameByDocumentType() //типизированное имя документа
        {
            // Typed name: for type "Receipt" and Id 42 (if the normalizer keeps it) this gives
            // "Receipt_42.xml".
            return GetDocumentFileNameByDocumentTypeWithoutExt() + ".xml";
        }

        [ComVisible(false)]
        [Intellisense(false)]
        public string GetTempDocumentFileNameByDocumentType()
        {
            // Temporary name "tmp_<type>_<id>.tmp"; only the Id is normalized, the type name is
            // used as it stands.
            return "tmp_" + DocumentTypeName + "_" + Document.NormalizeDocumentName(this.Id) + ".tmp";
        }

        private string GetDocumentFileNameByDocumentTypeWithoutExt()
        {
            // Shared stem for the typed XML name and the typed attachments folder.
            return DocumentTypeName + "_" + Document.NormalizeDocumentName(this.Id);
        }

        private static string GetCommonDocumentFileNameWithoutExt(string id)
        {
            // Shared stem for the common XML name and the common attachments folder; static so the
            // folder can be built from an Id alone.
            return "doc_" + Document.NormalizeDocumentName(id);
        }

        /// <summary>
        /// Возвращает путь к подкаталогу с вложениями для этого документа полученный из DocumentTypeName
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        [Intellisense(false)]
        public string GetDocumentAttachmentsPathByDocumentType() //типизированное имя документа
        {
            // Folder name is the typed stem with a trailing backslash, such as "Receipt_42\".
            return GetDocumentFileNameByDocumentTypeWithoutExt() + "\\";
        }

        /// <summary>
        /// Возвращает независимый от имени типа документа путь к подкаталогу с вложениями для этого документа
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        [Intellisense(false)]
        public string GetCommonDocumentAttachmentsPath()
        {
            // Instance form of the static overload below, using this document's Id.
            return GetCommonDocumentAttachmentsPath(Id);
        }

        [ComVisible(false)]
        [Intellisense(false)]
        public static string GetCommonDocumentAttachmentsPath(string id)
        {
            // Gives "doc_<normalized id>\" with a trailing backslash, usable without a Document
            // instance.
            return GetCommonDocumentFileNameWithoutExt(id) + "\\";
        }

        /// <summary>
        /// Primary key of the document; the getter turns a null field into "", so file name
        /// builders never receive null.
        /// </summary>
        [LocalizedName("Id", "ru-RU")]
        [LocalizedName("Id", "")]
        [Summary("Уникальный идентификатор документа.")]
        [Required]
        [Primary]
        public string Id
        {
            get
            {
                if (id != null)
                    return id;
                return "";
            }
            set
            {
                // The hook runs only when the value really changes; assigning the same Id again
                // does nothing.
                if (this.id != value)
                {
                    id = value;
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Empty change hooks like this one can be overridden by subclasses; this class defines no
        /// behaviour in them.
        /// </summary>
        protected virtual void OnIdChanged() {}

        [LocalizedName("Name", "ru-RU")]
        [LocalizedName("Name", "")]
        [Summary("Название документа.")]
        public string Name
        {
            // Like Id, null is reported as "" to callers.
            get
            {
                if (name != null)
                    return name;
                return "";
            }
            set
            {
                if (this.name != value)
                {
                    name = value;
                    OnNameChanged();
                }
            }
        }
        protected virtual void OnNameChanged() {}

        [LocalizedName("Appointment", "ru-RU")]
        [LocalizedName("Appointment", "")]
        [Summary("Код назначения документа - имя пользователя или группы, которым данный документ назначается (назначался) на исполнение.")]
        public string Appointment
        {
            // Unlike Id and Name, the getter can return null when nothing was assigned;
            // DeserializeFull and WriteObjectData turn null into "".
            get { return appointment; }
            set
            {
                // The appointment takes part in the in-process hash, so the owning collection is
                // told before and after the field changes, and the hook runs last.
                if (this.appointment != value)
                {
                    RaiseOnInProcessHashChanging();
                    appointment = value;
                    RaiseOnInProcessHashChanged();
                    OnAppointmentChanged();
                }
            }
        }

        /// <summary>
        /// Splits the '|'-separated list, so "u1|storekeepers" gives two entries. An empty or null
        /// appointment gives one empty string rather than an empty array, so callers always get at
        /// least one element.
        /// </summary>
        public string[] GetSplittedAppointments()
        {
            if (string.IsNullOrEmpty(this.Appointment))
                return new string[] { "" };

            return this.Appointment.Split('|');
        }

        protected virtual void OnAppointmentChanged()
        {
        }

        [LocalizedName("UserId", "ru-RU")]
        [LocalizedName("UserId", "")]
        [Summary("Id пользователя, который выполнил документ.")]
        public string UserId
        {
            // Recomputed from States on every read. Among finished states it compares
            // FinishedDate, among the others in-process states by InProcessDate, and keeps the
            // user with the latest date. A user finished at 10:00 loses to another in process
            // since 11:00. With no states it returns "".
            get
            {
                // Ищем state, в котором документ выполнен или захвачен, и, если таких несколько - берем самый свежий
                DateTime lastDate = DateTime.MinValue;
                string tUserId = "";
                foreach (DocumentState ds in states)
                {
                    if (ds.Finished && ds.FinishedDate > lastDate)
                    {
                        tUserId = ds.UserId;
                        lastDate = ds.FinishedDate;
                    }
                    else if (ds.InProcess && ds.InProcessDate > lastDate)
                    {
                        tUserId = ds.UserId;
                        lastDate = ds.InProcessDate;
                    }
                }

                // The result is also stored in the field as a side effect of the read.
                userId = tUserId;
                return tUserId;
            }
            set
            {
                // The value is stored only while there are no states; the getter never reads the
                // field and always recomputes from States.
                if (states == null || states.Count == 0)
                {
                    userId = value;
                }
            }
        }
        protected virtual void OnUserIdChanged() {}

        [LocalizedName("UserName", "ru-RU")]
        [LocalizedName("UserName", "")]
        [Summary("Имя пользователя, который выполнил документ.")]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Xml)]
        public string UserName
        {
            // Picks the user the same way as UserId, then looks the name up in
            // Environment.Instance.Users. It returns "" when no state qualifies or the user id is
            // unknown.
            get
            {
                DateTime lastDate = DateTime.MinValue;
                string tUserId = "";
                foreach (DocumentState ds in states)
                {
                    if (ds.Finished && ds.FinishedDate > lastDate)
                    {
                        tUserId = ds.UserId;
                        lastDate = ds.FinishedDate;
                    }
                    else if (ds.InProcess && ds.InProcessDate > lastDate)
                    {
                        tUserId = ds.UserId;
                        lastDate = ds.InProcessDate;
                    }
                }

                if (string.IsNullOrEmpty(tUserId))
                    return "";

                User u = Environment.Instance.Users.FindById(tUserId);
                if (u != null)
                {
                    userName = u.Name;
                    return u.Name;
                }
                
                return "";
            }
            // Assignments are ignored; the name is always derived from the states.
            set
            {
            }
        }
        protected virtual void OnUserNameChanged() {}

        [LocalizedName("LastChangeDate", "ru-RU")]
        [LocalizedName("LastChangeDate", "")]
        [Summary("Дата изменения на сервере.")]
        public DateTime LastChangeDate
        {
            get { return lastChangeDate; }
            // Plain value with no change hook; DeserializeFull falls back to createDate when the
            // attribute is absent.
            set { lastChangeDate = value; }
        }

        [LocalizedName("CreateDate", "ru-RU")]
        [LocalizedName("CreateDate", "")]
        [Summary("Дата создания документа.")]
        public DateTime CreateDate
        {
            get { return createDate; }
            set
            {
                // Hook runs only on a real change of the date.
                if (createDate != value) 
                {
                    createDate = value;
                    OnCreateDateChanged();
                }
            }
        }

        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Xml)]
        public bool CreatedOnPDA
        {
            // Derived only from the Id prefix and the hosting flag: a client document with Id
            // "new_5" gives true, the same Id on a server-hosted document gives false.
            get
            {
                //проверка что документ создан на ТСД (а не на сервере) - по стандартному "шаблону": id = new_
                if (!this.serverHosted && !String.IsNullOrEmpty(this.Id) && this.Id.StartsWith("new_"))
                    return true;

                return false;
            }
            // Assignments are ignored, so serializers that set the property do not change it.
            set
            { }
        }

        protected virtual void OnCreateDateChanged() {}
        
        [LocalizedName("DocumentType", "ru-RU")]
        [LocalizedName("DocumentType", "")]
        [Summary("Должно соответствовать одному из доступных пользователю типов документов. Подробнее смотрите <see cref=\"Alnotor.Warehouse.DocumentType\">DocumentType</see>.")]
        [Required]
        public string DocumentTypeName
        {
            // Null is reported as "", and DocumentType then resolves to null.
            get
            {
                if (documentTypeName != null)
                    return documentTypeName;
                return "";
            }
            set
            {
                if (documentTypeName != value)
                {
                    documentTypeName = value;
                    OnDocumentTypeNameChanged();
                }
            }
        }
        protected virtual void OnDocumentTypeNameChanged() {}


        [LocalizedName("DeclaredItems", "ru-RU")]
        [LocalizedName("DeclaredItems", "")]
        [Summary("Список операций, которые требуется выполнить пользователю в рамках документа.")]
        [DefaultValue("code: new Alnotor.Warehouse.DocumentItemCollection()")]
        public DocumentItemCollection DeclaredItems
        {
            // Reading the declared lines first loads the lazy part, so this can read the document
            // file and throw if the file is gone.
            get
            {
                LoadLazyPart();
                return declaredItems;
            }
        }

        /// <summary>
        /// The declared items as held now, without loading the lazy part.
        /// </summary>
        [ComVisible(false)]
        public DocumentItemCollection GetDeclaredItems()
        {
            // While the document is lazy this is an empty collection with no lines.
            return declaredItems;
        }

        private DocumentAttachmentCollection attachments;

        /// <summary>
        /// Files attached to the document; they travel to the server apart from the document.
        /// </summary>
        [XmlSerializable(XmlSerializationType.NotSerialize)]
        [ApiNonSerializable]
        public DocumentAttachmentCollection Attachments
        {
            // Created on first read and bound to this document; it is excluded from XML, so a
            // Clone does not carry attachments.
            get
            {
                if (attachments == null)
                    attachments = new DocumentAttachmentCollection(this);
                return attachments;
            }
        }

        /// <summary>
        /// Kept out of serialization; it is set from outside through SetDataStorage and read back
        /// by GetDataStorage.
        /// </summary>
        [NonSerialized]
        private DataStorage dataStorage;

        /// <summary>
        /// The server storage the document was loaded from; its attachments are downloaded from there, also after
        /// the connector has switched to another database.
        /// </summary>
        [ComVisible(false)]
        public void SetDataStorage(DataStorage dataStorage)
        {
            this.dataStorage = dataStorage;
        }

        internal DataStorage GetDataStorage()
        {
            return dataStorage;
        }

        /// <summary>
        /// Public way to bring the lazy part into memory without reading one of the collections; it
        /// also reports the use to DocumentStorage.
        /// </summary>
        public void ForceLoadLazyPart()
        {
            LoadLazyPart();
        }

        [XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Everywhere)]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Xml)]
        public DocumentExtendedFields ExtendedFields
        {
            // The setter below ignores the value, so XML reading or callers cannot replace the
            // instance created by the constructor.
            get { return _extendedFields; }
            set { }
        }

        [XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Everywhere)]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Xml)]
        public DocumentItemCollection CombinedItems
        {
            get
            {
                // Rebuilt on every read, so later changes to the items are reflected.
                CombineItems();
                return combinedItems;
            }
        }

        /// <summary>
        /// Builds a view that joins declared and current lines. Each declared line is cloned; a
        /// bound current line matching its declared line on SSCC, storage barcodes and fields stays
        /// counted inside that clone, while one that differs is split off as its own line and its
        /// quantity is taken out of the clone. Unbound current lines are copied as they are, and
        /// clones left with both quantities zero are dropped.
        /// </summary>
        private void CombineItems()
        {
            combinedItems = new DocumentItemCollection();

            // строится таблица соответствий: объявленная строка -> к-я строка
            Hashtable hashtable = new Hashtable();
            // The table is keyed by the declared line objects themselves, so lookups below find
            // the clone by reference to the original line.
            foreach (DocumentItem item in this.DeclaredItems)
                hashtable[item] = item.Clone(false);

            // Смысл хэширования - для того, чтобы сравнивать по ссылкам
            foreach (DocumentItem di in this.CurrentItems)
            {
                // A current line bound to no declared line has nothing to subtract from and goes
                // straight into the result.
                if (di.BindedLine == null)
                {
                    combinedItems.Add(di);
                    continue;
                }

                // Every bound current line must point at a declared line of this document; a link
                // to a line outside DeclaredItems throws.
                DocumentItem subtractLine = hashtable[di.BindedLine] as DocumentItem;
                if (subtractLine == null)
                    throw new Exception("Ошибка формирования CombinedItems. BindedLine не найдена в заявленной части.");

                // A line that matches its declared line on all four checks is not added
                // separately; its quantity stays inside the declared clone added at the end.
                if (!CompareStrings(di.SSCC, subtractLine.SSCC) ||
                    !CompareStrings(di.FirstStorageBarcode, subtractLine.FirstStorageBarcode) ||
                    !CompareStrings(di.SecondStorageBarcode, subtractLine.SecondStorageBarcode) ||
                    !di.Fields.CompareFields(subtractLine.Fields))
                {
                    DocumentItem cdi = di.Clone(false);
                    // Same packing, no conversion. Example: clone declared 10 and current 7, split
                    // line with 4: 4 is not above 10, so the split line gets declared 4 and the
                    // clone goes to declared 6 and current 3.
                    if (cdi.PackingId == subtractLine.PackingId)
                    {
                        if (cdi.CurrentQuantity > subtractLine.DeclaredQuantity)
                        {
                            cdi.DeclaredQuantity = subtractLine.DeclaredQuantity;
                            subtractLine.DeclaredQuantity = 0.0m;

                            subtractLine.CurrentQuantity -= cdi.CurrentQuantity;

                            combinedItems.Add(cdi);
                        }
                        else
                        {
                            cdi.DeclaredQuantity = cdi.CurrentQuantity;
                            subtractLine.DeclaredQuantity -= cdi.CurrentQuantity;

                            //Корректировка, как и в первом блоке.
                            subtractLine.CurrentQuantity -= cdi.CurrentQuantity;
                            combinedItems.Add(cdi);
                        }
                    }
                    else
                    {
                        // Packings differ, so the split line counts as declared for its own
                        // quantity, and that quantity is converted into the declared line's
                        // packing before it is subtracted.
                        cdi.DeclaredQuantity = cdi.CurrentQuantity;
                        Packing subtractPacking = null;
                        Packing cdiPacking = null;

                        // A failing packing lookup is turned into a message naming the packing and
                        // product ids.
                        try
                        {
                            subtractPacking = subtractLine.Packing;
                        }
                        catch (Exception)
                        {
                            throw new Exception(String.Format(LR.GetLog("Could not find packing for product '{1}' by id = '{0}'"), subtractLine.PackingId, subtractLine.ProductId));
                        }

                        try
                        {
                         cdiPacking = cdi.Packing;
                        }
                        catch (Exception)
                        {
                            throw new Exception(String.Format(LR.GetLog("Could not find packing for product '{1}' by id = '{0}'"), cdi.PackingId, cdi.ProductId));
                        }

                        decimal qDiffer = 0;
                        // When either packing resolves to null, nothing is subtracted from the
                        // declared clone.
                        if (subtractPacking != null && cdiPacking != null)
                        {
                            qDiffer = cdiPacking.ConvertTo(cdi.CurrentQuantity, subtractPacking);
                        }

                        subtractLine.DeclaredQuantity -= qDiffer;

                        //Корректировка. Как в первом блоке. 
                        subtractLine.CurrentQuantity -= qDiffer;

                        combinedItems.Add(cdi);
                    }
                }
            }

            // Declared clones are added after all split and unbound lines, in declared order; only
            // those with a non-zero declared or current quantity stay.
            foreach (DocumentItem item in this.DeclaredItems)
            {
                DocumentItem di = hashtable[item] as DocumentItem;
                if (di.DeclaredQuantity != decimal.Zero || di.CurrentQuantity != decimal.Zero)
                    combinedItems.Add(di);
            }

            // The built collection is bound to this document like the stored item collections.
            combinedItems.InternalSetDocument(this);
        }

        /// <summary>
        /// Treats null and "" as equal, so a missing SSCC on one side and an empty one on the other
        /// do not force a split.
        /// </summary>
        private bool CompareStrings(string str1, string str2)
        {
            if (str1 == null)
                str1 = "";
            if (str2 == null)
                str2 = "";

            if (str1 == str2)
                return true;

            return false;
        }

        [LocalizedName("Modified", "ru-RU")]
        [LocalizedName("Modified", "")]
        [Summary("Признак того, что документ был изменен.")]
        public bool Modified
        {
            // True as soon as any state is modified; with no states it is false.
            get
            {
                foreach (DocumentState ds in states)
                    if (ds.Modified)
                        return ds.Modified;

                return false;
            }
            set
            {
                // Sets every state; with no states the assignment has no effect.
                foreach (DocumentState ds in states)
                    ds.Modified = value;
            }
        }

        public DateTime ModifiedDate
        {
            get
            {
                // Earliest ModifiedDate among modified states; when none is modified it returns
                // DateTime.MinValue instead of the MaxValue sentinel.
                DateTime minDate = DateTime.MaxValue;
                foreach (DocumentState ds in states)
                    if (ds.Modified && ds.ModifiedDate < minDate)
                        minDate = ds.ModifiedDate;

                if (minDate == DateTime.MaxValue)
                    return DateTime.MinValue;

                return minDate;
            }
        }

        [LocalizedName("InProcess", "ru-RU")]
        [LocalizedName("InProcess", "")]
        [Summary("Признак того, что документ захвачен пользователем на обработку.")]
        public bool InProcess
        {
            // True if any user's state is in process.
            get
            {
                foreach (DocumentState ds in states)
                    if (ds.InProcess)
                        return ds.InProcess;

                return false;
            }
            set
            {
                // Notifications are sent only when states exist and the combined value actually
                // changes; with no states the setter changes nothing.
                bool isInProcess = states.Count > 0 && InProcess != value;
                if (isInProcess)
                {
                    RaiseOnInProcessHashChanging();
                }

                foreach (DocumentState ds in states)
                    ds.InProcess = value;

                if (isInProcess)
                {
                    RaiseOnInProcessHashChanged();
                }
            }
        }

        [XmlSerializable(XmlSerializationType.Everywhere)]
        public bool IsInUpdatingState
        {
            // The flag expires 60 seconds after the last SetUpdatingState call: set true, read 61
            // seconds later, and the getter clears it and returns false.
            get
            {
                if (!this._inUpdatingState) return false;
                TimeSpan intv = DateTime.Now - this._inUpdatingStateLastChanged;
                if (intv.TotalSeconds > 60)
                {
                    this._inUpdatingState = false;
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The time stamp is refreshed even when the value is unchanged, so calling it with true
        /// again and again keeps the flag alive.
        /// </summary>
        public void SetUpdatingState(bool isInUpdate)
        {
            this._inUpdatingStateLastChanged = DateTime.Now;
            if (this._inUpdatingState != isInUpdate)
            {
                this._inUpdatingState = isInUpdate;
            }
        }

        private void RaiseOnInProcessHashChanged()
        {
            // Reads the field once into a local so the null check and the call use the same
            // collection.
            var listener = this._hashDocumentCollection;
            if (listener != null)
                listener.Doc_GetInProcessingHashChanged(this);
        }

        private void RaiseOnInProcessHashChanging()
        {
            var listener = this._hashDocumentCollection;
            if (listener != null)
                listener.Doc_GetInProcessingHashChanging(this);
        }

        [LocalizedName("Finished", "ru-RU")]
        [LocalizedName("Finished", "")]
        [Summary("Признак того, что обработка документа пользователем была завершена, и его можно забирать назад в учетную систему.")]
        public bool Finished
        {
            // Server: true when at least one state is finished and no unfinished state is
            // modified. With A finished and B modified, false; with A finished and C untouched,
            // true; with no states, false.
            get
            {
                // Для серверного документа выполненным считается, когда завершили все (кроме модифицированных)
                // Для клиентского - когда завершили хотя бы кто-то и не осталось модифицированных.
                if (serverHosted)
                {
                    bool bFinished = false;
                    foreach (DocumentState ds in states)
                    {
                        if (ds.Finished)
                        {
                            bFinished = true;
                        }
                        else if (ds.Modified)
                        {
                            return false;
                        }
                    }

                    if (!bFinished)
                        return false;

                    return true;
                } 
                else
                {
                    // On a client document any finished state is enough.
                    foreach (DocumentState ds in states)
                        if (ds.Finished)
                            return ds.Finished;

                    return false;
                }
            }
            set
            {
                // With states present, every state is set and the collection is notified only if
                // the combined Finished value changes.
                bool isInProcess = states.Count > 0 && Finished != value;
                if (isInProcess)
                {
                    RaiseOnInProcessHashChanging();
                }

                foreach (DocumentState ds in states)
                    ds.SetFinished(value);

                if (isInProcess)
                {
                    RaiseOnInProcessHashChanged();
                }

                // With no states, setting true creates a state with an empty user id through
                // SetStateFinished; that call sends its own Changing/Changed pair inside the pair
                // sent here.
                if (!isInProcess && value && Finished != value && states.Count == 0)
                {
                    RaiseOnInProcessHashChanging();
                    SetStateFinished("", true);
                    RaiseOnInProcessHashChanged();
                }
            }
        }

        public DateTime FinishedDate
        {
            // Latest FinishedDate among finished states, or DateTime.MinValue when none is
            // finished.
            get
            {
                DateTime dt = DateTime.MinValue;
                foreach (DocumentState ds in states)
                    if (ds.Finished && ds.FinishedDate > dt)
                        dt = ds.FinishedDate;

                return dt;
            }

        }

        [LocalizedName("CurrentItems", "ru-RU")]
        [LocalizedName("CurrentItems", "")]
        [Summary("Коллекция операций, выполненных пользователем. ")]
        [DefaultValue("code: new Alnotor.Warehouse.DocumentItemCollection()")]
        public DocumentItemCollection CurrentItems
        {
            // Like DeclaredItems, reading this loads the lazy part first.
            get
            {
                LoadLazyPart();
                return currentItems;
            }
        }

        [LocalizedName("WarehouseId", "ru-RU")]
        [LocalizedName("WarehouseId", "")]
        [Summary("Идентификатор склада, к которому привязан документ.")]
        public string WarehouseId
        {
            get
            {
                return warehouseId;
            }
            set
            {
                // Warehouse is part of the in-process hash, so the collection is told before and
                // after the assignment.
                if (warehouseId != value)
                {
                    RaiseOnInProcessHashChanging();
                    warehouseId = value;
                    RaiseOnInProcessHashChanged();
                    OnWarehouseIdChanged();
                }
            }
        }
        protected virtual void OnWarehouseIdChanged() {}

        [LocalizedName("Barcode", "")]
        [Summary("Штрихкод документа.")]
        public string Barcode
        {  
            get
            { 
                return barcode; 
            } 
            set
            {
                // Hook runs only when the barcode really changes.
                if (barcode != value)
                {
                    barcode = value;
                    OnBarcodeChanged();
                }
            }  
        }
        protected virtual void OnBarcodeChanged() {}

        [LocalizedName("Priority", "")]
        [Summary("Приоритет документа. Более приоритетные документы раньше отдаются на терминал для обработки.")]
        public int Priority 
        { 
            get
            {
                return priority;
            } 
            
            set
            {
                // Plain number with a change hook.
                if (priority != value)
                {
                    priority = value;
                    OnPriorityChanged();
                }
            }  
        }
        protected virtual void OnPriorityChanged() {}

        [LocalizedName("Description", "")]
        [Summary("Описание документа.")]
        public string Description 
        { 
            get
            { 
                return description; 
            } 
            
            set
            {
                // Plain text with a change hook.
                if (description != value)
                {
                    description = value;
                    OnDescriptionChanged();
                }
            }  
        }
        protected virtual void OnDescriptionChanged() {}

        [LocalizedName("DistributeByBarcode", "")]
        [Summary("Признак выдачи документа по штрихкоду. Документы с таким признаком не поступают на мобильный терминал автоматически, а могут быть выбраны с сервера только по штрихкоду. Свойство может успешно применяться только при наличии постоянной связи с сервером.")]
        [Obsolete("Смотри AutoAppointed")]
        public bool DistributeByBarcode 
        { 
            get
            { 
                return distributeByBarcode; 
            } 
            
            // Takes part in the in-process hash like Appointment and WarehouseId, and also runs
            // OnDistributeByBarcodeChanged.
            set
            {
                if (distributeByBarcode != value)
                {
                    RaiseOnInProcessHashChanging();
                    distributeByBarcode = value;
                    RaiseOnInProcessHashChanged();
                    OnDistributeByBarcodeChanged();
                }
            }  
        }

        [XmlSerializable(XmlSerializationType.Everywhere)]
        public bool AutoAppointed
        {
            // This is the inverse of distributeByBarcode. Setting it raises the same hash
            // notifications that the DistributeByBarcode setter raises.
            get { return !distributeByBarcode; }
            // Unlike the DistributeByBarcode setter, this one does not call
            // OnDistributeByBarcodeChanged.
            set
            {
                if (distributeByBarcode != !value)
                {
                    RaiseOnInProcessHashChanging();
                    distributeByBarcode = !value;
                    RaiseOnInProcessHashChanged();
                }
            }
        }

        protected virtual void OnDistributeByBarcodeChanged() {}

        public bool ServerHosted 
        { 
            get
            { 
                return serverHosted; 
            } 
            
            // Hosting changes what Finished means, whether row changes are recorded, whether
            // states are removed after updates and whether the document can go lazy; it is also
            // part of the in-process hash.
            set
            {
                if (serverHosted != value)
                {
                    RaiseOnInProcessHashChanging();
                    serverHosted = value;
                    RaiseOnInProcessHashChanged();
                }
            }  
        }

        public string DeviceId 
        { 
            get
            { 
                return deviceId; 
            } 
            
            set
            {
                // Null becomes "", the same for DeviceName and DeviceIP below.
                if (value == null)
                    value = "";

                deviceId = value;
            }  
        }

        public string DeviceName 
        { 
            get
            { 
                return deviceName; 
            } 
            
            set
            {
                if (value == null)
                    value = "";

                deviceName = value;
            }  
        }

        public string DeviceIP 
        { 
            get
            { 
                return deviceIP; 
            } 
            
            set
            {
                if (value == null)
                    value = "";

                deviceIP = value;
            }  
        }

        /// <summary>
        /// The values of LicenseStatus the data server (114) sets: Demo (1) for a document cut by the demo licence,
        /// as LicenseManager.ProcessCutDocIfDemoLicense marks it; ItemsAmountTooLarge for a document 097's unlicensed
        /// driver cut to three rows.
        /// </summary>
        public enum LicenseStatusEnum
        {
            Demo = 1,
            ItemsAmountTooLarge = 2
        }

        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Xml)]
        public int LicenseStatus
        {
            // Stored as a plain int; the setter does not check the value against
            // LicenseStatusEnum.
            get
            {
                return licenseStatus;
            }
            set 
            {
                licenseStatus = value;
            }
        }
        [LocalizedName("Tables", "")]
        [Summary("Коллекция таблиц.")]
        public DocumentTableCollection Tables
        {
            // Reading tables loads the lazy part, so BeginViewTables and GetField can trigger a
            // file read.
            get
            {
                LoadLazyPart();
                return tables;
            }
        }

        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Xml)]
        public DocumentStateCollection States
        {
            // States are never lazy; they are available even while the item collections are not
            // loaded.
            get
            {
                return states;
            }
        }

        /// <summary>
        /// A user without a state counts as not finished; the two methods below follow the same
        /// rule.
        /// </summary>
        public bool GetStateFinished(string userId)
        {
            DocumentState doc = States.FindByUserId(userId);
            return doc != null && doc.Finished;
        }

        public bool GetStateInProcess(string userId)
        {
            DocumentState doc = States.FindByUserId(userId);
            return doc != null && doc.InProcess;
        }

        public bool GetStateModified(string userId)
        {
            DocumentState doc = States.FindByUserId(userId);
            return doc != null && doc.Modified;
        }

        /// <summary>
        /// Updates or creates the user's state; a new state is created even when finished is false.
        /// On a client document a state that is not Important is removed from States right after
        /// being set.
        /// </summary>
        public void SetStateFinished(string userId, bool finished)
        {
            DocumentState doc = States.FindByUserId(userId);
            // Whether to notify is decided before the state changes, since removal and creation
            // also alter the hash.
            bool isNeedInProcHashChanging = IsNeedUpdateFinishedState(doc, userId, finished);
            if (isNeedInProcHashChanging)
            {
                RaiseOnInProcessHashChanging();
            }

            if (doc != null)
            {
                doc.SetFinished(finished);
                if (!serverHosted && !doc.Important)
                    States.Remove(doc);
            }
            else
            {
                doc = new DocumentState();
                doc.UserId = userId;
                doc.SetFinished(finished);
                States.Add(doc);
            }

            if (isNeedInProcHashChanging)
            {
                RaiseOnInProcessHashChanged();
            }

        }

        /// <summary>
        /// True when the value changes, when the state will be removed (client document, state not
        /// Important), or when a new state will be added.
        /// </summary>
        private bool IsNeedUpdateFinishedState(DocumentState ds, string userId, bool finished)
        {
            if (ds != null)
            {
                if (ds.Finished != finished)
                {
                    return true;
                }

                if (!serverHosted && !ds.Important)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        } 

        /// <summary>
        /// Sends no hash notifications. A new state gets only the Modified flag; the date is set
        /// only on an existing state.
        /// </summary>
        public void SetStateModified(string userId, bool modified, DateTime date)
        {
            DocumentState doc = States.FindByUserId(userId);
            if (doc != null)
            {
                doc.Modified = modified;
                doc.ModifiedDate = date;
            }
            else
            {
                doc = new DocumentState();
                doc.UserId = userId;
                doc.Modified = modified;
                States.Add(doc);
            }

        }

        /// <summary>
        /// Runs under _lockInProcess so that concurrent calls for the same document apply their
        /// state changes one at a time. Clearing in-process for a user without a state creates
        /// nothing and sends no notification.
        /// </summary>
        public void SetStateInProcess(string userId, bool inProcess)
        {
            lock (this._lockInProcess)
            {
                try
                {
                    DocumentState doc = States.FindByUserId(userId);
                    bool isNeedInProcHashChanging = IsNeedUpdateInProcessState(doc, userId, inProcess);
                    if (isNeedInProcHashChanging)
                    {
                        RaiseOnInProcessHashChanging();
                    }

                    if (doc != null)
                    {
                        doc.SetInProcess(inProcess);
                        
                        if (!serverHosted && !doc.Important)
                        {
                            States.Remove(doc);
                        }
                    }
                    else
                    {
                        // Returning here is consistent with IsNeedUpdateInProcessState, which
                        // reports false for this case, so no Changing was sent.
                        if (!inProcess)
                            return;

                        doc = new DocumentState();
                        doc.UserId = userId;
                        doc.SetInProcess(inProcess);
                        States.Add(doc);
                    }

                    if (isNeedInProcHashChanging)
                    {
                        RaiseOnInProcessHashChanged();
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and then thrown again to the caller.
                    Log.Write("SetStateInProcess", ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same rules as IsNeedUpdateFinishedState, except that a missing state with inProcess
        /// false needs no notification.
        /// </summary>
        private bool IsNeedUpdateInProcessState(DocumentState ds, string userId, bool inProcess)
        {
            if (ds != null)
            {
                if (ds.InProcess != inProcess)
                {
                    return true;
                }

                if (!serverHosted && !ds.Important)
                {
                    return true;
                }
            }
            else
            {
                if (!inProcess)
                {
                    return false;
                }
                return true;
            }

            return false;
        } 

        /// <summary>
        /// Adds to the user's accumulated time or creates a state holding it; no notifications are
        /// sent.
        /// </summary>
        public void IncreaseProcessingTime(string userId, TimeSpan time)
        {
            DocumentState doc = States.FindByUserId(userId);
            if (doc != null)
            {
                doc.ProcessingTime += time;
            }
            else
            {
                doc = new DocumentState();
                doc.UserId = userId;
                doc.ProcessingTime = time;
                States.Add(doc);
            }
        }

        [XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Everywhere)]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.All)]
        public bool NotOpenedYet
        {
            get
            {
                return notOpenedYet;
            }
            set
            {
                notOpenedYet = value;
            }
        }

        [XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Everywhere)]
        public DocumentType DocumentType
        {
            // Looked up by name on every read; null when the name is empty or no type of that name
            // exists.
            get
            {
                if (string.IsNullOrEmpty(documentTypeName))
                    return null;
                return Environment.Instance.DocumentTypes.FindByName(documentTypeName);
            }
        }

        /// <summary>
        /// Adds the line to current items with no declared binding (CommitCurrent gets null for
        /// it), so the declared-change list in the result is always empty. The finally block fills
        /// the session, if given, and the dictionary under the same two keys even when
        /// CommitCurrent throws.
        /// </summary>
        public Dictionary<string, object> CommitItemOnlyInCurrentItems(DocumentItem addingItem, bool combineCurrentItems, StringCollection comparingFieldsForCurrentItems, ActionSession session = null)
        {
            Dictionary<string, object> res = new Dictionary<string, object>();

            DocumentItemCollection lastChangedDeclaredItemsLocal = new DocumentItemCollection();
            DocumentItemCollection lastChangedCurrentItemsLocal = new DocumentItemCollection();

            try
            {
                DocumentItem newItem = CommitCurrent(addingItem, null, null, combineCurrentItems, comparingFieldsForCurrentItems);
                if (!lastChangedCurrentItemsLocal.Contains(newItem))
                    lastChangedCurrentItemsLocal.Add(newItem);
            }
            finally
            {
                if (session != null)
                {
                    session["LastChangedCurrentItems"] = lastChangedCurrentItemsLocal;
                    session["LastChangedDeclaredItems"] = lastChangedDeclaredItemsLocal;
                }

                res.Add("LastChangedCurrentItems", lastChangedCurrentItemsLocal);
                res.Add("LastChangedDeclaredItems", lastChangedDeclaredItemsLocal);
            }

            return res;
        }

        /// <summary>
        /// Chooses the filters that narrow declared lines. ProductId filtering comes first if the
        /// line has a product. Unless declared field values are ignored, the field names lose
        /// braces and spaces ("{ Fields.Lot }" becomes "Fields.Lot"); with no names the common
        /// filter is used, otherwise a storage filter for storage-related names plus the field
        /// filter. The list is then sorted by DocumentLinesFilterComparer.
        /// </summary>
        private IList<IDocumentLinesFilter> GetItemFilters(DocumentItem addingItem, DocumentItemCollection prefilterDeclaredLines, StringCollection comparingFields, bool ignoreDeclaredFieldValues)
        {
            List<IDocumentLinesFilter> filters = new List<IDocumentLinesFilter>();

            if (addingItem.ProductId != "" && addingItem.ProductId != null)
            {
                filters.Add(new DocumentItemCollection.ProductIdDocumentLinesFilter());
            }

            if (ignoreDeclaredFieldValues == false)
            {
                StringCollection localComparingFields = new StringCollection();
                foreach (string str in comparingFields)
                {
                    string filterStr = str.Replace("{", "");
                    filterStr = filterStr.Replace("}", "");
                    filterStr = filterStr.Trim();
                    localComparingFields.Add(filterStr);
                }
                comparingFields = localComparingFields;



                if (comparingFields == null || comparingFields.Count == 0)
                {
                    filters.Add(new DocumentItemCollection.CommonDocumentLinesFilter());
                }
                else
                {
                    if (comparingFields.Contains("FirstCellId") || comparingFields.Contains("FirstStorageId") || comparingFields.Contains("FirstStorage") || comparingFields.Contains("FirstStorageBarcode") ||
                       comparingFields.Contains("SecondCellId") || comparingFields.Contains("SecondStorageId") || comparingFields.Contains("SecondStorage") || comparingFields.Contains("SecondStorageBarcode"))
                    {
                        filters.Add(new DocumentItemCollection.StorageDocumentLinesFilter());
                    }
                    filters.Add(new DocumentItemCollection.FieldsDocumentLinesFilter());
                }

            }

            // The comparer receives the cleaned field names, or the caller's names when declared
            // field values are ignored.
            filters.Sort(new DocumentLinesFilterComparer(this, prefilterDeclaredLines, addingItem, comparingFields));
            return filters;
        }


        /// <summary>
        /// Добавляет строку в документ.
        /// </summary>
		/// <param name="addingItem">Строка для добавления.</param>
        public Dictionary<string, object> CommitItem(DeviceInfo di, DocumentItem addingItem, DocumentItemCollection prefilterDeclaredLines, StringCollection comparingFields, bool ignoreDeclaredFieldValues, bool combineCurrentItems, StringCollection comparingFieldsForCurrentItems, ActionSession session = null)
        {
            // Without a caller-supplied set, all declared lines are the starting point; the field
            // is read directly, so this line does not load the lazy part.
            if (prefilterDeclaredLines == null)
                prefilterDeclaredLines = this.declaredItems;
            

            IList<IDocumentLinesFilter> filters = GetItemFilters(addingItem, prefilterDeclaredLines, comparingFields, ignoreDeclaredFieldValues);

            // Each filter works on the output of the previous one, so the sort order decides which
            // filter sees the largest set.
            foreach (IDocumentLinesFilter filter in filters)
            {
                prefilterDeclaredLines = filter.FilterLines(this, prefilterDeclaredLines, addingItem, comparingFields);
            }

            Dictionary<string, object> res = new Dictionary<string, object>();
            this.CommitDeclared(di, addingItem, prefilterDeclaredLines, comparingFields, combineCurrentItems, comparingFieldsForCurrentItems, res, session);
            return res;
        }

        /// <summary>
        /// Фильтрует строки документа по заданным полям.
        /// </summary>
        /// <param name="item">Строка для сравнения ее с другими строками документа.</param>
        /// <param name="comparingFields">Список сравниваемых полей (можно указывать без дополнительных символов: {} и пробелов)
        /// FirstStorage / FirstStorageId / FirstStorageBarcode - Адрес этого места хранения
        /// SecondStorage / SecondStorageId / SecondStorageBarcode - Адрес следующего места хранения
        /// Fields.ИмяПоля - Пользовательские поля
        /// </param>
        /// <returns>Коллекция строк всего или только соответствующих заданным полям строкам</returns>
		internal DocumentItemCollection FilterLines(DocumentItemCollection baseItems, DocumentItem item, StringCollection comparingFields)
		{
            // Same brace and space cleaning as GetItemFilters. With no field names the full chain
            // of storage, SSCC, date and field matches is applied; otherwise storage filters run
            // only for storage-related names, then FindByFields with the named fields.
            var items = baseItems;

			StringCollection localComparingFields = new StringCollection();
            foreach (string str in comparingFields)
            {
                string filterStr = str.Replace("{", "");
                filterStr = filterStr.Replace("}", "");
                filterStr = filterStr.Trim();
                localComparingFields.Add(filterStr);
            }
            comparingFields = localComparingFields;



            if (comparingFields == null || comparingFields.Count == 0)
            {
                items = baseItems.FindByFirstCellIdWithCommon(item.FirstStorageId).
                                        FindBySecondCellIdWithCommon(item.SecondStorageId).
                                        FindBySSCC(item.SSCC).
                                        FindByRegisteredDate(item.RegisteredDate).
                                        FindByExpiredDate(item.ExpiredDate).
                                        FindByFields(item.Fields, this.DocumentType);
            }
            else
            {

                if (comparingFields.Contains("FirstCellId") || comparingFields.Contains("FirstStorage") || comparingFields.Contains("FirstStorageId") || comparingFields.Contains("FirstStorageBarcode"))
                {
                    // If only second-storage names are listed, the chain starts from baseItems
                    // because items was set to it above.
                    items = baseItems.FindByFirstCellIdWithCommon(item.FirstStorageId);
                }
                if (comparingFields.Contains("SecondCellId") || comparingFields.Contains("SecondStorage") || comparingFields.Contains("SecondStorageId") || comparingFields.Contains("SecondStorageBarcode"))
                {
                    items = items.FindBySecondCellIdWithCommon(item.SecondStorageId);
                }
                items = items.FindByFields(comparingFields, item, this.DocumentType);
            }
			return items;
		}

        /// <summary>
        /// Puts one committed part into current items and returns the line that now holds it. The
        /// binding is set first so it is part of the match. Without combining the part is always
        /// appended; with combining the first current line with the same product, packing and bound
        /// declared line (by reference) that also passes the field checks gets the quantity added.
        /// </summary>
        private DocumentItem CommitCurrent(DocumentItem item, DocumentItem bindingDeclared, StringCollection comparingFields, bool combineCurrentItems, StringCollection comparingFieldsForCurrentItems)
        {
            item.BindedLine = bindingDeclared;
            if (!combineCurrentItems)
            {
                CurrentItems.Add(item);
                return item;
            }

            DocumentItem cteItem = null;
            foreach (DocumentItem cItem in CurrentItems)
            {
                if (cItem.ProductId != item.ProductId)
                    continue;

                if (cItem.PackingId != item.PackingId)
                    continue;

                if (cItem.BindedLine != bindingDeclared)
                    continue;

                // With no field list, storage ids, declared quantity, SSCC and both dates must all
                // be equal for a merge.
                if (comparingFieldsForCurrentItems == null || comparingFieldsForCurrentItems.Count == 0)
                {
                    if (!AdvancedOps.CompareStrings(cItem.FirstStorageId, item.FirstStorageId))
                        continue;
                    if (!AdvancedOps.CompareStrings(cItem.SecondStorageId, item.SecondStorageId))
                        continue;
                    if (cItem.DeclaredQuantity != item.DeclaredQuantity)
                        continue;
                    if (!AdvancedOps.CompareStrings(cItem.SSCC, item.SSCC))
                        continue;
                    if (cItem.RegisteredDate != item.RegisteredDate)
                        continue;
                    if (cItem.ExpiredDate != item.ExpiredDate)
                        continue;
                    
                    cteItem = cItem;
                    break;
                } 
                else
                {
                    // With a field list, each built-in check runs only when its name is listed;
                    // the loop below then compares every listed name through GetField.
                    if (comparingFieldsForCurrentItems.Contains("FirstCellId") || comparingFieldsForCurrentItems.Contains("FirstStorage") ||
                    comparingFieldsForCurrentItems.Contains("FirstStorageBarcode") || comparingFieldsForCurrentItems.Contains("FirstStorageId"))
                    {
                        if (!AdvancedOps.CompareStrings(cItem.FirstStorageId, item.FirstStorageId))
                            continue;
                    }
                    if (comparingFieldsForCurrentItems.Contains("SecondCellId") || comparingFieldsForCurrentItems.Contains("SecondStorage") ||
                        comparingFieldsForCurrentItems.Contains("SecondStorageBarcode") || comparingFieldsForCurrentItems.Contains("SecondStorageId"))
                    {
                        if (!AdvancedOps.CompareStrings(cItem.SecondStorageId, item.SecondStorageId))
                            continue;
                    }
                    if (comparingFieldsForCurrentItems.Contains("SSCC"))
                    {
                        if (!AdvancedOps.CompareStrings(cItem.SSCC, item.SSCC))
                            continue;
                    }
                    if (comparingFieldsForCurrentItems.Contains("RegistrationDate") || comparingFieldsForCurrentItems.Contains("RegisteredDate"))
                    {
                        if (cItem.RegisteredDate != item.RegisteredDate)
                            continue;
                    }
                    if (comparingFieldsForCurrentItems.Contains("ExpiredDate"))
                    {
                        if (cItem.ExpiredDate != item.ExpiredDate)
                            continue;
                    }


                    // Set when any listed field differs, meaning this current line cannot take the
                    // new quantity.
                    bool bCanContinue = false;
                    foreach (string comparedField in comparingFieldsForCurrentItems)
                    {
                        object currentValue = cItem.GetField(comparedField);
                        FieldInfo fieldInfo = cItem.GetAssociatedFieldInfo(comparedField);
                        // The new line's value is read with the existing line's field info, so
                        // both sides are interpreted the same way.
                        object itemValue = item.GetField(comparedField, fieldInfo);

                        // Сравнение полей код такой, чтобы понимать null и ""
                        if (currentValue is string && itemValue == null)
                            itemValue = "";
                        if (itemValue is string && currentValue == null)
                            currentValue = "";

                        if (currentValue == null)
                        {
                            if (itemValue == null)
                                continue;
                            else
                            {
                                bCanContinue = true;
                                break;
                            }
                        }

                        if (!currentValue.Equals(itemValue))
                        {
                            bCanContinue = true;
                            break;
                        }

                    }

                    if (bCanContinue == false)
                    {
                        cteItem = cItem;
                        break;
                    }
                }
            }

            if (cteItem != null)
            {
                // Example: an existing line with 3 receives a part of 2 and now holds 5.
                cteItem.CurrentQuantity += item.CurrentQuantity;
                if (comparingFieldsForCurrentItems != null && comparingFieldsForCurrentItems.Count > 0)
                {
                    foreach (FieldValue fieldValue in item.Fields)
                    {
                        // Only fields not used for matching are summed; matched fields are equal
                        // already.
                        if (!comparingFieldsForCurrentItems.Contains(fieldValue.FieldName))
                        {
                            FieldInfo fieldInfo = null;
                            try
                            {
                                // A failing lookup is swallowed, leaving fieldInfo null so the
                                // field is skipped.
                                fieldInfo = Environment.Instance.DocumentTypes.FindByName(this.DocumentTypeName).Columns.FindByFieldName(fieldValue.FieldName);
                            }
                            catch { }

                            // Fields with a ValueTemplate, and fields the document type does not
                            // know, are kept as they are rather than summed.
                            if (fieldInfo == null || !String.IsNullOrEmpty(fieldInfo.ValueTemplate))
                                continue;

                            // Int32, Double and Decimal fields are added: 2 on the new line and 5
                            // on the existing one give 7. Other types keep the existing line's
                            // value.
                            if (fieldInfo.FieldTypeCode == TypeCode.Int32)
                            {
                                cteItem.SetField(fieldValue.FieldName, System.Convert.ToInt32(fieldValue.Value) + System.Convert.ToInt32(cteItem.GetField(fieldValue.FieldName)));
                            }
                            else if (fieldInfo.FieldTypeCode == TypeCode.Double)
                            {
                                cteItem.SetField(fieldValue.FieldName, Convertion.ToDouble(fieldValue.Value) + Convertion.ToDouble(cteItem.GetField(fieldValue.FieldName)));
                            }
                            else if (fieldInfo.FieldTypeCode == TypeCode.Decimal)
                            {
                                cteItem.SetField(fieldValue.FieldName, System.Convert.ToDecimal(fieldValue.Value) + System.Convert.ToDecimal(cteItem.GetField(fieldValue.FieldName)));
                            }
                        }
                    }
                }
                return cteItem;
            }
            else
            {
                CurrentItems.Add(item);
                return item;
            }
        }

        /// <summary>
        /// Spreads a committed quantity over declared lines in stages: lines in the same packing,
        /// then base-packing lines when the commit is in another packing, then any candidate with
        /// conversion, then the first same-packing line past its declared amount, and finally a new
        /// server-created declared line. Each part is recorded through CommitCurrent, and changed
        /// lines are collected for the result.
        /// </summary>
        private void CommitDeclared(DeviceInfo di, DocumentItem item, DocumentItemCollection prefilteredItems, 
            StringCollection comparingFields, bool combineCurrent, StringCollection comparingFieldsForCurrentItems,
            Dictionary<string, object> res, ActionSession session = null)
        {
            DocumentItemCollection lastChangedDeclaredItemsLocal = new DocumentItemCollection();
            DocumentItemCollection lastChangedCurrentItemsLocal = new DocumentItemCollection();

            try
            {

                if (prefilteredItems == null)
                {
                    throw new Exception("items cannot be null.");
                }

                if (item == null)
                {
                    throw new Exception("item cannot be null.");
                }

                // Lines without a product always count as 1, whatever CurrentQuantity the item
                // carries.
                if (item.ProductId == null || item.ProductId == "")
                {
                    if (prefilteredItems.Count > 0)
                    {
                        // The first candidate gets one more, and a copy bound to it goes into
                        // current items.
                        prefilteredItems[0].CurrentQuantity += 1;
                        DocumentItem newItem = CommitCurrent(item.Clone(), prefilteredItems[0], comparingFields, combineCurrent, comparingFieldsForCurrentItems);
                        if (!lastChangedCurrentItemsLocal.Contains(newItem))
                            lastChangedCurrentItemsLocal.Add(newItem);

                        if (!lastChangedDeclaredItemsLocal.Contains(prefilteredItems[0]))
                            lastChangedDeclaredItemsLocal.Add(prefilteredItems[0]);
                    }
                    else
                    {
                        // With no candidates the item itself becomes a server-created declared
                        // line with current 1, and its clone bound to it is committed as the
                        // current line.
                        item.CreatedBy = CreatedBy.Server;
                        item.CurrentQuantity = 1;
                        this.DeclaredItems.Add(item);
                        DocumentItem newItem = CommitCurrent(item.Clone(), item, comparingFields, combineCurrent, comparingFieldsForCurrentItems);
                        if (!lastChangedCurrentItemsLocal.Contains(newItem))
                            lastChangedCurrentItemsLocal.Add(newItem);

                        if (!lastChangedDeclaredItemsLocal.Contains(item))
                            lastChangedDeclaredItemsLocal.Add(item);

                    }
                    return;
                }

                Product product = null;
                Packing commitingPacking = null;
                decimal quantityForBaseLine = 0;
                // Product and packing must both resolve; any failure here is rethrown with the
                // message prefixed "block1: " and no inner exception.
                try
                {
                    quantityForBaseLine = item.CurrentQuantity;
                    product = item.Product;
                    if (product == null)
                        throw new Exception(string.Format("Товар по коду '{0}' не найден.", item.ProductId));

                    commitingPacking = item.Packing;
                    if (commitingPacking == null)
                        throw new Exception(string.Format("Упаковка с кодом '{0}' у товара '{1}' не найдена.", item.PackingId, item.ProductId));
                }
                catch (Exception ex)
                {
                    throw new Exception("block1: " + ex.Message);
                }

                // A single candidate takes the whole quantity regardless of its remaining balance;
                // see CommitDeclared_OnlyOnePrefilteredItem.
                if (prefilteredItems.Count == 1)
                {
                    CommitDeclared_OnlyOnePrefilteredItem(item, prefilteredItems[0], comparingFields, combineCurrent, comparingFieldsForCurrentItems, lastChangedDeclaredItemsLocal, lastChangedCurrentItemsLocal);
                    return;
                }

                DocumentItemCollection prefilteredItemsInPacking = null;
                try
                {
                    // Candidates in the committing packing are tried first, with no conversion.
                    prefilteredItemsInPacking = prefilteredItems.FindByPackingId(commitingPacking.Id);
                }
                catch (Exception ex)
                {
                    throw new Exception("block2: " + ex.Message);
                }

                if (prefilteredItemsInPacking == null)
                    throw new Exception("block3");
                
                // Lines are filled in collection order up to their balance (declared minus
                // current). With balances 3 and 5 and a commit of 6, the first line gets 3 and the
                // second gets the remaining 3, which ends the loop.
                if (prefilteredItemsInPacking.Count > 0)
                {
                    foreach (DocumentItem lineToComplete in prefilteredItemsInPacking)
                    {
                        try
                        {
                            decimal lineBalance = lineToComplete.DeclaredQuantity - lineToComplete.CurrentQuantity;
                            // Lines already full or over-filled are skipped.
                            if (lineBalance <= decimal.Zero)
                                continue;
                            DocumentItem newItem;
                            // The remainder fits: the line takes all of it, the recorded part
                            // carries the line's declared amount, and nothing is left.
                            if (lineBalance >= quantityForBaseLine)
                            {
                                lineToComplete.CurrentQuantity = lineToComplete.CurrentQuantity + quantityForBaseLine;
                                newItem = item.Clone();
                                newItem.DeclaredQuantity = lineToComplete.DeclaredQuantity;
                                newItem.CurrentQuantity = quantityForBaseLine;
                                newItem = CommitCurrent(newItem, lineToComplete, comparingFields, combineCurrent, comparingFieldsForCurrentItems);
                                if (!lastChangedCurrentItemsLocal.Contains(newItem))
                                    lastChangedCurrentItemsLocal.Add(newItem);

                                if (!lastChangedDeclaredItemsLocal.Contains(lineToComplete))
                                    lastChangedDeclaredItemsLocal.Add(lineToComplete);
                                quantityForBaseLine = decimal.Zero;
                                break;
                            }
                            else
                            {
                                // The line is filled to its declared amount and only its balance
                                // is recorded; the rest goes on to the next line.
                                lineToComplete.CurrentQuantity = lineToComplete.DeclaredQuantity;

                                quantityForBaseLine -= lineBalance;

                                DocumentItem newItem2 = item.Clone();

                                newItem2.DeclaredQuantity = lineToComplete.DeclaredQuantity;
                                newItem2.CurrentQuantity = lineBalance;

                                newItem2 = CommitCurrent(newItem2, lineToComplete, comparingFields, combineCurrent, comparingFieldsForCurrentItems);

                                if (!lastChangedCurrentItemsLocal.Contains(newItem2))
                                    lastChangedCurrentItemsLocal.Add(newItem2);
                                if (!lastChangedDeclaredItemsLocal.Contains(lineToComplete))
                                    lastChangedDeclaredItemsLocal.Add(lineToComplete);

                            }
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("block4:", ex);
                        }
                    }
                }

                // Anything still left goes through the later stages; a fully placed quantity skips
                // them and reaches the finally block.
                if (quantityForBaseLine != decimal.Zero)
                {
                    // When the commit is not in the base packing, base-packing lines are tried
                    // with the remainder converted to base units, for example 2 boxes of 12 become
                    // 24 units.
                    if (commitingPacking.Id != product.BasePackingId)
                    {
                        DocumentItemCollection prefilteredInBasePacking;
                        try
                        {
                            prefilteredInBasePacking = prefilteredItems.FindByPackingId(product.BasePackingId);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("block5: " + ex.Message);
                        }
                        if (prefilteredInBasePacking == null)
                            throw new Exception("block6");
                        Packing commitingPackingOfBasePackingOfProduct = null;
                        commitingPackingOfBasePackingOfProduct = product.BasePacking;
                        if (prefilteredInBasePacking.Count > 0)
                        {
                            decimal quantityInBasePacking = commitingPacking.ConvertTo(quantityForBaseLine, commitingPackingOfBasePackingOfProduct);

                            foreach (DocumentItem baseLineToComplete in prefilteredInBasePacking)
                            {
                                try
                                {
                                    decimal lineBalance = baseLineToComplete.DeclaredQuantity - baseLineToComplete.CurrentQuantity;
                                    if (lineBalance <= decimal.Zero)
                                        continue;
                                    DocumentItem newItem;
                                    // The base line takes the converted amount, while the recorded
                                    // current part keeps the quantity in the committing packing
                                    // and the line's declared amount expressed in that packing.
                                    if (lineBalance >= quantityInBasePacking)
                                    {
                                        baseLineToComplete.CurrentQuantity = baseLineToComplete.CurrentQuantity + quantityInBasePacking;
                                        newItem = item.Clone();
                                        newItem.DeclaredQuantity = baseLineToComplete.GetDeclaredQuantityInPacking(commitingPacking);
                                        newItem.CurrentQuantity = quantityForBaseLine;
                                        newItem = CommitCurrent(newItem, baseLineToComplete, comparingFields, combineCurrent, comparingFieldsForCurrentItems);
                                        if (!lastChangedCurrentItemsLocal.Contains(newItem))
                                            lastChangedCurrentItemsLocal.Add(newItem);
                                        if (!lastChangedDeclaredItemsLocal.Contains(baseLineToComplete))
                                            lastChangedDeclaredItemsLocal.Add(baseLineToComplete);
                                        quantityForBaseLine = decimal.Zero;
                                        break;
                                    }
                                    else
                                    {
                                        // The line's balance in base units is converted back into
                                        // the committing packing so both remainders shrink by the
                                        // same amount.
                                        decimal quantityCommitedInBasePacking = commitingPacking.ConvertFrom(lineBalance, commitingPackingOfBasePackingOfProduct);
                                        baseLineToComplete.CurrentQuantity = baseLineToComplete.DeclaredQuantity;

                                        quantityForBaseLine -= quantityCommitedInBasePacking;
                                        quantityInBasePacking -= lineBalance;

                                        DocumentItem newItem2 = item.Clone();

                                        newItem2.DeclaredQuantity = baseLineToComplete.GetDeclaredQuantityInPacking(commitingPacking);
                                        newItem2.CurrentQuantity = quantityCommitedInBasePacking;
                                        newItem2 = CommitCurrent(newItem2, baseLineToComplete, comparingFields, combineCurrent, comparingFieldsForCurrentItems);

                                        if (!lastChangedCurrentItemsLocal.Contains(newItem2))
                                            lastChangedCurrentItemsLocal.Add(newItem2);

                                        if (!lastChangedDeclaredItemsLocal.Contains(baseLineToComplete))
                                            lastChangedDeclaredItemsLocal.Add(baseLineToComplete);

                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("block7:", ex);
                                }
                            }
                        }
                        // Fully placed on base-packing lines; nothing else is needed.
                        if (quantityForBaseLine == decimal.Zero)
                            return;
                    }

                    // Every candidate is now tried, whatever its packing. The remainder is
                    // converted into the line's packing; that packing is looked up on the product
                    // first and then on the line itself.
                    for (int i = 0; i < prefilteredItems.Count; i++)
                    {
                        decimal quantityToCommit = 0;
                        DocumentItem lineToComplete = prefilteredItems[i];
                        Packing packingForQuantity = null;
                        try
                        {
                            quantityToCommit = quantityForBaseLine;
                            packingForQuantity = commitingPacking;
                            if (lineToComplete.PackingId != commitingPacking.Id)
                            {
                                packingForQuantity = product.Packings.FindById(lineToComplete.PackingId);
                                if (packingForQuantity == null)
                                    packingForQuantity = lineToComplete.Packing;

                                if (packingForQuantity == null)
                                    throw new ApplicationException(string.Format("Упаковка с кодом '{0}' у товара '{1}' не найдена.", lineToComplete.PackingId, product.Id));

                            }
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("block8: " + ex.Message + ", " + ex.InnerException);

                        }

                        try
                        {
                            decimal lineBalance = lineToComplete.DeclaredQuantity - lineToComplete.CurrentQuantity;

                            if (lineBalance <= decimal.Zero)
                                continue;
                            decimal quantityInLineCurrentPacking = packingForQuantity.ConvertFrom(quantityToCommit, commitingPacking);

                            DocumentItem newItem;
                            // Both sides are rounded to 7 decimal places before comparing, so
                            // conversion rounding does not turn an exact fit into a shortfall.
                            if (Math.Round(lineBalance, 7) >= Math.Round(quantityInLineCurrentPacking, 7))
                            {
                                lineToComplete.CurrentQuantity = lineToComplete.CurrentQuantity + quantityInLineCurrentPacking;
                                newItem = item.Clone();
                                // The recorded part keeps quantities in the committing packing,
                                // with the line's declared amount converted back into it.
                                newItem.DeclaredQuantity = commitingPacking.ConvertFrom(lineToComplete.DeclaredQuantity, packingForQuantity);
                                newItem.CurrentQuantity = quantityToCommit;
                                newItem = CommitCurrent(newItem, lineToComplete, comparingFields, combineCurrent, comparingFieldsForCurrentItems);
                                if (!lastChangedCurrentItemsLocal.Contains(newItem))
                                    lastChangedCurrentItemsLocal.Add(newItem);
                                if (!lastChangedDeclaredItemsLocal.Contains(lineToComplete))
                                    lastChangedDeclaredItemsLocal.Add(lineToComplete);
                                quantityForBaseLine = decimal.Zero;
                                break;
                            }
                            else
                            {
                                // The line is filled to its declared amount, and its balance,
                                // expressed in the committing packing, is taken off what remains.
                                lineToComplete.CurrentQuantity = lineToComplete.DeclaredQuantity;
                                DocumentItem newItem2 = item.Clone();
                                newItem2.DeclaredQuantity = commitingPacking.ConvertFrom(lineToComplete.DeclaredQuantity, packingForQuantity);
                                newItem2.CurrentQuantity = commitingPacking.ConvertFrom(lineBalance, packingForQuantity);
                                newItem2 = CommitCurrent(newItem2, lineToComplete, comparingFields, combineCurrent, comparingFieldsForCurrentItems);

                                if (!lastChangedCurrentItemsLocal.Contains(newItem2))
                                    lastChangedCurrentItemsLocal.Add(newItem2);

                                if (!lastChangedDeclaredItemsLocal.Contains(lineToComplete))
                                    lastChangedDeclaredItemsLocal.Add(lineToComplete);

                                quantityToCommit -= commitingPacking.ConvertFrom(lineBalance, packingForQuantity);
                                quantityForBaseLine = quantityToCommit;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The new message carries only the text of the inner exception, which
                            // can be empty.
                            throw new Exception("block9: " + ex.InnerException);
                        }
                    }
                    // Still nothing left after the cross-packing pass: nothing more to do.
                    if (quantityForBaseLine == decimal.Zero)
                        return;

                    // Quantity beyond every balance goes onto the first same-packing candidate,
                    // which then exceeds its declared amount.
                    if (prefilteredItemsInPacking.Count > 0)
                    {
                        try
                        {
                            DocumentItem prefItem = prefilteredItemsInPacking[0];
                            prefItem.CurrentQuantity += quantityForBaseLine;
                            DocumentItem newItem = item.Clone();
                            newItem.CurrentQuantity = quantityForBaseLine;
                            newItem.DeclaredQuantity = prefItem.DeclaredQuantity;
                            newItem = CommitCurrent(newItem, prefItem, comparingFields, combineCurrent, comparingFieldsForCurrentItems);
                            if (!lastChangedCurrentItemsLocal.Contains(newItem))
                                lastChangedCurrentItemsLocal.Add(newItem);
                            if (!lastChangedDeclaredItemsLocal.Contains(prefilteredItemsInPacking[0]))
                                lastChangedDeclaredItemsLocal.Add(prefilteredItemsInPacking[0]);
                            quantityForBaseLine = decimal.Zero;
                            return;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("block10:", ex);
                        }
                    }

                    // With no same-packing candidate, a new declared line is created with declared
                    // 0 and current set to the remainder; it is marked as created by the server
                    // and gets a fresh Uid, and its clone is committed bound to it. DeleteItem
                    // removes such a line again once its current drops back to 0.
                    try
                    {
                        DocumentItem newDeclared = item.Clone();
                        newDeclared.DeclaredQuantity = 0;
                        newDeclared.CurrentQuantity = quantityForBaseLine;
                        newDeclared.CreatedBy = CreatedBy.Server;
                        newDeclared.Uid = "";
                        newDeclared.CreateGuid();
                        DeclaredItems.Add(newDeclared);
                        DocumentItem newItem = newDeclared.Clone();
                        newItem.CreatedBy = CreatedBy.Server;
                        newItem = CommitCurrent(newItem, newDeclared, comparingFields, combineCurrent, comparingFieldsForCurrentItems);
                        if (!lastChangedCurrentItemsLocal.Contains(newItem))
                            lastChangedCurrentItemsLocal.Add(newItem);
                        if (!lastChangedDeclaredItemsLocal.Contains(newDeclared))
                            lastChangedDeclaredItemsLocal.Add(newDeclared);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("block11:", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the "blockN" ones, reaches the caller wrapped in this
                // message.
                throw new Exception("Ошибка занесения строк в Declared часть.", ex);
            }
            finally
            {
                // Runs on success and failure, so the session and the result always carry the
                // lines changed so far; a later commit overwrites the session entries.
                if (session != null)
                {
                    session["LastChangedCurrentItems"] = lastChangedCurrentItemsLocal;
                    session["LastChangedDeclaredItems"] = lastChangedDeclaredItemsLocal;
                }

                res.Add("LastChangedCurrentItems", lastChangedCurrentItemsLocal);
                res.Add("LastChangedDeclaredItems", lastChangedDeclaredItemsLocal);

                var lastChanged = lastChangedDeclaredItemsLocal;
                // With device info, each changed declared line's Uid is recorded against that
                // device in ServerHostedEditInfo.
                if (di != null && lastChanged != null)
                {
                    foreach (DocumentItem li in lastChanged)
                    {
                        this.ServerHostedEditInfo.Add(di, li.Uid);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the case of exactly one candidate; it takes the whole quantity with no balance
        /// check. With equal packings the quantities are used as they are; otherwise the line's
        /// declared amount is converted into the item's packing for the recorded part, and the
        /// item's quantity into the line's packing for the line. Example: 1 box of 12 committed to
        /// a line in units raises it by 12.
        /// </summary>
        private void CommitDeclared_OnlyOnePrefilteredItem(DocumentItem item, DocumentItem prefilteredItem, StringCollection comparingFields, bool combineCurrent, StringCollection comparingFieldsForCurrentItems,
            DocumentItemCollection lastChangedDeclaredItems, DocumentItemCollection lastChangedCurrentItems)
        {
            DocumentItem prefItem = prefilteredItem;
            DocumentItem newItem = item.Clone();
            if (prefItem.PackingId == newItem.PackingId)
            {
                newItem.DeclaredQuantity = prefItem.DeclaredQuantity;
                prefItem.CurrentQuantity += newItem.CurrentQuantity;
            }
            else
            {
                newItem.DeclaredQuantity = item.Packing.ConvertFrom(prefItem.DeclaredQuantity, prefItem.Packing);
                prefItem.CurrentQuantity += prefItem.Packing.ConvertFrom(item.CurrentQuantity, item.Packing);
            }
            
            DocumentItem newCurrentItem = CommitCurrent(newItem, prefItem, comparingFields, combineCurrent, comparingFieldsForCurrentItems);

            if (!lastChangedCurrentItems.Contains(newCurrentItem))
                lastChangedCurrentItems.Add(newCurrentItem);

            if (!lastChangedDeclaredItems.Contains(prefItem))
                lastChangedDeclaredItems.Add(prefItem);

        }

        /// <summary>
        /// Удаляет массив строк из документа.
        /// </summary>
        /// <param name="removingItems">Коллекция строк для удаления.</param>
        public bool DeleteItems(DocumentItemCollection removingItems)
        {
            // The lines are copied first, so passing CurrentItems itself is possible even though
            // each deletion removes from it. The result is true if any line was deleted.
            bool res = false;

            DocumentItemCollection tmp = new DocumentItemCollection();
            foreach (DocumentItem di in removingItems)
                tmp.Add(di);

            foreach (DocumentItem di in tmp)
            {
                bool localRes = DeleteItem(di);
                res |= localRes;
            }

            return res;
        }

        /// <summary>
        /// Удаляет строчку из документа.
        /// </summary>
		/// <param name="item">Строка для удаления.</param>
        public bool DeleteItem(DocumentItem item)
        {
            // Only current lines can be deleted; anything else returns false and changes nothing.
            if (!this.CurrentItems.Contains(item))
                return false;

            DocumentItem bindedItem = item.BindedLine;
            this.CurrentItems.Remove(item);

            if (bindedItem == null)
                return true;

            // The bound declared line loses the deleted quantity, converted into its own packing
            // when packings differ; an empty packing on the declared line is treated as the same
            // packing.
            if (bindedItem.PackingId == null || bindedItem.PackingId == "" || bindedItem.PackingId == item.PackingId)
            {
                bindedItem.CurrentQuantity -= item.CurrentQuantity;
            }
            else
            {
                decimal quantityToThisPacking = bindedItem.Packing.ConvertFrom(item.CurrentQuantity, item.Packing);
                bindedItem.CurrentQuantity -= quantityToThisPacking;
            }

            // A server-created declared line left with both quantities at zero, as CommitDeclared
            // creates them, is removed as well.
            if (bindedItem.CurrentQuantity == decimal.Zero &&
                bindedItem.DeclaredQuantity == decimal.Zero &&
                bindedItem.CreatedBy == CreatedBy.Server) //только для серверного документа
                this.DeclaredItems.Remove(bindedItem);

            return true;
        }

        /// <summary>
        /// Удаляет указанное кол-во в данном продукте из документа.
        /// </summary>
        /// <param name="item">Продукт, из которого было произведено списание.</param>
        /// <param name="quantity">Кол-во</param>
        /// <param name="packingId">Код упаковки.</param>
        /// <returns>
        /// Кол-во, не удаленное в этом продукте. Если больше нуля, 
        /// удаление кол-ва в данном продукте не произошло на всю величину.
        /// </returns>
        public decimal DeleteItem(DocumentItem item, decimal quantity, string packingId)
        {
            // Single-line form of the quantity-based DeleteItems.
            DocumentItemCollection items = new DocumentItemCollection();
            items.Add(item);
            return this.DeleteItems(items, quantity, packingId);
        }

        /// <summary>
        /// Удаляет указанное кол-во в данных строках документа.
        /// </summary>
        /// <param name="items">Продукт, из которого было произведено списание.</param>
        /// <param name="quantity">Кол-во</param>
        /// <param name="packingId">Код упаковки.</param>
        /// <returns>
        /// Кол-во, не удаленное в этом продукте. Если больше нуля, 
        /// удаление кол-ва в данном продукте не произошло на всю величину.
        /// </returns>
        public decimal DeleteItems(DocumentItemCollection items, decimal quantity, string packingId)
        {
            // Takes a quantity off the given lines and returns what could not be removed, in the
            // requested packing. No lines returns the full quantity; a zero quantity returns zero.
            if (items.Count == 0)
                return quantity;

            if (quantity == 0.0m)
                return quantity;

            // Считаем, что все одного продукта
            string prodId = items[0].ProductId;

            // The packing comes from the product by packingId, else the product's base packing;
            // lines without a product have none.
            Packing commitingPacking = null;
            if (!String.IsNullOrEmpty(prodId) && !String.IsNullOrEmpty(packingId))
                commitingPacking = items[0].Product.Packings.FindById(packingId);
            if(commitingPacking == null && !String.IsNullOrEmpty(prodId))
                commitingPacking = items[0].Product.BasePacking;

            // нам нужно копию, так как есть вероятность, что мы будем удалять объекты во время
            // перебора коллекции, и она будет меняться вместе с исходной...
            items = items.FindByProductId(prodId);
            DocumentItemCollection itms = new DocumentItemCollection();
            foreach (DocumentItem itm in items)
                itms.Add(itm);
            items = itms;


            // Without a product, quantities are compared as they are: a line with exactly the
            // quantity is deleted whole; a total below the quantity deletes nothing and returns
            // the shortfall.
            if (prodId == "" || prodId == null )
            {
                DocumentItemCollection myCurQueryLines = items.FindByCurrentQuantity(quantity);
                if (myCurQueryLines.Count > 0)
                {
                    DeleteItem(myCurQueryLines[0]);
                    return Decimal.Zero;
                }

                decimal curQty = items.GetCurrentQuantityInUnits();
                if (curQty < quantity)
                {
                    return quantity - curQty;
                }

                decimal qty = quantity;
                for (int i = 0; i < items.Count; i++)
                {
                    if (qty == Decimal.Zero)
                        break;
                    if (items[i].CurrentQuantity <= qty)
                    {
                        DocumentItem killme = items[i];
                        qty = qty - killme.CurrentQuantity;
                        DeleteItem(killme);
                        items.Remove(killme);
                        i--;
                    }
                    else
                    {
                        items[i].CurrentQuantity = items[i].CurrentQuantity - qty;
                        if (items[i].BindedLine != null)
                        {
                            // A partially reduced line updates its declared line directly rather
                            // than through DeleteItem.
                            items[i].BindedLine.CurrentQuantity = items[i].BindedLine.CurrentQuantity - qty;
                        }
                        return Decimal.Zero;
                    }
                }
            }
            else
            {
                if (commitingPacking == null)
                    commitingPacking = items[0].Product.BasePacking;

                // With a product, the comparison is in base units: the requested quantity and each
                // line's current are converted with ConvertTo.
                decimal qty = commitingPacking.ConvertTo(quantity);

                for (int i = 0; i < items.Count; i++)
                {
                    decimal qty1 = items[i].Packing.ConvertTo(items[i].CurrentQuantity);
                    if (qty1 == qty)
                    {
                        DeleteItem(items[i]);
                        return Decimal.Zero;
                    }
                }
                decimal curQty = items.GetCurrentQuantityInUnits();
                // A shortfall deletes nothing and is returned converted back into the requested
                // packing.
                if (curQty < qty)
                {
                    decimal curQueryQ = qty - curQty;
                    return commitingPacking.ConvertFrom(curQueryQ);
                }

                for (int i = 0; i < items.Count; i++)
                {
                    if (qty == decimal.Zero)
                        break;
                    DocumentItem item = items[i];
                    decimal thisQty = item.Packing.ConvertTo(item.CurrentQuantity);

                    if (thisQty <= qty)
                    {
                        qty -= thisQty;
                        DeleteItem(item);
                        items.Remove(item);
                        i--;
                    }
                    else
                    {
                        // The rest is taken off this line in its own packing and off its declared
                        // line in that line's packing.
                        item.CurrentQuantity = item.CurrentQuantity - item.Packing.ConvertFrom(qty);

                        if (item.BindedLine != null)
                        {
                            item.BindedLine.CurrentQuantity = item.BindedLine.CurrentQuantity - item.BindedLine.Packing.ConvertFrom(qty);
                        }
                        return Decimal.Zero;
                    }
                }
                
            }
            return Decimal.Zero;
        }

        /// <summary>
        /// Возвращает таблицу по имени.
        /// </summary>
        /// <param name="tableName">Имя таблицы в документе.</param>
        public DocumentTable GetTableByName(string tableName)
        {
            // An existing table is returned; otherwise an empty one is created and added only if
            // the document type declares a table of that name; null otherwise.
            DocumentTable tbl = this.Tables.FindByName(tableName);

            if (tbl != null)
                return tbl;

            if (this.DocumentType == null || this.DocumentType.Tables == null)
                return null;

            DocumentTableInfo tableInfo = this.DocumentType.Tables.FindByName(tableName);

            if (tableInfo == null)
                return null;

            DocumentTable table = new DocumentTable(tableName);
            this.Tables.Add(table);
            return table;
        }

        /// <summary>
        /// Without an appointment: users of every group whose document types include this one. With
        /// one: each '|' entry is tried as a user id, then as a group id whose users are added.
        /// Unknown entries are skipped and duplicate ids appear once.
        /// </summary>
        public IEnumerable<String> GetAllAvaibleUsersForDocument()
        {
            Dictionary<string, string> newUsers = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(this.appointment))
            {
                foreach (UserGroup userGroup in Environment.Instance.Groups)
                    if (userGroup.ContainsDocumentTypeName(this.documentTypeName))
                        foreach (User user in userGroup.Users)
                            if (!newUsers.ContainsKey(user.Id))
                                newUsers.Add(user.Id, user.Id);
            }
            else
            {
                string[] appArr = this.Appointment.Split('|');
                foreach (string str in appArr)
                {
                    User appUser = Environment.Instance.Users.FindById(str);
                    if (appUser != null)
                    {
                        if (!newUsers.ContainsKey(appUser.Id))
                            newUsers.Add(appUser.Id, appUser.Id);
                    }
                    else
                    {
                        UserGroup appGroup = Environment.Instance.Groups.FindById(str);
                        if (appGroup != null)
                        {
                            foreach (User user in appGroup.Users)
                                if (!newUsers.ContainsKey(user.Id))
                                    newUsers.Add(user.Id, user.Id);
                        }
                    }
                }
            }
            return newUsers.Values;
        }

        /// <summary>
        /// Возвращает строку из документа по указанному Uid.
        /// </summary>
        /// <param name="uid">Идентификатор строки.</param>
        public DocumentItem FindItemByUid(string uid)
        {
            // Declared lines are searched first, so a Uid found there hides a current line with
            // the same Uid.
            DocumentItem item = this.DeclaredItems.FindByUid(uid);
            if (item != null)
                return item;

            return this.CurrentItems.FindByUid(uid);
        }

        /// <summary>
        /// Возвращает строку из таблицы в документе по указанному Uid.
        /// </summary>
        /// <param name="uid">Идентификатор строки.</param>
        public Row FindTableRowByUid(string uid)
        {
            // Reads the tables field directly, so a lazy document is not loaded and finds no rows;
            // the first table with a match wins.
            Row row = null;
            foreach (DocumentTable tbl in this.tables)
            {
                row = tbl.Rows.FindByUid(uid);
                if (row != null)
                    break;
            }

            return row;
        }

        /// <summary>
        /// Есть ли в документе строки с перебором относительно заявленного количества
        /// </summary>
        public bool Overloaded
        {
            get
            {
                // Reading DeclaredItems loads the lazy part; the same holds for the three
                // properties below.
                foreach (DocumentItem di in DeclaredItems)
                {
                    if (di.Overload > decimal.Zero) return true;
                }
                return false;
            }
        }

        public bool Underloaded
        {
            get
            {
                // True if any declared line reports Underload above zero.
                foreach (DocumentItem di in DeclaredItems)
                {
                    if (di.Underload > decimal.Zero) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Есть ли в документе строки с перебором или недобором относительно заявленного количества
        /// </summary>
        public bool UnderloadedOrOverloaded
        {
            get
            {
                foreach (DocumentItem di in DeclaredItems)
                {
                    if (di.UnderloadedOrOverloaded)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Полностью ли выполнено задание в документе.
        /// </summary>
        public bool Completed
        {
            get
            {
                // A document with no declared lines counts as completed.
                foreach (DocumentItem di in DeclaredItems)
                {
                    if (di.CurrentQuantity < di.DeclaredQuantity)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Возвращает копию документа.
        /// </summary>
        public Document Clone()
        {
            // Deep copy through an XML round trip, so only serialized data survives; attachments
            // and the data storage are not carried over.
            string xml = WarehouseModel.Serializer.Serialize(this);
            return (Document)WarehouseModel.Serializer.Deserialize(xml);
        }


        /// <summary>
        /// Инициализирует новый экземпляр класса Document.
        /// </summary>
		/// <param name="schema">Описание загружаемого элемента.</param>
		/// <param name="formater">Загружаемый документ.</param>
        public Document(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Экструз полей документа
            _extendedFields = new DocumentExtendedFields(this);
            
            // Reading the XML fills every field; lazy mode depends on the formatter's context
            // parameters.
            DeserializeFull(schema, formater);
        }

        /// <summary>
        /// Reads header attributes, Fields and States, then either stops in lazy mode or reads
        /// Tables, DeclaredItems and CurrentItems. A missing collection is taken from the document
        /// of the same Id already in DocumentStorage, under that document's lock. Read errors of
        /// the collections are swallowed, and the method finishes by subscribing to table events.
        /// </summary>
        private void DeserializeFull(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            barcode = formater.ReadAttribute(schema, "barcode");
            createDate = (System.DateTime)Convertion.Convert(formater.ReadAttribute(schema, "createDate"), typeof(System.DateTime));
            
            //lastChangeDate может отсутствовать в "замороженных" документах, и это значит - он равен createDate:
            var lastChange = Convertion.Convert(formater.ReadAttribute(schema, "lastChangeDate"), typeof(System.DateTime));
            lastChangeDate = lastChange != null ? (DateTime)lastChange : createDate;
            
            description = formater.ReadAttribute(schema, "description");
            deviceId = formater.ReadAttribute(schema, "deviceId");
            deviceIP = formater.ReadAttribute(schema, "deviceIP");
            deviceName = formater.ReadAttribute(schema, "deviceName");
            // Convert.ToBoolean and Convert.ToInt32 turn a null string into false and 0.
            distributeByBarcode = System.Convert.ToBoolean(formater.ReadAttribute(schema, "distributeByBarcode"));
            documentTypeName = formater.ReadAttribute(schema, "documentTypeName");
            id = formater.ReadAttribute(schema, "id");
            licenseStatus = System.Convert.ToInt32(formater.ReadAttribute(schema, "licenseStatus"));
            name = formater.ReadAttribute(schema, "name");
            priority = System.Convert.ToInt32(formater.ReadAttribute(schema, "priority"));
            serverHosted = System.Convert.ToBoolean(formater.ReadAttribute(schema, "serverHosted"));
            appointment = formater.ReadAttribute(schema, "appointment");
            // Appointment is stored as "" rather than null, matching what WriteObjectData writes.
            if (appointment == null)
                appointment = "";

            userId = formater.ReadAttribute(schema, "userId");
            userName = formater.ReadAttribute(schema, "userName");
            warehouseId = formater.ReadAttribute(schema, "warehouseId");

            // A failure while reading Fields or States is swallowed and replaced by an empty
            // collection below.
            try
            {
                fields = formater.ReadNode(this, schema, "Fields") as FieldValueCollection;
            }
            catch{}

            try
            {
                states = formater.ReadNode(this, schema, "States") as DocumentStateCollection;
            }
            catch { }

            if (fields == null)
                fields = new FieldValueCollection();
            if (states == null)
                states = new DocumentStateCollection();

            // A non-empty "FilePath" context value becomes FilePath, which lazy loading later
            // reads from.
            string path = formater.ContextParams.ContainsKey("FilePath") ? formater.ContextParams["FilePath"] as string : "";
            if (!String.IsNullOrEmpty(path))
                this.FilePath = path;

            // Lazy mode needs a client document, a true "LazyMode" flag and a path. The method
            // returns before reading the item collections and before BeginViewTables, leaving the
            // empty collections from the field initializers.
            if (!this.serverHosted && formater.ContextParams.ContainsKey("LazyMode") && (bool)formater.ContextParams["LazyMode"] && !String.IsNullOrEmpty(path))
            {
                this.isLazyState = true;
                return;
            }

            Document lockingDoc = null;

            try
            {
                tables = formater.ReadNode(this, schema, "Tables") as DocumentTableCollection;
            }
            catch { }
            try
            {
                if (tables == null)
                {
                    // The stored document's tables are taken under its lock; reading them may load
                    // that document's lazy part.
                    if (lockingDoc == null)
                        lockingDoc = DocumentStorage.Documents.FindById(id);

                    if (lockingDoc != null)
                    {
                        lock (DocumentStorage.GetDocumentLock(lockingDoc.Id))
                        {
                            tables = lockingDoc.Tables;
                        }
                    }
                    else
                    {
                        this.tables = new DocumentTableCollection();
                    }
                }
                else
                {
                    // Rows read from XML get CreateGuid, as in LoadLazyPartInternal.
                    foreach (var tbl in tables)
                    {
                        foreach (var row in tbl.Rows)
                        {
                            row.CreateGuid();
                        }
                    }
                }

                // Every table, read or taken over, is marked as belonging to this document.
                foreach (var tbl in tables)
                    tbl.SetIsTableInDocument(this);

                try
                {
                    declaredItems = formater.ReadNode(this, schema, "DeclaredItems") as DocumentItemCollection;
                    if (declaredItems == null)
                    {
                        declaredItems = new DocumentItemCollection();
                        // A missing DeclaredItems node again looks up a stored document of the
                        // same Id and takes its declared lines under its lock.
                        lockingDoc = DocumentStorage.Documents.FindById(id);

                        if (lockingDoc != null)
                        {
                            lock (DocumentStorage.GetDocumentLock(lockingDoc.Id))
                                declaredItems = lockingDoc.DeclaredItems;
                        }
                    }
                    declaredItems.InternalSetDocument(this);
                }
                catch { }

                try
                {
                    currentItems = formater.ReadNode(this, schema, "CurrentItems") as DocumentItemCollection;
                    if (currentItems == null)
                    {
                        currentItems = new DocumentItemCollection();
                        if (lockingDoc == null)
                            lockingDoc = DocumentStorage.Documents.FindById(id);

                        if (lockingDoc != null)
                        {
                            lock (DocumentStorage.GetDocumentLock(lockingDoc.Id))
                                currentItems = lockingDoc.CurrentItems;
                        }
                    }
                    currentItems.InternalSetDocument(this);
                }
                catch { }

                // Server-hosted documents get column indexes on both item collections after
                // loading.
                if (this.serverHosted)
                {
                    this.declaredItems.BuildColumnsIndex();
                    this.currentItems.BuildColumnsIndex();
                }
            }
            catch { }

            // Reached only when the collections were read, so the document is fully in memory.
            this.isLazyState = false;

            this.BeginViewTables();
        }

        /// <summary>
        /// Affects only the next WriteObjectData, which writes user and warehouse from this device
        /// and then forgets it.
        /// </summary>
        public void SetDeviceInfo(DeviceInfo di)
        {
            this.di = di;
        }

        /// <summary>
        /// Writes header attributes, Fields, States and the three collections. Finished, InProcess
        /// and Modified are written as computed values. User and warehouse come from the states and
        /// the field, or once from the device set by SetDeviceInfo. A lazy-collection context
        /// writes empty collections; otherwise the properties are read, which loads the lazy part.
        /// </summary>
        public void WriteObjectData (XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "barcode", barcode);
            formater.WriteAttribute(schema, "createDate", createDate);
            formater.WriteAttribute(schema, "lastChangeDate", lastChangeDate);
            formater.WriteAttribute(schema, "description", description);
            formater.WriteAttribute(schema, "deviceId", deviceId);
            formater.WriteAttribute(schema, "deviceIP", deviceIP);
            formater.WriteAttribute(schema, "deviceName", deviceName);
            formater.WriteAttribute(schema, "distributeByBarcode", distributeByBarcode);
            formater.WriteAttribute(schema, "documentTypeName", documentTypeName);
            formater.WriteAttribute(schema, "finished", Finished);
            formater.WriteAttribute(schema, "id", id);
            formater.WriteAttribute(schema, "inProcess", InProcess);
            formater.WriteAttribute(schema, "licenseStatus", licenseStatus);
            formater.WriteAttribute(schema, "modified", Modified);
            formater.WriteAttribute(schema, "name", name);
            formater.WriteAttribute(schema, "priority", priority);
            formater.WriteAttribute(schema, "serverHosted", serverHosted);
            formater.WriteAttribute(schema, "appointment", appointment == null ? "" : appointment);

            if (this.di == null)
            {
                formater.WriteAttribute(schema, "userId", UserId);
                formater.WriteAttribute(schema, "userName", UserName);
                formater.WriteAttribute(schema, "warehouseId", warehouseId);
            }
            else
            {
                formater.WriteAttribute(schema, "userId", di.UserId);
                // The name is null when the device's user id is unknown.
                formater.WriteAttribute(schema, "userName", Authorization.Users.FindById(di.UserId)?.Name);
                formater.WriteAttribute(schema, "warehouseId", di.WarehouseId);

                di = null;
            }

            formater.WriteNode(schema, "Fields", fields);
            formater.WriteNode(schema, "States", states);
            // A lazy-collection context writes empty placeholders, so the file holds only the
            // header and states.
            if (schema.Context is DocumentSerializationContext && (schema.Context as DocumentSerializationContext).LazyCollections)
            {
                var empty_tables = new DocumentTableCollection(true, null);
                formater.WriteNode(schema, "Tables", empty_tables);

                var empty_declareditems = new DocumentItemCollection(true, null);
                formater.WriteNode(schema, "DeclaredItems", empty_declareditems);

                var empty_currentitems = new DocumentItemCollection(true, null);
                formater.WriteNode(schema, "CurrentItems", empty_currentitems);
            }
            else //обычный режим - сохраняем все
            {
                formater.WriteNode(schema, "Tables", this.Tables);
                formater.WriteNode(schema, "DeclaredItems", this.DeclaredItems);
                formater.WriteNode(schema, "CurrentItems", this.CurrentItems);
            }

            // As in DeserializeFull, a non-empty "FilePath" context value replaces FilePath.
            string path = "";
            if (formater.ContextParams.ContainsKey("FilePath"))
                path = formater.ContextParams["FilePath"] as string;
            if (!String.IsNullOrEmpty(path))
                this.FilePath = path;
        }

        /// <summary>
        /// Fields declared on the document type win; the base lookup is used when the type is
        /// unknown or has no such field.
        /// </summary>
        public override FieldInfo GetAssociatedFieldInfo(string fieldName)
        {
            DocumentType dt = Environment.Instance.DocumentTypes.FindByName(DocumentTypeName);
            
            if (dt == null)
                return base.GetAssociatedFieldInfo(fieldName);

            FieldInfo fi = dt.Fields.FindByFieldName(fieldName);

            if (fi != null)
                return fi;

            return base.GetAssociatedFieldInfo(fieldName);
        }

        /// <summary>
        /// A name that is not a field can name a table: an existing table, an empty table created
        /// when the document type declares it, or an empty table for a global table known to
        /// Environment.Instance.Tables. Anything else goes to the base lookup.
        /// </summary>
        public override object GetField(string fieldName)
        {
            FieldInfo fi = this.GetAssociatedFieldInfo(fieldName);
            if (fi == null)
            {
                // The field is null-checked, but the lookup goes through Tables, which loads the
                // lazy part.
                if (this.tables != null)
                {
                    DocumentTable dtable = this.Tables.FindByName(fieldName);
                    if (dtable != null)
                    {
                        dtable.SetIsTableInDocument(this);
                        return dtable;
                    }

                    DocumentType docType = Environment.Instance.DocumentTypes.FindByName(this.documentTypeName);
                    if (docType != null)
                    {
                        DocumentTableInfo dti = docType.Tables.FindByName(fieldName);
                        if (dti != null)
                        {
                            DocumentTable dt = new DocumentTable();
                            dt.Name = fieldName;
                            this.tables.Add(dt);
                            return dt;
                        }
                    }

                    var gt = GetGlobalTable(fieldName);
                    if (gt != null)
                        return gt;
                }
                else
                {
                    var gt = GetGlobalTable(fieldName);
                    if (gt != null)
                        return gt;
                }
            }
            return base.GetField(fieldName);
        }

        /// <summary>
        /// Creates an empty table for a globally defined table and adds it to this document's
        /// tables; null when the name is unknown.
        /// </summary>
        private DocumentTable GetGlobalTable(string tableName)
        {
            var tbl_info = Environment.Instance.Tables.FindByName(tableName);
            if (tbl_info != null)
            {
                var dt = new DocumentTable(tbl_info.Name);
                dt.Name = tableName;
                this.tables.Add(dt);
                return dt;
            }
            return null;
        }

        public ServerHostedEditInfo ServerHostedEditInfo
        {
            // Created on first read; CommitDeclared records edited declared lines per device here.
            get
            {
                if (serverHostedEditInfo == null)
                    serverHostedEditInfo = new ServerHostedEditInfo();
                return serverHostedEditInfo;
            }
        }

        public int WorkingUsersCount
        {

            // Counts devices linked to this document whose last report is no older than 60
            // seconds; one seen 61 seconds ago is left out.
            get
            {
                var res = DeviceStorage.Devices.FindByDocumentId(this.id);
                int count = 0;
                foreach (var r in res)
                {
                    TimeSpan intv = DateTime.Now - r.LastInfoTime;
                    if (intv.TotalSeconds > 60) continue;
                    count++;
                }
                return count;
            }        
        }

        /// <summary>
        /// Класс для сравнения фильтров (индексов) информации в документе.
        /// Используется для определения оптимальных методов поиска (сначала фильтруем по быстрым показателям).
        /// </summary>
        public class DocumentLinesFilterComparer : IComparer<IDocumentLinesFilter>
        {
            private Document document;
            private DocumentItemCollection items;
            private DocumentItem addingItem;
            private StringCollection comparingFields;
            public DocumentLinesFilterComparer(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
            {
                this.document = document;
                this.items = items;
                this.addingItem = addingItem;
                this.comparingFields = comparingFields;
            }

            /// <summary>
            /// Indexed filters come before non-indexed ones, and two non-indexed filters count as
            /// equal. Two indexed filters are ordered by ascending line count, so one covering 5
            /// lines comes before one covering 40.
            /// </summary>
            public int Compare(IDocumentLinesFilter x, IDocumentLinesFilter y)
            {
                if (x.IsIndexed(items, comparingFields) && !y.IsIndexed(items, comparingFields))
                    return -1;
                if (!x.IsIndexed(items, comparingFields) && y.IsIndexed(items, comparingFields))
                    return 1;
                if (!x.IsIndexed(items, comparingFields) && !y.IsIndexed(items, comparingFields))
                    return 0;

                return x.IndexedLinesCount(document, items, addingItem, comparingFields) - y.IndexedLinesCount(document, items, addingItem, comparingFields);
            }
        }

        /// <summary>
        /// Gives the document the collection that the Raise methods notify about in-process hash
        /// changes; passing null turns those notifications off.
        /// </summary>
        public void SetDocumentHashCollection(DocumentCollection parentCollection)
        {
            this._hashDocumentCollection = parentCollection;
        }
    }



}
