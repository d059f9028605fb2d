/*
 * Typed list of Unit objects on CollectionBase, built like ProductsUpdateCollection: adds and
 * removals go through OnValidate, index assignment is refused, the bulk constructor checks every
 * element first, and serialization stores an item array plus a count. It adds linear searches by
 * each Unit property; the searches by name, weight flag and quantity return a new collection
 * sharing the same Unit instances, so editing a found unit edits the one stored here.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using System.Runtime.Serialization;

namespace Alnotor.Warehouse
{
	/// <summary>This is CollectionBase class UnitCollection </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.EntityCollection)]

	public class UnitCollection : CollectionBase, ISerializable {
		/// Addition ctor public UnitCollection()

	
		public UnitCollection() {}
		/// Addition ctor public UnitCollection(System.Collections.ICollection collection)

	
		public UnitCollection(System.Collections.ICollection collection) {
			if (collection == null) {
				throw new ArgumentNullException( "collection" );
			}
			// Validating every element before AddRange keeps the constructor all-or-nothing, since
			// AddRange on InnerList skips OnValidate.
			foreach (object obj in collection) {
				OnValidate(obj);	
			}
			this.InnerList.AddRange(collection);
		}

		
		#region ISerializable Members

		/// <summary>
		/// The array is written directly into CollectionBase's private "list" field, so
		/// deserialized items bypass OnValidate; an entry that is not a Unit reads back as null
		/// through the indexer.
		/// </summary>
		private UnitCollection(SerializationInfo info, StreamingContext context) {
			Array arrayItems = info.GetValue("_items", typeof(Object)) as Array;
			int sizeArray  = (int)Alnotor.DataCollection.Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
		
			typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | 
				System.Reflection.BindingFlags.Instance).SetValue(this, new System.Collections.ArrayList(arrayItems));
		
		}


		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
		
			info.AddValue("_items", this.InnerList.ToArray());
			info.AddValue("_count", this.InnerList.Count);
		
		}	
		#endregion

	
		protected override void OnValidate(object element) {
			if (element == null || !typeof(Alnotor.Warehouse.Unit).IsAssignableFrom(element.GetType())) {
				throw new ArgumentException( base.GetType().ToString() + " cannot contain '" + ((element == null)? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(Alnotor.Warehouse.Unit).FullName + " type");
			}
			base.OnValidate(element);
		}	

			
		protected override void OnSet( int index, object oldValue, object newValue ) {
			throw new NotSupportedException();
		}	

		public int Add(Alnotor.Warehouse.Unit unit) 
		{
			return List.Add( unit );
		}

		public int IndexOf(Alnotor.Warehouse.Unit unit) 
		{
			return List.IndexOf( unit );
		}

		public bool Contains(Alnotor.Warehouse.Unit unit) 
		{
			return List.Contains( unit );
		}

		/// <summary>
		/// CollectionBase validates the argument and throws ArgumentException when the unit is not
		/// in the list, so removing a null or absent unit fails instead of being ignored.
		/// </summary>
		public void Remove(Alnotor.Warehouse.Unit unit) 
		{
			List.Remove( unit );
		}
			
		public Alnotor.Warehouse.Unit this[int index]
		{
			get
			{
				return List[ index ] as Alnotor.Warehouse.Unit;
			}
		}

	
		public Alnotor.Warehouse.UnitCollection FindByName(System.String name) {
			if (this.Count == 0) 
			{
				return new Alnotor.Warehouse.UnitCollection();
			}

			Alnotor.Warehouse.UnitCollection results = new Alnotor.Warehouse.UnitCollection();
			
			foreach (Alnotor.Warehouse.Unit currObj in this)
			{
				// String == is an ordinal, case-sensitive match, so "kg" does not find "Kg"; a
				// null name finds the units that have no name.
				if (currObj.Name == name) {results.Add(currObj);}
			}
			
			return results;
		} 

	
		public Alnotor.Warehouse.UnitCollection FindByIsWeight(System.Boolean isWeight) {
			if (this.Count == 0) 
			{
				return new Alnotor.Warehouse.UnitCollection();
			}

			Alnotor.Warehouse.UnitCollection results = new Alnotor.Warehouse.UnitCollection();
			
			foreach (Alnotor.Warehouse.Unit currObj in this)
			{
				if (currObj.IsWeight == isWeight) {results.Add(currObj);}
			}
			
			return results;
		} 

	
		public Alnotor.Warehouse.UnitCollection FindByQuantity(System.Double quantity) {
			if (this.Count == 0) 
			{
				return new Alnotor.Warehouse.UnitCollection();
			}

			Alnotor.Warehouse.UnitCollection results = new Alnotor.Warehouse.UnitCollection();
			
			foreach (Alnotor.Warehouse.Unit currObj in this)
			{
				// Exact double equality: a quantity computed as 0.1 + 0.2 does not match 0.3.
				if (currObj.Quantity == quantity) {results.Add(currObj);}
			}
			
			return results;
		} 

	
		/// <summary>
		/// Returns the first unit whose Id equals the argument, or null when none does or the list
		/// is empty.
		/// </summary>
		public Alnotor.Warehouse.Unit FindById(System.String id) {
			if (this.Count == 0) 
			{
				return null;
			}

			foreach (Alnotor.Warehouse.Unit currObj in this)
			{
				if (currObj.Id == id) {return currObj;}
			}
			
			return null;
		} 

	}
}
