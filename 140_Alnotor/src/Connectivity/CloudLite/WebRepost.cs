/*
 * Uploads a stream to an HTTP endpoint, either as one multipart request or as a chunked upload,
 * and the whole upload runs inside the constructor. A stream longer than the part size first asks
 * an Upload/Start endpoint for an upload id. With an id, optional metadata is posted, then parts
 * are posted one by one from a tracked offset, and an Upload/Commit call closes the upload with
 * the number of parts. Without an id, everything goes in one multipart/form-data request. Each
 * chunked step runs inside Retry, and the last response is kept in WebResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Alnotor.Connectivity.CloudLite
{
    class WebRepost
    {
        /// <summary>
        /// Lower bound for a caller-given part size, 10,240 bytes.
        /// </summary>
        private const long MIN_UPLOAD_SIZE = 10240;

        /// <summary>
        /// Static, so a size set by one instance, including a server hint, is seen by every later
        /// upload in the process.
        /// </summary>
        private static long _uploadSize = 1 << 20; // 1 MB

        private bool useServerHint;
        private readonly HttpWebRequest _webRequest;
        private string _uploadId;
        private long _offset;
        private DateTime _lastResponse;
        private WebResponse _webResponse;

        /// <summary>
        /// uploadPartSize 0 keeps the current part size and lets the Upload/Start response replace
        /// it, and -1 forces a single request. Any other value is clamped to the range 10,240
        /// through 2,147,483,647, so 5000 becomes 10,240. The stream must report Length and, for
        /// chunked uploads, support Seek.
        /// </summary>
        public WebRepost(HttpWebRequest webRequest, System.IO.Stream dataStream, byte[] metadata, long uploadPartSize)
        {
            if (uploadPartSize == 0)
            {
                useServerHint = true;
            }
            else if (uploadPartSize == -1)
            {
                _uploadSize = -1;
            }
            else
            {
                _uploadSize = Math.Min(2147483647, Math.Max(uploadPartSize, MIN_UPLOAD_SIZE));
            }
            _webRequest = webRequest;

            SleepTimeoutSec = 10;
            RetryTimeoutSec = 100;

            SendAll(dataStream, metadata);
        }
        
        public Int32 SleepTimeoutSec { get; set; }

        public WebResponse WebResponse 
        { 
            get { return _webResponse; }
            // Closing the previous response before storing the new one releases its connection for
            // the next request.
            private set
            {
                if (_webResponse != null) _webResponse.Close();
                _webResponse = value;
            }
        }
        
        public Int32 RetryTimeoutSec { get; set; }

        void SendAll(System.IO.Stream dataStream, byte[] metadata)
        {
            // Example: with a 1 MB part size, a 3 MB stream goes through Upload/Start, while a 500
            // KB stream goes straight to a single request.
            if (dataStream.Length > _uploadSize && _uploadSize != -1)
            {
                try
                {
                    HttpWebRequest webRequest = GetNewWebRequest(_webRequest, "Upload/Start", null);
                    webRequest.Method = "GET";
                    webRequest.ContentType = "application/json";
                    WebResponse = webRequest.GetResponse();
                    String sleep = WebResponse.Headers.Get("Recommended-Sleep");
                    if (sleep != null)
                    {
                        SleepTimeoutSec = int.Parse(sleep);
                    }
                    String retry = WebResponse.Headers.Get("Recommended-Retry");
                    if (retry != null)
                    {
                        RetryTimeoutSec = int.Parse(retry);
                    }
                    if (useServerHint)
                    {
                        string newSize = WebResponse.Headers.Get("Recommended-Upload-Size");
                        if (newSize != null)
                        {
                            _uploadSize = long.Parse(newSize);
                        }
                    }

                    _uploadId = ReadUploadId(WebResponse.GetResponseStream());
                    _lastResponse = DateTime.Now;
                }
                catch (WebException webExc)
                {
                    if (webExc.Response != null && webExc.Response is HttpWebResponse)
                    {
                        switch (((HttpWebResponse)webExc.Response).StatusCode)
                        {
                            default:
                                break;
                        }
                    }
                }
            }

            if (_uploadId != null)
            {
                SendParts(dataStream, metadata);
            }
            else
            {
                SendInOneRequest(dataStream, metadata);
            }
        }

        /// <summary>
        /// Reads one block of at most 10,000 bytes and drops its first and last characters, so a
        /// quoted JSON string such as "abc" yields abc.
        /// </summary>
        private string ReadUploadId(System.IO.Stream stream)
        {
            byte[] buff = new byte[10000];
            int length = stream.Read(buff, 0, buff.Length);
            string strId = System.Text.Encoding.UTF8.GetString(buff, 0, length);

            return strId.Substring(1, strId.Length - 2);
        }

        /// <summary>
        /// Builds the single-request body and hands each piece, a byte array or the data stream, to
        /// onEnum in order: a "file" part with the data, an optional "metadata" part, then the
        /// closing boundary. The file name is the last segment of the request URI.
        /// </summary>
        private void EnumerateToSendMultiPartOneRequest(System.IO.Stream dataStream, byte[] metadata, string boundary, Action<object> onEnum)
        {
            string[] userAndName = _webRequest.RequestUri.AbsoluteUri.Split('/');
            string fileName = userAndName[userAndName.Length - 1];

            byte[] header = System.Text.Encoding.UTF8.GetBytes("--" + boundary + "\r\n");
            onEnum(header);

            header = System.Text.Encoding.UTF8.GetBytes(
                string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\";\r\nContent-Type: {2}\r\n\r\n",
                "file", fileName, "application/octet-stream"));
            onEnum(header);

            onEnum(dataStream);

            if (metadata != null)
            {
                header = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "\r\n");
                onEnum(header);

                header = System.Text.Encoding.UTF8.GetBytes(
                    string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\";\r\nContent-Type: {2}\r\n\r\n",
                    "metadata", fileName, "application/octet-stream"));
                onEnum(header);

                onEnum(metadata);
            }

            header = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            onEnum(header);
        }

        void SendInOneRequest(System.IO.Stream dataStream, byte[] metadata)
        {
            HttpWebRequest webRequest = _webRequest;

            // The boundary is built from the current tick count in hex, so each request gets a new
            // one.
            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");

            webRequest.KeepAlive = true;
            webRequest.ContentType = "multipart/form-data; boundary=" + boundary;

            using (var rs = webRequest.GetRequestStream())
            {
                EnumerateToSendMultiPartOneRequest(
                    dataStream, 
                    metadata, 
                    boundary,
                    delegate(object objW)
                    {
                        WriteWebRequestDataOnEnum(rs, objW);
                    });
            }

            // The response can carry Recommended-Upload-Size, which updates the shared part size
            // for later uploads.
            WebResponse = webRequest.GetResponse();

            string newSize = WebResponse.Headers.Get("Recommended-Upload-Size");
            if (newSize != null)
            {
                _uploadSize = int.Parse(newSize);
            }
        }

        /// <summary>
        /// Parts are numbered from 0, and when SendPart reads no data, the upload is committed with
        /// iPart as the part count. Example: 2.5 MB in 1 MB parts sends parts 0, 1 and 2; the
        /// fourth attempt reads nothing, so the commit gives 3.
        /// </summary>
        void SendParts(System.IO.Stream dataStream, byte[] metadata)
        {
            if (metadata != null)
            {
                Retry(delegate
                    {
                        SendMeta(metadata);
                    });
            }

            int iPart = 0;
            while (true)
            {
                bool bRes = false;
                Retry(delegate
                {
                    bRes = SendPart(dataStream, iPart);
                });
                if (!bRes)
                {
                    Retry(delegate
                    {
                        SendCommit(iPart);
                    });
                    break;
                }
                iPart++;
            }
        }

        /// <summary>
        /// Runs action until it succeeds. A 404, 406 or 412 response is rethrown at once. Otherwise
        /// Retry sleeps SleepTimeoutSec and tries again, until more than RetryTimeoutSec has passed
        /// since the last successful response, when the exception is rethrown. A negative
        /// RetryTimeoutSec removes the time limit.
        /// </summary>
        void Retry(Action action)
        {
            while (true)
            {
                try
                {
                    action();
                    break;
                }
                catch (Exception exc)
                {
                    if (RetryTimeoutSec >= 0 && DateTime.Now - _lastResponse > TimeSpan.FromSeconds(RetryTimeoutSec)) throw exc;
                    else if (exc is WebException)
                    {
                        WebException webExc = (WebException)exc;
                        if (webExc.Response != null && webExc.Response is HttpWebResponse)
                        {
                            switch (((HttpWebResponse)webExc.Response).StatusCode)
                            {
                                case HttpStatusCode.NotFound:
                                case HttpStatusCode.NotAcceptable:
                                case HttpStatusCode.PreconditionFailed:
                                    throw exc;
                            }
                        }
                    }
                    System.Threading.Thread.Sleep(SleepTimeoutSec * 1000);
                }
            }
        }

		/// <summary>
		/// A non-empty byte array is written as it is, and a stream is copied from its current
		/// position to its end; anything else, including an empty array, writes nothing.
		/// </summary>
		void WriteWebRequestDataOnEnum(System.IO.Stream stream, object obj)
		{
			byte[] buff = obj as byte[];
			if (buff != null && buff.Length > 0)
			{
				stream.Write(buff, 0, buff.Length);
			}
            else
            {
                System.IO.Stream iStream = obj as System.IO.Stream;
                if (iStream != null) iStream.CopyTo(stream);
            }
		}

		int GetCalculatedLengthOnEnum(object obj)
		{
			byte[] buff = obj as byte[];
			if (buff != null)
			{
				return buff.Length;
			}
			else
			{
				System.IO.Stream iStream = obj as System.IO.Stream;
                if (iStream != null)
                {
                    using (var stream = new System.IO.MemoryStream())
                    {
                        iStream.CopyTo(stream);
                        return (int)stream.Length;
                    }
                }
			}
            return 0;
		}

        void EnumerateSendMetaData(byte[] metadata, string boundary, Action<object> onEnum)
        {
            string[] userAndName = _webRequest.RequestUri.AbsoluteUri.Split('/');
            string fileName = userAndName[userAndName.Length - 1];

            byte[] header = System.Text.Encoding.UTF8.GetBytes("--" + boundary + "\r\n");
            onEnum(header);

            header = System.Text.Encoding.UTF8.GetBytes(
                string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\";\r\nContent-Type: {2}\r\n\r\n",
                "file", fileName, "application/octet-stream"));
            onEnum(header);

            onEnum(metadata);

            header = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            onEnum(header);
        }

        /// <summary>
        /// Sends the metadata as a single "file" form part to Upload/Metadata/{uploadId}; it
        /// returns true whenever no exception is thrown.
        /// </summary>
        bool SendMeta(byte[] metadata)
        {
            HttpWebRequest webRequest = GetNewWebRequest(_webRequest, "Upload/Metadata", _uploadId.ToString());

            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");

            webRequest.KeepAlive = true;
            webRequest.ContentType = "multipart/form-data; boundary=" + boundary;

            using (var rs = webRequest.GetRequestStream())
            {
                EnumerateSendMetaData(
                    metadata,
                    boundary,
                    delegate(object objW)
                    {
                        WriteWebRequestDataOnEnum(rs, objW);
                    });
            }

            WebResponse = webRequest.GetResponse();
            _lastResponse = DateTime.Now;

            return true;
        }

        /// <summary>
        /// Reads up to _uploadSize bytes from the stream's current position into one buffer and
        /// emits a "file" part holding only the bytes read. When the stream is at its end, it
        /// writes nothing and returns 0.
        /// </summary>
        int EnumSendPartData(System.IO.Stream dataStream, int iPart, string boundary, Action<object> onEnum)
        {
            byte[] allBuff = new byte[_uploadSize];
            int nReed = dataStream.Read(allBuff, 0, (int)_uploadSize);
            if (nReed <= 0) return 0;

            string[] userAndName = _webRequest.RequestUri.AbsoluteUri.Split('/');
            string fileName = userAndName[userAndName.Length - 1];

            byte[] header = System.Text.Encoding.UTF8.GetBytes("--" + boundary + "\r\n");
            onEnum(header);

            header = System.Text.Encoding.UTF8.GetBytes(
                string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\";\r\nContent-Type: {2}\r\n\r\n",
                "file", fileName, "application/octet-stream"));
            onEnum(header);

            byte[] buff = new byte[nReed];
            Array.Copy(allBuff, buff, nReed);
            onEnum(buff);

            header = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            onEnum(header);

            return nReed;
        }

        bool SendPart(System.IO.Stream dataStream, Int32 iPart)
        {
            // Seeking back to _offset on every attempt makes a retried part resend the same bytes,
            // because _offset only advances after the server responds.
            dataStream.Seek(_offset, System.IO.SeekOrigin.Begin);

            // The part URL carries the upload id, the part index and the byte offset, for example
            // id/2/2097152 for the third 1 MB part.
            HttpWebRequest webRequest = GetNewWebRequest(_webRequest, "Upload/Part", _uploadId.ToString() + "/" + iPart.ToString() + "/" + _offset.ToString());

            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");

            webRequest.ContentType = "multipart/form-data; boundary=" + boundary;

            int nReed = 0;
                
            using (var rs = webRequest.GetRequestStream())
            {
                nReed = EnumSendPartData(
                    dataStream,
                    iPart,
                    boundary,
                    delegate(object objW)
                    {
                       WriteWebRequestDataOnEnum(rs, objW); 
                    });
            }

            // No response is requested for an empty part; the caller then commits.
            if (nReed == 0) return false;

            WebResponse = webRequest.GetResponse();
            _offset += nReed;
            _lastResponse = DateTime.Now;

            return true;
        }

        void SendCommit(Int32 nParts)
        {
            HttpWebRequest webRequest = GetNewWebRequest(_webRequest, "Upload/Commit", _uploadId.ToString() + "/" + nParts.ToString());
            webRequest.ContentType = "application/json";
            // Opening and closing the request stream sends an empty POST body.
            using (var rs = webRequest.GetRequestStream()) { }
            WebResponse = webRequest.GetResponse();
            _lastResponse = DateTime.Now;
        }

        void SendCancel()
        {
            HttpWebRequest webRequest = GetNewWebRequest(_webRequest, "Upload/Cancel", _uploadId.ToString());
            webRequest.ContentType = "application/json";
            WebResponse = webRequest.GetResponse();
            _lastResponse = DateTime.Now;
        }

        /// <summary>
        /// Rewrites the template URI by path segments and copies its headers into a new POST
        /// request. For a URI ending in .../a/b/c, subPath Upload/Part gives .../a/Upload/Part/b/c,
        /// and an addPath then replaces b and c, giving .../a/Upload/Part/addPath.
        /// </summary>
        private HttpWebRequest GetNewWebRequest(HttpWebRequest webRequest, string subPath, string addPath)
        {
            List<String> paths = new List<String>(webRequest.RequestUri.AbsoluteUri.Split('/'));
            if (subPath != null) paths.Insert(paths.Count -2, subPath);
            if (addPath != null) 
            { 
                paths.RemoveAt(paths.Count-1); 
                paths.RemoveAt(paths.Count-1); 
                paths.Add(addPath); 
            }

            HttpWebRequest httpRequest = WebRequest.Create(String.Join("/", paths.ToArray())) as HttpWebRequest;
            httpRequest.Method = "POST";
            for (int i = 0; i < webRequest.Headers.Count; i++)
            {
                String keyRequest = webRequest.Headers.AllKeys[i];
                String valueRequest = webRequest.Headers.Get(i);

                // Accept and Content-Type are set through properties because HttpWebRequest
                // rejects them in Headers.Add; every other header is added as it is.
                if (keyRequest == "Accept") httpRequest.Accept = valueRequest;
                else if (keyRequest == "Content-Type") httpRequest.ContentType = valueRequest;
                else httpRequest.Headers.Add(keyRequest, valueRequest);
            }
            return httpRequest;
        }
    }
}
