using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Represents inventory mode between quantity of different packings in list allowed for collecting
    /// and row grouping/detailing capabilities that affect it.
    /// </summary>
    [EntityType(EntityTypeCode.Entity)]
    [EntityBind("Alnotor.Warehouse.QuantityPolicy")]
    [LocalizedName("QuantityPolicy", "")]
    [GuidAttribute("0d252e6f-66c3-4aaf-9f69-55954d8fa7d4")]
    [Intellisense(true)]
    public class QuantityPolicy : ISerializable
    {
        /// <summary>
        /// Creates new instance of QuantityPolicy with default parameters.
        /// </summary>
        [Intellisense(false)]
        public QuantityPolicy()
        {
        }

        /// <summary>
        /// Entries are gathered into a table so that a missing "multiline" or "id" keeps its
        /// default instead of throwing.
        /// </summary>
        private QuantityPolicy(SerializationInfo info, StreamingContext context)
        {
            Hashtable properties = new Hashtable();
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                properties.Add(entry.Name, entry.Value);
            }
            // A repeated entry name would make Hashtable.Add throw.
            if (properties.Contains("multiline")) this.multiline = (bool)Convertion.Convert(properties["multiline"], typeof(bool));
            if (properties.Contains("id")) this.id = Convertion.Convert(properties["id"], typeof(string)) as string;
            if (properties["packingIds"] is string[]) this.packingIds.AddRange((string[])properties["packingIds"]);
        }

        /// <summary>
        /// Multiline flag. When True, allows to operate with quantity of multiple packings (barcode identified as unique),
        /// otherwise (false) new quantity of different packing resets previous quantity (device considered to be 'single-counter' or multiline with join).
        /// </summary>
        [LocalizedName("Multiline", "")]
        [Summary("Признак того, что добавление записей в документ будет производиться для каждого типа упаковки отдельно.", "")]
        public bool Multiline
        {
            get { return multiline; }
            set { if (this.multiline != value) { multiline = value; this.OnMultilineChanged(); } }
        }

        /// <summary>
        /// Fires when Multiline flag has been changed.
        /// </summary>
        protected virtual void OnMultilineChanged() { }

        /// <summary>
        /// Quantity policy identifier.
        /// </summary>
        [Primary]
        public string Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                }
            }
        }


        #region ISerializable Members

        /// <summary>
        /// Multiline, id and PackingIds (as a string array) are written.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("multiline", multiline);
            info.AddValue("id", id);
            info.AddValue("packingIds", packingIds.ToArray());
        }
        #endregion


        /// <summary>
        /// Packings that match the quantity policy.
        /// </summary>
        public StringCollection PackingIds { get { return this.packingIds; } }
        private StringCollection packingIds = new StringCollection();

        private bool multiline;
        private string id;
    }


    /// <summary>
    /// Collection of QuantityPolicy items.
    /// </summary>
    [EntityType(EntityTypeCode.EntityCollection)]
    [LocalizedName("QuantityPolicy[]", "")]
    public class QuantityPolicyCollection : CollectionBase, ISerializable
    {
        /// <summary>
        /// Creates new instance of QuantityPolicyCollection in default state.
        /// </summary>
        public QuantityPolicyCollection()
        {
        }

        /// <summary>
        /// Every item is checked before any is added, so one invalid item leaves the collection
        /// empty.
        /// </summary>
        public QuantityPolicyCollection(ICollection collection)
        {
            if (collection == null)
                throw new System.ArgumentNullException("collection");

            foreach (object item in collection)
                this.OnValidate(item);
            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// The "_count" value is read but never used; reflection then replaces the private "list"
        /// field of CollectionBase, which skips OnValidate.
        /// </summary>
        QuantityPolicyCollection(SerializationInfo info, StreamingContext context)
        {
            Array items = info.GetValue("_items", typeof(Object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, new ArrayList(items));
        }

        #region ISerializable Members

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_items", this.InnerList.ToArray());
            info.AddValue("_count", this.InnerList.Count);
        }
        #endregion
        #region ICollection Members

        /// <summary>
        /// Checks that only QuantityPolicy instances are inserted into collection.
        /// </summary>
        protected override void OnValidate(object element)
        {
            if (element == null || !typeof(QuantityPolicy).IsAssignableFrom(element.GetType()))
                throw new System.ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) +
                    "'. It can only contain objects of " + typeof(QuantityPolicy).FullName + " type");

            base.OnValidate(element);
        }

        /// <summary>
        /// Replacing an item by index always throws; use Remove and Add instead.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Collection subset

        /// <summary>
        /// Adds one instance of QuantityPolicy to collection.
        /// </summary>
        /// <param name="quantityPolicy">QuantityPolicy instance to add.</param>
        /// <returns>Index of added element.</returns>
        public int Add(QuantityPolicy quantityPolicy)
        {
            return this.List.Add(quantityPolicy);
        }

        /// <summary>
        /// Returns index of specified QuantityPolicy instance or -1.
        /// </summary>
        /// <param name="quantityPolicy">QuantityPolicy to search.</param>
        /// <returns>Index of specified QuantityPolicy instance or -1 if not found.</returns>
        public int IndexOf(QuantityPolicy quantityPolicy)
        {
            return this.List.IndexOf(quantityPolicy);
        }

        /// <summary>
        /// Checks if specified instance of QuantityPolicy is in collection.
        /// </summary>
        /// <param name="quantityPolicy">Instance of QuantityPolicy to check.</param>
        /// <returns>True if specified instance of QuantityPolicy found in collection.</returns>

        public bool Contains(QuantityPolicy quantityPolicy)
        {
            return this.List.Contains(quantityPolicy);
        }

        /// <summary>
        /// Removes specified instance of QuantityPolicy from the collection.
        /// </summary>
        /// <param name="quantityPolicy">Instance of QuantityPolicy to remove.</param>
        public void Remove(QuantityPolicy quantityPolicy)
        {
            this.List.Remove(quantityPolicy);
        }

        /// <summary>
        /// Provides access to instances of QuantityPolicy by index.
        /// </summary>
        public QuantityPolicy this[int index] { get { return List[index] as QuantityPolicy; } }

        /// <summary>
        /// Finds QuantityPolicy in collection by specified parameter Multiline.
        /// </summary>
        public QuantityPolicyCollection FindByMultiline(bool multiline)
        {
            // The result is a new collection that holds the same policy references.
            if (Count == 0) return new QuantityPolicyCollection();
            QuantityPolicyCollection result = new QuantityPolicyCollection();
            foreach (QuantityPolicy item in this)
                if (item.Multiline == multiline) result.Add(item);
            return result;
        }


        #endregion
    }
}
