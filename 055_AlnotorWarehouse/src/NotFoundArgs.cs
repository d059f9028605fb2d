/*
 * Holds the index of a missing item together with a value that can be set alongside it.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class NotFoundArgs
	{
		public NotFoundArgs(int index)
		{
			this.Index = index;
		}

		public int Index { get; set; }

		public object Value { get; set; }
	}
}
