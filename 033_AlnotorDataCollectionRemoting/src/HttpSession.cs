/*
 * Gives a session HTTP behaviour by routing each received chunk to one HttpRequest that lives as
 * long as the session. A chunk beginning with "POST " starts a new request; any other chunk is
 * treated as more body for the current one. The returned text is encoded as UTF-8 and sent, and a
 * null result means nothing is sent for that chunk.
 */
using System;
using System.Text;
using System.Net.Sockets;

namespace Alnotor.DataCollection.Remoting
{
	/// <summary>
	/// Implements an end-to-end http request session.
	/// </summary>
	public class HttpSession : Session
	{

		private HttpRequest request;

		/// <summary>
		/// Creates an new http session.
		/// </summary>
		/// <param name="channel">Http channel instance for.</param>
		/// <param name="socket">Socket instance for.</param>
		public HttpSession(Channel channel, Socket socket) : base(channel, socket)
		{
			request = new HttpRequest(this);
		}

		/// <summary>
		/// Gets http request for this session.
		/// </summary>
		public HttpRequest Request
		{
			get { return request; }
		}

		protected override byte[] GetResponse()
		{
			// contentLength is the raw byte count of the chunk, so the Content-Length comparison
			// in ReadRequestData counts bytes, not characters.
			string requestData = System.Text.Encoding.UTF8.GetString(ReceivedData, 0, ReceivedData.Length);

			string result = GetHttpResponseString(requestData, ReceivedData.Length);
			if (result == null) return null;
			else return Encoding.UTF8.GetBytes(result);
		}

		protected virtual string GetHttpResponseString(string requestData, int contentLength)
		{
			/* Simple POST request http://wiki.java.net/bin/view/Scouts/CompactHttpServer
POST /test/FptFunctionService HTTP/1.1
Content-Type: text/xml; charset=utf-8
SOAPAction: "http://tempuri.org/GetNextOp"
User-Agent: Mozilla/4.0 (compatible; MSIE 6.0; MS Web Services Client Protocol 1.1.4322.2400)
Host: 127.0.0.1:6541
Content-Length: 510
Expect: 100-continue
Connection: Keep-Alive
*/

			if (requestData.StartsWith("POST "))
				return ParsePostSection(requestData);
			if (request != null)
				return request.ReadRequestData(requestData, contentLength);
			return null;
		}
		
		protected string ParsePostSection(string requestData)
		{
			return request.ParsePOST(requestData);
		}
	}
}
