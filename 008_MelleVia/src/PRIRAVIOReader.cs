/*
 * Talks to a reader device over a serial port with a line protocol in which every outgoing command
 * is framed as '>' + text + CRLF and replies come back in the same framing. Open configures the
 * port and the device, and the getters and setters each exchange one command, and at most one
 * reply, synchronously through SendData. Inventory sends a start command and then hands the port
 * to two background threads: one frames incoming bytes into packets and queues them, the other
 * dequeues them and raises the callback. Stop clears the callback and signals both threads, which
 * first drain what is still pending.
 */
namespace MelleVia
{
    public class PRIRAVIOReader
    {
        private System.IO.Ports.SerialPort _serial = null;
        /// <summary>
        /// Manual-reset stop signal shared by both worker threads; Inventory resets it before
        /// starting them and Stop sets it.
        /// </summary>
        private System.Threading.ManualResetEvent _eventStop = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Packets handed from ReaderThread (producer) to AnalyzeThread (consumer), guarded by
        /// locking on the queue itself.
        /// </summary>
        private System.Collections.Generic.Queue<string> _queueRead = new System.Collections.Generic.Queue<string>();
        /// <summary>
        /// Framing state of ReaderThread: 0 means skipping bytes until '&gt;', 1 means collecting
        /// packet text; being a field, it keeps its value between Inventory runs.
        /// </summary>
        private int _nReaderState = 0;
        private int _nAnalyzeState = 0;
        /// <summary>
        /// Tag built from the latest 'T' packet, held by AnalyzeThread until it is raised; in RSSI
        /// mode it waits here for its 'R' packet.
        /// </summary>
        private RfidTag _tagCurrent = null;
        private PacketOption _packetOption;
        private OnEventCallback _onEvent;

        public bool Open(string strPort, int nBaudrate, PacketOption packetOption)
        {
            _packetOption = packetOption;
            try
            {
                _serial = new System.IO.Ports.SerialPort(strPort, nBaudrate);
                // A command's reply is waited for up to 10 seconds, the reader API's reply timeout.
                _serial.ReadTimeout = 10000;
                _serial.Open();
                Reset();
                SetPowerIdleTime(80);
                // Only this last step decides the result; the outcomes of Reset and
                // SetPowerIdleTime are not checked. A packet option whose value is 1 would be
                // written as ">x i 1\r\n".
                return SetSetting("i" + " " + ((int)packetOption).ToString());
            }
            catch (System.Exception ex)
            {
                Log.Write("PRIRAVIOReader::Open failed", ex);
                return false;
            }
        }

        public bool Close()
        {
            try
            {
                // If the port was never opened, _serial is null and the exception is caught, so
                // Close returns false.
                _serial.Close();
                _serial = null;
                return true;
            }
            catch (System.Exception ex)
            {
                Log.Write("PRIRAVIOReader::Close failed", ex);
                return false;
            }
        }

        public int GetPower()
        {
            // The reply is expected to echo the queried letter followed by the number, so "p25"
            // yields 25; any missing, mismatched or non-numeric reply gives -1.
            string strResult = GetSetting("p");
            if (string.IsNullOrEmpty(strResult))
                return -1;
            if (strResult[0] != 'p')
                return -1;
            strResult = strResult.Substring(1);
            int i;
            if (!TryParse(strResult, out i))
                return -1;
            return i;
        }

        public bool SetPowerIdleTime(int nTime)
        {
            return SetSetting("0" + " " + nTime.ToString());
        }

        public bool SetPower(int nPower)
        {
            return SetSetting("p" + " " + nPower.ToString());
        }

        public bool GetBaudRate(out BaudRate baudRate)
        {
            // On every failure the out value stays at 115200 and false is returned.
            baudRate = BaudRate.BaudRate115200;
            string strResult = GetSetting("1");
            if (string.IsNullOrEmpty(strResult))
                return false;
            if (strResult[0] != '1')
                return false;
            
            strResult = strResult.Substring(1);
            int i;
            if (!TryParse(strResult, out i))
                return false;
            
            // The parsed number is cast without a range check, so an unlisted value still becomes
            // a BaudRate.
            baudRate = (BaudRate)i;
            return true;
        }

        public bool SetBaudRate(BaudRate baudRate)
        {
            int i = (int)baudRate;
            return SetSetting("1" + " " + i.ToString());
        }

        public bool GetSession(out InventorySession session)
        {
            // Same reply shape as GetBaudRate: the letter 's' and then the number; on failure the
            // session stays 0 and false is returned.
            session = 0;
            string strResult = GetSetting("s");
            if (string.IsNullOrEmpty(strResult))
                return false;
            if (strResult[0] != 's')
                return false;
            strResult = strResult.Substring(1);
            int i;
            if (!TryParse(strResult, out i))
                return false;
            session = (InventorySession)i;
            return true;
        }

