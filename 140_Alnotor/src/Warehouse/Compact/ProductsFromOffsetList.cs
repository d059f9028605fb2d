/*
 * Presents several offset lists, each paired with a products wrapper, as one read-only list whose
 * flat index runs through the lists in the order they were added. The indexer maps a flat index to
 * a list and a position. It resolves the stored entry (an int offset, a DualOffset, or a
 * DictionaryEntry holding either) to a product through the paired wrapper. An entry whose product
 * id already exists in an earlier wrapper is removed from its underlying list, and the same index
 * is retried. Because reads can shrink the lists, Count is summed anew on every call and the
 * enumerator rechecks it after each read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Combining multiple collections of offsets from Trie.
	/// Не совсем IList, так как только readonly
	/// </summary>
	public class ProductsFromOffsetList : IList
	{
		/// <summary>
		/// Parallel to lists: the wrapper at position j resolves the offsets in lists[j], so both
		/// are only appended together in Add.
		/// </summary>
		private List<TrieProductsWrapper> wrappers = new List<TrieProductsWrapper>();
		private List<IList> lists = new List<IList>();

		public ProductsFromOffsetList(IProductsAccessor wrapper, IList offsetsList)
		{
			Add(wrapper, offsetsList);
		}

		public void Add(IProductsAccessor wrapper, IList list)
		{
			// The cast throws for any IProductsAccessor that is not a TrieProductsWrapper.
			wrappers.Add((TrieProductsWrapper)wrapper);
			// A null list becomes an empty one so the wrapper still takes a slot and the two lists
			// stay aligned.
			if (list == null)
				list = new List<int>();
			lists.Add(list);
		}

		#region IList Members

		public int Add(object value)
		{
			return -1;
		}

		public void Clear()
		{
		}

		public bool Contains(object value)
		{
			return false;
		}

		public int IndexOf(object value)
		{
			Product searched = value as Product;
			if (searched == null || searched.Offset <= 0 || searched.SourceTrie == null)
				return -1;
			// The wrapper position also selects the matching offset list, because both lists are
			// filled in pairs.
			int wrapIdx = wrappers.IndexOf(searched.SourceTrie);
			if (wrapIdx < 0)
				return -1;
			// Only entries stored as int offsets can equal the boxed Offset; DualOffset and
			// DictionaryEntry entries do not match.
			int idx = lists[wrapIdx].IndexOf(searched.Offset);
			if (idx < 0)
				return -1;
			// The flat index adds the counts of all earlier lists; with list counts 3 and 5 and a
			// match at position 2 of the second list, the result is 3 + 2 = 5.
			int cnt = 0;
			for (int i = 0; i < wrapIdx; i++)
				cnt += lists[i].Count;
			return cnt + idx;
		}

		public void Insert(int index, object value)
		{
		}

		public bool IsFixedSize
		{
			get { return true; }
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		public void Remove(object value)
		{
		}

		public void RemoveAt(int index)
		{
		}

		// Note that this call prevents you from changing the size of the products base in underlying tries,
		// since this object is based on offsets lists.
		public object this[int index]
		{
			get
			{
				while (true)
				{
					if (index >= Count)
						return null;
					object res = null;
					TrieProductsWrapper w = null;
					int idx = -1;
					int prevRealCnt = 0;
					// Walks the lists until the cumulative count passes index; with counts 3 and 5
					// and index 4, the first list ends at 3, so entry 1 of the second list is
					// read.
					for (int j = 0; j < lists.Count; j++)
					{
						IList list = lists[j];
						if (prevRealCnt + list.Count > index)
						{
							res = list[index - prevRealCnt];
							w = wrappers[j];
							idx = j;
							break;
						}
						prevRealCnt += list.Count;
					}
					if (res == null)
						return null;

					// The Value carries the offset that the branches below resolve.
					if (res is DictionaryEntry)
					{
						res = ((DictionaryEntry)res).Value; // первый элемент - ключ (получающий позицию в потоке баз продуктов)
						if (res == null) // возможно, были ошибки при индексации, нам на это плевать
							return null;
					}

					Product perviousTriesProduct = null;
					bool skipped = false;
					if (res is int)
					{
						int offset = (int)res;
						perviousTriesProduct = w.LoadProductByOffset(offset);
						// Products from the first wrapper are never checked; later ones are
						// dropped if any earlier wrapper has the same Id.
						if (perviousTriesProduct != null && w != wrappers[0]) // тогда ищем в предыдущих триях
						{
							for (int i = 0; i < idx; i++)
							{
								if (wrappers[i].ContainsWithId(perviousTriesProduct.Id))
								{
									// пропускаем текущий продукт
									lists[idx].RemoveAt(index - prevRealCnt);
									// RemoveAt shifts the next entry into this flat index, so the
									// loop resolves the same index again instead of moving on.
									skipped = true;
									break;
								}
							}
						}
					}
					else 
						if (res is DualOffset)
						{
							// A DualOffset yields the PackedProduct itself, while an int offset
							// yields a bare Product.
							PackedProduct value = w.LoadByOffset((DualOffset)res);
							if (value != null && w != wrappers[0])
							{
								perviousTriesProduct = value.Product;
								for (int i = 0; i < idx; i++)
								{
									if (wrappers[i].ContainsWithId(perviousTriesProduct.Id))
									{
										// пропускаем текущий продукт
										lists[idx].RemoveAt(index - prevRealCnt);
										skipped = true;
										break;
									}
								}
							}
							if (!skipped)
								return value;
						}
					if (skipped)
						continue;
					// Entries of any other type, and offsets that load nothing, leave this null.
					return perviousTriesProduct;
				}
			}
			set { }
		}

		#endregion

		#region ICollection Members

		public void CopyTo(Array array, int index)
		{
		}

		public int Count
		{
			get 
			{
				int size = 0;
				foreach (IList l in lists)
				{
					size += l.Count;
				}
				return size;
			}
		}

		public bool IsSynchronized
		{
			get { return true; }
		}

		public object SyncRoot
		{
			get { return null; }
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return new ProdByOffsetEnumerator(this);
		}

		public class ProdByOffsetEnumerator : IEnumerator
		{
			private ProductsFromOffsetList list;
			int index = -1;
			object current;
			public ProdByOffsetEnumerator(ProductsFromOffsetList list)
			{
				this.list = list;
			}
			#region IEnumerator Members

			public object Current
			{
				get 
				{
					// Count is rechecked on every read, because reading items in MoveNext can remove
					// duplicates and shrink the list.
					if (index < 0 || index >= list.Count)
						return null;
					return current;
				}
			}

			public bool MoveNext()
			{
				// Reading list[index] may remove tail entries; true is returned only if index is
				// still within the shrunken Count.
				while (index < list.Count - 1)
				{
					index++;
					current = list[index];
					if (index < list.Count)
						return true;
				}
				return false;
			}

			public void Reset()
			{
				index = -1;
			}

			#endregion
		}

		#endregion

	}
}
