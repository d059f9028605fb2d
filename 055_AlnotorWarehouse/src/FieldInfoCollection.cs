/*
 * Holds FieldInfo entries without duplicate names and finds them case-insensitively by name, then
 * alias, then transliterated Uni. Each inserted field is linked back to the collection. The
 * collection records its owner (a document type, table or product), which FieldInfo.DisplayName
 * reads to build its translation key. Binary serialization stores the items as an array plus a
 * count, and deserialization rebuilds the inner CollectionBase list by reflection.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.Collections;
using Alnotor.Common.API;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Коллекция имен полей
    /// </summary>
	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("FieldInfo[]")]
	[ProgId("Alnotor.Warehouse.FieldInfoCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class FieldInfoCollection : ThreadSafeCollection<FieldInfo>, ISerializable
	{
		/// <summary>
		/// Adds every field of the other collection, in its order.
		/// </summary>
		public void AddCollection(FieldInfoCollection fields)
		{
			// A null source is ignored. A duplicate makes Add throw from OnInsert, and fields
			// added before it stay in the collection.
			if (fields == null)
				return;
			foreach (FieldInfo field in fields)
				this.Add(field);
		}

		public FieldInfoCollection()
		{
		}

		/// <summary>
		/// Owner object. The three typed properties below cast it, and each returns null when the
		/// owner is of another type.
		/// </summary>
		private object _parent;
		/// <summary>
		/// Используется при работе с документом.
		/// </summary>
		[XmlSerializable(XmlSerializationType.Simple), ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.FieldInfoCollectionForDocument)]
		internal DocumentType ParentDocument
		{
			get { return _parent as DocumentType; }
		}
		/// <summary>
		/// Используется при работе с таблицей.
		/// </summary>
		[XmlSerializable(XmlSerializationType.Simple), ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.FieldInfoCollectionForDocument)]
		internal DocumentTableInfo ParentTable
		{
			get { return _parent as DocumentTableInfo; }
		}
		/// <summary>
		/// Используется при работе с продуктом.
		/// </summary>
		[XmlSerializable(XmlSerializationType.Simple), ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.FieldInfoCollectionForDocument)]
		internal Product ParentProduct
		{
			get { return _parent as Product; }
		}


		/// <summary>
		/// The owner is set only when none is set yet or when clearing with null, so a later call
		/// with a different owner keeps the first one. Every contained field is then force-linked
		/// to this collection, even if it was linked elsewhere.
		/// </summary>
		internal void SetParent(object parent)
		{
			if (_parent == null || parent == null)
			{
				_parent = parent;
			}
			foreach (FieldInfo fieldInfo in this)
				fieldInfo.SetParentCollection(this, true);
		}

		/// <summary>
		/// Wraps the stored items in a new ArrayList and writes it into CollectionBase's private
		/// list field. The items are not passed through Add, so OnInsert's duplicate check and
		/// parent linking do not run.
		/// </summary>
		private FieldInfoCollection(SerializationInfo info, StreamingContext context)
		{
			var items = info.GetValue("_items", typeof(object)) as Array;
			var _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			var list = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
			list.SetValue(this, new ArrayList(items));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", this.Count);
		}

		/// <summary>
		/// Rejects a field whose name matches any existing field by name, alias or Uni, ignoring
		/// case. Otherwise it links the field to this collection if the field has no owning
		/// collection yet.
		/// </summary>
		protected override void OnInsert(int index, FieldInfo obj)
		{
			base.OnInsert(index, obj);
			if (FindByFieldName(obj.FieldName) != null)
				throw new ArgumentException("FieldInfoCollection already contains element with FieldName = " + obj.FieldName.ToString() + ".");
			obj.SetParentCollection(this);
		}

		/// <summary>
		/// Проверка на наличие поля с заданным именем
		/// </summary>
		/// <param name="fieldName">Имя</param>
		/// <returns></returns>
		public bool Contains(string fieldName)
		{
			return FindByFieldName(fieldName) != null;
		}


		/// <summary>
		/// Поиск по имени
		/// </summary>
		/// <param name="fieldName">Имя</param>
		/// <returns></returns>
		public FieldInfo this[string fieldName]
		{
			get
			{
				return FindByFieldName(fieldName);
			}
		}


		/// <summary>
		/// Поиск по имени
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public FieldInfo FindByFieldName(string fieldName)
		{
			// Makes three full passes: a FieldName match anywhere wins over an Alias match, which
			// wins over a Uni match. With field A aliased "qty" listed before field B named "Qty",
			// looking up "QTY" returns B.
			if (Count == 0) return null;
			foreach (FieldInfo fieldInfo in this)
				if (string.Equals(fieldInfo.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
					return fieldInfo;
			foreach (FieldInfo fieldInfo in this)
				if (string.Equals(fieldInfo.Alias, fieldName, StringComparison.OrdinalIgnoreCase))
					return fieldInfo;
			foreach (FieldInfo fieldInfo in this)
				if (string.Equals(fieldInfo.Uni, fieldName, StringComparison.OrdinalIgnoreCase))
					return fieldInfo;
			return null;
		}

		public FieldInfo FindByAlias(string alias)
		{
			if (Count == 0) return null;
			foreach (FieldInfo fieldInfo in this)
				if (string.Equals(fieldInfo.Alias, alias, StringComparison.OrdinalIgnoreCase))
					return fieldInfo;
			return null;
		}

		public FieldInfo FindByUni(string uni)
		{
			if (Count == 0) return null;
			foreach (FieldInfo fieldInfo in this)
				if (string.Equals(fieldInfo.Uni, uni, StringComparison.OrdinalIgnoreCase))
					return fieldInfo;
			return null;
		}

		/// <summary>
		/// Each element must be a FieldInfo, or the foreach cast throws InvalidCastException.
		/// Duplicates throw from OnInsert.
		/// </summary>
		public FieldInfoCollection(System.Collections.ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			foreach (FieldInfo field in collection)
				this.Add(field);
		}

		[ComVisible(false)]
		public string DirName
		{
			get;
			set;
		}
	}
}
