/*
 * A typed list of IObjectManager used to gather child managers before turning them into an array.
 * Every insert passes through OnValidate, which throws ArgumentException for null or for any
 * object that is not a manager. Replacing an element by index throws NotSupportedException, so
 * items can only be added or removed.
 */
using System;
using System.Collections;

namespace Alnotor.Warehouse.Design
{
	public class ObjectManagerCollection : CollectionBase
	{
		/// <summary>
		/// Default construtor
		/// </summary>
		public ObjectManagerCollection() : base()
		{
		}

		/// <summary>
		/// Constructor with parameter
		/// </summary>
		///<param name="collection">Collection to initialize.</param>
		public ObjectManagerCollection(ICollection collection): base()
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			// AddRange on InnerList skips the CollectionBase hooks, so every item is validated
			// first. One bad item throws before any item is added, leaving the collection empty.
			foreach (object item in collection)
				this.OnValidate(item);
			this.InnerList.AddRange(collection);
		}

		protected override void OnValidate(object element)
		{
			if (element == null || !typeof(IObjectManager).IsAssignableFrom(element.GetType()))
				throw new ArgumentException(this.GetType().ToString() + " cannot contain '"
					+ (element==null? "<null>" : element.ToString())
					+ "'. It can only contain objects of " + typeof(IObjectManager).FullName + " type");
			base.OnValidate (element);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Together with the getter-only indexer, this makes the collection refuse in-place
			// replacement.
			throw new NotSupportedException();
		}

		public int Add(IObjectManager om)
		{
			return base.List.Add(om);
		}

		public int IndexOf(IObjectManager om)
		{
			return base.List.IndexOf(om);
		}

		public bool Contains(IObjectManager om)
		{
			return base.List.Contains(om);
		}

		public void Remove(IObjectManager om)
		{
			base.List.Remove(om);
		}

		public IObjectManager this[int index]
		{
			get { return base.List[index] as IObjectManager; }
		}

		public IObjectManager[] ToArray()
		{
			// Returns a typed IObjectManager array in insertion order; an empty collection gives
			// an empty array.
			return InnerList.ToArray(typeof(IObjectManager)) as IObjectManager[];
		}
	}
}
