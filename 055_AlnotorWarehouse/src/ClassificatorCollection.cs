/*
 * Thread-safe list of Classificator objects that rejects an item whose Id is already present, with
 * a linear search by each field. It serializes as an item array plus a count, and it rebuilds
 * itself by placing the array into CollectionBase's private list field through reflection.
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
	LocalizedName("Classificator[]", ""),
	EntityType(EntityTypeCode.Collection),
	ClassInterface(ClassInterfaceType.AutoDual),
	ProgId("Alnotor.Warehouse.ClassificatorCollection")
	]
	public class ClassificatorCollection : 
		ThreadSafeCollection<Classificator>,
		ISerializable
	{
		public ClassificatorCollection()
		{
		}
		
		
		private ClassificatorCollection(SerializationInfo info, StreamingContext context)
		{
			// Read back as the plain Array that GetObjectData wrote.
			Array _1_items = info.GetValue("_items", typeof(object)) as Array;
			int _0_count = (int)Convertion.Convert( info.GetValue("_count", typeof(string)), typeof(int) );
			// Replaces the inner storage directly and bypasses OnInsert, so the Id check does not
			// run on deserialized items.
			System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
			fi.SetValue(this, new ArrayList(_1_items));
		}
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", ToArray());
			info.AddValue("_count", this.Count);
		}

		protected override void OnInsert(int index, Classificator obj)
		{
			base.OnInsert(index, obj);
			// Inserting an item whose Id matches an existing one throws ArgumentException.
			if(FindById(obj.Id) != null) throw new ArgumentException("ClassificatorCollection already contains element with Id = " + obj.Id.ToString() + ".");
		}

		/// <summary>
		/// Returns a new collection, empty when nothing matches. The string comparison is ordinal
		/// and case-sensitive.
		/// </summary>
		public ClassificatorCollection FindByName(string name)
		{
			ClassificatorCollection ret = new ClassificatorCollection();
			if(this.Count == 0)
				return ret;
			
			foreach(Classificator item in this)
				if(item.Name == name)
					ret.Add(item);
			
			return ret;
		}

		public ClassificatorCollection FindByBarcode(string barcode)
		{
			ClassificatorCollection ret = new ClassificatorCollection();
			if(this.Count == 0)
				return ret;
			
			foreach(Classificator item in this)
				if(item.Barcode == barcode)
					ret.Add(item);
			
			return ret;
		}

		public ClassificatorCollection FindByTypeId(string typeId)
		{
			ClassificatorCollection ret = new ClassificatorCollection();
			if(this.Count == 0)
				return ret;
			
			foreach(Classificator item in this)
				if(item.TypeId == typeId)
					ret.Add(item);
			
			return ret;
		}

		/// <summary>
		/// Returns the first item with an equal Id, or null if there is none.
		/// </summary>
		public Classificator FindById(string id)
		{
			if(this.Count == 0)
				return null;
			
			foreach(Classificator item in this)
				if(item.Id == id)
					return item;
			
			return null;
		}

	}
}
