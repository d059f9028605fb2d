/*
 * Keeps printers unique by Id on insert and looks them up by id, connection string or name. It
 * serializes itself as an "_items" array with a "_count" value, and the private constructor writes
 * the array into CollectionBase's private list by reflection.
 */
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	using System;
	using System.Collections;

	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("Printer[]", "")]
	[ProgId("Alnotor.Warehouse.PrinterCollection")]
	[ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class PrinterCollection : ThreadSafeCollection<Printer>, System.Runtime.Serialization.ISerializable
	{
		public PrinterCollection()
		{
		}

		private PrinterCollection(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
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
		/// The base hook runs first. If FindById then finds a printer with the new printer's Id,
		/// the insert throws ArgumentException.
		/// </summary>
		protected override void OnInsert(int index, Printer obj)
		{
			base.OnInsert(index, obj);
			if (this.FindById(obj.Id) != null)
			{
				throw new ArgumentException("PrinterCollection already contains element with Id = " + obj.Id.ToString() + ".");
			}
		}

		/// <summary>
		/// Returns the first printer whose Id equals the argument by case-sensitive comparison. A
		/// null id matches a printer whose Id is null.
		/// </summary>
		public Printer FindById(string id)
		{
			if (this.Count == 0)
			{
				return null;
			}
			foreach (Printer item in this)
			{
				if (item.Id == id)
					return item;
			}
			return null;
		}

		/// <summary>
		/// Returns a new collection, never null, which is empty when this one is empty or nothing
		/// matches. For example, connection strings "A", "B", "A" searched for "A" give two
		/// printers.
		/// </summary>
		public PrinterCollection FindByConnectionString(string connectionString)
		{
			PrinterCollection coll = new PrinterCollection();
			if (this.Count == 0)
			{
				return coll;
			}
			foreach (Printer item in this)
			{
				if (item.ConnectionString == connectionString)
				{
					coll.Add(item);
				}
			}
			return coll;
		}

		/// <summary>
		/// Same filtering as FindByConnectionString, applied to PrinterName.
		/// </summary>
		public PrinterCollection FindByPrinterName(string printerName)
		{
			PrinterCollection coll = new PrinterCollection();
			if (this.Count == 0)
			{
				return coll;
			}
			foreach (Printer item in this)
			{
				if (item.PrinterName == printerName)
				{
					coll.Add(item);
				}
			}
			return coll;
		}
	}
}
