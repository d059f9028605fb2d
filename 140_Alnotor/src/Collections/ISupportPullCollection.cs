/*
 * Declares Pull, which returns an IList, and a factory that makes an empty list for a pull result.
 */
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Collections
{
	public interface ISupportPullCollection
	{
		IList Pull();
		IList CreateEmptyForPullResult();
	}
}
