/*
 * Exception carrying a message and, optionally, an inner exception.
 */
using System;

namespace Alnotor.Warehouse
{
	public class CriticalException : Exception
	{
		public CriticalException(string message) : base(message)
		{
		}

		public CriticalException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
