/*
 * Holds only ProductsUpdate objects in a CollectionBase list and makes that list serializable.
 * Adds and removals made through CollectionBase's IList pass the OnValidate type check, replacing
 * an item by index is refused in OnSet, and the bulk constructor checks every element before
 * copying. Serialization writes the items as one array plus a count, and the private constructor
 * puts that array back as the inner list.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using System.Runtime.Serialization;

namespace Alnotor.Warehouse
{
	/// <summary>This is CollectionBase class ProductsUpdateCollection </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.EntityCollection)]
	[Alnotor.DataCollection.LocalizedName("ProductsUpdate[]", "")]

	public class ProductsUpdateCollection : CollectionBase, ISerializable {
		/// Addition ctor public ProductsUpdateCollection()

	
		public ProductsUpdateCollection() {}
		/// Addition ctor public ProductsUpdateCollection(System.Collections.ICollection collection)

	
		public ProductsUpdateCollection(System.Collections.ICollection collection) {
			if (collection == null) {
				throw new ArgumentNullException( "collection" );
			}
			// Every element is checked before any is added, because AddRange on InnerList skips
			// the validation hooks; a collection holding one ProductsUpdate and a null throws and
			// leaves this one empty.
			foreach (object obj in collection) {
				OnValidate(obj);	
			}
			this.InnerList.AddRange(collection);
		}

		
		#region ISerializable Members

		/// <summary>
		/// Both "_items" and "_count" must be present, as GetValue throws for a missing name; the
		/// array goes straight into CollectionBase's private "list" field, so these items never
		/// pass through OnValidate.
		/// </summary>
		private ProductsUpdateCollection(SerializationInfo info, StreamingContext context) {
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
			if (element == null || !typeof(Alnotor.Warehouse.ProductsUpdate).IsAssignableFrom(element.GetType())) {
				throw new ArgumentException( base.GetType().ToString() + " cannot contain '" + ((element == null)? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(Alnotor.Warehouse.ProductsUpdate).FullName + " type");
			}
			base.OnValidate(element);
		}	

			
		/// <summary>
		/// Any assignment through the IList indexer reaches here after validation and throws, so
		/// items can be added or removed but not replaced in place.
		/// </summary>
		protected override void OnSet( int index, object oldValue, object newValue ) {
			throw new NotSupportedException();
		}	

		public int Add(Alnotor.Warehouse.ProductsUpdate productsUpdate) 
		{
			return List.Add( productsUpdate );
		}

		public int IndexOf(Alnotor.Warehouse.ProductsUpdate productsUpdate) 
		{
			return List.IndexOf( productsUpdate );
		}

		public bool Contains(Alnotor.Warehouse.ProductsUpdate productsUpdate) 
		{
			return List.Contains( productsUpdate );
		}

		public void Remove(Alnotor.Warehouse.ProductsUpdate productsUpdate) 
		{
			List.Remove( productsUpdate );
		}
			
		public Alnotor.Warehouse.ProductsUpdate this[int index]
		{
			get
			{
				return List[ index ] as Alnotor.Warehouse.ProductsUpdate;
			}
		}

	}
}
