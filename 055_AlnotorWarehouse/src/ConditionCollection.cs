/*
 * Thread-safe collection of Condition items that serializes as an _items array plus a _count
 * entry, the same layout the classifier usage collection uses.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.Serialization;
using System.Reflection;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;



namespace Alnotor.Warehouse
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.ConditionCollection")]
	
	
	[EntityType(EntityTypeCode.XmlCollection)]
	[LocalizedName("Condition[]", "")]
	public class ConditionCollection : ThreadSafeCollection<Condition>, ISerializable
	{

		// Svalka methods
		
		public ConditionCollection()
		{
		}

		
		
		private ConditionCollection(SerializationInfo info, StreamingContext context)
			
		{
			Array _items = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			// Reflection writes a new ArrayList of the deserialized items into CollectionBase's
			// private list field, replacing its storage in one step; a null _items makes the
			// ArrayList constructor throw.
			System.Reflection.FieldInfo _field = typeof(CollectionBase).GetField("list", BindingFlags.Instance | BindingFlags.NonPublic);
			_field.SetValue(this, new ArrayList(_items));
		}

		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", ToArray());
			info.AddValue("_count", Count);
		}
	}
}
