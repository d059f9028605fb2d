using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using Alnotor.Collections;
using Alnotor.Common.API;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Коллекция складов.
	/// </summary>
	[ProgId("Alnotor.Warehouse.WarehouseCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("Warehouse[]", "")]
	[LocalizedName("Warehouse[]", "ru-RU")]
	public class WarehouseCollection : ThreadSafeCollection<Warehouse>, ISerializable
	{
		private bool needValidation = true;
		private string version="";

		public string Version
		{
			get { return version; }
			set { version = value; }
		}
        

		/// <summary>
		/// Инициализирует новый экземпляр класса 
		/// <see cref="Alnotor.Warehouse.WarehouseCollection"/>.
		/// </summary>
		public WarehouseCollection()
		{
		}
		/// <summary>
		/// Passing false turns off the duplicate-Id check; FindByName uses this because warehouses
		/// may share a name and its results need no Id uniqueness.
		/// </summary>
		internal WarehouseCollection(bool needValidate)
		{
			needValidation = needValidate;
		}

		private WarehouseCollection(SerializationInfo info, StreamingContext context)
		{
			Array items = info.GetValue("_items", typeof(object)) as Array;
			// The count is read but not used; the item array alone defines the contents.
			int cnt = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// Sets the private list of CollectionBase by reflection, so deserialized items bypass
			// OnInsert and its duplicate-Id check.
			System.Reflection.FieldInfo arrayListField = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
			arrayListField.SetValue(this, new ArrayList(items));
		}

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", ToArray());
			info.AddValue("_count", Count);
		}

		#endregion

		/// <summary>
		/// Вызывает валидацию элемента перед вставкой в коллекцию.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="obj"></param>
		protected override void OnInsert(int index, Warehouse obj)
		{
			base.OnInsert(index, obj);
			// obj.Id must be non-null here when a duplicate exists, otherwise building the message
			// throws instead of the ArgumentException.
			if (needValidation &&
				FindById(obj.Id) != null)
				throw new ArgumentException(
					"WarehouseCollection already contains element with Id = " + obj.Id.ToString() + ".");
		}

		/// <summary>
		/// Возвращят элемент коллекции по уникальному идентификатору.
		/// </summary>
		/// <param name="id">Значение <see cref="Alnotor.Warehouse.Warehouse.Id"/>
		/// объекта <see cref="Alnotor.Warehouse.Warehouse"/>, который будет возвращен.</param>
		/// <returns>Элемент коллекции, значение <see cref="Alnotor.Warehouse.Warehouse.Id"/> которого
		/// равно <paramref name="id"/>.
		/// Если элемент не найден, то возвращено значение <b>null</b>.</returns>
		public Warehouse FindById(string id)
		{
			if (Count == 0) return null;

			foreach (Warehouse warehouse in this)
				if (warehouse.Id == id)
					return warehouse;

			return null;
		}

		/// <summary>
		/// With exactly one warehouse that one is returned whatever the id; otherwise only an exact
		/// id match, or null.
		/// </summary>
		public Warehouse FindWarehouseByIdOrDefault(string warehouseId)
		{
			if (this.Count == 1)
				return this[0];
			return this.FindById(warehouseId);
		}

		/// <summary>
		/// Возвращят элементы коллекции по имени.
		/// </summary>
		/// <param name="name">Имя <see cref="Alnotor.Warehouse.Warehouse"/>, которые будут возвращены.</param>
		/// <returns>Коллекция элементов, значение <see cref="Alnotor.Warehouse.Warehouse.Name"/> которых
		/// равно <paramref name="name"/>.</returns>
		public WarehouseCollection FindByName(string name)
		{
			if (Count == 0) return new WarehouseCollection();

			WarehouseCollection result = new WarehouseCollection(false);
			foreach (Warehouse warehouse in this)
				if (warehouse.Name == name)
					result.Add(warehouse);

			return result;
		}

		/// <summary>
		/// Returns the first warehouse with a matching StorageId; later ones with the same value
		/// are not reachable through this method.
		/// </summary>
		public Warehouse FindByStorageId(string storageId)
		{
			if (Count == 0) return null;

			foreach (Warehouse warehouse in this)
				if (warehouse.StorageId == storageId)
					return warehouse;

			return null;
		}
	}
}
