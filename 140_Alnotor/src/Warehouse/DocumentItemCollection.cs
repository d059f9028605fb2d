/*
 * Holds the lines of a warehouse document as a CollectionBase list and keeps several lookups
 * beside it: a set of the items, a Uid map for the document's declared lines, a ProductId map of
 * line lists, and optional per-column indexes. The CollectionBase insert, remove and clear hooks
 * keep these lookups in step with the list, and changes made straight to InnerList skip them. Find
 * methods either answer from a lookup or scan the lines into a new collection with no document.
 * The quantity members sum over the lines. Column indexes exist only after BuildColumnsIndex runs
 * with a document attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Reflection;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	[Alnotor.DataCollection.EntityType(EntityTypeCode.DocumentItemCollection)]
	[Intellisense(true)]
	public partial class DocumentItemCollection : CollectionBase, ISerializable, IExpandable, ISearchable, ICollectionSupportPrefetchAdditionalData
	{
        #region --- Fields ---

	    /// <summary>
	    /// Filled only while this collection is its document's DeclaredItems. FindByUid refills it
	    /// lazily when it is empty.
	    /// </summary>
	    private readonly Dictionary<String, DocumentItem> _itemsByUids = new Dictionary<String, DocumentItem>();
		/// <summary>
		/// Maps each non-empty ProductId to its lines in insertion order. A key is dropped when its
		/// last line is removed, so a present key never has an empty list.
		/// </summary>
		private readonly Dictionary<String, List<DocumentItem>> _itemsByProductId = new Dictionary<string, List<DocumentItem>>();

		//для повторяющихся сканов в менеджере партий
		private readonly HashSet<DocumentItem> _items = new HashSet<DocumentItem>(); 

		/// <summary>
		/// Set by InternalSetDocument. IsDeclaredItems, IsCurrentItems, CheckLicense and
		/// BuildColumnsIndex all depend on it.
		/// </summary>
		private Document document;

		/// <summary>
		/// Shared by all instances and set once, on the first GetField call.
		/// </summary>
		private static Type thisType;

        /// <summary>
        /// Null until BuildColumnsIndex finds a document type with columns. The key is the field
        /// name, and a key exists only for columns flagged IsSQLIndex.
        /// </summary>
        private Dictionary<String, FieldIndexer<DocumentItem,DocumentItemCollection>> _columnIndexes = null;


        #endregion

		#region --- Constructors ---

		/// <summary>
		/// Starts empty with no document and no column indexes.
		/// </summary>
		public DocumentItemCollection() : base()
		{
		}

	    /// <summary>
	    /// The lookups are filled first, and then the items go straight into InnerList. This
	    /// bypasses OnInsert, so the items keep their Index and Lines link, and the given column
	    /// indexes are not updated with them.
	    /// </summary>
	    public DocumentItemCollection(System.Collections.ICollection collection, Dictionary<String, FieldIndexer<DocumentItem,DocumentItemCollection>> columnIndexes)
        {
			if (collection == null)
				throw new ArgumentNullException("collection");

			foreach (var item in collection)
			{
				var documentItem = item as DocumentItem;
				if (documentItem != null)
					AddItem(documentItem);
			}

		    // Non-DocumentItem entries are copied into the list too, even though they are left out
		    // of the lookups.
		    InnerList.AddRange(collection);

            _columnIndexes = columnIndexes;
		}

		/// <summary>
		/// Used by Rotate and the product lookup to wrap an existing set of lines without attaching
		/// any column indexes.
		/// </summary>
		public DocumentItemCollection(System.Collections.ICollection collection) : this(collection, null)
		{
		}

		#endregion

		#region --- List-specific members ---

		/// <summary>
		/// Clear empties the list, and then all lookups are reset. The column index objects are
		/// kept but emptied, so they do not need to be rebuilt after a clear.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();

			_items.Clear();
			_itemsByUids.Clear();
			_itemsByProductId.Clear();

			if (_columnIndexes != null)
			    foreach (var f in _columnIndexes.Values)
			        f.Clear();
		}

		/// <summary>
		/// This is shared by OnInsert and the constructors. It runs the licence check first, so a
		/// refused line never reaches any lookup.
		/// </summary>
		private void AddItem(DocumentItem di)
		{
            // The check counts the lines already in the list, not counting the one being added.
            CheckLicense();

			//for infinity scan in multi_sscc
			if (_items.Add(di) == false && _items.Contains( di ) )
				throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");

			// An item added before the document is attached is not mapped here.
			// TryPopulateItemsByUid covers that case later.
			if (this.IsDeclaredItems && !String.IsNullOrEmpty(di.Uid) && !_itemsByUids.ContainsKey(di.Uid))
                _itemsByUids.Add(di.Uid, di);

			// Lines with a null or empty ProductId are kept out of the product map, so
			// Contains(productId) and FindByProductId never see them.
			if (!String.IsNullOrEmpty(di.ProductId))
			{
				if (_itemsByProductId.ContainsKey(di.ProductId))
				{
					_itemsByProductId[di.ProductId].Add(di);
				}
				else
				{
					var newList = new List<DocumentItem>();
					newList.Add(di);
					_itemsByProductId.Add(di.ProductId, newList);
				}
			}
		}

        /// <summary>
        /// This undoes AddItem for the set, the Uid map and the product map. It does not touch the
        /// column indexes, which the callers update separately.
        /// </summary>
        private void RemoveItem(DocumentItem di)
		{
			_items.Remove(di);
			if (!String.IsNullOrEmpty(di.Uid))
				_itemsByUids.Remove(di.Uid);

			if (!String.IsNullOrEmpty(di.ProductId) && _itemsByProductId.ContainsKey(di.ProductId))
			{
				_itemsByProductId[di.ProductId].Remove(di);
				if (_itemsByProductId[di.ProductId].Count == 0)
					_itemsByProductId.Remove(di.ProductId);
			}
		}

        /// <summary>
        /// Lets callers check whether a field change needs an index update before they compute old
        /// and new values.
        /// </summary>
        internal bool CheckUpdateIndex(String fieldName)
        {
            if (_columnIndexes != null && _columnIndexes.ContainsKey(fieldName))
                return true;
            return false;
        }

        /// <summary>
        /// Does nothing for fields without an index, so it can be called for any field change.
        /// </summary>
        internal void UpdateFieldIndex(DocumentItem item, string fieldName, object oldVal, object newVal)
        {
            if (_columnIndexes == null || !_columnIndexes.ContainsKey(fieldName))
                return;
            _columnIndexes[fieldName].Update(item, oldVal, newVal);
        }

		public Document Document { get { return document; } }

		/// <summary>
		/// This only stores the reference, and no lookups are rebuilt. Declared-line Uids are
		/// picked up later by FindByUid, and column indexes by BuildColumnsIndex.
		/// </summary>
		internal void InternalSetDocument(Document document)
		{
			this.document = document;
		}

		/// <summary>
		/// These use reference equality against the document's two lists. A filtered copy of either
		/// list is therefore neither of them.
		/// </summary>
		public Boolean IsDeclaredItems { get { return document != null && this == document.DeclaredItems; } }
		public Boolean IsCurrentItems { get { return document != null && this == document.CurrentItems; } }

		#endregion

		#region --- ISerializable ---

		/// <summary>
		/// The element count is read only to parse it; the list is rebuilt from the item array
		/// alone; the item set and product index are rebuilt from it, the uid index is not.
		/// </summary>
		private DocumentItemCollection(SerializationInfo info, StreamingContext context)
		{
			// The line array comes back from the "_items" entry that GetObjectData writes.
			var arr = info.GetValue("_items", typeof(Object)) as Array;

			var count = (int)Convertion.Convert(info.GetValue("_count", typeof(String)), typeof(int));

			// CollectionBase keeps its items in a private field named "list", so that field is
			// replaced through reflection with an ArrayList built from the array. This skips
			// OnInsert, so Index values and Lines links stay as they were deserialized.
			typeof(System.Collections.CollectionBase).GetField("list", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, new ArrayList(arr));

			foreach (var item in arr)
			{
				var documentItem = item as DocumentItem;
				if (documentItem != null)
					AddItem(documentItem);
			}
		}

		/// <summary>
		/// Only the raw list and its count are written. The lookups and column indexes are not
		/// stored and must be rebuilt after loading.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", InnerList.ToArray());
			info.AddValue("_count", InnerList.Count);
		}

		#endregion


		/// <summary>
		/// This runs before the base list stores the value. Because of that, the licence or
		/// duplicate exception thrown from AddItem aborts the insert and leaves the list unchanged.
		/// </summary>
		protected override void OnInsert(int index, Object value)
		{
			var documentItem = value as DocumentItem;

			if (documentItem == null)
				return;

			AddItem(documentItem);

			// Index is the 1-based position in the document's own lists, so inserting at position
			// 0 gives Index 1. Filtered copies leave Index unchanged.
			if (this.IsDeclaredItems || this.IsCurrentItems)
                documentItem.Index = index + 1;

			// Lines that already belong to the declared or current list keep that link. Any other
			// line is re-linked to this collection, including lines placed into a filter result.
			if (!documentItem.IsDeclaredItem && !documentItem.IsCurrentItem)
				documentItem.InternalSetDocumentLines(this);

            //Обновляем индексы
            if (_columnIndexes != null)
                foreach (var c in _columnIndexes.Values)
                    c.Add(documentItem);

			base.OnInsert(index, value);
		}

		/// <summary>
		/// This runs after the base list has removed the value. The line loses its 1-based Index (0
		/// means unplaced) and is dropped from every lookup and column index.
		/// </summary>
		protected override void OnRemoveComplete(int index, Object value)
		{
			var documentItem = value as DocumentItem;
            documentItem.Index = 0;
			RemoveItem(documentItem);

            //Обновляем индексы
            if (_columnIndexes != null)
                foreach (var c in _columnIndexes.Values)
                    c.Remove(documentItem);

			base.OnRemoveComplete(index, value);
		}
		/// <summary>
		/// The IList indexer setter always throws, so a line can only be replaced by removing it
		/// and inserting another.
		/// </summary>
		protected override void OnSet(Int32 index, Object oldValue, Object newValue)
		{
            // Не удалять документы! Это проблема работы с временными документами в реквесте экранов! 
			// This is a DocumentItemCollection, you cannot do it!
            throw new NotSupportedException();
		}


		/// <summary>
		/// The line's cache is cleared before OnInsert runs. The return value is the zero-based
		/// position the base list assigned.
		/// </summary>
		public Int32 Add(DocumentItem documentItem)
		{
			documentItem.ClearCache();

			return List.Add(documentItem);
		}

	    /// <summary>
	    /// The check applies only to the document's current lines in a non-demo app once three or
	    /// more lines exist. The document type then gives a message, and a non-empty message throws
	    /// LicensingException.
	    /// </summary>
	    private void CheckLicense()
	    {
            if (document != null && document.DocumentType != null &&
                this.IsCurrentItems && 
                !Compact.MainApp.CurrentApp.IsDemo &&
                this.List.Count >= 3)
            {
                var msg = document.DocumentType.GetIsNotLicenseWithMessage();
                if (!string.IsNullOrEmpty(msg))
                    throw new Alnotor.Licensing.LicensingException(msg);
            }
	    }

		/// <summary>
		/// Like Add, this goes through OnInsert, so licence, duplicate and index handling all
		/// apply.
		/// </summary>
		public void Insert(int index, DocumentItem documentItem)
		{
			documentItem.ClearCache();

			List.Insert(index, documentItem);
		}

        [Intellisense(false)]
		public DocumentItemCollection Rotate()
		{
			var rotatedList = new DocumentItemCollection(this);
			rotatedList.Reverse();

			return rotatedList;
		}

        /// <summary>
        /// Returns a RotateCollection wrapping this collection instead of a reversed copy.
        /// </summary>
        public RotateCollection VirtualRotate()
        {
            return new RotateCollection(this);
        }

		public Int32 IndexOf(DocumentItem documentItem)
		{
			return List.IndexOf(documentItem);
		}

		/// <summary>
		/// This is a hash-set lookup and not a list scan, so it stays fast on large documents.
		/// </summary>
		public Boolean Contains(DocumentItem documentItem)
		{
			return _items.Contains(documentItem);
		}

		public Boolean Contains(Product product)
		{
			if (product == null)
				return false;

			return this.Contains(product.Id);
		}
		/// <summary>
		/// A null or empty id always gives false, because such lines are never put in the product
		/// map.
		/// </summary>
		public Boolean Contains(String productId)
		{
			if (String.IsNullOrEmpty(productId))
				return false;

			return _itemsByProductId.ContainsKey(productId);
		}

        /// <summary>
        /// List.Remove already runs OnRemoveComplete. The line's Lines link is cleared only when it
        /// points at this collection, so removing a line from a filtered copy leaves the document's
        /// link intact.
        /// </summary>
        [Intellisense(false)]
		public new void Remove(DocumentItem documentItem)
		{
			documentItem.ClearCache();

			List.Remove(documentItem);

			if (ReferenceEquals(this, documentItem.Lines))
				documentItem.InternalSetDocumentLines(null);

			RemoveItem(documentItem);
		}

		/// <summary>
		/// Only getting is allowed. Each read also stamps the item with this collection and its
		/// zero-based position through OnGetItem.
		/// </summary>
		public new DocumentItem this[int index]
		{
			get
			{
				var documentItem = List[index] as DocumentItem;

				OnGetItem(documentItem, index);

				return documentItem;
			}
		}

		/// <summary>
		/// The foreach enumerator does not call this hook, so only indexer reads set the owner
		/// collection.
		/// </summary>
		protected override object OnGetItem(object item, int index)
		{
			if (item is DocumentItem)
				(item as DocumentItem).SetOwnerCollection(this, index);

			return item;
		}

		/// <summary>
		/// For declared lines, an empty Uid map is filled on first use. Any other collection falls
		/// back to a linear scan, because AddItem maps Uids only for declared lines.
		/// </summary>
		public DocumentItem FindByUid(String uid)
		{
			if (String.IsNullOrEmpty(uid))
				return null;
		    if (this.IsDeclaredItems && _itemsByUids.Count == 0)
		        TryPopulateItemsByUid();

			if (_itemsByUids.ContainsKey(uid))
				return _itemsByUids[uid];

            foreach (var documentItem in this)
		        if (documentItem.Uid == uid)
		            return documentItem;

		    return null;
		}

	    /// <summary>
	    /// Duplicate Uids keep the first line found, and lines without a Uid are skipped.
	    /// </summary>
	    private void TryPopulateItemsByUid()
        {
            if (!this.IsDeclaredItems)
                return;

            foreach (var documentItem in this)
            {
                if (String.IsNullOrEmpty(documentItem.Uid) || _itemsByUids.ContainsKey(documentItem.Uid))
                    continue;
                _itemsByUids.Add(documentItem.Uid, documentItem);
            }
        }

		/// <summary>
		/// The result wraps the product's bucket in a new collection without a document, so its Uid
		/// map stays empty and it carries no column indexes.
		/// </summary>
		public DocumentItemCollection FindByProductId(string productId)
		{
            var result = new DocumentItemCollection();

            if (this.Count == 0 || !_itemsByProductId.ContainsKey(productId))
				return result;
			return new DocumentItemCollection(_itemsByProductId[productId], null);
		}

		/// <summary>
		/// Returns the first line added for the product, or null. No new collection is built.
		/// </summary>
		public DocumentItem FirstByProductId(String productId)
        {
            if (this.Count == 0 || !_itemsByProductId.ContainsKey(productId) || _itemsByProductId[productId].Count == 0)
                return null;
			return _itemsByProductId[productId][0];
		}

		/// <summary>
		/// All the linear Find methods work the same way. Each matching line is added to a fresh
		/// collection with no document, so its Index is left as is. Its cache is cleared by Add,
		/// and unless it is a declared or current line, it is re-linked to the result.
		/// </summary>
		public DocumentItemCollection FindByDeclaredQuantity(decimal declaredQuantity)
		{
			if (this.Count == 0)
				return new DocumentItemCollection();

			var filteredList = new DocumentItemCollection();

			foreach (var documentItem in this)
				if (documentItem.DeclaredQuantity == declaredQuantity)
					filteredList.Add(documentItem);

			return filteredList;
		}

		public DocumentItemCollection FindByCurrentQuantity(decimal currentQuantity)
		{
			if (this.Count == 0)
				return new DocumentItemCollection();

			var filteredList = new DocumentItemCollection();

			foreach (var documentItem in this)
				if (documentItem.CurrentQuantity == currentQuantity)
					filteredList.Add(documentItem);

			return filteredList;
		}

		public DocumentItemCollection FindByFirstCellId(String firstCellId)
        {
			if (this.Count == 0)
				return new DocumentItemCollection();

			var filteredList = new DocumentItemCollection();

			foreach (var documentItem in this)
				if (documentItem.FirstStorageId == firstCellId)
					filteredList.Add(documentItem);

			return filteredList;
		}

		/// <summary>
		/// A storage barcode is matched against FirstStorageId exactly as a cell id would be.
		/// </summary>
		public DocumentItemCollection FindByFirstStorageBarcode(String barcode)
        {
			return this.FindByFirstCellId(barcode);
		}
		public DocumentItemCollection FindBySecondStorageBarcode(string barcode)
        {
			return this.FindBySecondCellId(barcode);
		}
		
		public DocumentItemCollection FindByPackingId(string packingId)
		{
			if (this.Count == 0)
				return new DocumentItemCollection();

			var filteredList = new DocumentItemCollection();

			foreach (var documentItem in this)
				if (documentItem.PackingId == packingId)
					filteredList.Add(documentItem);

			return filteredList;
		}

		/// <summary>
		/// Null and empty SSCC count as equal. A search for "" therefore also returns lines whose
		/// SSCC is null.
		/// </summary>
		public DocumentItemCollection FindBySSCC(string sSCC)
		{
			if (this.Count == 0)
				return new DocumentItemCollection();

			var filteredList = new DocumentItemCollection();

			foreach (var documentItem in this)
				if (documentItem.SSCC == sSCC || (string.IsNullOrEmpty(documentItem.SSCC) && string.IsNullOrEmpty(sSCC)))
					filteredList.Add(documentItem);

			return filteredList;
		}

		public DocumentItemCollection FindByIds(string productId, string packingId)
		{
			if (this.Count == 0)
				return new DocumentItemCollection();

			var filteredList = new DocumentItemCollection();

			foreach (var documentItem in this)
				if (documentItem.ProductId == productId && documentItem.PackingId == packingId)
					filteredList.Add(documentItem);

			return filteredList;
		}

		public DocumentItemCollection FindByRegisteredDate(DateTime registeredDate)
		{
			if (this.Count == 0)
				return new DocumentItemCollection();

			var filteredList = new DocumentItemCollection();

			foreach (var documentItem in this)
				if (documentItem.RegisteredDate == registeredDate)
					filteredList.Add(documentItem);

			return filteredList;
		}

		public DocumentItemCollection FindByExpiredDate(DateTime expiredDate)
        {
			if (this.Count == 0)
				return new DocumentItemCollection();

			var filteredList = new DocumentItemCollection();

			foreach (var documentItem in this)
				if (documentItem.ExpiredDate == expiredDate)
					filteredList.Add(documentItem);

			return filteredList;
		}

		public DocumentItemCollection FindBySecondCellId(String secondCellId)
		{
			if (this.Count == 0)
				return new DocumentItemCollection();

			var filteredList = new DocumentItemCollection();

			foreach (var documentItem in this)
				if (documentItem.SecondStorageId == secondCellId)
					filteredList.Add(documentItem);

			return filteredList;
		}

        /// <summary>
        /// A line matches when its BindedLineUid equals the given line's Uid.
        /// </summary>
        public DocumentItemCollection FindByBindedLine(DocumentItem binded)
        {
            if (this.Count == 0)
                return new DocumentItemCollection();

            var filteredList = new DocumentItemCollection();

            foreach (var documentItem in this)
                if (documentItem.BindedLineUid == binded.Uid )
                    filteredList.Add(documentItem);

            return filteredList;
        }

        /// <summary>
        /// Unlike the other filters, this one has no shortcut for an empty collection. The result
        /// is an empty collection either way.
        /// </summary>
        public DocumentItemCollection FindByUnderloadedOrOverloaded(bool val)
        {
            var filteredList = new DocumentItemCollection();

            foreach (var documentItem in this)
                if (documentItem.UnderloadedOrOverloaded == val)
                    filteredList.Add(documentItem);

            return filteredList;
        }

		/// <summary>
		/// Sums only the product's bucket from the product map, so lines of other products are
		/// never visited.
		/// </summary>
		public Decimal GetDeclaredQuantityInUnits(Product product)
		{
			Decimal quantity = 0;

			foreach (var documentItem in this.FindByProductId(product.Id))
				quantity += documentItem.DeclaredQuantityInUnits;

			return quantity;
		}

		public Decimal GetDeclaredQuantity(Product product)
		{
			Decimal quantity = 0;

			foreach (var documentItem in this.FindByProductId(product.Id))
				quantity += documentItem.DeclaredQuantity;

			return quantity;
		}

        /// <summary>
        /// With a packing given, only lines of the product are converted to that packing and
        /// summed.
        /// </summary>
        public decimal GetDeclaredQuantityInPacking(Product product, Packing p)
        {
            Decimal quantity = 0;
            if (p == null)
            {
                foreach (DocumentItem d in this)
                    quantity += d.Packing.ConvertTo(d.DeclaredQuantity, p);
            }
            else
            {
                foreach (DocumentItem d in this)
                    if (d.ProductId == product.Id)
                        quantity += d.Packing.ConvertTo(d.DeclaredQuantity, p);
            }

            return quantity;
        }

		public Decimal GetCurrentQuantityInUnits(Product product)
		{
			Decimal quantity = 0;

			foreach (var documentItem in this.FindByProductId(product.Id))
				quantity += documentItem.CurrentQuantityInUnits;

			return quantity;
		}

		public Decimal GetCurrentQuantity(Product product)
		{
			Decimal quantity = 0;

			foreach (var documentItem in this.FindByProductId(product.Id))
				quantity += documentItem.CurrentQuantity;

			return quantity;
		}

        /// <summary>
        /// Количество в единицах измерений
        /// </summary>
        public Decimal CurrentQuantityInUnits
        {
            get { return this.GetCurrentQuantityInUnits(); }
        }

        /// <summary>
        /// Количество в единицах измерений: синоним CurrentQuantityInUnits
        /// </summary>
        public Decimal CurrentQtyInUnits { get { return this.GetCurrentQuantityInUnits(); } }

        /// <summary>
        /// Количество в единицах измерений
        /// </summary>
        public Decimal GetCurrentQuantityInUnits()
        {
            // Lines with no packing add their quantity as it is, and the others are converted to
            // units. For example, two unpacked lines with 3 and 4 add 7.
            decimal quantity = 0;

            foreach (DocumentItem line in this)
            {
                if (line.PackingId == null || line.PackingId == "")
                {
                    // Это невыполненное задание на размещение. Исходное колличество не акцептовалось
                    // и берется количество, которое надо разместить
                    quantity += line.CurrentQuantity;
                }
                else
                {
                    // Показать ожидаемое количество в единицах измерения
                    quantity += line.Packing.ConvertTo(line.CurrentQuantity, null);
                }
            }

            return quantity;
        }

		public Decimal GetCurrentQuantityInPacking(Product product, Packing p)
		{
			Decimal quantity = 0;
			// With a packing given, only lines of the product count. Each line's current quantity
			// is converted from its own packing to p.
			if (p == null)
			{
				foreach ( DocumentItem d in this )
					quantity += d.Packing.ConvertTo( d.CurrentQuantity, p );
			}
			else
			{
				foreach ( DocumentItem d in this )
					if ( d.ProductId == product.Id )
						quantity += d.Packing.ConvertTo( d.CurrentQuantity, p );
			}

			return quantity;
		}

        /// <summary>
        /// Количество в единицах измерений
        /// </summary>
        public Decimal DeclaredQuantityInUnits
        {
            get { return this.GetDeclaredQuantityInUnits(); }
        }

        /// <summary>
        /// Количество в единицах измерений : синоним
        /// </summary> 
        public Decimal DeclaredQtyInUnits { get { return this.GetDeclaredQuantityInUnits(); } }

        /// <summary>
        /// Количество в единицах измерений
        /// </summary> 
        public Decimal GetDeclaredQuantityInUnits()
        {
            // This mirrors GetCurrentQuantityInUnits but sums the declared quantity.
            decimal quantity = 0;

            foreach (DocumentItem line in this)
            {
                if (line.PackingId == null || line.PackingId == "")
                {
                    // Это невыполненное задание на размещение. Исходное колличество не акцептовалось
                    // и берется количество, которое надо разместить
                    quantity += line.DeclaredQuantity;
                }
                else
                {
                    // Показать ожидаемое количество в единицах измерения
                    quantity += line.Packing.ConvertTo(line.DeclaredQuantity, null);
                }
            }

            return quantity;
        }

		/// <summary>
		/// Finds all lines by firstcellid. This function support null or emtpy firstcell id.
		/// </summary>
		/// <param name="cellId">there cellid for search</param>
		/// <returns>result all lines</returns>
		public DocumentItemCollection FindByFirstCellIdWithCommon(string cellId)
		{
			// The result is the exact matches plus lines with no first cell. For "A", that means
			// lines with "A", "" and null. For "", it means "" and null. For null, it means null
			// and "".
			var result = FindByFirstCellId(cellId);
			if (cellId != "")
				foreach (DocumentItem d in FindByFirstCellId(""))
					result.Add(d);

			if (cellId != null)
				foreach (DocumentItem d in FindByFirstCellId(null))
					result.Add(d);

			return result;
		}

		/// <summary>
		/// Finds all lines by secondcellid. This function support null or emtpy firstcell id.
		/// </summary>
		/// <param name="cellId">there cellid for search</param>
		/// <returns>result all lines</returns>
		public DocumentItemCollection FindBySecondCellIdWithCommon(string cellId)
		{
			// For "A", this collects lines with "A", "" and null. For "", it collects "" and null.
			// For null, it collects only lines whose second cell is null.
			var result = FindBySecondCellId(cellId);
			if (cellId != "" && cellId != null)
				foreach (DocumentItem d in FindBySecondCellId(""))
					result.Add(d);

			if (cellId != null)
				foreach (DocumentItem d in FindBySecondCellId(null))
					result.Add(d);

			return result;
		}

		/// <summary>
		/// Аналогино свойству FirstCellId
		/// </summary>
		/// <param name="barcode"></param>
		/// <returns></returns>
		public DocumentItemCollection FindByFirstStorageBarcodeWithCommon(String barcode)
		{
			return this.FindByFirstCellIdWithCommon(barcode);
		}
		/// <summary>
		/// Аналогино свойству SecondCellId
		/// </summary>
		/// <param name="barcode"></param>
		/// <returns></returns>
		public DocumentItemCollection FindBySecondStorageBarcodeWithCommon(string barcode)
		{
			return this.FindBySecondCellIdWithCommon(barcode);
		}

		#region --- Свойства вчисляемые ---

		/// <summary>
		/// True as soon as any line has a positive Overload. An empty collection gives false.
		/// </summary>
		public bool Overloaded
		{
			get
			{
				foreach (DocumentItem item in this)
					if (item.Overload > 0)
						return true;
				return false;
			}
		}

		public bool Underloaded
		{
			get
			{
				foreach (DocumentItem item in this)
					if (item.Underload > 0)
						return true;
				return false;
			}
		}

		public bool UnderloadedOrOverloaded
		{
			get
			{
				foreach (DocumentItem item in this)
					if (item.UnderloadedOrOverloaded)
						return true;
				return false;
			}
		}

        /// <summary>
        /// True when no line has less current than declared quantity, so an empty collection counts
        /// as completed.
        /// </summary>
        public Boolean Completed
        {
            get
            {
                foreach (var item in this)
                {
                    if (item.CurrentQuantity < item.DeclaredQuantity) 
                        return false;
                }
                return true;
            }
        }

		#endregion

        public override string ToString()
        {
            // Both texts go through the localization table. The count is formatted into the "{0}
            // records" entry.
            if( this.Count == 0 )
            {
                return Alnotor.LR.Get("empty");
            }
            return string.Format(Alnotor.LR.Get("{0} records"), Count.ToString());
        }

        [Intellisense(false)]
        public DocumentItemCollection FindByFields(FieldValueCollection fields)
        {
            return FindByFields(fields, null);
        }

        [Intellisense(false)]
        public DocumentItemCollection FindByFields(FieldValueCollection fields, DocumentType dT)
        {
            // Ищем строки документа с полями
            DocumentItemCollection result = new DocumentItemCollection();
            // A line is kept unless a searched field that the document type knows differs from the
            // line's value. When dT is null, every searched field is checked.
            foreach (DocumentItem line in this)
            {
                bool differs = false;
                foreach (FieldValue f in fields)
                {
                    if ( ( dT == null || dT.Columns.FindByFieldName( f.FieldName ) != null ) )
                    { // skip non existed fields
                        FieldValue curr = line.Fields.FindByFieldName(f.FieldName);
                        // A field the line lacks counts as a match only when the searched value is
                        // null or prints as empty.
                        if (curr == null)
                        {
                            if (f.Value != null && !String.IsNullOrEmpty(f.ToString()))
                            {
                                differs = true;
                                break;
                            }
                        }
                        else if (!(curr.Equals(f)))
                        {
                            differs = true;
                            break;
                        }
                    }
                }


                if (!differs)
                {
                    result.Add(line);
                }
            }
            return result;
        }

        /// <summary>
        /// Ищет в коллекции первую строку документа по имени поля и значению
        /// </summary>
        /// <param name="name">имя поля</param>
        /// <param name="value">значение</param>
        /// <returns>Первую строку документа, содержащую поле и значение поля или null если не найден</returns>
        public DocumentItem FindFirstByField(String name, Object value)
        {
	        FieldIndexer<DocumentItem, DocumentItemCollection> fieldIndex;
	        // With a column index, the lookup goes to the indexer first. If that finds nothing in
	        // a non-empty collection, the value is converted to the column's native type and
	        // searched once more.
	        if (_columnIndexes != null && _columnIndexes.TryGetValue( name, out fieldIndex ) )
	        {
                var item = fieldIndex.FindFirst(value);
				// in case there are fields with different value types json-converted but not saved the type info					
				if (item == null && this.Count > 0)
				{ // make attempt only for non-zero collections, as we can get exception on load old documents when no doctype exists
					var type = GetTypeColumn(name);
					if (type != null && value != null && type != value.GetType() && value.CanConvert(type))
					{
						value = value.Convert(type);
						item = fieldIndex.FindFirst(value);
					}
				}
		       return item;
	        }
			// Without an index the lines are scanned. A missing field matches a null or
			// empty-string value. Once converted to a line's field type, value keeps that type for
			// the lines after it.
			foreach (var documentItem in this)
			{
				var fieldValue = documentItem.GetField(name);
				if (fieldValue == null)
				{
					if (value == null || value is string && ((string)value).Length == 0)
						return documentItem;
					continue;
				}

				var type = fieldValue.GetType();
				if (value != null && type != value.GetType() && value.CanConvert(type))
					value = value.Convert(type);

				if (fieldValue.Equals(value) || fieldValue is string && value == null && ((string) fieldValue).Length == 0)
					return documentItem;
			}

			return null;
		}

        /// <summary>
        /// Returns null when there is no document, no document type or no such column. Callers then
        /// skip the conversion retry.
        /// </summary>
        private Type GetTypeColumn(string name)
		{
			var doc = Document == null ? null : Document.DocumentType;

			if (doc != null)  // 18534 Нельзя считывать значение колонок, если тип не установлен
			{
				var info = doc.Columns[name];
				return info == null ? null : info.FieldNativeType;
			}
			else return null;
		}		

        /// <summary>
        /// This follows the same lookup and conversion rules as FindFirstByField but collects every
        /// match. An indexer result of null becomes an empty collection.
        /// </summary>
        public DocumentItemCollection FindByField(String name, Object value)
        {
	        FieldIndexer<DocumentItem, DocumentItemCollection> fieldIndex;
	        if (_columnIndexes != null && _columnIndexes.TryGetValue( name, out fieldIndex ) )
	        {
		        var col = fieldIndex.Find(value);
				if (value != null && (col == null || col.Count == 0) && this.Count>0) // Если ничего не нашли, пробуем привести (col может быть null когда коллекция имеет 0 элементов)
		        {
			        var type = GetTypeColumn(name);
					// In case we add non-serialized value (direct documentitem) then the column may be null
					if (type != null && type != value.GetType() && value.CanConvert(type))
					{
						value = value.Convert(type);
						col = fieldIndex.Find(value);
					}
		        }

				return col ?? new DocumentItemCollection();
	        }

	        var result = new DocumentItemCollection();

            foreach (var documentItem in this)
            {
                var fieldValue = documentItem.GetField(name);
                if (fieldValue == null)
                {
                    if (value == null || value is string && ((string) value).Length == 0)
                        result.Add(documentItem);
                }
                else
                {
                    var type = fieldValue.GetType();
                    if (value != null && type != value.GetType() && value.CanConvert(type))
                        value = value.Convert(type);

                    if (fieldValue.Equals(value) || fieldValue is string && value == null && ((string) fieldValue).Length == 0)
                        result.Add(documentItem);
                }
            }

            return result;
        }

        /// <summary>
        /// Indexed fields are moved to the front, with the original order kept inside each group.
        /// For example, [A, B, C] with only B indexed becomes [B, A, C]. When there are no indexes,
        /// the input instance is returned as is.
        /// </summary>
        private StringCollection OrderFieldsByIndexed(StringCollection fields)
        {
            var result = new StringCollection();
            var idxed = new StringCollection();
            var noIdxed = new StringCollection();
            // Only this collection holds column indexes, and collections built by the linear Find
            // methods have none. Putting indexed fields first lets the first step use an index.
            if (_columnIndexes == null)
            {
                result = fields;
            }
            else
            {
                foreach (string f in fields)
                    if (_columnIndexes.ContainsKey(f))
                        idxed.Add(f);
                    else
                        noIdxed.Add(f);
                result.AddRange(idxed);
                result.AddRange(noIdxed);
            }

            return result;
        }

        [Intellisense(false)]
        public DocumentItemCollection FindByFields(StringCollection fields, PackedProduct packedProduct, DocumentType dT)
		{
			// Each recognized field narrows the previous result. The cell, storage and
			// storage-barcode names are skipped here.
			var result = this;

			// indexed fields go first
            foreach (string field in OrderFieldsByIndexed( fields ) )
			{
				// skip named area if new CloseDocument dialog is using
				if (field != "FirstCellId" && field != "FirstStorage" && field != "FirstStorageBarcode"
					&& field != "SecondCellId" && field != "SecondStorage" && field != "SecondStorageBarcode")
				{
					// SSCC and the dates get their dedicated filters first. If the document type
					// also has a column of the same name, FindByField then filters on it as well.
					if (field == "SSCC")
						result = result.FindBySSCC(packedProduct.SSCC);

					if (field == "RegistrationDate" || field == "RegisteredDate")
						result = result.FindByRegisteredDate(packedProduct.RegistrationDate);

					if (field == "ExpiredDate")
						result = result.FindByExpiredDate(packedProduct.ExpiredDate);

					if ( dT == null || dT.Columns.FindByFieldName( field ) != null )
					{ // skip non existed fields
						// in case column NOT NULL need to remove such fields from this command
						result = result.FindByField(field, packedProduct.GetField(field));
					}
				}
			}
			return result;
		}

		[Intellisense(false)]
		public DocumentItemCollection FindByFields(StringCollection fields, DocumentItem item, DocumentType dT)
		{
			// This is the same narrowing for a line as the source. Here only the cell and storage
			// names are skipped, so the storage-barcode names reach the generic field filter.
			var result = this;

			// indexed fields go first
            foreach ( string field in OrderFieldsByIndexed( fields ) )
			{
				// skip named area if new CloseDocument dialog is using
				if (field != "FirstCellId" &&  field != "FirstStorage" &&  field != "SecondCellId" && field != "SecondStorage")
				{
					if (field == "SSCC")
						result = result.FindBySSCC(item.SSCC);

					if (field == "RegistrationDate" || field == "RegisteredDate")
						result = result.FindByRegisteredDate(item.RegisteredDate);

					if (field == "ExpiredDate")
						result = result.FindByExpiredDate(item.ExpiredDate);

					if (dT == null || dT.Columns.FindByFieldName(field) != null)
					{ // skip non existed fields
						result = result.FindByField(field, item.GetField(field));
					}
				}
			}
			return result;
		}

		[XmlSerializable(XmlSerializationType.Collection)]
		public ProductCollection Products
		{
			// Each product is listed once, in the order of its first line. Lines whose Product is
			// null are left out.
			get
			{
				var list = new ProductCollection();
				foreach (DocumentItem di in this)
				{
					var product = di.Product;
					if (product != null && list.FindById(product.Id) == null)
						list.Add(product);
				}

				return list;
			}
		}

		public int FullLinesCount
		{
			get
			{
				// A line counts as full when its current quantity has reached or passed the
				// declared one.
				int result = 0;

				foreach (DocumentItem di in this)
					if (di.DeclaredQuantity <= di.CurrentQuantity)
						result++;

				return result;
			}
		}

        /// <summary>
        /// Получает значение поля из строк документа
        /// </summary>
        /// <param name="fieldName">Имя поля</param>
        /// <returns>Возвращает значение поля или суммы полей из таблицы</returns>
        [Intellisense(false)]
        public object GetFieldValue(string fieldName)
        {
            // The active session's document type supplies the column descriptions used to convert
            // the combined value.
            if (ActionSession.ActiveSession != null && ActionSession.ActiveSession.DocumentType != null)
                return GetFieldValue(ActionSession.ActiveSession.DocumentType.Columns, fieldName);
            else
                return GetFieldValue(null, fieldName);
        }

        /// <summary>
        /// Получает значение поля из строк документа
        /// </summary>
        /// <param name="fields">Описание полей типа документа</param>
        /// <param name="fieldName">Имя поля</param>
        /// <returns>Возвращает значение поля или суммы полей из таблицы</returns>
        [Intellisense(false)]
		public object GetFieldValue(FieldInfoCollection fields, string fieldName)
		{
			object result = null;
			FieldInfo info = null;

			if (fields != null)
				info = fields[fieldName];

			// DocumentQuery.FieldFetch.Add combines each line's value into the running result,
			// starting from null.
			foreach (var documentItem in this)
				result = DocumentQuery.FieldFetch.Add(result, documentItem.GetField(fieldName));

			// For a field unknown to the columns, an empty collection falls back to the value a
			// freshly created line reports. A known field is converted to its native type instead.
			if (info == null)
			{
				if (result != null)
					return result;

				var line = DocumentItem.Create();
				return line.GetField(fieldName);
			}
			else
			{
				result = Convertion.Convert(result, info.FieldNativeType);
			}

			return result;
		}

        /// <summary>
        /// Устанавливает значение поля в строках документа
        /// </summary>
        /// <param name="fieldName">Имя поля</param>
        /// <param name="value">Значение поля</param>
        [Intellisense(false)]
		public void SetFieldValue(string fieldName, object value)
		{
			// The same value is written to every line. An empty collection changes nothing.
			foreach (var documentItem in this)
				documentItem.SetField(fieldName, value);
		}

		#region --- Числовые поля ---

		/// <summary>
		/// Текущее колличество строк документа
		/// </summary>
		[XmlSerializable(XmlSerializationType.Collection)]
		public decimal CurrentQuantity
		{
			get
			{
				decimal value = 0;

				foreach (DocumentItem d in this)
					value += d.CurrentQuantity;

				return value;
			}
			// Assignments are ignored, and the value is always computed from the lines.
			set
			{
			}
		}
		
		/// <summary>
		/// Колличество в строках документа указанное оператором
		/// </summary>
		[XmlSerializable(XmlSerializationType.Collection)]
        public decimal DeclaredQuantity
        {
            get
            {
                decimal value = 0;

                foreach (DocumentItem d in this)
                    value += d.DeclaredQuantity;

                return value;
            }
            set
            {
            }
        }
		
		#endregion

		/// <summary>
		/// Для совместимости с документными запросами
		/// </summary>
		[XmlSerializable(XmlSerializationType.Collection)]
        [Intellisense(false)]
		public FieldValueCollection Fields
		{
			// A new empty collection is returned on every read, so values added to it are not
			// kept.
			get
			{
				return new FieldValueCollection();
			}
		}

        [Intellisense(false)]
		public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return null;
		}

        [Intellisense(false)]
		public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			return new PropertyInfo[0];
		}

        [Intellisense(false)]
		public Object GetField(String fieldName)
		{
			// A property of the collection itself takes precedence over a line field of the same
			// name. For example, "CurrentQuantity" returns the collection's sum through
			// reflection.
			if (thisType == null)
				thisType = this.GetType();
			PropertyInfo prop = thisType.GetProperty(fieldName);
			if (prop != null)
				return prop.GetValue(this, null);
			else
			return GetFieldValue(fieldName);
		}

        [Intellisense(false)]
		public void SetField(String fieldName, Object value)
		{
			// This writes the value into every line, as SetFieldValue does.
			SetFieldValue(fieldName, value);
		}

        /// <summary>
        /// Перечисляет строки коллекции, отвечающие продукту и полям документа
        /// </summary>
        /// <param name="product">Продукт</param>
        /// <returns>Строки, отвечающие продукту и полям документа</returns>
        [Intellisense(false)]
		public IEnumerable<DocumentItem> EnumerateWithFilter(PackedProduct product, DocumentType docType, 
			string firstStorageId, string secondStorageId, StringCollection comparingFields)
		{
			// Braces and surrounding spaces are stripped from each name, so "{ SSCC }" becomes
			// "SSCC".
			StringCollection comparingTrimFields = new StringCollection();
			if (comparingFields != null)
			{
				foreach (string s in comparingFields)
				{
					var trimmed = s.Replace("{", "");
					trimmed = trimmed.Replace("}", "");
					trimmed = trimmed.Trim();
					comparingTrimFields.Add(trimmed);
				}
				comparingFields = comparingTrimFields;
			}

			// An empty field list means comparing everything: both storages, SSCC, both dates and
			// all fields.
			var withFields = comparingFields != null && comparingFields.Count > 0;

			var compareFS = !withFields || (comparingFields.Contains("FirstCellId") || comparingFields.Contains("FirstStorage") ||
				comparingFields.Contains("FirstStorageBarcode") || comparingFields.Contains("FirstStorageId"));
			var compareSS = !withFields || (comparingFields.Contains("SecondCellId") || comparingFields.Contains("SecondStorage") ||
				comparingFields.Contains("SecondStorageBarcode") || comparingFields.Contains("SecondStorageId"));
			var compareSSCC = !withFields ||	comparingFields.Contains("SSCC");

			foreach (DocumentItem d in this)
			{
				// A line with an empty storage or SSCC matches any value given. A null product
				// skips the product, SSCC and field checks.
				if ((product == null || d.ProductId == product.ProductId) && (
					!compareFS || string.IsNullOrEmpty(d.FirstStorageId) || d.FirstStorageId == firstStorageId) && (
					!compareSS || string.IsNullOrEmpty(d.SecondStorageId) || d.SecondStorageId == secondStorageId) && (
					!compareSSCC || product == null || string.IsNullOrEmpty(d.SSCC) || d.SSCC == product.SSCC
						))
				{
					if (withFields)
					{
						if (product == null || d.CompareFields(comparingFields, product, docType))
							yield return d;
					}
					else
					{
						if (product == null || (d.RegisteredDate == product.RegisteredDate &&
							d.ExpiredDate == product.ExpiredDate &&
							d.CompareAllFields(product, docType)))
							yield return d;
					}
				}
			}
		}

        [Intellisense(false)]
        public void BuildColumnsIndex()
        {
            // Any earlier indexes are dropped first. Without a document type that has columns, the
            // collection is left with no indexes.
            _columnIndexes = null;

            DocumentType docType = null;
			if (Document != null && Document.DocumentType != null)
				docType = Document.DocumentType;

            if (docType == null || docType.Columns.Count == 0) 
                return;

            _columnIndexes = new Dictionary<string, FieldIndexer<DocumentItem, DocumentItemCollection>>();

            // Lines read their DocumentType from the active session, so the session is pointed at
            // this document's type while the values are indexed and then set back.
            var oldDocType = ActionSession.ActiveSession.DocumentType;

            ActionSession.ActiveSession.DocumentType = docType;

            var start = DateTime.Now;

            foreach (FieldInfo info in docType.Columns)
            {
                if (info.IsSQLIndex)
                {
                    var fieldIndexer = new FieldIndexer<DocumentItem, DocumentItemCollection>(info.FieldName);
                    _columnIndexes.Add(info.FieldName, fieldIndexer);
                    foreach (DocumentItem item in this)
                        if (item != null)
                            fieldIndexer.Add(item);
                }
            }

            ActionSession.ActiveSession.DocumentType = oldDocType;

            var span = (DateTime.Now - start);
            Log.Write( string.Format( "table index - {0}", span ), Log.LogType.Unit );
        }

        /// <summary>
        /// Uid and ProductId are always reported as indexed, matched without regard to case,
        /// because the collection keeps its own maps for them. Other names must match an index key
        /// exactly.
        /// </summary>
        public bool IsIndexedField( String fieldName ) 
        {
            if (string.IsNullOrEmpty(fieldName))
                return false;
            string lower = fieldName.ToLower();
            if (lower=="uid" || lower == "productid")
                return true;
            if (_columnIndexes == null)
                return false;
            return _columnIndexes.ContainsKey(fieldName); 
        }

        public System.Collections.IList SearchByField( String fieldName, object value)
        {
            if (string.IsNullOrEmpty(fieldName))
                return new DocumentItemCollection();
            string lower = fieldName.ToLower();
            // A Uid search returns an ArrayList holding zero or one line. A non-string value goes
            // to the generic field search instead.
            if (lower == "uid" && value is string)
            {
                var ret = new System.Collections.ArrayList(1);
                DocumentItem item = this.FindByUid((string)value);
                if (item != null)
                    ret.Add(item);
                return ret;
            }
            if (lower == "productid" && value is string)
                return this.FindByProductId((string)value);

            return FindByField(fieldName, value);
        }

        public object SearchFirstByField( String fieldName, object value)
        { 
            // This follows the same dispatch as SearchByField but returns a single line, or null.
            if (string.IsNullOrEmpty(fieldName))
                return null;
            string lower = fieldName.ToLower();
            if (lower == "uid" && value is string)
                return this.FindByUid((string)value);
            if (lower == "productid" && value is string)
                return this.FirstByProductId((string)value);

            return this.FindFirstByField(fieldName, value);
        }

        #region --- Справка и документные запросы ---

        public void PrefetchAdditionalData(int itemIndex)
        {
            // This does nothing when a current group exists without server-side inventory, or when
            // the line's data is loaded or its product is already cached.
            if (MainApp.CurrentGroup != null && !MainApp.CurrentGroup.ServerSideInventory)
                return;
            var current = this[itemIndex];
            if (current.IsAdditionalDataLoaded)
                return;

            var cachedProduct = ProductsManager.FindByIds(current.ProductId, current.PackingId, false);
            if (cachedProduct != null)
                return;

            var itemsToPrefetch = new List<DocumentItem>();
            var minIndex = Math.Max(0, itemIndex-5);
            var maxIndex = Math.Min(itemIndex + 50, this.Count-1);
            
            for (var i = minIndex; i <= maxIndex; i++) 
                itemsToPrefetch.Add(this[i]);

            // All lines in the window are marked as loaded after the batch call, including lines
            // whose products were already cached.
            ProductsManager.CacheProductsByIds(itemsToPrefetch);
            foreach (var item in itemsToPrefetch) 
                item.SetAdditionalDataLoaded();
        }

        #endregion

		// Typed, so that callers walking the lines with foreach var get DocumentItem items.
		public new IEnumerator<DocumentItem> GetEnumerator()
		{
			// The lines are read through the base enumerator, so OnGetItem does not run and owner
			// stamps are not changed while iterating.
			IEnumerator e = base.GetEnumerator();
			while (e.MoveNext())
				yield return (DocumentItem)e.Current;
		}
    }
}
