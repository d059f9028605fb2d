/*
 * Keeps an untyped list that accepts only ContainerType objects and can be serialized as an item
 * array. Every insertion through List goes through OnValidate, which throws on null or on other
 * types. The deserialization constructor rebuilds the inner list by reflection instead of through
 * Add, so restored items are not validated. Replacing an element in place is refused. The lookup
 * helpers scan the list in order and return the first match.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Collection)]
	[LocalizedName("Pallet[]")]
    public class ContainerTypeCollection : CollectionBase, ISerializable
    {
        public ContainerTypeCollection()
            : base()
        { }

        /// <summary>
        /// Validates every source element before copying any of them, so one bad element throws
        /// ArgumentException and the new collection stays empty. The loop is needed because
        /// InnerList.AddRange writes straight to the ArrayList and never runs the
        /// OnInsert/OnValidate hooks.
        /// </summary>
        public ContainerTypeCollection(ICollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            foreach (var item in collection)
            {
                OnValidate(item);
            }

            InnerList.AddRange(collection);
        }

        private ContainerTypeCollection(SerializationInfo info, StreamingContext context)
        {
            // Reads back the array that GetObjectData stored under "_items".
            System.Array items = info.GetValue("_items", typeof(object)) as System.Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            // CollectionBase has no setter for its inner list, so the private "list" field is
            // replaced by reflection with a new ArrayList holding the restored items.
            typeof(System.Collections.CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, new ArrayList(items));
        }

        /// <summary>
        /// Read-only typed view over List. An index outside 0..Count-1 throws from the underlying
        /// list.
        /// </summary>
        public ContainerType this[int index]
        {
            get
            {
                return List[index] as ContainerType;
            }
        }

        /// <summary>
        /// Writes the elements as an object array together with their count; the private
        /// constructor reads them back.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_items", this.InnerList.ToArray());
            info.AddValue("_count", this.InnerList.Count);
        }

        /// <summary>
        /// IsAssignableFrom admits ContainerType and any subclass. The message names the collection
        /// type and the rejected value, using "&lt;null&gt;" for null.
        /// </summary>
        protected override void OnValidate(object element)
        {
            if (element == null || !typeof(ContainerType).IsAssignableFrom(element.GetType()))
            {
                throw new ArgumentException(
                    this.GetType()
                    + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of "
                    + typeof(ContainerType).FullName + " type");
            }
            base.OnValidate(element);
        }

        /// <summary>
        /// Any assignment through the IList indexer runs this hook, so in-place replacement always
        /// throws. Change contents with Remove and Add instead.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            throw new NotSupportedException();
        }

        public int Add(ContainerType containerType)
        {
            return List.Add(containerType);
        }

        [Intellisense(false)]
        public int IndexOf(ContainerType containerType)
        {
            return List.IndexOf(containerType);
        }

        [Intellisense(false)]
        public bool Contains(ContainerType pallet)
        {
            return List.Contains(pallet);
        }

        [Intellisense(false)]
        public void Remove(ContainerType containerType)
        {
            List.Remove(containerType);
        }

        /// <summary>
        /// Compares with ordinal string equality and returns the first match. A null barcode
        /// matches an item whose Barcode is null. The Count check only short-circuits the empty
        /// case.
        /// </summary>
        public ContainerType FindByBarcode(string barcode)
        {
            if (Count == 0)
            {
                return null;
            }
            foreach (ContainerType palletType in this)
            {
                if (palletType.Barcode == barcode)
                {
                    return palletType;
                }
            }
            return null;
        }

        /// <summary>
        /// Same first-match scan as FindByBarcode, but keyed on Name.
        /// </summary>
        public ContainerType FindByName(string name)
        {
            if (Count == 0)
            {
                return null;
            }
            foreach (ContainerType palletType in this)
            {
                if (palletType.Name == name)
                {
                    return palletType;
                }
            }
            return null;
        }

    }
}
