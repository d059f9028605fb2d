#region Using directives
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Compact;
#endregion
namespace Alnotor.Warehouse {
    /// <summary> Document element collection. </summary>
    [EntityType(EntityTypeCode.Enumerable)]
    public class DocumentCollection : CollectionBase, ISerializable, IExpandable {
        /// <summary>
        /// The type is cached once per process in a static field and shared by every instance.
        /// </summary>
        private static Type thisType;
        /// <summary> Create a new empty collection. </summary>
        public DocumentCollection() {}
        /// <summary> Create a new collection filled with the provided collection. </summary>
        public DocumentCollection(ICollection collection) {
            if (collection == null) { throw new ArgumentNullException("collection"); }
            // Exception if any element of the array isn't a Document object.
            foreach (object o in collection) { OnValidate(o); }
            // As in the other constructor path, items bypass OnInsert, although this collection
            // defines no duplicate rule anyway.
            InnerList.AddRange(collection);
        }
        private DocumentCollection(SerializationInfo info, StreamingContext context) {
            Array a   = info.GetValue("_items", typeof (object)) as Array;
            int   cnt = (int)Convertion.Convert(info.GetValue("_count", typeof (string)), typeof (int));
            // The private "list" field of CollectionBase is replaced through reflection to restore
            // the items without running validation hooks.
            typeof (System.Collections.CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, new ArrayList(a));
        }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("_items", InnerList.ToArray());
            info.AddValue("_count", InnerList.Count);
        }
        /// <summary> See <see cref="CollectionBase"/> for more info. </summary>
        protected override void OnValidate(object element) {
	        if (element == null || !typeof (Document).IsAssignableFrom(element.GetType())) {
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof (Document).FullName + " type");
            }
            base.OnValidate(element);
        }
        /// <summary> DocumentCollection cannot be changed. </summary>
        protected override void OnSet(int index, object oldValue, object newValue) {
            // Indexer assignment is blocked; Sort reorders items with Remove and Insert instead.
            throw new NotSupportedException();
        }
        /// <summary> Add a Document box to the collection. </summary>
        public int Add(Document document) { return List.Add(document); }
        /// <summary> Get index of a Document in the collection. </summary>
        public int IndexOf(Document document) { return List.IndexOf(document); }
        /// <summary> Check if the collection contains specified Document. </summary>
        public bool Contains(Document document) { return List.Contains(document); }
        /// <summary> Remove a Document box from the collection. </summary>
        public void Remove(Document document) { List.Remove(document); }
        /// <summary> Get Document box by its index in the collection. </summary>
        public Document this[int index] {
            get { return List[index] as Document; }
        }
        /// <summary> Find Document box by its Id. </summary>
        public Document FindById(String id) {
            if (Count == 0) { return null; }
            foreach (Document doc in this) {
                // Ids are not checked for uniqueness, so the first match in list order wins.
                if (doc.Id == id) { return doc; }
            }
            return null;
        }
        /// <summary> Find all Document boxes with specified value of Name. </summary>
        public DocumentCollection FindByName(String name) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.Name == name) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of UserId. </summary>
        public DocumentCollection FindByUserId(String userId) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.UserId == userId) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of UserName. </summary>
        public DocumentCollection FindByUserName(String userName) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.UserName == userName) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of Appointment. </summary>
        public DocumentCollection FindByAppointment(String appointment) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.Appointment == appointment) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of CreateDate. </summary>
        public DocumentCollection FindByCreateDate(DateTime createDate) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.CreateDate == createDate) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of DocumentTypeName. </summary>
        public DocumentCollection FindByDocumentTypeName(String documentTypeName) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.DocumentTypeName == documentTypeName) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of Modified. </summary>
        public DocumentCollection FindByModified(Boolean modified) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.Modified == modified) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of InProcess. </summary>
        public DocumentCollection FindByInProcess(Boolean inProcess) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.InProcess == inProcess) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of Finished. </summary>
        public DocumentCollection FindByFinished(Boolean finished) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.Finished == finished) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified values of Finished consider by specified user state. </summary>
        public DocumentCollection FindByFinished(String userId, Boolean finished) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                // When asking for finished documents, a document that is finished overall is
                // always included whatever the user's own state.
                if (finished && doc.Finished) { collection.Add(doc); continue; }
                // When asking for unfinished documents, a document that is finished overall is
                // always excluded.
                if (!finished && doc.Finished) continue;
                DocumentState state = doc.States.FindByUserId(userId);
                // Otherwise the user's DocumentState decides: a missing state counts as
                // unfinished, so documents the user never touched appear in the unfinished list.
                if ((finished && state != null && state.Finished == true) || (!finished && (state == null || state.Finished == false))) {
                    collection.Add(doc);
                }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of WarehouseId. </summary>
        public DocumentCollection FindByWarehouseId(String warehouseId) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.WarehouseId == warehouseId) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of Barcode. </summary>
        public DocumentCollection FindByBarcode(String barcode) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.Barcode == barcode) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of Priority. </summary>
        public DocumentCollection FindByPriority(Int32 priority) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.Priority == priority) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of Description. </summary>
        public DocumentCollection FindByDescription(String description) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.Description == description) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary> Find all Document boxes with specified value of DistributeByBarcode. </summary>
        public DocumentCollection FindByDistributeByBarcode(Boolean distributeByBarcode) {
            if (Count == 0) { return new DocumentCollection(); }
            DocumentCollection collection = new DocumentCollection();
            foreach (Document doc in this) {
                if (doc.DistributeByBarcode == distributeByBarcode) { collection.Add(doc); }
            }
            return collection;
        }
        /// <summary>
        /// Sorts collection by priority and create date;
        /// finished documents may have priority greater then unfinished, but documents with
        /// finished status at current moment go to the end of collection (see mantis 4281)
        /// </summary>
        public void Sort() {
            // Empty and single-element collections are already ordered.
            if (Count <= 1) { return; }
            // check maximum required iterations (if array already sorted we stop fast)
            Boolean needSort = true;
            // Bubble sort that repeats passes until one makes no swap, so an already sorted list
            // costs a single pass.
            while (needSort) {
                needSort = false;
                for (int i = 0; i < Count - 1; i++) {
                    // Unfinished documents get 1000 added so they outrank finished ones; for
                    // example an unfinished priority 5 ranks as 1005 and sorts ahead of a finished
                    // priority 900. The split holds only while priorities differ by less than
                    // 1000.
                    Int32 priorityCurr = (!this[i].Finished ? this[i].Priority + 1000 : this[i].Priority);
                    Int32 priorityNext = (!this[i + 1].Finished ? this[i + 1].Priority + 1000 : this[i + 1].Priority);
                    // Higher effective priority moves toward the front, giving descending order.
                    if (priorityCurr < priorityNext) {
                        Document temp = this[i];
                        // Remove deletes the first reference-equal occurrence, so the same
                        // Document added twice at different positions could move the wrong entry.
                        List.Remove(this[i]);
                        List.Insert(i + 1, temp);
                        needSort = true;
                    }
                    else if (priorityCurr == priorityNext && this[i].CreateDate > this[i + 1].CreateDate) {
                        Document temp = this[i];
                        List.Remove(this[i]);
                        List.Insert(i + 1, temp);
                        needSort = true;
                    }
                }
            }
        }

        /// <summary>
        /// Each call returns a fresh empty FieldValueCollection, so values written into it are not
        /// kept.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Locked)]
        public FieldValueCollection Fields { get { return new FieldValueCollection(); } }

        // do nothing. fields are declared.
        /// <summary> Get property by name. </summary>
        public PropertyInfo GetProperty(String propertyName, FieldInfoCollection declaredFields) {
            return null;
        }

        // do nothing. fields are declared.
        /// <summary> Get all properties. </summary>
        public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields) {
            return new PropertyInfo[] {};
        }

        /// <summary>
        /// Get field associated with property or just property.
        /// This method is called for all properties, hence there is differnce between fields and properties in this method.
        /// </summary>
        public object GetField(string fieldName) {
            if(thisType==null)
                thisType = this.GetType();
            // A property declared on the collection itself takes precedence; only unknown names
            // are aggregated across the documents.
            PropertyInfo pi = ReflectionCache.GetProperty(thisType, fieldName);
            if (pi != null) return pi.GetValue(this, null);
            return GetFieldValue(fieldName);
        }

        public void SetField(string fieldName, object value) {
            SetFieldValue(fieldName, value);
        }
        /// <summary> Set field value by name. </summary>
        public void SetFieldValue(string fieldName, object value) {
            // Each document receives the same value; with an empty collection this does nothing.
            foreach (object doc in this) { ((Document)doc).SetField(fieldName, value); }
        }

        /// <summary> Get field value by name. </summary>
        public object GetFieldValue(string fieldName) {
            object  ret = null;
            FieldInfo fi = null;
            foreach (Document doc in this)
            {
                // Each document's value is folded into an accumulator through FieldFetch.Add, so
                // the result depends on that combining rule.
                ret = DocumentQuery.FieldFetch.Add(ret, doc.GetField(fieldName));
                // The field metadata is taken from the first document that reports an associated
                // field.
                if (fi == null) { fi = doc.GetAssociatedFieldInfo(fieldName); }
            }
            // With no field metadata, which includes an empty collection, a Document property of
            // that name supplies the target type, if one exists.
            if (fi == null) {
                try {
                    PropertyInfo pi = ReflectionCache.GetProperty(typeof (Document), fieldName);
                    return pi != null ? Convertion.Convert(ret, pi.PropertyType) : ret;
                } catch {
                    return ret;
                }
            }
            return Convertion.Convert(ret, fi.FieldNativeType);
        }
    }
}
