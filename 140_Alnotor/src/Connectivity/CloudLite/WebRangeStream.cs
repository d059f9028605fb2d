/*
 * Read-only HTTP download stream that resumes after connection failures. The constructor sends a
 * first request and takes the length, the ETag and the server's retry hints from its headers. If
 * the server accepts byte ranges, Read reopens the download from the current Position with a Range
 * header whenever a segment ends or breaks, pinning the content with If-Match. Failures are
 * retried after SleepTimeoutSec until no bytes have arrived for RetryTimeoutSec, and the first
 * fatal exception is stored and rethrown on every later Read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;

namespace Alnotor.Connectivity.CloudLite
{
	public class WebRangeStream : System.IO.Stream
    {
        /// <summary>
        /// The passed request is only a template; its URI and headers are copied into a fresh
        /// request for each attempt, so any attempt can be sent again.
        /// </summary>
        public WebRangeStream(HttpWebRequest webRequest)
        {
            RetryTimeoutSec = 100;
            SleepTimeoutSec = 10;

            _webRequest = webRequest;
            WebResponse webResponse = GetNewWebRequest(_webRequest).GetResponse();

            // Length stays -1 when the server sends no Content-Length, which makes Read use
            // open-ended ranges.
            String length = webResponse.Headers.Get("Content-Length");
            if (length != null)
            {
                _length = long.Parse(length);
            }
            _eTag = webResponse.Headers.Get("ETag");
            String sleep = webResponse.Headers.Get("Recommended-Sleep");
            if (sleep != null)
            {
                SleepTimeoutSec = int.Parse(sleep);
            }
            String retry = webResponse.Headers.Get("Recommended-Retry");
            if (retry != null)
            {
                RetryTimeoutSec = int.Parse(retry);
            }
            // Without byte-range support, Read just forwards to the response stream and does not
            // retry.
            if (webResponse.Headers.Get("Accept-Ranges")?.Contains("bytes") == true)
            {
                rangeRequest = true;
                _lastRead = DateTime.Now;
            }

            _stream = webResponse.GetResponseStream();
        }

        /// <summary>
        /// Restricted headers such as Accept or User-Agent cannot be set through Headers.Add on
        /// HttpWebRequest, so the known ones are set through their properties and any other
        /// restricted header is dropped. The method is not copied, so the new request uses the
        /// default GET.
        /// </summary>
        private HttpWebRequest GetNewWebRequest(HttpWebRequest webRequest)
        {
            HttpWebRequest httpRequest = WebRequest.Create(webRequest.RequestUri) as HttpWebRequest;
            for (int i = 0; i < webRequest.Headers.Count; i++)
            {
                String keyRequest = webRequest.Headers.AllKeys[i];
                String valueRequest = webRequest.Headers.Get(i);

                if (keyRequest == "Accept") httpRequest.Accept = valueRequest;
                else if (keyRequest == "Content-Type") httpRequest.ContentType = valueRequest;
                else if (keyRequest == "User-Agent") httpRequest.UserAgent = valueRequest;
                else if (keyRequest == "Referer") httpRequest.Referer = valueRequest;
                else if (keyRequest == "Connection") httpRequest.Connection = valueRequest;
                else if (!WebHeaderCollection.IsRestricted(keyRequest)) httpRequest.Headers.Add(keyRequest, valueRequest);
            }
            return httpRequest;
        }

        public override bool CanRead
        {
            get
            {
                return true;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return false;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override long Length
        {
            get
            {
                return _length;
            }
        }

        public override long Position { get; set; }

        public int SleepTimeoutSec { get; set; }

        public int RetryTimeoutSec { get; set; }

        /// <summary>
        /// 1 &lt;&lt; 20 is 1,048,576 bytes, the most taken from the response in one loop step.
        /// </summary>
        public int MaxReadLength { get { return 1 << 20; } }

        public override void Flush()
        {
            throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // After a fatal failure the stream stays broken, and every Read rethrows the same
            // exception.
            if (_exception != null) throw _exception;

            if (!rangeRequest)
            {
                int length = _stream.Read (buffer, offset, count);
                Position += length;
                return length;
            }

            int result = 0;

            bool hardError = false;
            while (count > 0)
            {
                // Once a known length has been fully read, the call returns what it has gathered
                // so far.
                if (Position == Length) return result;
                try
                {
                    // A null stream means the previous segment ended or failed, so a new ranged
                    // request starts at Position.
                    if (_stream == null)
                    {
                        HttpWebRequest webRequestt = GetNewWebRequest(_webRequest);
                        if (_eTag != null) webRequestt.Headers.Add("If-Match", _eTag);
                        if (Length > 0)
                        {
                            var fullLengthG = Length;
                            // Example: with Length 1000 and Position 400, 600 bytes are expected,
                            // and this is checked against the response's Content-Length below.
                            _streamBytesLeft = fullLengthG - Position;
                            webRequestt.AddRange(Position, fullLengthG);
                            WebResponse webResponse = webRequestt.GetResponse();
                            _stream = webResponse.GetResponseStream();
                            
                            String fullLength = webResponse.Headers.Get("Content-Length");
                            // A different length means the server is not resuming the same
                            // content, so the error is marked hard and is never retried.
                            if (fullLength != null && long.Parse(fullLength) != fullLengthG - Position)
                            {
                                hardError = true;
								_exception = new WebException ("Incorrect length in repeated reading");
								throw _exception;
							}
                        }
                        else
                        {
                            webRequestt.AddRange(Position);
                            // With an unknown length the counter starts at -2 and only falls, so
                            // it never reaches 0 and a segment ends only when Read returns 0
                            // bytes.
                            _streamBytesLeft = -2;
                            _stream = webRequestt.GetResponse().GetResponseStream();
                        }
                    }

                    int size = Math.Min(MaxReadLength, count);
                    // Math.Max keeps a negative return from the inner stream from moving Position
                    // backwards.
                    int bytesRead = Math.Max (0, _stream.Read(buffer, offset, size));

                    // Each successful read restarts the retry window, which is measured from
                    // _lastRead.
                    _lastRead = DateTime.Now;
                    Position += bytesRead;
                    _streamBytesLeft -= bytesRead;
                    result += bytesRead;
                    offset += bytesRead;
                    count -= bytesRead;

                    // Zero bytes or an exhausted segment closes the response, so the next loop
                    // step reopens it at the new Position.
                    if (bytesRead <= 0 || _streamBytesLeft == 0)
                    {
                        _stream.Dispose();
                        _stream = null;
                    }
                }
                catch (Exception exc)
                {
                    if (_stream != null)
                    {
                        _stream.Dispose();
                        _stream = null;
                    }

                    // Retries stop when the error is hard or when no bytes have arrived for longer
                    // than RetryTimeoutSec; a negative RetryTimeoutSec removes this time limit.
                    if (hardError || (RetryTimeoutSec >= 0 && (DateTime.Now - _lastRead) > TimeSpan.FromSeconds(RetryTimeoutSec)))
                    {
						_exception = exc;
						throw _exception;
					}
                    else if (exc is WebException)
                    {
                        WebException webExc = (WebException)exc;
                        if (webExc.Response != null && webExc.Response is HttpWebResponse)
                        {
                            // With Length unknown, a range starting past the data marks the end of the stream.
                            if (Length < 0 && ((HttpWebResponse)webExc.Response).StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                            {
                                webExc.Response.Dispose();
                                return result;
                            }
                            // These statuses mean the resource is gone or has changed (a failed
                            // If-Match gives 412), or that the range is invalid, so they are
                            // fatal. Other HTTP errors, and WebExceptions without a response, fall
                            // through to the sleep and retry.
                            switch (((HttpWebResponse)webExc.Response).StatusCode)
                            {
                                case HttpStatusCode.NotFound:
                                case HttpStatusCode.NotAcceptable:
                                case HttpStatusCode.PreconditionFailed:
                                case HttpStatusCode.RequestedRangeNotSatisfiable:
								{
									_exception = exc;
									throw _exception;
								}
                            }
                        }
                    }
					else
					{
						// Any exception that is not a WebException is fatal.
						_exception = exc;
						throw _exception;
					}
                    // Waits SleepTimeoutSec seconds before the next loop attempt.
                    System.Threading.Thread.Sleep(SleepTimeoutSec * 1000);
                }
            }
            return result;
        }
		
		public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Closes the current response stream only on the first call; later calls only reach the
        /// base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
                if (_stream != null)
                {
                    _stream.Dispose();
                    _stream = null;
                }

            }
            base.Dispose(disposing);
        }

		readonly HttpWebRequest _webRequest;

        Boolean _disposed;

        System.IO.Stream _stream;
		long _streamBytesLeft;

		Boolean rangeRequest;
		String _eTag;
		Exception _exception;

        long _length = -1;
        DateTime _lastRead = DateTime.Now;
    }
}
