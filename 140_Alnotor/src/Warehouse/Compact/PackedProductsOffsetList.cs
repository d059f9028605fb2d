/*
 * Presents several product lists as one read-only list, joined in the order they were added, with
 * each list paired with the TrieProductsWrapper that resolves its entries. An int entry is loaded
 * as a Product and wrapped with its BasePacking. A DualOffset entry is loaded directly as a
 * PackedProduct. Products that an earlier wrapper already holds are either taken from that wrapper
 * or removed from their own list during indexing, so reading the indexer can shrink Count.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
  /// <summary>
  /// Список товаров, список смещений/ids которых сначала ищутся в продуктах триды, а затем в базе
  /// </summary>
  public class PackedProductsOffsetList : System.Collections.IList
  {
    /// <summary>
    /// wrappers[i] resolves the entries of lists[i]. Both lists grow together only in Add(wrapper,
    /// list), which keeps their positions aligned.
    /// </summary>
    private List<TrieProductsWrapper> wrappers = new List<TrieProductsWrapper>();
    private List<System.Collections.IList> lists = new List<System.Collections.IList>();

    public PackedProductsOffsetList(IProductsAccessor wrapper, System.Collections.IList list)
    {
      this.Add(wrapper, list);
    }

    /// <summary>
    /// Добавить к составному списку список товаров в неименованной ТМЦ или именованной
    /// </summary>
    public void Add(IProductsAccessor wrapper, System.Collections.IList list)
    {
      // The accessor must be a TrieProductsWrapper; any other type makes this cast throw
      // InvalidCastException.
      wrappers.Add((TrieProductsWrapper)wrapper);

      // A null list becomes an empty one, so Count and the indexer can read every slot and keep
      // the wrapper alignment.
      if (list == null)
        list = new List<int>();

      lists.Add(list);
    }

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

    // Like Contains: the view finds no item by value
    public int IndexOf(object value)
    {
      return -1;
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
        // The loop repeats the lookup after a DualOffset entry is removed, because the next entry
        // then shifts into the same index.
        while (true)
        {
          if (index >= Count)
            return null;

          object res = null;
          TrieProductsWrapper wrapper = null;

          int listNum = -1;
          int startIndex = 0;
          // Finds the list that holds the combined index. With counts 3 and 5 and index 4, the
          // first list fails (0+3 > 4 is false), so startIndex becomes 3. The second list matches
          // (3+5 > 4), giving local index 1 in list 1.
          for (int i = 0; i < lists.Count; i++)
          {
            System.Collections.IList data = lists[i];
            if (startIndex + data.Count > index)
            {
              res = data[index - startIndex];
              wrapper = wrappers[i];
              listNum = i;
              break;
            }
            else
              startIndex += data.Count;
          }

          // A null entry, or an offset that fails to load, yields null rather than an exception.
          if (res == null)
            return null;

          if (res is int)
          {
            int offset = (int)res;
            Product prod = wrapper.LoadProductByOffset(offset);
            if (prod == null)
              return null;

            //Check whether this product is already in the list 
            for (int i = 0; i < listNum; i++)
            {
              // For an int entry, a match in an earlier wrapper swaps in that wrapper's Product
              // object. The entry itself stays in its list.
              TrieProductsWrapper w = wrappers[i];
              if (w.ContainsWithId(prod.Id))
              {
                prod = w.FindById(prod.Id);
                break;
              }
            }

            return new PackedProduct(prod, prod.BasePacking);
          }
          else if (res is DualOffset)
          {
            PackedProduct pprod = wrapper.LoadByOffset((DualOffset)res);
            if (pprod == null)
              return null;

            // A DualOffset entry whose product id an earlier wrapper holds is removed from its own
            // list, not skipped. Count drops by one, and the loop rereads whatever now sits at the
            // same index.
            bool removed = false;
            //Check whether this product is already in the list
            for (int i = 0; i < listNum; i++)
            {
              TrieProductsWrapper w = wrappers[i];
              if (w.ContainsWithId(pprod.ProductId))
              {
                //Удяляем элемент из массива смещений
                lists[listNum].RemoveAt(index - startIndex);
                removed = true;
                break;
              }
            }

            if (removed)
              continue;

            return pprod;
          }
          // Entries that are neither int nor DualOffset read as null.
          return null;
        }
      }
      set
      {
      }
    }

    public void CopyTo(Array array, int index)
    {

    }

    public int Count
    {
      get
      {
        // Count is recomputed on each call by summing every list, so it reflects removals made by
        // the indexer.
        int cnt = 0;
        foreach (System.Collections.IList list in lists)
          cnt += list.Count;
        return cnt;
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

    public System.Collections.IEnumerator GetEnumerator()
    {
      return new PackProdByOffsetEnumerator(this);
    }

    #region Enumerator classes
    /// <summary>
    /// Walks indexes through the list's indexer. MoveNext rereads Count on every step, so removals
    /// made while reading Current shorten the walk. Current returns null outside 0..Count-1 and for
    /// entries that fail to load.
    /// </summary>
    public class PackProdByOffsetEnumerator : System.Collections.IEnumerator
    {

      private PackedProductsOffsetList list;
      private int index = -1;

      public PackProdByOffsetEnumerator(PackedProductsOffsetList list)
      {
        this.list = list;
      }

      public object Current
      {
        get
        {
          if (index < 0 || index >= list.Count)
            return null;

          return list[index];
        }
      }

      public bool MoveNext()
      {
        if (index < list.Count - 1)
        {
          index++;
          return true;
        }

        return false;
      }

      public void Reset()
      {
        index = -1;
      }
    }

    #endregion Enumerator classes
  }
}
