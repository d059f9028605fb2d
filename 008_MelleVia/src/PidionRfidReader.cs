/*
 * Drives a handheld RFID module through the vendor reader library and native device calls, and
 * adapts it to the application's RfidReader contract. TurnOn powers the module and opens it once,
 * then hooks the global trigger key. Trigger presses start and stop reading or writing, depending
 * on the last ReadTags or WriteTags call. The reader event handler assembles tags from text
 * payloads into a locked queue. A 300 ms timer drains that queue, filters repeats, banned and
 * non-matching tags, and reports the rest through OnSuccessfulRead. The handler also signals two
 * AutoResetEvents, which lets initialization and the power query wait for the module's replies.
 */
using Alnotor;
using Alnotor.Warehouse;
using priravio.reader.api.ce;
using Alnotor.Warehouse.Compact;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using MelleVia;
using CF = Alnotor.CompactForms;

namespace MelleVia
{
    /// <summary>
    /// Reader states follow a single cycle: NotInitialized, then Off after TurnOn, then Reading or
    /// Writing while the trigger is active, then back to Off; Shutdown returns to NotInitialized by
    /// clearing the reader and the initialized flag.
    /// </summary>
    public class PidionRfidReader : RfidReader
    {
        private System.Windows.Forms.Control host;
        private bool initialized;
        /// <summary>
        /// Set by the 'p' power reply, and also on a timeout, so that anyone waiting for the power
        /// value wakes up even when no value arrives.
        /// </summary>
        private AutoResetEvent _eventPower = new AutoResetEvent(false);
        /// <summary>
        /// Set by most tag-type payloads and on a timeout; InitializeReader blocks on it after the
        /// first command until the module answers.
        /// </summary>
        private AutoResetEvent _eventRead = new AutoResetEvent(false);
        /// <summary>
        /// True between a TurnOn that found a live reader and the next TurnOff; the key handlers
        /// and the trigger logic ignore input while it is false.
        /// </summary>
        private bool turnedOn = false;
        /// <summary>
        /// Selects what the trigger does: true after WriteTags makes presses write, and ReadTags or
        /// TurnOff sets it back to reading.
        /// </summary>
        private bool readerIsWritingTags = false;

        private priravio.reader.api.ce.Reader reader;

        /// <summary>
        /// Kept after ReadTags so each later trigger press reuses the same bank list, session and
        /// where-filters.
        /// </summary>
        private RfidReadCommand currentReadCommand;
        private RfidWriteCommand currentWriteCommand;
        private RfidTag currentTag;


        #region Конфигурирование ридера
        public override bool AllowTagReading
        {
            get { return true; }
        }
        public override bool AllowTagWriting
        {
            get { return false; }
        }

        #endregion


        #region Доступо информации о считывателе
        RfidReaderState _rfidReaderState = RfidReaderState.NotInitialized;
        /// <summary>
        /// Setter raises OnStateChanged only on an actual change, so assigning the current state
        /// again is silent.
        /// </summary>
        private RfidReaderState rfidReaderState
        {
            get { return _rfidReaderState; }
            set
            {
                if (_rfidReaderState != value)
                {
                    _rfidReaderState = value;
                    OnStateChanged();
                }
            }
        }
        /// <summary>
        /// Combines the two init markers with the tracked state: no reader and not initialized
        /// gives NotInitialized, and initialized without a reader gives NotOnValue (for example
        /// while Initialize is still running). Only when both exist is the tracked state reported;
        /// a reader without the flag reports GeneralError.
        /// </summary>
        public override RfidReaderState State
        {
            get
            {
                if (reader == null && !initialized)
                    return RfidReaderState.NotInitialized;
                else if (reader == null && initialized)
                    return RfidReaderState.NotOnValue;
                else if (reader != null && initialized)
                    return rfidReaderState;
                else
                    return RfidReaderState.GeneralError;
            }
        }
        #endregion

        /// <summary>
        /// Initialization happens only on the first call, or on the first call after a Shutdown. If
        /// it leaves reader null, the method returns with turnedOn still false, so the trigger
        /// stays inert.
        /// </summary>
        public override void TurnOn(Control control)
        {
            host = control;
            if (!initialized)
                Initialize();

            if (reader == null)
                return;

            turnedOn = true;
            // Only the first TurnOn moves NotInitialized to Off; later calls keep whatever state
            // the reader is already in.
            if (rfidReaderState == RfidReaderState.NotInitialized)
                rfidReaderState = RfidReaderState.Off;
        }

