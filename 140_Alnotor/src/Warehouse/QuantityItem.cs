using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Represents collection quantity within one packing.
    /// </summary>
    [EntityType(EntityTypeCode.Entity)]
    [EntityBind("Alnotor.Warehouse.QuantityItem")]
    [LocalizedName("QuantityItem", "")]
    [GuidAttribute("f3bcc8b6-91ce-4d72-83cc-1d56aa709fb1")]
    public class QuantityItem : ISerializable
    {
        /// <summary>
        /// Creates new instance of QuantityItem with default parameters.
        /// </summary>
        public QuantityItem()
        {
        }

        /// <summary>
        /// Packing used in this pair of (packing, quantity).
        /// </summary>
        [LocalizedName("Packing", "")]
        public Packing Packing
        {
            get { return packing; }
            // The change hook runs only when a different value is assigned.
            set { if (this.packing != value) { packing = value; this.OnPackingChanged(); } }
        }

        /// <summary>
        /// Fires when Packing has been changed.
        /// </summary>
        protected virtual void OnPackingChanged() { }

        /// <summary>
        /// Quantifier of this pair.
        /// </summary>
        [LocalizedName("Quantity", "")]
        public decimal Quantity
        {
            get { return quantity; }
            set { if (this.quantity != value) { quantity = value; this.OnQuantityChanged(); } }
        }

        /// <summary>
        /// Fires when Quantity has been changed.
        /// </summary>
        protected virtual void OnQuantityChanged() { }

        #region ISerializable Members

        /// <summary>
        /// Writes entries named "packing" and "quantity", which the deserializing constructor
        /// reads back.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("packing", packing);
            info.AddValue("quantity", quantity);
        }

        /// <summary>
        /// Restores packing and quantity from serialized data.
        /// </summary>
        protected QuantityItem(SerializationInfo info, StreamingContext context)
        {
            packing = (Packing)info.GetValue("packing", typeof(Packing));
            quantity = info.GetDecimal("quantity");
        }
        #endregion

        private Packing packing;
        private decimal quantity;
    }

    /// <summary>
    /// Collection of QuantityItem items.
    /// </summary>
    [EntityType(EntityTypeCode.EntityCollection)]
    [LocalizedName("QuantityItem[]", "")]
    public class QuantityItemCollection : CollectionBase, ISerializable
    {
        /// <summary>
        /// Creates new instance of QuantityItemCollection in default state.
        /// </summary>
        public QuantityItemCollection()
        {
        }

        public QuantityItemCollection(ICollection collection)
        {
            if (collection == null)
                throw new System.ArgumentNullException("collection");

            foreach (object item in collection)
                this.OnValidate(item);
            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// The "_count" value is read but never used; the size of the collection comes from the
        /// items array.
        /// </summary>
        QuantityItemCollection(SerializationInfo info, StreamingContext context)
        {
            Array items = info.GetValue("_items", typeof(Object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            // Reflection replaces the private "list" field of CollectionBase directly, which skips
            // OnValidate for the restored items.
            typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, new ArrayList(items));
        }

        #region ISerializable Members

        /// <summary>
        /// The entry names "_items" and "_count" must match the ones the deserializing constructor
        /// reads.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_items", this.InnerList.ToArray());
            info.AddValue("_count", this.InnerList.Count);
        }
        #endregion
        #region ICollection Members

        /// <summary>
        /// Checks that only QuantityItem instances are inserted into collection.
        /// </summary>
        protected override void OnValidate(object element)
        {
            if (element == null || !typeof(QuantityItem).IsAssignableFrom(element.GetType()))
                throw new System.ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) +
                    "'. It can only contain objects of " + typeof(QuantityItem).FullName + " type");

            base.OnValidate(element);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Collection subset

        /// <summary>
        /// Adds one instance of QuantityItem to collection.
        /// </summary>
        /// <param name="quantityItem">QuantityItem instance to add.</param>
        /// <returns>Index of added element.</returns>
        public int Add(QuantityItem quantityItem)
        {
            return this.List.Add(quantityItem);
        }

        /// <summary>
        /// Returns index of specified QuantityItem instance or -1.
        /// </summary>
        /// <param name="quantityItem">QuantityItem to search.</param>
        /// <returns>Index of specified QuantityItem instance or -1 if not found.</returns>
        public int IndexOf(QuantityItem quantityItem)
        {
            return this.List.IndexOf(quantityItem);
        }

        /// <summary>
        /// Checks if specified instance of QuantityItem is in collection.
        /// </summary>
        /// <param name="quantityItem">Instance of QuantityItem to check.</param>
        /// <returns>True if specified instance of QuantityItem found in collection.</returns>

        public bool Contains(QuantityItem quantityItem)
        {
            return this.List.Contains(quantityItem);
        }

        /// <summary>
        /// Removes specified instance of QuantityItem from the collection.
        /// </summary>
        /// <param name="quantityItem">Instance of QuantityItem to remove.</param>
        public void Remove(QuantityItem quantityItem)
        {
            this.List.Remove(quantityItem);
        }

        /// <summary>
        /// Provides access to instances of QuantityItem by index.
        /// </summary>
        public QuantityItem this[int index] { get { return List[index] as QuantityItem; } }

        /// <summary>
        /// Finds QuantityItem in collection by specified parameter Packing.
        /// </summary>
        public QuantityItemCollection FindByPacking(Packing packing)
        {
            // Items are matched by Packing equality. The result is a new collection that holds the
            // same item references.
            if (Count == 0) return new QuantityItemCollection();
            QuantityItemCollection result = new QuantityItemCollection();
            foreach (QuantityItem item in this)
                if (item.Packing == packing) result.Add(item);
            return result;
        }

        /// <summary>
        /// Finds QuantityItem in collection by specified parameter Quantity.
        /// </summary>
        public QuantityItemCollection FindByQuantity(decimal quantity)
        {
            // Quantities must match exactly as decimals, so 1 and 1.0 count as equal.
            if (Count == 0) return new QuantityItemCollection();
            QuantityItemCollection result = new QuantityItemCollection();
            foreach (QuantityItem item in this)
                if (item.Quantity == quantity) result.Add(item);
            return result;
        }

        #endregion
    }
}
