/*
 * Holds the state of one HTTP POST carrying a SOAP call and turns it into raw HTTP response text.
 * ParsePOST starts a request: it checks the request line, resets buffers, reads headers, looks up
 * the server object for the URL, and feeds any body in the same chunk to ReadRequestData.
 * ReadRequestData accumulates body chunks until their byte count reaches Content-Length, then
 * parses and invokes the SOAP call. It returns the full response; before that point, and after
 * completion, it returns null so nothing is sent.
 */
using System;
using System.Web;
using System.Text;
using System.Collections.Specialized;

namespace Alnotor.DataCollection.Remoting
{
	public class HttpRequest
	{

		private object serverObject = null;
		private string requestUrl = null;

		private HttpCallContext callContext;

		private bool requestDone = false;
		private StringDictionary headers = new StringDictionary();
		private int readedContentLength = 0;
		private StringBuilder contentString = new StringBuilder();

		/// <summary>
		/// Creates a simple HTTP post time request.
		/// </summary>
		/// <param name="session">Session that the request is done.</param>
		public HttpRequest(HttpSession session)
		{
			if (session.Request != null)
				requestUrl = session.Request.RequestUrl;
			callContext = new HttpCallContext(session, this);
		}

		/// <summary>
		/// Gets server object instance.
		/// </summary>
		public object ServerObject
		{
			get { return serverObject; }
		}

		/// <summary>
		/// Gets the requested url.
		/// </summary>
		public string RequestUrl
		{
			get { return requestUrl; }
		}

		public HttpCallContext CallContext
		{
			get { return callContext; }
		}

		/// <summary>
		/// Gets the dictionary of http(s) request headers.
		/// </summary>
		public StringDictionary Headers
		{
			get { return headers; }
		}

		public string ParsePOST(string postRequest)
		{
			string[] split = StringOperations.Split(postRequest, "\r\n");
			string[] metaData = split[0].Split(' ');
			if (metaData.Length < 3) return "HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\n\r\n";
			string url = metaData[1];
			string httpVersion = metaData[2];
			if (httpVersion != "HTTP/1.1") return "HTTP/1.1 505 HTTP Version Not Supported\r\nContent-Length: 0\r\n\r\n";

			// Resetting here lets one keep-alive connection carry several POSTs; each new request
			// line discards the previous body and headers.
			requestDone = false;
			requestUrl = url;
			headers.Clear();
			contentString = new StringBuilder();
			readedContentLength = 0;

			// load http request headers
			for (int i = 1; i < split.Length; i++)
			{
				int s = split[i].IndexOf(": ");
				// Header reading stops at the first line without a colon and space, normally the
				// blank line before the body. A repeated header name makes StringDictionary.Add
				// throw.
				if (s == -1)
					break;
				Headers.Add(split[i].Substring(0, s), split[i].Substring(s + 2, split[i].Length - s - 2));
			}

			serverObject = callContext.GetServerObject(requestUrl);

			// look for soap body section
			int index = postRequest.IndexOf("<");
			// The body is taken to start at the first "<" in the chunk. With no XML yet, null
			// tells the session to send nothing and wait for the body in later chunks.
			if (index == -1) return null; // continue

			string request = postRequest.Substring(index, postRequest.Length - index);
			return ReadRequestData(request, Encoding.UTF8.GetByteCount(request));
		}

		/// <summary>
		/// Reads xml request data and invokes method calls.
		/// </summary>
		/// <param name="requestData">Part of xml data to read.</param>
		/// <param name="contentLength">The length of supplied requestData.</param>
		/// <returns>A string containing the soap version of invocation result.</returns>
		public string ReadRequestData(string requestData, int contentLength)
		{
			if (requestDone) return null;

			// StringDictionary keys are case-insensitive, so any header casing matches. A missing
			// header converts to 0, so the first call completes at once. Example: Content-Length
			// 510 with 300 body bytes in the first chunk returns null; a second chunk of 210 bytes
			// brings the count to 510 and triggers the call.
			int length = Convert.ToInt32(headers["Content-Length"]);
			if (readedContentLength < length)
			{
				contentString.Append(requestData);
				readedContentLength += contentLength;
			}

			if (readedContentLength >= length)
			{
				requestDone = true;

				// parse xml request data
				// call server object method invocation
				// fetch invocation result
				SoapRequest soapRequest = new SoapRequest(contentString.ToString());
				SoapResponse response = callContext.Invoke(soapRequest);

				string xmlResponse = response.ToSoapString();

				Console.WriteLine("Response: '{0}'", xmlResponse);

				// return xml result
				return "HTTP/1.1 200 OK\r\n" +
					   "Date: " + DateTime.Now.ToUniversalTime().ToString("r") + "\r\n" +
					   "Server: Microsoft-IIS/6.0\r\n" +
					   "MicrosoftOfficeWebServer: 5.0_Pub\r\n" +
					   "X-Powered-By: ASP.NET\r\n" + 
					   "X-AspNet-Version: 1.1.4322\r\n" +
					   "Cache-Control: private, max-age=0\r\n" +
					   "Content-Type: text/xml; charset=utf-8\r\n" +
					   "Content-Length: " + Encoding.UTF8.GetByteCount(xmlResponse) +
					   "\r\n\r\n" +
					   xmlResponse;
			}

			return null;
		}

	}

}
