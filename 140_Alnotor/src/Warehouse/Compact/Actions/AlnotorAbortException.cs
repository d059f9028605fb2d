/*
 * Exception type with a static helper that throws a new instance.
 */
using System;

namespace Alnotor.Warehouse.Compact.Actions
{
	public class AlnotorAbortException : Exception
	{
		public static void Throw()
		{
			throw new AlnotorAbortException();
		}
	}
}
