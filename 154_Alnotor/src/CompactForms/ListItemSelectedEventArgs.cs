/*
 * Carries the list item that a selection event refers to.
 */
using System;

namespace Alnotor.CompactForms
{
	public class ListItemSelectedEventArgs: EventArgs
	{
		public ListItem Item { get; private set; }

		public ListItemSelectedEventArgs(ListItem li)
		{
			Item = li;
			
		}
	}
}
