/*
 * Wraps an HttpWebRequest for a zhttp or zhttps URI. It strips the first character so the scheme
 * becomes http or https, asks for gzip, and by default streams the body chunked without buffering.
 * Most members forward to the inner request, and responses come back wrapped in ZHttpWebResponse
 * carrying the zhttp URI. The SOAPAction header must be set before GetRequestStream is called,
 * because that call reads it to choose a per-method timeout from InvokeTimeouts.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Alnotor.Web
{
    class ZHttpWebRequest : WebRequest
    {
        private HttpWebRequest request;
        /// <summary>
        /// Keeps the zhttp URI so RequestUri and the response's ResponseUri report it, not the http
        /// address actually contacted.
        /// </summary>
        private Uri uri;

        internal ZHttpWebRequest(Uri uri)
        {
            string s1 = uri.AbsoluteUri.Substring(1);
            this.uri = uri;
            request = (HttpWebRequest)HttpWebRequest.Create(s1);
            request.Headers.Add("Accept-Encoding", "gzip");
            request.AllowWriteStreamBuffering = false;
            request.SendChunked = true;
            // A new HttpWebRequest has no content type, so this applies the SOAP default. Callers
            // can still replace it through ContentType.
            if (String.IsNullOrEmpty(request.ContentType))
                request.ContentType = "text/xml; charset=utf-8";
        }

        public override WebResponse GetResponse()
        {
            // The wrapper's constructor calls GetResponse on the inner request, so this blocks
            // until the server answers.
            return new ZHttpWebResponse(request, uri);
        }

        public override void Abort()
        {
            request.Abort();
        }
        public override IAsyncResult BeginGetRequestStream(AsyncCallback callback, object state)
        {
            return request.BeginGetRequestStream(callback, state);
        }
        public override IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
        {
            return request.BeginGetResponse(callback, state);
        }
        public override Stream EndGetRequestStream(IAsyncResult asyncResult)
        {
            return request.EndGetRequestStream(asyncResult);
        }
        public override WebResponse EndGetResponse(IAsyncResult asyncResult)
        {
            // The asynchronous path wraps the finished response the same way, keeping the zhttp
            // URI.
            return new ZHttpWebResponse((HttpWebResponse)request.EndGetResponse(asyncResult), uri);
        }
        public override Stream GetRequestStream()
        {
            string[] RequestHeaders = request.Headers.GetValues("SOAPAction");
            if (RequestHeaders != null && RequestHeaders.Length > 0)
            {
                string val = RequestHeaders[0];
                // Any exception while parsing the header, such as an empty value making Substring
                // throw, leaves the timeout as it was.
                try
                {
                    int pos = val.LastIndexOf("/");
                    // This takes the text after the last slash and drops the final character, the
                    // closing quote. For example, "\"ns/SHLock\"" has length 11 and pos 3, so
                    // Substring(4, 6) yields SHLock. With no slash, pos is -1 and only the last
                    // character is cut.
                    string methodName = val.Substring(pos + 1, val.Length - pos - 2);
                    request.Timeout = InvokeTimeouts.GetTimeout(methodName);
                }
                catch
                {
                    //No error processing here
                }
            }
            return request.GetRequestStream();
        }
        public override string ConnectionGroupName
        {
            get
            {
                return request.ConnectionGroupName;
            }
            set
            {
                request.ConnectionGroupName = value;
            }
        }
        public override long ContentLength
        {
            get
            {
                return request.ContentLength;
            }
            set
            {
                request.ContentLength = value;
            }
        }
        public override string ContentType
        {
            get
            {
                return request.ContentType;
            }
            set
            {
                request.ContentType = value;
            }
        }
        public override ICredentials Credentials
        {
            get
            {
                return request.Credentials;
            }
            set
            {
                request.Credentials = value;
            }
        }
        public override WebHeaderCollection Headers
        {
            get
            {
                return request.Headers;
            }
            set
            {
                request.Headers = value;
            }
        }

        public override string Method
        {
            get
            {
                return request.Method;
            }
            set
            {
                request.Method = value;
                // GET has no body, so chunking is turned off and buffering on. POST restores
                // chunked streaming. Other verbs keep whatever settings were last applied.
                if (value == "GET")
                {
                    request.SendChunked = false;
                    request.AllowWriteStreamBuffering = true;
                }
                if (value == "POST")
                {
                    request.SendChunked = true;
                    request.AllowWriteStreamBuffering = false;
                }
            }
        }
        public override int Timeout
        {
            get
            {
                return request.Timeout;
            }
            set
            {
                request.Timeout = value;
            }
        }
        public override bool PreAuthenticate
        {
            get
            {
                return request.PreAuthenticate;
            }
            set
            {
                request.PreAuthenticate = value;
            }
        }
        public override IWebProxy Proxy
        {
            get
            {
                return request.Proxy;
            }
            set
            {
                request.Proxy = value;
            }
        }
        public override Uri RequestUri
        {
            // Returns the zhttp URI, not the rewritten http one.
            get { return uri; }
        }
    }
}
