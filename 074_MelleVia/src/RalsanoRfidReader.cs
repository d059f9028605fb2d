/*
 * Drives a handheld UHF RFID module over a serial port through rfid.reader.api.Reader, with native
 * calls for RF power, and adapts it to the RfidReader base class for reading and writing tags.
 * Once TurnOn has been called, a trigger key starts and stops reading or writing. During reading,
 * the reader's Event callback pushes hex tag strings into _queueTagData, and a background thread
 * drains that queue, parses, deduplicates and filters the tags, and reports them in batches
 * through OnSuccessfulRead. Writes are validated and issued in StartWriting; their result arrives
 * as a reader event that finishes the write or first issues a memory lock. ReadTags or
 * WriteTagsInt must store a command before the trigger can start anything, and the _state field
 * decides which reader events are still accepted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Alnotor.Common;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;

namespace MelleVia
{
    public class RalsanoRfidReader : RfidReader
    {
        #region RawReader
        const string COMMAND_BEGIN = "COMMAND_BEGIN = 0";
        /// <summary>
        /// Compared against the Debug text of STATE_CHANGED events in reader_Event to detect that
        /// an inventory command has ended.
        /// </summary>
        const string COMMAND_END   = "COMMAND_END = 0";
        /// <summary>
        /// Only a reader library whose product version equals exactly this value gets its inventory
        /// restarted after COMMAND_END; any other version, older or newer, does not.
        /// </summary>
        static readonly Version VERSION_RESTART_INVENTORY = new Version(2, 6, 0, 17);
        /// <summary>
        /// Scale between the TxPower value seen by callers and the raw "p" setting: setting TxPower
        /// to 10 writes "30", and a raw value of 30 reads back as 10.
        /// </summary>
        private const double _dblPowerCoeff = 3.0;
        [DllImport("DS_CommonAPI.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        static extern bool DSAPISetVibrator(int nTime);
        [DllImport("DS_CommonAPI.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        static extern bool DSAPISetRFPower(bool bPwrOn);
        [DllImport("DS_CommonAPI.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        static extern bool DSAPIGetRFPower(ref bool bPwrState);
        private const string RFID_CONFIG_FILE = "RFIDcomm.cfg";

        /// <summary>
        /// Static, so the missing-config message box is shown only once across repeated
        /// construction failures; a successful construction resets it.
        /// </summary>
        private static bool _rfidInitExceptionThrown = false;

        /// <summary>
        /// RF power state found at construction; Dispose switches power off only when it was off
        /// here.
        /// </summary>
        private bool _fRFPower = false;
        /// <summary>
        /// Set by TurnOn and cleared by TurnOff; trigger keys are ignored while it is false.
        /// </summary>
        private bool _fTurnedOn = false;
        /// <summary>
        /// Set by each StartReading call and consumed by the first trigger release in PushToStart
        /// mode, so that release does not stop the reading it just started.
        /// </summary>
        private bool _fStarting = false;
        /// <summary>
        /// True while a write command is pending; it routes trigger presses to writing instead of
        /// reading and gates write-result events.
        /// </summary>
        private bool _fWriting = false;
        /// <summary>
        /// When set, a successful write is followed by a LockMemoryEx call before the write is
        /// reported as finished.
        /// </summary>
        private bool _writingLock;
        private rfid.reader.api.Reader _reader;
        private RfidReaderState _state;
        private rfid.reader.api.SelectCriteria _criteria;
        private RfidReadCommand _cmdRead;
        private RfidWriteCommand _cmdWrite;
        /// <summary>
        /// Non-EPC bank to read alongside each EPC; null means plain inventory, and the value
        /// changes how inventory events are paired.
        /// </summary>
        private RfidField _readInvBank;
        /// <summary>
        /// EPC from the most recent inventory event, waiting to be joined with the bank data of the
        /// following inventory-and-read event.
        /// </summary>
        private string _strEPC;
        private Thread _waitingCycleReadTIDThread = null;
        /// <summary>
        /// Whether the two-pass TID mode is active, and which pass (1 or 2) is running;
        /// reader_Event uses the pass number to choose how a read TID is stored.
        /// </summary>
        private bool _currentReadTIDInCycles = false;
        private int _currentReadTIDCycleNumber = 0;
        private DateTime _currentCycleStartedTime;
        private Thread _processingTagsThread = null;
        private ManualResetEvent _eventStopReading = new ManualResetEvent(false);
        /// <summary>
        /// Raw tag strings, an EPC hex string optionally followed by ',' and bank data, passed from
        /// the reader event thread to the processing thread; Enqueue and Dequeue take a lock on the
        /// queue itself.
        /// </summary>
        private Queue<string> _queueTagData = new Queue<string>();
        /// <summary>
        /// Tags already reported in the current reading session, used to detect repeats when
        /// AllowRepeating is off; StopReading clears it.
        /// </summary>
        private List<RfidTag> _listSessionTags = new List<RfidTag>();
        /// <summary>
        /// Cached TxPower; it stays null until the power is first read or set, and after that the
        /// reader is no longer queried.
        /// </summary>
        private uint? _nPower = null;
        private Version _version = new Version(0, 0);
        private ManualResetEvent _waitingCycleReadTIDStopEvent = new ManualResetEvent(false);
        /// <summary>
        /// Guards the reading state and the EPC/TID pairing fields shared by the reader event
        /// callback, the TID cycle thread and StopReading.
        /// </summary>
        private object _lockReaderEventReadOperations = new object();
        private const int SHORT_TID_SEARCH_WORD_LENGTH = 4; // first 4 words, 64 bits
        /// <summary>
        /// Milliseconds. The TID cycle thread waits this long between passes, and _runReadTIDCycle
        /// waits again after stopping the current operation, so successive passes start at least
        /// about 1.4 s apart.
        /// </summary>
        private const int READTID_IN_CYCLE_TIMEOUT = 700;
        /// <summary>
        /// Keyed by TID hex string; it collects each TID once, with its EPC, during a pass and is
        /// emptied into the queue when the next pass starts.
        /// </summary>
        private Dictionary<string, TIDReadingNode> _twoCyclesReadingDict = new Dictionary<string, TIDReadingNode>();
        /// <summary>
        /// Serializes StartReading and StopReading.
        /// </summary>
        private object _lockStartStop = new object();

        public override RfidReaderState State
        {
            get { return _state; }
        }

        /// <summary>
        /// Raises OnStateChanged only on an actual change, so repeated calls with the same state
        /// raise no event.
        /// </summary>
        private void SetState(RfidReaderState state)
        {
            if (_state == state)
                return;
            _state = state;
            OnStateChanged();
        }

        public override bool AllowTagReading
        {
            get { return true; }
        }

        public override bool AllowTagWriting
        {
            get { return true; }
        }

        public override uint TxPower
        {
            get
            {
                try
                {
                    // Returns the cache when present. Otherwise it reads the "p" setting, drops
                    // its first character, parses the rest as an unsigned number and divides by
                    // the coefficient. A parse or reader failure is logged and yields 0 without
                    // caching.
                    if (_nPower != null)
                        return _nPower.Value;
                    string value = _reader.GetSetting("p");
                    value = value.Substring(1);
                    uint p = UInt32.Parse(value);
                    _nPower = (uint)(p / _dblPowerCoeff);
                    return _nPower.Value;
                }
                catch (Exception ex)
                {
                    Log.Write("Get TxPower failed", ex);
                    return 0;
                }
            }
            set
            {
                // The cache is updated before the reader, so the getter reports the requested
                // value without reading it back; the value sent is the requested power times 3, as
                // decimal text.
                _nPower = value;
                uint newValue = (uint)(_nPower.Value * _dblPowerCoeff);
                string p = newValue.ToString();
                _reader.SetSetting("p", p);

                OnTxPowerChanged();
            }
        }

        private object _lockWriteResultHandler = new object();

        /// <summary>
        /// Requires the config file beside the assembly, switches RF power on if needed, opens the
        /// module on COM3, subscribes to reader and global key events, and then records the reader
        /// library version. Any failure throws, so no instance is returned.
        /// </summary>
        public RalsanoRfidReader()
        {
            if (!CheckRfidCfgFile())
            {
                string innerMsg = string.Format(LR.Get("RalsanoRfidReader initialization error. The '{0} ' file was not found."), RFID_CONFIG_FILE);
                if (!_rfidInitExceptionThrown)
                {
                    Log.Write(innerMsg);
                    Alnotor.CompactForms.MessageBox.Show(innerMsg, LR.Get("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    _rfidInitExceptionThrown = true;
                }
                throw new Exception(innerMsg);
            }

            _rfidInitExceptionThrown = false;
            // Enable RF Power
            SetState(RfidReaderState.Initializing);
            // The current power state is saved in _fRFPower so Dispose can restore it.
            bool res = DSAPIGetRFPower(ref _fRFPower);
            if (!_fRFPower)
            {
                res = DSAPISetRFPower(true);
                if (res == false)
                {
                    var msg = "RalsanoRfidReader::DSAPISetRFPower failed";
                    Log.Write(msg);
                    throw new Exception(msg);
                }
            }


            _reader = new rfid.reader.api.Reader();
            _reader.Create();

            Thread.Sleep(1000);

            // Try to open communication device.
            int ret = 0;

            int i;
            // Up to three attempts to open COM3 at 115200 baud, one second apart. The last return
            // code decides the outcome, and a non-zero code after the third attempt is thrown.
            for (i = 0; i < 3; i++)
            {
                ret = _reader.Open("COM3", 115200);
                if (ret == 0)
                    break;
                Thread.Sleep(1000);
            }

            if (ret != 0)
            {
                var msg = "RalsanoRfidReader::Open failed: " + ret;
                Log.Write(msg);
                throw new Exception(msg);
            }

            // Events are subscribed only after the port is open, and the state turns Idle so
            // StartReading and writes are accepted.
            _reader.SetTagType(rfid.reader.api.TagType.C1G2);
            _reader.Event += reader_Event;
            SetState(RfidReaderState.Idle);

            FormControl.GlobalKeyDown += FormControl_GlobalKeyDown;
            FormControl.GlobalKeyUp += FormControl_GlobalKeyUp;

            // The library version comes from the product version of rfid.reader.api.dll in the
            // current directory; reader_Event compares it with VERSION_RESTART_INVENTORY.
            var dir = Helper.GetCurrentDirectory();
            var fn = Path.Combine(dir, "rfid.reader.api.dll");
            var fvi = FileVersionInfo.GetVersionInfo(fn);
            _version = new Version(fvi.ProductVersion);
        }

        /// <summary>
        /// Looks for the config file in the directory of this assembly and returns true only if it
        /// exists there.
        /// </summary>
        private bool CheckRfidCfgFile()
        {
            string path = Path.GetDirectoryName(GetType().Assembly.Location);
            string cfgFilePath = Path.Combine(path, RFID_CONFIG_FILE);
                
            return File.Exists(cfgFilePath);
        }

        /// <summary>
        /// When the trigger key is released while the reader is turned on, stops reading or writing
        /// according to the mode and marks the key event handled; other keys are left untouched.
        /// </summary>
        void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
        {
            Keys k = e.KeyCode;
            if (k != (Keys.F2 | Keys.F17)) // Right Green button
                return;

            if (!_fTurnedOn)
                return;

            ProcessStartStopByTrigger(false);

            e.Handled = true;
        }

        /// <summary>
        /// Pressing the trigger key while turned on starts reading or writing; any other key, or
        /// any key while turned off, passes through unhandled.
        /// </summary>
        private void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
        {
            Keys k = e.KeyCode;
            if (k != (Keys.F2 | Keys.F17)) // Right Green button
                return;

            if (!_fTurnedOn)
                return;

            ProcessStartStopByTrigger(true);

            e.Handled = true;
        }

        /// <summary>
        /// Unhooks the keys before stopping, so a later trigger cannot call StartReading on a
        /// closed reader. It then stops reading, signals the processing thread, and closes and
        /// destroys the reader.
        /// </summary>
        public override void Dispose()
        {
            FormControl.GlobalKeyDown -= FormControl_GlobalKeyDown;
            FormControl.GlobalKeyUp -= FormControl_GlobalKeyUp;
            StopReading();
            _eventStopReading.Set();
            if (null != _reader)
            {
                _reader.Close();
                _reader.Destroy();
            }

            // turn off RF
            if (!_fRFPower) // if power was On already, it must be ON
                DSAPISetRFPower(false);
            
            base.Dispose();
        }


        /// <summary>
        /// First TID pass. This pass reads six words, so the TID hex is cut to its first 24
        /// characters (6 words × 4 hex digits) and stored once per TID; a repeated TID keeps the
        /// EPC that was seen first. A shorter string throws, and reader_Event catches and logs the
        /// exception.
        /// </summary>
        private void _processReadTIDCycle1(string epc, string tid)
        {
            tid = tid.Substring(0, 24);
            if (!_twoCyclesReadingDict.ContainsKey(tid))
            {
                _twoCyclesReadingDict.Add(tid, new TIDReadingNode { Epc = epc, Tid = tid });
            }
        }

        /// <summary>
        /// Second TID pass, which reads four words, or 16 hex characters. A short TID is dropped if
        /// it is already a key or is the prefix of a longer TID from pass one. Otherwise it is
        /// decoded and stored only when the decoded chip model reports a TID bank size of 64;
        /// decode failures are ignored.
        /// </summary>
        private void _processReadTIDCycle2(string epc, string tid)
        {
            try
            {
                const int TID_BANK_VALID_LENGTH = SHORT_TID_SEARCH_WORD_LENGTH * 4;
                // Longer input is cut to 16 characters; shorter input throws into the outer catch,
                // where it is logged.
                if (tid.Length != TID_BANK_VALID_LENGTH)
                    tid = tid.Substring(0, TID_BANK_VALID_LENGTH);
                if (_twoCyclesReadingDict.ContainsKey(tid))
                    return;
                foreach (var node in _twoCyclesReadingDict)
                {
                    bool RN16_DONT_MATCH = node.Key.StartsWith(tid);
                    if (RN16_DONT_MATCH)
                        return;
                }
                {
                    RfidTag.TID_BANK readedBank;
                    try
                    {
                        readedBank = RfidTag.TID_BANK.Decode(tid, false);
                        if (readedBank.ChipModel.TidBankSize == 64) // valid tag
                            _twoCyclesReadingDict.Add(tid, new TIDReadingNode { Epc = epc, Tid = tid });
                    }
                    catch (Exception)
                    { }
                }
            }
            catch (Exception ex)
            {
                Log.Write(@"_processReadTIDCycle2", ex);
            }
        }

        /// <summary>
        /// Pairs an EPC with the TID read for it in the two-pass TID mode.
        /// </summary>
        private class TIDReadingNode
        {
            private string _epc;
            public string Epc 
            {
                get { return _epc; }
                set { _epc = value; }
            }

            private string _tid;
            public string Tid 
            {
                get { return _tid; }
                set { _tid = value; }
            }

            public TIDReadingNode() {}
        }

        /// <summary>
        /// Runs while the two-pass TID mode is active. Every 700 ms it takes the event lock, exits
        /// if reading has stopped or the stop event is set, and otherwise launches the other pass.
        /// StartReading sets the pass number to 1 without starting an inventory, so the first
        /// iteration launches pass 2 with four words, and the passes then alternate.
        /// </summary>
        private void _waitingCycleReadTIDThreadProc()
        {
            while (!_waitingCycleReadTIDStopEvent.WaitOne(0, false))
            {
                Thread.Sleep(READTID_IN_CYCLE_TIMEOUT);
                lock (_lockReaderEventReadOperations)
                {
                    if (_state != RfidReaderState.Reading)
                        break;
                    // Терминал послал команду асинхронного старта на чтение, надо подождать с новым циклом чтения
                    if (_waitingCycleReadTIDStopEvent.WaitOne(0, false))
                        break;
                    // next operation
                    if (_currentReadTIDCycleNumber == 1)
                        _runReadTIDCycle(2, SHORT_TID_SEARCH_WORD_LENGTH);
                    else
                        _runReadTIDCycle(1, 6);
                }
            }
        }

        /// <summary>
        /// Runs while the caller holds _lockReaderEventReadOperations, so reader events wait until
        /// the switch is complete. It stops the running operation, waits, flushes the collected
        /// TIDs into the tag queue, and sets the new pass number before starting an
        /// inventory-and-read of the bank from word 0 for the given word count.
        /// </summary>
        private void _runReadTIDCycle(int cycleNum, int length)
        {
            _reader.StopOperation(1);
            Thread.Sleep(READTID_IN_CYCLE_TIMEOUT);
            _raiseReadTIDInCyclesTags();
            _currentCycleStartedTime = DateTime.Now;
            _currentReadTIDCycleNumber = cycleNum;
            _reader.InventoryNRead(_readInvBank.BankId, 0, length, null); //start new cycle
        }

        /// <summary>
        /// Turns each collected node into the "EPC,TID" queue format used by ordinary
        /// inventory-and-read results, so the processing thread treats both alike, and then empties
        /// the dictionary.
        /// </summary>
        private void _raiseReadTIDInCyclesTags()
        {
            foreach (var pair in _twoCyclesReadingDict)
            {
                var resultTag = pair.Value.Epc + "," + pair.Value.Tid;
                lock (_queueTagData)
                    _queueTagData.Enqueue(resultTag);
            }
            _twoCyclesReadingDict.Clear();
        }

        /// <summary>
        /// Handles reader callbacks on the library's thread. Every exception is logged and
        /// swallowed, so nothing propagates back into the library.
        /// </summary>
        void reader_Event(object sender, rfid.reader.api.ReaderEventArgs e)
        {
            try
            {
                string strTag;
                switch (e.Type)
                {
                    case rfid.reader.api.ReaderEvents.STATE_CHANGED:
                        // When an inventory command ends while still in the Reading state and the
                        // library version matches exactly, inventory is started again with the
                        // stored criteria so reading continues.
                        if (e.Debug == COMMAND_END && _state == RfidReaderState.Reading)
                        {
                            if (_version == VERSION_RESTART_INVENTORY)
                                _startReading();
                        }
                        break;
                    case rfid.reader.api.ReaderEvents.EVENT_INVENTORY:
                        {
                            // Once StopReading has set Idle, events are dropped under the lock, so
                            // no tags are queued after stopping has begun.
                            lock (_lockReaderEventReadOperations)
                            {
                                if (_state != RfidReaderState.Reading) // Не дополняем очередь тегов, нужно идти к чтению плейсмарок
                                    return;
                                strTag = HexString.GetString(e.pBuffer);
                                // Without an extra bank, the EPC hex goes straight to the queue;
                                // with one, it waits in _strEPC for the matching
                                // inventory-and-read event.
                                if (_readInvBank == null)
                                {
                                    lock (_queueTagData)
                                        _queueTagData.Enqueue(strTag);
                                }
                                else
                                {
                                    _strEPC = strTag;
                                }
                            }
                        }
                        break;
                    case rfid.reader.api.ReaderEvents.EVENT_INVENTORY_N_READ:
                        {
                            lock (_lockReaderEventReadOperations)
                            {
                                if (_state != RfidReaderState.Reading) // Не дополняем очередь тегов, нужно идти к чтению плейсмарок
                                    return;
                                // Bank data is used only when an EPC is pending. In two-pass TID
                                // mode it goes to the pass-specific handler and _strEPC is kept.
                                // Otherwise it is joined as "EPC,data" and queued, and _strEPC is
                                // cleared so the same EPC is not paired twice.
                                if (_readInvBank != null && _strEPC != null && _strEPC.Length > 0)
                                {
                                    byte[] data = e.pBuffer;
                                    strTag = HexString.GetString(data);
                                    if (_currentReadTIDInCycles)
                                    {
                                        if (_currentReadTIDCycleNumber == 1)
                                            _processReadTIDCycle1(_strEPC, strTag);
                                        else
                                            _processReadTIDCycle2(_strEPC, strTag);
                                    }
                                    else
                                    {
                                        strTag = _strEPC + "," + strTag;
                                        _strEPC = null;
                                        lock (_queueTagData)
                                            _queueTagData.Enqueue(strTag);
                                    }
                                }
                            }
                        }
                        break;
                    case rfid.reader.api.ReaderEvents.EVENT_WRITE_MEMORY_EX:
                        {
                            // Write results are accepted only while a write is pending and the
                            // state is Writing; the first byte of the buffer, formatted as two hex
                            // digits, is the result code.
                            lock (_lockWriteResultHandler)
                            {
                                if (!_fWriting || _state != RfidReaderState.Writing)
                                    return;
                                string token = String.Format("{0:X2}", e.pBuffer[0]);
                                _processEndWriting(token);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Write("reader_Event exception.", ex);
            }
        }

        /// <summary>
        /// Finds the first write with non-empty data and returns its bank as a memory type through
        /// memType; returns false when no write carries data.
        /// </summary>
        private bool _getLockingMemoryType(LLRP.Command llrp, ref rfid.reader.api.MemoryType memType)
        {
            foreach (MelleVia.LLRP.AccessWrite aw in llrp.Writes)
            {
                if (aw.Data != null && aw.Data.Length > 0)
                {
                    memType = BankIdToMemoryType(aw.BankId);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when no lock was requested, which lets the caller finish the write.
        /// Otherwise it clears the flag, so the next result completes the write, rebuilds the
        /// selection from the write command's prefilters, and issues LockMemoryEx with the access
        /// password in hex. Any failure stops writing and rethrows.
        /// </summary>
        private bool _processEndWritingLock()
        {
            if (!_writingLock)
                return false;
            _writingLock = false;
            try
            {
                LLRP.Command cmd = new LLRP.Command(_cmdWrite);

                rfid.reader.api.SelectCriteria criteria = CreateCriteria(cmd.Prefilters, RFID_18K6C_TARGET.SELECTED);
                rfid.reader.api.MemoryType memType = rfid.reader.api.MemoryType.TID;
                if (!_getLockingMemoryType(cmd, ref memType))
                    throw new Exception(LR.Get("No blocking banks were found in the team."));

                // The lock arguments differ only by bank: EPC sets the third argument to 3, USER
                // sets the fifth to 3, and TID or RESERVED keep 4 in every position.
                int level = 4, mask = 4;
                switch (memType)
                {
                    case rfid.reader.api.MemoryType.EPC: level = 3; break;
                    case rfid.reader.api.MemoryType.USER: mask = 3; break;
                }

                _setCriteriaSelection(RFID_CRITERIA_SELECT_TYPE.SelectedTags);
                int ret = _reader.LockMemoryEx(4, 4, level, 4, mask, cmd.AccessPassword.ToString("X"), criteria, 0, 0);
                if (ret != 0)
                    throw new System.Exception(string.Format(LR.Get("LockMemoryEx error: {0}"), ret));
                return true;
            }
            catch (Exception)
            {
                StopWriting();
                throw;
            }
        }

        /// <summary>
        /// Completes a write from its result code. Any code other than "01" is logged with the
        /// library's text for that code and reported as a failed write. For "01", the method either
        /// starts the pending lock and returns while still Writing, or stops writing and reports
        /// success. A lock failure arrives here after the reader has already been stopped, and is
        /// only logged.
        /// </summary>
        private void _processEndWriting(string respCode)
        {
            if (_state != RfidReaderState.Writing)
                return;
            try
            {
                string strResult = respCode;
                if (strResult.CompareTo("01") != 0)
                {
                    Log.Write(string.Format(LR.Get("Error writing a placemark") + " '{0}' ({1})", strResult, _reader.Responses(strResult)));
                    StopWriting();
                    OnFailedWrite(_cmdWrite, null);
                }
                else
                {
                    if (_processEndWritingLock())
                        return;
                    StopWriting();
                    OnSuccessfulWrite(_cmdWrite);
                }
            }
            catch (Exception ex2)
            {
                Log.Write(LR.Get("Error writing a placemark"), ex2);
            }
            OnStateChanged();
        }

        /// <summary>
        /// Cuts the EPC out of an inventory hex string. The first four hex characters are the PC
        /// word, and its decoded Length sets how many hex characters follow (Length / 8 × 2, so 96
        /// gives 24), capped by what remains. Strings of four characters or fewer are returned
        /// unchanged.
        /// </summary>
        private string ProcessEpcData(string epcData)
        {
            try
            {
                if (string.IsNullOrEmpty(epcData) || epcData.Length <= 4)
                    return epcData;
                var pc = (byte.Parse(epcData.Substring(0, 2), System.Globalization.NumberStyles.HexNumber) << 8)
                         | byte.Parse(epcData.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                var epcUii = RfidTag.EPCUII_BANK.PC_FIELD.Decode((ushort)pc);
                var epcLength = Math.Min(epcUii.Length / 8 * 2, epcData.Length - 4);
                return epcData.Substring(4, (int)epcLength);
            }
            catch (Exception)
            {
                // If parsing or decoding the PC fails, the four PC characters and the last eight
                // hex characters are dropped instead.
                return epcData.Substring(4, epcData.Length - 12);
            }
        }

        /// <summary>
        /// Processing thread started by StartReading. Every 250 ms, until _eventStopReading is set,
        /// it drains the queue, builds an RfidTag for each string, and raises one OnSuccessfulRead
        /// carrying every tag that passed the filters in that pass.
        /// </summary>
        private void ProcessReadingTagsThread()
        {
            List<RfidTag> tags = new List<RfidTag>();

            string s = null;
            while (!_eventStopReading.WaitOne(250, false))
            {
                // The inner loop checks the stop event again for each tag, so a long queue does
                // not delay StopReading's join.
                while (_queueTagData.Count > 0)
                {
                    if (_eventStopReading.WaitOne(0, false))
                        return;
                    // Извлекаем тег из очереди
                    lock (_queueTagData)
                        s = _queueTagData.Dequeue();
                    // Entries are split on ';' first; the part before it is the EPC data,
                    // optionally followed by ',' and bank data.
                    string[] parsedTagString = s.Split(';'); // split TagID and RSSI
                    string[] epcPlusTag = parsedTagString[0].Split(',');
                    string strEpcBank = epcPlusTag[0];
                    string strUserBank = null;
                    if (epcPlusTag.Length > 1)
                        strUserBank = epcPlusTag[1];
                    string processedTagId = null;
                    if (string.IsNullOrEmpty(strUserBank))
                    {
                        processedTagId = ProcessEpcData(strEpcBank);                        
                    }
                    else
                    {
                        processedTagId = ProcessEpcData(strEpcBank);
                        strUserBank = strUserBank.Substring(0, strUserBank.Length);
                    }

                    // Banned EPCs are skipped before any counting.
                    if (!BannedEpcs.Contains(processedTagId))
                    {
                        // Если не включен режим AllowRepeating, добавляем новый тег в список прочитанных,
                        // если он уже есть - просто увеличиваем счетчик и время последнего чтения
                        if (!AllowRepeating)
                        {
                            RfidTag listResultTag;
                            // check is tag already is in list

                            listResultTag = FindInList(processedTagId, _listSessionTags);
                            // A tag not yet seen this session is also matched against
                            // TagsForFilter; a match there updates that list's entry instead of
                            // creating a new tag.
                            if (listResultTag == null && TagsForFilter != null)
                                listResultTag = FindInList(processedTagId, TagsForFilter);

                            if (listResultTag != null)
                            {
                                listResultTag.LastTimeSeen = DateTime.Now;
                                listResultTag.SeenCount++;
                                continue;
                            }
                        }
                        // The PC word is taken from the first four hex characters of the raw EPC
                        // string, not of the processed EPC.
                        string pcString = strEpcBank.Substring(0, 4);
                        ushort pc = UInt16.Parse(pcString, System.Globalization.NumberStyles.HexNumber);
                        // RSSI defaults to -35 when it cannot be parsed.
                        int rssi = -35;
                        if (parsedTagString.Length > 1)
                        {
                            try
                            {
                                rssi = Int32.Parse(parsedTagString[2]);
                            }
                            catch { }
                        }
                        else
                        {
                            // Without a ';' part, RSSI is taken from the last four hex characters
                            // of the raw string, read as a 16-bit value and recombined from its
                            // two shifted halves; parse failures keep the default.
                            if (strEpcBank.Length >= 4) // check for CRC (in future)
                            {
                                try
                                {
                                    string rssiS = strEpcBank.Substring(strEpcBank.Length - 4);
                                    var sh = Int16.Parse(rssiS, System.Globalization.NumberStyles.HexNumber);
                                    rssi = ((sh >> 8) | (sh << 8));
                                }
                                catch
                                { }
                            }
                        }
                        RfidTag tag = new RfidTagExpandable(this, 1, rssi, processedTagId, pc);
                        // Bank data is decoded into the tag under the bank chosen in StartReading,
                        // so a TID read this way takes part in the banned-TID check below.
                        if (!string.IsNullOrEmpty(strUserBank))
                        {
                            // decode rest of bytes
                            RfidBankData updatedBank = new RfidBankData(_readInvBank.BankId, strUserBank);
                            tag.Decode(updatedBank);
                        }
                        // Tags whose TID is banned are neither remembered nor reported. Other tags
                        // join the session list when repeats are off, and are reported only if
                        // they match the read command's filter.
                        if (!(null != tag.TID && RfidReader.BannedTids.Contains(tag.TID.BinaryString)))
                        {
                            // Если не включен режим AllowRepeating, будем запоминать сессионные теги
                            if (!AllowRepeating)
                            {
                                _listSessionTags.Add(tag);
                            }
                            // Если тег соответствует фильтру, то его надо выдать в список тегов для выдачи на событие
                            if (IsTagInFilter(tag, _cmdRead))
                                tags.Add(tag);
                        }
                    }
                }
                // One batch event per polling pass; the list is reused after clearing.
                if (tags.Count > 0)
                {
                    OnSuccessfulRead(_cmdRead, tags.ToArray());
                    tags.Clear();
                }
            }
        }    

        /// <summary>
        /// Linear search by TagId; an exception during enumeration is swallowed and treated as not
        /// found.
        /// </summary>
        RfidTag FindInList(string tagid, IList<RfidTag> tags)
        {
            try
            {
                foreach (var rt in tags)
                {
                    var tid = rt.TagId;
                    if (tid == tagid)
                        return rt;
                }
            }
            catch {}
            return null;
        }
        #endregion

        /// <summary>
        /// Only enables trigger handling; reading starts on the next trigger press.
        /// </summary>
        public override void TurnOn(Control control)
        {
            _fTurnedOn = true;
        }

        /// <summary>
        /// Stops any running read or write as a trigger release would, then disables the trigger.
        /// The order matters because ProcessStartStopByTrigger does nothing once _fTurnedOn is
        /// false.
        /// </summary>
        public override void TurnOff()
        {
            ProcessStartStopByTrigger(false);
            _fTurnedOn = false;
        }

        #region RfidReader members

        /// <summary>
        /// Stores the command for the next StartReading and drops any pending write, so the next
        /// trigger press reads instead of writing.
        /// </summary>
        public override void ReadTags(RfidReadCommand command)
        {
            _fWriting = false;
            _cmdWrite = null;
            _cmdRead = command;

            RfidReader.LoadBannedTags();
        }

        /// <summary>
        /// Validates the command, then accepts it only when the reader is enabled, Idle and has no
        /// write pending; otherwise the command is ignored silently. An accepted command stops any
        /// hardware operation and becomes the pending write. It starts at once when immediately is
        /// true, otherwise on the next trigger press.
        /// </summary>
        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (command.WriteParams.Count == 0)
                throw new ArgumentException(LR.Get("Banks are not set for recording."));

            if (!Enabled || _state != RfidReaderState.Idle || _state == RfidReaderState.Writing)
                return;
            if (_fWriting)
            {
                return;
            }
            
            RfidReader.LoadBannedTags();
            
            _reader.StopOperation(1); //stop possible reading operation

            _cmdWrite = command;
            _fWriting = true;
            if (immediately)
                StartWriting();
        }

        /// <summary>
        /// Session and selection type are sent as the decimal text of the enum value; nothing is
        /// sent before the reader exists.
        /// </summary>
        private void _setSession(InventorySession s)
        {
            int session = (int)s;
            if (null != _reader)
                _reader.SetSetting("s", session.ToString());
        }

        private void _setCriteriaSelection(RFID_CRITERIA_SELECT_TYPE selectType)
        {
            int st = (int)selectType;
            if (null != _reader)
                _reader.SetSetting("S", st.ToString()); // selection type => must be Selected Tags, because pre-filtering must be valid
        }

        private void _initReaderSettingsForReading()
        {
            // 0 – разделить пакет на отдельные теги;
            // 1 - ответить одним пакетом.
            _reader.SetSetting("c", "1");
            _reader.SetSetting("^", "0");
            _reader.SetSetting("i", "1");
            // The session comes from the read command, and selection covers all tags for reading,
            // whereas writing switches to selected tags.
            _setSession(_cmdRead.Session);
            _setCriteriaSelection(RFID_CRITERIA_SELECT_TYPE.AllTags);
        }

        private void _initReaderSettingsForWriting()
        {
            _setCriteriaSelection(RFID_CRITERIA_SELECT_TYPE.SelectedTags);
        }

        /// <summary>
        /// Returns at once unless Idle. Under _lockStartStop it picks the extra bank to read,
        /// builds selection criteria from the command's prefilters, configures the reader and
        /// switches to Reading. It then starts plain inventory, inventory-and-read, or the two-pass
        /// TID thread, and finally starts the processing thread.
        /// </summary>
        public override void StartReading()
        {
            if (_state != RfidReaderState.Idle) return;
            lock (_lockStartStop)
            {
                try
                {
                    _currentReadTIDInCycles = false;
                    _fStarting = true;
                    // _fStarting is already set at this point even when no command exists, so the
                    // next release in PushToStart mode is still absorbed.
                    if (null == _cmdRead)
                        return;

                    //analyze the ReadParams... really beats the whole point of multibankness
                    int numBanks = 0;
                    List<RfidBankId> bankId = new List<RfidBankId>(); bankId.Clear(); //bank list variable...
                    _readInvBank = null;
                    // skip the EPC bank (it comes with the inventory) and undefined banks
                    RfidCommand_Extentions.DataBind(_cmdRead);
                    // The last distinct bank that is neither EPC nor undefined becomes
                    // _readInvBank. When there are several, a log entry records it and only that
                    // last bank is read.
                    foreach (RfidCommandReadParam cm in _cmdRead.ReadParams)
                    {
                        //bank is already in list - skip it
                        if ((cm.Field.BankId == RfidBankId.EPC || ((int)cm.Field.BankId) == 0xFF)
                            || bankId.Contains(cm.Field.BankId))
                            continue;
                        //mark bank
                        bankId.Add(cm.Field.BankId);
                        _readInvBank = cm.Field;
                        numBanks++;
                    }

                    LLRP.Command cmd = new LLRP.Command(_cmdRead);
                    // The criteria are kept in _criteria for _startReading, including the restart
                    // after COMMAND_END.
                    rfid.reader.api.SelectCriteria criteria = CreateCriteria(cmd.Prefilters, RFID_18K6C_TARGET.SELECTED);
                    _criteria = criteria;

                    if (numBanks > 1)
                        Log.Write(string.Format(LR.Get("You can't read more than two banks at the same time. The '{0}'command"), _cmdRead.ToString()), Log.LogType.File);

                    _initReaderSettingsForReading();

                    // The state becomes Reading before the hardware starts, so the first events
                    // pass the state check in reader_Event.
                    SetState(RfidReaderState.Reading);

                    if (numBanks == 0)
                    {
                        _startReading();
                    }
                    else
                    {
                        // Bit offsets and lengths become 16-bit words: an offset of 32 bits starts
                        // at word 2, and a length of 64 bits reads 4 words. A missing offset means
                        // word 0, and a missing length means 6 words.
                        int readBank = 0;
                        int len = 0;
                        if (_readInvBank.OffsetInBits > 0)
                        {
                            readBank = _readInvBank.OffsetInBits / 8 / 2;
                        }
                                                
                        len = 6;
                        if (_readInvBank.LengthInBits > 0)
                        {
                            len = _readInvBank.LengthInBits / 8 / 2;
                        }
                        _twoCyclesReadingDict.Clear();
                        _currentCycleStartedTime = DateTime.Now;
                        // Two-pass TID mode is used only when it is enabled globally and the TID
                        // bank is requested without offset or length. In that case no inventory
                        // starts here; the cycle thread launches the first pass.
                        if (RfidReader.ReadTIDInTwoCycles 
                            && _readInvBank.BankId == RfidBankId.TID && _readInvBank.OffsetInBits <= 0 && _readInvBank.LengthInBits <= 0)
                        {
                            _currentReadTIDInCycles = true;
                            _currentReadTIDCycleNumber = 1;
                            len = 6;
                            _waitingCycleReadTIDStopEvent.Reset();
                            _waitingCycleReadTIDThread = new Thread(_waitingCycleReadTIDThreadProc);
                            _waitingCycleReadTIDThread.IsBackground = true;
                            _waitingCycleReadTIDThread.Start();
                        }
                        else
                        {
                            _reader.InventoryNRead(_readInvBank.BankId, readBank, len, null);
                        }
                    }

                    // start the data processing stream
                    _processingTagsThread = new Thread(ProcessReadingTagsThread);
                    _processingTagsThread.Name = "Process reading tags";
                    lock (_queueTagData)
                        _queueTagData.Clear();
                    _eventStopReading.Reset();
                    _processingTagsThread.Start();
                }
                catch (Exception ex)
                {
                    // On any failure, the hardware is stopped and the state is set to Idle
                    // directly, so OnStateChanged is raised explicitly after the failed read is
                    // reported.
                    Log.Write(LR.Get("Starting reading failed"), ex);
                    // If onStartRead failed - we need stop reader hardware
                    _reader.StopOperation(1);
                    _state = RfidReaderState.Idle;
                    OnFailedRead(_cmdRead, ex, null);
                    OnStateChanged();
                }
            }
        }

        // inner
        private int _startReading()
        {
            // Uses InventoryEx with the stored criteria when any prefilter exists, otherwise a
            // plain inventory; the return code is passed to the caller.
            string response = null;
            if (_criteria.countCriteria > 0)
            {
                return _reader.InventoryEx(_criteria, 1, 0, ref response);
            }
            else
            {
                return _reader.Inventory(null);
            }
        }

        public override void StopReading()
        {
            // Order matters. The hardware stops first, and Idle is set under the event lock so
            // late events are dropped. The TID cycle thread and then the processing thread are
            // signalled and joined for up to 2 s each. Only then are the queue, session list and
            // pending EPC cleared.
            if (_state != RfidReaderState.Reading)
                return;
            lock (_lockStartStop)
            {
                _reader.StopOperation(1);
                lock (_lockReaderEventReadOperations)
                {
                    SetState(RfidReaderState.Idle);
                }
                if (null != _waitingCycleReadTIDThread)
                {
                    _waitingCycleReadTIDStopEvent.Set();
                    _waitingCycleReadTIDThread.Join(2000);
                }
                _eventStopReading.Set();
                if (null != _processingTagsThread)
                    _processingTagsThread.Join(2000);
                _queueTagData.Clear();
                _listSessionTags.Clear();
                _strEPC = null;
            }
        }
        #endregion

        private rfid.reader.api.MemoryType BankIdToMemoryType(RfidBankId bankId)
        {
            // Maps the four bank ids; any other value throws.
            switch (bankId)
            {
                case RfidBankId.EPC: return rfid.reader.api.MemoryType.EPC;
                case RfidBankId.Reserved: return rfid.reader.api.MemoryType.RESERVED;
                case RfidBankId.TID: return rfid.reader.api.MemoryType.TID;
                case RfidBankId.User: return rfid.reader.api.MemoryType.USER;
            }
            throw new System.Exception(LR.Get("Unknown filter type for recording placemarks"));
        }

        private rfid.reader.api.SelectCriterion CreateCreterion(LLRP.PreFilter f, RFID_18K6C_TARGET target)
        {
            // Builds one select criterion from a prefilter: bank, bit offset, bit count, action 0,
            // the given target, and the copied mask bytes. An empty mask, or one longer than the
            // criterion's buffer, throws.
            rfid.reader.api.SelectCriterion c = new rfid.reader.api.SelectCriterion();
            if (f.Data == null || f.Data.Length <= 0)
                throw new System.Exception(LR.Get("CreateCriterion: The filter does not contain a filter mask"));
            if (f.Data.Length > c.mask.Length)
                throw new System.Exception(LR.Get("CreateCriterion: the filter mask exceeds the maximum allowed length"));

            c.bank = (uint)BankIdToMemoryType(f.BankId);
            c.offset = (uint)f.OffsetInBits;
            c.count = (uint)f.LengthInBits;
            c.action = 0; // SL flag = TRUE
            c.target = (uint)target; //filters out previous inventory sessions
            Array.Copy(f.Data, c.mask, f.Data.Length);

            if (c.bank == ((uint)rfid.reader.api.MemoryType.EPC))
            {
                // Bit-reverse polarity on filter.data only, not on any associated ints, since the library apparently
                // uses those as well, and they are in a "correct" (machine) order already.
                byte[] enteredMaskCorrected = BitStream.RotateBytes(f.Data);
                // A filter starting before bit 16 is moved to bit 16 and its leading bits are cut:
                // offset 0 with count 128 becomes offset 16 with count 112, and the first 16 mask
                // bits are dropped.
                if (c.offset < 16)
                {
                    int cutValue = 16 - (int)c.offset;

                    c.offset = 16;
                    c.count -= (uint)(cutValue);

                    BitStream bs = new BitStream(enteredMaskCorrected);
                    enteredMaskCorrected = bs.ToBytesArray(cutValue, (int)(bs.Length - cutValue));
                }

                Array.Copy(enteredMaskCorrected, c.mask, enteredMaskCorrected.Length);
            }

            return c;
        }

        private rfid.reader.api.SelectCriteria CreateCriteria(IList<LLRP.PreFilter> filters, RFID_18K6C_TARGET target)
        {
            // One criterion per prefilter, all with the same target. No prefilters gives a count
            // of 0, which makes _startReading use plain inventory.
            rfid.reader.api.SelectCriteria criteria = new rfid.reader.api.SelectCriteria();
            criteria.countCriteria = (uint)filters.Count;
            criteria.pCriteria = new rfid.reader.api.SelectCriterion[filters.Count];
            for (int i = 0; i < filters.Count; i++)
                criteria.pCriteria[i] = CreateCreterion(filters[i], target);
            return criteria;
        }

        private bool _isCriteriaOnlyTID(rfid.reader.api.SelectCriteria criteria)
        {
            // True only for exactly one criterion on the TID bank; StartWriting requires this
            // before it allows a lock.
            if (criteria.countCriteria != 1)
                return false;
            if (criteria.pCriteria[0].bank != (uint) rfid.reader.api.MemoryType.TID)
                return false;

            return true;
        }

        private void StartWriting()
        {
            // Checks again for enabled and Idle, switches to Writing, then validates the pending
            // command: exactly one write with data, a lock value of NoChange or Lock only, and
            // locking only with a single TID filter. It then issues WriteMemoryEx, and completion
            // arrives later through EVENT_WRITE_MEMORY_EX. Any failure returns to Idle and reports
            // a failed write.
            if (!Enabled || _state != RfidReaderState.Idle || _state == RfidReaderState.Writing)
                return;
            _state = RfidReaderState.Writing;
            OnStateChanged();
            try
            {
                RfidCommand_Extentions.DataBind(_cmdWrite);
                LLRP.Command cmd = new LLRP.Command(_cmdWrite);

                // With filters or with banks?
                // Отбирать метки по фильтрам или по банкам на чтение, фильтровать по содержимому будем потом
                bool lockParamExist = false;
                int writeCount = 0;
                foreach (MelleVia.LLRP.AccessWrite aw in cmd.Writes)
                {
                    if (aw.Data != null && aw.Data.Length > 0)
                    {
                        writeCount++;
                        lockParamExist = lockParamExist || aw.Lock == LockPayload.Lock;
                        if (aw.Lock != LockPayload.NoChange && aw.Lock != LockPayload.Lock)
                            throw new Exception(String.Format(LR.Get("The '{0} ' blocking parameter is not supported"), aw.Lock.ToString()));
                    }
                }

                if (writeCount != 1)
                    throw new Exception(LR.Get("The reader supports only one write operation per command"));
                
                rfid.reader.api.SelectCriteria criteria = CreateCriteria(cmd.Prefilters, RFID_18K6C_TARGET.SELECTED);

                if (lockParamExist && !(_isCriteriaOnlyTID(criteria)))
                    throw new Exception(LR.Get("Tag blocking is allowed only if there is a single TID filter"));

                _writingLock = lockParamExist;

                // Holding the write-result lock while the write is issued keeps reader_Event from
                // handling a result before the command has been fully sent.
                lock (_lockWriteResultHandler)
                {
                    foreach (MelleVia.LLRP.AccessWrite aw in cmd.Writes)
                    {
                        if (aw.Data != null && aw.Data.Length > 0)
                        {
                            var ms = BankIdToMemoryType(aw.BankId);
                            // чтобы данные ровно поместились, надо перевернуть каждый байт, остальное через битстрим
                            byte[] wd = BitStream.RotateBytes(aw.Data);

                            string hexString = HexString.GetString(wd);
                            int offs = aw.OffsetInWords;                            
                            // A full EPC write starting at word 0 drops its first four hex
                            // characters and starts at word 1 instead: data 3000AABB... is written
                            // as AABB... from word 1.
                            if ((ms == rfid.reader.api.MemoryType.EPC) && (offs == 0)
                                && !string.IsNullOrEmpty(hexString) && hexString.Length > 4)
                            {
                                hexString = hexString.Substring(4);
                                offs = 1; // skip pc word
                            }

                            if (null != criteria) // write filters must be valid
                                _initReaderSettingsForWriting();
                            int ret = _reader.WriteMemoryEx((int)ms,offs,
                                hexString,
                                cmd.AccessPassword.ToString("X"), criteria, 0, 0);

                            if (ret != 0)
                                throw new System.Exception(string.Format(LR.Get("WriteMemoryEx error: {0}"), ret));

                            SetState(RfidReaderState.Writing); //only one write is donned
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("The placemark entry failed."), ex);
                _state = RfidReaderState.Idle;
                OnFailedWrite(_cmdWrite, ex, null);
                OnStateChanged();
            }
        }

        private void StopWriting()
        {
            // Does nothing unless Writing. A failing StopOperation is only logged, and the state
            // returns to Idle either way.
            if (_state != RfidReaderState.Writing)
                return;
            try
            {
                int ret = _reader.StopOperation(1);
                if (ret != 0)
                    throw new System.Exception(string.Format(LR.Get("StopOperation(1) return '{0}'"), ret));
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't disable the RFID reader from recording"), ex);
            }
            SetState(RfidReaderState.Idle);
        }

        private void ProcessStartStopByTrigger(bool start)
        {
            // Routes a trigger press or release. With a write pending, a press restarts writing
            // (stopping a running write first) and a release stops it. Otherwise, AutomaticStart
            // reads only while the key is held. PushToStart toggles: the first release after a
            // start only clears _fStarting, and the release after the next press stops reading.
            if (!_fTurnedOn)
                return;

            if (_fWriting)
            {
                if (start)
                {
                    if (_state == RfidReaderState.Writing)
                        StopWriting();
                    StartWriting();
                }
                else
                {
                    StopWriting();
                }
                return;
            }
            switch (TriggerMode)
            {
                case RfidTriggerMode.AutomaticStart:
                    if (start)
                        StartReading();
                    else
                        StopReading();
                    break;
                case RfidTriggerMode.PushToStart:
                    if (start)
                    {
                        if (_state == RfidReaderState.Idle)
                            StartReading();
                    }
                    else
                    {
                        if (_fStarting)
                        {
                            _fStarting = false;
                            return;
                        }
                        StopReading();
                    }
                    break;
            }
        }
    }
}