        public override void TurnOff()
        {
            if (!initialized || reader == null)
                return;

            if (turnedOn)
            {
                // A running inventory or write is stopped on the module first, so that it does not
                // keep producing events after the state reads Off.
                if (rfidReaderState == RfidReaderState.Reading || rfidReaderState == RfidReaderState.Writing)
                {
                    reader.StopOperation();
                }
                turnedOn = false;
                rfidReaderState = RfidReaderState.Off;
            }
            host = null;
            readerIsWritingTags = false;
        }

        /// <summary>
        /// Key-down acts only from the Off state, so pressing again while reading or writing is
        /// ignored; the key-up handler below acts only outside Off.
        /// </summary>
        void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
        {
            if (reader == null || !Enabled || !turnedOn)
                return;

            if (rfidReaderState != RfidReaderState.Off)
                return;

            switch (e.KeyCode)
            {
                case Keys.Execute:
                    ProcessStartStopByTrigger(true);
                    break;
            }
        }

        void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
        {
            if (reader == null || !Enabled || !turnedOn)
                return;

            if (rfidReaderState == RfidReaderState.Off)
                return;

            switch (e.KeyCode)
            {
                case Keys.Execute:
                    ProcessStartStopByTrigger(false);
                    break;
            }
        }

        public string ErrorText
        {
            get
            {
                return "";
            }
        }


        /// <summary>
        /// The flag is set and the change raised before the reader exists, so State reports
        /// NotOnValue until InitializeReader assigns the reader. The real setup runs through the
        /// main form's Invoke on its UI thread.
        /// </summary>
        private void Initialize()
        {
            if (initialized)
                return;
            initialized = true;

            OnStateChanged();

            Warehouse.Compact.MainApp.MainForm.Invoke(new ThreadStart(InitializeReader));
        }

        /// <summary>
        /// Steps in order: open the device and send control code 5001 with no buffers, create and
        /// open the reader, send "s" and wait for a reply, apply defaults and "x 1 0", then reopen
        /// the port. After that the band and inventory reporting are set, and the power is queried
        /// with a 2 s limit. Any failure in these steps is logged, shown to the user and followed
        /// by Shutdown.
        /// </summary>
        private void InitializeReader()
        {
            string sPort = "";
            try
            {
                try
                {
                    // включаем питание для модуля
                    String strDevName = "IRD2:";
                    uint GENERIC_READ_WRITE = 0xC0000000u;
                    IntPtr hDevice = NativeMethods.CreateFile(strDevName, GENERIC_READ_WRITE, 0, IntPtr.Zero, 3/*OPEN_EXISTING*/, 128/*NORMAL*/, IntPtr.Zero);
                    if (NativeMethods.IsInvalidHandle(hDevice))
                        throw new Exception("PidionRfidReader::CreateFile(IRD2) error: " + NativeMethods.GetLastError());
                    uint iRecvCount = 0;
                    // DeviceIoControl returns zero on failure, and the thrown message then carries
                    // GetLastError.
                    int result = NativeMethods.DeviceIoControl(hDevice, 5001u, null, 0, null, 0, ref iRecvCount, IntPtr.Zero);
                    if (result == 0)
                        throw new Exception("PidionRfidReader::DeviceIOControl(0x1389) error: " + NativeMethods.GetLastError());
                    NativeMethods.CloseHandle(hDevice);

                    // запускаем ридер
                    reader = new priravio.reader.api.ce.Reader();
                    reader.ConnectType = priravio.reader.api.ce.ConnectType.Port;
                    reader.ModelType = priravio.reader.api.ce.ModelType.IR20;
                    reader.TagType = priravio.reader.api.ce.TagType.GEN2;
                    reader.ReaderEvent += new priravio.reader.api.ce.ReaderEventHandler(reader_ReaderEvent);
                    reader.Open("IRD2:", 115200);
                    reader.Command("s", true);

                    // Waits with no time limit; the reader event handler releases it when a
                    // tag-type payload or a timeout event arrives.
                    _eventRead.WaitOne();

                    reader.SetDefaultSettings();
                    reader.Command("x 1 0", false);

                    reader.Close(priravio.reader.api.ce.CloseType.Port);
                    reader.Open("IRD2:", 115200);

                    reader.SetGlobalBand(2);
                    reader.SetReportingType(priravio.reader.api.ce.ReportingType.Inventory);

                    reader.GetPower();
                    // Any 'p' reply received within 2 s fills txPower through the event handler;
                    // if none comes, txPower stays -1 and the TxPower getter asks again later.
                    _eventPower.WaitOne(2000, false);
                }
                catch (System.Exception e)
                {
                    Log.Write("Не удалось инициализировать RFID считыватель.", e, Alnotor.Log.LogType.User);
                    Warehouse.Baloon.ShowErrorAnyway("Не удалось инициализировать RFID считыватель. Подробнее смотрите errors.log.");
                    Shutdown();
                }

                // Runs even after the inner catch has called Shutdown, so the handlers stay
                // attached; they check reader for null before doing anything.
                CF.FormControl.GlobalKeyDown += new KeyEventHandler(FormControl_GlobalKeyDown);
                CF.FormControl.GlobalKeyUp += new KeyEventHandler(FormControl_GlobalKeyUp);
            }
            catch (System.Exception e)
            {
                Log.Write("2 - Не удалось инициализировать RFID считыватель. ", e, Alnotor.Log.LogType.User);
                Warehouse.Baloon.ShowErrorAnyway("Не удалось инициализировать RFID считыватель. Подробнее смотрите errors.log.");
                Shutdown();
            }
        }

