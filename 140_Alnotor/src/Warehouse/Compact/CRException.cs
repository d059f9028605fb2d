using System;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// An exception type for cash register failures.
	/// </summary>
	public class CRException : Exception
	{
		/// <summary>
		/// Initialize new instance of Exception class.
		/// </summary>
		public CRException()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the Exception class with a specified error message.
		/// </summary>
		/// <param name="message"></param>
		public CRException(string message)
			: base (message)
		{
		}
	}
}