        public bool SetSession(InventorySession session)
        {
            int i = (int)session;
            return SetSetting("s" + " " + i.ToString());
        }

        public bool Inventory(OnEventCallback onEvent)
        {
            return Inventory(onEvent, null);
        }

        public bool Inventory(OnEventCallback onEvent, string strMask)
        {
            // Stored before the start command is sent, so the callback is already set when the
            // analyze thread begins raising events.
            _onEvent = onEvent;
            
            string strData = "f";
            if (!string.IsNullOrEmpty(strMask))
                strData = strData + " " + strMask;

            string strResult = null;
            // A null strResult makes SendData write only, so no reply is awaited; all later input
            // is left to ReaderThread.
            if (!SendData(strData, ref strResult))
                return false;
            
            // Must be cleared before the threads start, otherwise their loops would see a stale
            // stop signal from an earlier Stop and end as soon as no data is pending.
            _eventStop.Reset();
            
            System.Threading.Thread thread = new System.Threading.Thread(ReaderThread);
            thread.Name = "Reader";
            thread.Start();
            
            thread = new System.Threading.Thread(AnalyzeThread);
            thread.Name = "Analyze";
            thread.Start();

            return true;
        }

        public bool Stop()
        {
            try
            {
                // Cleared first so that packets still drained after the stop signal no longer
                // reach the caller.
                _onEvent = null;
                // Written raw, without the '>' prefix or CRLF used by CreatePacket.
                _serial.Write("3");
                _eventStop.Set();
                return true;
            }
            catch (System.Exception ex)
            {
                Log.Write("PRIRAVIOReader::Stop failed", ex);
                return false;
            }
        }

        public bool Reset()
        {
            // Stale bytes are dropped first so that the first reply read after the "s" command is
            // really its answer, which must be exactly "start".
            _serial.DiscardInBuffer();
            string strResult = "";
            if (!SendData("s", ref strResult))
                return false;
            
            if (string.IsNullOrEmpty(strResult))
                return false;
            if (strResult != "start")
                return false;
            
            return true;
        }

        private string GetSetting(string strData)
        {
            // The "y" prefix goes before the setting letter, and "" rather than null makes
            // SendData read and return the reply.
            string strData1 = "y" + " " + strData;
            string strResult = "";
            if (!SendData(strData1, ref strResult))
                return null;
            return strResult;
        }

        private bool SetSetting(string strData)
        {
            // Passing null means no reply is read, so the result only reflects whether the write
            // succeeded.
            string strData1 = "x" + " " + strData;
            string strResult = null;
            return SendData(strData1, ref strResult);
        }

        /// <summary>
        /// Writes "&gt;" + strData + CRLF. When strResult comes in as null, no reply is read at
        /// all. Otherwise the reply is waited for up to the port's ReadTimeout; a reply that does
        /// not arrive in time makes this return false.
        /// </summary>
        private bool SendData(string strData, ref string strResult)
        {
            try
            {
                string strPacket = CreatePacket(strData);
                _serial.Write(strPacket);
            }
            catch (System.Exception ex)
            {
                Log.Write("PRIRAVIOReader::SendData:Write failed", ex);
                return false;
            }

            if (strResult == null)
                return true;
            
            try
            {
                char b = (char)_serial.ReadByte();
                // A reply that does not begin with '>' is rejected and all buffered input
                // discarded, so the next command starts clean.
                if (b != '>')
                {
                    _serial.DiscardInBuffer();
                    return false;
                }

                strResult = "";
                while (true)
                {
                    b = (char)_serial.ReadByte();
                    if (b == '\r')
                    {
                        // The byte after '\r' is consumed without being checked, on the
                        // expectation that it is the '\n' of the CRLF.
                        _serial.ReadByte();
                        break;
                    }
                    strResult += b;
                }
            }
            catch (System.Exception ex)
            {
                Log.Write("PRIRAVIOReader::SendData:Read failed", ex);
                return false;
            }
            
            return true;
        }

        private string CreatePacket(string strData)
        {
            return ">" + strData + "\r\n";
        }
        
