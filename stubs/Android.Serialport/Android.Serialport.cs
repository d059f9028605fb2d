// Stand-in for the serial port library of the handhelds with a scan engine on a UART (Android.Serialport, the vendor's
// android-serialport-api binding; not in the repo): SerialPort opens the named device file at the given baud rate. No
// serial device is there: the engine's side of the line is played by SerialPort.Last.Receive(bytes), which the port's
// input stream hands to its reader (a read waits for bytes; it gives 0 once the port is closed).
using System.Collections.Concurrent;
using System.IO;

namespace Android.Serialport
{
    public class SerialPort : Java.Lang.Object
    {
        readonly PortStream input = new PortStream();

        /// <summary>The port opened last (the device's one scan engine line).</summary>
        public static SerialPort Last { get; private set; }

        public SerialPort(Java.IO.File device, int baudrate, int flags)
        {
            Last = this;
        }

        public Stream InputStream => input;

        /// <summary>Bytes the scan engine sends down the line.</summary>
        public void Receive(byte[] data) => input.Chunks.Add(data);

        protected override void Dispose(bool disposing)
        {
            input.Chunks.CompleteAdding();
            base.Dispose(disposing);
        }

        class PortStream : Stream
        {
            internal readonly BlockingCollection<byte[]> Chunks = new BlockingCollection<byte[]>();

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (!Chunks.TryTake(out byte[] chunk, System.Threading.Timeout.Infinite)) return 0;
                int size = System.Math.Min(count, chunk.Length);
                System.Array.Copy(chunk, 0, buffer, offset, size);
                return size;
            }

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new System.NotSupportedException();
            public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
            public override void SetLength(long value) => throw new System.NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
        }
    }
}
