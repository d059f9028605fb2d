/*
 * Holds the lines of a warehouse document and keeps several views of them in step: a hash set for
 * membership, a uid map, a per-product list map and optional per-column indexers. Inserts,
 * removals and clears made through the base collection's hooks update all of these views and the
 * back-links between each line and its owning collection. Most searches scan the lines and return
 * a new collection, and several return results that can be chained. Four nested filter strategies
 * report whether they can use an index, and roughly how many lines they would return, before doing
 * the actual filtering. Quantity members sum declared or current amounts across lines, converting
 * each line's packing to units or to a base packing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;


using Alnotor.Parsing;


namespace Alnotor.Warehouse
{
	using Alnotor.Barcoding;
	using System.Data;
	using System.Linq;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using Alnotor.Collections;
	using Alnotor.DataCollection.Xml;
	using Alnotor.DataCollection;
	using Alnotor.Common.API;

    /// <summary>
    /// Represents a collection of <see cref="DocumentItem"/> objects of a document.
    /// Keeps lookups by line uid, by product id and, after <see cref="BuildColumnsIndex"/>, by indexed columns
    /// (see <see cref="FieldIndexer{T, TCollection}"/>), sums declared and current quantities across packings,
    /// and provides the line filters used to find lines that an added line can be merged with:
    /// -  <see cref="DocumentItemCollection.ProductIdDocumentLinesFilter"/>
    /// -  <see cref="DocumentItemCollection.CommonDocumentLinesFilter"/>
    /// -  <see cref="DocumentItemCollection.StorageDocumentLinesFilter"/>
    /// -  <see cref="DocumentItemCollection.FieldsDocumentLinesFilter"/>
    /// </summary>
    [ProgId("Alnotor.Warehouse.DocumentItemCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityType(EntityTypeCode.DocumentItemCollection)]
	public class DocumentItemCollection:ThreadSafeCollection<DocumentItem>,IExpandable,IServerHostedItemCollection, IXmlSerializable, ISearchable
	{
		#region INNER CLASSES

		/// <summary>
		/// Narrows candidates to lines of the same product through the product-id map, which is
		/// always maintained, so it always reports itself as indexed.
		/// </summary>
		public class ProductIdDocumentLinesFilter : IDocumentLinesFilter
		{
			public bool IsIndexed(DocumentItemCollection items, StringCollection comparingFields) => true;
			public int IndexedLinesCount(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
			{
				// A product that has never been added has no key, so this returns zero instead of
				// throwing on the dictionary lookup.
				if (items.Count == 0 || !items._itemsByProductId.ContainsKey(addingItem.ProductId)) return 0;
				return items._itemsByProductId[addingItem.ProductId].Count;
			}
            public DocumentItemCollection FilterLines(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields) 
				=> items.FindByProductId(addingItem.ProductId);
		}

		/// <summary>
		/// Applies every matching rule at once: both storage cells, SSCC, both dates and the type's
		/// own field values. It cannot use an index, so it reports Int32.MaxValue as its line
		/// count.
		/// </summary>
		public class CommonDocumentLinesFilter : IDocumentLinesFilter
		{
			public bool IsIndexed(DocumentItemCollection items, StringCollection comparingFields) => false;
			public int IndexedLinesCount(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields) => Int32.MaxValue;
			public DocumentItemCollection FilterLines(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
			{
				// Each step returns a new collection that is fed to the next step. The cell steps
				// also keep lines with an empty or null cell, so a line bound to no cell still
				// matches a line that has a cell.
				DocumentItemCollection resLines = items
					.FindByFirstCellIdWithCommon(addingItem.FirstStorageId)
					.FindBySecondCellIdWithCommon(addingItem.SecondStorageId)
					.FindBySSCC(addingItem.SSCC)
					.FindByRegisteredDate(addingItem.RegisteredDate)
					.FindByExpiredDate(addingItem.ExpiredDate)
					.FindByFields(addingItem.Fields, document.DocumentType);
				return resLines;
			}
		}

		/// <summary>
		/// Filters only on the storage cells that are named in the comparing fields. Any of four
		/// spellings counts for each side, and a missing side leaves the lines unfiltered.
		/// </summary>
		public class StorageDocumentLinesFilter : IDocumentLinesFilter
		{
			public bool IsIndexed(DocumentItemCollection items, StringCollection comparingFields) => false;
			public int IndexedLinesCount(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields) => Int32.MaxValue;
			public DocumentItemCollection FilterLines(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
			{
				DocumentItemCollection resLines = items;
				if (comparingFields.Contains("FirstCellId") || comparingFields.Contains("FirstStorageId") || comparingFields.Contains("FirstStorage") || comparingFields.Contains("FirstStorageBarcode"))
				{
					resLines = resLines.FindByFirstCellIdWithCommon(addingItem.FirstStorageId);
				}
				if (comparingFields.Contains("SecondCellId") || comparingFields.Contains("SecondStorageId") || comparingFields.Contains("SecondStorage") || comparingFields.Contains("SecondStorageBarcode"))
				{
					resLines = resLines.FindBySecondCellIdWithCommon(addingItem.SecondStorageId);
				}
				return resLines;
			}
		}

		/// <summary>
		/// Uses the column indexers built by BuildColumnsIndex, so it counts as indexed only when
		/// at least one comparing field has an indexer.
		/// </summary>
		public class FieldsDocumentLinesFilter : IDocumentLinesFilter
		{
			public bool IsIndexed(DocumentItemCollection items, StringCollection comparingFields)
			{
				bool isIndexed = false;
				if (items._columnIndexes != null && items._columnIndexes.Count > 0)
				{
					foreach (string field in comparingFields)
					{
						if (items._columnIndexes.ContainsKey(field))
						{
							isIndexed = true;
							break;
						}
					}
				}
				return isIndexed;
			}
			/// <summary>
			/// Returns the size of the smallest index bucket among the indexed comparing fields.
			/// For example, with buckets of 40 and 3 lines, the result is 3. It stays
			/// Int32.MaxValue when no comparing field is indexed.
			/// </summary>
			public int IndexedLinesCount(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
			{
				int count = Int32.MaxValue;
				if (items._columnIndexes != null && items._columnIndexes.Count > 0)
				{
					foreach (string field in comparingFields)
					{
						FieldIndexer<DocumentItem, DocumentItemCollection> indexer = null;
						if (items._columnIndexes.TryGetValue(field, out indexer))
						{
							object val = addingItem.GetField(field);
							// Find is called only to count the matching lines; the lines it
							// returns are discarded.
							DocumentItemCollection lines = indexer.Find(val);
							if (lines.Count < count)
							{
								count = lines.Count;
							}
						}
					}
				}
				return count;
			}
			public DocumentItemCollection FilterLines(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
				=> items.FindByFields(comparingFields, addingItem, document.DocumentType);
		}

		#endregion

		public DocumentItemCollection() { }

		/// <summary>
		/// The items are held in the collection itself, so they are always loaded.
		/// </summary>
		public bool IsLoaded()
		{
			return true;
		}

		/// <summary>
		/// Copies the given lines through AddRange.
		/// </summary>
		public DocumentItemCollection(ICollection<DocumentItem> collection)
		{
		    base.AddRange(collection);
		}

		//Support for lazy-loading internals
		[Alnotor.Common.API.ApiNonSerializable]
		public bool IsLazy { get; set; }
		[Alnotor.Common.API.ApiNonSerializable]
		public int LazyCount { get; set; }

		/// <summary>
		/// Builds an empty lazy placeholder: the given lines are not copied, and only their count
		/// is remembered. When the source is null, LazyCount is -1.
		/// </summary>
		public DocumentItemCollection(bool fIsLazy, DocumentItemCollection collection)
		{
			IsLazy = fIsLazy;
			if (IsLazy)
			{
				LazyCount = (collection != null ? collection.Count : -1);
			}
		}

		// Defines indexed columns for filtering with filter predicates 
		private Dictionary<string, FieldIndexer<DocumentItem, DocumentItemCollection>> _columnIndexes;

		/// <summary>
		/// Uid map, filled only while this collection is the document's declared items. FindByUid
		/// also fills it lazily.
		/// </summary>
		private readonly Dictionary<string, DocumentItem> _itemsByUids = new Dictionary<string, DocumentItem>();
		/// <summary>
		/// Product id to lines, in insertion order. Removing a line leaves its key in place even
		/// when the list becomes empty.
		/// </summary>
		private readonly Dictionary<string, List<DocumentItem>> _itemsByProductId = new Dictionary<string, List<DocumentItem>>();
		/// <summary>
		/// Mirrors the lines for constant-time Contains and for rejecting a line that is added
		/// twice.
		/// </summary>
		private readonly HashSet<DocumentItem> _items = new HashSet<DocumentItem>();

		private void AddItem(DocumentItem di)
		{
			lock (_items)
			{
				// HashSet.Add returns false only when the line is already present, so this throws
				// on a duplicate. Because OnInsert calls this first, the duplicate never reaches
				// the base list.
				if (!_items.Add(di) && _items.Contains(di))
				{
					throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");
				}
			}

			// Only the declared items are indexed by uid. Other collections rely on the linear
			// fallback in FindByUid.
			if (IsDeclaredItems)
			{
				lock (_itemsByUids)
				{
					if ((!String.IsNullOrEmpty(di.Uid)) && (!_itemsByUids.ContainsKey(di.Uid)))
					{
						_itemsByUids.Add(di.Uid, di);
					}
				}
			}

			if (!String.IsNullOrEmpty(di.ProductId))
			{
				lock (_itemsByProductId)
				{
					if (_itemsByProductId.ContainsKey(di.ProductId))
					{
						_itemsByProductId[di.ProductId].Add(di);
					}
					else
					{
						_itemsByProductId.Add(di.ProductId, new List<DocumentItem>() { di });
					}
				}
			}
		}

		/// <summary>
		/// Unlike AddItem, this removes the uid entry whether or not this is the declared items
		/// collection.
		/// </summary>
		private void RemoveItem(DocumentItem di)
		{
			lock (_items)
			{
				_items.Remove(di);
			}
			if (!String.IsNullOrEmpty(di.Uid))
			{
				lock (_itemsByUids)
				{
					_itemsByUids.Remove(di.Uid);
				}
			}
			lock (_itemsByProductId)
			{
				if (!String.IsNullOrEmpty(di.ProductId) && _itemsByProductId.ContainsKey(di.ProductId))
				{
					_itemsByProductId[di.ProductId].Remove(di);
				}
			}
		}

		[Alnotor.Common.API.ApiNonSerializable]
		public bool IsDeclaredItems
		{
			get
			{
				// Reference equality, not content equality: a copy holding the same lines is not
				// the declared items collection.
				return document != null && ReferenceEquals(this, document.DeclaredItems);
			}
		}

		[Alnotor.Common.API.ApiNonSerializable]
		public bool IsCurrentItems
		{
			get
			{
				return document != null && ReferenceEquals(this, document.CurrentItems);
			}
		}

		private Document document;
		[Alnotor.Common.API.ApiNonSerializable]
		public Document Document
		{
			get
			{
				return document;
			}
		}
		/// <summary>
		/// Besides storing the document, this points every current line's Lines back at this
		/// collection.
		/// </summary>
		internal void InternalSetDocument(Document document)
		{
			this.document = document;
			foreach (DocumentItem di in this)
			{
				di.InternalSetDocumentLines(this);
			}
		}

		/// <summary>
		/// Keeps the side maps, the document link and the column indexers in step with every
		/// insert.
		/// </summary>
		protected override void OnInsert(int index, DocumentItem obj)
		{
			// Runs before the base insert, so a duplicate throws before the line is placed in the
			// list.
			AddItem(obj);
			base.OnInsert(index, obj);
			// Lines that belong to the document's declared or current items keep their owner. Any
			// other line is re-pointed at the collection it is inserted into, including a search
			// result collection.
			if (!obj.IsDeclaredItem && !obj.IsCurrentItem)
			{
				// A collection with no document takes one from the inserted line's previous owner,
				// if that owner had one.
				if (this.Document == null)
				{
					if (obj.Lines?.Document != null)
					{
						this.InternalSetDocument(obj.Lines.Document);
					}
				}

				obj.InternalSetDocumentLines(this);
			}

			// Index is one-based: inserting at position 0 gives Index 1. Lines after the insertion
			// point are not renumbered here.
			obj.Index = index + 1;
			if (_columnIndexes != null)
			{
				lock (_columnIndexes)
				{
					foreach (var index_ in _columnIndexes.Values)
					{
						index_.Add(obj);
					}
				}
			}
		}

		/// <summary>
		/// Returns a new collection with the same lines in reverse order. Each Add goes through
		/// OnInsert on the new collection.
		/// </summary>
		public DocumentItemCollection Rotate()
		{
			DocumentItemCollection res = new DocumentItemCollection();
			for (int i = this.Count - 1; i >= 0; i--)
				res.Add(this[i]);
			return res;
		}

		/// <summary>
		/// Answers from the hash set instead of scanning the list.
		/// </summary>
		public override bool Contains(DocumentItem obj)
		{
			lock (_items)
			{
				return _items.Contains(obj);
			}
		}

		protected override void OnRemoveComplete(int index, DocumentItem value)
		{
			RemoveItem(value);

			// Clears the line's back-link only when it still points here, so moving a line that
			// already belongs to another collection does not break its new link.
			if (ReferenceEquals(this, value.Lines))
			{
				value.InternalSetDocumentLines(null);
			}
			if (_columnIndexes != null)
			{
				lock (_columnIndexes)
				{
					foreach (var indexer in _columnIndexes.Values)
					{
						indexer.Remove(value);
					}
				}
			}
			// Zero marks a line that is no longer in any position of this collection.
			value.Index = 0;
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();

			lock (_items)
			{
				_items.Clear();
			}
			lock (_itemsByUids)
			{
				_itemsByUids.Clear();
			}
			lock (_itemsByProductId)
			{
				_itemsByProductId.Clear();
			}
			// The indexers are emptied but kept, so the same columns stay indexed for lines added
			// later.
			if (_columnIndexes != null)
			{
				foreach (var index_ in _columnIndexes.Values)
				{
					index_.Clear();
				}
			}
		}

		/// <summary>
		/// Returns null for a null or empty uid. Otherwise it tries the uid map first and then
		/// falls back to scanning the lines, so collections without a uid map still find their
		/// lines.
		/// </summary>
		public DocumentItem FindByUid(string uid)
		{
			if (String.IsNullOrEmpty(uid))
			{
				return (null);
			}

			lock (_itemsByUids)
			{
				// An empty map in the declared items is filled from the current lines before the
				// lookup. This covers lines that were added before the collection became the
				// declared items.
				if (IsDeclaredItems && _itemsByUids.Count == 0)
				{
					TryPopulateItemsByUid();
				}

				if (_itemsByUids.ContainsKey(uid))
				{
					return _itemsByUids[uid];
				}
			}

			foreach (DocumentItem di in this)
			{
				if (di.Uid == uid)
				{
					return (di);
				}
			}
			return (null);
		}

		private void TryPopulateItemsByUid()
		{
			if (IsDeclaredItems)
			{
				foreach (DocumentItem dlitem in this)
				{
					if (!String.IsNullOrEmpty(dlitem.Uid) && !_itemsByUids.ContainsKey(dlitem.Uid))
					{
						_itemsByUids.Add(dlitem.Uid, dlitem);
					}
				}
			}
		}

		IServerHostedItem IServerHostedItemCollection.FindByUid(string uid)
		{
			return this.FindByUid(uid);
		}

		/// <summary>
		/// Returns a new collection holding a copy of the product's lines, so changing the result
		/// does not change the map. A product that is unknown gives an empty collection.
		/// </summary>
		public DocumentItemCollection FindByProductId(string productId)
		{
		    DocumentItemCollection result = new DocumentItemCollection();
    		// if index not exist
			if (this.Count == 0 || !_itemsByProductId.ContainsKey(productId))
			{
				return result;
			}

		    DocumentItemCollection pResult = new DocumentItemCollection(_itemsByProductId[productId]);
			return pResult;
		}

		/// <summary>
		/// This and the following FindBy methods scan every line, compare one property with ==, and
		/// return a new collection in line order. An empty collection returns an empty result at
		/// once.
		/// </summary>
		public DocumentItemCollection FindByDeclaredQuantity(decimal declaredQuantity)
		{
			if (this.Count == 0)
			{
				return new DocumentItemCollection();
			}

			DocumentItemCollection result = new DocumentItemCollection();
			foreach (DocumentItem di in this)
			{
				if (di.DeclaredQuantity == declaredQuantity)
				{
					result.Add(di);
				}
			}
			return (result);
		}

		public DocumentItemCollection FindByCurrentQuantity(decimal currentQuantity)
		{
			if (this.Count == 0)
			{
				return new DocumentItemCollection();
			}

			DocumentItemCollection result = new DocumentItemCollection();
			foreach (DocumentItem di in this)
			{
				if (di.CurrentQuantity == currentQuantity)
				{
					result.Add(di);
				}
			}
			return (result);
		}

		/// <summary>
		/// == on strings is ordinal, and null matches only null. An empty string and null are
		/// therefore different cells here.
		/// </summary>
		public DocumentItemCollection FindByFirstCellId(string firstCellId)
		{
			if (this.Count == 0)
			{
				return new DocumentItemCollection();
			}

			DocumentItemCollection result = new DocumentItemCollection();

			foreach (DocumentItem di in this)
			{
				if (di.FirstStorageId == firstCellId)
				{
					result.Add(di);
				}
			}
			return (result);
		}

		public DocumentItemCollection FindByPackingId(string packingId)
		{
			if (this.Count == 0)
			{
				return new DocumentItemCollection();
			}

			DocumentItemCollection result = new DocumentItemCollection();
			foreach (DocumentItem di in this)
			{
				if (di.PackingId == packingId)
				{
					result.Add(di);
				}
			}
			return (result);
		}

		public DocumentItemCollection FindBySSCC(string sSCC)
		{
			if (this.Count == 0)
			{
				return new DocumentItemCollection();
			}

			DocumentItemCollection result = new DocumentItemCollection();
			foreach (DocumentItem di in this)
			{
				if (di.SSCC == sSCC)
				{
					result.Add(di);
				}
			}
			return (result);
		}

		/// <summary>
		/// Matches lines whose BindedLineUid equals the uid of the given line.
		/// </summary>
		public DocumentItemCollection FindByBindedLine(DocumentItem line)
		{
			if (this.Count == 0)
			{
				return new DocumentItemCollection();
			}

			DocumentItemCollection result = new DocumentItemCollection();
			foreach (DocumentItem di in this)
			{
				if (di.BindedLineUid == line.Uid)
				{
					result.Add(di);
				}
			}
			return (result);
		}

		public DocumentItemCollection FindByBindedLineUid(string blUid)
		{
			if (this.Count == 0)
			{
				return new DocumentItemCollection();
			}

			DocumentItemCollection result = new DocumentItemCollection();
			foreach (DocumentItem di in this)
			{
				if (di.BindedLineUid == blUid)
				{
					result.Add(di);
				}
			}
			return (result);
		}

		public DocumentItemCollection FindByRegisteredDate(DateTime registeredDate)
		{
			if (this.Count == 0)
			{
				return new DocumentItemCollection();
			}

			DocumentItemCollection result = new DocumentItemCollection();
			foreach (DocumentItem di in this)
			{
				if (di.RegisteredDate == registeredDate)
				{
					result.Add(di);
				}
			}
			return (result);
		}

		public DocumentItemCollection FindByExpiredDate(DateTime expiredDate)
		{
			if (this.Count == 0)
			{
				return new DocumentItemCollection();
			}

			DocumentItemCollection result = new DocumentItemCollection();
			foreach (DocumentItem di in this)
			{
				if (di.ExpiredDate == expiredDate)
				{
					result.Add(di);
				}
			}
			return (result);
		}

		public DocumentItemCollection FindBySecondCellId(string secondCellId)
		{
			if (this.Count == 0)
			{
				return new DocumentItemCollection();
			}

			DocumentItemCollection result = new DocumentItemCollection();
			foreach (DocumentItem di in this)
			{
				if (di.SecondStorageId == secondCellId)
				{
					result.Add(di);
				}
			}
			return (result);
		}

		// Under or overload
		public DocumentItemCollection FindByUnderloadedOrOverloaded(bool val)
		{
			DocumentItemCollection result = new DocumentItemCollection();
			foreach (DocumentItem di in this)
			{
				if (di.UnderloadedOrOverloaded == val)
				{
					result.Add(di);
				}
			}
			return result;
		}

		/// <summary>
		/// Sums the units of the product's lines only. A product with no lines gives 0.
		/// </summary>
		public decimal GetDeclaredQuantityInUnits(Product product)
		{
			decimal res = 0.0m;

			DocumentItemCollection items = FindByProductId(product.Id);

			foreach (DocumentItem di in items)
			{
				res += di.DeclaredQuantityInUnits;
			}

			return res;

		}

		/// <summary>
		/// With a packing, only the product's lines are converted and summed. With a null packing,
		/// every line of the collection is summed, whatever its product.
		/// </summary>
		public decimal GetDeclaredQuantityInPacking(Product product, Packing p)
		{
			decimal res = 0.0m;

			DocumentItemCollection items = this;
			if (p != null)
			{
				items = FindByProductId(product.Id);
			}

			foreach (DocumentItem di in items)
			{
				res += di.Packing.ConvertTo(di.DeclaredQuantity, p);
			}

			return res;
		}

		public decimal GetCurrentQuantityInUnits(Product product)
		{
			decimal res = 0.0m;

			DocumentItemCollection items = FindByProductId(product.Id);

			foreach (DocumentItem di in items)
			{
				res += di.CurrentQuantityInUnits;
			}

			return res;
		}

		[Alnotor.Common.API.ApiNonSerializable]
		public decimal CurrentQuantityInUnits
		{
			get
			{
				return GetCurrentQuantityInUnits();
			}
		}

		[Alnotor.Common.API.ApiNonSerializable]
		public decimal CurrentQtyInUnits
		{
			get
			{
				return GetCurrentQuantityInUnits();
			}
		}

		/// <summary>
		/// Lines without a packing id are counted as already in units. Any other line is converted
		/// with ConvertTo(quantity, null).
		/// </summary>
		public decimal GetCurrentQuantityInUnits()
		{
			decimal res = 0.0m;

			foreach (DocumentItem di in this)
			{
				if (di.PackingId == null || di.PackingId == "")
				{
					res += di.CurrentQuantity;
				}
				else
				{
					res += di.Packing.ConvertTo(di.CurrentQuantity, null);
				}
			}

			return res;
		}

		/// <summary>
		/// Works like GetDeclaredQuantityInPacking, but the sum is rounded with AdvancedOps.Round
		/// before it is returned.
		/// </summary>
		public decimal GetCurrentQuantityInPacking(Product product, Packing p)
		{
			decimal res = 0.0m;

			DocumentItemCollection items = this;
			if (p != null)
			{
				items = FindByProductId(product.Id);
			}

			foreach (DocumentItem di in items)
			{
				res += di.Packing.ConvertTo(di.CurrentQuantity, p);
			}
			res = AdvancedOps.Round(res);
			return res;
		}

		[Alnotor.Common.API.ApiNonSerializable]
		public decimal DeclaredQuantityInUnits
		{
			get
			{
				return GetDeclaredQuantityInUnits();
			}
		}

		[Alnotor.Common.API.ApiNonSerializable]
		public decimal DeclaredQtyInUnits
		{
			get
			{
				return GetDeclaredQuantityInUnits();
			}
		}

		public decimal GetDeclaredQuantityInUnits()
		{
			decimal res = 0.0m;

			foreach (DocumentItem di in this)
			{
				if (di.PackingId == null || di.PackingId == "")
				{
					res += di.DeclaredQuantity;
				}
				else
				{
					res += di.Packing.ConvertTo(di.DeclaredQuantity, null);
				}
			}

			return res;
		}

		/// <summary>
		/// Returns the exact matches, plus lines with an empty cell unless the cell asked for is
		/// empty, plus lines with a null cell unless the cell asked for is null. For "A" this gives
		/// A, "" and null lines; for "" it gives "" and null lines; for null it gives null and ""
		/// lines. A line holds one value, so no line is added twice.
		/// </summary>
		public DocumentItemCollection FindByFirstCellIdWithCommon(string cellId)
		{
			DocumentItemCollection res = FindByFirstCellId(cellId);

			if (cellId != "")
			{
				DocumentItemCollection emptyCell = FindByFirstCellId("");
				foreach (DocumentItem item in emptyCell)
				{
					res.Add(item);
				}
			}
			if (cellId != null)
			{
				DocumentItemCollection commonCell = FindByFirstCellId(null);
				foreach (DocumentItem item in commonCell)
				{
					res.Add(item);
				}
			}

			return res;
		}

		/// <summary>
		/// Unlike the first-cell version, null gives only the null lines. "A" gives A, "" and null
		/// lines, and "" gives "" and null lines.
		/// </summary>
		public DocumentItemCollection FindBySecondCellIdWithCommon(string cellId)
		{
			DocumentItemCollection res = FindBySecondCellId(cellId);

			if (cellId != "" && cellId != null)
			{
				DocumentItemCollection emptyCell = FindBySecondCellId("");
				foreach (DocumentItem item in emptyCell)
				{
					res.Add(item);
				}
			}
			if (cellId != null)
			{
				DocumentItemCollection commonCell = FindBySecondCellId(null);
				foreach (DocumentItem item in commonCell)
				{
					res.Add(item);
				}
			}

			return res;
		}

		//Overload and underload
		public bool Overloaded
		{
			get
			{
				foreach (DocumentItem di in this)
				{
					if (di.Overload > 0.0m)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool Underloaded
		{
			get
			{
				foreach (DocumentItem di in this)
				{
					if (di.Underload > 0.0m)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool UnderloadedOrOverloaded
		{
			get
			{
				foreach (DocumentItem di in this)
				{
					if (di.UnderloadedOrOverloaded)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// A collection with no lines counts as completed. A single line whose current quantity is
		/// below its declared quantity makes this false.
		/// </summary>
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

		/// <summary>
		/// Returns a short text in Russian: one fixed phrase for an empty collection, and otherwise
		/// a phrase with the line count.
		/// </summary>
		public override string ToString()
		{
			if (this.Count == 0)
			{
				return "нет строк";
			}
			else
			{
				return String.Format("коллекция строк ('{0}' штук)", this.Count.ToString());
			}
		}

		public DocumentItemCollection FindByFields(FieldValueCollection fields)
		{
			return FindByFields(fields, null);
		}
		/// <summary>
		/// Keeps a line only when none of the given field values differ. With a document type,
		/// fields that are not columns of that type are ignored. A field that the line lacks
		/// matches only a null or empty value. An empty field list keeps every line.
		/// </summary>
		public DocumentItemCollection FindByFields(FieldValueCollection fields, DocumentType dT)
		{
			DocumentItemCollection docItemsRes = new DocumentItemCollection();
			foreach (DocumentItem docItem in this)
			{
				bool isDifferentField = false;
				foreach (FieldValue field in fields)
				{
					if ((dT == null) || (dT.Columns.FindByFieldName(field.FieldName) != null))
					{
						FieldValue fieldDocItem = docItem.Fields.FindByFieldName(field.FieldName);
						if (fieldDocItem == null)
						{
							if (field.Value == null || String.IsNullOrEmpty(field.ToString()))
							{
								continue;
							}
							isDifferentField = true;
							break;

						}
						else if (!fieldDocItem.Equals(field))
						{
							isDifferentField = true;
							break;
						}
					}
				}
				if (!isDifferentField)
				{
					docItemsRes.Add(docItem);
				}
			}

			return docItemsRes;
		}

		/// <summary>
		/// Uses the column indexer when one exists. Otherwise it scans the lines, treating null and
		/// an empty string as equal in both directions: a null field matches a null or "" value,
		/// and a "" field matches a null value.
		/// </summary>
		public DocumentItemCollection FindByField(string name, object value)
		{
			if (_columnIndexes != null && _columnIndexes.TryGetValue(name, out FieldIndexer<DocumentItem, DocumentItemCollection> indexer))
			{
				DocumentItemCollection res = indexer.Find(value);
				return res;
			}
			else
			{
				DocumentItemCollection res = new DocumentItemCollection();
				foreach (DocumentItem di in this)
				{
					object fieldValue = di.GetField(name);
					if (fieldValue == null)
					{
						if (value == null || (value is string && ((string)value).Length == 0))
						{
							res.Add(di);
						}
					}
					else
					{
						if (fieldValue.Equals(value) || (fieldValue is string && value == null && ((string)fieldValue).Length == 0))
						{
							res.Add(di);
						}
					}
				}
				return res;
			}
		}
		/// <summary>
		/// Follows the same matching rules as FindByField, but stops at the first match and returns
		/// null when no line matches.
		/// </summary>
		public DocumentItem FindFirstByField(string name, object value)
		{
			if (_columnIndexes != null && _columnIndexes.TryGetValue(name, out FieldIndexer<DocumentItem, DocumentItemCollection> indexer))
			{
				DocumentItem res = indexer.FindFirst(value);
				return res;
			}
			else
			{
				foreach (DocumentItem di in this)
				{
					object fieldValue = di.GetField(name);
					if (fieldValue == null)
					{
						if (value == null || (value is string && ((string)value).Length == 0))
						{
							return di;
						}
					}
					else
					{
						if (fieldValue.Equals(value) || (fieldValue is string && value == null && ((string)fieldValue).Length == 0))
						{
							return di;
						}
					}
				}
				return null;
			}
		}

		// Puts indexed fields first, then the rest
		private StringCollection OrderFieldsByIndexed(StringCollection fields)
		{
			StringCollection res = new StringCollection();

			StringCollection indexedFields = new StringCollection();
			StringCollection unindexedFields = new StringCollection();

			// Without indexers, the same list instance is returned instead of a copy.
			if (_columnIndexes == null)
			{
				res = fields;
			}
			else
			{
				foreach (string field in fields)
				{
					if (_columnIndexes.ContainsKey(field))
					{
						indexedFields.Add(field);
					}
					else
					{
						unindexedFields.Add(field);
					}
				}
				res.AddRange(indexedFields);
				res.AddRange(unindexedFields);
			}
			return res;
		}

		/// <summary>
		/// Narrows this collection one field at a time. Storage-cell fields are skipped, and SSCC
		/// and the dates are compared with the packed product's own properties. The same field is
		/// then also matched by value when the document type has it as a column, or when no type is
		/// given.
		/// </summary>
		public DocumentItemCollection FindByFields(StringCollection fields, PackedProduct packedProduct, DocumentType dT)
		{
			DocumentItemCollection resLines = this;

			// Only the first FindByField call runs on this collection, which has indexers. Every
			// later step runs on a new result collection, which has none and is scanned. Putting
			// indexed fields first lets the index cut the set before those scans.
			StringCollection sortFields = OrderFieldsByIndexed(fields);
			foreach (string field in sortFields)
			{
				string fieldLower = field.ToLowerInvariant();
				if (fieldLower == "firstcellid" || fieldLower == "firststorage" || fieldLower == "firststoragebarcode" ||
					fieldLower == "secondcellid" || fieldLower == "secondstorage" || fieldLower == "secondstoragebarcode")
				{
					continue;
				}
				if (fieldLower == "sscc")
				{
					resLines = resLines.FindBySSCC(packedProduct.SSCC);
				}
				if (fieldLower == "registrationdate" || fieldLower == "registereddate")
				{
					resLines = resLines.FindByRegisteredDate(packedProduct.RegistrationDate);
				}
				if (fieldLower == "expireddate")
				{
					resLines = resLines.FindByExpiredDate(packedProduct.ExpiredDate);
				}
				if (dT == null || dT.Columns.FindByFieldName(field) != null)
				{
					resLines = resLines.FindByField(field, packedProduct.GetField(field));
				}
			}
			return resLines;
		}

		/// <summary>
		/// Does the same narrowing as the packed-product overload, taking values from a document
		/// line. Here only the cell id and storage names are skipped, so the storage barcode fields
		/// are matched by value.
		/// </summary>
		public DocumentItemCollection FindByFields(StringCollection fields, DocumentItem item, DocumentType dT)
		{
			DocumentItemCollection resLines = this;

			StringCollection sortFields = OrderFieldsByIndexed(fields);
			foreach (string field in sortFields)
			{
				string fieldLower = field.ToLowerInvariant();
				if (fieldLower == "firstcellid" || fieldLower == "firststorage" ||
					fieldLower == "secondcellid" || fieldLower == "secondstorage")
				{
					continue;
				}
				if (fieldLower == "sscc")
				{
					resLines = resLines.FindBySSCC(item.SSCC);
				}
				if (fieldLower == "registrationdate" || fieldLower == "registereddate")
				{
					resLines = resLines.FindByRegisteredDate(item.RegisteredDate);
				}
				if (fieldLower == "expireddate")
				{
					resLines = resLines.FindByExpiredDate(item.ExpiredDate);
				}
				if (dT == null || dT.Columns.FindByFieldName(field) != null)
				{
					resLines = resLines.FindByField(field, item.GetField(field));
				}
			}
			return resLines;
		}

		[Alnotor.DataCollection.Xml.XmlSerializable]
		[Alnotor.Common.API.ApiNonSerializable]
		public ProductCollection Products
		{
			// Lists distinct products by Id in first-seen order. Lines without a product are left
			// out.
			get
			{
				ProductCollection resColl = new ProductCollection();
				foreach (DocumentItem item in this)
				{
					Product product = item.Product;
					if (product != null && resColl.FindById(product.Id) == null)
					{
						resColl.Add(product);
					}
				}
				return resColl;
			}
		}

		[Alnotor.Common.API.ApiNonSerializable]
		public int FullLinesCount
		{
			get
			{
				int fulls = 0;
				foreach (DocumentItem item in this)
				{
					// Counts lines whose current quantity has reached or passed the declared
					// quantity. A line with 0 declared counts as full.
					if (item.DeclaredQuantity <= item.CurrentQuantity) fulls++;
				}
				return fulls;
			}
		}

		public object GetFieldValue(string fieldName)
		{
			return (this.GetFieldValue(null, fieldName));
		}

		/// <summary>
		/// Combines each line's value with DocumentQuery.FieldFetch.Add. When the field is
		/// described in the given field info, the combined value is converted to its native type
		/// using the invariant culture.
		/// </summary>
		public object GetFieldValue(FieldInfoCollection fields, string fieldName)
		{
			object value = null;
			FieldInfo fi = null;
			if (fields != null)
			{
				fi = fields[fieldName];
			}
			foreach (DocumentItem item in this)
			{
				value = DocumentQuery.FieldFetch.Add(value, item.GetField(fieldName));
			}

			if (fi != null && value != null)
			{
				value = Convert.ChangeType(value, fi.FieldNativeType, System.Globalization.CultureInfo.InvariantCulture);
			}

			return (value);
		}

		public void SetFieldValue(string fieldName, object value)
		{
			foreach (DocumentItem item in this)
			{
				item.SetField(fieldName, value);
			}
		}

		[Alnotor.DataCollection.Xml.XmlSerializable]
		public decimal CurrentQuantity
		{
			// Sums current quantities in each product's base packing. Lines without a product, or
			// already in the base packing, are added unchanged.
			get
			{
				decimal quantity = 0.0m;
				foreach (DocumentItem item in this)
				{
					if (item.Product == null)
					{
						quantity += item.CurrentQuantity;
					}
					else
					{
						if (item.PackingId == item.Product.BasePackingId)
						{
							quantity += item.CurrentQuantity;
						}
						else
						{
							quantity += item.Product.BasePacking.ConvertFrom(item.CurrentQuantity, item.Packing);
						}
					}
				}
				return quantity;
			}
			// Zero clears every line. Any other value is given in full to each line, converted
			// from the base packing into that line's packing, so it is not split across lines.
			set
			{
				decimal value2 = value;
				if (value2 == 0.0m)
				{
					foreach (DocumentItem item in this)
					{
						item.CurrentQuantity = 0m;
					}
				}
				else
				{
					foreach (DocumentItem item in this)
					{
						// Lines without a product take the value unconverted, as the getter
						// counts them.
						if (item.Product == null || item.PackingId == item.Product.BasePackingId)
						{
							item.CurrentQuantity = value2;
						}
						else
						{
							item.CurrentQuantity = item.Packing.ConvertFrom(value2, item.Product.BasePacking);
						}
					}
				}
			}
		}

		[Alnotor.DataCollection.Xml.XmlSerializable]
		[Alnotor.Common.API.ApiNonSerializable]
		public decimal DeclaredQuantity
		{
			// Mirrors CurrentQuantity for declared quantities, in base packing.
			get
			{
				decimal quantity = 0.0m;
				foreach (DocumentItem item in this)
				{
					if (item.Product == null)
					{
						quantity += item.DeclaredQuantity;
					}
					else
					{
						if (item.PackingId == item.Product.BasePackingId)
						{
							quantity += item.DeclaredQuantity;
						}
						else
						{
							quantity += item.Product.BasePacking.ConvertFrom(item.DeclaredQuantity, item.Packing);
						}
					}
				}
				return quantity;
			}
			// Like the CurrentQuantity setter: every line receives the whole value, converted to
			// its own packing.
			set
			{
				decimal value2 = value;
				if (value2 == 0.0m)
				{
					foreach (DocumentItem item in this)
					{
						item.DeclaredQuantity = 0m;
					}
				}
				else
				{
					foreach (DocumentItem item in this)
					{
						if (item.Product == null || item.PackingId == item.Product.BasePackingId)
						{
							item.DeclaredQuantity = value2;
						}
						else
						{
							item.DeclaredQuantity = item.Packing.ConvertFrom(value2, item.Product.BasePacking);
						}
					}
				}
			}
		}

		/// <summary>
		/// Lazily yields lines that are compatible with the given product and storage cells. A line
		/// with an empty cell or SSCC matches any value. A null product lets every product, SSCC
		/// and field through, but the storage checks still apply.
		/// </summary>
		public IEnumerable<DocumentItem> EnumerateWithFilter(PackedProduct product, DocumentType docType, string firstStorageId, string secondStorageId, StringCollection comparingFields)
		{
			StringCollection safeFileds = new StringCollection();
			if (comparingFields != null)
			{
				foreach (string field in comparingFields)
				{
					// Braces and surrounding spaces are removed, so a name written as "{SSCC}"
					// compares as "SSCC".
					string safeField = field.Replace("{", "");
					safeField = safeField.Replace("}", "");
					safeField = safeField.Trim();
					safeFileds.Add(safeField);
				}
				comparingFields = safeFileds;
			}

			// An empty field list means compare everything: both cells, SSCC, both dates and all
			// fields of the document type.
			bool withFields = comparingFields != null && comparingFields.Count > 0;
			bool compareFS = !withFields || comparingFields.Contains("FirstCellId") || comparingFields.Contains("FirstStorage") || comparingFields.Contains("FirstStorageBarcode") || comparingFields.Contains("FirstStorageId");
			bool compareSS = !withFields || comparingFields.Contains("SecondCellId") || comparingFields.Contains("SecondStorage") || comparingFields.Contains("SecondStorageBarcode") || comparingFields.Contains("SecondStorageId");
			bool compareSSCC = !withFields || comparingFields.Contains("SSCC");

			foreach (DocumentItem item in this)
			{
				if (product == null || item.ProductId == product.ProductId)
				{
					if (!compareFS || String.IsNullOrEmpty(item.FirstStorageId) || item.FirstStorageId == firstStorageId)
					{
						if (!compareSS || String.IsNullOrEmpty(item.SecondStorageId) || item.SecondStorageId == secondStorageId)
						{
							if (!compareSSCC || product == null || String.IsNullOrEmpty(item.SSCC) || item.SSCC == product.SSCC)
							{
								if (withFields)
								{
									if (product == null || item.CompareFields(comparingFields, product, docType))
									{
										yield return item;
									}
								}
								else
								{
									if (product == null || (item.RegisteredDate == product.RegistrationDate && item.ExpiredDate == product.ExpiredDate && item.CompareAllFields(product, docType)))
									{
										yield return item;
									}
								}
							}
						}
					}
				}
			}
		}

		public RotateCollection VirtualRotate()
		{
			return new RotateCollection(this);
		}

		//Support for Expandable interfaces
		[Alnotor.DataCollection.Xml.XmlSerializable]
		public FieldValueCollection Fields
		{
			// A new empty collection is returned on each read, so values set on it are not kept.
			get { return new FieldValueCollection(); }
		}

		public System.Reflection.PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return null;
		}
		public System.Reflection.PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			return new System.Reflection.PropertyInfo[] { };
		}

		private static Type thisType;
		/// <summary>
		/// Reads a public property of this collection by a case-insensitive name. When no property
		/// has that name, it combines the lines' values of that field through GetFieldValue.
		/// </summary>
		public object GetField(string fieldName)
		{
			if (thisType == null)
			{
				thisType = this.GetType();
			}
			System.Reflection.PropertyInfo pi = thisType.GetProperty(fieldName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
			if (pi != null)
			{
				return pi.GetValue(this, null);
			}
			else
			{
				return GetFieldValue(fieldName);
			}
		}

		/// <summary>
		/// Writes the value into the named field of every line.
		/// </summary>
		public void SetField(string fieldName, object value)
		{
			SetFieldValue(fieldName, value);
		}

		#region Custom Serialization

		/// <summary>
		/// Serializes the lines themselves. The lazy flag and count are written only for a lazy
		/// collection.
		/// </summary>
		Alnotor.DataCollection.Xml.XmlSerializationInfo Alnotor.DataCollection.Xml.IXmlSerializable.GetObjectData(Alnotor.DataCollection.Xml.XmlSerializationSchema schema)
		{
			XmlSerializationInfo info = new XmlSerializationInfo(schema);
			info.OverrideItems(this);

			if (IsLazy)
			{
				info.AddValue("isLazy", true);
				info.AddValue("lazyCount", this.LazyCount);
			}

			return info;
		}

		#endregion

		// ------------- other interface items --------
		#region for SearchCore

		[Alnotor.Intellisense(false)]
		public void BuildColumnsIndex()
		{
			_columnIndexes = null;
			DocumentType dT = null;
			
			if (this.Document != null && this.Document.DocumentType != null)
			{
				dT = this.Document.DocumentType;
			}
			if (dT == null || dT.Columns.Count == 0)
			{
				return;
			}

			_columnIndexes = new Dictionary<string, FieldIndexer<DocumentItem, DocumentItemCollection>>();
			var startTime = DateTime.Now;
			foreach (FieldInfo column in dT.Columns)
			{
				if (column.IsSQLIndex)
				{
					var indexer = new FieldIndexer<DocumentItem, DocumentItemCollection>(column.FieldName);
					_columnIndexes.Add(column.FieldName, indexer);

					foreach (DocumentItem docItem in this)
                    {
						if (docItem != null)
						{
							indexer.Add(docItem);
						}
					}
				}
			}

			var duration = DateTime.Now - startTime;
			// The build time is written to the debug log.
			Log.Write($"columns index - {duration}", Log.LogType.Debug);
		}

		public DocumentItem FirstByProductId(string productId)
		{
			if (this.Count == 0 || !_itemsByProductId.ContainsKey(productId) || _itemsByProductId[productId].Count == 0)
			{
				return null;
			}

			// The key can hold an empty list once its lines are removed, which the check above
			// treats as no match.
			return _itemsByProductId[productId][0];
		}

		/// <summary>
		/// Uid and ProductId are matched without regard to case and always count as indexed. Other
		/// names must match an indexer key exactly.
		/// </summary>
		public bool IsIndexedField(string fieldName)
		{
			if (string.IsNullOrEmpty(fieldName))
			{
				return false;
			}

			string fieldLower = fieldName.ToLower();
			if (fieldLower == "uid" || fieldLower == "productid")
			{
				return true;
			}

			if (_columnIndexes == null)
			{
				return false;
			}

			return _columnIndexes.ContainsKey(fieldName);
		}

		/// <summary>
		/// Uid returns an ArrayList with zero or one line, and ProductId uses the product map. Any
		/// other field, or a uid or product id that is not a string, goes through FindByField.
		/// </summary>
		public IList SearchByField(string fieldName, object value)
		{
			if (string.IsNullOrEmpty(fieldName))
			{
				return new DocumentItemCollection();
			}

			string fieldLower = fieldName.ToLower();
			if (fieldLower == "uid" && value is string)
			{
				ArrayList result = new ArrayList(1);
				var item = this.FindByUid((string)value);
				if (item != null)
                {
					result.Add(item);
				}
				return (result);
			}

			if (fieldLower == "productid" && value is string)
			{
				return this.FindByProductId((string)value);
			}

			return this.FindByField(fieldName, value);
		}

		/// <summary>
		/// Uses the same dispatch as SearchByField, returning one line or null.
		/// </summary>
		public object SearchFirstByField(string fieldName, object value)
		{
			if (string.IsNullOrEmpty(fieldName))
			{
				return null;
			}

			string fieldLower = fieldName.ToLower();
			if (fieldLower == "uid" && value is string)
			{
				var item = this.FindByUid((string)value);
			    return (item);
			}

			if (fieldLower == "productid" && value is string)
			{
				return this.FirstByProductId((string)value);
			}

			return this.FindFirstByField(fieldName, value);
		}

		#endregion
	}
}
