/*
 * Adds HTTP handling to Session: each received chunk is decoded as UTF-8. A chunk starting with
 * 'POST ' opens a new request through HttpRequest.ParsePOST, and any other chunk continues the
 * current request through ReadRequestData. A non-null response string is encoded back to UTF-8 for
 * Session to send; null sends nothing.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Runtime.Remoting;

namespace Alnotor.DataCollection.Remoting
{
	public class HttpSession : Session
	{
		private HttpRequest request;

		public HttpSession(Channel channel, Socket socket) : base(channel, socket)
		{
			request = new HttpRequest(this);
		}

		public HttpRequest Request
		{
			get { return request; }
		}

		protected override byte[] GetResponse() 
		{
			string data = Encoding.UTF8.GetString(ReceivedData, 0, ReceivedData.Length);
			string httpResponse = GetHttpResponseString(data, ReceivedData.Length);
			if (httpResponse == null)
				return null;
			return Encoding.UTF8.GetBytes(httpResponse);
		}

		protected virtual string GetHttpResponseString(string requestData, int contentLength)
		{
			if (requestData.StartsWith("POST "))
				return ParsePostSection(requestData);
			else if (request != null) 
				return request.ReadRequestData(requestData, contentLength);
			else
				return null;
		}

		protected string ParsePostSection(string requestData)
		{
			return request.ParsePOST(requestData);
		}
	}
}
