/*
 * Holds the lines (DocumentItem objects) of a Document in a CollectionBase-derived list that is
 * exposed to COM, with lazy loading, lookups, quantity totals and field aggregation. A collection
 * built with a property name starts lazy: Count answers from a server count, and the first
 * enumeration, indexing, validation, insert or removal calls LoadAll. LoadAll fills the list
 * through LazyHelper, links the lines to the document and ends lazy mode. Added or inserted lines
 * are passed this collection through InternalSetDocumentLines, and removal undoes that link.
 * Finders enumerate the collection, so they trigger loading, and return new collections; quantity
 * and status members sum or test over the loaded lines.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using Alnotor.DataCollection;
using System.Reflection;
using Alnotor.DataCollection.Xml;
using System.Data;

namespace Alnotor.Warehouse
{	[EntityType(EntityTypeCode.Document)]
    [Guid("5D989931-8F74-3D1A-8AEC-AB31E178FB62"), 
    ComVisible(true), 
    ProgId("Alnotor.Warehouse.DocumentItemCollection"),
    ClassInterface(ClassInterfaceType.AutoDual)] // потому, что дефолтный класс-интерфейс - это только AutoDispatch (accessible for Python)  make this class visible to COM so we don't have problems because DocumentItemCollection will be passed via COM to Environment method.
    public class DocumentItemCollection : BusinessObjectCollection, ICollection, IEnumerable, IList, IExpandable, IXmlSerializable
    {
        
        #region Declaration
        /// <summary>
        /// Name of the owning property that LazyHelper uses to fetch the lines and their count
        /// while the collection is lazy; set by the string constructor and exposed as LazyName.
        /// </summary>
        private string _propertyName;

        /// <summary>
        /// Reads and writes _propertyName, the same value that is passed to LazyHelper and written
        /// to XML as lazyName.
        /// </summary>
        public string LazyName
        {
            get
            {
                return _propertyName;
            }
            set
            {
                _propertyName = value;
            }
        }

        private Document document;
        /// <summary>
        /// Cached server count that Count uses while lazy; -1 means it has not been fetched, so
        /// GetLazyCount asks the server and keeps the answer.
        /// </summary>
        private int _count = -1;
        /// <summary>
        /// _loaded and _loading are passed by reference to LazyHelper.LoadAll, which updates them;
        /// this class only reports them through IsLoaded and IsLoading.
        /// </summary>
        private bool _loaded = false;
        private bool _loading = false;
        /// <summary>
        /// True only for collections made with a property name; LoadAll clears it after the first
        /// load, and from then on Count and every access use the in-memory list.
        /// </summary>
        private bool _isLazy = false;
        #endregion

        #region Constructors
        public DocumentItemCollection()
        {
        }
        /// <summary>
        /// Starts a lazy collection: no lines are loaded until something reaches LoadAll, and until
        /// then Count comes from the server.
        /// </summary>
        public DocumentItemCollection(string propertyName)
        {
            _propertyName = propertyName;
            _isLazy = true;
        }
        #endregion
        /// <summary>
        /// Документ
        /// </summary>
        public Document Document { get { return document; } }
        /// <summary>
        /// Stores the owner and passes this collection to each line already present; LoadAll calls
        /// this again after filling a lazy list, so freshly loaded lines get the same link.
        /// </summary>
        internal void InternalSetDocument(Document document)
        {
            this.document = document;

            if (InnerList.Count > 0)
            {
                foreach (DocumentItem item in InnerList)
                    item.InternalSetDocumentLines(this);
            }
        }

        

        [ComVisible(false)]
        public bool IsDeclaredItems
        {
            get 
            { 
                // Reference comparison: true only when this exact instance is the document's
                // DeclaredItems, not when it is an equal copy.
                return (document != null && this == document.DeclaredItems); 
            }
        }
        [ComVisible(false)]
        public bool IsCurrentItems
        {
            get
            {
                return (document != null && this == document.CurrentItems);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for null. Each element passes OnValidate, which rejects
        /// non-DocumentItem values, before AddRange. AddRange writes InnerList directly, so no
        /// duplicate check runs and no line is linked to this collection.
        /// </summary>
        public DocumentItemCollection(ICollection collection)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            foreach (object elem in collection) OnValidate(elem);
            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// Serialization constructor; the lines come back as an array stored under "_items".
        /// </summary>
        private DocumentItemCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Array arr = info.GetValue("_items", typeof(object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            // InnerList has no setter, so CollectionBase's private "list" field is replaced
            // through reflection with a new ArrayList holding the array; this depends on that
            // field name in the runtime's CollectionBase.
            System.Reflection.FieldInfo fInfo = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            fInfo.SetValue(this, new ArrayList(arr));
        }

        /// <summary>
        /// Runs for inserts, removes and sets made through the List wrapper. LoadAll comes first so
        /// a lazy collection is filled before any change; CheckCollectionItemType then rejects
        /// values that are not DocumentItem.
        /// </summary>
        protected override void OnValidate(Object element)
        {
            LoadAll();
            CheckCollectionItemType(element, typeof(DocumentItem));
            base.OnValidate(element);
        }

        protected override void OnInsert(int index, object value)
        {
            LoadAll();
            // The duplicate test uses List.Contains, which relies on the items' Equals, so
            // inserting the same line twice through List or IntInsert throws ArgumentException.
            if (this.List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));
            base.OnInsert(index, value);
            (value as DocumentItem).InternalSetDocumentLines(this);
        }
        /// <summary>
        /// Replacing a slot through the List wrapper ends in NotSupportedException. The non-generic
        /// IList indexer writes InnerList directly and does not reach this method.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            LoadAll();
            throw new NotSupportedException();
        }

        #region Methods
        /// <summary>
        /// Writes into InnerList directly, so OnValidate and OnInsert are skipped: there is no
        /// LoadAll, no type check and no duplicate check. The line is then linked to this
        /// collection, and its new index is returned.
        /// </summary>
        public int Add(DocumentItem documentItem)
        {
            int res = this.InnerList.Add(documentItem);
            documentItem.InternalSetDocumentLines(this);
            return res;
        }

        /// <summary>
        /// val as DocumentItem turns a value of any other type into null before it reaches Add.
        /// </summary>
        int IList.Add(object val)
        {
            return Add(val as DocumentItem);
        }

        /// <summary>
        /// Goes through the List wrapper, so unlike Add it runs OnValidate and OnInsert, with
        /// loading, type and duplicate checks.
        /// </summary>
        internal void IntInsert(int index, DocumentItem documentItem)
        {
            this.List.Insert(index, documentItem);
        }

        public int IndexOf(DocumentItem documentItem)
        {
            return this.List.IndexOf(documentItem);
        }

        public Boolean Contains(DocumentItem documentItem)
        {
            return this.List.Contains(documentItem);
        }

        public void Remove(DocumentItem documentItem)
        {
            this.List.Remove(documentItem);
        }

        /// <summary>
        /// Переворачивает коллекцию
        /// </summary>
        /// <returns>Перевернутая копия текущей коллекции</returns>
        public DocumentItemCollection Rotate()
        {
            // Builds a new collection in reverse index order; for lines A, B, C it returns C, B,
            // A. Each line is added with Add, which links it to the new collection.
            DocumentItemCollection res = new DocumentItemCollection();
            for (int i = Count - 1; i >= 0; i--)
                res.Add(this[i]);
            return res;
        }

        #endregion

        #region Indexer

        /// <summary>
        /// Read-only typed indexer; it loads first and gives null if a slot holds something other
        /// than a DocumentItem.
        /// </summary>
        new public DocumentItem this[int index]
        {
            get
            {
                LoadAll();
                return this.List[index] as DocumentItem;
            }
        }
        object IList.this[int index]
        {
            get
            {
                LoadAll();
                return this.InnerList[index];
            }
            // The setter writes InnerList directly and bypasses OnValidate and OnSet, so no type
            // check or duplicate check runs and the value is not linked to this collection.
            set
            {
                LoadAll();
                this.InnerList[index] = value;
            }
        }
        #endregion

        #region Enumeration
        IEnumerator IEnumerable.GetEnumerator()
        {
            LoadAll();
            return this.InnerList.GetEnumerator();
        }
        #endregion

        #region Finders

        /// <summary>
        /// Получить строку документа по его UID
        /// </summary>
        public DocumentItem FindByUid(string uid)
        {
            // A null or empty uid returns null at once, so a line whose uid is empty is never
            // found here.
            if (string.IsNullOrEmpty(uid))
                return null;
            // Enumerating this calls the public GetEnumerator, which loads a lazy collection
            // first.
            foreach (DocumentItem item in this)
                if (item.uid == uid) return item;
            return null;
        }

        /// <summary>
        /// While lazy, Count is the server count, so this early return avoids loading only when the
        /// server reports zero. Matching uses string ==, so null matches only null. Each match goes
        /// in with Add, which links that line to the result collection.
        /// </summary>
        public DocumentItemCollection FindByProductId(string productId)
        {
            if (Count == 0)
                return new DocumentItemCollection();
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
                if (item.ProductId == productId) res.Add(item);
            return res;
        }

        /// <summary>
        /// Exact double equality with no tolerance, so the stored quantity must equal the argument
        /// bit for bit.
        /// </summary>
        public DocumentItemCollection FindByDeclaredQuantity(double declaredQuantity)
        {
            if (Count == 0)
                return new DocumentItemCollection();
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
                if (item.DeclaredQuantity == declaredQuantity) res.Add(item);
            return res;
        }

        public DocumentItemCollection FindByCurrentQuantity(double currentQuantity)
        {
            if (Count == 0)
                return new DocumentItemCollection();
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
                if (item.CurrentQuantity == currentQuantity) res.Add(item);
            return res;
        }

        /// <summary>
        /// Compares FirstStorageId; FindByFirstCellIdWithCommon builds on this.
        /// </summary>
        public DocumentItemCollection FindByFirstCellId(string firstCellId)
        {
            if (Count == 0)
                return new DocumentItemCollection();
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
                if (item.FirstStorageId == firstCellId) res.Add(item);
            return res;
        }

        public DocumentItemCollection FindByPackingId(string packingId)
        {
            if (Count == 0)
                return new DocumentItemCollection();
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
                if (item.PackingId == packingId) res.Add(item);
            return res;
        }

        /// <summary>
        /// Plain string ==; a null sSCC selects the lines whose SSCC is null.
        /// </summary>
        public DocumentItemCollection FindBySSCC(string sSCC)
        {
            if (Count == 0)
                return new DocumentItemCollection();
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
                if (item.SSCC == sSCC) res.Add(item);
            return res;
        }

        /// <summary>
        /// DateTime == compares ticks, so the time of day must match too, and Kind is ignored.
        /// </summary>
        public DocumentItemCollection FindByRegisteredDate(DateTime registeredDate)
        {
            if (Count == 0)
                return new DocumentItemCollection();
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
                if (item.RegisteredDate == registeredDate) res.Add(item);
            return res;
        }

        public DocumentItemCollection FindByExpiredDate(DateTime expiredDate)
        {
            if (Count == 0)
                return new DocumentItemCollection();
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
                if (item.ExpiredDate == expiredDate) res.Add(item);
            return res;
        }

        public DocumentItemCollection FindBySecondCellId(string secondCellId)
        {
            if (Count == 0)
                return new DocumentItemCollection();
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
                if (item.SecondStorageId == secondCellId) res.Add(item);
            return res;
        }


        /// <summary>
        /// возвращает коллекцию строк документа, совпадающих по значениям (и названиям) с заданным набором FieldValue (все указанные Field[Name], - чего нет в строке, просто проигнорируется)
        /// </summary>
        public DocumentItemCollection FindByFields(FieldValueCollection fields)
        {
            // Returns a new collection; when the filter is empty there are no names to compare, so
            // every line is kept.
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
            {
                // found marks that a mismatch was seen. With the filter {Lot=5}, a line {Lot=5,
                // Color=red} is kept, {Lot=7} is dropped, and a line with no Lot field is kept.
                bool found = false;
                foreach(FieldValue v in item.Fields)
                {
                    // A line is kept only if every field it carries equals the field of the same
                    // name in the filter. When the filter has no such name, that line field is
                    // ignored.
                    FieldValue f = fields.FindByFieldName(v.FieldName);
                    if (f == null) continue;
                    if (!v.Equals(f)) { found = true;  break; }
                }
                if (!found) res.Add(item);
            }
            return res;
        }
        /// <summary>
        /// возвращает коллекцию строк документа, у которых значение поля name совпадает с value.
        /// </summary>
        public DocumentItemCollection FindByField(string name, object value)
        {
            // The cell aliases are mapped to the storage field names before the lookup.
            if (name == "FirstCellId") name = "FirstStorageId";
            if (name == "SecondCellId") name = "SecondStorageId";
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)  
            {
                object v = item.Fields[name];
                // null and the empty string count as equal: value "" matches a line whose field is
                // null, and a line field "" matches value null. Otherwise v.Equals(value) decides,
                // so boxed values must also share a type; int 5 does not equal long 5.
                if (v == null)
                {
                    if (value == null || (value is string && ((string)value).Length == 0))
                        res.Add(item);
                }
                else if (v.Equals(value) || (v is string && value == null && ((string)v).Length == 0)) res.Add(item);
            }
            return res;
        }
        
        /// <summary>
        /// Получить коллекцию строк документа, удовлетворяющую условию: если параметр не задан в списке задействованных полей, то пролучить все строки без фильтрации.
        /// </summary>
        /// <param name="fields">Список обязательных полей для фильтрации</param>
        /// <param name="packedProduct">Упакованный продукт</param>
        /// <returns>Коллекция строк документа.</returns>
        public DocumentItemCollection FindByFields(StringCollection fields, PackedProduct packedProduct)
        {
            // Starts from this instance, so when fields is empty or holds only cell keys, the same
            // collection is returned, not a copy. Each key narrows the result left by the previous
            // key.
            DocumentItemCollection res = this;
            foreach (string key in fields)
            {
                // Cell keys are skipped entirely; no filtering by cell happens in this method.
                if (key == "FirstCellId" || key == "FirstStorage")
                    continue;
                if (key == "SecondCellId" || key == "SecondStorage")
                    continue;

                // For SSCC and the two date keys, a typed finder narrows first, and FindByField
                // then narrows again by the same key using packedProduct.Fields[key]; every other
                // key is filtered by FindByField alone.
                if (key == "SSCC")
                    res = res.FindBySSCC(packedProduct.SSCC);
                if (key == "RegistrationDate" || key=="RegisteredDate")
                    res = res.FindByRegisteredDate(packedProduct.RegistrationDate);
                if (key == "ExpiredDate")
                    res = res.FindByExpiredDate(packedProduct.ExpiredDate);
                res = res.FindByField(key, packedProduct.Fields[key]);
            }
            return res;
        }

        /// <summary>
        /// Получить коллекцию строк документа, удовлетворяющую условию: если параметр не задан в списке задействованных полей, то пролучить все строки без фильтрации.
        /// </summary>
        /// <param name="fields">Список обязательных полей для фильтрации</param>
        /// <param name="item">Строка товара</param>
        /// <returns>Коллекция строк документа</returns>
        public DocumentItemCollection FindByFields(StringCollection fields, DocumentItem item)
        {
            // Same chain as the PackedProduct overload, but the values come from another document
            // line; when fields is empty, this collection itself is returned.
            DocumentItemCollection res = this;
            foreach (string key in fields)
            {
                if (key == "FirstCellId" || key == "FirstStorage")
                    continue;
                if (key == "SecondCellId" || key == "SecondStorage")
                    continue;
                if (key == "SSCC")
                    res = res.FindBySSCC(item.SSCC);
                if (key == "RegistrationDate" || key == "RegisteredDate")
                    res = res.FindByRegisteredDate(item.RegisteredDate);
                if (key == "ExpiredDate")
                    res = res.FindByExpiredDate(item.ExpiredDate);
                res = res.FindByField(key, item.Fields[key]);
            }
            return res;
        }

        /// <summary>
        /// Получение строк документов по заданному CellId (строго соотв) с учетом общих строк
        /// </summary>
        /// <param name="cellId">Идентификатор ячейки</param>
        /// <returns>Коллекция строк документа</returns>
        public DocumentItemCollection FindByFirstCellIdWithCommon(string cellId)
        {
            // Lines with no cell count as common. For "A" the result holds the "A" lines, then the
            // "" lines, then the null lines; for "" it holds the "" lines, then the null lines;
            // for null it holds the null lines, then the "" lines.
            DocumentItemCollection res = FindByFirstCellId(cellId);
            if (cellId!="")
            {
                DocumentItemCollection commonStrs = FindByFirstCellId("");
                foreach (DocumentItem di in commonStrs)
                    res.Add(di);
            }

            if(cellId!=null)
            {
                DocumentItemCollection commonStrs = FindByFirstCellId(null);
                foreach (DocumentItem di in commonStrs)
                    res.Add(di);
            }

            return res;
        }

        public DocumentItemCollection FindBySecondCellIdWithCommon(string cellId)
        {
            DocumentItemCollection res = FindBySecondCellId(cellId);
            // Unlike the first-cell version, the first block also requires a non-null cellId, so
            // for null only the lines whose SecondStorageId is null are returned; for "B" the
            // result is the "B" lines, then the "" lines, then the null lines.
            if (cellId != "" && cellId!=null)
            {
                DocumentItemCollection commonStrs = FindBySecondCellId("");
                foreach (DocumentItem di in commonStrs)
                    res.Add(di);
            }

            if (cellId != null)
            {
                DocumentItemCollection commonStrs = FindBySecondCellId(null);
                foreach (DocumentItem di in commonStrs)
                    res.Add(di);
            }

            return res;
        }


        /// <summary>
        /// выборка строк документа по строке привязки
        /// </summary>
        /// <param name="line">строка документа, для которой ищутся привязанные к ней строки этого же документа</param>
        /// <returns>коллекция строк документа</returns>
        public DocumentItemCollection FindByBindedLine(DocumentItem line)
        {
            // line is dereferenced only inside the loop, so a null argument on an empty collection
            // still returns an empty result. Matching is string == between BindedLineUid and
            // line.Uid.
            if (Count == 0)
                return new DocumentItemCollection();
            DocumentItemCollection res = new DocumentItemCollection();
            foreach (DocumentItem item in this)
                if (item.BindedLineUid == line.Uid) res.Add(item);
            return res;
        }

        #endregion
        /// <summary>
        /// Sums the product's declared quantities in base units. A line with a packing of
        /// UnitsQuantity 12 and a declared 3 adds 36; a line without a PackingId, or whose packing
        /// is not among product.Packings, adds its raw quantity. No rounding is applied.
        /// </summary>
        public double GetDeclaredQuantityInUnits(Product product)
        {
            double qty = 0;
            DocumentItemCollection items = FindByProductId(product.Id);
            foreach (DocumentItem item in items)
            {
                if (item.PackingId == null || item.PackingId == "")
                    qty += item.DeclaredQuantity;
                else
                {
                    Packing pack = product.Packings.FindById(item.PackingId);
                    if (pack != null)
                        qty += pack.UnitsQuantity * item.DeclaredQuantity;
                    else 
                        qty += item.DeclaredQuantity;
                }
            }
            return qty;
        }
        /// <summary>
        /// Same conversion as the declared version, applied to CurrentQuantity: with UnitsQuantity
        /// 12, a current 2 adds 24.
        /// </summary>
        public double GetCurrentQuantityInUnits(Product product)
        {
            double qty = 0;
            DocumentItemCollection items = FindByProductId(product.Id);
            foreach (DocumentItem item in items)
            {
                if (item.PackingId == null || item.PackingId == "")
                    qty += item.CurrentQuantity;
                else
                {
                    Packing pack = product.Packings.FindById(item.PackingId);
                    if (pack != null)
                        qty += pack.UnitsQuantity * item.CurrentQuantity;
                    else 
                        qty += item.CurrentQuantity;
                }
            }
            return qty;
        }

        /// <summary>
        /// Delegates each of the product's lines to DocumentItem.GetDeclaredQuantityInPacking and
        /// sums the answers.
        /// </summary>
        public double GetDeclaredQuantityInPacking(Product product, Packing packing)
        {
            double qty = 0;
            DocumentItemCollection items = FindByProductId(product.Id);
            foreach (DocumentItem item in items)
                qty += item.GetDeclaredQuantityInPacking(product, packing);
            return qty;
        }

        /// <summary>
        /// Covers every line regardless of product, rounded to 3 decimals.
        /// </summary>
        public double CurrentQuantityInUnits
        {
            get
            {
                return GetCurrentQuantityInUnits();
            }
        }
        /// <summary>
        /// A line with a Packing is converted with Packing.ConvertTo, and any other line adds its
        /// raw quantity. Raw quantities 1.23456 and 2 give 3.23456, rounded to 3.235.
        /// </summary>
        internal double GetCurrentQuantityInUnits()
        {
            double cur = 0;
            foreach (DocumentItem item in this)
            {
                if (item.Packing == null)
                { 
                    cur += item.CurrentQuantity;
                }
                else
                    cur += item.Packing.ConvertTo(item.CurrentQuantity);
            }
            return Math.Round(cur, 3);
        }

        public double DeclaredQuantityInUnits
        {
            get
            {
                return GetDeclaredQuantityInUnits();
            }
        }
        /// <summary>
        /// Chooses by an empty PackingId rather than a null Packing, so a line that has a PackingId
        /// relies on its Packing being present for ConvertTo.
        /// </summary>
        internal double GetDeclaredQuantityInUnits()
        {
            double cur = 0;
            foreach (DocumentItem item in this)
            {
                if (item.PackingId == null || item.PackingId == "")
                    cur += item.DeclaredQuantity;
                else
                    cur += item.Packing.ConvertTo(item.DeclaredQuantity);
            }
            return Math.Round(cur, 3);
        }

        public double GetCurrentQuantityInPacking(Product product, Packing packing)
        {
            double qty = 0;
            DocumentItemCollection items = FindByProductId(product.Id);
            foreach (DocumentItem item in items)
                qty += item.GetCurrentQuantityInPacking(product, packing);
            return qty;
        }

        public object GetFieldValue(string fieldName)
        {
            // Uses the column list of the active ActionSession's document type to type the result;
            // with no session, no document or no matching type, it passes null column info.
            ActionSession session = ActionSession.ActiveSession;
            if (session != null && (session.Document != null))
            {
                DocumentType dt = Environment.Current.DocumentTypes.FindByName(session.Document.DocumentTypeName);
                if (dt != null)
                    return GetFieldValue(dt.Columns, fieldName);
            }
            return GetFieldValue(null, fieldName);
        }

        /// <summary>
        /// Folds the value of each line, one at a time and starting from null, through
        /// DocumentQuery.FieldFetch.Add.
        /// </summary>
        public object GetFieldValue(FieldInfoCollection fields, string fieldName)
        {
            object value = null;
            FieldInfo fInfo = null;
            if (fields != null)
                fInfo = fields[fieldName];
            foreach (DocumentItem di in this)
                value = DocumentQuery.FieldFetch.Add(value, di.GetField(fieldName));
            
            // With no column description, the aggregate is returned as it is; when it is null,
            // the field of a fresh empty DocumentItem, that is, its default, is returned.
            if(fInfo==null)
            {
                if (value != null)
                    return value;
                DocumentItem temp = new DocumentItem();
                return temp.GetField(fieldName);
            }

            // With column info, the aggregate is converted to the .NET type that matches the
            // column's FieldType.
            value = Convertion.Convert(value, FieldInfo.GetTypeFromTypeCode(fInfo.FieldType));
            return value;
        }

        /// <summary>
        /// Writes the same value into the named field of each line; enumeration loads a lazy
        /// collection first.
        /// </summary>
        public void SetFieldValue(string fieldName, object value)
        {
            foreach (DocumentItem item in this)
                item.SetField(fieldName, value);
        }

        /// <summary>
        /// The first lazy call, with _count at -1, asks LazyHelper for the server count and caches
        /// it; later calls return the cache. A negative answer stays uncached and is requested
        /// again.
        /// </summary>
        private int GetLazyCount()
        {
            if (LazyCount >= 0)
                return LazyCount;
            LazyCount = Com.Lazy.LazyHelper.GetCountFromServer(this.Document, _propertyName);
            return LazyCount;
        }

        public void LoadAll()
        {
            if (_isLazy)
            {
                // LazyHelper fills the collection and updates both flags by reference; the lines
                // are then linked to the document and lazy mode ends, so later calls do nothing.
                Com.Lazy.LazyHelper.LoadAll(this, this.Document, _propertyName, ref _loading, ref _loaded);
                InternalSetDocument(document);
                _isLazy = false;
            }
        }
        
        /// <summary>
        /// While lazy, the server count is returned without loading, so Count can differ from the
        /// list length until LoadAll runs.
        /// </summary>
        public override int Count
        {
            get
            {
                if (_isLazy) return GetLazyCount();
                else return base.Count;
            }
        }
        
        /// <summary>
        /// Same value as Count under another name.
        /// </summary>
        public int Count_2 { get { return Count; } }
        int ICollection.Count
        {
            get { return Count; }
        }

        public bool IsLazy 
        {
            get { return _isLazy; }
            private set { _isLazy = value; }
        }
        
        public int LazyCount
        {
            get { return _count; }
            private set { _count = value; }
        }
        
        public bool IsLoaded()
        {
            return _loaded;
        }
        
        public bool IsLoading()
        {
            return _loading;
        }

        /// <summary>
        /// Используется COM-интероперабильностью
        /// </summary>
        public new IEnumerator GetEnumerator() { LoadAll(); return base.GetEnumerator(); }
        /// <summary>
        /// Loads first, then clears the line's link only if it still points at this collection; a
        /// line that a finder's Add linked to a result collection keeps that link.
        /// </summary>
        protected override void OnRemove(int index, object value)
        {
            LoadAll();
            base.OnRemove(index, value);
            DocumentItem di = value as DocumentItem;
            if(di!=null && di.Lines==this)
                di.InternalSetDocumentLines(null);
        }

        /// <summary>
        /// Filled on the first GetField call and, being static, shared by all instances.
        /// </summary>
        private static Type thisType;

        #region IXmlSerializable Members
        [XmlSerializable(XmlSerializationType.None)]
        public FieldValueCollection Fields
        {
            // Returns a new empty collection on each read and is marked XmlSerializationType.None.
            get { return new FieldValueCollection(); }
        }

        /// <summary>
        /// Returns null for every name, and GetProperties returns an empty array, whatever
        /// declaredFields holds.
        /// </summary>
        public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
        {
            return null;
        }

        public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
        {
            return new PropertyInfo[0];
        }

        /// <summary>
        /// First matches public properties of this type by name, ignoring case; "completed" returns
        /// Completed and "count" returns Count. Any other name falls through to the aggregate from
        /// GetFieldValue.
        /// </summary>
        public object GetField(string fieldName)
        {
            if (thisType == null)
                thisType = this.GetType();
            PropertyInfo p = thisType.GetProperty(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.IgnoreCase);
            if (p != null)
                return p.GetValue(this, null);
            return GetFieldValue(fieldName);
        }

        /// <summary>
        /// Writes the value to every line, without the property lookup that GetField does.
        /// </summary>
        public void SetField(string fieldName, object value)
        {
            this.SetFieldValue(fieldName, value);
        }

        /// <summary>
        /// используется только для спец. целей, например, для предач в .NET WebService
        /// </summary>
        XmlSerializationInfo IXmlSerializable.GetObjectData(XmlSerializationSchema schema)
        {
            // The items are supplied through OverrideItems; a lazy collection also writes isLazy,
            // lazyCount and lazyName.
            XmlSerializationInfo info = new XmlSerializationInfo(schema);

            info.OverrideItems(this);
            if (IsLazy)
            {
                info.AddValue("isLazy", true);
                info.AddValue("lazyCount", LazyCount);
                info.AddValue("lazyName", LazyName);
            }
            return info;
        }

        #endregion

        /// <summary>
        /// True - Factual > Request
        /// </summary>
        public bool Overloaded
        {
            // True as soon as any line has a positive Overload; an empty collection gives false,
            // as do Underloaded and UnderloadedOrOverloaded.
            get
            {
                foreach (DocumentItem di in this)
                    if (di.Overload > 0) return true;
                return false;
            }
        }

        public bool Underloaded
        {
            get
            {
                foreach (DocumentItem di in this)
                    if (di.Underload > 0) return true;
                return false;
            }
        }

        public bool UnderloadedOrOverloaded
        {
            get
            {
                foreach (DocumentItem di in this)
                    if (di.UnderloadedOrOverloaded) return true;
                return false;
            }
        }
        public bool Completed
        {
            get
            {
                foreach (DocumentItem di in this)
                {
                    if (di.CurrentQuantity < di.DeclaredQuantity)
                        return false;
                }
                return true;
            }
        }
    }

}
