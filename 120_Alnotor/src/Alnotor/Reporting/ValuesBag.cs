/*
 * A string-keyed dictionary of arbitrary values, created with a preset capacity.
 */
using System.Collections.Generic;

namespace Alnotor.Reporting
{
	public class ValuesBag : Dictionary<string, object>
	{
		/// <summary>
		/// Capacity only presizes storage; adding more entries still grows the bag, and a negative
		/// capacity throws.
		/// </summary>
		public ValuesBag(int capacity)
			: base(capacity)
		{
		}
	}
}
