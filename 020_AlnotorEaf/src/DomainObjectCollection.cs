/*
 * Keeps domain objects addressable by their Key and also groups them by exact runtime type. The
 * insert, remove and clear overrides keep one key-to-object dictionary per type in step with the
 * base collection. The internal Type indexer hands out one of those dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Data.Linq;
using Alnotor.Collections;
using System.Linq.Extensions;
using System.Windows;


namespace Alnotor.Eaf
{
    public class DomainObjectCollection : System.Collections.ObjectModel.KeyedCollection<object, DomainObject>
    {
		private Dictionary<Type, Dictionary<object, DomainObject>> types = new Dictionary<Type, Dictionary<object, DomainObject>>();

		public DomainObjectCollection()
        { }

		/// <summary>
		/// The base insert throws on a duplicate key, so the type index is written only after it
		/// succeeds. An empty index for the type may still be left behind.
		/// </summary>
		protected override void InsertItem(int index, DomainObject item)
		{
			Dictionary<object, DomainObject> typeIndex;
			if(!types.TryGetValue(item.GetType(), out typeIndex))
			{
				typeIndex = new Dictionary<object, DomainObject>();
				types.Add(item.GetType(), typeIndex);
			}

			base.InsertItem(index, item);

			typeIndex.Add(item.Key, item);
		}

        /// <summary>
        /// Objects are keyed by their own Key, which must not change while they are in the
        /// collection.
        /// </summary>
        protected override object GetKeyForItem(DomainObject item)
        {
            return item.Key;
        }

		protected override void RemoveItem(int index)
		{
			DomainObject item = this.Items[index];
			base.RemoveItem(index);

			Dictionary<object, DomainObject> typeIndex;
			if(types.TryGetValue(item.GetType(), out typeIndex))
				typeIndex.Remove(item.Key);
		}

		/// <summary>
		/// The per-type dictionaries are emptied but kept, so their types stay registered.
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();

			foreach(Dictionary<object, DomainObject> typeIndex in types.Values)
				typeIndex.Clear();
		}

        public bool Remove(DomainObject domainObj)
        {
            if (domainObj == null)
                throw new ArgumentNullException("domainObj");
			
			bool removed = base.Remove(domainObj.Key);

            if(removed)
			{
				Dictionary<object, DomainObject> typeIndex;
				if(types.TryGetValue(domainObj.GetType(), out typeIndex))
					typeIndex.Remove(domainObj.Key);
			}

			return removed;
        }

        public bool Contains(DomainObject domainObj)
        {
            if (domainObj == null)
                throw new ArgumentNullException("domainObj");

            return base.Contains(domainObj.Key);
        }

		public DomainObject this[object key]
		{ 
			get
			{
				// KeyedCollection creates its lookup dictionary only when an item is added, so an
				// empty collection returns null before Dictionary is read.
				if (this.Count == 0) return null;
				DomainObject value;
				// A missing key falls back to position only when it is a boxed int, because an int
				// argument binds to the int indexer instead. Example: object k = 2, with no object
				// keyed 2, returns the third item.
				if (Dictionary.TryGetValue(key, out value))
					return value;
				else if (key is int)
					return this.Items[(int)key];
				else
					return null;
			}
		}
        
        public DomainObject this[int index]
        {
            get
            {
                return this.Items[index];
            }
        }

		/// <summary>
		/// Lookup is by exact runtime type, so subclasses are not included. An unknown type gets a
		/// new empty dictionary that is not stored.
		/// </summary>
		internal IDictionary<object, DomainObject> this[Type domainType]
		{
			get
			{
				Dictionary<object, DomainObject> res;
				if(types.TryGetValue(domainType, out res))
					return res;
				else
					return new Dictionary<object, DomainObject>();
			}
		}
    }
}
