/*
 * Drives a reader over a serial port: command methods build short ASCII strings, queue them as
 * framed PACKETs and return without waiting, while a thread started by Open reads, splits replies
 * and sends. Each pass reads with a 9 ms timeout, raises ReaderEvent once a chunk ends in a line
 * feed, then writes at most one queued packet. Commands queued with a response flag start a
 * 10-second timer that a complete reply stops; if it expires first, a Timeout event is raised.
 * Replies are labelled with CurrentEvent, and ReaderEvent needs a subscriber before Open because
 * it is invoked without a null check.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace priravio.reader.api.ce
{
    public enum ConnectType { Tcp, Serial, Udp };
    public partial class Reader
    {
        [DllImport("User32.dll")] static extern bool MessageBeep(uint beepType);

        #region Destroctor

        /// <summary>
        /// Dispose(false) does nothing, so the port is closed only through Dispose or Close.
        /// </summary>
        ~Reader()
        {
            Dispose(false);
        }

        /// <summary>
        /// Closing the port makes the handler thread's next read fail, so that thread raises
        /// Disconnected with the current closeType and exits.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        /// <summary>
        /// closeType is stored before disposing so the Disconnected event raised by the handler
        /// thread reports this reason.
        /// </summary>
        public void Close(CloseType closeType)
        {
            this.closeType = closeType;
            Dispose();
        }

        void Dispose(bool disposing)
        {
            lock (this)
            {
                if (disposing)
                {
                    if (port != null) port.Close();
                }
            }
        }

        #endregion

        static Reader() { }

        public Reader() : this(ModelType.PRIRAVIO900MA, ConnectType.Serial) { }

        #region Constructor

        /// <summary>
        /// Only the four real models fill the response table; NONE or MAX leave it empty, so
        /// Responses then returns Unknown for every code.
        /// </summary>
        public Reader(ModelType modelType, ConnectType connectType)
        {
            this.modelType = modelType;
            this.connectType = connectType;

            switch (modelType)
            {
                case ModelType.PRIRAVIO900MA:
                case ModelType.PRIRAVIO900EA:
                case ModelType.PRIRAVIO900F:
                case ModelType.PRIRAVIO900F2:
                    // Keys are uppercase two-character codes and the dictionary lookup is exact
                    // and case-sensitive, so "f3" does not find "F3".
                    responses["00"] = "Other error";
                    responses["01"] = "Success";
                    responses["02"] = "Undefined";
                    responses["03"] = "Memory overrun";
                    responses["04"] = "Memory locked";
                    responses["0B"] = "Insufficient power";
                    responses["0F"] = "Non-specific error";
                    responses["F0"] = "Other error";
                    responses["F1"] = "Success";
                    responses["F2"] = "Already exists";
                    responses["F3"] = "Checksum error";
                    responses["F4"] = "Not found";
                    responses["FF"] = "End of file";
                    break;
            }
        }

        /// <summary>
        /// Returns Unknown for a null or empty code, for a code not in the table and for an empty
        /// entry. Example: "F3" gives "Checksum error", while "F5" gives Unknown.
        /// </summary>
        public string Responses(string szCode)
        {
            string szResponse = null;
            if (!string.IsNullOrEmpty(szCode))
            {
                responses.TryGetValue(szCode, out szResponse);
            }
            return string.IsNullOrEmpty(szResponse) ? Unknown : szResponse;
        }
        #endregion

        #region Properties

        public ModelType ModelType
        {
            get { return modelType; }
            set { modelType = value; }
        }

        /// <summary>
        /// Linear, ordinal, case-sensitive search of ModelNames in enum order; a name that matches
        /// nothing, including null, ends the loop at ModelType.MAX. Example: "PRIRAVIO900F" gives
        /// PRIRAVIO900F, and "priravio900f" gives MAX.
        /// </summary>
        public static ModelType GetModelType(string szModelName)
        {
            ModelType i = ModelType.NONE;
            while (i < ModelType.MAX)
            {
                if (string.Compare(ModelNames[(int)i], szModelName, System.StringComparison.Ordinal) == 0) break;
                i++;
            }
            return i;
        }

        /// <summary>
        /// Only PRIRAVIO900F counts as fixed. PRIRAVIO900F2 is multi-port but not fixed, so it gets
        /// the longer settings delay.
        /// </summary>
        public static bool IsFixedType(ModelType modelType)
        {
            return (modelType == ModelType.PRIRAVIO900F) ? true : false;
        }

        public bool IsFixedType()
        {
            return IsFixedType(modelType);
        }

        public bool IsMultiPort()
        {
            return ((modelType == ModelType.PRIRAVIO900F || modelType == ModelType.PRIRAVIO900F2) ? true : false);
        }

        public ConnectType ConnectType
        {
            get { return connectType; }
            set { connectType = value; }
        }

        public PacketType PacketType
        {
            get { return packetType; }
            set { packetType = value; }
        }

        public TagType TagType
        {
            get { return tagType; }
            set { tagType = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Flags are combined bitwise under lockReaderState, so setting one flag keeps the others,
        /// and UnSetReaderState clears only the given bits.
        /// </summary>
        public void SetReaderState(ReaderState state)
        {
            lock (lockReaderState) { readerState |= state; }
        }

        public void UnSetReaderState(ReaderState state)
        {
            lock (lockReaderState) { readerState &= ~state; }
        }

        public ReaderState GetReaderState()
        {
            lock (lockReaderState) { return readerState; }
        }

        /// <summary>
        /// Handling is set when SerialHandler starts, and it is cleared with all other flags when
        /// that thread exits on a read error.
        /// </summary>
        public bool IsHandling
        {
            get { return ((GetReaderState() & ReaderState.Handling) > 0) ? true : false; }
        }

        public bool IsConnecting
        {
            get { return ((GetReaderState() & ReaderState.Connecting) > 0) ? true : false; }
        }

        public bool IsInventorying
        {
            get { return ((GetReaderState() & ReaderState.Inventorying) > 0) ? true : false; }
        }

        /// <summary>
        /// The reply timer is a single shared start tick: zero means stopped, and WatchElapsed
        /// gives milliseconds since WatchStart from Environment.TickCount.
        /// </summary>
        private void WatchStart()
        {
            nStartTick = Environment.TickCount;
        }

        private void WatchReset()
        {
            nStartTick = 0;
        }

        private bool IsWatching()
        {
            return (nStartTick > 0);
        }

        private int WatchElapsed()
        {
            return (Environment.TickCount - nStartTick);
        }

        /// <summary>
        /// Framing happens inside the lock; packets are appended in call order and GetPacket takes
        /// the oldest first on the handler thread.
        /// </summary>
        private void AddPacket(byte[] payload, int length, bool bResponseRequired)
        {
            lock (lockOfPackets)
            {
                PACKET packet = new PACKET(payload, length, bResponseRequired);
                packets.Add(packet);
            }
        }

        /// <summary>
        /// Removes the oldest packet and copies its framed bytes (payload length plus 3) into the
        /// caller's buffer, which must be at least that large; returns 0 and false when the queue
        /// is empty.
        /// </summary>
        private int GetPacket(byte[] packet, out bool bResponseRequired)
        {
            lock (lockOfPackets)
            {
                bResponseRequired = false;

                int nLength = 0;
                if (packets.Count > 0)
                {
                    PACKET _packet = packets[0];
                    bResponseRequired = _packet.bResponseRequired;
                    nLength = _packet.packet.Length;

                    Array.Copy(_packet.packet, packet, nLength);
                    packets.RemoveAt(0);
                }
                return nLength;
            }
        }

        #region Connection Method

        /// <summary>
        /// Resets counters, the reply timer, the packet queue, the state flags and CurrentEvent for
        /// a fresh connection; the two 6144-byte buffers are allocated on the first open and reused
        /// afterwards.
        /// </summary>
        private void Initialize()
        {
            CurrentEvent = EventType.None;
            closeType = CloseType.None;
            readerState = ReaderState.None;

            nTotalSend = 0;
            nTotalReceive = 0;
            WatchReset();

            packets.Clear();

            if (TxBuffer == null)
            {
                TxBuffer = new byte[M_RCVBUF];
                RxBuffer = new byte[M_SNDBUF];
            }
        }

        /// <summary>
        /// For Serial, szAddr is the port name and nPortOrBaud the baud rate; the result of
        /// OpenSerialPort is discarded, so the outcome is reported only through ReaderEvent.
        /// </summary>
        public void Open(string szAddr, int nPortOrBaud)
        {
            switch (connectType)
            {
                case ConnectType.Tcp:
                    break;

                case ConnectType.Serial:
                    OpenSerialPort(szAddr, nPortOrBaud);
                    break;
            }
        }

        /// <summary>
        /// Opens the port as 8 data bits, no parity and one stop bit, and starts the handler thread
        /// before reporting Connected. Any exception reports Disconnected instead, with its
        /// message, or Unknown for exception types not listed. The thread is a foreground thread,
        /// so it keeps the process alive until its loop exits.
        /// </summary>
        private bool OpenSerialPort(string szPortName, int nBaudRate)
        {
            Initialize();

            bool ret = false;

            EventType eArgsType = EventType.Disconnected;
            string szMessage;
            try
            {
                port = new SerialPort(szPortName, nBaudRate, Parity.None, 8, StopBits.One);
                port.Open();
                // The short read timeout makes Read return through TimeoutException about every 9
                // ms, which lets the same loop also check the reply timer and send queued packets.
                port.ReadTimeout = 9;
                port.WriteTimeout = 2664;
                Thread thread = new Thread(SerialHandler);
                thread.Start();
                ret = true;
                eArgsType = EventType.Connected;
                szMessage = eArgsType.ToString();
            }
            catch (InvalidOperationException e)
            {
                szMessage = e.Message;
            }
            catch (System.IO.IOException e)
            {
                szMessage = e.Message;
            }
            catch (UnauthorizedAccessException e)
            {
                szMessage = e.Message;
            }
            catch (Exception)
            {
                szMessage = Unknown;
            }
            // Raised on the caller's thread for both outcomes, possibly after the handler thread
            // is already running.
            ReaderEvent(this, new ReaderEventArgs(eArgsType, szMessage));
            return ret;
        }

        /// <summary>
        /// Each pass runs in this order: check the reply timer, read and perhaps analyze, then send
        /// one queued packet. There is no sleep, so the read timeout sets the pace. Read errors
        /// other than timeouts clear all state flags, raise Disconnected with closeType and end the
        /// thread.
        /// </summary>
        private void SerialHandler()
        {
            SetReaderState(ReaderState.Handling);
            while (true)
            {
                // Receive Control
                if (IsWatching())
                {
                    if (WatchElapsed() > M_TIMEOUT)
                    {
                        // On expiry the timer stops and any partial reply is discarded by
                        // resetting nTotalReceive, so later bytes start a new buffer.
                        WatchReset();
                        nTotalReceive = 0;
                        ReaderEvent(this, new ReaderEventArgs(
                            EventType.Timeout, EventType.Timeout.ToString(), closeType));
                    }
                }
                try
                {
                    // New bytes are appended after those already buffered, because one reply can
                    // arrive over several reads. Example: a 5-byte reply arrives as 3 bytes and
                    // then 2; the first read leaves nTotalReceive at 3, and the second brings it
                    // to 5, ending in 0x0A, so Analyze runs.
                    int nReceive = port.Read(RxBuffer, nTotalReceive, M_RCVBUF - nTotalReceive);
                    if (nReceive > 0)
                    {
                        if (Analyzable(nReceive))
                        {
                            // A complete reply stops the reply timer before it is dispatched.
                            WatchReset();
                            Analyze(RxBuffer);
                            nTotalReceive = 0;
                        }
                    }
                }
                catch (TimeoutException) { }
                catch (System.IO.IOException e)
                {
                    UnSetReaderState(ReaderState.All);
                    ReaderEvent(this, new ReaderEventArgs(EventType.Disconnected, e.Message, closeType));
                    return;
                }
                catch (ObjectDisposedException e)
                {
                    UnSetReaderState(ReaderState.All);
                    ReaderEvent(this, new ReaderEventArgs(EventType.Disconnected, e.Message, closeType));
                    return;
                }
                catch (Exception e)
                {
                    UnSetReaderState(ReaderState.All);
                    ReaderEvent(this, new ReaderEventArgs(EventType.Disconnected, e.Message, closeType));
                    return;
                }

                // Send Control
                bool bResponseRequired;
                // At most one packet is written per pass. The timer starts only after a successful
                // write of a packet that expects a reply, and it replaces any earlier start tick.
                int nLength = GetPacket(TxBuffer, out bResponseRequired);
                if (nLength > 0)
                {
                    if (Send(port, TxBuffer, nLength))
                    {
                        if (bResponseRequired) WatchStart();
                    }
                }
            }
        }

        /// <summary>
        /// Reports failure instead of throwing: any write exception, including one from a port that
        /// was never opened, returns false, and nTotalSend is set only on success.
        /// </summary>
        private bool Send(SerialPort port, byte[] packet, int nLength)
        {
            bool ret = false;
            nTotalSend = 0;

            try
            {
                port.Write(packet, 0, nLength);
                nTotalSend = nLength;
                ret = true;
            }
            catch (InvalidOperationException) { }
            catch (TimeoutException) { }
            catch (Exception) { }

            return ret;
        }

        /// <summary>
        /// Adds the new bytes to nTotalReceive. For Default packets, a reply counts as complete
        /// once more than 3 bytes are buffered and the last one is 0x0A; a line feed followed by
        /// more bytes in the same chunk does not count. Variable packets are never reported
        /// complete here.
        /// </summary>
        private bool Analyzable(int nReceive)
        {
            bool ret = false;
            nTotalReceive += nReceive;

            switch (packetType)
            {
                case PacketType.Default:
                    if (nTotalReceive > 3)
                    {
                        if (RxBuffer[nTotalReceive - 1] == 0x0A)
                        {
                            ret = true;
                        }
                    }
                    break;

                case PacketType.Variable:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Runs on the handler thread, so ReaderEvent subscribers run there too. Data is taken from
        /// RxBuffer up to nTotalReceive: a Tcp connection raises the whole buffer as one event,
        /// while PRIRAVIO900MA, PRIRAVIO900EA and PRIRAVIO900F2 split it into lines ending in 0x0A.
        /// </summary>
        private void Analyze(byte[] packet)
        {
            switch (packetType)
            {
                case PacketType.Default:
                    if (connectType == ConnectType.Tcp)
                    {
                        ReaderEvent(this, new ReaderEventArgs(CurrentEvent, RxBuffer, nTotalReceive));
                    }
                    else
                    {
                        switch (modelType)
                        {
                            case ModelType.PRIRAVIO900MA:
                            case ModelType.PRIRAVIO900EA:
                            case ModelType.PRIRAVIO900F2:
                                {
                                    bool bOverflow = false;
                                    // j is the position within the current line and resets after
                                    // each line feed; bytes beyond PxBuffer's 512 only set
                                    // bOverflow, so the whole line is dropped when it ends.
                                    for (int i = 0, j = 0; i < nTotalReceive; i++)
                                    {
                                        if (j < PxBuffer.Length)
                                            PxBuffer[j++] = RxBuffer[i];
                                        else
                                            bOverflow = true;
                                        if (RxBuffer[i] == 0x0A)
                                        {
                                            // A j below 3 would give ReaderEventArgs a negative
                                            // payload length.
                                            if (bOverflow || j < 3)
                                            {
                                                // line too long or too short to hold a reply; drop it
                                            }
                                            else if (PxBuffer[1] == 'A')
                                            {
                                                if (RxBuffer[2] == 'r' ||
                                                     RxBuffer[2] == 'w' ||
                                                     RxBuffer[2] == 'l' ||
                                                     RxBuffer[2] == 'k') WatchStart();
                                            }
                                            else
                                            {
                                                // Other lines are raised with CurrentEvent, and
                                                // ReaderEventArgs keeps bytes 1 through j-3.
                                                // Example: a 5-byte line yields a 2-byte payload.
                                                ReaderEvent(this, new ReaderEventArgs(CurrentEvent, PxBuffer, j));
                                            }
                                            j = 0;
                                            bOverflow = false;
                                        }
                                    }
                                }
                                break;

                            // For PRIRAVIO900F, received lines raise no event here.
                            case ModelType.PRIRAVIO900F:
                                break;
                        }
                    }
                    break;

                case PacketType.Variable:
                    break;
            }
        }

        #endregion

        #region Send Control

        /// <summary>
        /// Any raw command sets CurrentEvent to Command, so replies analyzed after this call are
        /// labelled Command even if they answer an earlier request.
        /// </summary>
        private void Send(byte[] payload, int length, bool bResponseRequired)
        {
            CurrentEvent = EventType.Command;
            AddPacket(payload, length, bResponseRequired);
        }

        public void Command(string cmd, bool bResponseRequired)
        {
            // Encoding.ASCII replaces characters outside ASCII with '?' before sending.
            byte[] bytes = Encoding.ASCII.GetBytes(cmd);
            Send(bytes, bytes.Length, bResponseRequired);
        }

        /// <summary>
        /// Inventory never asks for a timed reply, so its results arrive as events with no timeout;
        /// the Inventorying flag stays set until StopOperation clears it.
        /// </summary>
        private void Inventory(InventoryType inventoryType, string szMask1, string szAction, string szMask2)
        {
            SetReaderState(ReaderState.Inventorying);
            CurrentEvent = EventType.Inventory;

            switch (tagType)
            {
                case TagType.ISO18000_6B:
                    // ISO18000_6B sends one unframed-payload byte chosen by type: one value for
                    // Multiple, one for Single and 0x3F for anything else.
                    byte ucReqByte = (inventoryType == InventoryType.Multiple) ? (byte)0x62 :
                                     ((inventoryType == InventoryType.Single) ? (byte)0x61 : (byte)0x3F);
                    byte[] ucPart1 = { ucReqByte };
                    AddPacket(ucPart1, 1, false);
                    break;

                case TagType.ISO18000_6C_GEN2:
                    string szCmd = "";
                    // GEN2 builds a one-letter command, and Filtering appends each mask only when
                    // it is non-empty. Example: action "4" with masks "ABCD" and null gives "d 4
                    // ABCD".
                    if (inventoryType == InventoryType.Multiple)
                        szCmd = "f";
                    else if (inventoryType == InventoryType.Single)
                        szCmd = "e";
                    else if (inventoryType == InventoryType.Selection)
                    {
                        szCmd = "f " + szMask1;
                    }
                    else if (inventoryType == InventoryType.Filtering)
                    {
                        szCmd = "d " + szAction;
                        if (!String.IsNullOrEmpty(szMask1))
                            szCmd += " " + szMask1;
                        if (!String.IsNullOrEmpty(szMask2))
                            szCmd += " " + szMask2;
                    }
                    else if (inventoryType == InventoryType.AccessControl)
                        szCmd = "m";

                    byte[] bytes = Encoding.ASCII.GetBytes(szCmd);
                    AddPacket(bytes, bytes.Length, false);
                    break;
            }
        }

        public void InventoryMultiple()
        {
            Inventory(InventoryType.Multiple, null, null, null);
        }

        public void InventorySingle()
        {
            Inventory(InventoryType.Single, null, null, null);
        }

        public void InventorySelection(string szMask)
        {
            Inventory(InventoryType.Selection, szMask, null, null);
        }

        public void InventoryFiltering(string szAction, string szMask1, string szMask2)
        {
            Inventory(InventoryType.Filtering, szMask1, szAction, szMask2);
        }

        public void InventoryAccessControl()
        {
            Inventory(InventoryType.AccessControl, null, null, null);
        }

        /// <summary>
        /// Clears the Inventorying flag first. For PRIRAVIO900MA, PRIRAVIO900EA and PRIRAVIO900F2,
        /// the byte 0x33 is written directly from the calling thread, without framing and ahead of
        /// anything still queued; if the port was never opened, the write fails silently.
        /// </summary>
        public void StopOperation()
        {
            UnSetReaderState(ReaderState.Inventorying);

            switch (modelType)
            {
                case ModelType.PRIRAVIO900MA:
                case ModelType.PRIRAVIO900EA:
                case ModelType.PRIRAVIO900F2:
                    {
                        byte[] bytes = { 0x33 };
                        Send(port, bytes, 1);
                    }
                    break;

                case ModelType.PRIRAVIO900F:
                    {
                        // For PRIRAVIO900F the stop byte goes through the queue and is framed like
                        // any command.
                        byte[] bytes = { 0x33 };
                        AddPacket(bytes, 1, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Formats "r bank location length" with the bank as its integer value and appends the
        /// optional mask; the reply is timed. Example: bank value 1, location 2, length 4 and no
        /// mask give "r 1 2 4".
        /// </summary>
        public void ReadMemory(MemoryType bank, uint location, uint length, string szMask)
        {
            CurrentEvent = EventType.ReadMemory;

            string szCmd = string.Format("r {0} {1} {2}", (int)bank, location, length);
            if (!string.IsNullOrEmpty(szMask))
                szCmd = string.Format("{0} {1}", szCmd, szMask);

            byte[] bytes = Encoding.ASCII.GetBytes(szCmd);
            AddPacket(bytes, bytes.Length, true);
        }

        public void ReadMemory(MemoryType bank, uint location, uint length)
        {
            ReadMemory(bank, location, length, null);
        }

        /// <summary>
        /// Uses the same layout as ReadMemory, with the data string in place of the length, e.g. "w
        /// 1 2 ABCD"; the reply is timed.
        /// </summary>
        public void WriteMemory(MemoryType bank, uint location, string szData, string szMask)
        {
            CurrentEvent = EventType.WriteMemory;

            string szCmd = string.Format("w {0} {1} {2}", (int)bank, location, szData);
            if (!string.IsNullOrEmpty(szMask))
                szCmd = string.Format("{0} {1}", szCmd, szMask);

            byte[] bytes = Encoding.ASCII.GetBytes(szCmd);
            AddPacket(bytes, bytes.Length, true);
        }

        public void WriteMemory(MemoryType bank, uint location, string szData)
        {
            WriteMemory(bank, location, szData, null);
        }

        /// <summary>
        /// Writes the text as EPC hex, with its length field first, starting at word location 1 of
        /// the EPC bank.
        /// </summary>
        public void WriteMemory(string szTagId, string szMask)
        {
            MemoryType bank = MemoryType.EPC;
            uint location = 1;

            WriteMemory(bank, location, MakeEpcHexFromText(szTagId), szMask);
        }

        public void WriteMemory(string szTagId)
        {
            WriteMemory(szTagId, null);
        }

        /// <summary>
        /// Sends "l bitmask action" plus the optional mask, with a timed reply; the strings are
        /// passed through without checks.
        /// </summary>
        public void Lock(string szBitMask, string szAction, string szMask)
        {
            CurrentEvent = EventType.Lock;

            string szCommand = string.Format("l {0} {1}", szBitMask, szAction);
            if (!string.IsNullOrEmpty(szMask))
                szCommand = string.Format("{0} {1}", szCommand, szMask);

            byte[] bytes = Encoding.ASCII.GetBytes(szCommand);
            AddPacket(bytes, bytes.Length, true);
        }

        public void Lock(string szBitMask, string szAction)
        {
            Lock(szBitMask, szAction, null);
        }

        /// <summary>
        /// Sends "k " followed by the password as given, with a timed reply.
        /// </summary>
        public void Kill(string szPassword)
        {
            CurrentEvent = EventType.Kill;

            string szCommand = "k " + szPassword;
            byte[] bytes = Encoding.ASCII.GetBytes(szCommand);
            AddPacket(bytes, bytes.Length, true);
        }

        /// <summary>
        /// Queues "y type" with a timed reply, then blocks the caller for 66 ms on PRIRAVIO900F and
        /// 528 ms on every other model. The handler thread does the write, so the sleep neither
        /// waits for the reply nor guarantees one. Callers set CurrentEvent first so the reply is
        /// labelled.
        /// </summary>
        private void GetSetting(string szType)
        {
            string szCmd = "y " + szType;
            byte[] bytes = Encoding.ASCII.GetBytes(szCmd);
            AddPacket(bytes, bytes.Length, true);

            int nDelay = (IsFixedType()) ? 66 : 528;
            Thread.Sleep(nDelay);
        }

        /// <summary>
        /// Queues "x type data" without a timed reply and leaves CurrentEvent unchanged, so any
        /// answer carries the previous event type. Example: SetPower(300) sends "x p 300" and then
        /// sleeps as GetSetting does.
        /// </summary>
        private void SetSetting(string szType, string szData)
        {
            string szCmd = string.Format("{0} {1} {2}", "x", szType, szData);
            byte[] bytes = Encoding.ASCII.GetBytes(szCmd);
            AddPacket(bytes, bytes.Length, false);

            int nDelay = (IsFixedType()) ? 66 : 528;
            Thread.Sleep(nDelay);
        }

        /// <summary>
        /// The delay here is 528 ms for every model, unlike in GetSetting and SetSetting.
        /// </summary>
        public void SetDefaultSettings()
        {
            string szCmd = "x d";
            byte[] bytes = Encoding.ASCII.GetBytes(szCmd);
            AddPacket(bytes, bytes.Length, false);

            Thread.Sleep(528);
        }

        public void SaveSettings()
        {
            string szCmd = "x a";
            byte[] bytes = Encoding.ASCII.GetBytes(szCmd);
            AddPacket(bytes, bytes.Length, false);

            Thread.Sleep(528);
        }

        public void GetOperationMode()
        {
            CurrentEvent = EventType.OperationMode;
            GetSetting("x");
        }

        public void SetOperationMode(int nValue)
        {
            SetSetting("x", nValue.ToString());
        }

        public void GetPower()
        {
            CurrentEvent = EventType.Power;
            GetSetting("p");
        }

        public void SetPower(int nValue)
        {
            SetSetting("p", nValue.ToString());
        }

        public void GetFwVersion()
        {
            CurrentEvent = EventType.Version;
            GetSetting("v");
        }

        public void GetAccessPwd()
        {
            CurrentEvent = EventType.AccessPwd;
            GetSetting("w");
        }

        public void SetAccessPwd(string szPassword)
        {
            SetSetting("w", szPassword);
        }

        public void GetGlobalBand()
        {
            CurrentEvent = EventType.GlobalBand;
            GetSetting("f");
        }

        public void SetGlobalBand(int nValue)
        {
            SetSetting("f", nValue.ToString());
        }

        public void GetBuzzer()
        {
            CurrentEvent = EventType.Buzzer;
            GetSetting("b");
        }

        public void SetBuzzer(bool bState)
        {
            SetSetting("b", (bState) ? "1" : "0");
        }

        public void GetContinueMode()
        {
            CurrentEvent = EventType.ContinueMode;
            GetSetting("c");
        }

        public void SetContinueMode(bool bContinue)
        {
            SetSetting("c", (bContinue) ? "1" : "0");
        }

        public void GetReportingType()
        {
            CurrentEvent = EventType.ReportingType;
            GetSetting("i");
        }

        public void SetReportingType(ReportingType type)
        {
            SetSetting("i", ((int)type).ToString());
        }

        public void GetPortActive()
        {
            CurrentEvent = EventType.Port;
            GetSetting("e");
        }

        public void GetPortPower(int nPort)
        {
            CurrentEvent = EventType.Port;
            // The port number is joined to the key with no space: GetPortPower(2) sends "y p2".
            GetSetting(string.Format("p{0}", nPort));
        }

        public void GetPortInventoryCount()
        {
            CurrentEvent = EventType.Port;
            GetSetting("k");
        }

        public void GetPortInventoryTime()
        {
            CurrentEvent = EventType.Port;
            GetSetting("j");
        }

        public void GetPortIdleTime()
        {
            CurrentEvent = EventType.Port;
            GetSetting("0"); // Number ZERO
        }

        public void SetPortActive(int nValue)
        {
            SetSetting("e", nValue.ToString());
        }

        public void SetPortPower(int nPort, int nValue)
        {
            SetSetting(string.Format("p{0}", nPort), nValue.ToString());
        }

        public void SetPortInventoryCount(int nValue)
        {
            SetSetting("k", nValue.ToString());
        }

        public void SetPortInventoryTime(int nValue)
        {
            SetSetting("j", nValue.ToString());
        }

        public void SetPortIdleTime(int nValue)
        {
            SetSetting("0", nValue.ToString());
        }

        public void GetSelectionBank()
        {
            CurrentEvent = EventType.Selection;
            GetSetting("9");
        }

        public void GetSelectionOffset()
        {
            CurrentEvent = EventType.Selection;
            GetSetting(";");
        }

        public void GetSelectionAction()
        {
            CurrentEvent = EventType.Selection;
            GetSetting("8");
        }

        public void GetSelectionSession()
        {
            CurrentEvent = EventType.Selection;
            GetSetting("s");
        }

        public void SetSelectionBank(MemoryType nType)
        {
            SetSetting("9", ((int)nType).ToString());
        }

        public void SetSelectionOffset(int nOffset)
        {
            SetSetting(";", nOffset.ToString());
        }

        public void SetSelectionAction(SelectionActionType nType)
        {
            SetSetting("8", ((int)nType).ToString());
        }

        public void SetSelectionSession(int nValue)
        {
            SetSetting("s", nValue.ToString());
        }

        /// <summary>
        /// Only DYNAMICQ_THRESH maps to a key: nType 0, 1 and 2 pick "q", "[" and "]", and any
        /// other value picks "?". Other algorithms send nothing, though CurrentEvent has already
        /// become Algorithm.
        /// </summary>
        public void GetAlgorithmParameter(Algorithm a, int nType)
        {
            CurrentEvent = EventType.Algorithm;

            string szCmd = string.Empty;
            switch (a)
            {
                case Algorithm.DYNAMICQ_THRESH:
                    szCmd = (nType == 0) ? "q" : ((nType == 1) ? "[" : ((nType == 2) ? "]" : "?"));
                    break;
                default:
                    return;
            }
            GetSetting(szCmd);
        }

        /// <summary>
        /// Uses the same key mapping as GetAlgorithmParameter, and other algorithms return without
        /// sending. Example: DYNAMICQ_THRESH with nType 1 and value 5 gives "x [ 5".
        /// </summary>
        public void SetAlgorithmParameter(Algorithm a, int nType, int nValue)
        {
            string szCmd = string.Empty;
            switch (a)
            {
                case Algorithm.DYNAMICQ_THRESH:
                    szCmd = (nType == 0) ? "q" : ((nType == 1) ? "[" : ((nType == 2) ? "]" : "?"));
                    break;
                default:
                    return;
            }
            SetSetting(szCmd, nValue.ToString());
        }

        /// <summary>
        /// Address, Port, LinkType and Baudrate have their own keys, while Type, SubnetMask,
        /// Gateway and any other value all send "?". Example: Address sends "y r".
        /// </summary>
        public void GetConnectionSetting(ConnectionSetting nType)
        {
            CurrentEvent = EventType.TcpIp;

            string szSend = string.Empty;
            switch (nType)
            {
                case ConnectionSetting.Type: szSend = "?"; break;
                case ConnectionSetting.Address: szSend = "r"; break;
                case ConnectionSetting.SubnetMask: szSend = "?"; break;
                case ConnectionSetting.Gateway: szSend = "?"; break;
                case ConnectionSetting.Port: szSend = "2"; break;
                case ConnectionSetting.LinkType: szSend = "7"; break;
                case ConnectionSetting.Baudrate: szSend = "1"; break;
                default: szSend = "?"; break;
            }

            GetSetting(szSend);
        }

        /// <summary>
        /// Uses the same key table as GetConnectionSetting and passes szValue through unchanged.
        /// </summary>
        public void SetConnectionSetting(ConnectionSetting nType, string szValue)
        {
            string szSend = string.Empty;
            switch (nType)
            {
                case ConnectionSetting.Type: szSend = "?"; break;
                case ConnectionSetting.Address: szSend = "r"; break;
                case ConnectionSetting.SubnetMask: szSend = "?"; break;
                case ConnectionSetting.Gateway: szSend = "?"; break;
                case ConnectionSetting.Port: szSend = "2"; break;
                case ConnectionSetting.LinkType: szSend = "7"; break;
                case ConnectionSetting.Baudrate: szSend = "1"; break;
                default: szSend = "?"; break;
            }
            SetSetting(szSend, szValue);
        }

        #endregion

        #endregion

        /// <summary>
        /// Builds uppercase hex from the UTF-8 bytes and pads an odd byte count with 0x20 to whole
        /// 16-bit words. It then prefixes a length field equal to the word count times 0x800,
        /// written in hex. Example: "ABC" becomes 414243 plus 20, which is 2 words, so the result
        /// is 100041424320.
        /// </summary>
        public static string MakeEpcHexFromText(string tagId)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(tagId);
            string hexEpc = BitConverter.ToString(bytes).Replace("-", "");
            if ((hexEpc.Length >> 1) % 2 > 0) hexEpc += "20";
            // wordLength is the number of data words plus one, and both branches below give words
            // × 0x800. Example: 3 words give wordLength 4, doubleWord 2 and added 0, so the field
            // is "1800"; empty text gives wordLength 1 and the field "0000".
            int wordLength = (hexEpc.Length >> 2) + 1;
            int doubleWord = wordLength >> 1;
            int added = wordLength % 2;
            string epcLengthField = added == 0 ?
                string.Format("{0:X}800", doubleWord - 1) :
                string.Format("{0:X}000", doubleWord);
            hexEpc = epcLengthField + hexEpc;
            return hexEpc;
        }

        /// <summary>
        /// Returns an empty string for odd-length input. Digits are read as 0-9 and uppercase A-F;
        /// lowercase or other characters are not rejected and produce wrong bytes. The bytes are
        /// decoded as UTF-8, and invalid sequences become replacement characters. Example: "4142"
        /// gives "AB".
        /// </summary>
        public static string MakeTextFromHex(string hex)
        {
            if (hex.Length % 2 > 0) return string.Empty;

            byte[] bytes = new byte[hex.Length >> 1];
            for (int i = 0; i < hex.Length; i += 2)
            {
                char ch1 = hex[i];
                char ch2 = hex[i + 1];

                byte b1 = (byte)((ch1 >= 'A') ? (ch1 - 'A' + 10) : (ch1 - '0'));
                byte b2 = (byte)((ch2 >= 'A') ? (ch2 - 'A' + 10) : (ch2 - '0'));
                bytes[i >> 1] = (byte)((b1 << 4) + b2);
            }

            Decoder d = Encoding.UTF8.GetDecoder();
            int characterCount = d.GetCharCount(bytes, 0, bytes.Length);
            char[] characters = new char[characterCount];
            characterCount = d.GetChars(bytes, 0, bytes.Length, characters, 0);
            string str = new string(characters);
            return str;
        }
    }
}
