/*
 * Presents the packings of one product as list box items, taken either from the product's own
 * Packings list or, when fromServer is set, from a collection that the data storage service
 * returns for the product's Id. An optional "[..]" item and an error item take the first indexes,
 * and the rest map onto the source in order. Items are built only when first read through the
 * indexer and are then kept in a cache keyed by source position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using Alnotor.CompactForms;
using static Alnotor.CompactForms.ListBox;

namespace Alnotor.Warehouse.Compact
{
  /// <summary>
  /// Коллекция ListItem, создаётся на базе ICollection кодов упаковок <see cref="PackedProduct"/>.
  /// </summary>
  public class ChildPackingsListItemCollection : ListItemCollection
  {
    /// <summary>
    /// Holds built items by source position, after the leading items are subtracted; a null result
    /// from it is treated as not yet built.
    /// </summary>
    Cache<int, ListItem> cachedItems = new Cache<int, ListItem>(20,5);
    /// <summary>
    /// Stays null when packings come from the product itself; Count and the indexer switch on it
    /// being non-null.
    /// </summary>
    private CollectionBase _collection;

    public ChildPackingsListItemCollection(ListBox lb, string itemFormat, Product sourceProduct, bool showUpItem, bool fromServer)
      : base(lb, itemFormat)
    {
      if (sourceProduct == null)
        throw new ArgumentException("SourceProduct cannot be null.", "sourceProduct");

      this.fromServer = fromServer;

      this.sourceProduct = sourceProduct;
      this.showUpItem = showUpItem;

      if (fromServer)
      {
        try
        {
          _collection = MainApp.DataStorageService.GetCollection(this.sourceProduct.Id);
        }
        catch (WebException exc)
        {
          _collection = new PackedProductCollection();
          string error = ServiceErrorDetails.CreateMessage_ServerError(exc);
          errItem = new ListItem(LR.Get("Server error") + ": <r size=\"-2\">" + error + "</r>");
        }
        catch (Exception z)
        {
          Log.Write("ChildPackingsListItemCollection", z);
          string error = ServiceErrorDetails.CreateMessage_ServerError(z);
          errItem = new ListItem(LR.Get("Server error") + ": <r size=\"-2\">" + error + "</r>");
          errItem.SetHostListBox(this.Owner);
        }
      }

      if (this.showUpItem)
      {
        upItem = new ListItem("<b>[..]</b>", "..");
        upItem.SetHostListBox(this.Owner);
      }
    }

    private ListItem upItem;
    ListItem errItem;
    private bool showUpItem = false;
    private bool fromServer = false;

    private Product sourceProduct;

    #region IList Members

    public override int Count
    {
      get
      {
        // Example: 3 own packings, no server data, with an up item and an error item gives 3 + 1 +
        // 1 = 5.
        int count = sourceProduct.Packings.Count;
        if (_collection != null)
          count = _collection.Count;
        if (showUpItem)
          count++;
        if (errItem != null)
          count++;        
        return count;
      }
    }

    public override ListItem this[int index]
    {
      get
      {
        // The up item comes first and the error item second; each one present shifts the index
        // down by one, so with both present index 2 reads source position 0.
        if (showUpItem)
        {
          if (index == 0)
            return upItem;
          index--;
        }

        if (errItem != null)
        {
          if (index == 0)
            return errItem;
          index--;
        }

        ListItem item = cachedItems[index];
        if (item != null)
          return item;

        ListItem res = null;
        try
        {
          PackedProduct pProd = null;
          Packing pack = null;
          if (_collection != null)
          {
            // A server element that is a Packing gets wrapped with the source product; an element
            // of any other type leaves pack null, so the product is wrapped with no packing.
            object prodOrPack = ((IList)_collection)[index];
            if (prodOrPack is PackedProduct)
              pProd = (PackedProduct)prodOrPack;
            else if (prodOrPack is Packing)
              pack = (Packing)prodOrPack;
          }
          else
          {
            pack = sourceProduct.Packings[index];
          }
          if (pProd == null)
            pProd = new PackedProduct(sourceProduct, pack);

          if (!string.IsNullOrEmpty(ItemFormat))
            res = new ListItem(ItemFormat, pProd);
          else
            res = new ListItem(pProd.ToString(), pProd);
        }
        catch (Exception exc)
        {
          res = new ListItem(exc.Message);
        }
        res.SetHostListBox(Owner);
        res.InternalSetItemIndex(index);

        cachedItems[index] = res;
        return res;
      }
    }
    #endregion
  }
}
