/*
 * Serves one HTTP request through ASP.NET using the data a Connection_next has already read.
 * Process loads the headers and parses the request line, rejects bad or out-of-application paths,
 * then parses the headers and the posted body (ungzipping a gzip body that has no SOAPAction). It
 * brackets the work with StatisticsCore.BeginCall/EndCall and the static counters, then hands
 * itself to HttpRuntime.ProcessRequest. HttpRuntime calls back the overrides to read request data
 * and to send status, headers and body blocks. Blocks are buffered in _responseBodyBytes and
 * written by FlushResponse, which may gzip the whole body on the final flush before the header
 * block goes out.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.Configuration;
using Microsoft.Win32.SafeHandles;
using System.Text.RegularExpressions;
using Alnotor;
using Alnotor.Hosting.Statistics;



namespace Cassini
{
    /// <summary>
    /// Worker request bound to one connection; it is built with empty page and query because the
    /// real values come from the overrides, which read the fields filled by Process.
    /// </summary>
    class Request_next : SimpleWorkerRequest
    {
        /// <summary>
        /// Request header whose value StatisticsCore turns into the action name; a non-empty name
        /// makes the request a non-stream one.
        /// </summary>
        public const String SOAP_ACTION = "SOAPAction";

        // server stuff
    	Host_next _host;
        Connection_next _conn;

        // request data
        NameValueCollection _headerCollection;

        // raw url
        string _url;
        /// <summary>
        /// Content-Type returned by GetKnownRequestHeader when a SOAP request arrives without one.
        /// </summary>
        const string DEFAULT_CONTENT_TYPE = "text/xml; charset=utf-8";

        // decoded url
        string _path;
        string _filePath;
        string _pathInfo;
        string _pathTranslated;
        string _queryString;
        byte[] _queryStringBytes;

        /// <summary>
        /// Value of the Content-Length header; it stays 0 when the header is absent or unparsable,
        /// and becomes the unpacked size after ungzip.
        /// </summary>
        int _contentLength;
        /// <summary>
        /// Length of the body bytes the connection already holds; a POST with fewer bytes than
        /// _contentLength gets a 100 Continue.
        /// </summary>
        int _preloadedContentLength;
        byte[] _preloadedContent;

       
		/// <summary>
		/// Set when the posted body was ungzipped; it suppresses 100 Continue and makes the body
		/// count as fully preloaded.
		/// </summary>
		bool _unpacked;

        // headers
        string _allRawHeaders;
        /// <summary>
        /// Each entry is a two-element array: header name, then value.
        /// </summary>
        string[][] _unknownRequestHeaders;
        /// <summary>
        /// Slot per ASP.NET known-header index, filled by ParseHeaders; slots for headers not sent
        /// stay null.
        /// </summary>
        string[] _knownRequestHeaders;

        // response
        bool _headersSent;
        int _responseStatus;
        StringBuilder _responseHeadersBuilder;
        /// <summary>
        /// Response body blocks, each a private byte[] copy, held until FlushResponse writes them
        /// and replaces the list.
        /// </summary>
        ArrayList _responseBodyBytes;
        /// <summary>
        /// Blocks of the last flush, kept only when BeginCall asked for the body to be remembered,
        /// and passed to EndCall.
        /// </summary>
        ArrayList _responseBodyBytesRemember;
        /// <summary>
        /// Set once "Accept-Ranges: bytes" is sent; after that Expires and Last-Modified are
        /// dropped.
        /// </summary>
        bool _specialCaseStaticFileHeaders;
        /// <summary>
        /// Last value given to SendCalculatedContentLength; used by the compression threshold and
        /// reported to EndCall.
        /// </summary>
        int responceContentLen;

        /// <summary>
        /// Out value of BeginCall telling FlushResponse to keep the body for EndCall.
        /// </summary>
        bool _remeberResponseBody;
        /// <summary>
        /// Set by FlushResponse when the body went out gzip-compressed, and reported to EndCall.
        /// </summary>
        bool _responseBodyZiped;

        /// <summary>
        /// Characters whose presence in the decoded path makes IsBadPath reject the request.
        /// </summary>
        static char[] s_badPathChars = new char[] { '>', '<' };

 		/// <summary>
 		/// AllRequestCount and StreamRequestCount are raised when Process starts work and lowered
 		/// in its finally, so they count requests in progress; the two failure counters only grow.
 		/// </summary>
 		public static volatile int StreamRequestCount = 0;
		public static volatile int StreamRequestFailedCount = 0;
		public static volatile int AllRequestCount = 0;
		public static volatile int AllRequestFailedCount = 0;

        // ctor

        public Request_next(Host_next host, Connection_next conn) : base(String.Empty, String.Empty, null)
        {
            _host = host;
            _conn = conn;
        }


        /// <summary>
        /// True when there is no SOAP action name, which includes the case where no headers are
        /// loaded yet.
        /// </summary>
        public bool IsStreamRequest
        {
            get
            {
                return String.IsNullOrEmpty(GetSoapActionName());
            }
        }

        /// <summary>
        /// Raw URL of a stream request, empty string for a SOAP request.
        /// </summary>
        public String GetStreamRequest()
        {
            if (!IsStreamRequest)
            {
                return "";
            }
           return _url;
        }
        /// <summary>
        /// Returns empty before Process has loaded headers; otherwise StatisticsCore derives the
        /// name from the SOAPAction value, which may be null when that header is absent.
        /// </summary>
        public String GetSoapActionName()
		{
			if(_headerCollection == null || _headerCollection.Count == 0)
			{
				return "";
			}
            return StatisticsCore.GetActionName(_headerCollection.Get(SOAP_ACTION));
		}
        /// <summary>
        /// Label for statistics: the raw URL for stream requests, else the SOAP action name.
        /// </summary>
        public String GetCurrentAction()
        {
            String strStream = GetStreamRequest();
            if (!String.IsNullOrEmpty(strStream))
            {
                return strStream;
            }
            return GetSoapActionName();
        }


		/// <summary>
		/// Turned on when the application sends the SMARTS_INTCOMPRESS response header;
		/// FlushResponse then never gzips this response.
		/// </summary>
		bool ignoreCompress = false;	//Driver's parameter of Compress

		// process the request
        public void Process()
        {
            // get all the headers
            _headerCollection = _conn.AllHeaders;
			// With no headers the request cannot be parsed, so it ends with 400 before any
			// statistics are recorded.
			if(_headerCollection == null || _headerCollection.Count == 0)
			{
                _conn.WriteErrorAndClose(400);
				return;
			}
            
            // parse the url and path
            ParseRequestLine();

            // check for bad path
            if (IsBadPath())
            {
                _conn.WriteErrorAndClose(400);
                return;
            }

            // check that path is in virtual dir
            bool pathIsDir = false;
            string strRedirectToDir;
            // Paths the host does not place in the application end with 404; pathIsDir reports a
            // directory path, served below without ASP.NET.
            if (!_host.IsVirtualPathInApp(_path, out pathIsDir, out strRedirectToDir))
            {
                _conn.WriteErrorAndClose(404);
                return;
            }

            // parse the request headers
            ParseHeaders();

            // parse the posted content
            ParsePostedContent();

            _responseBodyZiped = false;
            // Must follow ParsePostedContent so the statistics see the decoded body and action;
            // the returned context goes to EndCall in the finally.
            var context = StatisticsCore.BeginCall(_conn, _conn.RemoteIp, GetCurrentAction(), IsStreamRequest, _preloadedContent, out _remeberResponseBody );
            try
            {
                // The increments sit inside try so the finally's decrements always pair with them.
                Interlocked.Increment(ref AllRequestCount);
                if(IsStreamRequest)
				{
                    Interlocked.Increment(ref StreamRequestCount);
				}

                // Only a POST whose body is not fully held and was not ungzipped asks the client
                // for the rest; an ungzipped body is already complete.
                if (_conn.HttpMethod == "POST" && !_unpacked)
                {
                    if (_contentLength > 0 && _preloadedContentLength < _contentLength)
                    {
                        // ask client for the rest of the body
                        _conn.Write100Continue();
                    }
                }

                // Directory requests are answered from the file system and skip ASP.NET; the
                // finally still records the call.
                if (pathIsDir)
                {
                    _conn.WriteEntireResponseFromFile(_path, _pathTranslated, false);
                    return;
                }

                // A GET with no body to the root or the Zalvavik names gets the info reply
                // instead of ASP.NET; paths containing "/api/" always go on.
                if (_conn.HttpMethod == "GET" && _contentLength == 0 && !_path.Contains("/api/"))
                {
                    if ( _path == "/"
                        || _path.Equals("/Zalvavik", StringComparison.OrdinalIgnoreCase) || _path.Equals("/Zalvavik/", StringComparison.OrdinalIgnoreCase)
                        || _path.Equals("/Zalvavik/Zalvavik", StringComparison.OrdinalIgnoreCase) || _path.Equals("/Zalvavik/Zalvavik/", StringComparison.OrdinalIgnoreCase))
                    {
                        _conn.WriteInfoAndClose();
                        return;
                    }
                }
                // Response state must be reset before HttpRuntime starts calling the Send methods,
                // which append to these buffers.
                PrepareResponse();

                // Sets this thread's UI culture, which the ASP.NET processing on the same thread
                // then uses.
                ParseCulture();

                // hand the processing over to HttpRuntime
                HttpRuntime.ProcessRequest(this);
            }
            catch
            {
                // Failures are counted and the exception is rethrown unchanged to the caller.
                Interlocked.Increment(ref AllRequestFailedCount);
                if (IsStreamRequest)
                {
                    Interlocked.Increment(ref StreamRequestFailedCount);
                }
                throw;
            }
            finally
            {
                // IsStreamRequest reads the same headers as at the start, so the same counters are
                // lowered that were raised.
                Interlocked.Decrement(ref AllRequestCount);
                if (IsStreamRequest)
                {
                    Interlocked.Decrement(ref StreamRequestCount);
                }

                // _responseBodyBytesRemember is non-null only if FlushResponse kept the body;
                // responceContentLen is the uncompressed length from SendCalculatedContentLength.
                StatisticsCore.EndCall(_conn, _conn.RemoteIp, GetCurrentAction(), IsStreamRequest, _responseBodyBytesRemember, responceContentLen, _responseBodyZiped,
                    context);

                // The reference is released after EndCall has used it.
                if(_remeberResponseBody)
                {
                    _responseBodyBytesRemember = null;
                }
            }
        }

        /// <summary>
        /// Chooses one language from Accept-Language and makes it the thread's UI culture; nothing
        /// changes for a missing, blank or "*" header.
        /// </summary>
        private void ParseCulture()
        {
            string acceptLanguage = _headerCollection.Get("Accept-Language");
            if (acceptLanguage == null)
                return;
            acceptLanguage = acceptLanguage.Trim();
            if (String.IsNullOrEmpty(acceptLanguage) || acceptLanguage == "*")
                return;


            // "en" stays chosen when no candidate has a q above 0, e.g. all q values are 0 or
            // unparsable.
            float maxQ = 0;
            string bestCultureName = "en";


            string[] candidates = acceptLanguage.Split(new[] { ',' });
            // A single candidate wins without looking at its q, e.g. "de;q=0.1" gives "de".
            if (candidates.Length == 1)
            {
                bestCultureName = candidates[0].Split(new[] { ';' })[0];
            }
            else
            {
                // Example "de;q=0.5,fr;q=0.8": de raises maxQ to 0.5, fr to 0.8, so fr wins; ties
                // keep the earlier candidate because the comparison is strict.
                for (int i = 0; i < candidates.Length; i++)
                {
                    string candidate = candidates[i];
                    if (String.IsNullOrWhiteSpace(candidate))
                        continue;
                    var alCandidateDescriptions = candidate.Split(new[] { ';' });
                    float q = 0;
                    // A candidate with no parameter, or an empty one as in "en;", counts as best
                    // at once and ends the scan, e.g. "de;q=0.9,en" gives "en".
                    if (alCandidateDescriptions.Length == 1 || String.IsNullOrEmpty(alCandidateDescriptions[1]))
                    {
                        bestCultureName = alCandidateDescriptions[0];
                        break;
                    }
                    string qValue = alCandidateDescriptions[1].Trim();
                    // A parameter other than q leaves q at 0, so that candidate can never beat
                    // maxQ.
                    if (qValue.StartsWith("q=", StringComparison.OrdinalIgnoreCase))
                    {
                        float temp;
                        if (float.TryParse(qValue.Substring(2), NumberStyles.Float, CultureInfo.InvariantCulture, out temp))
                        {
                            q = temp;
                        }
                        else
                        {
                            q = 0;
                        }
                    }

                    if (maxQ < q)
                    {
                        maxQ = q;
                        bestCultureName = alCandidateDescriptions[0];
                    }
                }
            }

            // A name CultureInfo rejects is only logged at diagnostic level; the request goes on
            // with the culture unchanged.
            try
            {
                var cult = new CultureInfo(bestCultureName);
                Thread.CurrentThread.CurrentUICulture = cult;
            }
			catch (CultureNotFoundException cnfe)
			{
				Log.Write("Invalid language code '" + bestCultureName + "' in Accept-Language header: '" + acceptLanguage + "'", cnfe, Log.LogType.ForDiagnostic);
			}
            catch (Exception ex)
            {
                Log.Write(String.Format("Can't parse accept language '{0}'", acceptLanguage),
                          ex,
                          Log.LogType.ForDiagnostic);
            }
        }

        // parse request into components

        void ParseRequestLine()
        {

            // Splits the raw URL at the first '?': _queryString and _queryStringBytes get the text
            // after it, _path the text before.
            _url = _conn.RawUrl;
            int iqs = _url.IndexOf('?');
            // A '?' at index 0 is not treated as a query separator, and without a query
            // _queryString stays null while the raw bytes are an empty array.
            if (iqs > 0)
            {
                _queryStringBytes = Encoding.UTF8.GetBytes(_url.Substring(iqs + 1));
                _path = _url.Substring(0, iqs);
                _queryString = _url.Substring(iqs + 1);
            }
            else
            {
                _path = _url;
                _queryStringBytes = new byte[0];
            }

            // don't assume the request path is already url-decoded
            if (_path.IndexOf('%') >= 0)
            {
                _path = System.Web.HttpUtility.UrlDecode(_path);
            }

            // A path outside the application is moved under it. LastIndexOf with start index 0
            // looks only at the first character, so "/svc.asmx" gives index 0 and becomes
            // NormalizedVirtualPath + "svc.asmx", while a path not starting with '/' is replaced
            // by NormalizedVirtualPath alone.
            if (!_path.StartsWith(_host.NormalizedVirtualPath, StringComparison.InvariantCultureIgnoreCase))
            {
                var index = _path.LastIndexOf("/", 0, StringComparison.InvariantCultureIgnoreCase);
                if (index == -1)
                {
                    _path = _host.NormalizedVirtualPath;
                }
                else
                {
                    _path = _host.NormalizedVirtualPath + _path.Substring(index + 1);
                }
            }
            else
            {
                // The application path keeps the host's spelling: clients write it in another case
                // ("/ZalvaVik/"), which Windows' ASP.NET matches and Mono's does not.
                _path = _host.NormalizedVirtualPath + _path.Substring(_host.NormalizedVirtualPath.Length);
            }
            
            // Splits file path from path info at the first '/' after the last '.', when that '.'
            // lies before the last '/'. Example "/app/svc.asmx/Run" gives file path
            // "/app/svc.asmx" and path info "/Run"; "/app/page.aspx" keeps everything as file
            // path.
            int qmi = _path.LastIndexOf('.');
            int si = _path.LastIndexOf('/');
            if (qmi >= 0 && si >= 0 && qmi < si)
            {
                int spi = _path.IndexOf('/', qmi);
                _filePath = _path.Substring(0, spi);
                _pathInfo = _path.Substring(spi);
            }
            else
            {
                _filePath = _path;
                _pathInfo = String.Empty;
            }

            //this is the only sure place that we'll have Host.VirtualPath mapped, so...
            _pathTranslated = MapPath(_filePath);
        }


        /// <summary>
        /// Runs on the decoded path, so encoded forms such as "%2e%2e" are caught too; any "..",
        /// even inside a name, rejects the request.
        /// </summary>
        bool IsBadPath()
        {
            if (_path == null)
            {
                return true;
            }

            if (_path.IndexOfAny(s_badPathChars) >= 0)
            {
                return true;
            }

            if (_path.IndexOf("..") >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sorts headers into the known-header slots and the unknown name/value pairs, and builds
        /// the raw header block used by ALL_RAW and by the SOAPAction check in ParsePostedContent,
        /// which must run after this.
        /// </summary>
        void ParseHeaders()
        {
            _knownRequestHeaders = new String[RequestHeaderMaximum];
            ArrayList unknownHeadersList = new ArrayList();

            for (int i = 0; i < _headerCollection.Count; i++)
            {
                var key = _headerCollection.GetKey(i);
                var value = _headerCollection.Get(i);

                int knownHeaderIndex = GetKnownRequestHeaderIndex(key);
                if (knownHeaderIndex >= 0)
                {
                    _knownRequestHeaders[knownHeaderIndex] = value;
                }
                else
                {
                    unknownHeadersList.Add(key);
                    unknownHeadersList.Add(value);
                }
            }

            // The list alternates name and value, so it holds Count / 2 pairs.
            int n = unknownHeadersList.Count / 2;
            _unknownRequestHeaders = new String[n][];

            int j = 0;
            for (int i = 0; i < n; i++)
            {
                _unknownRequestHeaders[i] = new String[2];
                _unknownRequestHeaders[i][0] = (string)unknownHeadersList[j++];
                _unknownRequestHeaders[i][1] = (string)unknownHeadersList[j++];
            }

            var sb = new StringBuilder();
            // The raw block lists headers only when there are two or more; otherwise it is just
            // the blank line.
            if (_headerCollection.Count > 1)
            {
                for (int i = 0; i < _headerCollection.Count; i++)
                {
                    sb.Append(_headerCollection.GetKey(i)).Append(": ").Append(_headerCollection.Get(i)).Append("\r\n");
                }
            }
            sb.Append("\r\n");

            _allRawHeaders = sb.ToString();
        }

        /// <summary>
        /// Reads Content-Length and the preloaded body; must run after ParseHeaders because it uses
        /// _knownRequestHeaders and _allRawHeaders.
        /// </summary>
        void ParsePostedContent()
        {
            string contentLengthHeader = _knownRequestHeaders[HeaderContentLength];
            if (contentLengthHeader != null)
            {
                try
                {
                    _contentLength = Int32.Parse(contentLengthHeader);
                }
                catch (Exception ex)
                {
                    Log.Write("Ошибка определения размера контента", ex);
                }
            }

            // The connection's already-read body; ASP.NET receives it through
            // GetPreloadedEntityBody.
            _preloadedContent = _conn.PostedContent;
            _preloadedContentLength = _preloadedContent.Length;

			if (_preloadedContentLength > 0)
			{
				try
				{
					// Only a body whose Content-Encoding is exactly "gzip" and whose raw headers
					// lack "SOAPAction:" is unpacked; lengths are rewritten and the encoding
					// cleared so ASP.NET sees a plain body of the unpacked size.
					if ( _knownRequestHeaders[HeaderContentEncoding] == "gzip" && !_allRawHeaders.Contains("SOAPAction:") )
					{
						_preloadedContent = ungzip(_preloadedContent);

						_preloadedContentLength = _preloadedContent.Length;
						_knownRequestHeaders[HeaderContentLength] = _preloadedContentLength.ToString();
						_contentLength = _preloadedContentLength;
						_unpacked = true;


						_knownRequestHeaders[HeaderContentEncoding] = "";
					}
				}
				catch (Exception ex)
				{
					// ungzip returns before any field is changed, so on failure the body and
					// headers stay as received.
					Log.Write("Ungzip failed while processing " + _url, ex, Log.LogType.Warning);
				}
			}
		}

		/// <summary>
		/// Decompresses in 81920-byte reads and throws once the total would pass the configured
		/// maximum request length, then drops a leading UTF-8 BOM (EF BB BF) or two leading 0xFF
		/// bytes.
		/// </summary>
		private static byte[] ungzip(byte[] preloadedContent)
		{
			using (MemoryStream msUnpacked = new MemoryStream())
			{
				using (MemoryStream msPacked = new MemoryStream(preloadedContent))
				{
					using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(msPacked, System.IO.Compression.CompressionMode.Decompress))
					{
						long maxLength = GetMaxRequestBodyLength();
						var buffer = new byte[81920];
						int read;
						while ((read = gzip.Read(buffer, 0, buffer.Length)) > 0)
						{
							// Example: maxRequestLength 4096 KB allows 4,194,304 unpacked bytes;
							// the read that would pass that throws InvalidDataException, which
							// ParsePostedContent logs.
							if (msUnpacked.Length + read > maxLength)
							{
								throw new InvalidDataException("Unpacked request body exceeds the maximum request length.");
							}
							msUnpacked.Write(buffer, 0, read);
						}
						var res = msUnpacked.ToArray();

						if (res.Length >= 3 && res[0] == 0xEF && res[1] == 0xBB && res[2] == 0xBF)
						{
				            const int forCut = 3;
                            return new ArraySegment<byte>(res, forCut, res.Length - forCut).ToArray();
						}else
                        if (res.Length >= 2 && res[0] == 0xFF && res[1] == 0xFF)
                        {
                            const int forCut = 2;
                            return new ArraySegment<byte>(res, forCut, res.Length - forCut).ToArray();
                        }
						return res;
					}
				}
			}
		}

		/// <summary>
		/// maxRequestLength is in kilobytes; the 1024L factor keeps the product in long arithmetic.
		/// With no httpRuntime section the default section value is used.
		/// </summary>
		private static long GetMaxRequestBodyLength()
		{
			var section = WebConfigurationManager.GetSection("system.web/httpRuntime") as HttpRuntimeSection;
			if (section == null)
			{
				section = new HttpRuntimeSection();
			}
			return section.MaxRequestLength * 1024L;
		}

		/// <summary>
		/// Console diagnostic: prints each byte in hex, then tries to show the bytes as UTF-8, and
		/// restores the console colour in finally.
		/// </summary>
		private static void dumpBytes(byte[] bytes, string title, ConsoleColor consoleColor = ConsoleColor.Green)
		{
			var savedConsoleColor = Console.ForegroundColor;
			Console.ForegroundColor = consoleColor;
			try
			{
				var lessData = false;

				int counter = 0;
				Console.WriteLine($"{title}, {bytes.Length} bytes:");
				// For arrays over 10000 bytes the hex dump stops after 162 bytes, since counter is
				// checked after each byte and breaks once it passes 160.
				if (bytes.Length > 10000)
				{
					Console.WriteLine("too long to dump");
					lessData = true;
				}
				foreach (var bb in bytes)
				{
					Console.Write("{0:x} ", bb);
					if (lessData)
						if (counter++ > 160)
							break;
				}

				Console.WriteLine();

				try
				{
					string UTF8enc = Encoding.UTF8.GetString(bytes);
					Console.WriteLine("trying to decode:" + UTF8enc);
				}
				catch
				{
					Console.WriteLine("decoding failed");
				}
			}
			finally
			{
				Console.ForegroundColor = savedConsoleColor;
			}
		}

		
		/// <summary>
		/// Called once per request before HttpRuntime runs: status 200, no headers sent, empty
		/// header and body buffers.
		/// </summary>
		void PrepareResponse()
		{
			_headersSent = false;
			_responseStatus = 200;
			_responseHeadersBuilder = new StringBuilder();
			_responseBodyBytes = new ArrayList();
        }

        public override string GetUriPath()
        {
            return _path;
        }

        public override string GetQueryString()
        {
            // Null when the raw URL had no query.
            return _queryString;
        }

        public override byte[] GetQueryStringRawBytes()
        {
            return _queryStringBytes;
        }

        public override string GetRawUrl()
        {
            return _url;
        }


        public override string GetHttpVerbName()
        {
            return _conn.HttpMethod;
        }

        public override string GetHttpVersion()
        {
            return _conn.Protocol;
        }


        public override bool IsSecure()
        {
            return _conn.IsSecure;
        }

        public override string GetRemoteAddress()
        {
            return _conn.RemoteIp;
        }

        /// <summary>
        /// The remote port is always reported as 0.
        /// </summary>
        public override int GetRemotePort()
        {
            return 0;
        }

        public override string GetLocalAddress()
        {
            return _conn.LocalIp;
        }

        public override string GetServerName()
        {
            return _conn.ServerName;
        }

        public override int GetLocalPort()
        {
            return _host.Port;
        }

        public override string GetFilePath()
        {
            return _filePath;
        }

        public override string GetFilePathTranslated()
        {
            return _pathTranslated;
        }
        public override string GetPathInfo()
        {
            return _pathInfo;
        }

        public override string GetAppPath()
        {
            return _host.VirtualPath;
        }

        public override string GetAppPathTranslated()
        {
            return _host.PhysicalPath;
        }


        /// <summary>
        /// The body as held after ParsePostedContent, i.e. already unpacked when it arrived
        /// gzipped.
        /// </summary>
        public override byte[] GetPreloadedEntityBody()
        {
            return _preloadedContent;
        }

		/// <summary>
		/// After ungzip both lengths are equal anyway; _unpacked also marks the body as complete.
		/// </summary>
		public override bool IsEntireEntityBodyIsPreloaded()
		{
            return (_contentLength == _preloadedContentLength) || _unpacked;
        }


        /// <summary>
        /// Reads up to size bytes from the connection and copies bytesRead of them into the
        /// caller's buffer; 0 means nothing more was read.
        /// </summary>
        public override int ReadEntityBody(byte[] buffer, int size)
        {
            int bytesRead = 0;

	        var bytes = _conn.Read(size, out bytesRead);

            if (bytes != null && bytes.Length > 0)
            {
                Buffer.BlockCopy(bytes, 0, buffer, 0, bytesRead);
            }
            return bytesRead;
        }

        public override String GetKnownRequestHeader(int index)
        {
            // For index 12, when the connection reports no request content type and a SOAP action
            // exists, the default text/xml type is given.
            if (index == 12 && _conn.RequestContentType == null && !String.IsNullOrEmpty(GetSoapActionName()))
            {
                return DEFAULT_CONTENT_TYPE;
            }
            return _knownRequestHeaders[index];
        }



        /// <summary>
        /// Linear, case-insensitive search with the invariant culture; null when the name was not
        /// sent.
        /// </summary>
        public override string GetUnknownRequestHeader(string name)
        {
            int n = _unknownRequestHeaders.Length;

            for (int i = 0; i < n; i++)
            {
                if (String.Compare(name, _unknownRequestHeaders[i][0], true, CultureInfo.InvariantCulture) == 0)
                {
                    return _unknownRequestHeaders[i][1];
                }
            }
            return null;
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return _unknownRequestHeaders;
        }


        /// <summary>
        /// Only ALL_RAW, SERVER_PROTOCOL and SERVER_SOFTWARE are answered; any other name gives an
        /// empty string, not null.
        /// </summary>
        public override string GetServerVariable(string name)
        {
           var store = String.Empty;

            switch (name)
            {
                case "ALL_RAW":
                    store = _allRawHeaders;
                    break;

                case "SERVER_PROTOCOL":
                    store = _conn.Protocol;
                    break;

                case "SERVER_SOFTWARE":
                    // A fixed product prefix followed by the host's version.
                    store = "EasyWarehouse/" + _host.Version;
                    break;
            }
            return store;
        }

        /// <summary>
        /// Maps a virtual path to a physical one. The host's mapping table is asked first with the
        /// part after NormalizedVirtualPath; otherwise the root, the application path,
        /// in-application paths and other paths are each placed under the host's physical path.
        /// </summary>
        public override string MapPath(string path)
        {
            // ASP.NET also maps the application root ("/Zalvavik") and "/", shorter than
            // NormalizedVirtualPath: they have no mapped part.
            var virtPath = path.Substring(Math.Min(path.Length, _host.NormalizedVirtualPath.Length));

            // Math.Min above keeps Substring in range, so short paths look up an empty key.
            var mapped = _host.GetMappedVirtualPathValue(virtPath);
            if (String.IsNullOrEmpty(mapped))
            {
                // The site root maps to the application folder only when the application itself
                // sits at "/"; otherwise to the system directory.
                if (path == null || path.Length == 0 || path.Equals("/"))
                {
                    if (_host.VirtualPath == "/")
                    {
                        mapped = _host.PhysicalPath;
                    }
                    else
                    {
                        mapped = Environment.SystemDirectory;
                    }

                }
                else if (_host.IsVirtualPathAppPath(path))
                {
                    mapped = _host.PhysicalPath;
                }
                else
                    if (_host.IsVirtualPathInApp(path))
                    {
                        // Example: with NormalizedVirtualPath "/app/", "/app/bin/x.dll" becomes
                        // PhysicalPath + "bin/x.dll", later normalized by PreparePhysicalPath.
                        mapped = _host.PhysicalPath + path.Substring(_host.NormalizedVirtualPath.Length);
                    }
                    else if (path.StartsWith("/"))
                    {
                        mapped = _host.PhysicalPath + path.Substring(1);
                    }
                    else
                    {
                        mapped = _host.PhysicalPath + path;
                    }
            }

            return PreparePhysicalPath(mapped);
	    }

        /// <summary>
        /// Backslash or whitespace allowed around a bare drive root.
        /// </summary>
        internal const string RegexPathSides = @"[\\\s]";
        /// <summary>
        /// Captures a drive root such as "C:\".
        /// </summary>
        internal const string RegexPathMainGroup = @"([a-zA-Z]:\\)";

        /// <summary>
        /// On Windows slashes become backslashes; a bare drive root keeps its trailing backslash
        /// ("C:\\" gives "C:\"), other paths lose backslashes and spaces at both ends ("C:\app\"
        /// gives "C:\app").
        /// </summary>
        internal static string PreparePhysicalPath(string path)
        {
            // Under Mono on Unix a rooted path keeps its slashes (the settings' trailing
            // backslash too becomes one) and only loses the trailing ones.
            if (Path.DirectorySeparatorChar == '/')
                return path.Replace('\\', '/').TrimEnd('/', ' ');
            path = path.Replace('/', '\\');
            var regexMatcher = new Regex(@"^" + RegexPathSides + "*" + RegexPathMainGroup + RegexPathSides + "*$",
                RegexOptions.Compiled);
            var match = regexMatcher.Match(path);
            if (match.Success)
            {
                path = match.Groups[1].Value;
            }
            else
            {
                path = path.Trim(new[] { '\\', ' ' });
            }
            return path;
        }

		/// <summary>
		/// Only the code is kept; FlushResponse sends it with the header block and the description
		/// is dropped.
		/// </summary>
		public override void SendStatus(int statusCode, string statusDescription)
		{
			_responseStatus = statusCode;
		}

		/// <summary>
		/// Headers are collected as text until the first flush; once headers are sent, further
		/// calls are ignored.
		/// </summary>
		public override void SendKnownResponseHeader(int index, string value)
		{
			if (_headersSent)
				return;

			switch (index)
			{
				// Suppress some attributes 
				case HttpWorkerRequest.HeaderConnection:
				case HttpWorkerRequest.HeaderDate:
				case HttpWorkerRequest.HeaderServer:
					return;

				// Fix some attributes
				case HttpWorkerRequest.HeaderAcceptRanges:
					{
						// "Accept-Ranges: bytes" is not written, but it makes later Expires and
						// Last-Modified headers be dropped; other values are written normally.
						if (value == "bytes")
						{
							_specialCaseStaticFileHeaders = true;
							return;
						}
						else
							break;
					}

				case HttpWorkerRequest.HeaderExpires:
				case HttpWorkerRequest.HeaderLastModified:
					{
						if (_specialCaseStaticFileHeaders)
							return;
						else
							break;
					}
			}

			_responseHeadersBuilder.Append(GetKnownResponseHeaderName(index));
			_responseHeadersBuilder.Append(": ");
			_responseHeadersBuilder.Append(value);
			_responseHeadersBuilder.Append("\r\n");
		}

		/// <summary>
		/// SMARTS_INTCOMPRESS is consumed as a switch: it is not written and it turns off
		/// compression for this response.
		/// </summary>
		public override void SendUnknownResponseHeader(string name, string value)
		{
			if (!_headersSent)
			{
				if (name == "SMARTS_INTCOMPRESS")
				{
					ignoreCompress = true; return;
				}
				_responseHeadersBuilder.Append(name);
				_responseHeadersBuilder.Append(": ");
				_responseHeadersBuilder.Append(value);
				_responseHeadersBuilder.Append("\r\n");
			}
		}

		/// <summary>
		/// The header text written here is what FlushResponse looks for and rewrites to the
		/// compressed size.
		/// </summary>
		public override void SendCalculatedContentLength(int contentLength)
		{
			if (!_headersSent)
			{
				_responseHeadersBuilder.Append("Content-Length: ");
				_responseHeadersBuilder.Append(contentLength.ToString());
				_responseHeadersBuilder.Append("\r\n");

				responceContentLen = contentLength;
			}
		}

		public override bool HeadersSent()
		{
			return _headersSent;
		}

		public override bool IsClientConnected()
		{
			return _conn.IsConnected;
		}

		public override void CloseConnection()
		{
			_conn.Close();
		}

		/// <summary>
		/// The data is copied because callers may reuse their buffer, as SendResponseFromFileStream
		/// does with its chunk; empty writes add no block, so every buffered block has at least one
		/// byte.
		/// </summary>
		public override void SendResponseFromMemory(byte[] data, int length)
		{
			if (length > 0)
			{
				byte[] bytes = new byte[length];
				Buffer.BlockCopy(data, 0, bytes, 0, length);
				_responseBodyBytes.Add(bytes);
			}
		}

		/// <summary>
		/// Opens the file read-only with read sharing and closes it in finally, also when sending
		/// throws.
		/// </summary>
		public override void SendResponseFromFile(String filename, long offset, long length)
		{
			if (length == 0)
				return;

			FileStream f = null;

			try
			{
				f = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
				SendResponseFromFileStream(f, offset, length);
			}
			finally
			{
				if (f != null)
				{
					f.Close();
				}
			}
		}

		/// <summary>
		/// The stream does not own the handle, so closing it leaves the caller's handle open.
		/// </summary>
		public override void SendResponseFromFile(IntPtr handle, long offset, long length)
		{
			if (length == 0)
				return;

			FileStream f = null;

			try
			{
				f = new FileStream(new SafeFileHandle(handle, false), FileAccess.Read);
				SendResponseFromFileStream(f, offset, length);
			}
			finally
			{
				if (f != null)
				{
					f.Close();
				}
			}
		}



		/// <summary>
		/// Writes the header block on the first flush and the buffered body blocks on each flush,
		/// then clears the buffer; the connection is closed on the final flush or after a write
		/// error.
		/// </summary>
		public override void FlushResponse(bool finalFlush)
		{
		    byte[] bytes = null;
		    int bytesLength = 0;

			// Compression is decided once, on the final flush, before any header is written. It
			// needs a buffered body block, more than one or a Content-Length over 1024, plus
			// "gzip" anywhere in Accept-Encoding.
			if (!ignoreCompress && finalFlush && !_headersSent) //If we are going to flush headers... compress
            {
				// Example: two buffered blocks, or one block with Content-Length 2000, qualify; a
				// single block with Content-Length 800 is sent uncompressed.
				if ((_responseBodyBytes.Count > 1) || (responceContentLen > 1024 && _responseBodyBytes.Count > 0))
				{
					var accectableEncodings = _knownRequestHeaders[GetKnownRequestHeaderIndex("Accept-Encoding")];
					if (accectableEncodings != null && accectableEncodings.Contains("gzip"))
					{
						using (var ms = new MemoryStream())
						{
							var zipStream = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress, true);

							// The first block's size becomes the chunk size for writing the
							// compressed body below.
							bytesLength = ((byte[])_responseBodyBytes[0]).Length;

							int z = 0;

							for (int i = 0; i < _responseBodyBytes.Count; i++)
							{
								var t = (byte[])_responseBodyBytes[i];
								zipStream.Write(t, 0, t.Length);
								z += t.Length;
							}

							zipStream.Close();

							bytes = ms.ToArray();

							_responseHeadersBuilder.Append("Content-Encoding");
							_responseHeadersBuilder.Append(": ");
							_responseHeadersBuilder.Append("gzip");
							_responseHeadersBuilder.Append("\r\n");

							// z is the uncompressed total, so the Content-Length text is rewritten
							// only when it equals the buffered total, e.g. "Content-Length: 3000"
							// becomes the gzip size.
							_responseHeadersBuilder.Replace("Content-Length: " + z.ToString(), "Content-Length: " + bytes.Length.ToString());
						}
					}
				}
			}


            // dump all headers as one big block
            if (!_headersSent)
            {
                // Headers go out once; later flushes send only body bytes.
                _conn.WriteHeaders(_responseStatus, _responseHeadersBuilder.ToString());
                _headersSent = true;
            }

            // dump body blocks
            bool error = false;

		    if (bytes != null)
		    {
                _responseBodyZiped = true;

                int c = 0;
                while (c < bytes.Length)
				{
                    try
                    {
                        // Writes compressed bytes in chunks the size of the first block; blocks
                        // are never empty, so the loop always advances. Example: first block 1000,
                        // gzip 2500 bytes gives writes of 1000, 1000 and 500.
                        var count = (bytes.Length - c) >= bytesLength ? bytesLength : bytes.Length - c;
					    _conn.WriteBody(bytes, c, count);
                        c += count;

                    }
                    catch (Exception exc)
                    {
                        Log.Write(exc, Log.LogType.ForDiagnostic);
                        error = true;
                        break;
                    }
				}
			}
			else
			{
				for (var i = 0; i < _responseBodyBytes.Count; i++)
				{
					var data = (byte[])_responseBodyBytes[i];
					try
					{
						// When the request carried a Content-encoding header, "Content-encoding:
						// none" is added through the connection unless the block's first byte is
						// 0x1F or its second 0x8B.
						if (_conn.AllHeaders.AllKeys.ContainsCaseInsensitive("Content-encoding"))
						{
							if (data[0] != 0x1F && data[1] != 0x8B)
							_conn.AddHeader("Content-encoding", "none");
						}

						_conn.WriteBody(data, 0, data.Length);
					}
					catch (Exception exc)
					{
						Log.Write(exc, Log.LogType.ForDiagnostic);
						error = true;
						break;
					}
				}
			}
            // Only the blocks of the latest flush are kept, and always uncompressed, because the
            // list is replaced right after.
            if (_remeberResponseBody)
            {

                _responseBodyBytesRemember = _responseBodyBytes;
            }

			// A fresh list keeps already written blocks from being sent again on the next flush.
			_responseBodyBytes = new ArrayList();
			
			// Write errors are swallowed above, so they are counted here instead of in Process's
			// catch.
			if(error)
			{
					Interlocked.Increment(ref AllRequestFailedCount);
					if (IsStreamRequest)
					{
						Interlocked.Increment(ref StreamRequestFailedCount);
					}
			}


			// The non-short-circuit OR evaluates both flags; either one closes the connection.
			if (finalFlush | error)
				_conn.Close();
        }

        /// <summary>
        /// Nothing to do: buffers are written and the connection closed in FlushResponse.
        /// </summary>
        public override void EndOfRequest()
        {
        }

        /// <summary>
        /// Returns the first non-empty segment after turning backslashes into slashes, e.g.
        /// "\app\x" gives "app"; with no segment, as for "/", the normalized input itself is
        /// returned.
        /// </summary>
        string GetRootPathElement(string path)
        {
            path = path.Replace('\\', '/');
            string[] elems = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (elems.Length == 0)
            {
                return path;
            }
            else
            {
                return elems[0];
            }
        }

        /// <summary>
        /// Largest read done at once when sending a file; longer ranges are sent in chunks of this
        /// size.
        /// </summary>
        const int FileChunkSize = 64 * 1024;


        /// <summary>
        /// A length of -1 means to the end of the file; a zero length, negative offset or range
        /// past the end sends nothing and raises no error.
        /// </summary>
        void SendResponseFromFileStream(FileStream f, long offset, long length)
        {
            long fileSize = f.Length;
            if (length == -1)
            {
                length = fileSize - offset;
            }
            if (length == 0 || offset < 0 || length > fileSize - offset)
            {
                return;
            }
            if (offset > 0)
            {
                f.Seek(offset, SeekOrigin.Begin);
            }

            // A range that fits in one chunk is read and buffered once, with no intermediate
            // flush.
            if (length <= FileChunkSize)
            {
                byte[] fileChunk = new byte[(int)length];
                int bytesRead = f.Read(fileChunk, 0, (int)length);
                SendResponseFromMemory(fileChunk, bytesRead);
            }
            else
            {
                byte[] fileChunk = new byte[FileChunkSize];
                int bytesRemaining = (int)length;
                // The chunk buffer is reused since SendResponseFromMemory copies it; a non-final
                // flush between chunks keeps only one chunk buffered at a time.
                while (bytesRemaining > 0)
                {
                    int bytesToRead = (bytesRemaining < FileChunkSize) ? bytesRemaining : FileChunkSize;
                    int bytesRead = f.Read(fileChunk, 0, bytesToRead);
                    SendResponseFromMemory(fileChunk, bytesRead);
                    bytesRemaining -= bytesRead;
                    if (bytesRemaining > 0 && bytesRead > 0)
                    {
                        FlushResponse(false);
                    }
                }
            }


        }
    }
}
