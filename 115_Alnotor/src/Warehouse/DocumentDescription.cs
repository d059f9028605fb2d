/*
 * Holds a flat summary of a document that can be built from a Document or read from and written to
 * XML. The summary covers ids, name, user, dates, state flags, warehouse, barcode, priority,
 * description and extra field values. The Document constructor copies the scalar values one by
 * one, then FillExpandableFields copies the extra field values that are set. The XML constructor
 * and WriteObjectData use the same attribute names plus a Fields node. GetAssociatedFieldInfo
 * resolves field metadata through the document type named by DocumentTypeName when an environment
 * is current.
 */
using System;
using System.Text;
using Alnotor.Data.SQLite;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using Alnotor.DataStorage.Consumables;
using Alnotor.DataStorage.Querying;
using Alnotor.DataStorage.QueryExpressions;
using System.Runtime.InteropServices;
using Alnotor.DataCollection.Converters;
using System.Reflection;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Object)]
    [EntityBind("Alnotor.Warehouse.DocumentDescription")]
    [Guid("33411B48-EF60-4691-BAF3-8AE9F1F84E8E")]
    [ComVisible(true)]
    [System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.DocumentDescription")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class DocumentDescription : Expandable, IXmlSelfSerializable
    {
        #region Private Fields

        private string id;
        private string name;
        private string appointment;
        private string userId;
        private string userName;
        private DateTime createDate;
        private string documentTypeName;
        private bool modified;
        private bool inProcess;
        private bool finished;
        private string warehouseId;
        private string barcode;
        private int priority;
        private string description;
        private bool distributeByBarcode;
        /// <summary>
        /// Both flags start false. serverHosted is copied from the document and read from XML,
        /// while notOpenedYet changes only through its property.
        /// </summary>
        private bool serverHosted = false;
        private bool notOpenedYet = false;

        #endregion Private Fields

        #region Member

        /// <summary>
        /// Leaves every value at its default, so AutoAppointed reads true until something sets it.
        /// </summary>
        public DocumentDescription() { }

        /// <summary>
        /// When an environment is current and a type with this DocumentTypeName exists, that type's
        /// result is returned directly with no fallback. The base lookup is used only when there is
        /// no environment or no type by that name.
        /// </summary>
        public override FieldInfo GetAssociatedFieldInfo(string fieldName)
        {
            if (Alnotor.Reflect.Environment.Current != null)
            {
                DocumentType dt = Alnotor.Reflect.Environment.Current.DocumentTypes.FindByName(DocumentTypeName);
                if (dt != null)
                {
                    return dt.Fields.FindByFieldName(fieldName);
                }
            }

            return base.GetAssociatedFieldInfo(fieldName);
        }

        /// <summary>
        /// AutoAppointed is copied through its property, which stores the opposite value in
        /// distributeByBarcode. NotOpenedYet is not copied and stays false.
        /// </summary>
        public DocumentDescription(Document doc)
        {
            this.id = doc.Id;
            this.barcode = doc.Barcode;
            this.name = doc.Name;
            this.appointment = doc.Appointment;
            this.userId = doc.UserId;
            this.userName = doc.UserName;
            this.createDate = doc.CreateDate;
            this.documentTypeName = doc.DocumentTypeName;
            this.modified = doc.Modified;
            this.ModifiedDate = doc.ModifiedDate;
            this.inProcess = doc.InProcess;
            this.finished = doc.Finished;
            this.FinishedDate = doc.FinishedDate;
            this.warehouseId = doc.WarehouseId;
            this.priority = doc.Priority;
            this.AutoAppointed = doc.AutoAppointed;
            this.priority = doc.Priority;
            this.serverHosted = doc.ServerHosted;
            this.description = doc.Description;
            FillExpandableFields(doc);
        }

        /// <summary>
        /// Clears earlier values first, so a repeated call replaces the set rather than merging
        /// into it. Items whose Value is null are skipped; for example, a document with three
        /// fields, one of them unset, yields two.
        /// </summary>
        public void FillExpandableFields(Document doc)
        {
            this.Fields.Clear();
            foreach (FieldValue item in doc.Fields)
            {
                if ((item.Value != null))
                    this.Fields.Add(item);
            }
        }

        #endregion Member

        #region Properties

        [PrimaryAttribute]
        public string Id
        {
            get { return id; }
            // Like the other checked setters, this assigns only when the value differs and raises
            // no notification.
            set
            {
                if (id != value)
                {
                    id = value;
                }
            }
        }


        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                }
            }
        }


        public string Appointment
        {
            get { return appointment; }
            set
            {
                if (appointment != value)
                {
                    appointment = value;
                }
            }
        }


        public string UserId
        {
            get { return userId; }
            set
            {
                if (userId != value)
                {
                    userId = value;
                }
            }
        }


        public string UserName
        {
            get { return userName; }
            set
            {
                if (userName != value)
                {
                    userName = value;
                }
            }
        }


        public DateTime CreateDate
        {
            get { return createDate; }
            set
            {
                if (createDate != value)
                {
                    createDate = value;
                }
            }
        }

        /// <summary>
        /// Plain auto-properties without the equality check; both constructors set them.
        /// </summary>
        public DateTime ModifiedDate { get; set; }

        public DateTime FinishedDate { get; set; }

        public string DocumentTypeName
        {
            get { return documentTypeName; }
            set
            {
                if (documentTypeName != value)
                {
                    documentTypeName = value;
                }
            }
        }


        public bool Modified
        {
            get { return modified; }
            set
            {
                if (modified != value)
                {

                    modified = value;
                }
            }
        }


        public bool InProcess
        {
            get { return inProcess; }
            set
            {
                if (inProcess != value)
                {

                    inProcess = value;
                }
            }
        }


        public bool Finished
        {
            get { return finished; }
            set
            {
                if (finished != value)
                {

                    finished = value;
                }
            }
        }


        public string WarehouseId
        {
            get { return warehouseId; }
            set
            {
                if (warehouseId != value)
                {
                    warehouseId = value;
                }
            }
        }


        public string Barcode
        {
            get { return barcode; }
            set
            {
                if (barcode != value)
                {
                    barcode = value;
                }
            }
        }


        public int Priority
        {
            get { return priority; }
            set
            {
                if (priority != value)
                {
                    priority = value;
                }
            }
        }


        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                }
            }
        }

        /// <summary>
        /// Shares its field with AutoAppointed, so setting this to true makes AutoAppointed false.
        /// </summary>
        [Obsolete("Смотри AutoAppointed")]
        public bool DistributeByBarcode
        {
            get { return distributeByBarcode; }
            set
            {
                if (distributeByBarcode != value)
                {
                    distributeByBarcode = value;
                }
            }
        }

        /// <summary>
        /// Derived and not stored. XML carries only distributeByBarcode, so distributeByBarcode
        /// True reads back as AutoAppointed false.
        /// </summary>
        [XmlSerializable]
        public bool AutoAppointed
        {
            get { return !distributeByBarcode; }
            set { distributeByBarcode = !value; }
        }

        public bool ServerHosted
        {
            get { return serverHosted; }
            set { serverHosted = value; }
        }

        #endregion Properties

        #region IXmlSelfSerializable

        /// <summary>
        /// Reads each value as an attribute and converts it: dates through Convertion.Convert,
        /// three flags through Convertion.ToBoolean, and the other two flags and priority through
        /// Convert.
        /// </summary>
        public DocumentDescription(XmlSerializationSchema schema, XmlSerializationFormatter formater) //XML десериализация
        {

            barcode = formater.ReadAttribute(schema, "barcode", false);
            // The cast unboxes the converted value, so the conversion must produce a DateTime or
            // this line throws.
            createDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "createDate", false), typeof(DateTime));
            description = formater.ReadAttribute(schema, "description", false);
            // Only the stored field is read; AutoAppointed follows from it.
            distributeByBarcode = Convert.ToBoolean(formater.ReadAttribute(schema, "distributeByBarcode", false));
            documentTypeName = formater.ReadAttribute(schema, "documentTypeName", false);
            finished = Convert.ToBoolean(formater.ReadAttribute(schema, "finished", false));
            FinishedDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "finishedDate", false), typeof(DateTime));
            id = (string)formater.ReadAttribute(schema, "id", false);
            inProcess = Convertion.ToBoolean(formater.ReadAttribute(schema, "inProcess", false));
            modified = Convertion.ToBoolean(formater.ReadAttribute(schema, "modified", false));
            ModifiedDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "modifiedDate", false), typeof(DateTime));
            name = (string)formater.ReadAttribute(schema, "name", false);
            priority = Convert.ToInt32(formater.ReadAttribute(schema, "priority", false));
            serverHosted = Convertion.ToBoolean(formater.ReadAttribute(schema, "serverHosted", false));
            appointment = (string)formater.ReadAttribute(schema, "appointment", false);
            userId = (string)formater.ReadAttribute(schema, "userId", false);
            userName = (string)formater.ReadAttribute(schema, "userName", false);
            warehouseId = (string)formater.ReadAttribute(schema, "warehouseId", false);

            // Any exception while reading the Fields node is swallowed. A missing node, or one
            // that is not a FieldValueCollection, leaves an empty collection, so fields is never
            // null after this constructor.
            try
            {
                fields = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection; //! EXP Fields Deserialize
            }
            catch { }
            if (fields == null)
                fields = new FieldValueCollection();



        }

        /// <summary>
        /// Writes the same attribute names the XML constructor reads, in the same order, then the
        /// Fields node. AutoAppointed travels only through distributeByBarcode.
        /// </summary>
        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater) // XML сериализация
        {
            formater.WriteAttribute(schema, "barcode", barcode, false);
            formater.WriteAttribute(schema, "createDate", createDate, false);
            formater.WriteAttribute(schema, "description", description, false);
            formater.WriteAttribute(schema, "distributeByBarcode", distributeByBarcode, false);
            formater.WriteAttribute(schema, "documentTypeName", documentTypeName, false);
            formater.WriteAttribute(schema, "finished", finished, false);
            formater.WriteAttribute(schema, "finishedDate", FinishedDate, false);
            formater.WriteAttribute(schema, "id", id, false);
            formater.WriteAttribute(schema, "inProcess", inProcess, false);
            formater.WriteAttribute(schema, "modified", modified, false);
            formater.WriteAttribute(schema, "modifiedDate", ModifiedDate, false);
            formater.WriteAttribute(schema, "name", name, false);
            formater.WriteAttribute(schema, "priority", priority, false);
            formater.WriteAttribute(schema, "serverHosted", serverHosted, false);
            formater.WriteAttribute(schema, "appointment", appointment, false);
            formater.WriteAttribute(schema, "userId", userId, false);
            formater.WriteAttribute(schema, "userName", userName, false);
            formater.WriteAttribute(schema, "warehouseId", warehouseId, false);
            formater.WriteNode(schema, "Fields", (object)fields, false);
            

        }

        /// <summary>
        /// Neither the XML constructor nor WriteObjectData handles this value, so a description
        /// read from XML starts with false.
        /// </summary>
        [XmlSerializable]
        public bool NotOpenedYet
        {
            get { return notOpenedYet; }
            set { notOpenedYet = value; }
        }
        #endregion IXmlSelfSerializable

    }
}
