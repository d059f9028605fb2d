/*
 * Keeps FormattedPageBlock items in a ThreadSafeCollection; the copying constructor refuses a null
 * source with ArgumentNullException and adds the given blocks through AddRange.
 */
namespace Alnotor.Warehouse
{
    using System;
    using System.Collections.Generic;
    using Alnotor.Collections;

    public class FormattedPageBlockCollection : ThreadSafeCollection<FormattedPageBlock>
    {
        #region Constructors

        public FormattedPageBlockCollection() : base()
        {
        }

        public FormattedPageBlockCollection(ICollection<FormattedPageBlock> collection) : base()
        {
            if (collection == null) throw new ArgumentNullException("collection");
            this.AddRange(collection);
        }

        #endregion
    }
}
