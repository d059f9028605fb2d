/*
 * Keeps a typed list of PackedProduct objects on top of BusinessObjectCollection. It rejects
 * non-PackedProduct items and any element the list already contains, but has no key-based
 * uniqueness check. Index writes through the IList indexer throw, and the typed indexer only
 * reads. Each Find method scans the whole list and returns a new collection holding the same
 * element objects that matched. Matches are judged by ==, or for FindByIds by both ids. Because
 * results are built with Add, they pass through the same validate and insert hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using MultiLang;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Packed product collection.
    /// </summary>
    [Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.Collection)]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.PackedProductCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PackedProductCollection : BusinessObjectCollection
    {
        public PackedProductCollection()
		{
		}


        /// <summary>
        /// Конструктор из ICollection
        /// </summary>
        /// <param name="collection"></param>
        public PackedProductCollection(ICollection collection)
        {
            // A null source throws ArgumentNullException before anything else is checked.
            if (collection == null)
                throw new ArgumentNullException("collection");

            // Every element is type-checked before any is added, so one bad element leaves the
            // collection empty.
            foreach (object element in collection)
                OnValidate(element);

            // InnerList skips OnInsert, so duplicates in the source are not rejected here.
            InnerList.AddRange(collection);
        }

        /// <summary>
        /// SerializationInfo and StreamingContext.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        private PackedProductCollection(SerializationInfo info, StreamingContext context)
		{
            System.Array array = info.GetValue("_items", typeof(object)) as System.Array;
            int count = (int)Alnotor.DataCollection.Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            // Replaces the private list field of CollectionBase by reflection with an ArrayList
            // built from the deserialized "_items" array.
            System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            fi.SetValue(this, new ArrayList(array));
		}

        /// <summary>
        /// Called when [validate].
        /// </summary>
        /// <param name="element">The element.</param>
        protected override void OnValidate(Object element)
        {
            // Rejects any element that is not a PackedProduct before the base validation runs.
            base.CheckCollectionItemType(element, typeof(Alnotor.Warehouse.PackedProduct));
            base.OnValidate(element);
        }

        /// <summary>
        /// Called when [insert].
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        protected override void OnInsert(int index, object value)
        {
            // Only an element the list already Contains (by Equals) is refused. Two distinct
            // PackedProduct objects with the same product, packing and SSCC can both be stored.
            if (List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + TR.Translate("AZA0rg-4", " cannot contain dublicates."));

            Alnotor.Warehouse.PackedProduct obj = value as Alnotor.Warehouse.PackedProduct;

            base.OnInsert(index, value);
        }


        /// <summary>
        /// Called when [set].
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Any write through the IList indexer lands here and fails, so elements can only be
            // added or removed.
            throw new System.NotSupportedException();
        }

        public int Add(Alnotor.Warehouse.PackedProduct packedProduct)
        {
            // Goes through List, so OnValidate and OnInsert run, and adding the same object twice
            // throws ArgumentException.
            return this.List.Add(packedProduct);		
        }

        public int IndexOf(Alnotor.Warehouse.PackedProduct packedProduct)
        {
            return this.List.IndexOf(packedProduct);		
        }

        public bool Contains(Alnotor.Warehouse.PackedProduct packedProduct)
        {
            return this.List.Contains(packedProduct);		
        }

        public void Remove(Alnotor.Warehouse.PackedProduct packedProduct)
        {
            this.List.Remove(packedProduct);		
        }

        public Alnotor.Warehouse.PackedProduct this[int index]
        {
            get { return this.List[index] as Alnotor.Warehouse.PackedProduct; }
        }

        /// <summary>
        /// The empty check only returns early with the same empty result the loop would give. Each
        /// call returns a new collection, so adding to or removing from it leaves this one
        /// unchanged.
        /// </summary>
        public PackedProductCollection FindByProduct(Product product)
        {
            if (this.Count == 0)
                return new PackedProductCollection();

            PackedProductCollection result = new PackedProductCollection();
            foreach (PackedProduct p in this)
                if (p.Product == product)
                    result.Add(p);
            return result;
        }

        public PackedProductCollection FindByPacking(Packing packing)
        {
            if (this.Count == 0)
                return new PackedProductCollection();

            PackedProductCollection result = new PackedProductCollection();
            foreach (PackedProduct p in this)
                if (p.Packing == packing)
                    result.Add(p);
            return result;
        }

        /// <summary>
        /// There is no early return here, but an empty list still yields an empty result. Items
        /// with a null Product or Packing are skipped, which keeps the id reads from throwing. Both
        /// ids must match: product "P1" with packing "K2" is found only by FindByIds("P1", "K2").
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

        /// <summary>
        /// Uses string == equality, so the match is case-sensitive, and a null argument finds the
        /// items whose SSCC is null.
        /// </summary>
        public PackedProductCollection FindBySSCC(string sSCC)
        {
            if (this.Count == 0)
                return new PackedProductCollection();
            
            PackedProductCollection result = new PackedProductCollection();
            foreach (PackedProduct p in this)
                if (p.SSCC == sSCC)
                    result.Add(p);
            return result;
        }

        /// <summary>
        /// Uses exact DateTime equality, so a value carrying a time of day does not match the same
        /// day at midnight.
        /// </summary>
        public PackedProductCollection FindByExpiredDate(DateTime expiredDate)
        {
            if (this.Count == 0)
                return new PackedProductCollection();

            PackedProductCollection result = new PackedProductCollection();
            foreach (PackedProduct p in this)
                if (p.ExpiredDate == expiredDate)
                    result.Add(p);
            return result;
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so a search for 1.0m also returns items holding
        /// 1.00m.
        /// </summary>
        public PackedProductCollection FindByQuantity(decimal quantity)
        {
            if (this.Count == 0)
                return new PackedProductCollection();

            PackedProductCollection result = new PackedProductCollection();
            foreach (PackedProduct p in this)
                if (p.Quantity == quantity)
                    result.Add(p);
            return result;
        }

        /// <summary>
        /// Matches exactly like FindByExpiredDate, including the time of day, but on
        /// RegistrationDate.
        /// </summary>
        public PackedProductCollection FindByRegistrationDate(DateTime registrationDate)
        {
            if (this.Count == 0)
                return new PackedProductCollection();

            PackedProductCollection result = new PackedProductCollection();
            foreach (PackedProduct p in this)
                if (p.RegistrationDate == registrationDate)
                    result.Add(p);
            return result;
        }
    }
} 
