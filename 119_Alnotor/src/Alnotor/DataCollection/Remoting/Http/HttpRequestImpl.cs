/*
 * Implements HttpWorkerRequest over a Session: the local port comes from the session's channel,
 * and headers are kept in a string dictionary. Parse splits a raw request on CRLF, requires
 * HTTP/1.1 in the request line and reads 'Name: value' lines, skipping lines without the
 * separator.
 */
using System;
using System.Web;
using System.Collections.Specialized;

namespace Alnotor.DataCollection.Remoting.Http
{
	public abstract class HttpRequestImpl : System.Web.HttpWorkerRequest
	{
		private Session session;
		private StringDictionary headers = new StringDictionary();

		protected HttpRequestImpl(Session session)
		{
			this.session = session;
		}

		public StringDictionary Headers
		{
			get { return headers; }
		}

		public override int GetLocalPort()
		{
			return session.Channel.Port;
		}

		public override string GetLocalAddress()
		{
			return headers[""];
		}

		public static HttpRequestImpl Parse(string postRequest)
		{
			// POST /testservice/DataCollection.asmx HTTP/1.1
			string[] headers = StringOperations.Split(postRequest, "\r\n");

			// A request line with fewer than three space-separated parts throws
			// IndexOutOfRangeException here.
			string[] requestUri = headers[0].Split(' ');
			string httpMethod = requestUri[0];
			string urlStr = requestUri[1];
			string httpProtocol = requestUri[2];

			if (httpProtocol != "HTTP/1.1")
				throw new System.NotSupportedException(string.Format("'{0}' protocol is not supported.", httpProtocol));

			HttpRequestImpl result = null;
			for (int i = 1; i < headers.Length; i++)
			{
				int pos = headers[i].IndexOf(": ");
				if (pos == -1) continue;
				// name is before ": ", value is after it
				result.Headers.Add(headers[i].Substring(0, pos), headers[i].Substring(pos + 2, headers[i].Length - pos - 2));
			}
			return result;
		}
	}
}
