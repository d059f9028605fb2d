/*
 * Wraps a sequence of packed products as list box items that are pulled from the enumerator in
 * small batches instead of all at once. The constructor pulls the first ten, and reading an index
 * within the last two fetched pulls five more, so Count grows as the list is scrolled. Items with
 * no format use "{Item}".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alnotor.CompactForms;
using static Alnotor.CompactForms.ListBox;

namespace Alnotor.Warehouse.Compact
{
  internal class PackedProductsListItemCollection : ListItemCollection
  {
    private List<ListItem> listItems;
    private List<PackedProduct> fetchedItems;
    private IEnumerator<PackedProduct> itemsEnumerator;

    public PackedProductsListItemCollection(IEnumerable<PackedProduct> items, ListBox lb, string itemFormat)
      : base(lb, itemFormat)
    {
      this.itemsEnumerator = items.GetEnumerator();
      this.listItems = new List<ListItem>();
      this.fetchedItems = new List<PackedProduct>();

      FetchItems(10);
    }

    private void FetchItems(int count)
    {
      for (int i = 0; i < count; i++)
      {
        if (!itemsEnumerator.MoveNext())
          break;
        PackedProduct item = itemsEnumerator.Current;
        ListItem listItem = new ListItem(String.IsNullOrEmpty(this.ItemFormat) ? "{Item}" : this.ItemFormat, item);
        listItem.SetHostListBox(this.Owner);
        listItem.InternalSetItemIndex(this.listItems.Count);
        this.listItems.Add(listItem);
        this.fetchedItems.Add(item);
      }
    }

    public override int Count
    {
      get { return fetchedItems.Count; }
    }

    public override bool Contains(object item)
    {
      // A value that is not a PackedProduct becomes null, and the search then looks for null.
      return this.fetchedItems.Contains(item as PackedProduct);
    }

    public override ListItem this[int index]
    {
      get
      {
        // Example: with 10 fetched, reading index 8 meets 8 >= 10 - 2 and fetches up to 15 before
        // the lookup.
        if (index >= this.Count - 2)
          FetchItems(5);
        return listItems[index];
      }
    }
  }
}
