using System;
using System.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Typed list of OperationEvent; Add and Insert allow no duplicate and no second element with
	/// the same name, ignoring case.
	/// </summary>
	public class OperationEventCollection : CollectionBase
	{
		/// <summary>
		/// Initializes a new empty instance of the OperationEventCollection class.
		/// </summary>
		public OperationEventCollection()
		{
		}

		/// <summary> 
		/// Initializes a new instance of the OperationEventCollection class, containing elements
		/// copied from a collection.
		/// </summary>
		/// <param name="collection"> 
		/// The collection whose elements are to be added to the new OperationEventCollection.
		/// </param>
		public OperationEventCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			
			// Every item is checked before any is copied, so one invalid item fails the
			// constructor with nothing added.
			foreach (object item in collection)
				OnValidate(item);
			
			// InnerList bypasses OnInsert, so the copied items get only the type check above.
			InnerList.AddRange(collection);
		}
		
		private OperationEventCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Items restored here are written straight to the backing list, with no type or name
			// checks.
			Array items = info.GetValue("_items", typeof(object)) as Array;

			// A bit ugly, but there is no way to set a field value as a
			// constructor initializer in .NET.

			typeof(CollectionBase).
				GetField("list",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.SetValue(this, new ArrayList(items));
		}

		/// <summary>
		/// Validates elements to add to the collection. Called when inserting elements to the collection. 
		/// </summary>
		/// <param name="element">Element to validate.</param>
		protected override void OnValidate(object element)
		{
			// Subclasses of OperationEvent pass; null and other types are rejected before OnInsert
			// runs.
			if(element == null || !(typeof(OperationEvent).IsAssignableFrom(element.GetType()))) 
			{
				throw new ArgumentException(
					GetType().ToString() + " cannot contain '" +
					(element == null ? "<null>" : element.ToString()) + 
					"'. It can only contain objects of " + typeof(OperationEvent).FullName + " type");
			}
			base.OnValidate (element);
		}

		/// <summary>
		/// Called when an operation event is inserted into the collection. Make sure
		/// there is no dublicate values and two elements with the same name are not possible.
		/// </summary>
		/// <param name="index">Index of the element</param>
		/// <param name="value">Element to insert</param>
		/// <exception cref="ArgumentException">An OperationEvent already exists in the collection.</exception>
		protected override void OnInsert(int index, object value) 
		{
			if(List.Contains(value))
				throw new ArgumentException(
					GetType().ToString() + " cannot contain dublicates.");

			// The cast cannot fail, since OnValidate has already accepted the value.
			OperationEvent obj = value as OperationEvent;
			// Names clash ignoring case under the invariant culture, so "Pick" and "PICK" cannot
			// both be held.
			if(FindByName(obj.Name) != null)
				throw new ArgumentException(
					"OperationEventCollection already contains element with Name = " +
					obj.Name.ToString() + ".");

			base.OnInsert (index, value);
		}

		/// <summary>
		/// Replacing an element of the collection is not supported.
		/// </summary>
		/// <param name="index">Index of the element to replace.</param>
		protected override void OnSet (int index, object oldValue, object newValue) 
		{
			// Replacing through the IList indexer would skip OnInsert and its duplicate and name
			// checks, so it is refused.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Adds an OperationEvent instance to the collection
		/// </summary>
		/// <param name="operationEvent">An OperationEvent instance to add to the collection.</param>
		public int Add(OperationEvent operationEvent) 
		{
			return this.List.Add(operationEvent);
		}

		/// <summary>
		/// Inserts an OperationEvent instance to the collection
		/// </summary>
		/// <param name="index">Index to insert at.</param> 
		/// <param name="operationEvent">An OperationEvent instance to add to the collection</param>
		public void Insert(int index, OperationEvent operationEvent) 
		{
			// Runs the same OnValidate and OnInsert checks as Add; an index equal to Count
			// appends.
			this.List.Insert(index,operationEvent);
		}

		/// <summary>
		/// Retrieves an OperationEvent at the given zero-based index.
		/// </summary>
		/// <returns>OperationEvent</returns>
		public OperationEvent this[int index]
		{
			get { return this.List[index] as OperationEvent; }
		}

		/// <summary>
		/// Returns index of the specified element
		/// </summary>
		/// <returns>Found element index</returns>
		public int IndexOf(OperationEvent operationEvent)
		{
			return List.IndexOf(operationEvent);
		}

		/// <summary>
		/// Checks for existence of the specified element
		/// </summary>
		/// <returns>True if found, false otherwise</returns>
		public bool Contains(OperationEvent operationEvent)
		{
			return List.Contains(operationEvent);
		}

		/// <summary>
		/// Removes specified element from the collection
		/// </summary>
		public void Remove(OperationEvent operationEvent)
		{
			// Removing an absent element or null throws ArgumentException from CollectionBase.
			List.Remove(operationEvent);
		}

		/// <summary>
		/// Finds OperationEvent with the given name.
		/// </summary>
		/// <returns>OperationEvent or null if not found.</returns>
		public OperationEvent FindByName(string name)
		{
			if (Count == 0)
				return null;

			foreach(OperationEvent obj in this)
				if(string.Equals(obj.Name, name, StringComparison.InvariantCultureIgnoreCase)) 
					return obj;

			return null;
		}
	}
}
