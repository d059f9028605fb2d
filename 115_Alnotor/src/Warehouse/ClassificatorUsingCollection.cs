/*
 * Keeps a typed list of ClassificatorUsing objects on top of BusinessObjectCollection's inner
 * list. Each add or insert goes through OnValidate, which rejects null and any other type, and
 * through OnInsert, which rejects an item the list already contains. Replacing an element by index
 * always throws, so contents change only by adding and removing. The FindBy methods build new
 * collections of the matching items, and those collections share the same item instances with this
 * one.
 */
using System;
using Alnotor.DataCollection;
using System.Collections;
using System.Runtime.InteropServices;
namespace Alnotor.Warehouse 
{

	[EntityType( EntityTypeCode.Collection )]
	[ProgId("Alnotor.Warehouse.ClassificatorUsingCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]	
	[LocalizedName("ClassificatorUsing[]", "")]
	public class ClassificatorUsingCollection: BusinessObjectCollection 
	{
		public ClassificatorUsingCollection() : base() 
		{
		}

		/// <summary>
		/// Every element is validated before any is added, so one bad element leaves the collection
		/// empty. AddRange on InnerList bypasses OnInsert, so duplicates inside the given
		/// collection are not checked here.
		/// </summary>
		public ClassificatorUsingCollection(ICollection  collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			foreach (object o in collection) OnValidate(o);
			InnerList.AddRange(collection);
		}

		#region Serialization support
		/// <summary>
		/// CollectionBase exposes no way to replace its list, so reflection writes a new ArrayList
		/// built from the serialized array into its private list field. These items do not pass
		/// through OnValidate or OnInsert.
		/// </summary>
		private ClassificatorUsingCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
		{
			System.Array items = info.GetValue("_items", typeof(object)) as System.Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			System.Reflection.FieldInfo f = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			f.SetValue(this, new ArrayList(items));
		}
		#endregion

		protected override void OnValidate(object element) 
		{
			if (element == null || !typeof(ClassificatorUsing).IsAssignableFrom(element.GetType())) 
				throw new ArgumentException(this.GetType().ToString()+ " cannot contain '" + (element == null ? "<null>" : element.ToString()) +"'. It can only contain objects of "+typeof(ClassificatorUsing).FullName+" type");

			base.OnValidate (element);
		}
		
		protected override void OnInsert(int index, object value)
		{
			// Contains compares items with Equals, so what counts as a duplicate depends on how
			// ClassificatorUsing defines equality.
			if(List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");
			ClassificatorUsing item = value as ClassificatorUsing;

			base.OnInsert(index, value);
		}

		protected override void OnSet(int index, object oldValue, object newValue) 
		{
			// Blocks assignment through the IList indexer; the typed indexer below only has a
			// getter.
			throw new NotSupportedException();
		}

		// добавление объекта
		public int Add(ClassificatorUsing classificatorUsing)
		{
			return List.Add(classificatorUsing);
		}

		// поиск расположения объекта в коллекции
		public int IndexOf(ClassificatorUsing classificatorUsing)
		{
			return List.IndexOf(classificatorUsing);
		}

		// проверка наличия объекта в коллекции
		public bool Contains(ClassificatorUsing classificatorUsing)
		{
			return List.Contains(classificatorUsing);
		}

		// удаляет объект  коллекции
		public void Remove(ClassificatorUsing classificatorUsing)
		{
			List.Remove(classificatorUsing);
		}

		public ClassificatorUsing this[int index] 
		{
			get { return List[index] as ClassificatorUsing; }
		}

		public ClassificatorUsingCollection FindByObjectId(string objectId)
		{
			if (Count == 0) return new ClassificatorUsingCollection();

			ClassificatorUsingCollection c = new ClassificatorUsingCollection();
			// Matching uses string equality, so a null argument matches items whose ObjectId is
			// null. Example: for items with ObjectId "A", "B" and "A", the argument "A" returns a
			// new collection holding the first and third items.
			foreach (ClassificatorUsing o in this)
				if (o.ObjectId == objectId) c.Add(o);
			return c;
		}

		public ClassificatorUsingCollection FindByClassificatorId(string classificatorId)
		{
			if (Count == 0) return new ClassificatorUsingCollection();

			ClassificatorUsingCollection c = new ClassificatorUsingCollection();
			// Works like FindByObjectId but on ClassificatorId. An item that does not match is
			// simply left out of the result.
			foreach (ClassificatorUsing o in this)
				if (o.ClassificatorId == classificatorId) c.Add(o);
			return c;
		}
	}
}
