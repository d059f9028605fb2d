/*
 * Thread-safe list of ClassificatorType objects with unique Ids, filterable by the Exclusive flag
 * and searchable by Id. Its serialization and reflection-based rebuild match
 * ClassificatorCollection.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Reflection;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse 
{
    [
	LocalizedName("ClassificatorType[]", ""),
	EntityType(EntityTypeCode.Collection),
	ClassInterface(ClassInterfaceType.AutoDual),
	ProgId("Alnotor.Warehouse.ClassificatorTypeCollection")
	]
	public class ClassificatorTypeCollection : 
		ThreadSafeCollection<ClassificatorType>,
		ISerializable
	{
		public ClassificatorTypeCollection()
		{
		}
		
		
		private ClassificatorTypeCollection(SerializationInfo info, StreamingContext context)
		{
			Array _1_items = info.GetValue("_items", typeof(object)) as Array;
			int _0_count = (int)Convertion.Convert( info.GetValue("_count", typeof(string)), typeof(int) );
			// Sets CollectionBase's private list directly, so deserialized items skip the
			// duplicate-Id check in OnInsert.
			System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
			fi.SetValue(this, new ArrayList(_1_items));
		}
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", ToArray());
			info.AddValue("_count", this.Count);
		}

		protected override void OnInsert(int index, ClassificatorType obj)
		{
			base.OnInsert(index, obj);
			// Inserting an item with an Id that is already present throws ArgumentException.
			if(FindById(obj.Id) != null) throw new ArgumentException("ClassificatorTypeCollection already contains element with Id = " + obj.Id.ToString() + ".");
		}

		/// <summary>
		/// Returns a fresh collection. For example, FindByExclusive(true) over three types, one of
		/// them exclusive, yields a collection of one.
		/// </summary>
		public ClassificatorTypeCollection FindByExclusive(bool exclusive)
		{
			if(this.Count == 0) return new ClassificatorTypeCollection();
			ClassificatorTypeCollection ret = new ClassificatorTypeCollection();
			foreach(ClassificatorType item in this)
				if(item.Exclusive == exclusive)
					ret.Add(item);
			return ret;
		}

		/// <summary>
		/// Returns the first type with an equal Id, or null.
		/// </summary>
		public ClassificatorType FindById(string id)
		{
			if(this.Count == 0)
				return null;
			
			foreach(ClassificatorType item in this)
				if(item.Id == id)
					return item;
			
			return null;
		}

	}
}
