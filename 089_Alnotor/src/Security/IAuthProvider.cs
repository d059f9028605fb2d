/*
 * Lets an authentication scheme receive each outgoing web request and each HTTP response, and
 * report whether the last reply was unauthorized.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Alnotor.Security
{
	public interface IAuthProvider
	{
		void Request(WebRequest webRequest);
		void Response(HttpWebResponse httpResponse);
		Dictionary<string, string> UnauthorizedResponseMSValues{get;}
		Boolean UnauthorizedLastTime{get;}
	}
}
