/*
 * Wraps an HttpWebResponse, either fetching it from a request or taking one already received. It
 * reports the zhttp URI as ResponseUri. When the body is read, gzip or deflate content is
 * decompressed with SharpZipLib according to Content-Encoding, and other encodings pass through
 * unchanged. The ContentLength and ContentType setters do nothing, so both properties only reflect
 * the server's headers.
 */
using System;
using System.Net;
using ICSharpCode.SharpZipLib.GZip;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace Alnotor.Web
{
    public class ZHttpWebResponse : WebResponse
    {
        private HttpWebResponse response;
        private Uri uri;

        protected ZHttpWebResponse()
        { }

        internal ZHttpWebResponse(WebRequest request, Uri uri)
        {
            this.uri = uri;
            response = (HttpWebResponse)request.GetResponse();
        }

        internal ZHttpWebResponse(HttpWebResponse response, Uri uri)
        {
            this.uri = uri;
            this.response = response;
        }
        /// <summary>
        /// This is the header value, which for compressed content is the compressed size, not the
        /// byte count GetResponseStream yields.
        /// </summary>
        public override long ContentLength
        {
            get
            {
                return response.ContentLength;
            }
            set
            { }
        }

        public override string ContentType
        {
            get
            {
                return response.ContentType;
            }
            set
            { }
        }
        public override void Close()
        {
            response.Close();
        }

        public override WebHeaderCollection Headers
        {
            get { return response.Headers; }
        }
        public override Stream GetResponseStream()
        {
            // The comparison is exact and case-sensitive, so a value like "GZIP" falls through and
            // the raw stream is returned.
            if (response.ContentEncoding == "gzip")
                return new GZipInputStream(response.GetResponseStream());
            if (response.ContentEncoding == "deflate")
                return new InflaterInputStream(response.GetResponseStream());

            return response.GetResponseStream();
        }
        public override Uri ResponseUri
        {
            get { return uri; }
        }

        /// <summary>
        /// Exposes the inner response for details this wrapper does not forward, such as the status
        /// code.
        /// </summary>
        public HttpWebResponse GetOriginalResponse()
        {
            return response;
        }
    }
}
