/*
 * Pairs a TCPHeader with an optional in-memory payload. The header-only constructor leaves Payload
 * null, so callers must check it before reading.
 */
using System.IO;
using System.Net.Sockets;

namespace ServerRPC
{
    public class TCPData
    {
        public TCPData(TCPHeader header, MemoryStream payload)
        {
            Header = header;
            Payload = payload;
        }

        public TCPData(TCPHeader header)
        {
            Header = header;
            Payload = null;
        }

        public TCPHeader Header { get; set; }
        public MemoryStream Payload { get; set; }
    }
}