        /// <summary>
        /// Holds a tag whose 'T' line has arrived but whose 'R' (RSSI) line has not yet arrived; it
        /// is queued when the RSSI comes, or when the next 'T' replaces it.
        /// </summary>
        RfidTagExpandable _tagCurrent = null;

        /// <summary>
        /// Filled from the reader event thread and emptied by the timer callback, so every Enqueue,
        /// Dequeue and Clear is done under a lock on the queue itself.
        /// </summary>
        Queue<RfidTag> _queueReadedTags = new Queue<RfidTag>();
        Dictionary<string, UInt32> _dictTags = new Dictionary<string, uint>();
        #region Обработчики операций

        private UInt32 curReadByteOffsetForAdditionBlock = 0;
        private int accessSequence_Index = 0;
        private byte writeTries = 0;
        private RfidCommandWriteParam currentWriteField = null;

        /// <summary>
        /// Maps reader events onto state changes and tag assembly. For tag-type events the
        /// payload's first byte is a letter code and the rest is ASCII text: 'T' starts a tag, 'R'
        /// gives its RSSI, 'C' cancels, 'p' reports power, and any other letter only signals
        /// _eventRead.
        /// </summary>
        private void reader_ReaderEvent(object sender, ReaderEventArgs e)
        {
            switch (e.Type)
            {
                case EventType.Attach:
                    break;
                case EventType.Detach:
                    rfidReaderState = RfidReaderState.Off;
                    break;
                case EventType.Open:
                    rfidReaderState = RfidReaderState.NotInitialized;
                    break;
                case EventType.Timeout:
                    // On a timeout the running operation is stopped and a failure is reported for
                    // the current command. Both wait handles are then released so that no
                    // initialization step or power query stays blocked.
                    reader.StopOperation();
                    switch (rfidReaderState)
                    {
                        case RfidReaderState.Reading:
                            this.OnFailedRead(currentReadCommand, new Exception("Timeout"), null);
                            break;
                        case RfidReaderState.Writing:
                            this.OnFailedWrite(currentWriteCommand, new Exception("Timeout"), null);
                            break;
                    }
                    _eventRead.Set();
                    _eventPower.Set();
                    break;
                case EventType.SetPower:
                    break;
                case EventType.Tag:
                case EventType.Inventory:
                case EventType.AccessRead:
                case EventType.AccessWrite:
                case EventType.NxpEasAlarmSetup:

                    // Text after the letter, for example payload "T3000ABCD 1234" gives s =
                    // "3000ABCD 1234".
                    string s = Encoding.ASCII.GetString(e.Payload, 1, e.Payload.Length - 1);
                    switch ((Char)e.Payload[0])
                    {
                        case 'T':
                            // A pending tag that never got its 'R' line is still delivered before
                            // the new one replaces it.
                            if (_tagCurrent != null)
                            {
                                lock (_queueReadedTags)
                                {
                                    _queueReadedTags.Enqueue(_tagCurrent);
                                }
                            }

                            UInt16 PC = 0;
                            // The first four characters are the protocol control word in hex; with
                            // the example above, PC = 0x3000 and s becomes "ABCD 1234". If parsing
                            // fails, PC stays 0.
                            string sPC = s.Substring(0, 4);
                            s = s.Substring(4);
                            try
                            {
                                PC = UInt16.Parse(sPC, System.Globalization.NumberStyles.HexNumber);
                            }
                            catch { }
                            // With a space, the text is split into EPC and TID, so "ABCD 1234"
                            // gives tag id "ABCD" and a TID bank decoded from "1234". Without a
                            // space, the whole text is the tag id.
                            if (s.IndexOf(' ') != -1)
                            {
                                string[] ret = s.Split(' ');
                                if (ret.Length == 2)

                                {
                                    _tagCurrent = new RfidTagExpandable(this, 0, 0, ret[0], PC);
                                    _tagCurrent.Decode(new RfidBankData(RfidBankId.Tid, ret[1]));
                                }
                            }
                            else
                            {
                                _tagCurrent = new RfidTagExpandable(this, 0, 0, s, PC);

                            }
                            _eventRead.Set();
                            break;
                        // Stops the module and drops the pending tag without queueing it.
                        case 'C':
                            reader.StopOperation();
                            _tagCurrent = null;
                            _eventRead.Set();
                            break;
                        case 'R':
                            // An 'R' line with no pending tag is ignored and does not signal
                            // _eventRead.
                            if (_tagCurrent == null)
                            {
                                return;
                            }
                            try
                            {
                                // Non-numeric RSSI text leaves PeakRSSI unchanged, but the tag is
                                // still queued.
                                int rssi = int.Parse(s);
                                _tagCurrent.PeakRSSI = rssi;
                            }
                            catch{}

                            lock(_queueReadedTags)
                            {
                                _queueReadedTags.Enqueue(_tagCurrent);
                            }
                            _tagCurrent = null;

                            _eventRead.Set();
                            break;
                        case 'p':
                            try
                            {
                                // Converts the raw reply to the 0–100 scale: raw 10 gives 100 - 10
                                // × 5.263 = 47.37, truncated to 47. A parse failure keeps the
                                // previous txPower.
                                txPower = int.Parse(s);
                                double dbl = 100 - (txPower * _dblPowerCoeff);
                                txPower = (int)dbl;
                            }
                            catch 
                            {
                                
                            }
                            _eventPower.Set();
                            break;
                        default:
                            _eventRead.Set();
                            break;
                    }
                    break;
                case EventType.RetrieveProperties:
                    break;
                case EventType.SetProperties:
                    break;
            }
        }


