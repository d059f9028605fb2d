/*
 * Thread-safe, COM-visible list of QuantityItem records with custom serialization and filters by
 * packing or quantity. GetObjectData stores the items as an array under _items and the count under
 * _count. The serialization constructor puts the array back by overwriting the list field that
 * CollectionBase keeps.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Reflection;
using Alnotor.DataCollection;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	[ProgId("Alnotor.Warehouse.QuantityItemCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("QuantityItem[]")]
	public class QuantityItemCollection : ThreadSafeCollection<QuantityItem>, ISerializable
	{
		public QuantityItemCollection()
		{
		}

		private QuantityItemCollection(SerializationInfo info, StreamingContext context)
		{
			// Items are restored by reflection into the non-public field named list on
			// CollectionBase, so this type must inherit that field; the restored order is that of
			// the stored array.
			Array items = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// Fill list
			System.Reflection.FieldInfo fieldInfo = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
			// ArrayList(items) throws if "_items" was missing or not an array.
			fieldInfo.SetValue(this, new ArrayList(items));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", Count);
		}

		/// <summary>
		/// Вернуть коллекцию item'ов с указанной упаковкой.
		/// </summary>
		public QuantityItemCollection FindByPacking(Packing packing)
		{
			if (Count == 0)
				return new QuantityItemCollection();

			// The result is a new collection holding the same item objects, not copies, so editing
			// a found item also edits it in this collection.
			QuantityItemCollection result = new QuantityItemCollection();
			foreach (QuantityItem item in this)
			{
				if (item.Packing == packing)
					result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// Вернуть коллекцию item'ов с указанным количеством.
		/// </summary>
		public QuantityItemCollection FindByQuantity(decimal quantity)
		{
			if (Count == 0)
				return new QuantityItemCollection();

			QuantityItemCollection result = new QuantityItemCollection();
			foreach (QuantityItem item in this)
			{
				// Matches use decimal equality, so items with 2.0 and 2.00 both match a requested
				// 2.
				if (item.Quantity == quantity)
					result.Add(item);
			}
			return result;
		}
	}
}
