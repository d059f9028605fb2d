using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.Warehouse;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Коллекция объектов типа DeviceInfo
	/// </summary>
	[Serializable]
	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("DeviceInfo[]", LocalizedNameAttribute.LanguageCodes.Russian)]
    [LocalizedName("DeviceInfo[]", LocalizedNameAttribute.LanguageCodes.Neutral)]
	[ProgId("Alnotor.Warehouse.DeviceInfoCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DeviceInfoCollection : ThreadSafeCollection<DeviceInfo> , ISerializable
	{
		#region Methods
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public DeviceInfoCollection() { }
	
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="info">Контейнер объекта.</param>
		/// <param name="context">Информация о среде.</param>
		private DeviceInfoCollection(SerializationInfo info, StreamingContext context)
		{
			// The list is rebuilt from the "_items" array written by GetObjectData. The "_count"
			// value is read but does not affect the result.
			Array _items = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// The inner list is set by reflection on CollectionBase's private "list" field, so
			// this depends on that field keeping its name.
			System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField("list", BindingFlags.Instance | BindingFlags.NonPublic);
			fi.SetValue(this, new ArrayList(_items));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", this.Count);
		}

		/// <summary>
		/// Добавление объекта в коллекцию. 
		/// </summary>
		/// <param name="index">Индекс.</param>
		/// <param name="obj">Объект.</param>
		protected override void OnInsert(int index, DeviceInfo obj)
		{
			// The duplicate check runs after base.OnInsert. An id already in the list throws, and
			// a null DeviceId makes the message's ToString throw NullReferenceException instead.
			base.OnInsert (index, obj);

			if (this.FindByDeviceId(obj.DeviceId) != null)
				throw new ArgumentException("DeviceInfoCollection already contains element with DeviceId = " + obj.DeviceId.ToString() + ".");
		}
		
		/// <summary>
		/// Найти объекты по значению поля DeviceId.
		/// </summary>
		/// <param name="deviceId">Значение поля DeviceId.</param>
		/// <returns>Если объект найден, возвращает объект DeviceInfo, в противном случае возвращает null.</returns>
		public DeviceInfo FindByDeviceId(string deviceId)
		{
			if (this.Count == 0)
				return null;
			foreach(DeviceInfo item in this)
			{
				// Exact, case-sensitive match, and the first hit wins. A null argument finds an
				// item whose DeviceId is null.
				if (item.DeviceId == deviceId)
					return item;
			}
			return null;
		}

        /// <summary>
		/// Найти объекты по значению поля DeviceId, при это игнорируя контрольную сумму.
        /// Потому, что один и тот же терминал может быть интегрирован в разные системы.
		/// При этом, информация может идти как с 2 битами контрольной суммой в конце, так и без них (старые терминалы).
		/// </summary>
		/// <param name="deviceId">Значение поля DeviceId.</param>
        public DeviceInfoCollection FindByDeviceIdChecksumInsensitive(string deviceId)
		{
            // Returns a new collection even when there are no matches. It is built with Add, so
            // duplicate ids would trip the check in OnInsert.
            DeviceInfoCollection result = new DeviceInfoCollection();
            if (this.Count == 0)
                return result;

            // Both sides are cleaned, so "ABC" and "ABC" followed by checksum characters both
            // match items stored in either form.
            string cleanedId = Licensing.DeviceIdHelper.CleanDeviceId(deviceId);
            
            foreach (DeviceInfo item in this)
            {
                if (item.CleanedDeviceId == cleanedId)
                    result.Add(item);
            }

            return result;
		}
		
		/// <summary>
		/// Найти объекты по значению поля BatteryStatus.
		/// </summary>
		/// <param name="batteryStatus">Значение поля BatteryStatus.</param>
		/// <returns>Коллекция отобранных объектов DeviceInfoCollection.</returns>
		public DeviceInfoCollection FindByBatteryStatus(string batteryStatus)
		{
			// Every FindBy filter below uses exact == matching and returns an empty collection,
			// never null, when nothing matches.
			DeviceInfoCollection result = new DeviceInfoCollection();
			if (this.Count == 0)
				return result;
			foreach(DeviceInfo item in this)
			{
				if (item.BatteryStatus == batteryStatus)
					result.Add(item);
			}
			return result;
		}
		
		/// <summary>
		/// Найти объекты по значению поля LastInfoTime.
		/// </summary>
		/// <param name="lastInfoTime">Значение поля LastInfoTime.</param>
		/// <returns>Коллекция отобранных объектов DeviceInfoCollection.</returns>
		public DeviceInfoCollection FindByLastInfoTime(DateTime lastInfoTime)
		{
			DeviceInfoCollection result = new DeviceInfoCollection();
			if (this.Count == 0)
				return result;
			foreach(DeviceInfo item in this)
			{
				// DateTime equality compares ticks only, so a time read back with a different
				// precision will not match.
				if (item.LastInfoTime == lastInfoTime)
					result.Add(item);
			}
			return result;
		}
		
		/// <summary>
		/// Найти объекты по значению поля UserId.
		/// </summary>
		/// <param name="userId">Значение поля UserId.</param>
		/// <returns>Коллекция отобранных объектов DeviceInfoCollection.</returns>
		public DeviceInfoCollection FindByUserId(string userId)
		{
			DeviceInfoCollection result = new DeviceInfoCollection();
			if (this.Count == 0)
				return result;
			foreach(DeviceInfo item in this)
			{
				if (item.UserId == userId)
					result.Add(item);
			}
			return result;
		}
		
		/// <summary>
		/// Найти объекты по значению поля WarehouseId.
		/// </summary>
		/// <param name="warehouseId">Значение поля WarehouseId.</param>
		/// <returns>Коллекция отобранных объектов DeviceInfoCollection.</returns>
		public DeviceInfoCollection FindByWarehouseId(string warehouseId)
		{
			DeviceInfoCollection result = new DeviceInfoCollection();
			if (this.Count == 0)
				return result;
			foreach(DeviceInfo item in this)
			{
				if (item.WarehouseId == warehouseId)
					result.Add(item);
			}
			return result;
		}
		
		/// <summary>
		/// Найти объекты по значению поля DocumentId.
		/// </summary>
		/// <param name="documentId">Значение поля DocumentId.</param>
		/// <returns>Коллекция отобранных объектов DeviceInfoCollection.</returns>
		public DeviceInfoCollection FindByDocumentId(string documentId)
		{
			DeviceInfoCollection result = new DeviceInfoCollection();
			if (this.Count == 0)
				return result;
			foreach(DeviceInfo item in this)
			{
				if (item.DocumentId == documentId)
					result.Add(item);
			}
			return result;
		}
		
		/// <summary>
		/// Найти объекты по значению поля CellId.
		/// </summary>
		/// <param name="cellId">Значение поля CellId.</param>
		/// <returns>Коллекция отобранных объектов DeviceInfoCollection.</returns>
		public DeviceInfoCollection FindByCellId(string cellId)
		{
			DeviceInfoCollection result = new DeviceInfoCollection();
			if (this.Count == 0)
				return result;
			foreach(DeviceInfo item in this)
			{
				if (item.CellId == cellId)
					result.Add(item);
			}
			return result;
		}
		
		/// <summary>
		/// Найти объекты по значению поля DeviceName.
		/// </summary>
		/// <param name="deviceName">Значение поля DeviceName.</param>
		/// <returns>Коллекция отобранных объектов DeviceInfoCollection.</returns>
		public DeviceInfoCollection FindByDeviceName(string deviceName)
		{
			DeviceInfoCollection result = new DeviceInfoCollection();
			if (this.Count == 0)
				return result;
			foreach(DeviceInfo item in this)
			{
				if (item.DeviceName == deviceName)
					result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// Найти объекты по значению поля Pincode.
		/// </summary>
		/// <param name="pincode">Значение поля Pincode.</param>
		/// <returns>Коллекция отобранных объектов DeviceInfoCollection.</returns>
		public DeviceInfoCollection FindByPincode(string pincode)
		{
			DeviceInfoCollection result = new DeviceInfoCollection();
			if (this.Count == 0)
				return result;
			foreach(DeviceInfo item in this)
			{
				if (item.Pincode == pincode)
					result.Add(item);
			}
			return result;
		}
		#endregion
	}
}
