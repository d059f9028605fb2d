/*
 * Holds two stateless network helpers. One gzip-compresses a slice of a byte array. The other
 * finds the path MTU by binary-searching for the largest ping payload the route carries without
 * fragmentation.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.IO.Compression;
using System.Net.NetworkInformation;

namespace Alnotor.Warehouse.Design.Network
{
    public static class Common
    {
        /// <summary>
        /// Only the nLength bytes starting at nIndex are compressed; the rest of bBuffer is
        /// ignored.
        /// </summary>
        public static byte[] Compress(byte[] bBuffer, int nIndex, int nLength)
        {
            byte[] bCompressedData = null;


            using (MemoryStream mhOut = new MemoryStream())
            {
                // The gzip stream must be disposed before ToArray so that its final block and
                // trailer reach the memory stream; ToArray still works after that disposal closes
                // the memory stream.
                using (GZipStream gzOut = new GZipStream(mhOut, System.IO.Compression.CompressionMode.Compress))
                {
                    gzOut.Write(bBuffer, nIndex, nLength);
                }

                bCompressedData = mhOut.ToArray();
            }

            return bCompressedData;
        }

        /// <summary>
        /// Determines the path MTU
        /// </summary>
        /// <param name="address"></param>
        /// <param name="nTimeout"></param>
        /// <returns>-1 if no connection, else MTU</returns>
        public static int GetPathMTU(IPAddress address, int nTimeout = 5000)
        {
            // The search keeps nMin as a size known to pass (or zero) and nMax as a size known to
            // fail (or the upper bound), and probes the midpoint between them; the first probe is
            // 32750 bytes.
            int nMin = 0, nMax = 65501;
            int nBufferSize = nMin + (nMax - nMin) / 2;

            Ping ping = new Ping();
            PingOptions options = new PingOptions();
            // DontFragment makes an oversized echo fail with PacketTooBig instead of being split,
            // which is what the search measures.
            options.DontFragment = true;
            while (true)
            {
                byte[] data = new byte[nBufferSize];
                PingReply reply = ping.Send(address, nTimeout, data, options);

                switch (reply.Status)
                {
                    case IPStatus.PacketTooBig: // >

                        // An oversized probe becomes the new upper bound: if 32750 fails, nMax
                        // becomes 32750 and the next probe is 16375.
                        nMax = nBufferSize;
                        nBufferSize = nMin + (nMax - nMin) / 2;
                        break;

                    case IPStatus.Success:

                        // Once the bounds are adjacent the probe equals nMin, so the value
                        // returned is the largest data length that got through, not counting IP
                        // and ICMP headers.
                        if (nMin + 1 == nMax) // <=
                            return nBufferSize;

                        nMin = nBufferSize;
                        nBufferSize = nMin + (nMax - nMin) / 2;

                        break;

                    // A timeout at any step, not only the first, ends the search with -1.
                    case IPStatus.TimedOut:

                        // No connection
                        return -1;

                    // Every other status is raised as an exception carrying the status name.
                    default: // IPStatus.Unknown, DestinationHostUnreachable:
                        throw new Exception(reply.Status.ToString());
                }

            }

        }

    }
}
