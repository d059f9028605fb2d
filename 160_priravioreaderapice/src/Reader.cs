/*
 * Holds the state that the public command methods and the serial handler thread share: a FIFO of
 * framed packets guarded by lockOfPackets, state flags guarded by lockReaderState, receive and
 * transmit buffers, a code-to-text response table and a tick-count reply timer. CurrentEvent
 * records the kind of the most recent request and labels each reply event.
 */
using System;
using System.Collections.Generic;

using System.Net.Sockets;
using System.IO.Ports;


namespace priravio.reader.api.ce
{
    public partial class Reader : IDisposable
    {
        public const int Delay = 33; // msec

        public const string Unknown = "Unknown";

        ModelType modelType;

        public static string[] ModelNames = new string[] {
            "NONE",
            "PRIRAVIO900MA",
            "PRIRAVIO900EA",
            "PRIRAVIO900F",
            "PRIRAVIO900F2"
        };

        ConnectType connectType;

        public event ReaderEventHandler ReaderEvent;

        #region Member Variables

        Dictionary<string, string> responses = new Dictionary<string, string>();

        PacketType packetType = PacketType.Default;

        TagType tagType = TagType.ISO18000_6C_GEN2;

        CloseType closeType = CloseType.None;

        EventType CurrentEvent = EventType.None;

        object lockReaderState = new object();
        ReaderState readerState = ReaderState.None;

        SerialPort port = null;

        const  int M_RCVBUF = 6144;
        /// <summary>
        /// Holds one received line while replies are split; lines longer than 512 bytes are
        /// dropped, not truncated.
        /// </summary>
        byte[] PxBuffer = new byte[512];

        const  int M_SNDBUF = 6144;
        byte[] TxBuffer;
        byte[] RxBuffer;

        int nTotalSend;
        int nTotalReceive;

        const  int M_TIMEOUT = 10000; // 10 sec
        int nStartTick = 0;

        List<PACKET> packets = new List<PACKET>();
        object lockOfPackets = new object();

        #endregion
    }
}