        #endregion

        #region Операции чтения

        /// <summary>
        /// Only stores the command and switches the trigger to reading; the read itself starts on
        /// the next trigger press.
        /// </summary>
        public override void ReadTags(RfidReadCommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            LoadBannedTags();

            reader.StopOperation();
            currentReadCommand = command;
            readerIsWritingTags = false;
        }

        /// <summary>
        /// Returns the first read for the bank, or null if the command has none.
        /// </summary>
        private MelleVia.LLRP.AccessRead GetRead(MelleVia.LLRP.Command command, RfidBankId bankId)
        {
            foreach (MelleVia.LLRP.AccessRead read in command.Reads)
            {
                if (read.BankId == bankId)
                    return read;
            }
            return null;
        }

        #endregion

        #region Операции записи

        /// <summary>
        /// Packs each decimal digit into a 4-bit nibble, lowest digit first, so 1234 becomes
        /// 0x1234. The loop stops once the remaining number is 0, which makes 0 produce 0. The
        /// range check allows at most ten digits, which fills 40 of the 64 bits.
        /// </summary>
        private static long LongToBCD(long number)
        {
            if (number < 0 || number > 9999999999)
                throw new ArgumentException("number");

            long result = 0;
            for (int i = 0; i < 16; i++)
            {
                result |= ((number % 10) << (i * 4));
                number /= 10;
                if (number == 0)
                    break;
            }

            return result;
        }

