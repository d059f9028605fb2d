/*
 * Collects chunks until one ends with the closing soap:Envelope tag, then passes the joined text
 * to ParsePostSection as one whole request. Returning null until then sends nothing. The lock
 * serializes access to the buffer, which is emptied before each request is parsed.
 */
using System;
using System.Net.Sockets;

namespace Alnotor.DataCollection.Remoting
{
    public class SoapSession : HttpSession
    {
        public SoapSession(Channel channel, Socket socket)
            : base(channel, socket)
        {
        }

        private string allReq = "";

        protected override string GetHttpResponseString(string requestData, int contentLength)
        {
            lock (this)
            {
            if (!requestData.EndsWith("</soap:Envelope>"))
            {
                allReq += requestData;
                return null;
            }

            string req = allReq + requestData;
            allReq = "";

            return ParsePostSection(req);
            }
        }

    }

}
