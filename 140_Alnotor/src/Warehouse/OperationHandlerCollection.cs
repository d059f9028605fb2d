using System;
using System.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Strongly typed collection of OperationHandler.
	/// </summary>
	public class OperationHandlerCollection : CollectionBase
	{
		/// <summary>
		/// Initializes a new empty instance of the OperationHandlerCollection class.
		/// </summary>
		public OperationHandlerCollection() { }

		/// <summary>
		/// Validates elements to add to the collection. Called when inserting elements to the collection. 
		/// </summary>
		/// <param name="element">Element to validate.</param>
		protected override void OnValidate(object element)
		{
			// Subclasses of OperationHandler pass; null and any other type are rejected before
			// OnInsert runs.
			if(element == null || ! (typeof(OperationHandler).IsAssignableFrom(element.GetType()))) 
			{
				throw new ArgumentException(
					this.GetType().ToString() + " cannot contain '" +
					(element == null ? "<null>" : element.ToString()) + 
					"'. It can only contain objects of " + typeof(OperationHandler).FullName + " type");
			}
			base.OnValidate (element);
		}

		/// <summary>
		/// Called when an OperationHandler is inserted into the collection.
		/// </summary>
		/// <param name="index">Index to insert at.</param>
		/// <param name="value">OperationHandler to insert at the given zero-based index.</param> 
		/// <exception cref="ArgumentException">An OperationHandler already exists in the collection.</exception>
		protected override void OnInsert(int index, object value) 
		{
			// Rejects the same handler added twice, as judged by its Equals.
			if(this.List.Contains(value))
				throw new ArgumentException(
					this.GetType().ToString() + " cannot contain dublicates.");

			// The cast cannot yield null here, since OnValidate has already accepted this value.
			OperationHandler obj = value as OperationHandler;
			// Event names clash ignoring case, so "Scan" and "SCAN" cannot both be bound.
			if(this.FindByEventName(obj.Event) != null)
				throw new ArgumentException(
					"OperationHandlerCollection already contains element with Event = " +
					obj.Event.ToString() + ".");

			base.OnInsert (index, value);
		}

		/// <summary>
		/// Adds an OperationHandler instance to the collection
		/// </summary>
		/// <param name="OperationHandler">An OperationHandler instance to add to the collection.</param>
		public int Add(OperationHandler OperationHandler) 
		{
			// Returns the new index; throws ArgumentException when validation or the insert checks
			// fail.
			return this.List.Add(OperationHandler);
		}

		/// <summary>
		/// Retrieves an OperationHandler at the given zero-based index.
		/// </summary>
		/// <returns>OperationHandler</returns>
		public OperationHandler this[int index]
		{
			get { return List[index] as OperationHandler; }
		}

		/// <summary>
		/// Returns index of the specified element
		/// </summary>
		/// <returns>Found element index</returns>
		public int IndexOf(OperationHandler OperationHandler)
		{
			return List.IndexOf(OperationHandler);
		}

		/// <summary>
		/// Checks for existence of the specified element
		/// </summary>
		/// <returns>True if found, false otherwise</returns>
		public bool Contains(OperationHandler OperationHandler)
		{
			return List.Contains(OperationHandler);
		}

		/// <summary>
		/// Removes specified element from the collection
		/// </summary>
		public void Remove(OperationHandler OperationHandler)
		{
			// An element not in the collection, or null, makes CollectionBase throw
			// ArgumentException.
			List.Remove(OperationHandler);
		}

		/// <summary>
		/// Finds OperationHandler with the given event.
		/// </summary>
		/// <returns>OperationHandler or null if not found.</returns>
		public OperationHandler FindByEventName(string eventName)
		{
			if(this.Count == 0)
				return null;

			// Linear scan; returns the first handler whose Event matches, ignoring case.
			foreach(OperationHandler obj in this)
				if(string.Equals(obj.Event, eventName, StringComparison.InvariantCultureIgnoreCase)) 
					return obj;

			return null;
		}
	}
}
