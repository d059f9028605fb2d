using System;
using System.Collections;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Helper class - collection
    /// </summary>
    public class SessionPairCollection : System.Collections.CollectionBase
    {
        public SessionPairCollection()
        { }
  
        /// <summary>
        /// Constructor, adds elements of the collection
        /// </summary>
        /// <param name="collection">ICollection</param>
        public SessionPairCollection(System.Collections.ICollection collection)
        {
            // A null source is rejected before any element is touched.
            if (collection == null)
            {
                throw new System.ArgumentNullException("collection");
            }


            // Validate members of collection
            foreach (object o in collection)
                OnValidate(o);

            // Add the members to this collection
            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// Validates the correctness of the collection element type
        /// </summary>
        /// <param name="element">object</param>
        protected override void OnValidate(Object element)
        {
            // Null is rejected as well as any type that is not SessionPair or derived from it.
            if (element == null || !typeof(SessionPair).IsAssignableFrom(element.GetType()))
            {
                throw new System.ArgumentException(this.GetType().ToString()
                    + " cannot contain '" + (element == null ? "<null>" : element.ToString())
                    + "'. It can only contain objects of "
                    + typeof(SessionPair).FullName + " type");
            }
            base.OnValidate(element);
        }

        /// <summary>
        /// Denies changing elements in the collection
        /// </summary>
        /// <param name="index">int</param>
        /// <param name="oldValue">object</param>
        /// <param name="newValue">object</param>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacing an element by index is refused; remove and add instead.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Adds an element to the collection
        /// </summary>
        /// <param name="sessPair">SessionPair</param>
        /// <returns>Adding an element to the collection</returns>
        public int Add(SessionPair sessPair)
        {
            return List.Add(sessPair);
        }

        /// <summary>
        /// Returns the collection index of the specified element
        /// </summary>
        /// <param name="sessPair">SessionPair</param>
        /// <returns>int - collection index of the specified element</returns>
        public int IndexOf(SessionPair sessPair)
        {
            return List.IndexOf(sessPair);
        }

        /// <summary>
        /// Checks whether the specified element is in the collection
        /// </summary>
        /// <param name="sessPair">SessionPair</param>
        /// <returns>bool - true if the specified element is in the collection</returns>
        public bool Contains(SessionPair sessPair)
        {
            return List.Contains(sessPair);
        }

        /// <summary>
        /// Removes the specified element from the collection
        /// </summary>
        /// <param name="sessPair">SessionPair</param>
        public void Remove(SessionPair sessPair)
        {
            List.Remove(sessPair);
        }

        /// <summary>
        /// Property - collection element (predefined)
        /// </summary>
        public SessionPair this[int index]
        {
            get
            {
                // Indexer is read-only here; the base IList indexer setter would also throw
                // through OnSet.
                return List[index] as SessionPair;
            }
        }
    }
}
