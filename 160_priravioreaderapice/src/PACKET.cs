/*
 * Frames one queued command: the payload is wrapped as 0x3E, the payload bytes, then CR LF, and
 * kept with whether a reply must be timed.
 */
namespace priravio.reader.api.ce {
    public class PACKET {
        public bool bResponseRequired;
        public byte[] packet;
        public PACKET(byte[] payload, int length, bool bResponseRequired) {
            this.bResponseRequired = bResponseRequired;

            packet = new byte[length + 3];
            packet[0] = 0x3E;
            System.Array.Copy(payload, 0, packet, 1, length);
            packet[length + 1] = 0x0D;
            packet[length + 2] = 0x0A;
        }
    }
}
