/*
 * Thread-safe collection of classifier usages with ISerializable support and linear filters by
 * object id or classifier id. Serialization stores the item array and the count; deserialization
 * puts the array back as the base list.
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
	[ProgId("Alnotor.Warehouse.ClassificatorUsingCollection")]
	
	
	[EntityType(EntityTypeCode.XmlCollection)]
	[LocalizedName("ClassificatorUsing[]", "")]
	public class ClassificatorUsingCollection : ThreadSafeCollection<ClassificatorUsing>, ISerializable
	{

		// Svalka methods
		
		public ClassificatorUsingCollection()
		{
		}

		
		
		private ClassificatorUsingCollection(SerializationInfo info, StreamingContext context)
			
		{
			Array _items = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			// Writes a fresh ArrayList of the items straight into CollectionBase's private field
			// named list, so the items arrive without going through Add. This depends on that
			// field keeping its name, and a null _items makes the ArrayList constructor throw.
			System.Reflection.FieldInfo _field = typeof(CollectionBase).GetField("list", BindingFlags.Instance | BindingFlags.NonPublic);
			_field.SetValue(this, new ArrayList(_items));
		}

		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", ToArray());
			info.AddValue("_count", Count);
		}
		
		public ClassificatorUsingCollection FindByObjectId(string objectId)
		{
			// Return an empty collection when the
			// collection doesn't have any elements
			if (Count == 0)
			{
				return new ClassificatorUsingCollection();
			}
			ClassificatorUsingCollection _result = new ClassificatorUsingCollection();
			foreach (ClassificatorUsing _current in this)
			{
				// Plain == on strings, so a null objectId matches every usage whose ObjectId is
				// null; the result is always a new collection, empty when nothing matches, and
				// never null.
				if (_current.ObjectId == objectId)
				{
					_result.Add(_current);
				}
			}
			return _result;
		}
		
		public ClassificatorUsingCollection FindByClassificatorId(string classificatorId)
		{
			// Return an empty collection when the
			// collection doesn't have any elements
			if (Count == 0)
			{
				return new ClassificatorUsingCollection();
			}
			ClassificatorUsingCollection _result = new ClassificatorUsingCollection();
			foreach (ClassificatorUsing _current in this)
			{
				if (_current.ClassificatorId == classificatorId)
				{
					_result.Add(_current);
				}
			}
			return _result;
		}
	}
}
