using System;
using System.Net.Sockets;

namespace ServerRPC {
    /// <summary>
    /// Handy TCP/IP Utility functions
    /// </summary>
    public static class TcpUtils {
        #region private fields
        /// <summary>
        /// Upper limit, in bytes, on one payload read from the stream.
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
            // Rejects oversized lengths before allocating, so a bad length header cannot demand a
            // huge buffer.
            if (length > MaxPayloadLength)
            {
                throw new ArgumentException(string.Format("Length cannot be more than {0} (length = {1})", MaxPayloadLength, length), "length");
            }


            byte[] buffer = new byte[length];
            int offset = 0;
            int size = 0;
            // Read may return fewer bytes than asked for, so reading repeats until the buffer is
            // full.
            do
            {
                size = networkStream.Read(buffer, offset, (int)(length - offset));
                offset += size;
            }
            while (length > offset && size != 0);
            return buffer;
        }
        #endregion
    }
}
