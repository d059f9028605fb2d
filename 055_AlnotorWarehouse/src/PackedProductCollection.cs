using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	//\ru {0}Коллекция упакованных товаров.
	//\en {0}Packed products collection.
	[EntityType(EntityTypeCode.List)]
	[System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.PackedProductCollection")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class PackedProductCollection
		: ThreadSafeCollection<PackedProduct>, System.Runtime.Serialization.ISerializable
	{

		/// <summary>
		/// Packed products collection that can be filtered by product, packing, SSCC, dates or
		/// quantity; every Find method returns a new collection and leaves this one unchanged.
		/// </summary>
		public PackedProductCollection()
		{

		}

		//\ru {0}Конструктор для графа.
		//\en {0}Graph constructor.
		private PackedProductCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			System.Array items = info.GetValue("_items", typeof(object)) as System.Array;
			// The stored count is read to match the written data but is not used; the item array
			// alone rebuilds the list.
			int _count = (int)DataCollection.Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			
			// The private "list" field of CollectionBase is replaced through reflection, because
			// this constructor has no other way to fill the base storage.
			var lf = typeof(System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			lf.SetValue(this, new System.Collections.ArrayList(items));
		}
		
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{	
			// Items are written as an array together with the count; the graph constructor reads
			// both back under the same names.
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", this.Count);
		}
		
		/// <summary>
		/// Takes the items of a list of packed products (a connector's answer to the data server, 114).
		/// </summary>
		public void Wrap(IList<PackedProduct> source)
		{
			AddRange(source);
		}

		//\ru {0}Отфильтровать элементы по объекту продукта
		//\en {0}Filter items by a product
		public PackedProductCollection FindByProduct(Product product)
		{
			// An empty source gives an empty result, never null.
			if (this.Count == 0)
			{
				return new PackedProductCollection();
			}

			PackedProductCollection finded = new PackedProductCollection();
			foreach (PackedProduct item in this)
			{
				// Products are compared by reference, so an equal product held in a different
				// instance does not match.
				if (item.Product == product)
				{
					finded.Add(item);
				}
			}
			return finded;
		}
		//\ru {0}Отфильтровать элементы по объекту упаковки
		//\en {0}Filter items by a packing
		public PackedProductCollection FindByPacking(Packing packing)
		{
			if (this.Count == 0)
			{
				return new PackedProductCollection();
			}

			PackedProductCollection finded = new PackedProductCollection();
			foreach (PackedProduct item in this)
			{
				// The == operator on Packing is not overloaded, so this is a reference comparison
				// and the Equals override is not used.
				if (item.Packing == packing)
				{
					finded.Add(item);
				}
			}
			return finded;
		}

        /// <summary>
        /// Items with no Product or no Packing are skipped; both Ids must match exactly.
        /// </summary>
        public Alnotor.Warehouse.PackedProductCollection FindByIds(string productId, string packingId)
        {
            PackedProductCollection result = new PackedProductCollection();
            foreach (PackedProduct p in this)
            {
                if (p.Product == null || p.Packing == null)
                    continue;

                if (p.Product.Id == productId && p.Packing.Id == packingId)
                    result.Add(p);
            }
            return result;
        }		
		//\ru {0}Отфильтровать элементы по объекту SSCC
		//\en {0}Filter items by a SSCC
		public PackedProductCollection FindBySSCC(string sSCC)
		{
			if (this.Count == 0)
			{
				return new PackedProductCollection();
			}

			PackedProductCollection finded = new PackedProductCollection();
			foreach (PackedProduct item in this)
			{
				// Ordinal string equality: case counts, and a null argument matches only items
				// whose SSCC is null.
				if (item.SSCC == sSCC)
				{
					finded.Add(item);
				}
			}
			return finded;
		}
		//\ru {0}Отфильтровать элементы по объекту ExpiredDate
		//\en {0}Filter items by an ExpiredDate
		public PackedProductCollection FindByExpiredDate(DateTime expiredDate)
		{
			if (this.Count == 0)
			{
				return new PackedProductCollection();
			}

			PackedProductCollection finded = new PackedProductCollection();
			foreach (PackedProduct item in this)
			{
				// Exact DateTime equality, so a time of day or a different tick value makes an
				// item fail to match.
				if (item.ExpiredDate == expiredDate)
				{
					finded.Add(item);
				}
			}
			return finded;
		}
		//\ru {0}Отфильтровать элементы по объекту Quantity
		//\en {0}Filter items by a Quantity
		public PackedProductCollection FindByQuantity(decimal quantity)
		{
			if (this.Count == 0)
			{
				return new PackedProductCollection();
			}

			PackedProductCollection finded = new PackedProductCollection();
			foreach (PackedProduct item in this)
			{
				// Decimal equality ignores scale, so 5 and 5.00 match.
				if (item.Quantity == quantity)
				{
					finded.Add(item);
				}
			}
			return finded;
		}
		//\ru {0}Отфильтровать элементы по объекту RegistrationDate
		//\en {0}Filter items by a RegistrationDate
		public PackedProductCollection FindByRegistrationDate(DateTime registrationDate)
		{
			if (this.Count == 0)
			{
				return new PackedProductCollection();
			}

			PackedProductCollection finded = new PackedProductCollection();
			foreach (PackedProduct item in this)
			{
				if (item.RegistrationDate == registrationDate)
				{
					finded.Add(item);
				}
			}
			return finded;
		}
	}
}