        /// <summary>
        /// The command must have at least one write parameter. Any reading is stopped first, and
        /// writing starts now only when immediately is true; otherwise it waits for the next
        /// trigger press.
        /// </summary>
        public override void WriteTags(RfidWriteCommand command, bool immediately)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            if (command.WriteParams.Count == 0)
                throw new ArgumentException("Банки для записи не заданы.");

            LoadBannedTags();

            reader.StopOperation();
            StopReading();
            currentWriteCommand = command;
            readerIsWritingTags = true;
            if (immediately)
                StartWriting();
        }

        #endregion

        #region Работа с тригером

        /// <summary>
        /// In write mode, pressing starts writing and releasing stops it. In Pressed mode, reading
        /// lasts while the key is held. In Switches mode, press 1 starts reading and sets
        /// startingInProcess, and release 1 only clears that flag. Press 2 is ignored because the
        /// state is no longer Off, and release 2 then calls StopReading.
        /// </summary>
        private void ProcessStartStopByTrigger(bool start)
        {
            if (!turnedOn)
                return;

            if (readerIsWritingTags)
            {
                if (start)
                    StartWriting();
                else
                    StopWriting();
                return;
            }

            switch (TriggerMode)
            {
                case RfidTriggerMode.Pressed:
                    if (start)
                    {
                        StartReading();
                    }
                    else
                    {
                        StopReading();
                    }
                    break;
                case RfidTriggerMode.Switches:
                    if (start)
                    {
                        if (rfidReaderState == RfidReaderState.Off)
                            StartReading();
                    }
                    else
                    {
                        if (startingInProcess)
                            startingInProcess = false;
                        else
                            StopReading();
                    }
                    break;
            }
        }

        #endregion

        #region Старт/стоп чтения по тригеру

        /// <summary>
        /// Marks that a Switches-mode press has just started reading, so that the matching key
        /// release does not stop it at once.
        /// </summary>
        bool startingInProcess = false;
        System.Threading.Timer readTimer = null;
        /// <summary>
        /// Counts drain passes in progress; the timer callback returns at once while another pass
        /// is still running.
        /// </summary>
        int procReadCnt = 0;
        private List<String> sessionTagIds = new List<string>();
        /// <summary>
        /// Tags already delivered in the current reading session, used to recognise repeats when
        /// AllowRepeating is false; cleared at each start and each stop.
        /// </summary>
        private List<RfidTag> sessionTags = new List<RfidTag>();

        /// <summary>
        /// Acts only from Off with the reader enabled. It sets the inventory session from the
        /// stored command and issues either a plain inventory or a set of bank reads. It then
        /// starts the drain timer and moves to Reading. A missing stored command returns before any
        /// of this, so the state stays Off.
        /// </summary>
        public override void StartReading()
        {
            if (rfidReaderState == RfidReaderState.Off && Enabled)
            {
                try
                {
                    startingInProcess = true;
                    sessionTags.Clear();

                    if (currentReadCommand == null)
                        return;

                    reader.SetSelectionSession((int)currentReadCommand.Session);

                    // считываем Инвентарь
                    MelleVia.LLRP.Command command = new MelleVia.LLRP.Command(currentReadCommand);
                    bool tagidOnly = true;
                    foreach (MelleVia.LLRP.AccessRead r in command.Reads)
                    {
                        // A read needs a bank access unless its bank id is 255, or it is the EPC
                        // read at word offset 2 with length 0; if every read is one of these, a
                        // plain multi-tag inventory is enough.
                        if ((int)r.BankId != 255 && (r.BankId != RfidBankId.Epc || r.OffsetInWords != 2 || r.LengthInWords != 0))
                        {
                            tagidOnly = false;
                            break;
                        }
                    }

                    if (tagidOnly)
                    {
                        reader.InventoryMultiple();
                    }
                    else
                    {
                        foreach (MelleVia.LLRP.AccessRead r in command.Reads)
                        {
                            if ((int)r.BankId != 255 && (r.BankId != RfidBankId.Epc || r.OffsetInWords != 2 || r.LengthInWords != 0))
                            {
                                int bank = (int)r.BankId;
                                int offset = r.OffsetInWords;
                                int len = r.LengthInWords;
                                // A length of 0 or less is sent as 12 words; for example bank 2,
                                // offset 0, length 0 is sent as the command "i 2 0 12".
                                if (len <= 0)
                                    len = 12;

                                string cmd = "i " + bank + " " + offset + " " + len;
                                reader.Command(cmd, true);
                            }
                        }
                    }


                    // The first callback comes after 300 ms and then every 300 ms, on a
                    // thread-pool thread, until StopReading disposes the timer.
                    readTimer = new System.Threading.Timer(new TimerCallback(ProcessReadingTags), null, 300, 300);
                    rfidReaderState = RfidReaderState.Reading;
                }
                catch (System.Exception ex)
                {
                    Log.Write("Не удалось включить RFID ридер на чтение", ex);
                }
            }
        }
        /// <summary>
        /// Safe to call in any state: the timer is always torn down, but the module is stopped, and
        /// the session list cleared, only when the state is Reading.
        /// </summary>
        public override void StopReading()
        {
            if (readTimer != null)
            {
                readTimer.Change(-1, -1);
                readTimer.Dispose();
                readTimer = null;
            }
            startingInProcess = false;

            if (rfidReaderState == RfidReaderState.Reading)
            {
                try
                {
                    reader.StopOperation();
                }
                catch (System.Exception ex)
                {
                    Log.Write("Не удалось выключить RFID ридер после чтения", ex);
                }
                rfidReaderState = RfidReaderState.Off;
                sessionTags.Clear();
            }
        }

