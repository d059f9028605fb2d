/*
 * Wraps a connected Android Bluetooth socket as a forward-only .NET Stream: writes go straight to
 * the socket's output stream and are flushed at once, while reads come from its input stream by
 * several strategies. Read waits up to five seconds for the first bytes, then drains more with
 * short waits. It uses one pending ReadAsync whose result is buffered across calls, so a timed-out
 * read is not lost. The other readers poll the native available count, block outright or honour a
 * cancellation token, and WriteAndReadResponse sends a command and collects an ASCII reply by
 * polling. Closing or disposing closes the socket and sets it to null, after which the capability
 * properties report false or -1.
 */
using System;
using System.IO;
using System.Runtime;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using System.Threading;
using System.Threading.Tasks;
using Alnotor;
using Android.Runtime;
using System.Text;
using Alnotor.Printing;


namespace Alnotor.Warehouse.Compact.Bluetooth
{
    public class BluetoothStream : Stream, IWriteAndReadFromStream
    {
        /// <summary>
        /// Milliseconds; used for both the read and the write timeout and as the first wait in
        /// Read.
        /// </summary>
        const int READ_TIMEOUT = 5000;

        BluetoothSocket _socket;

        /// <summary>
        /// State of the single outstanding ReadAsync. Its bytes land in _pendingBuffer, and
        /// _pendingStart/_pendingLength mark the slice not yet handed to a caller. While
        /// _pendingLength is above zero no new read is started.
        /// </summary>
        Task<int> _pendingRead;
        byte[] _pendingBuffer;
        int _pendingStart;
        int _pendingLength;

        public BluetoothStream(BluetoothSocket socket)
        {
            _socket = socket;

            // Timeouts are set only when the socket streams support them
            // https://developer.android.com/reference/android/bluetooth/BluetoothSocket#getInputStream()

            if (_socket.InputStream.CanTimeout) _socket.InputStream.ReadTimeout = READ_TIMEOUT;
            // The write timeout reuses the read constant.
            if (_socket.OutputStream.CanTimeout) _socket.OutputStream.WriteTimeout = READ_TIMEOUT;

        }

        public BluetoothSocket GetSocket()
        {
            return _socket;
        }

        public override void Close()
        {
            // Stream.Close calls Dispose(true), which already runs CloseSocket and nulls the
            // socket, so the call below then finds nothing to close; any failure is logged, not
            // thrown.
            base.Close();

            try
            {
                CloseSocket();
            }
            catch (Exception ex) { Log.Write("BluetoothStream.Close", ex); };
        }

        #region Stream overrides

        public override bool CanRead
        {
            get
            {
                if (_socket == null) return false;
                if (_socket.InputStream == null) return false;
                return _socket.InputStream.CanRead;
	        }
        }

        public override bool CanSeek { get { return false; } }

        public override bool CanWrite
        {
            get
            {
                if (_socket == null) return false;
                if (_socket.OutputStream == null) return false;
                return _socket.OutputStream.CanWrite;
            }
        }
        public override bool CanTimeout
        {
            get
            {
                if (_socket == null) return false;
                if (_socket.InputStream == null) return false;
                if (_socket.OutputStream == null) return false;

                // Reports true only if both directions support timeouts, not just one.
                if (_socket.InputStream.CanTimeout && _socket.OutputStream.CanTimeout)
                    return true;

                return false;
            }
        }

        public override int ReadTimeout
        {
            get
            {
                if (_socket == null) return -1;
                if (_socket.InputStream == null) return -1;
                return _socket.InputStream.ReadTimeout;
            }
            set
            {
                if (_socket == null) return;
                if (_socket.InputStream == null) return;
                _socket.InputStream.ReadTimeout = value;
            }
        }

        public override int WriteTimeout
        {
            get
            {
                if (_socket == null) return -1;
                if (_socket.OutputStream == null) return -1;
                return _socket.OutputStream.WriteTimeout;
            }
            set
            {
                if (_socket == null) return;
                if (_socket.OutputStream == null) return;
                _socket.OutputStream.WriteTimeout = value;
            }
        }

