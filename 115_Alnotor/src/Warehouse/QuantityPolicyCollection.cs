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
    /// Provides a collection of limits 
    /// </summary>
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.QuantityPolicyCollection")]
    #pragma warning disable 612
    [ClassInterface(ClassInterfaceType.AutoDual)]
    #pragma warning restore 612
    [EntityType(EntityTypeCode.Collection)]
    public class QuantityPolicyCollection : BusinessObjectCollection
    {
        /// <summary>
        /// Standard cosntructor
        /// </summary>
        public QuantityPolicyCollection()
        {
        }
        /// <summary>
        /// Creates and instance of the collection with elements
        /// </summary>
        /// <param name="collection">Collection of the quantity limits</param>
        public QuantityPolicyCollection(System.Collections.ICollection collection)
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
        private QuantityPolicyCollection(SerializationInfo info, StreamingContext context)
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
            CheckCollectionItemType(element, typeof(QuantityPolicy));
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
        /// <param name="quantityPolicy">Quantity limits</param>
        /// <returns>The value of adding the collection is reflected in the custom class, which is ionherited from the list of types</returns>
        public int Add(QuantityPolicy quantityPolicy)
        {
            return List.Add(quantityPolicy);
        }
        /// <summary>
        /// Allows to check and find the element of the collection and returns it index
        /// </summary>
        /// <param name="quantityPolicy">Quantity limits</param>
        /// <returns>The value of adding the collection is reflected in the custom class, which is ionherited from the list of types</returns>        
        public int IndexOf(QuantityPolicy quantityPolicy)
        {
            return List.IndexOf(quantityPolicy);
        }
        /// <summary>
        /// Allows to check and find the element of the collection
        /// </summary>
        /// <param name="quantityPolicy">Quantity limits</param>
        /// <returns>True, if the item is found, false if the item is not found in the collection</returns>
        public bool Contains(QuantityPolicy quantityPolicy)
        {
            return List.Contains(quantityPolicy);
        }

        /// <summary>
        /// Removes an element from the collectiuon
        /// </summary>
        /// <param name="quantityPolicy">Quantity limits</param>
        public void Remove(QuantityPolicy quantityPolicy)
        {
            List.Remove(quantityPolicy);
        }

        /// <summary>
        /// Allows to set or get an item of the collection by its index
        /// </summary>
        public QuantityPolicy this[int index]
        {
            get
            {
                return List[index] as QuantityPolicy;
            }
        }
        #endregion // Collection methods implementation

        #region Additioinal methods and properties

        /// <summary>
        /// Finds the quantity limits with value of the multilined limit
        /// </summary>
        /// <param name="multiline">Value for finding</param>
        /// <returns>Collection of the limits with value of the multilines limit</returns>
        public QuantityPolicyCollection FindByMultiline(bool multiline)
        {
            // Always returns a new collection, which may be empty.
            if (this.Count == 0)
                return new QuantityPolicyCollection();
            QuantityPolicyCollection result = new QuantityPolicyCollection();
            foreach (QuantityPolicy item in this)
                if (item.Multiline == multiline)
                    result.Add(item);
            return result;
        }

        /// <summary>
        /// Finds the quantity limits with exact ID
        /// </summary>
        /// <param name="id">ID of the limits for finding</param>
        /// <returns>Limits with the specified ID</returns>
        public QuantityPolicy FindById(string id)
        {
            // Returns the first match by ordinal string equality, or null. A null id matches a
            // policy whose Id is null.
            if (this.Count == 0)
                return null;
            foreach (QuantityPolicy result in this)
                if (result.Id == id)
                    return result;
            return null;
        }
        #endregion // Additional methods and properties
    }

}
