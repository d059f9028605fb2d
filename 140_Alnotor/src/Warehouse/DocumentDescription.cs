/*
 * Keeps a summary copy of a warehouse document's header data: ids, owner, dates, status flags,
 * priority, and the extended field values that are not null. A description is built from a
 * Document, copied by Clone through the private copy constructor, or read from XML by the
 * schema/formatter constructor. WriteObjectData writes it back under the same attribute names that
 * constructor reads. Field metadata lookups try the DocumentType named by DocumentTypeName first
 * and fall back to the base class. Equality compares Id only, so collections that search by Equals
 * match descriptions by Id.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    [EntityBind("Alnotor.Warehouse.DocumentDescription")]
    [EntityType(EntityTypeCode.Class)]
    [System.Runtime.InteropServices.Guid("240bce8e-7811-4c3d-994e-ea84638fec48")]
    public class DocumentDescription : Expandable, IXmlSelfSerializable, ICloneable
    {
        private string id;
        private string name;
        private string appointment;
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
        /// <summary>
        /// Single store behind both DistributeByBarcode and AutoAppointed; AutoAppointed reads and
        /// writes its inverse.
        /// </summary>
        private bool distributeByBarcode;
        /// <summary>
        /// Together with the Id prefix, this decides CreatedOnPDA.
        /// </summary>
        private bool serverHosted;
        /// <summary>
        /// Only the NotOpenedYet property sets this. Neither copying constructor copies it, and
        /// neither the XML constructor nor WriteObjectData handles it, so a clone or a reread
        /// description starts with false.
        /// </summary>
        private bool notOpenedYet;

        public DocumentDescription()
        {
        }

        /// <summary>
        /// When the document has no UserId (null or empty), UserName is used in its place. For
        /// example, UserId "" with UserName "clerk1" stores UserId "clerk1". DistributeByBarcode is
        /// copied indirectly, through the AutoAppointed setter.
        /// </summary>
        public DocumentDescription(Document doc)
        {
            this.id = doc.Id;
            this.barcode = doc.Barcode;
            this.name = doc.Name;
            this.appointment = doc.Appointment;
            this.userName = doc.UserName;
            this.UserId = string.IsNullOrEmpty(doc.UserId) ? doc.UserName : doc.UserId;
            this.createDate = doc.CreateDate;
            this.documentTypeName = doc.DocumentTypeName;
            this.Modified = doc.Modified;
            this.ModifiedDate = doc.ModifiedDate;
            this.InProcess = doc.InProcess;
            this.Finished = doc.Finished;
            this.FinishedDate = doc.FinishedDate;
            this.warehouseId = doc.WarehouseId;
            this.priority = doc.Priority;
            this.AutoAppointed = doc.AutoAppointed;
            this.priority = doc.Priority;
            this.serverHosted = doc.ServerHosted;
            this.description = doc.Description;
            // Only fields whose value is not null are taken over; see FillExpandableFields.
            this.FillExpandableFields(doc);
        }

        /// <summary>
        /// Used only by Clone. It applies the same UserId fallback as the Document constructor and
        /// rebuilds every field as a new FieldValue with the same name and value. The clone
        /// therefore gets its own field list, while the values themselves are the same objects.
        /// </summary>
        private DocumentDescription(DocumentDescription documentDescription)
        {
            this.id = documentDescription.Id;
            this.barcode = documentDescription.Barcode;
            this.name = documentDescription.Name;
            this.appointment = documentDescription.Appointment;
            this.userName = documentDescription.UserName;
            this.UserId = string.IsNullOrEmpty(documentDescription.UserId) ? documentDescription.UserName : documentDescription.UserId;
            this.createDate = documentDescription.CreateDate;
            this.documentTypeName = documentDescription.DocumentTypeName;
            this.Modified = documentDescription.Modified;
            this.ModifiedDate = documentDescription.ModifiedDate;
            this.InProcess = documentDescription.InProcess;
            this.Finished = documentDescription.Finished;
            this.FinishedDate = documentDescription.FinishedDate;
            this.warehouseId = documentDescription.WarehouseId;
            this.priority = documentDescription.Priority;
            this.AutoAppointed = documentDescription.AutoAppointed;
            this.priority = documentDescription.Priority;
            this.serverHosted = documentDescription.ServerHosted;
            this.description = documentDescription.Description;
            this.CloneExpandableFields(documentDescription);
        }

        public bool CreatedOnPDA
        {
            get
            {
                // True only when the description is not server hosted and its Id begins with
                // "new_". If serverHosted is false and Id is null, StartsWith is called on null
                // and throws.
                if (!serverHosted && Id.StartsWith("new_"))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Same answer as CreatedOnPDA; FindByIsDeviceCreated in the collection filters on this
        /// name.
        /// </summary>
        public bool IsDeviceCreated => CreatedOnPDA;

        [Intellisense(false)]
        public string GetAttachmentsFolderName()
        {
            return DocumentAttachments.GetAttachmentsFolderName(this, false);
        }

        [Intellisense(false)]
        public string GetCommonDocumentFileName()
        {
            // Builds the type name, an underscore, the normalized Id and ".xml". For example, type
            // "Receipt" with an Id that normalization leaves as "new_15" gives
            // "Receipt_new_15.xml".
            return DocumentTypeName + "_" + FileNameNormalizer.NormalizeFileNameString(Id) + ".xml";
        }

        [Intellisense(false)]
        public string GetTempDocumentFileNameByDocumentType()
        {
            // Same pattern as GetCommonDocumentFileName with a "tmp_" prefix and a ".tmp" suffix;
            // the example above gives "tmp_Receipt_new_15.tmp".
            return "tmp_" + DocumentTypeName + "_" + FileNameNormalizer.NormalizeFileNameString(Id) + ".tmp";
        }

        [Intellisense(false)]
        public override FieldInfo GetAssociatedFieldInfo(string fieldName)
        {
            // The type is looked up by name on every call. An unknown type, or a field that type
            // does not declare, falls back to the base implementation.
            DocumentType docType = Environment.DocumentTypes.FindByName(this.DocumentTypeName);
            if (docType == null)
                return base.GetAssociatedFieldInfo(fieldName);
            FieldInfo fieldInfo = docType.Fields.FindByFieldName(fieldName);
            if (fieldInfo != null)
                return fieldInfo;
            return base.GetAssociatedFieldInfo(fieldName);
        }

        [Intellisense(false)]
        public override FieldGroup GetAssociatedFieldGroup(string groupName)
        {
            DocumentType docType = Environment.DocumentTypes.FindByName(this.DocumentTypeName);
            if (docType == null)
                return base.GetAssociatedFieldGroup(groupName);
            // Searches for the group among the document type's fields, with the same fallback to
            // the base class as GetAssociatedFieldInfo.
            FieldGroup fieldGroup = this.GetFieldGroup(groupName, docType.Fields);
            if (fieldGroup != null)
                return fieldGroup;
            return base.GetAssociatedFieldGroup(groupName);
        }

        [Intellisense(false)]
        public void FillExpandableFields(Document doc)
        {
            // Clearing first makes a repeated call replace the fields instead of adding to them.
            this.Fields.Clear();
            foreach (FieldValue field in doc.Fields)
            {
                // Null-valued fields are dropped, so a field missing here may still exist on the
                // document with a null value. The document's FieldValue objects are handed to Add,
                // whereas CloneExpandableFields builds new ones.
                if (field.Value != null)
                    this.Fields.Add(field);
            }
        }

        [Intellisense(false)]
        private void CloneExpandableFields(DocumentDescription documentDescription)
        {
            this.Fields.Clear();
            foreach (FieldValue field in documentDescription.Fields)
            {
                string fieldName = field.FieldName;
                object obj = field.Value;
                this.Fields.Add(new FieldValue(fieldName, obj));
            }
        }

        [Primary]
        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                // Equal values skip the assignment. String != compares by value, ordinally, and
                // null equals null. Most setters below follow this pattern; it has no side effect
                // beyond the assignment.
                if (!(this.id != value))
                    return;
                this.id = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (!(this.name != value))
                    return;
                this.name = value;
            }
        }

        public string Appointment
        {
            get
            {
                return this.appointment;
            }
            set
            {
                if (!(this.appointment != value))
                    return;
                this.appointment = value;
            }
        }

        /// <summary>
        /// Has no backing field. Each constructor fills it from the user name when it is empty.
        /// </summary>
        public string UserId { get; set; }

        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                if (!(this.userName != value))
                    return;
                this.userName = value;
            }
        }

        public User User
        {
            get
            {
                // Looks the user up by id first, then by name; returns null when neither lookup
                // finds one.
                User user = Authorization.Users.FindById(UserId);
                if (user == null)
                    user = Authorization.Users.FindByName(UserName);
                return user;
            }
            set
            {
                // The setter reads value.Name, so it needs a non-null User.
                UserName = value.Name;
                UserId = value.Id;
            }
        }

        public DateTime CreateDate
        {
            get
            {
                return this.createDate;
            }
            set
            {
                if (!(this.createDate != value))
                    return;
                this.createDate = value;
            }
        }

        public string DocumentTypeName
        {
            get
            {
                return this.documentTypeName;
            }
            set
            {
                if (!(this.documentTypeName != value))
                    return;
                this.documentTypeName = value;
            }
        }

        [Intellisense(false)]
        [XmlSerializable(XmlSerializationType.AttributeOrElement)]
        public DocumentType DocumentType
        {
            get
            {
                // A null or empty type name returns null without a lookup.
                if (string.IsNullOrEmpty(this.documentTypeName))
                    return null;
                return Environment.DocumentTypes.FindByName(this.documentTypeName);
            }
        }

        public bool Modified
        {
            get
            {
                return this.modified;
            }
            set
            {
                if (!(this.modified != value))
                    return;
                this.modified = value;
            }
        }

        public bool InProcess
        {
            get
            {
                return this.inProcess;
            }
            set
            {
                if (!(this.inProcess != value))
                    return;
                this.inProcess = value;
            }
        }

        public bool Finished
        {
            get
            {
                return this.finished;
            }
            set
            {
                if (!(this.finished != value))
                    return;
                this.finished = value;
            }
        }

        /// <summary>
        /// Auto-properties with no change check; constructors and the XML reader set them directly.
        /// </summary>
        public DateTime ModifiedDate { get; set; }

        public DateTime FinishedDate { get; set; }

        public string WarehouseId
        {
            get
            {
                return this.warehouseId;
            }
            set
            {
                if (!(this.warehouseId != value))
                    return;
                this.warehouseId = value;
            }
        }

        public string Barcode
        {
            get
            {
                return this.barcode;
            }
            set
            {
                if (!(this.barcode != value))
                    return;
                this.barcode = value;
            }
        }

        public int Priority
        {
            get
            {
                return this.priority;
            }
            set
            {
                if (this.priority == value)
                    return;
                this.priority = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                if (!(this.description != value))
                    return;
                this.description = value;
            }
        }

        [Intellisense(false)]
        public bool DistributeByBarcode
        {
            get
            {
                return this.distributeByBarcode;
            }
            set
            {
                if (this.distributeByBarcode == value)
                    return;
                this.distributeByBarcode = value;
            }
        }

        [XmlSerializable(XmlSerializationType.AttributeOrElement)]
        public bool AutoAppointed
        {
            get
            {
                // Inverse of distributeByBarcode. Setting AutoAppointed to true makes
                // DistributeByBarcode false, and the reverse.
                return !this.distributeByBarcode;
            }
            set
            {
                this.distributeByBarcode = !value;
            }
        }

        public bool ServerHosted
        {
            get
            {
                return this.serverHosted;
            }
            set
            {
                this.serverHosted = value;
            }
        }

        [XmlSerializable(XmlSerializationType.AttributeOrElement)]
        public bool NotOpenedYet
        {
            get
            {
                return this.notOpenedYet;
            }
            set
            {
                this.notOpenedYet = value;
            }
        }

        public override string ToString()
        {
            // Joins description, barcode, warehouse id, type name, CreateDate in invariant-culture
            // format, user name and name, separated by single spaces and ending with a trailing
            // space. Each field is then appended after another space, and a null field adds
            // nothing. SelectContainsAllStrings searches this text.
            string str = this.description + " " + this.barcode + " " + this.warehouseId + " " + this.documentTypeName + " " + this.CreateDate.ToString((IFormatProvider)System.Globalization.CultureInfo.InvariantCulture) + " " + this.userName + " " + this.name + " ";
            if (this.fields != null)
            {
                foreach (object field in this.fields)
                    str = str + " " + (field == null ? (string)null : field.ToString());
            }
            return str;
        }

        public object Clone()
        {
            // Returns an independent description through the private copy constructor; see its
            // field-copy rules.
            return new DocumentDescription(this);
        }

        /// <summary>
        /// Reads each attribute under the same name WriteObjectData writes. After this constructor,
        /// fields is never null and UserId is empty only when userName is too.
        /// </summary>
        public DocumentDescription(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            barcode = formater.ReadAttribute(schema, "barcode", false);
            createDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "createDate", false), typeof(DateTime));
            description = formater.ReadAttribute(schema, "description", false);
            // distributeByBarcode and priority go through System.Convert. A null value becomes
            // false or 0 there, while text that is not a boolean or an integer throws
            // FormatException.
            distributeByBarcode = Convert.ToBoolean(formater.ReadAttribute(schema, "distributeByBarcode", false));
            documentTypeName = formater.ReadAttribute(schema, "documentTypeName", false);
            finished = Convertion.ToBoolean(formater.ReadAttribute(schema, "finished", false));
            FinishedDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "finishedDate", false), typeof(DateTime));
            id = formater.ReadAttribute(schema, "id", false);
            inProcess = Convertion.ToBoolean(formater.ReadAttribute(schema, "inProcess", false));
            modified = Convertion.ToBoolean(formater.ReadAttribute(schema, "modified", false));
            ModifiedDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "modifiedDate", false), typeof(DateTime));
            name = formater.ReadAttribute(schema, "name", false);
            priority = Convert.ToInt32(formater.ReadAttribute(schema, "priority", false));
            serverHosted = Convertion.ToBoolean(formater.ReadAttribute(schema, "serverHosted", false));
            appointment = formater.ReadAttribute(schema, "appointment", false);
            UserId = formater.ReadAttribute(schema, "userId", false);
            userName = formater.ReadAttribute(schema, "userName", false);
            warehouseId = formater.ReadAttribute(schema, "warehouseId", false);

            // Any failure reading the Fields node is ignored and leaves an empty field collection,
            // so the header attributes are still loaded.
            try
            {
                fields = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
            }
            catch
            {
            }

            if (fields == null)
                fields = new FieldValueCollection();

            // Same UserId fallback as the other constructors, applied after both attributes are
            // read.
            if (string.IsNullOrEmpty(UserId))
                UserId = userName;
        }

        public override bool Equals(object obj)
        {
            DocumentDescription other = obj as DocumentDescription;
            // Two descriptions are equal when their Ids match, even if every other value differs.
            // Two null Ids are also equal.
            return other != null && Id == other.Id;
        }

        [Intellisense(false)]
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Attribute names must stay in step with the XML constructor, which reads each one
            // back by name; the Fields node is written after the attributes.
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
            formater.WriteAttribute(schema, "userId", UserId, false);
            formater.WriteAttribute(schema, "userName", userName, false);
            formater.WriteAttribute(schema, "warehouseId", warehouseId, false);
            formater.WriteNode(schema, "Fields", fields, false);
        }
    }
}
