// Stand-in for the serial port library of the handhelds with a scan engine on a UART (Android.Serialport, the vendor's
// android-serialport-api binding; not in the repo): SerialPort opens the named device file at the given baud rate. No
// serial device is there, so no byte comes down the line: a read of the port's input stream waits until the port is
// closed and then gives 0 (the end of the stream).
using System.IO;
using System.Threading;

namespace Android.Serialport
{
    public class SerialPort : Java.Lang.Object
    {
        readonly PortStream input = new PortStream();

        public SerialPort(Java.IO.File device, int baudrate, int flags)
        {
        }

        public Stream InputStream => input;

        protected override void Dispose(bool disposing)
        {
            input.Closed.Set();
            base.Dispose(disposing);
        }

        class PortStream : Stream
        {
            internal readonly ManualResetEventSlim Closed = new ManualResetEventSlim();

            public override int Read(byte[] buffer, int offset, int count)
            {
                Closed.Wait();
                return 0;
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
