/*
 * Keeps a typed list of DeviceInfo on top of the CollectionBase machinery. The base Add, Insert
 * and Remove call the overridden hooks here: OnValidate checks the type and rejects null, and
 * OnInsert rejects the same instance or another device with an equal DeviceId. OnSet always
 * throws, so items cannot be replaced by index. The FindBy methods scan every element through the
 * enumerator and return new collections that hold the same instances.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.MultiLang;
namespace Alnotor.Warehouse
{
    /// <summary>
    /// Strongly typed Collection for DeviceInfo.
    /// </summary>
    [EntityType(EntityTypeCode.EntityCollection)]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.DeviceInfoCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DeviceInfoCollection : BusinessObjectCollection
    {
        public DeviceInfoCollection() { }
        /// <summary>
        /// Each element's type is checked, but AddRange fills the inner list directly. OnInsert
        /// does not run, so duplicate DeviceIds are not rejected here, and no ListChanged event
        /// fires.
        /// </summary>
        public DeviceInfoCollection(System.Collections.ICollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            foreach (object obj in collection)
                OnValidate(obj);
            InnerList.AddRange(collection);
        }

        private DeviceInfoCollection(SerializationInfo info, StreamingContext context)
        {
            // The stored count arrives as a string and is converted. Items past that count are
            // trimmed, so an array of 8 slots with a count of 5 loses its last 3. The list is set
            // through reflection on CollectionBase's private _list.
            Array list = info.GetValue("_items", typeof(object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            System.Reflection.FieldInfo lf = typeof(CollectionBase).GetField("_list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            System.Collections.ArrayList items = new System.Collections.ArrayList(list);
            if (count < items.Count)
                items.RemoveRange(count, items.Count - count);
            lf.SetValue(this, items);
        }

        protected override void OnValidate(object element)
        {
            // The type check runs first, so null or a non-DeviceInfo throws ArgumentException
            // before the base ArgumentNullException check is reached.
            CheckCollectionItemType(element, typeof(DeviceInfo));
            base.OnValidate(element);
        }

        protected override void OnInsert(int index, object value)
        {
            // Contains compares with Equals against the local inner list.
            if (List.Contains(value))
                throw new ArgumentException(GetType().ToString() + TR.Translate("AZA0rg-4", " cannot contain dublicates."));

            DeviceInfo arr = value as DeviceInfo;
            // FindByDeviceId walks the whole collection with string equality, so each insert costs
            // a full scan.
            if (FindByDeviceId(arr.DeviceId) != null)
                throw new ArgumentException(TR.Translate("AmxCcQ-454", "DeviceInfoCollection already contains element with DeviceId = ")
                    + arr.DeviceId.ToString() + ".");
            base.OnInsert(index, value);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // The base indexer setter calls OnSet before it assigns, so the exception leaves the
            // list unchanged.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds a deviceInfo object
        /// <param name="deviceInfo">DeviceInfo to add</param>
        /// </summary>
        public int Add(DeviceInfo deviceInfo)
        {
            // Goes through CollectionBase.Add: a local collection runs validation, OnInsert and
            // ListChanged. A remote proxy runs only validation and appends.
            return List.Add(deviceInfo);
        }

        /// <summary>
        /// Returns the index of a deviceInfo object in the list.
        /// <param name="deviceInfo">DeviceInfo to find</param>
        /// </summary>
        public int IndexOf(DeviceInfo deviceInfo)
        {
            return List.IndexOf(deviceInfo);
        }

		public bool Contains(DeviceInfo deviceInfo)
        {
            return List.Contains(deviceInfo);
        }

        /// <summary>
        /// Removes an instance of DeviceInfo from the list.
        /// </summary>
        /// <param name="deviceInfo">DeviceInfo to remove</param>
        public void Remove(DeviceInfo deviceInfo)
        {
            // In CollectionBase, Remove throws "not found" for an absent item and does nothing
            // when the collection is a remote proxy.
            List.Remove(deviceInfo);
        }

        /// <summary>
        /// Gets the element at the specified index.
        /// <param name="index">Index of the indexer</param>
        /// </summary>
        public DeviceInfo this[int index]
        {
            // The base indexer range-checks the index; the cast gives null for a non-DeviceInfo
            // element.
            get { return List[index] as DeviceInfo; }
        }

        public DeviceInfo FindByDeviceId(string deviceId)
        {
            if (Count == 0)
                return null;
            // The enumerator reads through the indexer when the collection is a remote proxy, so
            // cached remote elements are searched too.
            foreach (DeviceInfo o in this)
                if (o.DeviceId == deviceId)
                    return o;
            return null;
        }

        public DeviceInfoCollection FindByBatteryStatus(string batteryStatus)
        {
            if (Count == 0)
                return new DeviceInfoCollection();
            // Each match is added through Add, so the new collection's hooks run again for every
            // element.
            DeviceInfoCollection list = new DeviceInfoCollection();
            foreach (DeviceInfo o in this)
                if (o.BatteryStatus == batteryStatus)
                    list.Add(o);
            return list;
        }

        public DeviceInfoCollection FindByLastInfoTime(DateTime lastInfoTime)
        {
            if (Count == 0)
                return new DeviceInfoCollection();
            DeviceInfoCollection list = new DeviceInfoCollection();
            foreach (DeviceInfo o in this)
                if (o.LastInfoTime == lastInfoTime)
                    list.Add(o);
            return list;
        }

        public DeviceInfoCollection FindByUserId(string userId)
        {
            if (Count == 0)
                return new DeviceInfoCollection();
            DeviceInfoCollection list = new DeviceInfoCollection();
            foreach (DeviceInfo o in this)
                if (o.UserId == userId)
                    list.Add(o);
            return list;
        }

        public DeviceInfoCollection FindByWarehouseId(string warehouseId)
        {
            if (Count == 0)
                return new DeviceInfoCollection();
            DeviceInfoCollection list = new DeviceInfoCollection();
            foreach (DeviceInfo o in this)
                if (o.WarehouseId == warehouseId)
                    list.Add(o);
            return list;
        }

        public DeviceInfoCollection FindByDocumentId(string documentId)
        {
            if (Count == 0)
                return new DeviceInfoCollection();
            DeviceInfoCollection list = new DeviceInfoCollection();
            foreach (DeviceInfo o in this)
                if (o.DocumentId == documentId)
                    list.Add(o);
            return list;
        }

        public DeviceInfoCollection FindByCellId(string cellId)
        {
            if (Count == 0)
                return new DeviceInfoCollection();
            DeviceInfoCollection list = new DeviceInfoCollection();
            foreach (DeviceInfo o in this)
                if (o.CellId == cellId)
                    list.Add(o);
            return list;
        }

        public DeviceInfoCollection FindByDeviceName(string deviceName)
        {
            if (Count == 0)
                return new DeviceInfoCollection();
            DeviceInfoCollection list = new DeviceInfoCollection();
            // The getter returns the custom name when one is set, so searching "Scanner" matches a
            // device stored as "user_Scanner".
            foreach (DeviceInfo o in this)
                if (o.DeviceName == deviceName)
                    list.Add(o);
            return list;
        }

    }
}
