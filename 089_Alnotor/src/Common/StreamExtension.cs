/*
 * Copies a seekable stream's whole content, from its start, into another stream, then puts the
 * source position back where it was even if the copy fails.
 */
using System.IO;

namespace Alnotor.Common
{
    public static class StreamExtension
    {
        public static void CopyTo(this Stream source, Stream target)
        {
            // 32k buffer
            source.CopyTo(target, 32768);
        }
        /// <summary>
        /// The source must support Seek and Position; the target is left positioned after the bytes
        /// written.
        /// </summary>
        public static void CopyTo(this Stream source, Stream target, int bufferSize)
        {
            var p = source.Position;
            try
            {
                // prepare the source
                source.Seek(0, SeekOrigin.Begin);
                var buffer = new byte[bufferSize];
                int bytesRead;
                // Do the read/writes
                while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // Only bytesRead bytes are written, so a short final read does not copy
                    // leftover buffer contents.
                    target.Write(buffer, 0, bytesRead);
                }
            }
            finally
            {
                // reset the source back how we found it
                source.Seek(p, SeekOrigin.Begin);
            }
        }
    }
}
