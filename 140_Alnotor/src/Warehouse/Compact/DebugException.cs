/*
 * Exception type derived from ApplicationException, created with a message and optionally an inner
 * exception.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
	public class DebugException : ApplicationException
	{
		public DebugException(string message)
			: base(message)
		{

		}

		public DebugException(string message, Exception baseExc)
			: base(message, baseExc)
		{

		}
	}
}
