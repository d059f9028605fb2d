/*
 * Keeps tags in insertion order, reporting one-based positions and copying the contents into a
 * standalone array.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Alnotor.Warehouse.Compact
{
	public class RfidTagCollection : Collection<RfidTag>
	{
		public RfidTagCollection() : base()
		{
		}

		public int Index(RfidTag tag)
		{
			// A tag not in the collection gets 0, since IndexOf returns -1; the first tag gets 1.
			return base.IndexOf(tag) + 1;
		}

		public RfidTag[] ToArray()
		{
			return (new List<RfidTag>(this)).ToArray();
		}
	}
}
