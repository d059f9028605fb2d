namespace Alnotor.Warehouse.Compact
{
    using System;
    using System.Collections;
    using Alnotor.DataCollection;

    /// <summary>
    /// Changes collection
    /// </summary>
    [EntityType(EntityTypeCode.Array)]
    public class ChangeCollection : CollectionBase
    {
        /// <summary>
        /// Default constructor, creates a collection with zero elements.
        /// </summary>
        public ChangeCollection()
        {
        }

        /// <summary>
        /// Creates a collection and fills it with the elements passed from the collection.
        /// Elements in the collection must be inherited from the Change class.
        /// In the collection must not be null and dublicate objects.
        /// </summary>
        /// <param name="collection">An object with the ICollection interface to copy elements.</param>
        public ChangeCollection(ICollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // All elements are validated before any is added, so an invalid element leaves the
            // collection empty.
            foreach (var item in collection)
            {
                this.OnValidate(item);
            }

            // AddRange bypasses OnInsert, so duplicates inside the source collection are not
            // rejected here.
            this.InnerList.AddRange(collection);
        }

        protected override void OnValidate(object element)
        {
            if (element == null || !typeof(Change).IsAssignableFrom(element.GetType()))
            {
                throw new ArgumentException(
                    this.GetType().ToString()
                    + " cannot contain '" + (element == null ? "<null>" : element.ToString())
                    + "'. It can only contain objects of " + typeof(Change).FullName + " type");
            }

            base.OnValidate(element);
        }

        protected override void OnInsert(int index, object value)
        {
            // Contains uses Equals, so two distinct changes that compare equal count as
            // duplicates.
            if (this.List.Contains(value))
            {
                throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");
            }

            base.OnInsert(index, value);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacing an element by index is not allowed; remove and add instead.
            throw new NotSupportedException();
        }

        public int Add(Change change)
        {
            return this.List.Add(change);
        }

        public int IndexOf(Change change)
        {
            return this.List.IndexOf(change);
        }

        public bool Contains(Change change)
        {
            return this.List.Contains(change);
        }

        public void Remove(Change change)
        {
            this.List.Remove(change);
        }

        public Change this[int index]
        {
            get
            {
                return this.List[index] as Change;
            }
        }

        /// <summary>
        /// Returns a new collection holding the same change instances; matching is a case-sensitive
        /// ordinal comparison, and a null userId matches changes with no user.
        /// </summary>
        public ChangeCollection FindByUserId(string userId)
        {
            if (this.Count == 0)
            {
                return new ChangeCollection();
            }

            var changes = new ChangeCollection();
            foreach (Change change in this)
            {
                if (change.UserId == userId)
                {
                    changes.Add(change);
                }
            }

            return changes;
        }
    }
}
