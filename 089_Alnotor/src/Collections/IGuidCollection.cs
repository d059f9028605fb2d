using System;
using System.Runtime.InteropServices;

namespace Alnotor.Collections
{
	/// <summary>
	/// Apply this interface to do thread-safe or COM-remoted collections.
	/// </summary>
	[ComVisible(false)]
	public interface IGuidCollection 
	{
		/// <summary>
		/// Exposes the collection's identifier as a string.
		/// </summary>
		String GuidCollection { get; set; }
	}
}
