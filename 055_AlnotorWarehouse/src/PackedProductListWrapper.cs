/*
 * Presents a list of data rows as a read-only list of PackedProduct, building a new object from a
 * row each time the indexer is read. GetPackedProduct sends fields prefixed for product or packing
 * into nested Product and Packing objects and puts the rest on the packed product itself.
 * Enumeration goes through OneC_Enumerator over this wrapper, so it also rebuilds items through
 * the indexer. Only the indexer getter, Count and IsReadOnly do work; the other list members throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    public class PackedProductListWrapper : IList<PackedProduct>
    {
        public PackedProductListWrapper(IList<Row> list)
        {
            // A null list is rejected here, so no later member has to check _list.
            if (list == null) throw new ArgumentNullException("list");
            this._list = list;
        }

        IList<Row> _list;
		
		private PackedProduct GetPackedProduct(Row row)
		{
			PackedProduct p = new PackedProduct();
			Product prod = null;
			Packing pack = null; 
			// When the row has a Uid, it becomes the Product id, so a Product exists even if no
			// field carries a product prefix.
			if (!string.IsNullOrEmpty(row.Uid))
			{
				prod = new Product();
				prod.Id = row.Uid;
			}

			foreach (FieldValue fv in row.Fields)
			{
				if (fv.FieldName.StartsWith("Product.") || fv.FieldName.StartsWith("Product_"))
				{
					if (prod == null)
					{
						prod = new Product();
					}
					// Both prefixes are eight characters long, so cutting "Product.".Length works
					// for either: "Product.Name" and "Product_Name" both give "Name".
					string name = fv.FieldName.Substring("Product.".Length);
					prod.SetField(name, fv.Value);
				}
				else if (fv.FieldName.StartsWith("Packing.") || fv.FieldName.StartsWith("Packing_"))
				{
					if (pack == null)
					{
						pack = new Packing();
					}
					// Same cut as for products: "Packing.Name" and "Packing_Name" both give
					// "Name".
					string name = fv.FieldName.Substring("Packing.".Length);
					pack.SetField(name, fv.Value);
				}
				else
				{
					p.SetField(fv.FieldName, fv.Value);
				}
			}

			// Product stays null when the row has no Uid and no product fields; Packing stays null
			// when it has no packing fields.
			p.Product = prod;
			p.Packing = pack;

			return p;
		}

        public PackedProduct this[int index]
        {
            get
            {
                // Nothing is cached, so two reads of the same index return different instances,
                // and an out-of-range index fails in the underlying list.
                Row row = _list[index];
                return this.GetPackedProduct(row);
            }
            set
            {
            }
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public IEnumerator<PackedProduct> GetEnumerator()
        {
            return new OneC_Enumerator<PackedProduct>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new OneC_Enumerator<PackedProduct>(this);
        }

        public int IndexOf(PackedProduct item)
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, PackedProduct item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public void Add(PackedProduct item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(PackedProduct item)
        {
            throw new NotSupportedException();
        }

        public void CopyTo(PackedProduct[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public bool Remove(PackedProduct item)
        {
            throw new NotSupportedException();
        }
    }
}