        private void ProcessReadingTags(object objParam)
        {
            this.ProcessReadingTags();
        }

        /// <summary>
        /// Drains the queue only while the state is Reading. Each tag passes through the repeat
        /// filter, the banned EPC and TID lists, and the command's where-parameters, in that order.
        /// Only a tag that passes all of them is reported through OnSuccessfulRead.
        /// </summary>
        private void ProcessReadingTags()
        {
            if (procReadCnt > 0 || reader == null)
                return;
            while (_queueReadedTags.Count > 0 && rfidReaderState == RfidReaderState.Reading)
            {
                RfidTag tag;
                lock(_queueReadedTags)
                {
                    tag = _queueReadedTags.Dequeue();
                }

                System.Threading.Interlocked.Increment(ref procReadCnt);
                try
                {
	                // Фильтруем объархивные теги
	                DateTime dt = DateTime.Now;
	                if (!AllowRepeating)
	                {
	                    // A repeat is looked up first among this session's tags and then in
	                    // TagsForFilter. A hit updates that entry's statistics in place and is not
	                    // reported again.
	                    RfidTag listTag = FindInList(tag.TagId, sessionTags);
	                    if (listTag == null && TagsForFilter != null)
	                        listTag = FindInList(tag.TagId, TagsForFilter);
	                    if (listTag != null)
	                    {
	                        listTag.LastTimeSeen = tag.LastTimeSeen;
	                        // Moves the raw RSSI onto 0–100 and clamps it, for example raw -65
	                        // gives 45, raw -5 gives 105 and is clamped to 100, and raw -120 gives
	                        // -10 and is clamped to 0.
	                        listTag.PeakRSSI = 110 + tag.PeakRSSI;
	                        if (listTag.PeakRSSI > 100)
	                            listTag.PeakRSSI = 100;
	                        else if (listTag.PeakRSSI < 0)
	                            listTag.PeakRSSI = 0;
	
	                        listTag.SeenCount += 1;
	                        continue;
	                    }
	                }

                    if (RfidReader.BannedEpcs.Contains(tag.TagId))
                        continue;

                    if (tag.TID != null && RfidReader.BannedTids.Contains(tag.TID.BinaryString))
                        continue;

                    // The tag is recorded before the where-filter, so a tag that fails the filter
                    // still counts as already seen for the rest of the session.
                    sessionTags.Add(tag);

                    #region Проверка фильтрации при чтении

                    bool matches = true;
                    foreach (RfidCommandWhereParam param in currentReadCommand.WhereParams)
                    {
                        // Each where-parameter must equal the tag's field value by Object.Equals;
                        // the first mismatch rejects the tag.
                        if (!Object.Equals(param.Value, param.Field.GetValue(tag)))
                        {
                            matches = false;
                            break;
                        }
                    }
                    if (!matches)
                        continue;

                    #endregion

                    string pc = null;
                    if (tag.TagId == "0D1F83016E040F7F4902")
                    {
                        BitStream stream = new BitStream();
                        tag.PC.Encode(stream, 0);
                        pc = stream.ToHexString();
                    }

                    this.OnSuccessfulRead(currentReadCommand, tag);
                }
                finally
                {
                    System.Threading.Interlocked.Decrement(ref procReadCnt);
                }
            }
            // Очищаем очередь после разгребания очереди. НЕ ОЧИЩАЕМ во время разребания очередти ВО ИЗБЕЖАНИЕ ПОТЕРИ ТЕГОВ !!!
            lock (_queueReadedTags)
            {
                _queueReadedTags.Clear();
            }
        }

