/*
 * Declares an attribute that carries two boolean flags and has no behaviour of its own.
 */
using System;
namespace Android.Runtime {
	public class Preserve :
		Attribute
	{
		public Preserve ()
		{
		}

		public bool AllMembers { get; set; }

		public bool Conditional { get; set; }
	}
}
