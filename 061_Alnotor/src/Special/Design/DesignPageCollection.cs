using System;
using System.ComponentModel.Design;

namespace Special.Design
{
	/// <summary>
	/// Represents Event arguments for DesignPage events.
	/// </summary>
    public class DesignPageEventArgs : EventArgs
    {
        private DesignPage page;
        public DesignPageEventArgs(DesignPage page)
        {
            this.page = page;
        }

        public DesignPage Page
        {
            get { return page; }
        }
    }
    /// <summary>
    /// Contains and organizes designPages.
    /// </summary>
    public class DesignPageCollection : Special.Collections.TypedCollection
    {
        public DesignPageCollection()
        {
        }
        protected override Type ItemType
        {
            get { return typeof(DesignPage); }
        }

		/// <summary>
		/// Adds design page to collection and fires Added event.
		/// <seealso cref="Added"/>
		/// </summary>
		/// <param name="designPage">design page to add</param>
		/// <returns>index in collection</returns>
        public int Add(DesignPage designPage)
        {
            // The Added event fires only after the page is already in the list, so handlers can
            // find it there.
            int result = base.List.Add(designPage);
            OnAdded(designPage);
            return result;
        }

		/// <summary>
		/// Checks, if design page is contained in the collection.
		/// </summary>
		/// <param name="designPage">design page to check</param>
		/// <returns>true, if design page is contained in the collection,
		/// otherwise false</returns>
        public bool Contains(DesignPage designPage)
        {
            return base.List.Contains(designPage);
        }
        public int IndexOf(DesignPage designPage)
        {
            return base.List.IndexOf(designPage);
        }

		/// <summary>
		/// Removes design page from collection and fires Removed event.
		/// <seealso cref="Removed"/>
		/// </summary>
        public void Remove(DesignPage designPage)
        {
            // Removed fires even when the page was not in the collection.
            base.List.Remove(designPage);
            OnRemoved(designPage);
        }
		
		/// <summary>
		/// Gets design page by integer index.
		/// </summary>
		/// <param name="index">integer index of desing page to return</param>
		/// <returns>design page by integer index</returns>
        public DesignPage this[int index]
        {
            get { return base.List[index] as DesignPage; }
        }

        /// <summary>
        /// Occurs when new design page is added to collection. It is fired within Add method.
        /// <seealso cref="Add"/>.
        /// </summary>
        public event DesignPageEventHandler Added;
        protected virtual void OnAdded(DesignPage page)
        {
            if (Added != null)
                Added(this, new DesignPageEventArgs(page));
        }

        /// <summary>
        /// Occurs when design page is removed from collection. It is fired within Remove method.
        /// <seealso cref="Remove"/>.
        /// </summary>
        public event DesignPageEventHandler Removed;
        protected virtual void OnRemoved(DesignPage page)
        {
            if (Removed != null)
                Removed(this, new DesignPageEventArgs(page));
        }
    }
}
