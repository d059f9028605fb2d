using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Reflection;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	[ProgId("Alnotor.Warehouse.QuantityPolicyCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("QuantityPolicy[]")]
	public class QuantityPolicyCollection : ThreadSafeCollection<QuantityPolicy>, ISerializable
	{
		public QuantityPolicyCollection()
		{
		}

		/// <summary>
		/// Items go straight into the inner CollectionBase list through reflection; the stored
		/// count is not used.
		/// </summary>
		private QuantityPolicyCollection(SerializationInfo info, StreamingContext context)
		{
			Array items = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// Fill list
			System.Reflection.FieldInfo fieldInfo = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
			fieldInfo.SetValue(this, new ArrayList(items));
		}

		/// <summary>
		/// Writes the items and their count under the names the constructor reads.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", Count);
		}

		/// <summary>
		/// The policy with this Id, or null (joined from 115's copy: the synchronizer's converters look a product's policy
		/// up by the Id its file names).
		/// </summary>
		public QuantityPolicy FindById(string id)
		{
			foreach (QuantityPolicy policy in this)
				if (policy.Id == id)
					return policy;
			return null;
		}

		/// <summary>
		/// Вернуть коллекцию item'ов с указанным признаком multiline.
		/// </summary>
		public QuantityPolicyCollection FindByMultiline(bool multiline)
		{
			if (Count == 0)
				return new QuantityPolicyCollection();

			QuantityPolicyCollection result = new QuantityPolicyCollection();
			foreach (QuantityPolicy item in this)
			{
				if (item.Multiline == multiline)
					result.Add(item);
			}
			return result;
		}
	}
}
