/*
 * Presents several lists of stored offsets, each paired with a trie wrapper, as one read-only list
 * of loaded products. The lists are concatenated in the order they were added. A global index is
 * resolved by walking the lists and subtracting their counts, and IndexOf does the reverse.
 * Reading an element loads it from its wrapper by offset. When an earlier wrapper already holds a
 * product with the same id, the entry is deleted from its list and the read is retried, so Count
 * can shrink during reads; the nested enumerator reads through the indexer and sees the same
 * pruning.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Alnotor.Warehouse.Compact
{
    public class ProductsFromOffsetList : IList
    {
        /// <summary>
        /// wrappers and lists are parallel: wrappers[i] loads the offsets held in lists[i], and
        /// both grow only through Add(IProductsAccessor, IList).
        /// </summary>
        List<TrieProductsWrapper> wrappers = new List<TrieProductsWrapper>();
        List<IList> lists = new List<IList>();

        public ProductsFromOffsetList(IProductsAccessor wrapper, IList offsetsList)
        {
            Add(wrapper, offsetsList);
        }

        public void Add(IProductsAccessor wrapper, IList list)
        {
            // The accessor is cast to TrieProductsWrapper, so any other IProductsAccessor
            // implementation throws InvalidCastException here.
            wrappers.Add((TrieProductsWrapper)wrapper);
            // A null list becomes an empty one so the index arithmetic can still read its Count.
            if (list == null)
                list = new List<int>();
            lists.Add(list);
        }

        #region IList Members

        /// <summary>
        /// These IList mutators do nothing and report failure where they return a value; content
        /// changes only through the typed Add overload.
        /// </summary>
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
            Product prod = value as Product;

            // Only products with a positive Offset and a source trie can be located; anything else
            // reports -1.
            if (prod == null || prod.Offset <= 0 || prod.SourceTrie == null)
                return -1;

            int wrapIndex = wrappers.IndexOf(prod.SourceTrie);
            if (wrapIndex < 0)
                return -1;

            int listIndex = lists[wrapIndex].IndexOf(prod.Offset);
            if (listIndex < 0)
                return -1;

            // The global index is the sum of the counts of all earlier lists plus the position
            // within the owning list; with counts 3 and 5 and a match at position 2 of the second
            // list, it returns 3 + 2 = 5.
            int retIndex = 0;
            for (int i = 0; i < wrapIndex; i++)
                retIndex += lists[i].Count;
            retIndex += listIndex;

            return retIndex;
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

        public object this[int index]
        {
            get
            {
                // The loop repeats only after a duplicate entry has been removed, re-resolving the
                // same index, which now names the following entry.
                while (true)
                {
                    if (index >= Count)
                        return null;

                    object offsetObject = null;
                    TrieProductsWrapper wrapper = null;
                    int inListsIndex = -1; // Index in lists of packets

                    int i_index = index;
                    int j_index = 0;

                    // Find items and its source wrapper and index

                    for (int i = 0; i < lists.Count; i++)
                    {
                        IList list = lists[i];

                        // j_index is the global index of the first entry of list i; with counts 3
                        // and 5, index 4 skips the first list (j_index becomes 3) and reads entry
                        // 1 of the second.
                        if (j_index + list.Count > index)
                        {
                            offsetObject = list[index - j_index];
                            wrapper = wrappers[i];
                            inListsIndex = i;
                            break;
                        }

                        j_index += list.Count;
                    }

                    if (offsetObject == null)
                        return null;

                    // Unpacking a BoundedDictionary entry
                    if (offsetObject is DictionaryEntry)
                    {
                        // Entries may be DictionaryEntry values whose Value holds the offset; a
                        // null Value yields null.
                        offsetObject = ((DictionaryEntry)offsetObject).Value;

                        if (offsetObject == null)
                            return null;
                    }

                    bool removed = false;
                    Product product = null;
                    if (offsetObject is int)
                    {
                        int offset = (int)offsetObject;
                        product = wrapper.LoadProductByOffset(offset);
                        // Avoid double show in UI (will raise effect only with many tries)
                        if (product != null && wrapper != wrappers[0])
                        {
                            // Entries from wrappers after the first are checked against every
                            // earlier wrapper; an entry whose product id is already there is
                            // removed from its list in place, shrinking Count, and the same index
                            // is tried again.
                            for (int i = 0; i < inListsIndex; i++)
                            {
                                TrieProductsWrapper prevWrapper = wrappers[i];
                                if (prevWrapper.ContainsWithId(product.Id))
                                {
                                    // index - j_index is the entry's position inside its own list,
                                    // because the break left j_index at that list's start.
                                    lists[inListsIndex].RemoveAt(index - j_index);
                                    removed = true;
                                    break;
                                }
                            }
                        }
                        if (removed)
                            continue;
                    }
                    else
                    if (offsetObject is DualOffset)
                    {
                        // A DualOffset entry returns a PackedProduct rather than a Product, so
                        // callers can receive either type from this indexer.
                        PackedProduct pp = wrapper.LoadByOffset((DualOffset)offsetObject);
                        // Avoid double show in UI (will raise effect only with many tries)
                        if (pp != null && wrapper != wrappers[0])
                        {
                            product = pp.Product;
                            for (int i = 0; i < inListsIndex; i++)
                            {
                                TrieProductsWrapper prevWrapper = wrappers[i];
                                if (prevWrapper.ContainsWithId(product.Id))
                                {
                                    lists[inListsIndex].RemoveAt(index - j_index);
                                    removed = true;
                                    break;
                                }
                            }
                        }
                        if (removed)
                            continue;
                        return pp;
                    }

                    // Entries of any other type leave product null, and an int offset that fails
                    // to load also returns null.
                    return product;
                }
            }
            set
            {
            }
        }

        #endregion

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
        }

        public int Count
        {
            get {
                // Count is recomputed from the lists on every call, so it reflects entries removed
                // by the indexer.
                int sum = 0;
                foreach (IList list in lists)
                    sum += list.Count;
                return sum;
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
            ProductsFromOffsetList list = null;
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
                    // Positions out of range, including the position before the first MoveNext,
                    // report null.
                    if (index < 0 || index >= list.Count)
                        return null;

                    return current;
                }
            }

            public bool MoveNext()
            {
                while (index < list.Count - 1)
                {
                    index++;
                    current = list[index];
                    // Count is rechecked after each fetch because reading may remove entries; if
                    // the index has run past the shrunken list, the loop condition fails and
                    // enumeration ends.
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
