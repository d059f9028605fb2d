/*
 * Sends strings over a stream as frames: a 3-byte big-endian byte count followed by the UTF-16
 * little-endian bytes. WriteString writes one frame and flushes it. ReadString reads the count,
 * waiting up to timeout ms for the first byte and 200 ms for each of the next two, then reads the
 * body until complete and throws if the stream ends early.
 */
using System;
using System.IO;
using System.Text;

namespace MelleVia.Printing
{
    //https://msdn.microsoft.com/en-us/library/bb546085.aspx
    public class StreamString
    {
        private const string STREAM_ERROR = "Был достингнут конец потока или поток не сдержит данных.";

        private Stream ioStream;
        private UnicodeEncoding streamEncoding;

        public StreamString(Stream ioStream)
        {
            this.ioStream = ioStream;
            streamEncoding = new UnicodeEncoding();
        }

        /// <summary>
        /// Polls ReadByte until it gives a byte or the timeout passes; ReadByte returns -1 at the
        /// end of the stream, and that keeps the loop going.
        /// </summary>
        private int ReadByteThrow(int timeout)
        {
            DateTime start = DateTime.Now;
            int res;
            do
            {
                res = ioStream.ReadByte();
                if (res >= 0)
                {
                    return res;
                }
            }
            while ((DateTime.Now - start).TotalMilliseconds <= timeout);
            throw new Exception(STREAM_ERROR);
        }

        private int ReadThrow(byte[] arr, int pos, int len)
        {
            int res = ioStream.Read(arr, pos, len);
            if (res <= 0)
            {
                throw new Exception(STREAM_ERROR);
            }
            return res;
        }

        public string ReadString(int timeout = 2000)
        {
            AppLog.Write("ReadString");
            int len = 0;
            len = ReadByteThrow(timeout);
            len = len << 8;
            len = len | ReadByteThrow(200);
            len = len << 8;
            len = len | ReadByteThrow(200);
            AppLog.Write("ReadString len = " + len);
            // Three bytes give 0 to 16,777,215, so only 0 ends up here and returns an empty
            // string. For example, 00 00 0A gives 10 bytes, which is five UTF-16 characters.
            if (len <= 0)
            {
                return "";
            }
            byte[] inBuffer = new byte[len];
            int readTotal = 0;
            while (readTotal < len)
            {
                // Read may return fewer bytes than asked for, so the loop continues from
                // readTotal; a return of 0 means the stream ended and throws.
                readTotal += ReadThrow(inBuffer, readTotal, len - readTotal);
            }
            string res = streamEncoding.GetString(inBuffer);
            AppLog.Write("ReadString result = " + res);
            return res;
        }

        public int WriteString(string outString)
        {
            byte[] outBuffer = streamEncoding.GetBytes(outString);
            int len = outBuffer.Length;
            // Only the low 24 bits are written, so a string has to encode to at most 16,777,215
            // bytes for ReadString to read it back.
            ioStream.WriteByte((byte)(len >> 16 & 0xFF));
            ioStream.WriteByte((byte)(len >> 8 & 0xFF));
            ioStream.WriteByte((byte)(len & 0xFF));
            ioStream.Write(outBuffer, 0, len);
            ioStream.Flush();

            // The result counts the prefix as well: "hi" is 4 bytes plus 3, so 7.
            return outBuffer.Length + 3;
        }
    }
}
