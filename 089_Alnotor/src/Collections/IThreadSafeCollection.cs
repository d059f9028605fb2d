using System;
using System.Runtime.InteropServices;

namespace Alnotor.Collections
{
	/// <summary>
	/// Apply this interface to thread-safe or COM-remoted collections. Allow callers to see whether the collection is a proxy or not.
	/// </summary>
	[ComVisible(false)]
	public interface IThreadSafeCollection
	{
		/// <summary>
		/// True when the collection is a proxy, so callers can tell a remote collection from a
		/// local one.
		/// </summary>
		Boolean IsProxyCollection { get; }

		Object RemoteProxyCountValue { set; get; }
	}
}
