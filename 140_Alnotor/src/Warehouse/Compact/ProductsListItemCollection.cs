/*
 * Supplies list box items on demand for the products held by ProductsManager, which is also the
 * source of Count. Items are built lazily in GetItemByIndex and kept in a cache of at most 50. Two
 * hashtables map an index to its item and back. Once the cache is full, the oldest item is taken
 * from the front, unmapped, refilled for the new index and moved to the back, so ListItem objects
 * are reused rather than recreated.
 */
using System;
using System.Collections;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	public class ProductsListItemCollection : ListBox.ListItemCollection
	{
		private ArrayList itemCash = new ArrayList();
		private Hashtable indexToItem = new Hashtable();
		private Hashtable itemToIndex = new Hashtable();
		public ProductsListItemCollection(Alnotor.CompactForms.ListBox lb, string itemFormat) : base(lb, itemFormat)
		{
		}

		public override int Count
		{
			get
			{
				return ProductsManager.Count;
			}
		}
		public override void Add(object item)
		{
			// сейчас нельзя добавлять товары вручную
		}

		public override void Add(ListItem item)
		{
			// не поддерживается в контексте этого класса
		}

		public override void AddRange(object[] items)
		{
			// на данный момент не поддерживается
		}

		public override void AddRange(ListItem[] listItems)
		{
			// на данный момент не поддерживается
		}

		public override bool Contains(object item)
		{
			return base.Contains(item);
		}

		public override ListItem this[int index]
		{
			get
			{
				return GetItemByIndex(index);
			}
		}
		private ListItem GetItemByIndex(int index)
		{
			// A cached item is returned without querying ProductsManager again.
			ListItem li = this.indexToItem[index] as ListItem;
			if (li != null)
				return li;
			Product p = ProductsManager.FindByIndex(index);
			if (itemCash.Count < 50)
			{
				li = null;
				if (p == null)
				{
					// A missing product yields a placeholder item with no tag; in this branch no
					// item index is set on it.
					li = new ListItem(String.Format(LR.Get("Couldn't get the product by code '{0}'"), index));
					li.SetHostListBox(Owner);
				}
				else
				{
					PackedProduct pp = new PackedProduct(p, p.BasePacking);
					if (!string.IsNullOrEmpty(this.ItemFormat))
					{
						li = new ListItem(ItemFormat, pp);
					}
					else
					{
						li = new ListItem(pp.ToString(), pp);
					}
					li.InternalSetItemIndex(index);
					li.SetHostListBox(Owner);
				}
				itemCash.Add(li);
				indexToItem[index] = li;
				itemToIndex[li] = index;
				return li;
			}
			// Eviction is first-in first-out, since cache hits do not reorder itemCash: after
			// indices 0..49 are cached, index 50 reuses the item of index 0.
			ListItem oldItem = itemCash[0] as ListItem;
			// The old index mapping is removed first, so it no longer returns the item being
			// refilled.
			indexToItem.Remove(itemToIndex[oldItem]);
			itemToIndex.Remove(oldItem);
			if (p == null)
			{
				oldItem.Text = String.Format(LR.Get("Couldn't get the product by code '{0}'"), index);
				oldItem.Tag = null;
			}
			else
			{
				PackedProduct pp = new PackedProduct(p, p.BasePacking);
				if (!string.IsNullOrEmpty(this.ItemFormat))
				{
					oldItem.Text = ItemFormat;
					oldItem.Tag = pp;
				}
				else
				{
					oldItem.Text = pp.ToString();
					oldItem.Tag = pp;
				}
			}
			itemCash.RemoveAt(0);
			itemCash.Add(oldItem);
			indexToItem[index] = oldItem;
			itemToIndex[oldItem] = index;
			oldItem.InternalSetItemIndex(index);
			return oldItem;
		}
	}
}
