/*
 * Holds pallets on top of ThreadSafeCollection and checks barcodes on insert. It serializes itself
 * as an "_items" array plus a "_count" value, and the private constructor writes that array back
 * into CollectionBase's private list by reflection.
 */
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	using System;
	using System.Collections;

	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("Pallet[]", "")]
	[ProgId("Alnotor.Warehouse.PalletCollection")]
	[ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class PalletCollection : ThreadSafeCollection<Pallet>, System.Runtime.Serialization.ISerializable
	{
		public PalletCollection()
		{
		}

		/// <summary>
		/// Rebuilds the collection by reflection, putting a new ArrayList of the stored items into
		/// CollectionBase's private "list" field. If "_items" is not an Array, the as cast gives
		/// null and the ArrayList constructor throws ArgumentNullException.
		/// </summary>
		private PalletCollection(System.Runtime.Serialization.SerializationInfo info,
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
		/// The base hook runs first. If FindByBarcode then finds a pallet with the new pallet's
		/// barcode, the insert throws ArgumentException.
		/// </summary>
		protected override void OnInsert(int index, Pallet obj)
		{
			base.OnInsert(index, obj);
			if (this.FindByBarcode(obj.Barcode) != null)
			{
				throw new ArgumentException("PalletCollection already contains element with Barcode = " + obj.Barcode.ToString() + ".");
			}
		}

		/// <summary>
		/// Linear scan with case-sensitive string equality. Returns the first match, or null when
		/// the collection is empty or nothing matches.
		/// </summary>
		public Pallet FindByBarcode(string barcode)
		{
			if (this.Count == 0)
			{
				return null;
			}
			foreach (Pallet item in this)
			{
				if (item.Barcode == barcode)
					return item;
			}
			return null;
		}
	}
}
