using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using System.Runtime.Serialization;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Represents a Classificator collection, providing properties 
	/// and methods for searching the collection.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.ClassificatorCollection"), LocalizedName("Classificator[]"), EntityType(EntityTypeCode.ClassificatorCollection)]
	public class ClassificatorCollection : BusinessObjectCollection
	{
		public ClassificatorCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ClassificatorCollection"/> 
		/// class containing element from passed collection.
		/// </summary>
		public ClassificatorCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			
			foreach (object element in collection)
			{
				OnValidate(element);
			}

			// Elements are added through InnerList after they are validated, so OnInsert is not
			// called and the duplicate and Id checks do not apply to this initial content.
			InnerList.AddRange(collection);
		}

		private ClassificatorCollection(SerializationInfo info, StreamingContext context)
		{
			// Items are put straight into CollectionBase's private "list" field, which skips
			// OnValidate and OnInsert, so the duplicate and Id checks do not run here. "_count" is
			// read but not used.
			Array inner = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			FieldInfo listFieldInfo = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);

			listFieldInfo.SetValue(this, new ArrayList(inner));
		}

		protected override void OnValidate(object element)
		{
			if (element == null || !typeof(Classificator).IsAssignableFrom(element.GetType()))
				throw new System.ArgumentException(GetType().ToString() + " cannot contain '" + 
					(element==null?"<null>":element.ToString()) + "'. It can only contain objects of " + 
					typeof(Classificator).FullName + " type");
			
			base.OnValidate(element);
		}

		/// <summary>
		/// Keeps both object references and Ids unique. Comparing with null Ids applies too, so at
		/// most one element can have a null Id.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (List.Contains(value))
				throw new System.ArgumentException(GetType().ToString() + 
					" cannot contain dublicates.");

			Classificator asCheckableObject = value as Classificator;

			if (FindById(asCheckableObject.Id) != null)
				throw new ArgumentException("ClassificatorCollection already contains element with Id = " + asCheckableObject.Id.ToString() + ".");

			base.OnInsert (index, value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacing an element by index is refused; a caller has to Remove and then Add.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Add given Classificator into the collection.
		/// </summary>
		public int Add(Classificator classificator)
		{
			return List.Add(classificator);
		}

		/// <summary>
		/// Get the index of given Classificator.
		/// </summary>
		public int IndexOf(Classificator classificator)
		{
			return List.IndexOf(classificator);
		}

		/// <summary>
		/// Determines whether collection contains given Classificator.
		/// </summary>
		/// <param name="classificator">The Classificator is searching for.</param>
		public bool Contains(Classificator classificator)
		{
			return List.Contains(classificator);
		}

		/// <summary>
		/// Remove given Classificator from the collection.
		/// </summary>
		public void Remove(Classificator classificator)
		{
			List.Remove(classificator);
		}

		/// <summary>
		/// Get the Classificator associated with given index from the collection.
		/// </summary>
		public Classificator this[int index]
		{
			get
			{
				return List[index] as Classificator;
			}
		}

		/// <summary>
		/// Returns all Classificator's contained inside given collection
		/// and having specified name.
		/// </summary>
		public ClassificatorCollection FindByName(string name)
		{
			// An empty collection returns a new empty result rather than null. Matching uses
			// exact, case-sensitive string equality.
			if (Count == 0)
				return new ClassificatorCollection();


			// Results go through Add, so they are subject to the same duplicate and Id checks as
			// the source.
			ClassificatorCollection result = new ClassificatorCollection();

			foreach (Classificator i in this)
				if (i.Name == name) result.Add(i);

			return result;
		}

		/// <summary>
		/// Returns all Classificator's contained inside given collection
		/// and having specified barcode.
		/// </summary>
		public ClassificatorCollection FindByBarcode(string barcode)
		{
			if (Count == 0)
				return new ClassificatorCollection();


			ClassificatorCollection result = new ClassificatorCollection();

			foreach (Classificator i in this)
				if (i.Barcode == barcode) result.Add(i);

			return result;
		}


		/// <summary>
		/// Returns all Classificator's contained inside given collection
		/// and having specified typeId.
		/// </summary>
		public ClassificatorCollection FindByTypeId(string typeId)
		{
			if (Count == 0)
				return new ClassificatorCollection();


			ClassificatorCollection result = new ClassificatorCollection();

			foreach (Classificator i in this)
				if (i.TypeId == typeId) result.Add(i);

			return result;
		}
		/// <summary>
		/// Returns Classificator with given id from collection.
		/// </summary>
		public Classificator FindById(string id)
		{
			// Returns the first element with an equal Id, or null when nothing matches.
			if (Count == 0)
				return null;

			foreach (Classificator i in this)
				if (i.Id == id) return i;
			
			return null;
		}
	}
}
