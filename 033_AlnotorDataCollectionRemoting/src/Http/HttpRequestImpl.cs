/*
 * Adapts a remoting session to ASP.NET's HttpWorkerRequest: the local port comes from the
 * session's channel, and headers are kept in a string dictionary. Parse splits raw request text
 * into lines, reads the URL and version from the request line, and copies each "Name: value" line
 * into the headers.
 */
using System;
using System.Web;
using System.Collections.Specialized;

namespace Alnotor.DataCollection.Remoting.Http
{
	public abstract class HttpRequestImpl : HttpWorkerRequest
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
			string[] split = StringOperations.Split(postRequest, "\r\n");
			string[] metaData = split[0].Split(' ');
			string url = metaData[1];
			string httpVersion = metaData[2];
			// Only HTTP/1.1 passes; any other version throws NotSupportedException rather than
			// producing an error response.
			if (httpVersion != "HTTP/1.1") throw new NotSupportedException(String.Format("'{0}' protocol is not supported.", httpVersion));
			
			HttpRequestImpl request = null;

			// load http request headers
			for (int i = 1; i < split.Length; i++)
			{
				int s = split[i].IndexOf(": ");
				if (s == -1)
					continue;
				request.Headers.Add(split[i].Substring(0, s), split[i].Substring(s + 2, split[i].Length - s - 2));
			}

			return request;
		}

	}
}
