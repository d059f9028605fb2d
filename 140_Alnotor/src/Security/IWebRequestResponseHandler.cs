/*
 * Hooks for handling a WebRequest and an HttpWebResponse.
 */
using System.Net;

namespace Alnotor.Security
{
	public interface IWebRequestResponseHandler
	{
		void Request(WebRequest webRequest);
		void Response(HttpWebResponse httpResponse);
	}
}
