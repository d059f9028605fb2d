#region Using directives
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
#endregion
namespace Alnotor.Warehouse {
    /// <summary> DeviceInfo element collection. </summary>
    [Serializable]
    [EntityType(EntityTypeCode.Enumerable)]
    [LocalizedName("DeviceInfo[]", "ru-RU")]
    [LocalizedName("DeviceInfo[]", "")]
    public class DeviceInfoCollection : CollectionBase, ISerializable {
        /// <summary> Create a new empty collection. </summary>
        public DeviceInfoCollection() {}
        /// <summary> Create a new collection filled with the provided collection. </summary>
        public DeviceInfoCollection(ICollection collection) {
            // Null is rejected up front because the constructor enumerates the argument before it
            // copies anything.
            if (collection == null) { throw new ArgumentNullException("collection"); }
            // Exception if any element of the array isn't a DeviceInfo object.
            foreach (object o in collection) { OnValidate(o); }
            // Items go straight into InnerList, so OnInsert is skipped here and duplicates or
            // repeated DeviceIds in the source collection are kept.
            InnerList.AddRange(collection);
        }
        private DeviceInfoCollection(SerializationInfo info, StreamingContext context) {
            // The serialized payload is the array written under "_items" by GetObjectData; a
            // missing or non-array value leaves this null.
            Array a   = info.GetValue("_items", typeof (object)) as Array;
            // The stored count is read back but not used afterwards; the list length comes from
            // the array alone.
            int   cnt = (int)Convertion.Convert(info.GetValue("_count", typeof (string)), typeof (int));
            // CollectionBase exposes no setter for its backing list, so the private "list" field
            // is replaced through reflection to restore the items without running OnValidate or
            // OnInsert.
            typeof (System.Collections.CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, new ArrayList(a));
        }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            // Items are stored as a plain object array so the deserializing constructor can
            // rebuild an ArrayList from it.
            info.AddValue("_items", InnerList.ToArray());
            info.AddValue("_count", InnerList.Count);
        }
        /// <summary> See <see cref="CollectionBase"/> for more info. </summary>
        protected override void OnValidate(object element) {
	        // IsAssignableFrom lets subclasses of DeviceInfo in, and the null check comes first so
	        // that GetType is never called on null.
	        if (element == null || !typeof (DeviceInfo).IsAssignableFrom(element.GetType())) {
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString())  + "'. It can only contain objects of " + typeof (DeviceInfo).FullName + " type");
            }
            base.OnValidate(element);
        }
        /// <summary> See <see cref="CollectionBase"/> for more info. </summary>
        protected override void OnInsert(int index, object value) {
            // Reference-equal duplicates are rejected before the DeviceId check so the error
            // message names the more specific cause.
            if (List.Contains(value)) { throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates."); }
            DeviceInfo deviceInfo = value as DeviceInfo;
            // DeviceId must be unique within the collection; the cast above cannot yield null
            // because OnValidate has already run.
            if (FindByDeviceId(deviceInfo.DeviceId) != null) { throw new ArgumentException("DeviceInfoCollection already contains element with DeviceId = " + deviceInfo.DeviceId + "."); }
            base.OnInsert(index, value);
        }
        /// <summary> DeviceInfoCollection cannot be changed. </summary>
        protected override void OnSet(int index, object oldValue, object newValue) {
            // Replacing an element through the indexer is blocked, so the DeviceId uniqueness
            // check in OnInsert cannot be bypassed.
            throw new NotSupportedException();
        }
        /// <summary> Add a DeviceInfo box to the collection. </summary>
        public int Add(DeviceInfo deviceInfo) { return List.Add(deviceInfo); }
        /// <summary> Get index of a DeviceInfo in the collection. </summary>
        public int IndexOf(DeviceInfo deviceInfo) { return List.IndexOf(deviceInfo); }
        /// <summary> Check if the collection contains specified DeviceInfo. </summary>
        public bool Contains(DeviceInfo deviceInfo) { return List.Contains(deviceInfo); }
        /// <summary> Remove a DeviceInfo box from the collection. </summary>
        public void Remove(DeviceInfo deviceInfo) { List.Remove(deviceInfo); }
        /// <summary> Get DeviceInfo box by its index in the collection. </summary>
        public DeviceInfo this[int index] {
            // There is no setter; the only ways to change contents are Add, Insert and Remove.
            get { return List[index] as DeviceInfo; }
        }
        /// <summary> Find DeviceInfo box by its DeviceId. </summary>
        public DeviceInfo FindByDeviceId(String deviceId) {
            // Returns null both for an empty collection and when nothing matches.
            if (Count == 0) { return null; }
            foreach (DeviceInfo info in this) {
                // Plain string equality, so the comparison is case-sensitive, and a null deviceId
                // matches an element whose DeviceId is null.
                if (info.DeviceId == deviceId) { return info; }
            }
            return null;
        }
        /// <summary> Find all DeviceInfo boxes with specified value of BatteryStatus. </summary>
        public DeviceInfoCollection FindByBatteryStatus(String batteryStatus) {
            if (Count == 0) { return new DeviceInfoCollection(); }
            DeviceInfoCollection collection = new DeviceInfoCollection();
            foreach (DeviceInfo info in this) {
                // Adding to the result runs OnInsert again, which is harmless here because the
                // source already holds unique DeviceIds.
                if (info.BatteryStatus == batteryStatus) { collection.Add(info); }
            }
            return collection;
        }
        /// <summary> Find all DeviceInfo boxes with specified value of LastInfoTime. </summary>
        public DeviceInfoCollection FindByLastInfoTime(DateTime lastInfoTime) {
            if (Count == 0) { return new DeviceInfoCollection(); }
            DeviceInfoCollection collection = new DeviceInfoCollection();
            foreach (DeviceInfo info in this) {
                // DateTime equality compares ticks exactly, so times that differ by any fraction
                // of a second do not match.
                if (info.LastInfoTime == lastInfoTime) { collection.Add(info); }
            }
            return collection;
        }

        /// <summary> Find all DeviceInfo boxes with specified value of UserId. </summary>
        public DeviceInfoCollection FindByUserId(String userId) {
            if (Count == 0) { return new DeviceInfoCollection(); }
            DeviceInfoCollection collection = new DeviceInfoCollection();
            foreach (DeviceInfo info in this) {
                if (info.UserId == userId) { collection.Add(info); }
            }
            return collection;
        }

        /// <summary> Find all DeviceInfo boxes with specified value of WarehouseId. </summary>
        public DeviceInfoCollection FindByWarehouseId(String warehouseId) {
            if (Count == 0) { return new DeviceInfoCollection(); }
            DeviceInfoCollection collection = new DeviceInfoCollection();
            foreach (DeviceInfo info in this) {
                if (info.WarehouseId == warehouseId) { collection.Add(info); }
            }
            return collection;
        }
        /// <summary> Find all DeviceInfo boxes with specified value of DocumentId. </summary>
        public DeviceInfoCollection FindByDocumentId(String documentId) {
            if (Count == 0) { return new DeviceInfoCollection(); }
            DeviceInfoCollection collection = new DeviceInfoCollection();
            foreach (DeviceInfo info in this) {
                if (info.DocumentId == documentId) { collection.Add(info); }
            }
            return collection;
        }
        /// <summary> Find all DeviceInfo boxes with specified value of CellId. </summary>
        public DeviceInfoCollection FindByCellId(String cellId) {
            if (Count == 0) { return new DeviceInfoCollection(); }
            DeviceInfoCollection collection = new DeviceInfoCollection();
            foreach (DeviceInfo info in this) {
                if (info.CellId == cellId) { collection.Add(info); }
            }
            return collection;
        }
        /// <summary> Find all DeviceInfo boxes with specified value of DeviceName. </summary>
        public DeviceInfoCollection FindByDeviceName(String deviceName) {
            if (Count == 0) { return new DeviceInfoCollection(); }
            DeviceInfoCollection collection = new DeviceInfoCollection();
            foreach (DeviceInfo info in this) {
                if (info.DeviceName == deviceName) { collection.Add(info); }
            }
            return collection;
        }
        /// <summary> Find all DeviceInfo boxes with specified value of Pincode. </summary>
        public DeviceInfoCollection FindByPincode(String pincode) {
            // Unlike its siblings, this method reuses one instance for both the empty and the
            // filled result; the behavior is the same.
            DeviceInfoCollection collection = new DeviceInfoCollection();
            if (Count == 0) { return collection; }
            foreach (DeviceInfo info in this) {
                if (info.Pincode == pincode) { collection.Add(info); }
            }
            return collection;
        }
    }
}
