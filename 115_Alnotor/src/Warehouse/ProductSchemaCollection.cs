using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Attributes;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Colleciton of importing-exporting settings
    /// </summary>
    #pragma warning disable 612
    [ClassInterface(ClassInterfaceType.AutoDual)]
    #pragma warning restore 612
    [ComVisible(false)]
    [ProgId("Alnotor.Warehouse.ProductSchemaCollection")]
    [EntityType(EntityTypeCode.Collection)]

    public class ProductSchemaCollection : CollectionBase
    {
        /// <summary>
        /// Creates an instance of the collection
        /// </summary>
        public ProductSchemaCollection()
        {

        }
        /// <summary>
        /// Creates an instance of the collection with items
        /// </summary>
        /// <param name="collection">Collection of item</param>
        public ProductSchemaCollection(System.Collections.ICollection collection)
        {
            // The whole input is validated before anything is added. An invalid item leaves the
            // collection empty.
            if (collection == null)
                throw new ArgumentNullException("collection");
            foreach (object item in collection)
                OnValidate(item);

            // Adding through InnerList bypasses OnInsert, so duplicates within the argument are
            // not checked.
            InnerList.AddRange(collection);
        }

        #region CollectionBase overrides

        /// <summary>
        /// Provides the collection verification of the element
        /// </summary>
        /// <param name="element">Element of the collection</param>
        protected override void OnValidate(object element)
        {
            // Only ProductSchema instances are accepted.
            CheckCollectionItemType(element, typeof(ProductSchema));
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
            // Duplicates are detected with List.Contains, that is, by the items' Equals.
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
            // Setting through the indexer always throws. An item can be replaced only with Remove
            // and Insert.
            throw new System.NotSupportedException();
        }

        #endregion // CollectionBase overrides

        #region Collection methods implementation

        /// <summary>
        /// Alloows to add an element to the collection
        /// </summary>
        /// <param name="schema">Add element</param>
        /// <returns>The value of adding the collection is reflected in the custom class, which is ionherited from the list of types</returns>
        public int Add(ProductSchema schema)
        {
            // Goes through OnValidate and OnInsert, so the type and duplicate rules apply.
            return List.Add(schema);
        }
        /// <summary>
        /// Allows to check and find the element of the collection and returns it index
        /// </summary>
        /// <param name="schema">Find the collection element</param>
        /// <returns>The value of adding the collection is reflected in the custom class, which is ionherited from the list of types</returns>
        public int IndexOf(ProductSchema schema)
        {
            return List.IndexOf(schema);
        }
        /// <summary>
        /// Allows to check and find the element of the collection
        /// </summary>
        /// <param name="schema">Find the collection element</param>
        /// <returns>True, if the item is found, false if the item is not found in the collection</returns>
        public bool Contains(ProductSchema schema)
        {
            return List.Contains(schema);
        }

        /// <summary>
        /// Removes an element from the collectiuon
        /// </summary>
        /// <param name="schema">Element to being removed</param>
        public void Remove(ProductSchema schema)
        {
            List.Remove(schema);
        }

        /// <summary>
        /// Allows to set or get an item of the collection by its index
        /// </summary>
        public ProductSchema this[int index]
        {
            get
            {
                return List[index] as ProductSchema;
            }
        }
        #endregion // Collection methods implementation

    }

}
