/*
 * Holds the state of one HTTP request on a session and drives it from head to response. ParsePOST
 * answers a bad request line or protocol with a ready-made error response. Otherwise it resets all
 * per-request state, stores the URL and headers, creates the server object and feeds the body that
 * follows to ReadRequestData. Each later chunk also goes through ReadRequestData. A null return
 * means more data is needed; once the body is complete, the SOAP call runs and the full response
 * text is returned.
 */
using System;
using System.Web;
using System.Collections.Specialized;
using Alnotor.DataCollection.Remoting;
using Alnotor.DataCollection.Remoting.Http;
using System.Web.Services;
using System.Text;

namespace Alnotor.DataCollection.Remoting
{
	public class HttpRequest
	{
		private object			serverObject = null;
		private string			requestUrl = null;
		private HttpCallContext	callContext;
		private StringDictionary headers = new StringDictionary();
		private bool			requestDone = false;
		private int				readedContentLength = 0;
		private StringBuilder	contentString = new StringBuilder();

		public HttpRequest(HttpSession session)
		{
			this.requestUrl = requestUrl;
			callContext = new HttpCallContext(session, this);
		}

		public object ServerObject
		{
			get	{ return serverObject;	}
		}

		public string RequestUrl
		{
			get	{ return requestUrl; }
		}

		public HttpCallContext CallContext
		{
			get { return callContext; }
		}

		public StringDictionary Headers
		{
			get { return headers; }
		}

		/// <summary>
		/// Parse POST...HTTP/1.1 \r\n
		/// </summary>
		public string ParsePOST(string postRequest)
		{
			string[] headers = StringOperations.Split(postRequest, "\r\n");

			// POST /testservice/DataCollection.asmx HTTP/1.1
			string[] requestUri = headers[0].Split(' ');
			if (requestUri.Length < 3)
				return "HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\n\r\n";
			string httpMethod = requestUri[0];
			string urlStr = requestUri[1];
			string httpProtocol = requestUri[2];

			if (httpProtocol != "HTTP/1.1")
				return "HTTP/1.1 505 HTTP Version Not Supported\r\nContent-Length: 0\r\n\r\n";

			// Resetting here lets one session serve several requests in a row on the same
			// connection.
			requestDone = false;
			requestUrl = urlStr;
			this.headers.Clear();
			contentString = new StringBuilder();
			readedContentLength = 0;
			for (int i = 1; i < headers.Length; i++)
			{
				int pos = headers[i].IndexOf(": ");
				// The first line without ': ', normally the blank line that ends the head, stops
				// header parsing.
				if (pos == -1) break;
				// name is before ": ", value is after it
				Headers.Add(headers[i].Substring(0, pos), headers[i].Substring(pos + 2, headers[i].Length - pos - 2));
			}
			// An unregistered URL throws out of this method as a WebException.
			serverObject = callContext.GetServerObject(requestUrl);

			// The body starts at the first '<' of the whole text, so a head with no '<' returns
			// null and waits for body chunks.
			int begin = postRequest.IndexOf("<");
			if (begin == -1) return null;
			
			string contentRequest = postRequest.Substring(begin, postRequest.Length - begin);
			return ReadRequestData(contentRequest, contentRequest.Length);
		}

		public string ReadRequestData(string requestData, int contentLength)
		{
			if (requestDone)
				return null;

			// Example: with Content-Length 300, a first chunk of 120 counts 120 and returns null,
			// and a second chunk of 180 reaches 300 and completes the call. A missing header
			// converts to 0, which completes the request at once.
			int contentLengthValue = System.Convert.ToInt32(headers["Content-Length"]);
			if (readedContentLength < contentLengthValue)
			{
				contentString.Append(requestData);
				readedContentLength += contentLength;
			}

			if (readedContentLength >= contentLengthValue || requestData.EndsWith("</soap:Envelope>"))
			{
				// Setting requestDone makes any later chunk return null instead of running the
				// call twice, until ParsePOST starts a new request.
				requestDone = true;
				SoapRequest soapReq = new SoapRequest(contentString.ToString());
				SoapResponse soapResp = callContext.Invoke(soapReq);
				string responsText = soapResp.ToSoapString();
				Console.WriteLine("Response: '{0}'", responsText);

				// The status is 200 even when the body is a SOAP fault. Content-Length counts
				// UTF-8 bytes because HttpSession encodes the text that way.
				string httpResponse =
					"HTTP/1.1 200 OK\r\nDate: " + DateTime.Now.ToUniversalTime().ToString("r") + 
					"\r\nServer: Microsoft-IIS/6.0\r\nMicrosoftOfficeWebServer: 5.0_Pub\r\nX-Powered-By: ASP.NET" + 
					"\r\nX-AspNet-Version: 1.1.4322\r\nCache-Control: private, max-age=0\r\nContent-Type: text/xml; charset=utf-8" + 
					"\r\nContent-Length: " + Encoding.UTF8.GetByteCount(responsText);
				return httpResponse + "\r\n\r\n" + responsText;
			}
			else
				return null;
		}
	}
}
