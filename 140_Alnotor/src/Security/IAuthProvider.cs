/*
 * Auth provider contract with hooks on a WebRequest and an HttpWebResponse, plus state about the
 * last unauthorized response.
 */
using System.Collections.Generic;
using System.Net;

namespace Alnotor.Security
{
	public interface IAuthProvider
	{
		void Request(WebRequest webRequest);
		void Response(HttpWebResponse httpResponse);
		Dictionary<string, string> UnauthorizedResponseMSValues { get; }
		bool UnauthorizedLastTime { get; }
	}
}
