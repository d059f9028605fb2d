/*
 * Keyed collection of entities indexed by Uid; adding a duplicate Uid throws.
 */
using System;
using System.Collections.ObjectModel;

namespace Alnotor.Eaf
{
	public class EntityObjectCollection : KeyedCollection<Guid, EntityObject>
	{
		protected override Guid GetKeyForItem(EntityObject item)
		{
			return item.Uid;
		}
	}
}