        public override void Flush()
        {
            _socket.OutputStream.Flush();
        }

        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Проблемы. В связи с тем, что сокет блокирующей., как ни ставь ReadTimeout, он все равно будет ждать сколько нать. 
            // Выборки InputRead.Available() не приводят к желаемому результату - он будет всегда возвращать 0, если читать не
            // сделать блокирующую call-у. Если же сделать Read несколько раз за эту выборку, то он в любом случае вернет только
            // 1 байт.

            int readTotal = ReadInternal(buffer, offset, count, READ_TIMEOUT);
            // Nothing within five seconds gives 0. Otherwise, for count 10 with 4 bytes first, the
            // loop keeps asking for the remaining 6 until a short wait yields nothing or count
            // reaches 0.
            if (readTotal <= 0) return 0;
            int result = readTotal;
            offset += readTotal;
            count -= readTotal;

            while (count > 0)
            {
                // Once data has started, further bytes are only collected if they arrive within
                // 100 ms of each call.
                readTotal = ReadInternal(buffer, offset, count, 100);
                if (readTotal <= 0) break;

                result += readTotal;
                offset += readTotal;
                count -= readTotal;
            }
            return result;
        }
        /// <summary>
        /// Never waits for data: it reads only what the Java stream reports as available, capped at
        /// count, and stops at the first empty poll. Bytes held in _pendingBuffer by ReadInternal
        /// are not returned here.
        /// </summary>
        public int ReadLastBlock(byte[] buffer, int offset, int count)
        {
            int result = 0;
            while (count > 0)
            {
                int readBytes = 0;
                try
                {
                    // мы же в теории все блоки кроме последнего прочитали, и знаем что в последней выборке тоже еще что-то быть должно, поэтому прямо действуем через типизированный InputStream
                    var inputStream = _socket.InputStream as InputStreamInvoker;
                    // The cast reaches the underlying Java stream, whose available() reports bytes
                    // readable without blocking.
                    var available = inputStream.BaseInputStream.Available();

                    if (available > 0)
                    {
                        readBytes = _socket.InputStream.Read(buffer, offset, Math.Min(available, count));
                    }

                }
                //Интерфейс управления активностью сокета может уже не существовать
                catch (AggregateException) { }
                catch (Exception ex) { Log.Write("BluetoothStream.ReadInternal. Unexpected exception", ex); };

                if (readBytes <= 0) break;
                result += readBytes;
                offset += readBytes;
                count -= readBytes;
            }
            return result;
        }

