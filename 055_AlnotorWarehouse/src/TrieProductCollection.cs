/*
 * Presents a products book on disk as a ProductCollection by handing each lookup to a
 * TrieProductsWrapper built from the trie file and the book file. When either file is missing the
 * wrapper is null, and queries return an empty collection, null, -1 or 0 instead. Clear and Remove
 * never touch the files. Clear sets a flag, and Remove records Ids that enumeration and
 * WriteObjectData skip. UpdateState reopens the wrapper after the files change and resets these
 * marks.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Alnotor.Collections;

using Alnotor.Barcoding;
using Alnotor.DataCollection.Xml;
using System.IO;


namespace Alnotor.Warehouse
{
	public class TrieProductCollection : ProductCollection, IDisposable, IXmlSelfSerializable
	{
		string _productsBookFilePath = "";
		string _triePath = "";

		/// <summary>
		/// Only GetCount reads this flag; the indexer and the Find methods still answer from the
		/// wrapper after Clear.
		/// </summary>
		bool cleared = false;

		/// <summary>
		/// Ids marked as removed; duplicates are allowed, and each check is a linear List.Contains.
		/// </summary>
		List<string> forRemove = new List<string>();

		private TrieProductsWrapper _wrapper;

		public TrieProductCollection(string productsBookFilePath, string triePath)
		{
			_productsBookFilePath = productsBookFilePath;
			_triePath = triePath;

			// Both files must exist at construction or the collection stays empty until
			// UpdateState finds them.
			if (File.Exists(_productsBookFilePath) && File.Exists(_triePath))
				_wrapper = new TrieProductsWrapper(triePath, productsBookFilePath, null);
		}

		#region ProductCollection override members

		protected override int GetCount()
		{
			if (_wrapper == null || cleared)
				return 0;
			return _wrapper.Count;
		}

		public override Product this[int index]
		{
			get
			{
				if (_wrapper == null)
					return null;
				return _wrapper.FindByIndex(index);
			}
			// Assignments are silently ignored; the collection cannot be changed through the
			// indexer.
			set
			{
				//Not used
			}
		}

		public override PackedProductCollection FindByQuery(string query)
		{
			if (_wrapper == null)
				return new PackedProductCollection();
			return _wrapper.FindProductsByQuery(query);
		}

		public override ProductCollection FindByName(string name)
		{
			if (_wrapper == null)
				return new ProductCollection();
			return _wrapper.FindByName(name);
		}

		public override ProductCollection FindByBarcode(string barcode)
		{
			if (_wrapper == null)
				return new ProductCollection();
			return _wrapper.FindProductsByBarcode(barcode, false);
		}

		public override PackedProductCollection FindByProductBarcode(string barcode, bool quick)
		{
			if (_wrapper == null)
				return new PackedProductCollection();
			return _wrapper.FindByProductBarcode(barcode, quick);
		}

		public override PackedProductCollection FindByProductBarcode(BarcodeData barcodeData, bool quick)
		{
			if (_wrapper == null)
				return new PackedProductCollection();
			return _wrapper.FindByProductBarcode(barcodeData, quick);
		}

		public override Product FindById(string id)
		{
			if (_wrapper == null)
				return null;
			return _wrapper.FindById(id);
		}

		public override int FindIndexById(string productId)
		{
			if (_wrapper == null)
				return -1;
			return _wrapper.FindProductIndexById(productId);
		}

		public override ProductCollection FindByMarking(string marking)
		{
			if (_wrapper == null)
				return new ProductCollection();
			return _wrapper.FindProductsByMarking(marking);
		}

		public override PackedProductCollection FindByPackingBarcode(string barcode)
		{
			if (_wrapper == null)
				return new PackedProductCollection();
			return _wrapper.FindByPackingBarcode(barcode, false);
		}

		public override PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData)
		{
			if (_wrapper == null)
				return new PackedProductCollection();
			return _wrapper.FindByPackingBarcode(barcodeData, false);
		}

		public override PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase)
		{
			if (_wrapper == null)
				return new PackedProductCollection();
			return _wrapper.FindByMarkingAndId(code, quick, onlyBase);
		}

		public override void Clear()
		{
			cleared = true;
			OnClearComplete();
		}

		public override int IndexOf(Product obj)
		{
			if (_wrapper == null)
				return 0;
			return _wrapper.FindProductIndexById(obj.Id);
		}

		public override long GetProductHashById(string id)
		{
			if (_wrapper == null)
				return 0;
			return _wrapper.GetProductHashById(id);
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if (_wrapper != null)
				_wrapper.Dispose();
			// Nulling the wrapper after disposal makes every later call take the empty-result
			// paths.
			_wrapper = null;
		}

		public void UpdateState()
		{
			cleared = false;
			forRemove.Clear();
			// The old wrapper is disposed before the files are checked again, so a missing file
			// leaves no open wrapper behind.
			if (_wrapper != null)
				_wrapper.Dispose();

			if (File.Exists(_productsBookFilePath) && File.Exists(_triePath))
				_wrapper = new TrieProductsWrapper(_triePath, _productsBookFilePath, null);
			else
				_wrapper = null;
		}

		#endregion

		public override bool Contains(Product obj)
		{
			if (obj == null || String.IsNullOrEmpty(obj.Id))
				return false;
			// Membership is decided by Id lookup, so a product marked as removed is still reported
			// as contained.
			return FindById(obj.Id) != null;
		}

		public override void CopyTo(Array array, int index)
		{
			// Goes through the enumerator, so removed products are skipped and the array receives
			// fewer items than Count when some are marked.
			foreach (Product product in this)
			{
				array.SetValue(product, index);
				index++;
			}
		}

		public override IList<Product> this[int index, int count]
		{
			get
			{
				// Reads items index to index+count-1 one by one through the indexer; index 10 with
				// count 3 returns items 10, 11 and 12.
				List<Product> res = new List<Product>(count);
				for (int i = 0; i < count; i++)
					res.Add(this[i + index]);
				return res;
			}
		}

		public override IEnumerator<Product> GetEnumerator()
		{
			try
			{
				// The reader lock is taken here and passed to the SafeEnumerator with the Locker;
				// on timeout the failure is logged and rethrown.
				Locker.AcquireReaderLock(Timeout);
				return new SafeEnumerator<Product>(new EnumeratorLocal(this), Locker);
			}
			catch (System.ApplicationException exc)
			{
				Alnotor.Log.LockTimeout(GetType()?.ToString() + ".GetEnumerator: AcquireReaderLock timeout", exc);
				throw;
			}
		}

		public class EnumeratorLocal : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<Product>
		{
			TrieProductCollection _collection;
			int _nIndex = -1;

			public EnumeratorLocal(TrieProductCollection collection)
			{
				_collection = collection;
			}

			#region IEnumerator Members

			public object Current => _collection[_nIndex];

			Product System.Collections.Generic.IEnumerator<Product>.Current => _collection[_nIndex];

			public void Dispose() { Reset(); }

			public bool MoveNext()
			{
				// Starts from -1, so the first call moves to index 0 before the removal check.
				_nIndex++;
				// Removed products are skipped by advancing the index until a kept product or the end.
				while (_nIndex < _collection.Count && _collection.IsRemoved(_collection[_nIndex]))
					_nIndex++;
				return _nIndex < _collection.Count;
			}

			public void Reset()
			{
				_nIndex = -1;
			}

			#endregion
		}

		public override void RemoveAt(int index)
		{
			// Indexes at or past Count are ignored.
			if (index >= Count)
				return;
			Product obj = this[index];
			Remove(obj);
		}

		public override bool Remove(Product obj)
		{
			if (obj == null)
				return false;
			// Only records the Id; nothing is deleted and the result is always true for a non-null
			// product.
			forRemove.Add(obj.Id);
			return true;
		}

		public void MarkAsRemoved(IEnumerable<string> markForRemove)
		{
			forRemove.AddRange(markForRemove);
		}

		public bool IsRemoved(Product obj)
		{
			return forRemove.Contains(obj.Id);
		}

		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Writes each kept product as a "Product" node, so a saved book leaves out everything
			// marked by Remove or MarkAsRemoved.
			foreach (Product product in this)
				if (!forRemove.Contains(product.Id))
					formater.WriteNode(schema, "Product", product, false);
		}
	}
}
