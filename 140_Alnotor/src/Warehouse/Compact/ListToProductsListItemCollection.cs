/*
 * Turns a mixed list into list box items that carry a PackedProduct. Each element may be a
 * PackedProduct, a Product or a DocumentItem, and any other value becomes a text item describing
 * why it could not be converted. Items are built on first read and cached by index, and the
 * IndexOf overloads search only that cache, so elements that have never been shown are not found.
 */
using System;
using System.Collections.Generic;
using Alnotor.CompactForms;
using static Alnotor.CompactForms.ListBox;
using System.Collections;
using System.Linq;

namespace Alnotor.Warehouse.Compact
{
  /// <summary>
  /// Коллекция ListItem, создаётся на основе списка товаров, упакованных товаров или товарных позиций.
  /// </summary>
  public class ListToProductsListItemCollection : ListItemCollection
  {
    ArrayList itemCash = new ArrayList();
    Hashtable indexToItem = new Hashtable();
    Hashtable itemToIndex = new Hashtable();


    Cache<int, ListItem> cache;

    private bool onlyBasePackings = false;
    private System.Collections.IList sourceItems;

    public ListToProductsListItemCollection(System.Collections.IList sourceItems, ListBox lb, string itemFormat, bool onlyBasePackings)
      : base(lb, itemFormat)
    {
      this.sourceItems = sourceItems;
      this.onlyBasePackings = onlyBasePackings;

      cache = new Cache<int, ListItem>(70,5);
    }

    #region IList Members

    public override int Count
    {
      get { return sourceItems.Count; }
    }

    public override int IndexOf(ListItem item)
    {
      // Items whose tag is not a PackedProduct, such as error items, report -1.
      if (item.Tag != null && item.Tag is PackedProduct)
      {
        foreach (KeyValuePair<int, ListItem> cacheItem in cache)
          if (cacheItem.Value == item)
            return cacheItem.Key;
        return 0;
      }
      else
        return -1;
    }

    /// <summary>
    /// Matches by reference against the tags of cached items only; an element not yet read through
    /// the indexer gives -1.
    /// </summary>
    public override int IndexOf(object value)
    {
      foreach (KeyValuePair<int, ListItem> cacheItem in cache)
        if (cacheItem.Value.Tag == value)
          return cacheItem.Key;
      return -1;
    }

    public override ListItem this[int index]
    {
      get { return GetItemByIndex(index); }
    }

    private ListItem GetItemByIndex(int index)
    {
      // An index past the end gives null.
      if (index >= sourceItems.Count)
        return null;
      ListItem li = cache[index];
      if (li != null)
        return li;

      PackedProduct pp = null;
      string errorMsg = "";

      var curObj = sourceItems[index];

      // A PackedProduct is used as it is, with no copy made.
      if (curObj is PackedProduct)
        pp = curObj as PackedProduct;
      else if (curObj is Product)
      {
        var prod = curObj as Product;
        // Example: a product with one packing, or any product when onlyBasePackings is set, is
        // paired with its BasePacking; a product with three packings and onlyBasePackings off gets
        // a null packing.
        if (onlyBasePackings || prod.Packings.Count == 1)
          pp = new PackedProduct(prod, prod.BasePacking); 
        else
          pp = new PackedProduct(prod, null);
      }
      else if (curObj is DocumentItem)
      {
        // Uses the same product and packing lookup as the document item list, with the same error
        // texts.
        var obj = curObj as DocumentItem;
        var prod = obj.Product;
        Packing pack = null;
        if (prod == null)
          errorMsg = string.Format(LR.Get("Couldn't get the product by code '{0}'"), obj.ProductId);
        else
        {
          pack = prod.Packings.FindById(obj.PackingId);
          if (pack == null)
            errorMsg = string.Format(LR.Get("For the product '{0}', the packaging code '{1}'could not be received"), obj.ProductId, obj.PackingId);
          else
            pp = new PackedProduct(prod, pack);
        }
      }
      else
      {
        // виртуальный элемент может быть за границей
        if (index >= sourceItems.Count)
          return null;

        // A null element has no type name to report, so it gets its own message.
        if (curObj == null)
          errorMsg = LR.Get("Couldn't convert null to product");
        else
          errorMsg = string.Format(LR.Get("Couldn't convert '{0}' to product"), curObj.GetType().Name);
      }

      ListItem item = null;
      if (pp == null)
        item = new ListItem(errorMsg);
      else
        if (string.IsNullOrEmpty(ItemFormat))
          item = new ListItem(pp.ToString(), pp);
        else
          item = new ListItem(ItemFormat, pp);
      
      item.SetHostListBox(Owner);

      item.InternalSetItemIndex(index);

      cache[index] = item;
      return item;
    }
    #endregion
  }
}