        /// <summary>
        /// No waiting logic of its own; it blocks as long as the input stream does and lets its
        /// exceptions reach the caller.
        /// </summary>
        public int ReadSyncBlocked(byte[] buffer, int offset, int count)
        {
            // читаем блокирующим алгоритмом, в котором вылетает исключение потока, когда сокет закрыт
            return _socket.InputStream.Read(buffer, offset, count);
        }
        /// <summary>
        /// Blocks on ReadAsync until it completes or the token cancels it. Wait wraps both a
        /// failure and a cancellation in an AggregateException, so both are logged and end in the
        /// connection check below.
        /// </summary>
        public int ReadWithCancelation(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            try
            {
                using (Task<int> readTask = _socket.InputStream.ReadAsync(buffer, offset, count, cancellationToken))
                {
                    readTask.Wait();
                    if (readTask.Exception != null)
                    { 
                        throw readTask.Exception;
                    }

                    return readTask.Result;
                }
            }
            catch (AggregateException ex)
            {
                Log.Write("BluetoothStream.ReadWithCancelation Aggregated exception, " + ex.Message+" ", ex);
                // A single inner error mentioning "closed" gets a one-second pause before the
                // connection is checked.
                if (ex.InnerExceptions.Count == 1 && ex.InnerExceptions[0].Message.Contains("closed") )
                {
                    Thread.Sleep(1000);
                }

            }
            catch (Exception ex) { Log.Write("BluetoothStream.ReadWithCancelation Unexpected exception", ex); };
                
            // A dropped link turns into an exception; a still-connected socket after a failed or
            // cancelled read returns 0.
            if (_socket == null || !_socket.IsConnected)
                throw new Exception("Socket closed");
            return 0;
        }
        /// <summary>
        /// Returns 0 both on timeout and on any swallowed exception, so callers cannot tell a quiet
        /// link from a failed one. On timeout the pending ReadAsync is kept, and the bytes it
        /// receives are returned by the next call.
        /// </summary>
        private int ReadInternal(byte[] buffer, int offset, int count,int timeout)
        {
            try
            {
                // Example: count 10 starts a read into a new 10-byte buffer. If it yields 6, all 6
                // are copied. If a later caller asks for 4 while 6 are pending, it gets 4, and the
                // next call gets the remaining 2 without touching the socket.
                if (_pendingLength == 0)
                {
                    if (_pendingRead == null)
                    {
                        // The buffer is sized by the count of whichever call starts the read;
                        // copies are still limited by each caller's own count.
                        _pendingBuffer = new byte[count];
                        _pendingRead = _socket.InputStream.ReadAsync(_pendingBuffer, 0, count);
                    }
                    // A timeout leaves _pendingRead in place, so the next call waits on the same
                    // task instead of starting a second read.
                    if (!_pendingRead.Wait(timeout))
                        return 0;
                    Task<int> readTask = _pendingRead;
                    _pendingRead = null;
                    _pendingStart = 0;
                    // A negative end-of-stream result is clamped to 0, so nothing is copied.
                    _pendingLength = Math.Max(readTask.Result, 0);
                }
                int copied = Math.Min(count, _pendingLength);
                Array.Copy(_pendingBuffer, _pendingStart, buffer, offset, copied);
                _pendingStart += copied;
                _pendingLength -= copied;
                return copied;
            }
            //Интерфейс управления активностью сокета может уже не существовать (изменится  _socket.InputStream  VS. локальный readTask)
            catch (AggregateException) { _pendingRead = null; }
            catch (Exception ex) { Log.Write("BluetoothStream.ReadInternal. Unexpected exception", ex); };
            return 0;

        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // Every write is flushed immediately so the bytes go out without a separate Flush
            // call.
            _socket.OutputStream.Write(buffer, offset, count);
            _socket.OutputStream.Flush();
        }

        /// <summary>
        /// Nulling the field makes repeated calls harmless and makes the properties report the
        /// stream as unusable.
        /// </summary>
        private void CloseSocket()
        {
            if (_socket != null)
            {
                _socket.Close();
                _socket = null;
            }
        }

        /// <summary>
        /// The socket is closed before the base cleanup, whatever the value of disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            CloseSocket();
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Before any reply arrives, the inner loop polls available() up to 7 times with six 50 ms
        /// sleeps between them, about 300 ms. After the first chunk it polls once per pass and
        /// stops as soon as available() is 0. No reply gives false with response null.
        /// </summary>
        public bool WriteAndReadResponse(byte[] command, out string response)
        {
            _socket.OutputStream.Write(command, 0, command.Length);
            _socket.OutputStream.Flush();
            var strBuilder = new StringBuilder();
            const int bufSize = 4096;
            byte[] buf = new byte[bufSize];
            response = null;


            var inputStream = _socket.InputStream as InputStreamInvoker;

            while (true)
            {
                int length = 0;
                try
                {
                    var tryingCount = 0;
                    int available;
                    while (true)
                    {
                        tryingCount++;
                        available = inputStream.BaseInputStream.Available();
                        // надо ответ получить, а то не ясно вернет ли он ошибку или что-то отличное от искомого
                        if (available != 0 || strBuilder.Length > 0 || tryingCount == 7) break;
                        System.Threading.Thread.Sleep(50);
                    }
                    if (available > 0)
                        length = _socket.InputStream.Read(buf, 0, buf.Length);
                    else
                        break;

                    if (length > 0)
                        strBuilder.Append(Encoding.ASCII.GetString(buf, 0, length));
                }
                catch (IOException) { break; }
            }

            if (strBuilder.Length > 0)
            {
                // A reply made only of whitespace trims to an empty string and yields false, with
                // response set to that empty string.
                response = strBuilder.ToString().Trim();
                return !string.IsNullOrEmpty(response);
            }

            return false;
        }

    }


}