        private bool TryParse(string str, out int i)
        {
            i = 0;
            try
            {
                // int.Parse throws on null, bad format or overflow; each case is turned into false
                // with i left at 0.
                i = int.Parse(str);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void ReaderThread()
        {
            try
            {
                string strPacket = "";
                // Keeps running after the stop signal for as long as bytes are still buffered, so
                // the device's remaining output is framed before the thread ends.
                while (!_eventStop.WaitOne(0, false) || _serial.BytesToRead > 0)
                {
                    if (_serial.BytesToRead == 0)
                        continue;
                    
                    byte[] buffer = new byte[_serial.BytesToRead];
                    int nRead = _serial.Read(buffer, 0, buffer.Length);

                    for (int i = 0; i < nRead; ++i)
                    {
                        char b = (char)buffer[i];
                        // Example: the bytes ">T3000ABCD\r\n" pass state 0 at '>', collect
                        // "T3000ABCD" in state 1, and that text is enqueued once '\r' is followed
                        // by '\n'.
                        switch (_nReaderState)
                        {
                            case 0: // skip
                                // Inside the switch, continue moves on to the next byte of the for
                                // loop.
                                if (b != '>')
                                    continue;
                                _nReaderState = 1;
                                break;

                            case 1: // accumulate
                                if (b != '\r')
                                {
                                    strPacket += b;
                                    break;
                                }
                                
                                // The '\n' is read directly from the port, not from the buffer; if
                                // it has not arrived yet, the collected text is dropped and
                                // framing restarts at the next '>'.
                                if (_serial.BytesToRead == 0)
                                {
                                    _nReaderState = 0;
                                    strPacket = "";
                                    break;
                                }
                                
                                b = (char)_serial.ReadByte();
                                // When anything other than '\n' follows '\r', the packet is
                                // discarded and that byte is not fed back into framing.
                                if (b == '\n')
                                {
                                    lock (_queueRead)
                                    {
                                        _queueRead.Enqueue(strPacket);
                                    }
                                }

                                strPacket = "";
                                _nReaderState = 0;
                                break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Write("PRIRAVIOReader::ReaderThread failed", ex);
            }
        }

        private void AnalyzeThread()
        {
            try
            {
                // Ends only when stop is signalled and the queue is empty, so packets queued
                // before Stop are still processed.
                while (!_eventStop.WaitOne(0, false) || (_queueRead.Count > 0))
                {
                    string strPacket = null;
                    lock (_queueRead)
                    {
                        if (_queueRead.Count == 0)
                            continue;
                        
                        strPacket = _queueRead.Dequeue();
                    }

                    // The first character selects the packet kind; an empty packet throws here and
                    // the outer catch then ends the thread.
                    char b = strPacket[0];
                    strPacket = strPacket.Substring(1);

                    switch (b)
                    {
                        case 'T':
                            ushort nPC = 0;
                            // Example: the text "3000ABCD" gives the hex field "3000" (12288) and
                            // leaves "ABCD", which is passed as the fourth constructor argument; a
                            // field that fails to parse leaves the value at 0.
                            string strPC = strPacket.Substring(0, 4);
                            strPacket = strPacket.Substring(4);
                            try
                            {
                                nPC = System.UInt16.Parse(strPC, System.Globalization.NumberStyles.HexNumber);
                            }
                            catch
                            {
                            }

                            // In RSSI mode a new 'T' means the previous tag got no 'R' packet, so
                            // that tag is raised now without an RSSI value.
                            if (_onEvent != null && _tagCurrent != null && _packetOption == PacketOption.RSSI)
                                _onEvent(Event.Tag, _tagCurrent);
                            _tagCurrent = new Alnotor.Warehouse.Compact.RfidTagExpandable(null, 0, 0, strPacket, nPC);
                            // In the other modes each tag is raised as soon as its 'T' packet
                            // arrives.
                            if (_onEvent != null && _packetOption != PacketOption.RSSI)
                                _onEvent(Event.Tag, _tagCurrent);
                            break;

                        case 'R':
                            try
                            {
                                // The value is read as hex, so "3C" becomes 60; when no tag is
                                // pending, the assignment throws, is swallowed, and no event is
                                // raised.
                                int nRSSI = System.Int32.Parse(strPacket, System.Globalization.NumberStyles.HexNumber);
                                _tagCurrent.PeakRSSI = nRSSI;
                            }
                            catch
                            {
                            }
                            if (_onEvent != null && _tagCurrent != null)
                                _onEvent(Event.Tag, _tagCurrent);
                            // Cleared so that a following 'T' does not raise this tag a second
                            // time.
                            _tagCurrent = null;
                            break;

                        case 'C':
                            if (_onEvent != null)
                                _onEvent(Event.Code, strPacket);
                            break;
                        
                        // 'S' and any unrecognised first letter are both reported as command
                        // events carrying the rest of the packet.
                        case 'S':
                        default:
                            if (_onEvent != null)
                                _onEvent(Event.Command, strPacket);
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Write("PRIRAVIOReader::AnalyzeThread failed", ex);
            }
        }
    }
}
