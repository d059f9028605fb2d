/*
 * A collection of IP addresses that can also test whole ranges.
 */
using System.Collections.Generic;

namespace Alnotor.Compact.Common
{
	using System.Net;
	using System.Collections;
	internal interface IRangeOperator : ICollection<IPAddress>
	{
		bool Contains(IPRange range);
	}
}
