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
    /// Provides a collection for the differential updates
    /// </summary>
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.ProductsUpdateCollection")]
    #pragma warning disable 612
    [ClassInterface(ClassInterfaceType.AutoDual)]
    #pragma warning restore 612
    [EntityType(EntityTypeCode.Collection)]
    public class ProductsUpdateCollection : BusinessObjectCollection
    {
        /// <summary>
        /// Standard cosntructor
        /// </summary>
        public ProductsUpdateCollection()
        {
        }
        /// <summary>
        /// Creates and instance of the collection with elements
        /// </summary>
        /// <param name="collection">Collection of products differential update</param>
        public ProductsUpdateCollection(System.Collections.ICollection collection)
        {
            // Null input is rejected. Every item is validated before any is added, and duplicates
            // within the input are not checked.
            if (collection == null)
                throw new ArgumentNullException("collection");
            foreach (object item in collection)
                OnValidate(item);

            InnerList.AddRange(collection);
        }
        #region Serialization

        /// <summary>
        /// Restores the items by writing CollectionBase's private "list" field through reflection.
        /// This depends on that field name.
        /// </summary>
        private ProductsUpdateCollection(SerializationInfo info, StreamingContext context)
        {
            System.Array items = info.GetValue("_items", typeof(object)) as System.Array;
            int count = (int)Alnotor.DataCollection.Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            // If the field is not found, fi is null and SetValue throws.
            FieldInfo fi = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            System.Collections.ArrayList list = new System.Collections.ArrayList(items);
            if (count < list.Count)
                list.RemoveRange(count, list.Count - count);
            fi.SetValue(this, list);
        }

        #endregion // Serialization

        #region CollectionBase overrides

        /// <summary>
        /// Provides the collection verification of the element
        /// </summary>
        /// <param name="element">Element of the collection</param>
        protected override void OnValidate(object element)
        {
            CheckCollectionItemType(element, typeof(ProductsUpdate));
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
            // Setting through the indexer always throws. Use Remove and Insert.
            throw new System.NotSupportedException();

        }

        #endregion // CollectionBase overrides

        #region Collection methods implementation

        /// <summary>
        /// Alloows to add an element to the collection
        /// </summary>
        /// <param name="productsUpdate">Products differential update</param>
        /// <returns>The value of adding the collection is reflected in the custom class, which is ionherited from the list of types</returns>
        public int Add(ProductsUpdate productsUpdate)
        {
            // Goes through OnValidate and OnInsert.
            return List.Add(productsUpdate);
        }
        /// <summary>
        /// Allows to check and find the element of the collection and returns it index
        /// </summary>
        /// <param name="productsUpdate">Products differential update</param>
        /// <returns>The value of adding the collection is reflected in the custom class, which is ionherited from the list of types</returns>        
        public int IndexOf(ProductsUpdate productsUpdate)
        {
            return List.IndexOf(productsUpdate);
        }
        /// <summary>
        /// Allows to check and find the element of the collection
        /// </summary>
        /// <param name="productsUpdate">Products differential update</param>
        /// <returns>True, if the item is found, false if the item is not found in the collection</returns>
        public bool Contains(ProductsUpdate productsUpdate)
        {
            return List.Contains(productsUpdate);
        }

        /// <summary>
        /// Removes an element from the collectiuon
        /// </summary>
        /// <param name="productsUpdate">Products differential update</param>
        public void Remove(ProductsUpdate productsUpdate)
        {
            List.Remove(productsUpdate);
        }

        /// <summary>
        /// Allows to set or get an item of the collection by its index
        /// </summary>
        public ProductsUpdate this[int index]
        {
            get
            {
                return List[index] as ProductsUpdate;
            }
        }
        #endregion // Collection methods implementation

    }

}
