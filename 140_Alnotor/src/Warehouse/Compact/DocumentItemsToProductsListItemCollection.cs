/*
 * Shows document items as list box items, one for each distinct pair of product and packing,
 * keeping the first occurrence of each. Each item is built on first read from the product and the
 * packing it names, or else holds a message saying which lookup failed. Built items are cached by
 * position, and adding items has no effect.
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
  /// Коллекция ListItem, создаётся на базе ICollection товарных позиций <see cref="DocumentItem"/>.
  /// </summary>
  public class DocumentItemsToProductsListItemCollection : ListItemCollection
  {
    Cache<int, ListItem> cache;

    private DocumentItemCollection docItems;
    public DocumentItemsToProductsListItemCollection(DocumentItemCollection docItems, ListBox lb, string itemFormat)
      : base(lb, itemFormat)
    {

      //remove duplicates
      var newItems = new DocumentItemCollection();
      // The key joins ProductId and PackingId with "_", so two items for the same product with
      // packing 5 share the key "<product>_5".
      var hash = new Hashtable();
      foreach (DocumentItem x in docItems)
        if (!hash.ContainsKey(x.ProductId + "_" + x.PackingId))
        {
          newItems.Add(x);
          hash.Add(x.ProductId + "_" + x.PackingId, x);
        }

      this.docItems = newItems;

      cache = new Cache<int, ListItem>(70, 5);
    }

    #region IList Members

    public override int Count
    {
      get { return docItems.Count; }
    }

    /// <summary>
    /// These overrides do nothing, so the list only ever holds what the constructor was given.
    /// </summary>
    public override void Add(object item)
    {
    }

    public override void Add(ListItem item)
    {
    }

    public override void AddRange(object[] items)
    {
    }

    public override void AddRange(ListItem[] listItems)
    {
    }

    public override bool Contains(object item)
    {
      return base.Contains(item);
    }

    public override ListItem this[int index]
    {
      get { return GetItemByIndex(index); }
    }

    private ListItem GetItemByIndex(int index)
    {
      // An index past the end returns null instead of throwing.
      if (index >= docItems.Count)
        return null;
      ListItem li = cache[index];
      if (li != null)
        return li;

      PackedProduct pp = null;
      string errorMsg = "";

      var currentItem = docItems[index];

      var prod = currentItem.Product;
      Packing pack = null;
      // A missing product or a packing id that the product does not have yields an error text item
      // with no tag in place of the product.
      if (prod == null)
        errorMsg = string.Format(LR.Get("Couldn't get the product by code '{0}'"), currentItem.ProductId);
      else
      {
        pack = prod.Packings.FindById(currentItem.PackingId);
        if (pack == null)
          errorMsg = string.Format(LR.Get("For the product '{0}', the packaging code '{1}'could not be received"), currentItem.ProductId, currentItem.PackingId);
        else
          pp = new PackedProduct(prod, pack);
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
