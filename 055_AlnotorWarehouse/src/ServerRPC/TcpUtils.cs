/*
 * Reads and writes the parts of a TCP message on a NetworkStream: Int64 fields and one-byte bool
 * fields, in sync and async forms, plus a length-capped payload. ReadData reads a TCPHeader and
 * then exactly PayloadLength bytes, wrapped in a MemoryStream. Every read loops, because one
 * Stream.Read may return fewer bytes than asked. An early end raises EndOfStreamException for
 * payloads and IOException for fields.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace ServerRPC {
    /// <summary>
    /// Handy TCP/IP Utility functions
    /// </summary>
    public static class TcpUtils {
        #region private fields
        /// <summary>
        /// Cap in bytes on ReadByteArray lengths, checked before any buffer is allocated.
        /// </summary>
        const long MaxPayloadLength = 10500000;
        #endregion

        #region Public Methods


    /// <summary>
    /// Reads the byte array.
    /// </summary>
    /// <returns>The byte array.</returns>
    /// <param name="networkStream">Network stream.</param>
    /// <param name="length">Length.</param>
        public static byte[] ReadByteArray(this NetworkStream networkStream, long length)
        {
            // A negative length passes this check and then throws when the buffer is allocated.
            if (length > MaxPayloadLength)
            {
                throw new ArgumentException(string.Format("Length cannot be more than {0} (length = {1})", MaxPayloadLength, length), "length");
            }


            byte[] buffer = new byte[length];
            int offset = 0;
            int size = 0;
            // Loops until the buffer is full or Read returns 0 at end of stream; for example,
            // length 10 read as 6 and then 4 ends at offset 10. Length 0 still runs the body once
            // with a zero count and returns an empty array.
            do
            {
                size = networkStream.Read(buffer, offset, (int)(length - offset));
                offset += size;
            }
            while (length > offset && size != 0);
            // A short count means the stream ended mid-payload, and the partial bytes are dropped.
            if (offset < length)
            {
                throw new EndOfStreamException(string.Format("Connection closed after {0} of {1} bytes", offset, length));
            }
            return buffer;
        }

        // A message: its TCPHeader, then PayloadLength bytes (none after an invalid header).
        public static TCPData ReadData(NetworkStream networkStream)
        {
            var header = new TCPHeader();
            header.Read(networkStream);
            if (!header.Valid)
                return new TCPData(header);
            return new TCPData(header, new System.IO.MemoryStream(networkStream.ReadByteArray(header.PayloadLength)));
        }

        // The TCPHeader fields: little-endian as BinaryWriter writes them.
        public static long ReadInt64(NetworkStream networkStream)
        {
            // BitConverter decodes the 8 bytes in the machine's byte order, matching Write.
            return BitConverter.ToInt64(ReadExactly(networkStream, 8), 0);
        }

        public static bool ReadBool(NetworkStream networkStream)
        {
            // Any non-zero byte reads as true; Write sends 1 or 0.
            return ReadExactly(networkStream, 1)[0] != 0;
        }

        public static void Write(NetworkStream networkStream, long value)
        {
            networkStream.Write(BitConverter.GetBytes(value), 0, 8);
        }

        public static void Write(NetworkStream networkStream, bool value)
        {
            networkStream.WriteByte(value ? (byte)1 : (byte)0);
        }

        public static async Task<long> ReadInt64Async(NetworkStream networkStream)
        {
            // ConfigureAwait(false) resumes without the caller's synchronization context.
            return BitConverter.ToInt64(await ReadExactlyAsync(networkStream, 8).ConfigureAwait(false), 0);
        }

        public static async Task<bool> ReadBoolAsync(NetworkStream networkStream)
        {
            return (await ReadExactlyAsync(networkStream, 1).ConfigureAwait(false))[0] != 0;
        }

        public static Task WriteAsync(NetworkStream networkStream, long value)
        {
            // Returns the stream's task unawaited, so completion is seen only by awaiting the
            // returned task.
            return networkStream.WriteAsync(BitConverter.GetBytes(value), 0, 8);
        }

        public static Task WriteAsync(NetworkStream networkStream, bool value)
        {
            return networkStream.WriteAsync(new[] { value ? (byte)1 : (byte)0 }, 0, 1);
        }

        // A connection that ends before the bytes are read is an IOException.
        private static byte[] ReadExactly(NetworkStream networkStream, int length)
        {
            // Unlike ReadByteArray, a zero-byte Read throws at once; length 0 returns an empty
            // array without reading.
            byte[] buffer = new byte[length];
            for (int offset = 0; offset < length; )
            {
                int size = networkStream.Read(buffer, offset, length - offset);
                if (size == 0)
                    throw new System.IO.IOException("The connection closed.");
                offset += size;
            }
            return buffer;
        }

        /// <summary>
        /// Uses the same loop and end-of-stream rule as ReadExactly, awaiting each read.
        /// </summary>
        private static async Task<byte[]> ReadExactlyAsync(NetworkStream networkStream, int length)
        {
            byte[] buffer = new byte[length];
            for (int offset = 0; offset < length; )
            {
                int size = await networkStream.ReadAsync(buffer, offset, length - offset).ConfigureAwait(false);
                if (size == 0)
                    throw new System.IO.IOException("The connection closed.");
                offset += size;
            }
            return buffer;
        }
        #endregion
    }
}
