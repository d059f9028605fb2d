/*
 * Holds Warehouse objects in a CollectionBase list and offers lookups by Id, by name and by
 * storage Id. Items added through Add pass through OnValidate, which checks the type, and then
 * OnInsert, which rejects a repeated reference or a repeated Id. The ICollection constructor only
 * checks types. The serialization constructor skips both checks. Replacing an item by index is
 * refused, so changing an element means Remove followed by Add.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Warehouse collection class.
    /// </summary>
    [EntityType(EntityTypeCode.Warehouse)]
    [ProgId("Alnotor.Warehouse.WarehouseCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class WarehouseCollection : BusinessObjectCollection
    {
        /// <summary>
        /// Starts as an empty string rather than null, and nothing ties it to the items.
        /// </summary>
        private string version = "";
        public WarehouseCollection()
        {
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Every item's type is checked before AddRange runs. InnerList bypasses OnInsert, so
        /// repeated references or Ids in the input are not rejected here.
        /// </summary>
        public WarehouseCollection(ICollection collection)
        {
            if (collection == null)
                throw new System.ArgumentNullException("collection");

            foreach (object item in collection)
                OnValidate(item);

            InnerList.AddRange(collection);
        }

        private WarehouseCollection(SerializationInfo info, StreamingContext context)
            : this()
        {
            // The stored array can be longer than the item count, and the count is stored as a
            // string that is converted to int.
            Array warehouseCollection = info.GetValue("_items", typeof(object)) as Array;
            // The count decides how many items of the array are restored; the rest is spare
            // capacity.
            int warehouseCount = (int)Alnotor.DataCollection.Convertion.Convert(
                info.GetValue("_count", typeof(string)), typeof(int)
            );


            // CollectionBase keeps its items in a private field named list, and writing it through
            // reflection restores them without OnValidate or OnInsert. For example, an array of
            // length 16 with a count of 3 yields a list of the first 3 items.
            FieldInfo listFieldInfo = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            listFieldInfo.SetValue(this, new ArrayList(warehouseCollection.Cast<object>().Take(warehouseCount).ToList()));
        }

        protected override void OnValidate(object element)
        {
            CheckCollectionItemType(element, typeof(Warehouse));
            base.OnValidate(element);
        }

        protected override void OnInsert(int index, object value)
        {
            // This catches the same reference twice; the Id check below also catches a different
            // object that carries an Id already present.
            if (List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");

            Warehouse warehouse = value as Warehouse;

            if (FindById(warehouse.Id) != null)
                throw new ArgumentException(string.Format("WarehouseCollection already contains element with Id = {0}.",
                    warehouse.Id
                ));

            base.OnInsert(index, value);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Any replacement by index is refused, including through IList, and the typed indexer
            // has only a getter.
            throw new NotSupportedException();
        }

        public int Add(Warehouse warehouse)
        {
            return List.Add(warehouse);
        }

        public int IndexOf(Warehouse warehouse)
        {
            return List.IndexOf(warehouse);
        }

        public bool Contains(Warehouse warehouse)
        {
            return List.Contains(warehouse);
        }

        public void Remove(Warehouse warehouse)
        {
            List.Remove(warehouse);
        }

        public Warehouse this[int index]
        {
            get
            {
                return List[index] as Warehouse;
            }
        }

        public Warehouse FindById(string id)
        {
            if (Count == 0)
                return null;

            // Returns the first match in list order, or null if none matches. Because OnInsert
            // rejects repeated Ids, at most one item added through Add can match.
            foreach (Warehouse warehouse in this)
            {
                if (warehouse.Id == id)
                    return warehouse;
            }

            return null;
        }

        /// <summary>
        /// Never returns null: when nothing matches, the result is an empty collection. Matches are
        /// copied in list order through Add.
        /// </summary>
        public WarehouseCollection FindByName(string name)
        {
            if (Count == 0)
                return new WarehouseCollection();

            WarehouseCollection foundWarehouse = new WarehouseCollection();

            foreach (Warehouse warehouse in this)
            {
                if (warehouse.Name == name)
                    foundWarehouse.Add(warehouse);
            }

            return foundWarehouse;
        }

        /// <summary>
        /// Storage ids are not checked for uniqueness, so only the first match in list order is
        /// returned.
        /// </summary>
        public Warehouse FindByStorageId(string storageId)
        {
            if (Count == 0)
                return null;

            foreach (Warehouse warehouse in this)
            {
                if (warehouse.StorageId == storageId)
                    return warehouse;
            }

            return null;
        }

        /// <summary>
        /// With exactly one item, that item is returned whatever warehouseId holds. With zero or
        /// several items the lookup goes by Id and may give null.
        /// </summary>
        public Warehouse FindWarehouseByIdOrDefault(string warehouseId)
        {
            if (this.Count == 1)
                return this[0];
            return this.FindById(warehouseId);
        }
    }
}
