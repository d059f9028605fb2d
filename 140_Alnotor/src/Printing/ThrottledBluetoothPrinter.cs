/*
 * Prints to a Bluetooth device by opening a new connection for each print job. The caller gets a
 * wrapper stream that splits each write into packets with pauses between them. A lock makes print
 * jobs from different threads run one at a time over the shared printer stream field. Connecting
 * is tried up to three times, waiting between failures; if none succeeds an exception is thrown,
 * wrapping the last connect error when there was one. After the caller's action the wrapper is
 * flushed, an optional pause runs, and the connection is closed even when the action throws.
 */
using System;
using System.IO;
using System.Threading;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Printing
{
    /// <summary>
    /// Bluetooth printer with packet-level throttling.
    /// Data is written in small packets with a pause between them.
    /// </summary>
    public sealed class ThrottledBluetoothPrinter : BluetoothPrinter
    {
        private const int ConnectAttempts = 3;
        private const int ReconnectDelayMs = 3000;
        /// <summary>
        /// Largest byte count passed to the device in one inner write; for example, a 1200-byte
        /// write goes out as 495, 495 and 210 bytes.
        /// </summary>
        private const int PacketSize = 495;
        /// <summary>
        /// Zero turns off the extra pause the wrapper makes after each whole Write call.
        /// </summary>
        private const int AfterLineDelayMs = 0;

        private readonly object _printLock = new object();

        public ThrottledBluetoothPrinter(string url) : base(url)
        {
        }

        public ThrottledBluetoothPrinter(Warehouse.Compact.Bluetooth.BluetoothDevice device) : base(device)
        {
        }

        public override void Print(Action<Stream> action)
        {
            lock (_printLock)
            {
                // Drops any stream left over from an earlier job, so each job starts on a new
                // connection.
                ClosePrinterStream();

                Exception connectEx = null;
                for (var attempt = 0; attempt < ConnectAttempts; attempt++)
                {
                    try
                    {
                        printerStream = _device.Connect();
                        // A Connect call that returns without throwing clears the earlier error,
                        // so a null stream from it gives the message with no inner exception.
                        connectEx = null;
                    }
                    catch (Exception ex)
                    {
                        connectEx = ex;
                        printerStream = null;
                    }

                    if (printerStream != null)
                        break;

                    ClosePrinterStream();
                    // There is no wait after the final attempt, so a total failure costs two
                    // delays of 3000 ms, not three.
                    if (attempt < ConnectAttempts - 1)
                        Thread.Sleep(ReconnectDelayMs);
                }

                if (printerStream == null)
                {
                    if (connectEx != null)
                        throw new Exception(LR.Get("Failed to connect to printer"), connectEx);
                    throw new Exception(LR.Get("Failed to connect to printer"));
                }

                // SendDelay and AfterPrintDelay are inherited from the base printer; SendDelay
                // becomes the pause between packets.
                var throttled = new ThrottledWriteStream(printerStream, SendDelay, PacketSize, AfterLineDelayMs);
                try
                {
                    action(throttled);
                    // Flushing before the pause and the close pushes out anything the inner stream
                    // still buffers.
                    throttled.Flush();
                    if (AfterPrintDelay > 0)
                        Thread.Sleep(AfterPrintDelay);
                }
                finally
                {
                    ClosePrinterStream();
                }
            }
        }

        /// <summary>
        /// Errors from Close are swallowed and the field is reset to null in all cases, so this can
        /// be called whether or not a stream is open.
        /// </summary>
        private void ClosePrinterStream()
        {
            try
            {
                if (printerStream != null)
                    printerStream.Close();
            }
            catch
            {
            }
            printerStream = null;
        }

        /// <summary>
        /// Write-only stream that forwards to the printer connection in bounded chunks; Read, Seek
        /// and SetLength throw NotSupportedException.
        /// </summary>
        private sealed class ThrottledWriteStream : Stream
        {
            private readonly Stream _inner;
            private readonly int _delayMs;
            private readonly int _packetSize;
            private readonly int _afterWriteDelayMs;

            public ThrottledWriteStream(Stream inner, int delayMs, int packetSize, int afterWriteDelayMs)
            {
                _inner = inner;
                _delayMs = delayMs;
                _packetSize = packetSize;
                _afterWriteDelayMs = afterWriteDelayMs;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                var written = 0;
                while (written < count)
                {
                    var chunk = Math.Min(_packetSize, count - written);
                    _inner.Write(buffer, offset + written, chunk);
                    // Each chunk is flushed at once, so the following pause spaces out the data as
                    // it leaves for the device, not just the buffer contents.
                    _inner.Flush();
                    written += chunk;
                    // The pause comes only between chunks, never after the last one; for example,
                    // 1200 bytes with packet size 495 gives three writes and two pauses.
                    if (_delayMs > 0 && written < count)
                        Thread.Sleep(_delayMs);
                }

                if (_afterWriteDelayMs > 0)
                    Thread.Sleep(_afterWriteDelayMs);
            }

            public override void Flush()
            {
                _inner.Flush();
            }

            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { return _inner.Length; } }
            public override long Position { get { return _inner.Position; } set { _inner.Position = value; } }

            public override int Read(byte[] buffer, int offset, int count)
            {
                throw new NotSupportedException();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }
        }
    }
}
