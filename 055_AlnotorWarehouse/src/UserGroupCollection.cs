using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using Alnotor.DataCollection;
using Alnotor.Collections;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Коллекция пользовательских групп.
	/// </summary>
	[ProgId("Alnotor.Warehouse.UserGroupCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityType(EntityTypeCode.Collection)]
	public class UserGroupCollection : ThreadSafeCollection<UserGroup>, ISerializable
	{
		private bool needValidation = true;

		/// <summary>
		/// Инициализирует новый экземпляр класса 
		/// <see cref="Alnotor.Warehouse.UserGroupCollection"/>.
		/// </summary>
		public UserGroupCollection()
		{
		}
		/// <summary>
		/// Passing false turns off the duplicate-Id check, so a result set can hold groups that
		/// share an Id.
		/// </summary>
		internal UserGroupCollection(bool needValidate)
		{
			needValidation = needValidate;
		}

		private UserGroupCollection(SerializationInfo info, StreamingContext context)
		{
			Array items = info.GetValue("_items", typeof(object)) as Array;
			// The count is read but not used; the item array alone defines the contents.
			int cnt = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// Replaces the private list inside CollectionBase by reflection, because this
			// constructor runs without the normal insert path and therefore without OnInsert
			// validation.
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
		protected override void OnInsert(int index, UserGroup obj)
		{
			// The base insert runs before the duplicate check, so the exception is raised after
			// the base handler has already seen the item.
			base.OnInsert(index, obj);
			// obj.Id must be non-null here when a duplicate exists, otherwise the message build
			// throws instead of the ArgumentException.
			if (needValidation && FindById(obj.Id) != null)
				throw new ArgumentException(
					"UserGroupCollection already contains element with Id = " + obj.Id.ToString() + ".");
		}

		/// <summary>
		/// Возвращят элемент коллекции по имени.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public UserGroup FindByName(string name)
		{
			if (Count == 0) return null;

			foreach (UserGroup obj in this)
				if (obj.Name == name)
					return obj;

			return null;
		}

		/// <summary>
		/// Возвращят элемент коллекции по уникальному идентификатору.
		/// </summary>
		/// <param name="id">Значение <see cref="Alnotor.Warehouse.UserGroup.Id"/>
		/// объекта <see cref="Alnotor.Warehouse.UserGroup"/>, который будет возвращен.</param>
		/// <returns>Элемент коллекции, значение <see cref="Alnotor.Warehouse.UserGroup.Id"/> которого
		/// равно <paramref name="id"/>.
		/// Если элемент не найден, то возвращено значение <b>null</b>.</returns>
		public UserGroup FindById(string id)
		{
			foreach (UserGroup obj in this)
				if (obj.Id == id)
					return obj;

			return null;
		}

		/// <summary>
		/// Поиск групп пользователей по флагу пакетного режима.
		/// </summary>
		/// <param name="batchMode">Флаг пакетного режима.</param>
		/// <returns>Коллекция групп пользователей.</returns>
		public UserGroupCollection FindByBatchMode(bool batchMode)
		{
			// Both result paths return an empty-safe collection; only the non-empty path disables
			// validation so groups with equal Ids are all kept.
			if (Count == 0) return new UserGroupCollection();

			UserGroupCollection result = new UserGroupCollection(false);
			foreach (UserGroup obj in this)
				if (obj.BatchMode == batchMode)
					result.Add(obj);

			return result;
		}

		/// <summary>
		/// Поиск групп пользователей по признаку использования номенклатурного справочника.
		/// </summary>
		/// <param name="serverSideInventory">Признак использования номенклатурного справочника.</param>
		/// <returns>Коллекция групп пользователей.</returns>
		public UserGroupCollection FindByServerSideInventory(bool serverSideInventory)
		{
			// Same pattern as FindByBatchMode: validation is off for the filtered result so it
			// never rejects items already accepted by this collection.
			if (Count == 0) return new UserGroupCollection();

			UserGroupCollection result = new UserGroupCollection(false);
			foreach (UserGroup obj in this)
				if (obj.ServerSideInventory == serverSideInventory)
					result.Add(obj);

			return result;
		}


	}
}
