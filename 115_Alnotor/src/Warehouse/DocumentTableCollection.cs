/*
 * Keeps a document's tables, and it can be lazy. A collection built with a property name stays
 * lazy at first: Count asks LazyHelper for a count from the server and caches it. Almost every
 * read or change first calls LoadAll, which fills the items through LazyHelper and then turns
 * laziness off. An insert rejects a table that is already present or that shares a Name with
 * another table, and it attaches the owning document to the table. Replacing an item through the
 * list raises NotSupportedException. XML serialization writes the items and, while the collection
 * is still lazy, its lazy state.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Com.Lazy;

namespace Alnotor.Warehouse
{
	[DataCollection.EntityTypeAttribute(DataCollection.EntityTypeCode.Collection)]
	#region ComVisible attributes
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.DocumentTableCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	#endregion
	public class DocumentTableCollection : BusinessObjectCollection, ICollection, IEnumerable, IList, Alnotor.DataCollection.Xml.IXmlSerializable
	{
		private Document document;

		private string _propertyName = "Tables";
		/// <summary>
		/// -1 means the server count has not been fetched yet. GetLazyCount replaces it with the
		/// cached result.
		/// </summary>
		private int _count = -1;
		private bool _loaded = false;
		private bool _loading = false;
		private bool _isLazy = false;

		public string LazyName
		{
			get { return _propertyName; }
			set { _propertyName = value; }
		}
		public int LazyCount
		{
			get { return _count; }
			private set { _count = value; }
		}
		public bool IsLazy
		{
			get { return _isLazy; }
			set { _isLazy = value; }
		}

		public DocumentTableCollection()
		{ }

		/// <summary>
		/// The property name tells LazyHelper what to count and load for this collection.
		/// </summary>
		public DocumentTableCollection(string propertyName)
		{
			_propertyName = propertyName;
			_isLazy = true;
		}

		public DocumentTableCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			foreach (object obj in collection)
				OnValidate(obj);

			this.InnerList.AddRange(collection);
		}

		XmlSerializationInfo IXmlSerializable.GetObjectData(XmlSerializationSchema schema)
		{
			XmlSerializationInfo info = new XmlSerializationInfo(schema);

			info.OverrideItems(this);

			// Once LoadAll has run, IsLazy is false, so only the items are written.
			if (IsLazy)
			{
				info.AddValue("isLazy", true);
				info.AddValue("lazyCount", LazyCount);
				info.AddValue("lazyName", LazyName);
			}

			return info;
		}

		public Document Document
		{
			get { return document; }
		}

		internal void InternalSetDocument(Document document)
		{
			this.document = document;

			// The !_isLazy test comes first, so a lazy collection is neither counted through the
			// server nor loaded just to attach the document.
			if (!_isLazy && Count > 0)
			{
				foreach (DocumentTable table in this)
					table.InternalSetDocument(document);
			}
		}

		protected override void OnValidate(object element)
		{
			// Loading first makes sure every check and change applies to the full set of items.
			LoadAll();
			CheckCollectionItemType(element, typeof(DocumentTable));
			base.OnValidate(element);
		}

		protected override void OnInsert(int index, object value)
		{
			LoadAll();
			// Duplicates are checked first by List.Contains and then by Name. Name returns "" for
			// an unnamed table, so a second unnamed table is rejected as well.
			if(List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4"," cannot contain dublicates."));

			DocumentTable table = value as DocumentTable;
			if (FindByName(table.Name) != null)
				throw new ArgumentException("DocumentTableCollection already contains element with Name = " + table.Name + ".");

			table.InternalSetDocument(document);
			base.OnInsert(index, value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			LoadAll();
			// LoadAll runs before the exception is thrown, so even a refused replacement loads the
			// items.
			throw new NotSupportedException();
		}

		public int Add(DocumentTable documentTable)
		{
			return List.Add(documentTable);
		}

		public int IndexOf(DocumentTable documentTable)
		{
			return List.IndexOf(documentTable);
		}

		public bool Contains(DocumentTable documentTable)
		{
			return List.Contains(documentTable);
		}

		public void Remove(DocumentTable documentTable)
		{
			List.Remove(documentTable);
		}

		public DocumentTable this[int index]
		{
			get
			{
				LoadAll();
				return List[index] as DocumentTable;
			}
		}

		object IList.this[int index]
		{
			get
			{
				LoadAll();
				return InnerList[index];
			}
			set
			{
				LoadAll();
				InnerList[index] = value;
			}
		}

		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			LoadAll();
			return InnerList.GetEnumerator();
		}

		public DocumentTable FindByName(string name)
		{
			LoadAll();

			// The scan is linear and uses string ==, so it is case-sensitive and returns the first
			// match. Passing null never matches, because Name never returns null.
			if(this.Count == 0)
				return null;
				
			IEnumerator enumerator = List.GetEnumerator();

			while(enumerator.MoveNext())
			{
				DocumentTable item = enumerator.Current as DocumentTable;
				if(item.Name == name)
					return item;
			}

			return null;
		}

		/// <summary>
		/// Only the first call reaches the server. For example, if the first call fetches 5, later
		/// calls return 5 until LoadAll clears laziness.
		/// </summary>
		private int GetLazyCount()
		{
			if (LazyCount >= 0)
				return LazyCount;

			LazyCount = LazyHelper.GetCountFromServer(this.Document, _propertyName);
			return LazyCount;
		}

		public void LoadAll()
		{
			if (_isLazy)
			{
				// The loading flags are passed by ref so LazyHelper can update them. After it
				// returns, the collection is marked not lazy, so later calls return at once.
				LazyHelper.LoadAll(this, this.Document, _propertyName, ref _loading, ref _loaded);
				_isLazy = false;
			}
		}

		/// <summary>
		/// While the collection is lazy, this reports the server count without loading any items.
		/// After loading, it reports the real item count.
		/// </summary>
		public new int Count
		{
			get
			{
				if (_isLazy)
					return GetLazyCount();
				return base.Count;
			}
		}

		public int Count_2
		{
			get
			{
				return Count;
			}
		}

		/// <summary>
		/// Non-generic ICollection callers get the same lazy-aware count.
		/// </summary>
		int System.Collections.ICollection.Count
		{
			get
			{
				return Count;
			}
		}

		/// <summary>
		/// Loads before enumerating, so a foreach never walks an unloaded lazy collection.
		/// </summary>
		public new IEnumerator GetEnumerator()
		{
			LoadAll();
			return base.GetEnumerator();
		}

		protected override void OnRemove(int index, object value)
		{
			LoadAll();
			base.OnRemove(index, value);
		}
	}
}
