/*
 * Holds printer mappings and filters them by warehouse id, label name, document type name, printer
 * id or user name, each filter returning a fresh collection of the matches. Unlike the pallet and
 * printer collections, it has no OnInsert override, so it adds no uniqueness rule. Serialization
 * stores an "_items" array and a "_count" value, and the array is written back into
 * CollectionBase's private list by reflection.
 */
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	using System;
	using System.Collections;

	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("PrinterMapping[]", "")]
	[ProgId("Alnotor.Warehouse.PrinterMappingCollection")]
	[ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class PrinterMappingCollection : ThreadSafeCollection<PrinterMapping>, System.Runtime.Serialization.ISerializable
	{
		public PrinterMappingCollection()
		{
		}

		private PrinterMappingCollection(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			// If the stored value is not an Array, the as cast yields null and the ArrayList
			// constructor throws ArgumentNullException.
			Array items = info.GetValue("_items", typeof (object)) as Array;
			int count = (int) Alnotor.DataCollection.Convertion.Convert(
				info.GetValue("_count", typeof (string)), typeof (int));
			System.Reflection.FieldInfo field =
				typeof (System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			field.SetValue(this, new ArrayList(items));
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", this.Count);
		}

		/// <summary>
		/// An empty collection returns a new empty collection, never null. Otherwise each mapping
		/// whose WarehouseId equals the argument by case-sensitive comparison is added, and a null
		/// argument selects mappings whose WarehouseId is null.
		/// </summary>
		public PrinterMappingCollection FindByWarehouseId(string warehouseId)
		{
			if (this.Count == 0)
			{
				return new PrinterMappingCollection();
			}
			PrinterMappingCollection coll = new PrinterMappingCollection();
			foreach (PrinterMapping item in this)
			{
				if (item.WarehouseId == warehouseId)
				{
					coll.Add(item);
				}
			}
			return coll;
		}

        /// <summary>
        /// LabelName starts as an empty string and is not serialized, so FindByLabelName("")
        /// returns every mapping whose label was never set, including deserialized mappings that
        /// have not been given one since.
        /// </summary>
        public PrinterMappingCollection FindByLabelName(string labelName)
        {
            if (this.Count == 0)
            {
                return new PrinterMappingCollection();
            }
            PrinterMappingCollection coll = new PrinterMappingCollection();
            foreach (PrinterMapping item in this)
            {
                if (item.LabelName == labelName)
                {
                    coll.Add(item);
                }
            }
            return coll;
        }

		/// <summary>
		/// Same filtering as FindByWarehouseId, applied to DocumentTypeName.
		/// </summary>
		public PrinterMappingCollection FindByDocumentTypeName(string documentTypeName)
		{
			if (this.Count == 0)
			{
				return new PrinterMappingCollection();
			}
			PrinterMappingCollection coll = new PrinterMappingCollection();
			foreach (PrinterMapping item in this)
			{
				if (item.DocumentTypeName == documentTypeName)
				{
					coll.Add(item);
				}
			}
			return coll;
		}

		/// <summary>
		/// Same filtering, applied to PrinterId. A mapping can therefore be matched to a printer
		/// from PrinterCollection through FindById.
		/// </summary>
		public PrinterMappingCollection FindByPrinterId(string printerId)
		{
			if (this.Count == 0)
			{
				return new PrinterMappingCollection();
			}
			PrinterMappingCollection coll = new PrinterMappingCollection();
			foreach (PrinterMapping item in this)
			{
				if (item.PrinterId == printerId)
				{
					coll.Add(item);
				}
			}
			return coll;
		}

		public PrinterMappingCollection FindByUserName(string userName)
		{
			if (this.Count == 0)
			{
				return new PrinterMappingCollection();
			}
			PrinterMappingCollection coll = new PrinterMappingCollection();
			foreach (PrinterMapping item in this)
			{
				if (item.UserName == userName)
				{
					coll.Add(item);
				}
			}
			return coll;
		}
	}
}
