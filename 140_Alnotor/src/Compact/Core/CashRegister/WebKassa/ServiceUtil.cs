/*
 * Sends a request object as a UTF-8 JSON POST body and turns the reply into a WebKassa response
 * object, through one lazily created shared instance. Post serializes the request with Converter,
 * writes the body and reads back exactly the declared content length. It first tries the reply as
 * a plain WebKassaRespondBase, so an error reply is returned as it is. Otherwise it deserializes
 * the reply as the caller's TResult, which WebKassaApi.Invoke passes as WebKassaRespondSuccess<T>.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using CodeBetter.Json;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public class ServiceUtil
    {
        private static ServiceUtil _instance;

        private ServiceUtil()
        { }

        /// <summary>
        /// Created on first read and reused by every later call; with the constructor private, this
        /// is the only way to get an instance.
        /// </summary>
        public static ServiceUtil Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ServiceUtil();
                return _instance;
            }
        }

        public WebKassaRespondBase Post<TResult>(object req, string uri)
            where TResult : WebKassaRespondBase
        {
            string json = Converter.Serialize(req);
            var data = Encoding.UTF8.GetBytes(json);

            WebRequest request = WebRequest.Create(uri);

            request.Method = "POST";
            request.ContentLength = data.Length;
            request.ContentType = "text/json";

            Stream stream = request.GetRequestStream();
            stream.Write(data, 0, data.Length);
            stream.Flush();
            stream.Close();

            WebResponse response = request.GetResponse();
            Stream responseStream = response.GetResponseStream();

            try
            {
                // A reply with no declared length (ContentLength of -1) or a zero length is
                // reported as no response.
                if (response.ContentLength <= 0)
                    throw new IOException(LR.Get("There is no response from the service."));

                var respData = new byte[response.ContentLength];
                int read = 0;
                // Read can return fewer bytes than asked for, so the loop keeps reading; a zero
                // count ends it early and only the bytes read are decoded.
                while (read < respData.Length)
                {
                    int count = responseStream.Read(respData, read, respData.Length - read);
                    if (count <= 0)
                        break;
                    read += count;
                }
                string respString = Encoding.UTF8.GetString(respData, 0, read);

                // If the reply does not parse as WebKassaRespondBase, the exception is swallowed
                // and parsing falls through to TResult.
                try
                {
                    var errorResp = Converter.Deserialize<WebKassaRespondBase>(respString);
                    if (errorResp.IsError)
                        return errorResp;
                }
                catch { }

                WebKassaRespondBase rv = Converter.Deserialize<TResult>(respString);
                return rv;
            }
            finally
            {
                stream.Close();
                responseStream.Close();
                response.Close();
            }
        }
    }
}
