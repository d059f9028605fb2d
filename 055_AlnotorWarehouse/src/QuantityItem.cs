/*
 * Pairs a packing with a decimal quantity as a serializable record. Each setter fires its
 * overridable change hook only when the new value differs from the stored one. The serialization
 * constructor reads back the names GetObjectData writes and skips any that are absent.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	[Guid("f3bcc8b6-91ce-4d72-83cc-1d56aa709fb1")]
	[ProgId("Alnotor.Warehouse.QuantityItem")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityType(EntityTypeCode.Record)]
	[EntityBind("Alnotor.Warehouse.QuantityItem")]
	[LocalizedName("QuantityItem")]
	public class QuantityItem : ISerializable
	{
		public QuantityItem()
		{
		}

		private QuantityItem(SerializationInfo info, StreamingContext context)
		{
			// Entries are copied into a Hashtable first so that a missing name is simply skipped;
			// SerializationInfo.GetValue would throw for it.
			Hashtable hashtable = new Hashtable();
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				hashtable.Add(entry.Name, entry.Value);
			}
			if (hashtable.Contains("packing"))
				packing = Convertion.Convert(hashtable["packing"], typeof(Packing)) as Packing;
			if (hashtable.Contains("quantity"))
				quantity = (decimal)Convertion.Convert(hashtable["quantity"], typeof(decimal));
		}
		Packing packing;
		[LocalizedName("Packing")]
		public Packing Packing
		{
			get
			{
				return packing;
			}
			set
			{
				if (packing != value)
				{
					packing = value;
					OnPackingChanged();
				}
			}
		}
		protected virtual void OnPackingChanged()
		{
		}

		decimal quantity;
		[LocalizedName("Quantity")]
		public decimal Quantity
		{
			get
			{
				return quantity;
			}
			set
			{
				// Decimal comparison ignores scale: with quantity 1.0, setting 1.00 counts as
				// equal, so neither the stored scale nor the hook changes.
				if (quantity != value)
				{
					quantity = value;
					OnQuantityChanged();
				}
			}
		}
		protected virtual void OnQuantityChanged()
		{
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("packing", packing);
			info.AddValue("quantity", quantity);
		}
	}
}
