/*
 * Records a version number against a string identifier, and keeps such records in a collection
 * that refuses a repeated instance or Id on insert. EntityVersion calls empty virtual hooks when
 * Id or Version actually changes. Its serialization constructor restores only the entries that are
 * present. EntityVersionCollection offers typed Add, lookups by Id and by Version, and no in-place
 * replacement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using Alnotor.Collections;
using Alnotor.Common;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	// ----------------------------------------------------------------
	// EntityVersion
	// ----------------------------------------------------------------
	[EntityType(EntityTypeCode.Class)]
	[EntityBind("Alnotor.Warehouse.EntityVersion")]
	[ComVisible(false)]
	[Guid("2cc234ba-1e0e-4207-8c09-3361bb05ef01")]
	[ProgId("Alnotor.Warehouse.EntityVersion")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class EntityVersion
	{
		public EntityVersion()
		{}

		/// <summary>
		/// Copies every serialized entry into a hashtable first, so a missing "id" or "version" is
		/// skipped instead of making SerializationInfo throw. Values are converted with
		/// Convertion.Convert and written to the fields directly, so no change hooks run.
		/// </summary>
		private EntityVersion(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			var info_ = new Hashtable();
			var entumerator = info.GetEnumerator();
			while(entumerator.MoveNext())
			{
				System.Runtime.Serialization.SerializationEntry entry = entumerator.Current;
				info_.Add(entry.Name, entry.Value);
			}
			
			if (info_.Contains("id")) this.id =  Convertion.Convert(info_["id"], typeof(String)) as String;
			if (info_.Contains("version")) this.version =  (int)Convertion.Convert(info_["version"], typeof(int));
		}

		private String id = null;
		[Primary] public String Id
		{
			get { return this.id; }
			set
			{
				if (this.id != value)
				{
					this.id = value;
					this.OnIdChanged();
				}
			}
		}
		
		protected virtual void OnIdChanged()
		{
		}

		private int version = 0;
		public int Version
		{
			get { return this.version; }
			set
			{
				if (this.version != value)
				{
					this.version = value;
					this.OnVersionChanged();
				}
			}
		}
		
		protected virtual void OnVersionChanged()
		{
		}
	}

	// ----------------------------------------------------------------
	// EntityVersionCollection : CollectionBase
	// ----------------------------------------------------------------
	[EntityType(EntityTypeCode.Collection)]
	[ComVisible(false)]
	[ProgId("Alnotor.Warehouse.EntityVersionCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class EntityVersionCollection : CollectionBase
	{
		public EntityVersionCollection()
		{}

		/// <summary>
		/// Every element's type is checked, but the items then go straight into InnerList, so
		/// OnInsert's repeat checks do not run for this constructor.
		/// </summary>
		public EntityVersionCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			
			foreach (object item in collection)
				this.OnValidate(item);
			this.InnerList.AddRange(collection);
		}

		/// <summary>
		/// Restores the list from "_items" cut to "_count": a backing array of length 4 with count
		/// 3 yields the first 3 entries. Reflection then places that list into CollectionBase's
		/// private list field.
		/// </summary>
		private EntityVersionCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			Array _items = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(String)), typeof(int));
			
			System.Reflection.FieldInfo fieldInfo = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.NonPublic);
			fieldInfo.SetValue(this, new ArrayList(new ArrayList(_items).GetRange(0, _count)));
		}

		protected override void OnValidate(Object element)
		{
			CheckCollectionItemType(element, typeof(EntityVersion));
			base.OnValidate(element);
		}

		/// <summary>
		/// Rejects the same instance or another item with an equal Id. Ids are compared with ==, so
		/// "A1" and "a1" may both be present.
		/// </summary>
		protected override void OnInsert(Int32 index, Object value)
		{
			//Check duplicates
			if ( this.List.Contains(value) )
				throw new ArgumentException(GetType().ToString() + " cannot contain dublicates.");
			
			//Check duplicates columns
			EntityVersion item = value as EntityVersion;
			if (this.FindById(item.Id) != null)
				throw new ArgumentException("EntityVersionCollection already contains element with Id = " + item.Id.ToString() + ".");
			
			base.OnInsert(index, value);
		}

		/// <summary>
		/// Replacing by index throws; remove the item and add the new one instead.
		/// </summary>
		protected override void OnSet(Int32 index, Object oldValue, Object newValue)
		{
			throw new NotSupportedException();
		}

		public Int32 Add(EntityVersion entityVersion)
		{
			return this.List.Add( entityVersion );
		}

		public int IndexOf(EntityVersion entityVersion)
		{
			return this.List.IndexOf( entityVersion );
		}

		public bool Contains(EntityVersion entityVersion)
		{
			return this.List.Contains( entityVersion );
		}

		public void Remove(EntityVersion entityVersion)
		{
			this.List.Remove( entityVersion );
		}

		public EntityVersion this[ int index ]
		{
			get { return ( List[index] as EntityVersion ); }
		}

		/// <summary>
		/// Returns the first item whose Id matches ordinally, or null.
		/// </summary>
		public EntityVersion FindById(String id)
		{
			if( this.Count == 0 ) return null;
			else
			{
				foreach(EntityVersion item in this)
					if (item.Id == id)
						return item;
				return null;
			}
		}

		/// <summary>
		/// Returns a new collection with every item of the given version; the items are shared, not
		/// copied.
		/// </summary>
		public EntityVersionCollection FindByVersion(int version)
		{
			if( this.Count == 0 ) return new EntityVersionCollection();
			else
			{
				EntityVersionCollection result = new EntityVersionCollection();
				foreach(EntityVersion item in this)
					if (item.Version == version)
						result.Add( item );
				return result;
			}
		}
	}
}
