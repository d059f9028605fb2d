/*
 * Wraps one HttpListener context so a request handler can read the client's request and write the
 * response through a single object. The constructor only stores the context. ProcessOneRequest
 * must run first, because it fills the request, response and stream fields that nearly every other
 * member uses. It then hands this connection to a Request_next and, when that finishes, records
 * the last action names. Each body read or write stamps the time of last activity, and the idle
 * and dead checks are measured from that time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

using Alnotor;
using Alnotor.Hosting;

namespace Cassini
{
    internal class Connection_next
    {
        private Host_next _host;

        /// <summary>
        /// Idle limit in milliseconds, compared with ConnectionNotWorkingMsek. It is static, so a
        /// change applies to every connection.
        /// </summary>
        private static int _CONNECTION_DEAD_TIMEOUT = 3600000; //3600 sec
        public static int CONNECTION_DEAD_TIMEOUT
        {
            get { return _CONNECTION_DEAD_TIMEOUT; }
            set { _CONNECTION_DEAD_TIMEOUT = value; }
        }

        private HttpListenerContext _listenerContext = null;
        private HttpListenerRequest _listenerRequest = null;
        private HttpListenerResponse _listenerResponse = null;
        private Stream _requestStream = null;
        private Stream _responseStream = null;

        /// <summary>
        /// Set on construction and after each body read or write. Header-only writes do not update
        /// it.
        /// </summary>
        private DateTime _lastStreamOperationTime = DateTime.MinValue;
        private void UpdateLastStreamOperationTime()
        {
            _lastStreamOperationTime = DateTime.Now;
        }

        public bool IsConnectionDead
        {
            get
            {
                // For example, with the default 3600000 and last activity 3600001 ms ago, the
                // connection counts as dead.
                if (ConnectionNotWorkingMsek >= CONNECTION_DEAD_TIMEOUT)
                    return true;
                return false;
            }
        }

        public double ConnectionNotWorkingMsek
        {
            get
            {
                return (DateTime.Now - _lastStreamOperationTime).TotalMilliseconds;
            }
        }
        
        public bool IsNotWorkingSended { get; set; }
        public string DiagnosticsInfo
        {
            get
            {
                // Reads the address through RemoteIp, so it needs ProcessOneRequest to have run.
                return "IP=" + RemoteIp + ". Last operation time: " + _lastStreamOperationTime.ToString();
            }
        }

        public Connection_next(Host_next host, HttpListenerContext listenerContext)
        {
            this._host = host;
            this._listenerContext = listenerContext;
            UpdateLastStreamOperationTime();
        }

        internal HttpListenerContext Context
        {
            get
            {
                return _listenerContext;
            }
        }
        public bool IsSecure
        {
            // These request-backed properties dereference _listenerRequest, which stays null until
            // ProcessOneRequest sets it.
            get { return _listenerRequest.IsSecureConnection; }
        }

        public string Protocol
        {
            get { return "HTTP/" + _listenerRequest.ProtocolVersion; }
        }
        public string RawUrl
        {
            get { return _listenerRequest.RawUrl; }
        }
        public string HttpMethod
        {
            get { return _listenerRequest.HttpMethod; }
        }
        public string RemoteIp
        {
            get { return _listenerRequest.RemoteEndPoint.Address.ToString(); }
        }
        public string LocalIp
        {
            get { return _listenerRequest.LocalEndPoint.Address.ToString(); }
        }
        /// <summary>
        /// Host name of the request URL, or the local address
        /// </summary>
        public string ServerName
        {
            get
            {
                if (_listenerRequest.Url != null)
                {
                    return _listenerRequest.Url.Host;
                }
                return LocalIp;
            }
        }
        public String LastSoapAction { get; set; }
        public String LastStreamAction { get; set; }
        public String LastAction
        {
            get
            {
                // The stream request name wins when present; otherwise the SOAP action name is
                // returned, which may itself be null.
                if (string.IsNullOrEmpty(LastStreamAction))
                    return LastSoapAction;
                return LastStreamAction;
            }
        }

        /// <summary>
        /// Marked volatile, so other threads reading IsConnected see the latest value set by
        /// ProcessOneRequest or Close.
        /// </summary>
        private volatile bool _isConnected = false;
        public bool IsConnected
        {
            get { return _isConnected; }
        }

        public System.Collections.Specialized.NameValueCollection AllHeaders
        {
            get { return _listenerRequest.Headers; }
        }

        public string RequestContentType
        {
            get { return _listenerRequest.ContentType; }
        }

        /// <summary>
        /// Process one request received from the client
        /// </summary>
        public void ProcessOneRequest()
        {
            // With a null context nothing is set up, and IsConnected stays false.
            if (_listenerContext != null)
            {
                _isConnected = true;
                _listenerRequest = _listenerContext.Request;
                _listenerResponse = _listenerContext.Response;

                // Use the context's streams in order to follow what other
                // might have done with its filters
                _responseStream = _listenerResponse.OutputStream;

                // A request with no headers at all gets a 400 and is closed before the request
                // stream is even fetched.
                if (_listenerRequest.Headers.Count == 0)
                {
                    WriteErrorAndClose(400);
                    return;
                }
                _requestStream = _listenerRequest.InputStream;

                Request_next request = new Request_next(_host, this);
                System.Diagnostics.Stopwatch oSw = new System.Diagnostics.Stopwatch();
                try
                {
                    oSw.Start();
                    request.Process();
                }
                catch (Exception e)
                {
                    // Errors from Process are logged at trace level and swallowed, so the caller
                    // never sees a failure. The response is left in whatever state Process
                    // reached.
                    Alnotor.Log.Write("Process request error... ", e, Alnotor.Log.LogType.Trace);
                    return;
                }
                finally
                {
                    // Action names are recorded even when Process threw. Errors while reading them
                    // are ignored.
                    try
                    {
                        oSw.Stop();
                        LastSoapAction = request.GetSoapActionName();
                        LastStreamAction = request.GetStreamRequest();
                    }
                    catch { }
                }
            }
        }

        public void Write100Continue()
        {
            // Sends status 100 with no body and keep-alive, through the same path as a full
            // response.
            WriteEntireResponseFromString(100, null, null, true);
        }

        public byte[] PostedContent
        {
            get
            {
                // Every access reads from the request stream again, consuming what it returns.
                return ReadRequestBodyAll();
            }
        }

        public void WriteEntireResponseFromString(int statusCode, string extraHeaders,
            string body, bool keepAlive)
        {
            try
            {

                // Length is the UTF-8 byte count, not the character count, so it matches the bytes
                // written. For example, two Cyrillic letters count as 4.
                int length = (body != null) ? Encoding.UTF8.GetByteCount(body) : 0;

                MakeResponseHeaders(statusCode, extraHeaders, length, keepAlive, _host.Version, "text/html; charset=utf-8");

                byte[] bytes = (body != null) ? Encoding.UTF8.GetBytes(body) : new byte[0];

                _responseStream.Write(bytes, 0, length);
                UpdateLastStreamOperationTime();
            }
            catch
            {
                // Any failure while setting headers or writing closes the streams instead of
                // reaching the caller.
                Close();
            }
        }

        public void Close()
        {
            // The flag is cleared first, so IsConnected reads false even if closing a stream
            // throws.
            _isConnected = false;
            try
            {
                _requestStream.Close();
                _responseStream.Close();
            }
            catch (Exception)
            {
            }
        }

        public void WriteErrorAndClose(int statusCode)
        {
            WriteErrorAndClose(statusCode, null);
        }

        public void WriteErrorAndClose(int statusCode, string message)
        {
            string body = Messages.FormatErrorMessageBody(statusCode, _host.VirtualPath, _host.Version);
            // A non-empty message is appended inside an HTML comment, so it travels in the body
            // without being displayed.
            if (message != null && message.Length > 0)
                body = body + "\r\n" + "<!--\r\n" + message + "\r\n" + "-->";
            WriteEntireResponseFromString(statusCode, null, body, false);
        }
        public void WriteInfoAndClose()
        {
            string stat = "";
            // Statistics come from an optional registered callback. If none is set, or it throws,
            // the info page is built with an empty statistics string.
            IHostingStatistic oLink = HostingCallBack.StatisticGenerateCallBacks;
            if (oLink != null)
                try
                {
                    stat = oLink.OnRequestStatisticBody();
                }
                catch
                {
                }

            string strBody = Messages.FormatInfoMessageBody(_host.ServerName, _host.StartTime, _host.WorkingTime, _host.Version, stat);
            WriteEntireResponseFromString(200, null, strBody, false);
        }
        public void WriteHeaders(int statusCode, string extraHeaders)
        {
            try
            {
                // Passing -1 leaves Content-Length unset, so later WriteBody calls can send a body
                // of any size. Errors while setting headers are swallowed.
                MakeResponseHeaders(statusCode, extraHeaders, -1, false, _host.Version, "text/html; charset=utf-8");
            }
            catch
            {
            }
        }
        public void WriteBody(byte[] data, int offset, int length)
        {
            // Unlike the full-response writers, a failure here reaches the caller.
            _responseStream.Write(data, offset, length);
            UpdateLastStreamOperationTime();
        }

        public byte[] Read(int maxBytes, out int bytesRead)
        {
            return ReadRequestBody(maxBytes, out bytesRead);
        }

        private byte[] ReadRequestBodyAll()
        {
            int bytesRead = 0;
            // An unknown length makes ContentLength64 -1, which ReadRequestBody treats as "read
            // until the stream ends".
            return ReadRequestBody((int)_listenerRequest.ContentLength64, out bytesRead);
        }

        /// <summary>
        /// Largest amount requested by one read call, and the largest starting buffer: 64 KiB.
        /// </summary>
        private const int ack_size = 65536;
        private byte[] ReadRequestBody(int maxBytes, out int bytesRead)
        {
            bytesRead = 0; 
            // Zero or a negative value means no limit. The stream is copied in 64 KiB chunks into
            // a MemoryStream until Read returns 0. On this path bytesRead stays 0, and the array
            // length gives the size.
            if (maxBytes <= 0)
            {
                byte[] buffer1 = new byte[ack_size];
                using (MemoryStream oStr = new MemoryStream())
                {
                    int readByte;
                    while ((readByte = _requestStream.Read(buffer1, 0, buffer1.Length)) > 0)
                    {
                        oStr.Write(buffer1, 0, readByte);
                        UpdateLastStreamOperationTime();
                    }
                    return oStr.ToArray();
                }
            }

            // The buffer starts at no more than 64 KiB and doubles only when full, capped at
            // maxBytes. For example, maxBytes 200000 gives sizes 65536, then 131072, then 200000.
            byte[] buffer = new byte[Math.Min(maxBytes, ack_size)];
            try
            {
                if (_listenerRequest.HasEntityBody)
                {
                    while (bytesRead < maxBytes)
                    {
                        // Grow the buffer only as data actually arrives
                        if (bytesRead == buffer.Length)
                        {
                            int newSize = (int)Math.Min((long)maxBytes, (long)buffer.Length * 2);
                            Array.Resize(ref buffer, newSize);
                        }
                        // Each read asks for no more than 64 KiB and no more than the space left
                        // in the buffer.
                        int readSizeMax = Math.Min(ack_size, buffer.Length - bytesRead);
                        if (readSizeMax <= 0)
                            break;
                        int readSize = _requestStream.Read(buffer, bytesRead, readSizeMax);
                        // A zero read means the client sent fewer than maxBytes, so the loop stops
                        // with what has arrived.
                        if (readSize <= 0)
                            break;
                        bytesRead += readSize;
                        UpdateLastStreamOperationTime();
                    }
                }
                else
                {
                    return new byte[0];
                }
            }
            catch(HttpListenerException)
            {
                // Listener errors are rethrown. Any other read error is logged, and the bytes
                // gathered so far are returned.
                throw;
            }
            catch (Exception e)
            {
                Alnotor.Log.Write("Ошибка чтения входящего потока запроса.",e);
            }
            // Trims the buffer to the bytes actually received, so its length tells callers the
            // size.
            if (buffer.Length != bytesRead)
                Array.Resize(ref buffer, bytesRead);
            return buffer;
        }

        private void MakeResponseHeaders(int statusCode, string moreHeaders, int contentLength, bool keepAlive, string version, string contentType)
        {
            // Every writer calls this before writing any body bytes, so status and headers are in
            // place before output starts.
            _listenerResponse.ProtocolVersion = new Version(1, 1);
            _listenerResponse.StatusCode = statusCode;
            _listenerResponse.StatusDescription = System.Web.HttpWorkerRequest.GetStatusDescription(statusCode);

            _listenerResponse.AddHeader("Server", "ZalvaVik/" + version);
            _listenerResponse.AddHeader("PlatformServer", "ZalvaVik/" + version);
            _listenerResponse.AddHeader("Date", DateTime.Now.ToUniversalTime().ToString("R", DateTimeFormatInfo.InvariantInfo));
            // A negative length, as WriteHeaders passes, leaves Content-Length unset.
            if (contentLength >= 0)
            {
                _listenerResponse.AddHeader("Content-Length", contentLength.ToString());
                _listenerResponse.ContentLength64 = contentLength;
            }

            // Only false changes the connection setting; true leaves the listener's default in
            // place.
            if (keepAlive == false)
            {
                _listenerResponse.AddHeader("Connection", "Close");
                _listenerResponse.KeepAlive = keepAlive;
            }

            _listenerResponse.ContentType = contentType;

            //Не индексировать эту страницу
            _listenerResponse.AddHeader("X-Robots-Tag", "noindex");

            // Extra headers arrive as CRLF-separated "Name: value" lines, and each goes through
            // AddHeader. Lines with no colon, or that start with one, are skipped. For example,
            // "X-A: 1\r\nbad" adds only X-A with the value 1.
            if (!String.IsNullOrEmpty(moreHeaders))
            {
                String[] headerPairs = moreHeaders.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                foreach(String onePair in headerPairs)
                {
                    int p = onePair.IndexOf(":");
                    if (p > 0)
                    {
                        try
                        {
                            string name = "", value = "";

                            name = onePair.Substring(0, p).Trim();
                            if (p + 1 < onePair.Length)
                                value = onePair.Substring(p + 1).Trim();

                            AddHeader(name, value);
                        }
                        catch(Exception ex)
                        {
                            // A bad pair is logged and skipped, and the remaining pairs are still
                            // applied.
                            Log.Write("Faild parse response header pair", ex);
                        }
                    }
                }
            }

        }

        internal void WriteEntireResponseFromFile(string path, string fileName, bool keepAlive)
        {
            // A missing file with no extension is treated as a folder and retried with index.html.
            // A missing file with an extension gets a 404.
            if (!File.Exists(fileName))
            {
                if (string.IsNullOrEmpty(Path.GetExtension(fileName)))
                {
                    string indexHtml = "index.html";
                    string strPwd = @"\" + indexHtml;
                    string sPwd = "/" + indexHtml;
                    string pathIndex = string.Empty;
                    string fileNamePath = string.Empty;

                    // For a path ending in "/", the retry uses index.html whether or not it
                    // exists. If it is absent, the recursive call answers with 404, because that
                    // name has an extension.
                    if (path.EndsWith("/"))
                    {
                        pathIndex = path + indexHtml;
                        fileNamePath = fileName + strPwd;
                    }
                    else
                    {
                        // Otherwise the last segment is dropped, and the request gets a 404 when
                        // two or fewer Uri segments remain. For example, "/a/b" becomes "/a", with
                        // segments "/" and "a", so it gets a 404.
                        pathIndex = path.Substring(0, path.LastIndexOf("/"));
                        Uri oCh1 = new Uri("http://mock.org" + pathIndex);
                        if (oCh1.Segments.Length <= 2)
                        {
                            this.WriteErrorAndClose(404);
                            return;
                        }
                        // The file name is cut at its last backslash in the same way. If that
                        // folder holds index.html, both path and file get it appended. Otherwise
                        // the retry uses the folder itself, which moves one level up for folder
                        // names without an extension.
                        fileNamePath = fileName.Substring(0, fileName.LastIndexOf(@"\"));
                        if (File.Exists(fileNamePath + strPwd))
                        {
                            pathIndex = pathIndex + sPwd;
                            fileNamePath = fileNamePath + strPwd;
                        }

                    }

                    WriteEntireResponseFromFile(pathIndex, fileNamePath, keepAlive);

                    return;
                }
                WriteErrorAndClose(404);
                return;
            }

            bool success = false;
            FileStream f = null;
            try
            {
                string extension = Path.GetExtension(fileName);
                // The MIME type is looked up from the extension alone.
                string contentType = System.Web.MimeMapping.GetMimeMapping(extension);

                f = new FileStream(fileName,
                    FileMode.Open, FileAccess.Read, FileShare.Read);
                // The file is loaded into memory whole, and Content-Length is set from the number
                // of bytes the read returned.
                int fileLength = (int)f.Length;
                byte[] fileBytes = new byte[fileLength];
                int bytesRead = f.Read(fileBytes, 0, fileLength);

                MakeResponseHeaders(200, null, bytesRead, keepAlive, _host == null ? "" : _host.Version, contentType);
                _responseStream.Write(fileBytes, 0, bytesRead);
                UpdateLastStreamOperationTime();
                success = true;
            }
            finally
            {
                // Streams are closed when keep-alive is off or anything failed, and the file
                // handle is always released. Exceptions still reach the caller after this block.
                if (keepAlive == false || success == false)
                {
                    Close();
                }
                if (f != null)
                {
                    f.Close();
                }
            }
        }

        internal void AddHeader(string name, string value)
        {
            if (String.Compare(name, "Content-Length", true) == 0)
            {
                // A non-numeric value makes long.Parse throw. MakeResponseHeaders catches and logs
                // that for each pair.
                _listenerResponse.ContentLength64 = long.Parse(value);
            }
            // The page's own content type replaces the default one (under Mono the ContentType property, not the
            // header collection, is what the listener sends).
            else if (String.Compare(name, "Content-Type", true) == 0)
            {
                _listenerResponse.ContentType = value;
            }
            else
            {
                _listenerResponse.AddHeader(name, value);
            }
        }

        private void LogOutHeaders()
        {
            // Headers are dumped only while hosting message logging is switched on, one log line
            // per header.
            if (HostingLog.IsProcessMessage)
            {
                for (int i = 0; i < _listenerResponse.Headers.Count; i++)
                {
                    HostingLog.Log(String.Format("Response [HEADER]: {0} = {1}", _listenerResponse.Headers.GetKey(i), _listenerResponse.Headers.Get(i)));
                }
            }
        }

        private void LogInHeaders()
        {
            if (HostingLog.IsProcessMessage)
            {
                for (int i = 0; i < _listenerRequest.Headers.Count; i++)
                {
                    HostingLog.Log(String.Format("Request [HEADER]: {0} = {1}", _listenerRequest.Headers.GetKey(i), _listenerRequest.Headers.Get(i)));
                }
            }
        }
    }
}
