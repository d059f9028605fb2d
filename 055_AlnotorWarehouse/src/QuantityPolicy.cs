/*
 * Describes a quantity-accounting policy: an Id, a multiline flag and an ordered list of packing
 * ids. The serialization constructor and GetObjectData use the names multiline, id and packingIds,
 * and the constructor skips any entry that is missing. Equals compares the flag and the packing
 * ids but not Id.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	[Guid("0d252e6f-66c3-4aaf-9f69-55954d8fa7d4")]
	[ProgId("Alnotor.Warehouse.QuantityPolicy")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityType(EntityTypeCode.Record)]
	[EntityBind("Alnotor.Warehouse.QuantityPolicy")]
	[Summary("Политика управления учетом товара", "")]
	[LocalizedName("QuantityPolicy")]
	public class QuantityPolicy : ISerializable
	{
		public QuantityPolicy()
		{
		}

		private QuantityPolicy(SerializationInfo info, StreamingContext context)
		{
			Hashtable hashtable = new Hashtable();
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				hashtable.Add(entry.Name, entry.Value);
			}
			if (hashtable.Contains("multiline"))
				multiline = (bool)Convertion.Convert(hashtable["multiline"], typeof(bool));
			if (hashtable.Contains("id"))
				id = Convertion.Convert(hashtable["id"], typeof(string)) as string;
			// packingIds is already created by its field initializer, which runs before this
			// constructor body, so ids can be appended directly; a value that is not a string
			// array is ignored.
			if (hashtable.Contains("packingIds"))
			{
				string[] ids = hashtable["packingIds"] as string[];
				if (ids != null)
					foreach (string packingId in ids)
						packingIds.Add(packingId);
			}
		}
		bool multiline;
		[LocalizedName("Multiline")]
		[Summary("Признак того, что добавление записей в документ(CurrentItems) будет производиться для каждого типа упаковки отдельно.", "")]
		public bool Multiline
		{
			get
			{
				return multiline;
			}
			set
			{
				if (multiline != value)
				{
					multiline = value;
					OnMultilineChanged();
				}
			}
		}
		protected virtual void OnMultilineChanged()
		{
		}

		string id;
		[Primary]
		public string Id
		{
			get
			{
				return id;
			}
			// Unlike Multiline, changing Id raises no change hook.
			set
			{
				if (id != value)
				{
					id = value;
				}
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes multiline, id and the packing ids as a string array.
			info.AddValue("multiline", multiline);
			info.AddValue("id", id);
			string[] ids = new string[packingIds.Count];
			for (int index = 0; index < packingIds.Count; index++)
				ids[index] = packingIds[index];
			info.AddValue("packingIds", ids);
		}

		StringCollection packingIds = new StringCollection();
		/// <summary>
		/// Only a getter is offered: callers edit the same list in place, and the serialized copy
		/// is taken from it at write time.
		/// </summary>
		public StringCollection PackingIds
		{
			get
			{
				return packingIds;
			}
		}

		public override bool Equals(object obj)
		{
			QuantityPolicy right = obj as QuantityPolicy;
			if (right == null)
				return false;

			if (multiline != right.multiline)
				return false;
			// The comparison is order-sensitive: ids [a, b] and [b, a] make two policies unequal
			// even when the flag matches.
			if (packingIds.Count != right.packingIds.Count)
				return false;
			for (int index = 0; index < packingIds.Count; index++)
			{
				if (packingIds[index] != right.packingIds[index])
					return false;
			}
			return true;
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
