/*
 * Collection of Message objects that rejects a second item with an Id already present and finds
 * items by Id with a linear scan.
 */
using System;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Documents)]
    public class MessageCollection : ThreadSafeCollection<Message>
    {
        public MessageCollection() : base()
		{
		}

        /// <summary>
        /// Throws ArgumentException when an existing item has the same Id. Two null Ids also count
        /// as equal, because == on strings treats null == null as true.
        /// </summary>
        protected override void OnInsert(int index, Message mi)
        {
            base.OnInsert(index, mi);
            if (FindById(mi.Id) != null)
            {
                throw new ArgumentException("MessageInfoCollection already contains element with Id = " + mi.Id + ".");
            }
        }

        /// <summary>
        /// Returns the first item whose Id matches exactly, using case-sensitive comparison, or
        /// null if there is none.
        /// </summary>
        public Message FindById(string id)
		{
			if ( this.Count == 0 ) return null;
			foreach (Message ar in this)
			{
				if ( ar.Id == id )	return ar;
			}
			return null;
        }
    }
}
