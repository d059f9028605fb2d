using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Reflection;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Attributes;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Provides a collection of quantity items
    /// </summary>
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.QuantityItemCollection")]
    #pragma warning disable 612
    [ClassInterface(ClassInterfaceType.AutoDual)]
    #pragma warning restore 612
    [EntityType(EntityTypeCode.Collection)]
    public class QuantityItemCollection : BusinessObjectCollection
    {
        /// <summary>
        /// Standard cosntructor
        /// </summary>
        public QuantityItemCollection()
        {
        }
        /// <summary>
        /// Creates and instance of the collection with elements
        /// </summary>
        /// <param name="collection">Collection of quantity items</param>
        public QuantityItemCollection(System.Collections.ICollection collection)
        {
            // Null input is rejected. Items are validated first, then added without the duplicate
            // check.
            if (collection == null)
                throw new ArgumentNullException("collection");
            foreach (object item in collection)
                OnValidate(item);

            InnerList.AddRange(collection);
        }
        #region Serialization

        /// <summary>
        /// Restores the items through CollectionBase's private "list" field, by name.
        /// </summary>
        private QuantityItemCollection(SerializationInfo info, StreamingContext context)
        {
            System.Array items = info.GetValue("_items", typeof(object)) as System.Array;
            int count = (int)Alnotor.DataCollection.Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            FieldInfo fi = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            fi.SetValue(this, new System.Collections.ArrayList(items));
        }

        #endregion // Serialization

        #region CollectionBase overrides

        /// <summary>
        /// Provides the collection verification of the element
        /// </summary>
        /// <param name="element">Element of the collection</param>
        protected override void OnValidate(object element)
        {
            CheckCollectionItemType(element, typeof(QuantityItem));
            base.OnValidate(element);
        }
        /// <summary>
        /// Overrides collection inserting
        /// </summary>
        /// <param name="index">Collection index</param>
        /// <param name="value">Value of the element of collection</param>
        ///<exception cref="System.ArgumentException">The collection cannot contain duplicate</exception>
        protected override void OnInsert(int index, object value)
        {
            // Duplicates are detected by the items' Equals.
            if (List.Contains(value))
                throw new System.ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));
            base.OnInsert(index, value);
        }
        /// <summary>
        /// Ovrides OnSet operation
        /// </summary>
        /// <param name="index">Collection index</param>
        /// <param name="oldValue">Old element value</param>
        /// <param name="newValue">New elenment value</param>    
        ///<exception cref="System.NotSupportedException">
        ///Operation of change a value is not supported for this collection. Use Insert or Remove.
        ///</exception>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Setting through the indexer always throws.
            throw new System.NotSupportedException();

        }

        #endregion // CollectionBase overrides

        #region Collection methods implementation

        /// <summary>
        /// Alloows to add an element to the collection
        /// </summary>
        /// <param name="quantityItem">Quantity item</param>
        /// <returns>The value of adding the collection is reflected in the custom class, which is ionherited from the list of types</returns>
        public int Add(QuantityItem quantityItem)
        {
            return List.Add(quantityItem);
        }
        /// <summary>
        /// Allows to check and find the element of the collection and returns it index
        /// </summary>
        /// <param name="quantityItem">Quantity item</param>
        /// <returns>The value of adding the collection is reflected in the custom class, which is ionherited from the list of types</returns>        
        public int IndexOf(QuantityItem quantityItem)
        {
            return List.IndexOf(quantityItem);
        }
        /// <summary>
        /// Allows to check and find the element of the collection
        /// </summary>
        /// <param name="quantityItem">Quantity item</param>
        /// <returns>True, if the item is found, false if the item is not found in the collection</returns>
        public bool Contains(QuantityItem quantityItem)
        {
            return List.Contains(quantityItem);
        }

        /// <summary>
        /// Removes an element from the collectiuon
        /// </summary>
        /// <param name="quantityItem">Quantity item</param>
        public void Remove(QuantityItem quantityItem)
        {
            List.Remove(quantityItem);
        }

        /// <summary>
        /// Allows to set or get an item of the collection by its index
        /// </summary>
        public QuantityItem this[int index]
        {
            get
            {
                return List[index] as QuantityItem;
            }
        }
        #endregion // Collection methods implementation

        #region Additioinal methods and properties

        /// <summary>
        /// Finds the quantitiy items of the corresponding packing
        /// </summary>
        /// <param name="packing">Packing for finding</param>
        /// <returns>Collection of quantities which is find at the packing</returns>
        public QuantityItemCollection FindByPacking(Packing packing)
        {
            // Always returns a new collection, never null. The items in it are the same instances
            // as in this collection.
            if (this.Count == 0)
                return new QuantityItemCollection();
            QuantityItemCollection result = new QuantityItemCollection();
            // Matches with == on Packing. Two different instances that describe the same packing
            // may not match.
            foreach (QuantityItem item in this)
                if (item.Packing == packing)
                    result.Add(item);
            return result;
        }

        /// <summary>
        /// Finds the quantitiy items with the exact value of qautity
        /// </summary>
        /// <param name="quantity">Quantity for finding</param>
        /// <returns>Collection of quantities which is find with the exact size</returns>
        public QuantityItemCollection FindByQuantity(double quantity)
        {
            if (this.Count == 0)
                return new QuantityItemCollection();
            QuantityItemCollection result = new QuantityItemCollection();
            // An exact double match. For example, a stored 0.1+0.2 does not match 0.3.
            foreach (QuantityItem item in this)
                if (item.Quantity == quantity)
                    result.Add(item);
            return result;
        }
        #endregion // Additional methods and properties
    }

}
