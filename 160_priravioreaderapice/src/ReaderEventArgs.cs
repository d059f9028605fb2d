/*
 * Carries one reader notification: its event kind, a text message, the reason the connection
 * closed and, for data events, a payload cut out of a received frame. The convenience constructors
 * all call the main one, and those without a packet leave Payload null.
 */
namespace priravio.reader.api.ce
{
    public class ReaderEventArgs : System.EventArgs
    {
        EventType type;
        string message;
        byte[] payload;

        CloseType closeType = CloseType.None;

        public ReaderEventArgs(
            EventType type,
            string message, byte[] packet, int index, int length, CloseType closeType)
        {
            this.type = type;
            this.message = message;
            this.closeType = closeType;

            if (packet != null)
            {
                // Copies bytes index+1 through length-3, dropping the first byte and the last two,
                // so length is an end position, not a count from index, and must be at least index
                // + 3. Example: index 0 and length 5 keep only bytes 1 and 2.
                payload = new byte[length - 3 - index];
                System.Array.Copy(packet, index + 1, payload, 0, length - 3 - index);
            }
        }

        public ReaderEventArgs(EventType type, string message) :
            this(type, message, null, 0, 0, CloseType.None) { }

        public ReaderEventArgs(EventType type, string message, CloseType closeType) :
            this(type, message, null, 0, 0, closeType) { }

        public ReaderEventArgs(EventType type, byte[] packet, int length) :
            this(type, string.Empty, packet, 0, length, CloseType.None) { }

        public ReaderEventArgs(EventType type, byte[] packet, int index, int length) :
            this(type, string.Empty, packet, index, length, CloseType.None) { }

        public EventType Type {
            get { return type; }
            set { type = value; }
        }

        public string Message {
            get { return message; }
            set { message = value; }
        }

        public byte[] Payload {
            get { return payload; }
        }

        public CloseType CloseType {
            get { return closeType; }
            set { closeType = value; }
        }
    }
}
