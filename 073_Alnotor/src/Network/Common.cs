using System;
using System.IO;
using System.Net;
using ICSharpCode.SharpZipLib.Zip;
using System.Net.NetworkInformation;
using System.IO.Compression;

namespace Alnotor.Network
{
    public static class Common
    {
        public static byte[] Compress(byte[] bBuffer, int nIndex, int nLength)
        {
            byte[] bCompressed = null;
            using (var destinationStream = new MemoryStream())
            {
                using (var compressionStream = new GZipStream(destinationStream, CompressionMode.Compress))
                {
                    compressionStream.Write(bBuffer, nIndex, nLength);
                }
                bCompressed = destinationStream.ToArray();
            }
            return bCompressed;
        }

        public static int GetPathMTU(IPAddress address)
        {
            return GetPathMTU(address, 5000);
        }

        public static int GetPathMTU(IPAddress address, int nTimeout)
        {
            int nMin = 0;
            int nMax = 65501;            
            int nMTU = nMin + (nMax - nMin) / 2;
            Ping ping = new Ping();
            PingOptions options = new PingOptions();
            options.DontFragment = true;
            while (true)
            {
                byte[] bBuffer = new byte[nMTU];
                PingReply reply = ping.Send(address, nTimeout, bBuffer, options);
                switch (reply.Status)
                {
                    case IPStatus.TimedOut:
                        return -1;

                    case IPStatus.PacketTooBig:
                        // too much
                        nMax = nMTU;
                        nMTU = nMin + (nMax - nMin) / 2;
                        break;

                    case IPStatus.Success:
                        // not enough
                        if (nMin + 1 == nMax)
                        {
                            return nMTU;
                        }
                        nMin = nMTU;
                        nMTU = nMin + (nMax - nMin) / 2;
                        break;

                    default:
                        throw new Exception(reply.Status.ToString());
                }
            }
        }
    }
}
