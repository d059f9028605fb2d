using System;

namespace Alnotor.Licensing
{
	/// <summary>
	/// Error message for licensing
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class LicensingException : Exception
	{
		/// <summary>
		/// Holds whatever object the licence check attached through the (message, tag) constructor;
		/// null otherwise.
		/// </summary>
		public object Tag;

		public LicensingException(string message) : base(message)
		{
		}

		/// <summary>
		/// Call it for inner exception
		/// </summary>
		public LicensingException(string message, Exception exc)
			: base(message, exc)
		{
		}


		public LicensingException(string message, object tag) : base(message)
		{
			Tag = tag;
		}
	}
}