        /// <summary>
        /// Compares by TagId and returns the first match. Exceptions raised while walking the list
        /// are swallowed and give null.
        /// </summary>
        private RfidTag FindInList(string tagid, IList<RfidTag> tags)
        {
            try
            {
                for (int i = 0; i < tags.Count; i++)
                {
                    RfidTag tag = tags[i];
                    if (tag.TagId == tagid)
                        return tag;
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Starts only from Off with the reader enabled; the try counter is reset, and the
        /// inventory session is forced to S0. Each prefilter sets action A0 and its own bank and
        /// offset. Every non-empty write goes out as a separate WriteMemory call, and the first
        /// prefilter's data serves as the mask. A command with no prefilters fails on that index;
        /// the exception is logged and the state stays Off.
        /// </summary>
        private void StartWriting()
        {
            if (rfidReaderState != RfidReaderState.Off || !Enabled || rfidReaderState == RfidReaderState.Writing)
                return;

            if (rfidReaderState == RfidReaderState.Off)
                writeTries = 0;

            MelleVia.LLRP.Command command = new MelleVia.LLRP.Command(currentWriteCommand);
            try
            {
                InventorySession session = InventorySession.S0;
                reader.SetSelectionSession((int)session);

                foreach (MelleVia.LLRP.PreFilter prefilter in command.Prefilters)
                {
                    reader.SetSelectionAction(SelectionActionType.A0);
                    reader.SetSelectionBank(prefilter.BankId);
                    reader.SetSelectionOffset(prefilter.OffsetInBits);
                }

                // Вообще можно записать весь набор сразу, но судя по тому, 
                // как эта операция работает (быстрый «перелет» по всем банкам) - 
                // пока будем просто делать набор вызовов отдельно
                foreach (MelleVia.LLRP.AccessWrite write in command.Writes)
                {
                    if (write.Data != null && write.Data.Length > 0)
                    {
                        string newData = HexString.GetString(write.Data);
                        string mask = HexString.GetString(command.Prefilters[0].Data);
                        reader.WriteMemory(write.BankId, (uint)write.OffsetInWords, newData, mask);
                    }
                }
                rfidReaderState = RfidReaderState.Writing;
            }
            catch (System.Exception ex)
            {
                Log.Write("Не удалось включить RFID ридер на запись", ex);
            }
        }

        /// <summary>
        /// Only a Writing state stops the module and returns to Off; in any other state the call
        /// does nothing.
        /// </summary>
        private void StopWriting()
        {
            if (rfidReaderState == RfidReaderState.Writing)
            {
                try
                {
                    reader.StopOperation();
                }
                catch (System.Exception ex)
                {
                    Log.Write("Не удалось выключить RFID ридер из записи", ex);
                }
                rfidReaderState = RfidReaderState.Off;
            }
        }

        #endregion

        /// <summary>
        /// Асинхронный вызов функции
        /// </summary>
        private void AsyncCall(ThreadStart d)
        {
            CF.FormStack.BeginInvoke(d);
        }

        /// <summary>
        /// Stops and closes the port, then sends control code 5002 to the device, and swallows any
        /// error in these steps. Clearing reader and initialized afterwards makes State report
        /// NotInitialized, and the next TurnOn initializes from scratch.
        /// </summary>
        private void Shutdown()
        {
            if (reader != null)
            {
                try
                {
                    reader.StopOperation();
                    reader.Close(priravio.reader.api.ce.CloseType.Port);

                    // выключаем питание для модуля
                    String strDevName = "IRD2:";
                    uint GENERIC_READ_WRITE = 0xC0000000u;
                    IntPtr hDevice = NativeMethods.CreateFile(strDevName, GENERIC_READ_WRITE, 0, IntPtr.Zero, 3/*OPEN_EXISTING*/, 128/*NORMAL*/, IntPtr.Zero);
                    if (NativeMethods.IsInvalidHandle(hDevice))
                        throw new Exception("PidionRfidReader::Shutdown: CreateFile(IRD2) error: " + NativeMethods.GetLastError());
                    uint iRecvCount = 0;
                    int result = NativeMethods.DeviceIoControl(hDevice, 5002u, null, 0, null, 0, ref iRecvCount, IntPtr.Zero);
                    if (result == 0)
                        throw new Exception("PidionRfidReader::Shutdown: DeviceIOControl(0x1389) error: " + NativeMethods.GetLastError());
                    NativeMethods.CloseHandle(hDevice);
                }
                catch (Exception)
                {
                }
            }
            reader = null;

            initialized = false;
            OnStateChanged();
        }

        /// <summary>
        /// Equals 100 / 19, so the 0–100 power scale and the reader's 0–19 value convert into each
        /// other.
        /// </summary>
        static double _dblPowerCoeff = 5.2631578947368425;
        enum Band
        {
            Korea,
            Japan,
            Euro,
            USA,
            China,
            Taiwan,
            Brazil,
            Malaysia,
            Asia
        };
        /// <summary>
        /// Cached power on the 0–100 scale; -1 means unknown, and a failed setter puts it back to
        /// -1.
        /// </summary>
        int txPower = -1;
        public override uint TxPower
        {
            // Returns the cached value when known. Otherwise it queries the reader and waits up to
            // 1 s for the 'p' reply, and returns 0 on a timeout, a missing reader or an exception.
            get
            {
                try
                {
                    if (txPower >= 0)
                        return (uint)txPower;
                    if (reader == null)
                        return 0;
                    reader.GetPower();
                    if (!_eventPower.WaitOne(1000, false) || txPower < 0)
                        return 0;
                    return (uint)txPower;
                }
                catch (Exception e)
                {
                    Log.Write("Не удалось получить мощность ридера ", e, Alnotor.Log.LogType.User);
                    return 0;
                }
            }
            // Values above 100 are clamped, then converted to the reader's scale: 50 gives 19 -
            // 9.5 = 9.5, which Math.Round turns into 10. The cache keeps the requested value, not
            // the rounded one.
            set
            {
                try
                {
                    if (reader == null)
                        return;
                    if (value > 100)
                        value = 100;

                    double dbl = 19 - (value / _dblPowerCoeff);
                    int res = (int)Math.Round(dbl);
                    reader.SetPower(res);
                    txPower = (int)value;
                    OnTxPowerChanged();
                }
                catch (Exception e)
                {
                    Log.Write("Не удалось установить мощность ридера = " + value, e, Alnotor.Log.LogType.User);
                    txPower = -1;
                }
            }
        }

        /// <summary>
        /// Shutdown runs after the base disposal and cuts power to the module even when it was
        /// never turned on.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Shutdown();
        }
    }

    #region Компоненты PidionIRD

    public enum BaudRate 
    {
        BaudRate115200, 
        BaudRate9600 
    };

    public enum Event
    {
        Tag,    // string - значение считанного тэга, пример: "300833B2DDD9014000000000"
        Code,   // string - код штрихкодового сканнера, пример: "1234567890"
        Command // string - ответ ИРД на команду, пример: "OK"
    };

    public delegate void OnEventCallback(Event eventType, Object objData); 

    /// <summary>
    /// Bit flags that can be combined, for example Checksum | RSSI has the value 3.
    /// </summary>
    [FlagsAttribute]
    public enum PacketOption
    {
        None = 0,
        Checksum = 0x01,        ///< 체크썸 필드를 포함하여 ICD 패킷 전송
        RSSI = 0x02,            ///< RSSI 필드를 포함하여 ICD 패킷 전송
        ReadTime = 0x04,        ///< Read Time 필드를 포함하여 ICD 패킷 전송
    };

    #endregion
}
