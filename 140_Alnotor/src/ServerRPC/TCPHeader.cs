/*
 * Reads and writes a fixed-layout frame header on a NetworkStream: an Int64 marker, a bool
 * keep-connection flag, an Int64 payload length, and an Int64 hash of those three values. Writers
 * emit the constant marker and hash it together with the flag and length. Readers set Valid to
 * false when the marker or the recomputed hash does not match. The sync and async variants use the
 * same field order.
 */
using Alnotor;
using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace ServerRPC
{
    public class TCPHeader
    {
        /// <summary>
        /// Every header must start with this value; a mismatch stops parsing before any other field
        /// is read.
        /// </summary>
        private const long Marker = 3462394975351599104L;

        public TCPHeader(bool keepConnection, long payloadLength)
        {
            KeepConnection = keepConnection;
            PayloadLength = payloadLength;
            Valid = true;
        }

        /// <summary>
        /// Valid stays false until Read or ReadAsync succeeds.
        /// </summary>
        public TCPHeader()
        {
        }

        public bool KeepConnection { get; set; }
        public long PayloadLength { get; set; }
        public bool Valid { get; set; }

        public async Task ReadAsync(NetworkStream networkStream)
        {
            long marker = await TcpUtils.ReadInt64Async(networkStream).ConfigureAwait(false);
            if (marker != Marker)
            {
                // On failure the async path does not reset KeepConnection or PayloadLength. After
                // a hash mismatch they hold the unverified values just read.
                Valid = false;
                return;
            }
            var keepConnection = await TcpUtils.ReadBoolAsync(networkStream).ConfigureAwait(false);
            KeepConnection = keepConnection;
            var payloadLength = await TcpUtils.ReadInt64Async(networkStream).ConfigureAwait(false);
            PayloadLength = payloadLength;
            long localHash = GetHash(marker, KeepConnection, PayloadLength);
            long readHash = await TcpUtils.ReadInt64Async(networkStream).ConfigureAwait(false);
            if (localHash != readHash)
            {
                Valid = false;
                return;
            }
            Valid = true;
        }

        public void Read(NetworkStream networkStream)
        {
            long marker = TcpUtils.ReadInt64(networkStream);
            if (marker != Marker)
            {
                // A rejected header is reset to no keep-alive and a zero length, so no unverified
                // length survives.
                KeepConnection = false;
                PayloadLength = 0;
                Valid = false;
                return;
            }
            KeepConnection = TcpUtils.ReadBool(networkStream);
            PayloadLength = TcpUtils.ReadInt64(networkStream);
            long localHash = GetHash(marker, KeepConnection, PayloadLength);
            long readHash = TcpUtils.ReadInt64(networkStream);
            if (localHash != readHash)
            {
                KeepConnection = false;
                PayloadLength = 0;
                Valid = false;
                return;
            }
            Valid = true;
        }

        public async Task WriteAsync(NetworkStream networkStream)
        {
            await TcpUtils.WriteAsync(networkStream, Marker).ConfigureAwait(false);
            await TcpUtils.WriteAsync(networkStream, KeepConnection).ConfigureAwait(false);
            await TcpUtils.WriteAsync(networkStream, PayloadLength).ConfigureAwait(false);
            // The hash covers Marker, the flag and the length in that order, which is what the
            // reader recomputes.
            await TcpUtils.WriteAsync(networkStream, GetHash(KeepConnection, PayloadLength)).ConfigureAwait(false);
        }

        public void Write(NetworkStream networkStream)
        {
            TcpUtils.Write(networkStream, Marker);
            TcpUtils.Write(networkStream, KeepConnection);
            TcpUtils.Write(networkStream, PayloadLength);
            TcpUtils.Write(networkStream, GetHash(KeepConnection, PayloadLength));
        }

        private long GetHash(bool keepConnection, long payloadLength)
        {
            return GetHash(Marker, keepConnection, payloadLength);
        }

        /// <summary>
        /// Both peers must hash the same values in the same order, or every header fails
        /// validation.
        /// </summary>
        private long GetHash(long marker, bool keepConnection, long payloadLength)
        {
            var calculator = new HashCodeObjectsCalculator();
            calculator.Add(marker);
            calculator.Add(keepConnection);
            calculator.Add(payloadLength);
            return calculator.GetHashCodeInt64();
        }
    }
}
