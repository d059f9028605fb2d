/*
 * Minimal abstract base declaring the local port and local address queries that request
 * implementations supply.
 */
namespace System.Web
{
	public abstract class HttpWorkerRequest
	{
		public HttpWorkerRequest()
		{
		}

		public abstract int GetLocalPort();

		public abstract string GetLocalAddress();
	}
}
