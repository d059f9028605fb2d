/*
 * Drives a handheld RFID reader through the Symbol.RFID2 library behind the RfidReader base class,
 * turning trigger presses, Shift key presses and reader events into tag reads and writes. TurnOn
 * runs Initialize on the host control's thread to create and configure the reader and hook its
 * events, then queues the connection. ReadTags and WriteTags store the current command with its
 * bank, word range and select filters, and release one of two background threads. Each of those
 * threads also waits on centralTriggerMutex, which the trigger handler sets during a write or
 * banked read. Reads that name no bank rely instead on the reader's ReadMode and the TagEvent
 * handler, and Convertion maps bank IDs to Gen2 memory banks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using MelleVia;
using Symbol.RFID2;

namespace Alnotor.Compact.Core.Symbol.RFID
{
    /// <summary>
    /// Keeps reader, trigger and command state in instance fields shared by the UI thread, the
    /// reader and trigger handlers and the two worker threads; TurnOn must succeed before ReadTags
    /// or WriteTags, and Dispose tears everything down through Shutdown.
    /// </summary>
    public class SymbolRfidReader : RfidReader
    {
        #region Fields

        //Компонент формы, отвечающий за прием горячих клавиш
        Control host;

        /// <summary>
        /// Set as soon as Initialize starts, before the reader exists, so State can report
        /// Initialization and a repeated TurnOn does not initialize twice; Shutdown clears it so a
        /// later TurnOn can try again.
        /// </summary>
        bool initializationFlag;
        
        //Объект - считыватель, к которому подключены антенны
        IRFIDReader reader;

        //Объекты для работы с триггером и клавишами
        global::Symbol.ResourceCoordination.TriggerDevice trigger_device;
        global::Symbol.ResourceCoordination.Trigger trigger;
        /// <summary>
        /// Starts unsignalled; the trigger handler sets and resets it, and TurnOff resets it, so
        /// both worker loops only make passes between those calls.
        /// </summary>
        ManualResetEvent centralTriggerMutex = new ManualResetEvent(false);

        //В выключенном состоянии считыватель неактивен
        bool turnedOn;
        /// <summary>
        /// When non-null it overrides every other source in State; the trigger handler sets it to
        /// Reading or Writing and clears it, and TurnOff clears it.
        /// </summary>
        RfidReaderState? asyncState;

        //На компактах этот текст может выводиться, когда пикает или что-то такое
        string errorString;

        //Параметры текущей операции
        Gen2ParmRead currentReadParams;
        /// <summary>
        /// The command whose fields CreateRfidTag fills and that OnSuccessfulRead and OnFailedRead
        /// receive; ReadTags sets it in both modes.
        /// </summary>
        RfidReadCommand currentReadCommand;

        //Поток для периодического чтения тегов
        ManualResetEvent readTagsMutex;
        /// <summary>
        /// Created by the first banked ReadTags call and reused afterwards; the thread sets this
        /// field back to null when it exits.
        /// </summary>
        Thread readTagsThread;
        /// <summary>
        /// True when the last ReadTags command named no memory bank; the trigger then switches
        /// ReadMode instead of releasing the worker threads.
        /// </summary>
        bool inventoryMode = false;

        //Параметры текущей операции
        bool readerIsWritingTheTag = false;
        /// <summary>
        /// Bank, word pointer and word count computed by WriteTags, copied together with the
        /// encoded data into the write parameters by WriteTags_Async on each pass.
        /// </summary>
        TagDataLoc currentWriteParams;
        byte[] currentWriteData;
        RfidWriteCommand currentWriteCommand;

        //Поток для периодического записи тегов
        ManualResetEvent writeTagsMutex;
        /// <summary>
        /// Started by the first WriteTags call; WriteTags_Async sets it back to null when it ends,
        /// so a later WriteTags starts a new one.
        /// </summary>
        Thread writeTagsThread;

        List<string> log = new List<string>();

        //Для исключения из повторного учета в OnSuccessfulRead
        int trimTagsIndex = 0; 

        //Момент освобождения ресурсов
        bool disposing;

        #endregion

        /// <summary>
        /// Nothing is set up here; the reader is only created on the first TurnOn.
        /// </summary>
        public SymbolRfidReader()
        {
        }

        /// <summary>
        /// Always reports 50 and ignores assignments; Initialize instead raises each antenna to the
        /// reader's MaxTxPower.
        /// </summary>
        public override uint TxPower { get { return 50; } set { } }

        #region Обработчики событий
        /// <summary>
        /// Releasing Shift returns the reader to ReadTagID, which State reports as Waiting when the
        /// reader is on and asyncState is not set.
        /// </summary>
        private void host_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                reader.ReadMode = ReadMode.ReadTagID;
                OnStateChanged();
            }
        }

        /// <summary>
        /// Holding Shift switches to ReadTag mode, which State reports as Reading, or Writing while
        /// a write command is active.
        /// </summary>
        private void host_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                reader.ReadMode = ReadMode.ReadTag;
                OnStateChanged();
            }
        }

        /// <summary>
        /// The state change is posted to the main form through SyncCall instead of being raised on
        /// the calling thread.
        /// </summary>
        private void reader_RFIDStatusMonitorEvent(object sender, ReaderEventArgs args)
        {
            Log.Write(args.Reader.ReadMode.ToString());
            OnStateChangedSync();
        }
        private void reader_TriggerPressedEvent(object sender, ReaderEventArgs args) { /*Сам не делаем*/ }
        #endregion

        #region Включение считывателя

        /// <summary>
        /// host must be a live control because Initialize marshals onto it. turnedOn is only set
        /// when Initialize left a reader; if set-up failed, Shutdown has already cleared reader and
        /// the method returns with the reader off.
        /// </summary>
        public override void TurnOn(Control control)
        {
            host = control;
            if (!initializationFlag)
                Initialize();
            if (reader == null)
                return;
            turnedOn = true;
        }

        /// <summary>
        /// Invoke runs the set-up synchronously on the host's thread, so reader exists or set-up
        /// has failed when TurnOn continues. Connect is queued with BeginInvoke and runs later on
        /// that thread, after this method returns. Any exception tears down with Shutdown and is
        /// rethrown inside a delegate posted to the main form, so it surfaces in that form's
        /// message loop rather than in the caller; with no usable main form it is dropped.
        /// </summary>
        void Initialize()
        {
            if (initializationFlag)
                return;
            initializationFlag = true;
            host.Invoke(new ThreadStart(
                delegate
                {
                    try
                    {
                        CheckRfidLicense();
                        // Compares the first three characters of the OS version string with "5.0"
                        // to choose the reader configuration; every other version takes the
                        // CreateMC9090RfidReader path.
                        if (Environment.OSVersion.Version.ToString().Substring(0, 3) == "5.0")
                            reader = CreateRD5000RfidReader();
                        else
                            reader = CreateMC9090RfidReader();

                        // Each antenna's settings are raised to the reader's maximum transmit
                        // power and written back by index with SetAntennaConfiguration.
                        for (int i = 0; i < reader.Antennas.Length; i++)
                        {
                            var settings = reader.Antennas[i];
                            settings.TxPower = (byte)reader.MaxTxPower;
                            reader.SetAntennaConfiguration(i, settings);
                        }

                        reader.RFIDStatusMonitorEvent += reader_RFIDStatusMonitorEvent;

                        // Listens on all trigger IDs; trigger_Stage2Notify handles the
                        // Stage2Notify notifications.
                        trigger_device = new global::Symbol.ResourceCoordination.TriggerDevice(global::Symbol.ResourceCoordination.TriggerID.ALL_TRIGGERS, null);
                        trigger = new global::Symbol.ResourceCoordination.Trigger(trigger_device);
                        trigger.Stage2Notify += new global::Symbol.ResourceCoordination.Trigger.TriggerEventHandler(trigger_Stage2Notify);
                        reader.TagEvent += new ReaderEventHandler(reader_TagEvent);

                        host.KeyDown += new KeyEventHandler(host_KeyDown);
                        host.KeyUp += new KeyEventHandler(host_KeyUp);

                        // Listeners are notified once the handlers are hooked and again after
                        // Connect succeeds.
                        OnStateChanged();
                        host.BeginInvoke(new ThreadStart(
                            delegate
                            {
                                try
                                {
                                    reader.Connect();
                                    turnedOn = true;
                                    OnStateChanged();
                                }
                                catch (Exception ex)
                                {
                                    // A failed Connect releases the trigger, disconnects and
                                    // clears reader so TurnOn can retry, then rethrows on the main
                                    // form's loop.
                                    Shutdown();
                                    SyncCall(new ThreadStart(
                                        delegate
                                        {
                                            throw ex;
                                        }));

                                }
                            }));
                    }
                    catch (Exception ex)
                    {
                        Shutdown();
                        SyncCall(new ThreadStart(
                            delegate
                            {
                                throw ex;
                            }));
                    }
                }));
        }

        /// <summary>
        /// Builds the reader from inline XML naming a fixed COM port and 57600 baud; used on every
        /// OS version not beginning with 5.0.
        /// </summary>
        static IRFIDReader CreateMC9090RfidReader()
        {
            const string xml = @"<?xml version=""1.0"" encoding=""utf-8""?>
                <ReaderConfig xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
                  <ComPortSettings>
                    <COMPort>COM7</COMPort>
                    <BaudRate>57600</BaudRate>
                  </ComPortSettings>
                  <ReaderInfo>
                    <Model>MC9090</Model>
                  </ReaderInfo>
                </ReaderConfig>";
            return ReaderFactory.CreateReader(ReaderModel.MC9090, xml);
        }

        /// <summary>
        /// Same configuration shape as CreateMC9090RfidReader on another COM port, plus StartingQ
        /// and StartingQWrite of 6; used when the OS version begins with 5.0.
        /// </summary>
        static IRFIDReader CreateRD5000RfidReader()
        {
            const string xml = @"<?xml version=""1.0"" encoding=""utf-8""?>
                <ReaderConfig xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'>
                    <ComPortSettings>
                        <COMPort>COM3</COMPort>
                        <BaudRate>57600</BaudRate>
                    </ComPortSettings>
                    <ReaderInfo>
                        <Model>RD5000</Model>
                        <StartingQ>6</StartingQ>
                        <StartingQWrite>6</StartingQWrite>
                    </ReaderInfo>
                </ReaderConfig>";
            return ReaderFactory.CreateReader(ReaderModel.RD5000, xml);
        }
        #endregion

        #region Перекрытые методы

        /// <summary>
        /// Ignored unless the reader exists, reports ON and turnedOn is set. During a write or
        /// banked read, the state cast from 0xff00 puts Reading or Writing into asyncState and sets
        /// centralTriggerMutex so the worker loops run, while NotPressed clears asyncState and
        /// resets the event. In inventory mode the same two states only switch ReadMode, as the
        /// Shift key does.
        /// </summary>
        void trigger_Stage2Notify(object sender, global::Symbol.ResourceCoordination.TriggerEventArgs e)
        {
            if (reader == null || reader.ReaderStatus != ReaderStatus.ON)
                return;
            if(!turnedOn)
                return;

            if (readerIsWritingTheTag || !inventoryMode)
            {
                //Делаем вид, что одновременно нажата клавиша сканирования и выключения альтернативного режима - для того, чтобы дать задействовать операцию записи метки
                if (e.NewState == (global::Symbol.ResourceCoordination.TriggerState)0xff00)
                {
                    if (readerIsWritingTheTag)
                        asyncState = RfidReaderState.Writing;
                    else
                        asyncState = RfidReaderState.Reading;
                    OnStateChangedSync();
                    centralTriggerMutex.Set();
                }
                else if (e.NewState == global::Symbol.ResourceCoordination.TriggerState.NotPressed)
                {
                    asyncState = null;
                    OnStateChangedSync();
                    centralTriggerMutex.Reset();
                }
            }
            else
            {
                if (e.NewState == (global::Symbol.ResourceCoordination.TriggerState)0xff00)
                {
                    reader.ReadMode = ReadMode.ReadTag;
                }
                else if (e.NewState == global::Symbol.ResourceCoordination.TriggerState.NotPressed)
                    reader.ReadMode = ReadMode.ReadTagID;
            }
            // Raised for every accepted notification, including states other than the two handled
            // above.
            OnStateChanged();
        }

        /// <summary>
        /// turnedOn drops first so both worker loops skip their passes even before the event is
        /// reset. Resetting centralTriggerMutex parks those loops at their next wait; the reader
        /// stays connected, and only Shutdown disconnects it.
        /// </summary>
        public override void TurnOff()
        {
            turnedOn = false;

            if (!initializationFlag)
                return;

            if (reader == null)
                return;

            centralTriggerMutex.Reset();
            readerIsWritingTheTag = false;
            asyncState = null;
            OnStateChangedSync();
        }

        /// <summary>
        /// Checked in order and the first match wins: asyncState set to Writing is returned even if
        /// the reader reports DISCONNECTED. With no reader, initializationFlag separates Off from
        /// Initialization; otherwise ReaderStatus OFF and DISCONNECTED map directly, ON with
        /// ReadTag gives Writing or Reading by readerIsWritingTheTag, and anything else gives
        /// Waiting.
        /// </summary>
        public override RfidReaderState State
        {
            get
            {
                if (asyncState != null)
                    return asyncState.Value;
                
                else if (reader == null && !initializationFlag)
                    return RfidReaderState.Off;

                else if (reader == null && initializationFlag)
                    return RfidReaderState.Initialization;

                else if (reader.ReaderStatus == ReaderStatus.OFF)
                    return RfidReaderState.Off;

                else if (reader.ReaderStatus == ReaderStatus.DISCONNECTED)
                    return RfidReaderState.Disconnected;

                else if (reader.ReaderStatus == ReaderStatus.ON && reader.ReadMode == ReadMode.ReadTag)
                    if (readerIsWritingTheTag)
                        return RfidReaderState.Writing;
                    else
                        return RfidReaderState.Reading;
                else
                    return RfidReaderState.Waiting;
            }
        }

        /// <summary>
        /// Used from the worker loops and the reader and trigger handlers; nothing is raised when
        /// the main form is null or disposed.
        /// </summary>
        void OnStateChangedSync()
        {
            SyncCall(new ThreadStart(delegate { OnStateChanged(); }));
        }

        /// <summary>
        /// Message of the last exception caught by either worker loop; it is not cleared here.
        /// </summary>
        public string ErrorText
        {
            get { return errorString; }
        }

        /// <summary>
        /// Requires a reader created by TurnOn, since PrepareSelectRecords uses it. When every
        /// field has bank NONE, inventory mode is set with null currentReadParams and nothing is
        /// handed to ReadTags_Async. Otherwise the bank, word range and parameters are stored and
        /// ReadTags_Async is released. Both paths pause writing by resetting writeTagsMutex and
        /// clearing readerIsWritingTheTag.
        /// </summary>
        public override void ReadTags(RfidReadCommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            //Понять, чего нам читать
            bool isFirst = true;
            RfidBankId oneCommonBank = RfidBankId.NONE;
            // The first field with a bank other than NONE decides the bank and the loop stops
            // there; fields in any other bank are left out of the range computed below.
            foreach (RfidCommandReadParam field in command.Fields)
            {
                if (field.Field.BankId != RfidBankId.NONE)
                {
                    if (!isFirst)
                        if (!(oneCommonBank == field.Field.BankId))
                            throw new NotSupportedException("Чтение более одного банка (помимо TagID) не поддерживается.");
                    isFirst = false;
                    oneCommonBank = field.Field.BankId;
                    break;
                }
            }

            // Filters are installed for both modes, before either starts.
            PrepareSelectRecords(command);

            if (oneCommonBank == RfidBankId.NONE)
            {
                inventoryMode = true;
                currentReadParams = null;
                currentReadCommand = command;
                if (writeTagsMutex != null)
                    writeTagsMutex.Reset();
                readerIsWritingTheTag = false;
            }
            else
            {
                inventoryMode = false;
                Gen2ParmRead parms = new Gen2ParmRead();
                parms.SelectFlag = global::Symbol.RFID2.Gen2.InventorySelectFlag.SL;
                parms.SessionFlag = global::Symbol.RFID2.Gen2.SessionFlag.S0;
                parms.StartingQ = 4;
                parms.TargetFlag = global::Symbol.RFID2.Gen2.TargetFlag.A;
                parms.memBank = Convertion.MemoryBank(oneCommonBank);

                // Start and stop bits span all fields in the chosen bank; a ReadFullBank field
                // counts as offset 0 and length 0.
                uint startIndexInBits = uint.MaxValue;
                uint stopIndexInBits = 0;
                foreach (RfidCommandReadParam field in command.Fields)
                {
                    if (field.Field.BankId == oneCommonBank)
                    {
                        mbba offset = field.Field.OffsetInBits;
                        mbba length = field.Field.LengthInBits;
                        if (field.Field.ReadFullBank)
                        {
                            offset = 0;
                            length = 0;
                        }

                        if ((uint)offset < startIndexInBits)
                            startIndexInBits = (uint)offset;

                        if ((uint)(offset + length) > stopIndexInBits)
                            stopIndexInBits = (uint)(offset + length);
                    }
                }

                //Квантование, достаточное для разумных пользователей
                parms.wordPtr = (ushort)(startIndexInBits / 16);
                // The word pointer is the start bit divided by 16, lowered to an even word: start
                // bit 16 gives word 1 and then 0, start bit 32 gives word 2 unchanged.
                parms.wordPtr = (ushort)(parms.wordPtr - 
                    (ushort)(parms.wordPtr % 2 == 1 ? 1 : 0));
                // The count is (span + 7) / 16 words, replaced by 2 when zero, then rounded up to
                // even. Example: bits 32 to 96 give (64 + 7) / 16 = 4 words; a lone ReadFullBank
                // field gives span 0, so 7 / 16 = 0 and the count becomes 2.
                parms.wordCnt = (byte)((stopIndexInBits - startIndexInBits + 7) / 16);
                //парочку слов все равно вычитает в другой бывший целочисленный диапазон
                parms.wordCnt = (byte)(parms.wordCnt == 0 ? 2 : parms.wordCnt);
                parms.wordCnt = (byte)(parms.wordCnt +
                    (byte)(parms.wordCnt % 2 == 1 ? 1 : 0));
                // Reached only when rounding wraps the byte to zero, as a count of 255 plus 1
                // does; the count then becomes the default 96-bit chip's GetBankSize for the bank
                // divided by 16, minus wordPtr.
                if (parms.wordCnt == 0)
                    parms.wordCnt = (byte)(RfidChips.Default96bit.GetBankSize(oneCommonBank) / 16 - parms.wordPtr);

                currentReadParams = parms;
                currentReadCommand = command;

                if(writeTagsMutex != null)
                    writeTagsMutex.Reset();
                readerIsWritingTheTag = false;

                // The event is created signalled on first use or set again, so ReadTags_Async runs
                // passes whenever centralTriggerMutex is set too.
                if (readTagsMutex == null)
                    readTagsMutex = new ManualResetEvent(true);
                else
                    readTagsMutex.Set();

                // Only one read thread is started; as a background thread at below-normal priority
                // it does not keep the process alive.
                if (readTagsThread == null)
                {
                    readTagsThread = new Thread(ReadTags_Async);
                    readTagsThread.IsBackground = true;
                    readTagsThread.Priority = ThreadPriority.BelowNormal;
                    readTagsThread.Start();
                }
            }

            // Raised directly on the calling thread, unlike OnStateChangedSync.
            OnStateChanged();
        }
        
        /// <summary>
        /// Needs a live reader. Every non-default select record is removed; after a removal i--
        /// re-examines the record that shifted into the freed index, and at index 0 the byte wraps
        /// to 255 and the loop's i++ brings it back to 0. Then one record is added per
        /// where-parameter.
        /// </summary>
        void PrepareSelectRecords(RfidCommand command)
        {
            //Сброс прежних данных по фильтру
            for (byte i = 0; i < reader.SelectRecords.Count; i++)
                if (!reader.SelectRecords[i].Default)
                    reader.SelectRecordRemove(i--);

            foreach (RfidCommandWhereParam field in command.WhereParams)
            {
                // The Action that reaches SelectRecordAdd is A_MATCH_SL, assigned last; each
                // record targets S0 in the bank from Convertion.MemoryBank.
                Gen2SelectRecordParameters selectParams = new Gen2SelectRecordParameters();
                selectParams.Action = global::Symbol.RFID2.Gen2.SelectAction.A_NOT_MATCH_SL;
                selectParams.MemoryBank = Convertion.MemoryBank(field.Field.BankId);
                selectParams.Target = global::Symbol.RFID2.Gen2.SelectTarget.S0;
                selectParams.Mask = field.Field.Encode(field.Value);
                // For ReadFullBank the mask is matched from bit 0 over its whole length, e.g. a
                // 12-byte mask gives 96 bits; otherwise the field's own offset and length are
                // used.
                if (field.Field.ReadFullBank)
                {
                    selectParams.BitPointer = 0;
                    selectParams.BitLength = (byte)(selectParams.Mask.Length * 8);
                }
                else
                {
                    selectParams.BitPointer = (ushort)(uint)field.Field.OffsetInBits;
                    selectParams.BitLength = (byte)(uint)field.Field.LengthInBits;
                }
                selectParams.Action = global::Symbol.RFID2.Gen2.SelectAction.A_MATCH_SL;
                reader.SelectRecordAdd(selectParams);
            }
        }
        #endregion

        #region Чтение
        /// <summary>
        /// Each pass needs both readTagsMutex, set by ReadTags and reset by WriteTags, and
        /// centralTriggerMutex. Both are manual-reset events, so passes repeat back to back while
        /// they stay set. The thread exits when it finds disposing set or reader null after both
        /// waits.
        /// </summary>
        void ReadTags_Async()
        {            
            //Этот код будет выполняться в отдельном потоке
            while (true)
            {
                readTagsMutex.WaitOne();
                centralTriggerMutex.WaitOne();

                Log.Write("ReadTags_Async " + reader.ReadMode);
                
                // Skips the pass while turned off or while a write command is active.
                if (!turnedOn || readerIsWritingTheTag)
                    continue;

                //На случай финализации, чтобы не взаимоблокировались
                if (disposing || reader == null)
                {
                    readTagsThread = null;
                    return;
                }
                try
                {
                    // currentReadParams carries the bank and word range from ReadTags; tags with
                    // AccessStatus 0 that CreateRfidTag accepts are reported in one call, and an
                    // empty result raises nothing.
                    IEnumerable<IRFIDTag> tags = reader.ReadTagID(currentReadParams);
                    List<RfidTag> successfulTags = new List<RfidTag>();
                    foreach (IRFIDTag tag in tags)
                    {
                        if (tag.AccessStatus == 0)
                        {
                            RfidTag ourTag = CreateRfidTag(tag);
                            if (ourTag != null)
                                successfulTags.Add(ourTag);
                        }
                    }

                    if (successfulTags.Count > 0)
                        OnSuccessfulRead(currentReadCommand, successfulTags.ToArray());
                }
                catch (Exception ex)
                {
                    // A failure is kept in ErrorText and reported through OnFailedRead with no
                    // tags, and the loop goes on to its next pass.
                    errorString = ex.Message;
                    Log.Write("Motorola RFID2 ReadTags_Async", ex);
                    OnFailedRead(currentReadCommand, ex, new RfidTag[0]);
                    OnStateChangedSync();
                }                
            }
        }

        /// <summary>
        /// Tags with an empty ID are not counted, tags last seen over one second ago are skipped,
        /// and tags whose running count is below trimTagsIndex are skipped as already reported.
        /// Example: with trimTagsIndex 5 and 7 counted tags, tags 1 to 4 are skipped and 5 to 7 are
        /// considered. Repeated IDs within one event raise SeenCount instead of adding a tag, and
        /// the read is reported with a null command.
        /// </summary>
        void reader_TagEvent(object sender, ReaderEventArgs args)
        {
            if(reader.ReaderStatus != ReaderStatus.ON)
                return;
            
            TagEventArgs targs = args as TagEventArgs;

            DateTime now = DateTime.Now;
            Dictionary<string, RfidTag> tags = new Dictionary<string, RfidTag>();
            int count = 0;
            foreach (IRFIDTag tag in targs.Reader.Tags)
            {
                if (tag.TagID == null || tag.TagID.Length == 0)
                    continue;

                count++;

                if ((now - tag.LastSeen).TotalSeconds > 1)
                {
                    continue;
                }

                if (count < trimTagsIndex)
                {
                    continue;
                }

                string key = HexString.GetString(tag.TagID);
                RfidTag ourTag;
                if(tags.TryGetValue(key, out ourTag))
                {
                    ourTag.SeenCount++;
                }
                else
                {
                    ourTag = CreateRfidTag(tag);
                    if (ourTag != null)
                        tags.Add(key, ourTag);
                }
            }

            // Stored even when nothing is reported, so the next event skips the tags counted
            // before this index.
            trimTagsIndex = count;

            if (tags.Count > 0)
                OnSuccessfulRead(null, tags.Values.ToArray());
        }

        /// <summary>
        /// Returns null for IDs that MelleVia.GS1.Epc.Compatible rejects, logging them. An accepted
        /// tag gets antenna, last-seen time, RSSI and SeenCount 1, and each field of
        /// currentReadCommand is decoded from the tag ID bytes and set on it.
        /// </summary>
        RfidTag CreateRfidTag(IRFIDTag mototag)
        {
            string tagId = HexString.GetString(mototag.TagID);

            //В библиотеке все считанные теги guid 96
            if (!MelleVia.GS1.Epc.Compatible(tagId))
            {
                Log.Write("Несовместимый c epc ТаgId: " + tagId);
                return null;
            }

            Warehouse.Compact.RfidTagExpandable ourTag = new Warehouse.Compact.RfidTagExpandable(tagId);
            ourTag.AntennaId = mototag.AntennaName;
            ourTag.LastTimeSeen = mototag.LastSeen;
            ourTag.PeakRSSI = (int)mototag.RSSI;
            ourTag.SeenCount = 1;
            if (currentReadCommand != null)
            foreach (RfidCommandReadParam field in currentReadCommand.Fields)
            {
                object data = field.Field.Decode(mototag.TagID);
                field.Field.SetValue(ourTag, data);
            }
            return ourTag;
        }

        #endregion

        #region Запись
        /// <summary>
        /// Accepts one field in a defined bank and needs a live reader. It stores the word range
        /// and encoded data, pauses reading, and releases WriteTags_Async, which writes on each
        /// pass while centralTriggerMutex is set.
        /// </summary>
        public override void WriteTags(RfidWriteCommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            if (command.Fields.Count > 1)
                throw new NotSupportedException("Запись более одного банка не поддерживается.");

            RfidCommandWriteParam field = command.Fields[0];
            if (field.Field.BankId == RfidBankId.NONE)
                throw new NotSupportedException("Нельзя писать в неопределенный банк.");

            PrepareSelectRecords(command);

            mbba offsetInBits = field.Field.OffsetInBits;
            mbba lengthInBits = field.Field.LengthInBits;

            currentWriteData = field.Field.Encode(field.Value);
            
            // For ReadFullBank the write starts at bit 0 and spans the encoded data, e.g. 12 bytes
            // give 96 bits.
            if (field.Field.ReadFullBank)
            {
                offsetInBits = 0;
                lengthInBits = (mbba)(currentWriteData.Length * 8);
            }

            //Квантование, достаточное для разумных пользователей
            ushort wordPtr = (ushort)(offsetInBits / 16);
            
            // The pointer is lowered by one word when the bit offset itself is odd; offset 32
            // gives word 2 unchanged.
            wordPtr = (ushort)(wordPtr - 
                (ushort)(offsetInBits % 2 == 1 ? 1 : 0));

            // The count is (bits + 7) / 16 rounded up to even: 96 bits give 103 / 16 = 6 words and
            // 64 bits give 4. A zero length gives 0, which falls back to the default chip's bank
            // size / 16 minus wordPtr.
            byte wordCount = (byte)((lengthInBits + 7) / 16);
            wordCount = (byte)(wordCount + 
                (byte)(wordCount % 2 == 1 ? 1 : 0));
            if (wordCount == 0)
                wordCount = (byte)(RfidChips.Default96bit.GetBankSize(field.Field.BankId) / 16 - wordPtr);
            TagDataLoc loc = new TagDataLoc(Convertion.MemoryBank(field.Field.BankId), wordPtr, wordCount);
            currentWriteParams = loc;

            currentWriteCommand = command;

            // Reading is paused before writing is flagged, so ReadTags_Async blocks at its next
            // wait.
            if (readTagsMutex != null)
                readTagsMutex.Reset();
            readerIsWritingTheTag = true;

            if (writeTagsMutex == null)
                writeTagsMutex = new ManualResetEvent(true);
            else
                writeTagsMutex.Set();

            if (writeTagsThread == null)
            {
                writeTagsThread = new Thread(WriteTags_Async);
                writeTagsThread.Name = "Writing rfid";
                writeTagsThread.IsBackground = true;
                writeTagsThread.Priority = ThreadPriority.BelowNormal;
                writeTagsThread.Start();
            }

            OnStateChanged();
        }

        /// <summary>
        /// The parameters are taken from the current write fields on every pass, so a later
        /// WriteTags call changes the data it writes.
        /// </summary>
        void WriteTags_Async()
        {
            // One parameter object is reused on every pass. The outer finally clears
            // writeTagsThread and readerIsWritingTheTag when the thread ends, whether by return or
            // by an exception escaping the loop, such as one thrown from an OnSuccessfulWrite
            // handler.
            try
            {
                Gen2ParmWrite parms = new Gen2ParmWrite();
                
                //Этот код будет выполняться в отдельном потоке
                while (true)
                {
                    // Waits for WriteTags' event and centralTriggerMutex; the pass is skipped
                    // while turned off or once ReadTags or TurnOff has cleared
                    // readerIsWritingTheTag.
                    writeTagsMutex.WaitOne();
                    
                    centralTriggerMutex.WaitOne();

                    if (!turnedOn || !readerIsWritingTheTag)
                        continue;

                    //На случай финализации, чтобы не взаимоблокировались
                    if (disposing || reader == null)
                    {
                        writeTagsThread = null;
                        return;
                    }

                    parms.memBank = currentWriteParams.MemBank;
                    parms.newData = currentWriteData;
                    parms.wordCnt = currentWriteParams.WordCount;
                    parms.wordPtr = currentWriteParams.WordPointer;

                    IEnumerable<IRFIDTag> tags;
                    try
                    {
                        // A failed write is logged, kept in ErrorText and retried after 300 ms.
                        tags = reader.WriteTagID(parms);
                    }
                    catch (Exception ex)
                    {
                        errorString = ex.Message;
                        Log.Write("Motorola RFID2 WriteTags_Async", ex);
                        OnStateChangedSync();
                        Thread.Sleep(300);
                        continue;
                    }
                    // Any tag with AccessStatus 0 counts as success; for tags with AccessStatus 3
                    // the text from ReturnCodeStr is logged.
                    bool isAnyTagOk = false;
                    foreach (IRFIDTag tag in tags)
                    {
                        if (tag.AccessStatus == 0)
                        {
                            isAnyTagOk = true;
                            break;
                        }
                        else if (
                            tag.AccessStatus == 3
                            )
                        {
                            string details = ReturnCodeStr(tag);
                            Log.Write(details);
                        }
                            
                    }

                    // Each completed write attempt waits 300 ms before the next, whether it
                    // succeeded or not.
                    Thread.Sleep(300);
                    if (!isAnyTagOk)
                        continue;
                    
                    // After a success writeTagsMutex is reset even if a handler throws, so the
                    // thread blocks until the next WriteTags call; the success carries no tag
                    // objects.
                    try
                    {
                        OnSuccessfulWrite(currentWriteCommand, new RfidTag[0]);
                    }

                    finally {
                        writeTagsMutex.Reset();
                    }
                }
            }
            finally
            {
                writeTagsThread = null;
                readerIsWritingTheTag = false;
            }
        }

        /// <summary>
        /// Returns text only when the tag's TagData holds exactly one byte, chosen by that byte;
        /// any other length gives an empty string.
        /// </summary>
        public string ReturnCodeStr(IRFIDTag t)
        {
            StringBuilder sb = new StringBuilder();
            if (t.TagData.Length == 1)
            {
                switch (t.TagData[0])
                {
                    case 0: sb = sb.Append("Other_error, ");
                        break;
                    case 3: sb = sb.Append("Memory_Overrun, ");
                        break;
                    case 4: sb = sb.Append("Memory_Locked, ");
                        break;
                    case 11: sb = sb.Append("Power Too Low, ");
                        break;
                    case 15: sb = sb.Append("General Error, ");
                        break;
                    default: sb = sb.Append("Unkown Error, ");
                        break;
                }
            }
            return sb.ToString();
        }
        #endregion
        
        /// <summary>
        /// Posts with BeginInvoke to the application's main form, not to host, and returns at once;
        /// when the main form is null or disposed the delegate is dropped.
        /// </summary>
        void SyncCall(ThreadStart d)
        {
            if (Warehouse.Compact.MainApp.MainForm != null && !Warehouse.Compact.MainApp.MainForm.IsDisposed)
            {
                Warehouse.Compact.MainApp.MainForm.BeginInvoke(d);
            }
        }

        /// <summary>
        /// Switches to ReadTagID and waits 100 ms before disposing the trigger and disconnecting.
        /// Removing new delegate instances works because delegates with the same target and method
        /// compare equal. The null reader is what the worker loops check to exit, and the cleared
        /// initializationFlag lets TurnOn initialize again.
        /// </summary>
        void Shutdown()
        {
            if (reader != null)
            {
                reader.ReadMode = ReadMode.ReadTagID;
                Thread.Sleep(100);
            }

            if (trigger != null)
                trigger.Dispose();
            if (reader != null)
                reader.Disconnect();
            reader = null;
            trigger = null;
            if (host != null)
            {
                host.KeyDown -= new KeyEventHandler(host_KeyDown);
                host.KeyUp -= new KeyEventHandler(host_KeyUp);
            }
            initializationFlag = false;
        }

        /// <summary>
        /// Only calls Shutdown.
        /// </summary>
        public override void Dispose()
        {
            Shutdown();
        }
    }

    /// <summary>
    /// Maps bank IDs to Gen2 memory banks: NONE maps to EPC like EPC itself, Password to Reserved
    /// and Segmentation to TID; any other value throws ArgumentException.
    /// </summary>
    public static class Convertion
    {
        public static global::Symbol.RFID2.Gen2.MemoryBank MemoryBank(RfidBankId bankId)
        {
            switch (bankId)
            {
                case RfidBankId.EPC: return global::Symbol.RFID2.Gen2.MemoryBank.EPC;
                case RfidBankId.NONE: return global::Symbol.RFID2.Gen2.MemoryBank.EPC;
                case RfidBankId.Password: return global::Symbol.RFID2.Gen2.MemoryBank.Reserved;
                case RfidBankId.Segmentation: return global::Symbol.RFID2.Gen2.MemoryBank.TID;
                case RfidBankId.User: return global::Symbol.RFID2.Gen2.MemoryBank.User;
                default: throw new ArgumentException("bankId");
            }
        }
    }

}
