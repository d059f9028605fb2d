using System;
using System.Reflection;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using Alnotor.DataCollection;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	[ProgId("Alnotor.Warehouse.CellCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EntityType(EntityTypeCode.Collection)]
	public class CellCollection : ThreadSafeCollection<Cell>, ISerializable
	{
		public CellCollection()
		{
		}

		private CellCollection(SerializationInfo info, StreamingContext context)
		{
			Array arr = info.GetValue("_items", typeof(object)) as Array;
			int cnt = (int)Alnotor.DataCollection.Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// Initializing collection's item list fields
			System.Reflection.FieldInfo fieldInfo = typeof(CollectionBase).GetField("list",
				BindingFlags.Instance |
				BindingFlags.NonPublic);

			// Same reflection restore as CashRegisterCollection: this needs CollectionBase's
			// private "list" field.
			fieldInfo.SetValue(this, new ArrayList(arr));
		}

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", this.Count);
		}

		#endregion

        /// <summary>
        /// Rejects a second cell with a barcode already in the collection. A null barcode also
        /// matches another null barcode.
        /// </summary>
        protected override void OnInsert(int index, Cell obj)
        {									   
            base.OnInsert(index, obj);			   

            if (FindByBarcode(obj.Barcode) != null)
    	        throw new ArgumentException("CellCollection already contains element with Barcode = " + obj.Barcode + ".");
        }

		/// <summary>
		/// Find Cell by key attribute
		/// </summary>
		/// <returns>Cell object or null</returns>
		public Cell FindByBarcode(string barcode)
		{
			if (this.Count == 0) return null;
		
			foreach (Cell obj in this)
			{
				if (obj.Barcode == barcode)
					return obj;
			}
			return null;
		}

		/// <summary>
		/// Finds ячейки склада by Name attribute
		/// </summary>
		/// <param name="name">Наименование ячейки склада для поиска</param>
		/// <returns>Collection of finded entities</returns>
		public CellCollection FindByName(string name)
		{
			if (this.Count == 0)
				return new CellCollection();

			CellCollection found = new CellCollection();

			foreach (Cell item in this)
			{
				// Name matching ignores case through an ordinal comparison. Description matching
				// below is exact and case-sensitive.
				if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
					found.Add(item);
			}
			return found;
		}

		/// <summary>
		/// Finds ячейки склада by Description attribute
		/// </summary>
		/// <param name="description">Описание ячейки склада для поиска</param>
		/// <returns>Collection of finded entities</returns>
		public CellCollection FindByDescription(string description)
		{
			// Always returns a new collection, empty when nothing matches, never null.
			if (this.Count == 0)
				return new CellCollection();

			CellCollection found = new CellCollection();

			foreach (Cell item in this)
			{
				if (item.Description == description)
					found.Add(item);
			}
			return found;
		}
    }
}
