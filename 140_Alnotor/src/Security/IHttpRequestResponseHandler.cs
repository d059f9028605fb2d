/*
 * Hooks for handling an HttpRequestMessage and an HttpResponseMessage.
 */
using System.Net.Http;

namespace Alnotor.Security
{
	public interface IHttpRequestResponseHandler
	{
		void Request(HttpRequestMessage requestMessage);
		void Response(HttpResponseMessage responseMessage);
	}
}
