/*
 * Adapts the Symbol RFID3 reader API to the RfidReader base class so the app can read and write
 * tags with the handheld trigger. TurnOn initializes once on the main form's thread, connecting to
 * the local reader service and hooking status events and the trigger. ReadTags or WriteTagsInt
 * then load an access sequence and prefilters, and trigger pulls and releases start and stop the
 * operation. While an operation runs, a 300 ms timer polls the reader's tag buffer for reads, or
 * its last access result for writes, and raises the base class's read, write and state events. On
 * a terminal type picked out by its configuration, a one-time interactive procedure reads the
 * device's built-in tag and stores its TID so later reads skip it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Symbol.RFID3;
using Symbol.RFID3.Events;
using Symbol.RFID3.TagAccess;
using Symbol.RFID3.TagAccess.Sequence;
using MelleVia;
using Symbol.ResourceCoordination;
using Alnotor.CompactForms;
using Symbol.RFID3.Antennas;
using MelleVia.LLRP;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse;
using LLRP = MelleVia.LLRP;
using MessageBox = Alnotor.CompactForms.MessageBox;

namespace Alnotor.Compact.Core.Symbol.RFID
{
    public class SymbolRfidReader : RfidReader
    {
        /// <summary>
        /// Static flag set by CheckNeedBanTags; when true, initialization loads or captures the
        /// banned built-in tag, and reads filter it out.
        /// </summary>
        static bool needBanTags = false;

        /// <summary>
        /// Passed as the TriggerID mask when the trigger device is created.
        /// </summary>
        private const int AllTriggers = 0xFFFF;
        /// <summary>
        /// Compared, as uint, with TriggerEventArgs.NewState in trigger_Stage2Notify; any other
        /// trigger state is ignored.
        /// </summary>
        private const uint TriggerPulled = 0xFF00;
        private const uint TriggerReleased = 0;

        private Control host;
        /// <summary>
        /// Set true by Initialize before the connection attempt and cleared by Shutdown; together
        /// with reader it decides State.
        /// </summary>
        private bool initialized;
        private RFIDReader reader;
        private TriggerDevice trigger_device;
        private Trigger trigger;
        /// <summary>
        /// Set by TurnOn only when a reader object exists; trigger events are ignored while it is
        /// false.
        /// </summary>
        private bool turnedOn;

        private RfidReadCommand currentReadCommand;
        private RfidWriteCommand currentWriteCommand;
        private bool readerIsWritingTags;
        private uint curReadByteOffsetForAdditionBlock;
        private int accessSequence_Index;
        private RfidTag currentTag;
        private WriteAccessParams writeParams;
        private byte writeTries;
        private RfidCommandWriteParam currentWriteField;
        /// <summary>
        /// Set by StartReading and consumed by the first trigger release in Manual mode, so that
        /// release does not stop the reading it just began.
        /// </summary>
        private bool startingInProcess;

        /// <summary>
        /// Static, so all instances share it; WriteTagsInt holds it while rebuilding the sequence
        /// and setting the write mode, and trigger handling takes it to read that mode.
        /// </summary>
        private static object _writeStateLock = new object();

        private List<string> sessionTagIds = new List<string>();

        /// <summary>
        /// Tags already reported in the current reading session when AllowRepeating is false;
        /// cleared by StartReading and StopReading, so a tag is reported at most once per session
        /// and later sightings only update its counters.
        /// </summary>
        private List<RfidTag> sessionTags = new List<RfidTag>();

        /// <summary>
        /// Static; true while FindAndBanInternalTag waits. It suppresses the poll timers and routes
        /// access-stop events to ProcessInternalTag, and is cleared by Escape or by a successful
        /// save.
        /// </summary>
        static private bool findingInternalTag = false;

        /// <summary>
        /// Decides needBanTags from the terminal configuration, and any exception leaves it false.
        /// When it is false, the finally block replaces BannedEpcs and BannedTids with empty lists,
        /// so the ban checks in ProcessReadingTags never skip a tag.
        /// </summary>
        static private void CheckNeedBanTags()
        {
            try
            {
                TerminalInfo info = new TerminalInfo();
                ConfigData config = info.ConfigData;
                if (config.TERMINAL == 833)
                {
                    needBanTags = true;
                }
                else
                {
                    needBanTags = false;
                }
            }
            catch (Exception)
            {
                needBanTags = false;
            }
            finally
            {
                if (!needBanTags)
                {
                    BannedEpcs = new List<string>();
                    BannedTids = new List<string>();
                }
            }
        }

        public SymbolRfidReader()
        {
        }

        public override bool AllowTagReading
        {
            get { return true; }
        }

        public override bool AllowTagWriting
        {
            get { return true; }
        }

        RfidReaderState _rfidReaderState;
        /// <summary>
        /// The setter raises no event; callers call OnStateChanged themselves when the change
        /// should be announced, and ReadTags and WriteTagsInt set it without one.
        /// </summary>
        private RfidReaderState rfidReaderState
        {
            get { return _rfidReaderState; }
            set
            {
                _rfidReaderState = value;
            }

        }

        /// <summary>
        /// Checks reader and initialized first. No reader and not initialized is Off. No reader but
        /// initialized is Disconnected, which is what Initialize exposes before InitializeThread
        /// runs. A reader whose connection dropped is Off. Only a connected reader reports the
        /// stored rfidReaderState, and a reader object with initialized false is Error.
        /// </summary>
        public override RfidReaderState State
        {
            get
            {
                if (reader == null && !initialized)
                    return RfidReaderState.Off;
                if (reader == null && initialized)
                    return RfidReaderState.Disconnected;
                if (reader != null && initialized)
                {
                    if (!reader.IsConnected)
                        return RfidReaderState.Off;
                    return rfidReaderState;
                }
                return RfidReaderState.Error;
            }
        }

        /// <summary>
        /// Initializes on the first call only; turnedOn is set just when a reader object survived
        /// initialization, so after a failed connect trigger pulls stay ignored.
        /// </summary>
        public override void TurnOn(Control control)
        {
            host = control;

            if (!initialized)
                Initialize();

            if (reader == null)
                return;

            turnedOn = true;
        }

        /// <summary>
        /// Stops a running read or write (a sequence stop when an access sequence is loaded,
        /// otherwise an inventory stop), returns the state to On and announces it. The write flag
        /// is cleared even when the reader was not turned on, so the next trigger pull goes down
        /// the read path unless WriteTagsInt is called again.
        /// </summary>
        public override void TurnOff()
        {
            if (!initialized || reader == null)
                return;

            if (turnedOn)
            {
                if (rfidReaderState == RfidReaderState.ReadStarted
                    || rfidReaderState == RfidReaderState.WriteStarted)
                {
                    if (reader.Actions.TagAccess.OperationSequence.Length > 0)
                        reader.Actions.TagAccess.OperationSequence.StopSequence();
                    else
                        reader.Actions.Inventory.Stop();
                }

                turnedOn = false;

                rfidReaderState = RfidReaderState.On;
                OnStateChanged();
            }
            host = null;
            readerIsWritingTags = false;
        }

        /// <summary>
        /// Ignored without a connected, enabled, turned-on reader; a pulled state starts and a
        /// released state stops through ProcessStartStopByTrigger.
        /// </summary>
        void trigger_Stage2Notify(object sender, TriggerEventArgs e)
        {
            if (reader == null)
                return;
            if (!Enabled || !reader.IsConnected || !turnedOn)
                return;
            if ((uint)e.NewState == TriggerPulled)
            {
                ProcessStartStopByTrigger(true);
            }
            else if ((uint)e.NewState == TriggerReleased)
            {
                ProcessStartStopByTrigger(false);
            }
        }

        /// <summary>
        /// Always empty; failures are reported through Log and Baloon instead.
        /// </summary>
        public string ErrorText
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Runs on the main form's thread through Initialize. On a connection failure it logs,
        /// shows a balloon and calls Shutdown, which clears reader and initialized so State falls
        /// back to Off. The trigger is still created afterwards, but the banned-tag step needs a
        /// live reader.
        /// </summary>
        private void InitializeThread()
        {
            string errorMsg = String.Empty;
            try
            {
                CheckNeedBanTags();

                // Connects to the reader service on the device itself at port 5084, the port the
                // connection error text asks the user to configure.
                reader = new RFIDReader("localhost", 5084, 0);

                try
                {
                    reader.Connect();
                    reader.Events.StatusNotify += new global::Symbol.RFID3.Events.StatusNotifyHandler(Events_StatusNotify);
                    // Read events carry no tag data and handheld trigger events are off: tags are
                    // pulled with GetReadTags, and the trigger is handled by the separate Trigger
                    // object below. Access-stop notification is what delivers write results and
                    // drives the built-in tag search.
                    reader.Events.AttachTagDataWithReadEvent = false;
                    reader.Events.NotifyReaderDisconnectEvent = true;
                    reader.Events.NotifyHandheldTriggerEvent = false;
                    reader.Events.NotifyAccessStopEvent = true;

                    rfidReaderState = RfidReaderState.On;
                    OnStateChanged();

                }
                catch (OperationFailureException ofe)
                {
                    if (ofe.Result == RFIDResults.RFID_HANDLER_CONNECTION_FAILED)
                    {
                        errorMsg = LR.Get("Couldn't connect to the RFID reader. Make sure that it is enabled (Running) and port 5084 is set in the settings. <SkyBlue>For more information, see \"How to enable RFID\" in the documentation.</SkyBlue>");
                        Log.Write(errorMsg, ofe, Log.LogType.ERROR);
                    }
                    else
                    {
                        errorMsg = LR.Get("The RFID reader could not be initialized. For more information, see errors.log.");
                        Log.Write(LR.Get("Failed to initialize the RFID reader"), ofe, Log.LogType.ERROR);
                    }
                    Baloon.ShowErrorAnyway(errorMsg);
                    Shutdown();
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Failed to initialize the RFID reader"), ex, Log.LogType.ERROR);
                    Baloon.ShowErrorAnyway(LR.Get("The RFID reader could not be initialized. For more information, see errors.log."));
                    Shutdown();
                }

                // Sits outside the inner try, so it runs even after a failed connect; a failure
                // here reaches the outer handler, which shuts everything down.
                trigger_device = new TriggerDevice((TriggerID)AllTriggers, null);
                trigger = new Trigger(trigger_device);
                trigger.Stage2Notify += new global::Symbol.ResourceCoordination.Trigger.TriggerEventHandler(trigger_Stage2Notify);

                // When LoadBannedTags returns false, the interactive search runs now and holds
                // initialization until it ends.
                if (needBanTags && reader != null)
                {
                    if (!LoadBannedTags())
                    {
                        FindAndBanInternalTag();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("2 - The RFID reader could not be initialized."), ex, Log.LogType.ERROR);
                Baloon.ShowErrorAnyway(LR.Get("The RFID reader could not be initialized. For more information, see errors. log."));
                Shutdown();
            }
        }

        /// <summary>
        /// initialized is set before the work, so re-entrant calls return early and State reports
        /// Disconnected meanwhile. Control.Invoke runs InitializeThread synchronously on the main
        /// form's UI thread, so TurnOn returns only after the connection attempt and any built-in
        /// tag search have finished.
        /// </summary>
        private void Initialize()
        {
            if (initialized)
                return;

            initialized = true;
            OnStateChanged();

            MainApp.MainForm.Invoke(new System.Threading.ThreadStart(InitializeThread));
        }

        /// <summary>
        /// Interactive capture of the built-in tag. After two prompts it opens a splash form, hooks
        /// a global Escape handler, turns the reader on and loads a TID-only read command, then
        /// pumps UI messages every 100 ms until findingInternalTag clears. Escape clears it without
        /// saving, so the search runs again on the next start if LoadBannedTags still returns
        /// false. Otherwise ProcessInternalTag clears it after storing a TID. The finally block
        /// unhooks the handler, turns the reader off and closes the splash form even if something
        /// throws.
        /// </summary>
        void FindAndBanInternalTag()
        {
            MessageBox.Show(LR.Get("ATTENTION!  The Motorola MC319Z contains a built-in tag that is read whenever you work with RFID.")
                + LR.Get("To ensure that this tag doesn't interfere with your work, go through the procedure for identifying the built-in tag."));

            MessageBox.Show(LR.Get("Please take the Motorola MC319Z to a place where no other RFID tags are guaranteed to be present."));

            findingInternalTag = true;
            KeyEventHandler handler = (sender, e) =>
            {
                if (e.KeyCode == Keys.Escape || e.KeyCode == FormOptions.EscapeKey)
                {
                    MessageBox.Show(LR.Get("THE PROCEDURE IS ABORTED!  The next time you run the program, the search for the built-in label will be repeated."));
                    e.Handled = true;
                    findingInternalTag = false;
                }
            };
            try
            {
                FormStack.Show(typeof(FindInternalTagSplashForm));
                FormControl.GlobalKeyDown += handler;
                this.TurnOn(FormStack.Current);
                RfidReadCommand command = new RfidReadCommand();
                // Only the TID bank is requested, because ProcessInternalTag looks for TID data
                // and saves it.
                command.ReadParams.Add(new RfidCommandReadParam(KnownRfidFields.TID));
                ReadTags(command);
                while (findingInternalTag)
                {
                    // DoEvents keeps the splash form and the key handler responsive while this
                    // loop holds the UI thread.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
            }
            finally
            {
                FormControl.GlobalKeyDown -= handler;
                this.TurnOff();
                var splashForm = FormStack.Current as FindInternalTagSplashForm;
                if (splashForm != null)
                    splashForm.Close();
            }
        }

        /// <summary>
        /// The access-stop event calls ProcessWriteResult here and returns, so myUpdateStatus does
        /// not call it a second time. The procWitingCnt guard in ProcessWriteResult keeps
        /// overlapping calls from being counted twice.
        /// </summary>
        void Events_StatusNotify(object sender, StatusEventArgs e)
        {
            if (e.StatusEventData.StatusEventType == STATUS_EVENT_TYPE.ACCESS_STOP_EVENT)
            {
                if (readerIsWritingTags)
                {
                    ProcessWriteResult();
                    return;
                }
                else if (findingInternalTag)
                {
                    // Outside writing, an access stop during the search hands the buffer to
                    // ProcessInternalTag and then still falls through to myUpdateStatus.
                    ProcessInternalTag();
                }
            }
            
            myUpdateStatus(e.StatusEventData);
        }

        /// <summary>
        /// Channel-available and operation-end-summary events purge the reader's tag buffer so
        /// stale tags don't reach the next GetReadTags; other events do nothing here.
        /// </summary>
        void myUpdateStatus(global::Symbol.RFID3.Events.StatusEventData eventData)
        {
            if (reader == null)
                return;

            switch (eventData.StatusEventType)
            {
                case STATUS_EVENT_TYPE.ACCESS_STOP_EVENT:
                    if(readerIsWritingTags)
                        ProcessWriteResult();
                    break;
                case STATUS_EVENT_TYPE.CHANNEL_AVAILABLE_EVENT:
                    reader.Actions.PurgeTags();
                    break;
 
                case STATUS_EVENT_TYPE.OPERATION_END_SUMMARY_EVENT:
                    reader.Actions.PurgeTags();
                    break;
                default:
                    break;
            }
        }

        #region Сканирование
        /// <summary>
        /// Loads a read command without starting it. The existing sequence, prefilters and buffered
        /// tags are cleared, the command becomes an access sequence plus prefilters, and
        /// singulation uses the command's session without state-aware selection. Reading begins on
        /// a trigger pull or a StartReading call, and IsTagInFilter later checks results against
        /// currentReadCommand.
        /// </summary>
        public override void ReadTags(RfidReadCommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            LoadBannedTags();
            reader.Actions.TagAccess.OperationSequence.DeleteAll();
            reader.Actions.PreFilters.DeleteAll();
            reader.Actions.PurgeTags();
            command.DataBind();
            LLRP.Command mycommand = new LLRP.Command(command);
            FillOperationSequenceAndFilters(mycommand, command.Session);
            SetSingulationControl(command.Session, false);
            currentReadCommand = command;
            readerIsWritingTags = false;
            rfidReaderState = RfidReaderState.On;
        }

        /// <summary>
        /// Same preparation as ReadTags, but always in session 0 with state-aware singulation, and
        /// a command with no write parameters is rejected. With immediately false the write waits
        /// for a trigger pull; otherwise StartWriting runs now, and it acts only if the state is
        /// On.
        /// </summary>
        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            if (command.WriteParams.Count == 0)
                throw new ArgumentException(LR.Get("Banks are not set for recording."));
            lock (_writeStateLock)
            {
                LoadBannedTags();
                reader.Actions.TagAccess.OperationSequence.DeleteAll();
                reader.Actions.PreFilters.DeleteAll();
                reader.Actions.PurgeTags();
                command.DataBind();
                LLRP.Command mycommand = new LLRP.Command(command);
                FillOperationSequenceAndFilters(mycommand, InventorySession.Session0);
                SetSingulationControl(InventorySession.Session0, true);
                currentWriteCommand = command;
                readerIsWritingTags = true;
                rfidReaderState = RfidReaderState.On;
            }
            if (immediately)
                StartWriting();
        }

        /// <summary>
        /// Builds the reader's operation sequence in order: one read per requested bank, one write
        /// per non-empty data block, then at most one combined lock. Each prefilter with a positive
        /// bit length is added as an inventory filter when the command only reads, and as a
        /// selection filter otherwise.
        /// </summary>
        private void FillOperationSequenceAndFilters(LLRP.Command command, InventorySession invSession)
        {
            foreach (AccessRead ar in command.Reads)
            {
                if (ar.BankId == RfidBankId.None)
                    continue; //no bank
                if (ar.BankId == RfidBankId.EPC && ar.OffsetInWords == 2 && ar.LengthInWords == 0)
                    continue; //useless operation
                var read = GetReadAccessParams(command, ar);
                reader.Actions.TagAccess.OperationSequence.Add(read);
            }
            foreach (AccessWrite aw in command.Writes)
            {
                if (aw.Data == null || aw.Data.Length == 0)
                    continue;
                var write = GetWriteAccessParams(command, aw);
                reader.Actions.TagAccess.OperationSequence.Add(write);
            }

           {
                var lockOp = GetLockParams(command);
                if (lockOp != null)
                    reader.Actions.TagAccess.OperationSequence.Add(lockOp);
            }

            foreach (PreFilter pf in command.Prefilters)
            {
                if (pf.LengthInBits <= 0)
                    continue;
                global::Symbol.RFID3.PreFilters.PreFilter filter = null;
                if (NeedInventoryFilter(command))
                {
                    filter = GetInventoryPreFilter(command, pf, invSession);
                }
                else
                {
                    // first is true only for the filter added to an empty list, so that filter
                    // gets SELECT_NOT_UNSELECT and later ones get SELECT.
                    filter = GetSelectionPreFilter(command, pf, reader.Actions.PreFilters.Length == 0);
                }
                reader.Actions.PreFilters.Add(filter);
            }
        }

        /// <summary>
        /// Inventory-style filters are used only for read-only commands; any write switches to
        /// selection filters.
        /// </summary>
        private bool NeedInventoryFilter(LLRP.Command command)
        {
            return command.Reads.Count > 0 && command.Writes.Count == 0;
        }

        /// <summary>
        /// Converts words to the reader's byte units, e.g. OffsetInWords 2 and LengthInWords 6
        /// become ByteOffset 4 and ByteCount 12. The command's access password applies to every
        /// read.
        /// </summary>
        private Operation GetReadAccessParams(LLRP.Command command, AccessRead ap)
        {
            global::Symbol.RFID3.TagAccess.Sequence.Operation op = new global::Symbol.RFID3.TagAccess.Sequence.Operation();
            op.AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;

            op.ReadAccessParams.MemoryBank = Convertion.MemoryBank(ap.BankId);
            op.ReadAccessParams.ByteOffset = (uint)(ap.OffsetInWords * 2);
            op.ReadAccessParams.ByteCount = (uint)(ap.LengthInWords * 2);
            op.ReadAccessParams.AccessPassword = command.AccessPassword;
            return op;
        }

        /// <summary>
        /// For an EPC write starting at word 0, the first two data bytes are dropped and the offset
        /// moves to byte 2, so word 0 of the EPC bank is not written; e.g. 16 bytes from word 0
        /// become 14 bytes at byte 2. Other writes go to OffsetInWords × 2. Data passes through
        /// BitStream.RotateBytes, and WriteDataLength follows the rotated array. A requested lock
        /// is also recorded in this operation's LockAccessParams for the written bank.
        /// </summary>
        private Operation GetWriteAccessParams(LLRP.Command command, AccessWrite ap)
        {
            global::Symbol.RFID3.TagAccess.Sequence.Operation op = new global::Symbol.RFID3.TagAccess.Sequence.Operation();
            op.AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
            op.WriteAccessParams.AccessPassword = command.AccessPassword;
            op.WriteAccessParams.MemoryBank = Convertion.MemoryBank(ap.BankId);

            if (ap.BankId == RfidBankId.EPC && ap.OffsetInWords == 0)
            {
                op.WriteAccessParams.ByteOffset = (uint)(ap.OffsetInWords * 2 + 2);
                byte[] newdata = new byte[ap.Data.Length - 2];
                Array.Copy(ap.Data, 2, newdata, 0, newdata.Length);
                op.WriteAccessParams.WriteData = BitStream.RotateBytes(newdata);
            }
            else
            {
                op.WriteAccessParams.ByteOffset = (uint)(ap.OffsetInWords * 2);
                op.WriteAccessParams.WriteData = BitStream.RotateBytes(ap.Data);
            }
            op.WriteAccessParams.WriteDataLength = (uint)op.WriteAccessParams.WriteData.Length;
            LOCK_PRIVILEGE lockPrivil = LOCK_PRIVILEGE.NONE;
            switch (ap.Lock)
            {
                case MelleVia.LockPayload.Blocked: lockPrivil = LOCK_PRIVILEGE.READ_WRITE; break;
                case MelleVia.LockPayload.WriteBlocked: lockPrivil = LOCK_PRIVILEGE.READ_WRITE; break;
                case MelleVia.LockPayload.Permanent: lockPrivil = LOCK_PRIVILEGE.PERMA_LOCK; break;
                default: break;
            }
            if (lockPrivil != LOCK_PRIVILEGE.NONE)
            {
                if (ap.BankId == RfidBankId.EPC)
                    op.LockAccessParams.LockPrivilege[(int)(op.LockAccessParams.EPCMemory)] = lockPrivil;
                else if (ap.BankId == RfidBankId.TID)
                    op.LockAccessParams.LockPrivilege[(int)(op.LockAccessParams.TIDMemory)] = lockPrivil;
                else if (ap.BankId == RfidBankId.User)
                    op.LockAccessParams.LockPrivilege[(int)(op.LockAccessParams.UserMemory)] = lockPrivil;
            }

            return op;
        }

        /// <summary>
        /// Merges the lock requests of all writes that carry data into one lock operation, setting
        /// the privilege slot of the EPC, TID or User bank. It returns null when no write asks for
        /// a lock, so no lock is added. If two writes target the same bank, the later one's
        /// privilege wins.
        /// </summary>
        private Operation GetLockParams(LLRP.Command command)
        {
            global::Symbol.RFID3.TagAccess.Sequence.Operation op = null;
            foreach (AccessWrite ap in command.Writes)
                if (ap.Data != null && ap.Data.Length > 0 
                    && ap.Lock != MelleVia.LockPayload.None)
                {
                    if (op == null)
                    {
                        op = new global::Symbol.RFID3.TagAccess.Sequence.Operation();
                        op.AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK;
                    }
                    LOCK_PRIVILEGE lockPrivil = LOCK_PRIVILEGE.NONE;
                    switch (ap.Lock)
                    {
                        case MelleVia.LockPayload.Blocked: lockPrivil = LOCK_PRIVILEGE.READ_WRITE; break;
                        case MelleVia.LockPayload.WriteBlocked: lockPrivil = LOCK_PRIVILEGE.WRITE; break;
                        case MelleVia.LockPayload.Permanent: lockPrivil = LOCK_PRIVILEGE.PERMA_LOCK; break;
                        default: break;
                    }
                    if (lockPrivil != LOCK_PRIVILEGE.NONE)
                    {
                        if (ap.BankId == RfidBankId.EPC)
                            op.LockAccessParams.LockPrivilege[(int)(op.LockAccessParams.EPCMemory)] = lockPrivil;
                        else if (ap.BankId == RfidBankId.TID)
                            op.LockAccessParams.LockPrivilege[(int)(op.LockAccessParams.TIDMemory)] = lockPrivil;
                        else if (ap.BankId == RfidBankId.User)
                            op.LockAccessParams.LockPrivilege[(int)(op.LockAccessParams.UserMemory)] = lockPrivil;
                    }
                }
            return op;
        }

        /// <summary>
        /// Prefilter patterns for the EPC bank go through BitStream.RotateBytes, the same transform
        /// applied to written data; other banks are matched as given.
        /// </summary>
        private byte[] GetEncodingBankData(RfidBankId bankId, byte[] data)
        {
            if (bankId == RfidBankId.EPC)
                return BitStream.RotateBytes(data);
            return data;
        }

        /// <summary>
        /// Maps each session to the target one step lower: Session0 to SL, Session1 to S0, and so
        /// on; any other value targets all.
        /// </summary>
        private TARGET GetSessionInventoryAwareTarget(InventorySession session)
        {
            switch (session)
            {
                case InventorySession.Session0: return TARGET.TARGET_SL;
                case InventorySession.Session1: return TARGET.TARGET_S0;
                case InventorySession.Session2: return TARGET.TARGET_S1;
                case InventorySession.Session3: return TARGET.TARGET_S2;
                default:
                    return TARGET.TARGET_ALL;
            }
        }

        /// <summary>
        /// Each inventory filter selects tags matching the pattern at the given bit offset and
        /// length and unselects the rest.
        /// </summary>
        private global::Symbol.RFID3.PreFilters.PreFilter GetInventoryPreFilter(LLRP.Command command, PreFilter pf, InventorySession invSession)
        {
            global::Symbol.RFID3.PreFilters.PreFilter filter = new global::Symbol.RFID3.PreFilters.PreFilter();
            filter.MemoryBank = Convertion.MemoryBank(pf.BankId);
            filter.BitOffset = (uint)(pf.OffsetInBits);
            filter.TagPattern = GetEncodingBankData(pf.BankId, pf.Data);
            filter.TagPatternBitCount = (uint)pf.LengthInBits;
            filter.FilterAction = FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE;
            filter.TruncateAction = TRUNCATE_ACTION.TRUNCATE_DISABLE;
            filter.StateUnawareAction.Action = STATE_UNAWARE_ACTION.SELECT_NOT_UNSELECT;
            return filter;
        }

        /// <summary>
        /// Only the first filter both selects matches and unselects the others; later filters only
        /// select, so tags matching any later filter join the first filter's selection.
        /// </summary>
        private global::Symbol.RFID3.PreFilters.PreFilter GetSelectionPreFilter(LLRP.Command command, PreFilter pf, bool first)
        {
            global::Symbol.RFID3.PreFilters.PreFilter filter = new global::Symbol.RFID3.PreFilters.PreFilter();
            filter.MemoryBank = Convertion.MemoryBank(pf.BankId);
            filter.BitOffset = (uint)(pf.OffsetInBits);
            filter.TagPattern = GetEncodingBankData(pf.BankId, pf.Data);
            filter.TagPatternBitCount = (uint)pf.LengthInBits;
            filter.FilterAction = FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE;
            filter.TruncateAction = TRUNCATE_ACTION.TRUNCATE_DISABLE;
            filter.StateUnawareAction.Action = first ? STATE_UNAWARE_ACTION.SELECT_NOT_UNSELECT : STATE_UNAWARE_ACTION.SELECT;
            return filter;
        }

        /// <summary>
        /// Applies to every available antenna: the session (an unknown value leaves the antenna's
        /// session unchanged), an expected population of 100 and zero transit time. State-aware
        /// mode, used for writing, singulates tags in inventory state A whatever their SL flag;
        /// reading turns the state-aware action off. Returns early when no antennas are listed.
        /// </summary>
        private void SetSingulationControl(InventorySession session, bool usingAwareSelection)
        {
            AntennaProperties antenna;
            SingulationControl singulControl;
            if (reader.Config.Antennas.AvailableAntennas.Length == 0)
                return;
            foreach (ushort port in reader.Config.Antennas.AvailableAntennas)
            {
                antenna = reader.Config.Antennas[port];
                singulControl = antenna.GetSingulationControl();
                switch (session)
                {
                    case InventorySession.Session0: singulControl.Session = SESSION.SESSION_S0; break;
                    case InventorySession.Session1: singulControl.Session = SESSION.SESSION_S1; break;
                    case InventorySession.Session2: singulControl.Session = SESSION.SESSION_S2; break;
                    case InventorySession.Session3: singulControl.Session = SESSION.SESSION_S3; break;
                    default:
                        break;
                }
                singulControl.TagPopulation = 100;
                singulControl.TagTransitTime = 0;
                if (usingAwareSelection)
                {
                    singulControl.Action.PerformStateAwareSingulationAction = true;
                    singulControl.Action.InventoryState = INVENTORY_STATE.INVENTORY_STATE_A;
                    singulControl.Action.SLFlag = SL_FLAG.SL_ALL;
                }
                else
                {
                    singulControl.Action.PerformStateAwareSingulationAction = false;
                }
                antenna.SetSingulationControl(singulControl);
            }
        }

        /// <summary>
        /// Re-entry counter for ProcessWriteResult, which both the write poll timer and the
        /// access-stop event call.
        /// </summary>
        private int procWitingCnt = 0;
        /// <summary>
        /// Reads the success and failure counts of the last access run. Any success stops writing
        /// without its own state event, raises OnSuccessfulWrite with no tags and then announces
        /// the state. Failures only count attempts: after four polls with failures writeTries is 4
        /// and writing goes on, and the fifth stops writing and raises OnFailedWrite. With neither
        /// count nothing changes, and the next poll checks again.
        /// </summary>
        private void ProcessWriteResult()
        {
            if (procWitingCnt > 0)
                return;
            try
            {
                System.Threading.Interlocked.Increment(ref procWitingCnt);
                uint successfulWrites = 0;
                uint failedWrites = 0;
                reader.Actions.TagAccess.GetLastAccessResult(ref successfulWrites, ref failedWrites);
                if (successfulWrites > 0)
                {
                    StopWriting(false);
                    OnSuccessfulWrite(currentWriteCommand, new RfidTag[]{});
                    OnStateChanged();
                }
                else if (failedWrites > 0)
                {
                    writeTries++;
                    if (writeTries >= 5)
                    {
                        StopWriting(false);
                        OnFailedWrite(currentWriteCommand, null, new RfidTag[] { });
                        OnStateChanged();
                    }
                }
            }
            finally
            {
                System.Threading.Interlocked.Decrement(ref procWitingCnt);
            }
        }

        #endregion Сканирование

        #region Запись

        /// <summary>
        /// Routes trigger edges by mode, which is read under the write lock. Writing and Automatic
        /// reading both run while the trigger is held. Manual reading toggles: a pull in state On
        /// starts reading and sets startingInProcess, the following release only clears that flag,
        /// a second pull is ignored because the state is ReadStarted, and the second release stops.
        /// </summary>
        private void ProcessStartStopByTrigger(bool start)
        {
            if (!turnedOn)
            {
                return;
            }
            bool rw = false;
            lock (_writeStateLock)
            {
                rw = readerIsWritingTags;
            }
            if (rw) // writing
            {
                if (start)
                    StartWriting();
                else
                    StopWriting();
            }
            else // reading
            {
                switch (TriggerMode)
                {
                    case RfidTriggerMode.Automatic:
                        if (start)
                            StartReading();
                        else
                            StopReading();
                        break;
                    case RfidTriggerMode.Manual:
                        if (start)
                        {
                            if (rfidReaderState == RfidReaderState.On)
                                StartReading();
                        }
                        else
                        {
                            if (startingInProcess)
                            {
                                startingInProcess = false;
                                break;
                            }
                            StopReading();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Runs a start action. On OperationFailureException it stops any inventory and sequence
        /// still running and tries once more; a second failure propagates to the caller, which logs
        /// it.
        /// </summary>
        private void TryStartOperationSafe(System.Threading.ThreadStart th)
        {
            try
            {
                th();
            }
            catch (OperationFailureException ofex)
            {
                Log.Write(LR.Get("The operation on the RFID reader required a forced stop of the operation being performed."));
                StopPrevOperationsSafe();
                th(); // secondary try
            }
        }

        /// <summary>
        /// Each stop is attempted on its own and its errors are ignored, since either operation may
        /// not be running.
        /// </summary>
        private void StopPrevOperationsSafe()
        {
            try
            {
                reader.Actions.Inventory.Stop();
            }
            catch{}
            try
            {
                reader.Actions.TagAccess.OperationSequence.StopSequence();
            }
            catch { }
        }        

        /// <summary>
        /// Shared poll timer: StartReading and StartWriting each store their timer here, and both
        /// stop methods dispose it.
        /// </summary>
        System.Threading.Timer readTimer;
        /// <summary>
        /// Re-entry counter so overlapping timer callbacks don't drain the tag buffer at the same
        /// time.
        /// </summary>
        int procReadCnt = 0;

        #region чтение

        /// <summary>
        /// Starts only in state On while Enabled. It clears sessionTags so duplicate suppression
        /// restarts, performs the loaded access sequence or, if none is loaded, a plain inventory,
        /// and polls the buffer every 300 ms after a 300 ms delay, except during the built-in tag
        /// search. Errors are logged and leave the state unchanged.
        /// </summary>
        public override void StartReading()
        {
            if (rfidReaderState == RfidReaderState.On && Enabled)
            {
                try
                {
                    startingInProcess = true;
                    sessionTags.Clear();
                    TryStartOperationSafe(() =>
                    {
                        if (reader.Actions.TagAccess.OperationSequence.Length > 0)
                            reader.Actions.TagAccess.OperationSequence.PerformSequence(null, null, null);
                        else
                            reader.Actions.Inventory.Perform();
                    });
                    if (!findingInternalTag)
                        readTimer = new System.Threading.Timer(ProcessReadingTags, null, 300, 300);
                    rfidReaderState = RfidReaderState.ReadStarted;
                    OnStateChanged();
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't enable the RFID reader to read"), ex);
                }
            }
        }

        /// <summary>
        /// The timer is stopped and disposed first, so no poll runs while the operation stops. A
        /// stop error of RFID_BATCHMODE_NOT_ENABLED is not logged, and in every case the state
        /// returns to On and is announced. The timer and startingInProcess are reset even when
        /// nothing is reading.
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
            if (rfidReaderState == RfidReaderState.ReadStarted)
            {
                try
                {
                    if (reader.Actions.TagAccess.OperationSequence.Length > 0)
                        reader.Actions.TagAccess.OperationSequence.StopSequence();
                    else
                        reader.Actions.Inventory.Stop();
                }
                catch (OperationFailureException ofe)
                {
                    if (ofe.Result != RFIDResults.RFID_BATCHMODE_NOT_ENABLED)
                        Log.Write(LR.Get("Couldn't turn off the RFID reader after reading"), ofe);
                    rfidReaderState = RfidReaderState.On;
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't turn off the RFID reader after reading"), ex);
                }
                rfidReaderState = RfidReaderState.On;
                OnStateChanged();
                sessionTags.Clear();
            }
        }

        /// <summary>
        /// Processes tags only for a connected, enabled, turned-on reader in read mode and outside
        /// the built-in tag search.
        /// </summary>
        void Events_ReadNotify(object sender, ReadEventArgs e)
        {
            if (reader.IsConnected && Enabled && turnedOn && !readerIsWritingTags && !findingInternalTag)
            {
                ProcessReadingTags();
            }
        }

        /// <summary>
        /// Handles the access-stop event during the built-in tag search. Of up to 5 buffered tags,
        /// only TID data whose manufacturer ID matches one of the two NXP values counts, and
        /// entries that fail to decode are ignored. Two differing TIDs abort with a message and no
        /// TID gives a hint; both leave findingInternalTag true so the user can retry. One distinct
        /// TID is saved, and a successful save ends the search loop.
        /// </summary>
        void ProcessInternalTag()
        {
            TagData[] td = reader.Actions.GetReadTags(5);
            reader.Actions.PurgeTags();
            RfidTag.TID_BANK tidBank = null;
            if (td != null)
                foreach (TagData tag in td)
                {
                    if (tag.MemoryBank != MEMORY_BANK.MEMORY_BANK_TID)
                        continue;
                    try
                    {
                        var tid = RfidTag.TID_BANK.Decode(tag.MemoryBankData);
                        if (tid.MDID != RfidChipManufacturers.NXP_Semiconductors.MDIDnoXTID
                                && tid.MDID != RfidChipManufacturers.NXP_Semiconductors.MDIDwithXTID)
                            continue;
                        if (tidBank == null)
                            tidBank = tid;
                        else if (tidBank.BinaryString != tid.BinaryString)
                        {
                            MessageBox.Show(LR.Get("UNSUCCESSFUL! More than 1 placemark was read.  Please move to a place where there are no unnecessary labels."));
                            return;
                        }
                    }
                    catch { }
                }
            if (tidBank == null)
            {
                MessageBox.Show(LR.Get("No placemarks were read!  Please hold the reading trigger a little longer."));
                return;
            }
            if (SaveBannedTags(tidBank.EncodeToString()))
            {
                MessageBox.Show(LR.Get("SUCCESSFUL!  The internal label is stored and won't interfere with your work."));
                findingInternalTag = false;
            }
        }

        /// <summary>
        /// Read poll timer callback, called on a thread-pool thread; skipped during the built-in
        /// tag search.
        /// </summary>
        void ProcessReadingTags(object state)
        {
            if (findingInternalTag)
                return;
            ProcessReadingTags();
        }

        /// <summary>
        /// Drains up to 1000 buffered tags and purges the buffer. Entries are walked from last to
        /// first, keeping successful read results (or op code 255) and only the first occurrence of
        /// each tag ID in that walk, which is the latest one reported. Banned EPCs and TIDs are
        /// dropped, new tags are built and decoded, and those failing IsTagInFilter are removed
        /// before a single OnSuccessfulRead call. Exceptions are logged, not thrown.
        /// </summary>
        void ProcessReadingTags()
        {
            if (procReadCnt > 0 || reader == null)
                return;
            System.Threading.Interlocked.Increment(ref procReadCnt);
            try
            {
                TagData[] tds = reader.Actions.GetReadTags(1000);
                reader.Actions.PurgeTags();
                if (tds == null || tds.Length == 0)
                    return;
                List<RfidTag> readList = new List<RfidTag>();
                DateTime now = DateTime.Now;
                List<string> tagsInBatch = new List<string>(tds.Length / 2);
                for (int i = tds.Length - 1; i >= 0; i--)
                {
                    TagData td = tds[i];
                    System.Diagnostics.Debug.WriteLine(td.TagID);
                    if (td.OpStatus != ACCESS_OPERATION_STATUS.ACCESS_SUCCESS)
                        continue; // error tag
                    if (td.OpCode != ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ && (int)td.OpCode != 255)  //255 is a sign that operation sequence probably doesn't consist of only read operations
                        continue; // not decoded
                    if (tagsInBatch.Contains(td.TagID))
                        continue; // already in list
                    if (!AllowRepeating)
                    {
                        // With AllowRepeating false, a tag already in sessionTags or TagsForFilter
                        // is not reported again; only its last-seen time, RSSI and seen count are
                        // updated.
                        var oldTag = FindInList(td.TagID, sessionTags);
                        if (oldTag == null && TagsForFilter != null)
                            oldTag = FindInList(td.TagID, TagsForFilter);
                        if (oldTag != null)
                        {
                            oldTag.LastTimeSeen = td.SeenTime.UTCTime.LastSeenTimeStamp.ToLocalTime();
                            // The RSSI is shifted by 110 and clamped to 0..100, e.g. a reading of
                            // -60 gives 50 and -120 gives 0.
                            oldTag.PeakRSSI = 110 + td.PeakRSSI;
                            if (oldTag.PeakRSSI > 100)
                                oldTag.PeakRSSI = 100;
                            else if (oldTag.PeakRSSI < 0)
                                oldTag.PeakRSSI = 0;
                            oldTag.SeenCount++;
                            continue;
                        }
                    }

                    // Убираем собственную метку
                    if (BannedEpcs.Contains(td.TagID))
                        continue;
                    // Only TID-bank entries are checked against the banned TIDs, using the raw
                    // bank data string.
                    if (td.MemoryBank == MEMORY_BANK.MEMORY_BANK_TID && BannedTids.Contains(td.MemoryBankData))
                        continue;

                    bool newTag = false;
                    RfidTag rfidTag = currentTag;
                    newTag = true;
                    rfidTag = new RfidTagExpandable(this, td.AntennaID, 0, td.TagID, td.PC);
                    accessSequence_Index = 0;

                    rfidTag.FirstTimeSeen = td.SeenTime.UTCTime.FirstSeenTimeStamp.ToLocalTime();
                    rfidTag.LastTimeSeen = td.SeenTime.UTCTime.LastSeenTimeStamp.ToLocalTime();
                    rfidTag.PeakRSSI = (int)td.PeakRSSI;
                    rfidTag.SeenCount = (int)td.TagSeenCount;

                    RfidBankId bankId = RfidBankId.None;
                    // The reserved bank maps to Password; any other bank leaves None.
                    if (td.MemoryBank == global::Symbol.RFID3.MEMORY_BANK.MEMORY_BANK_RESERVED)
                        bankId = RfidBankId.Password;
                    else if (td.MemoryBank == global::Symbol.RFID3.MEMORY_BANK.MEMORY_BANK_TID)
                        bankId = RfidBankId.TID;
                    else if (td.MemoryBank == global::Symbol.RFID3.MEMORY_BANK.MEMORY_BANK_USER)
                        bankId = RfidBankId.User;
                    else if (td.MemoryBank == global::Symbol.RFID3.MEMORY_BANK.MEMORY_BANK_EPC)
                        bankId = RfidBankId.EPC;
                    
                    // Decodes whenever the bank is Password, TID or User, and for EPC or unmapped
                    // banks only when data is present.
                    if ((bankId != RfidBankId.None && bankId != RfidBankId.EPC) || !String.IsNullOrEmpty(td.MemoryBankData))
                        rfidTag.Decode(new RfidBankData(bankId, td.MemoryBankData));
                    if (newTag)
                    {
                        readList.Add(rfidTag);
                        tagsInBatch.Add(rfidTag.TagId);
                        if (!AllowRepeating)
                            sessionTags.Add(rfidTag);
                    }
                    currentTag = rfidTag;
                    accessSequence_Index++;
                }

                // Removing at i and stepping back keeps the index on the next element.
                for (int i = 0; i < readList.Count; i++)
                {
                    RfidTag tag = readList[i];
                    if (!IsTagInFilter(tag, currentReadCommand))
                    {
                        readList.RemoveAt(i);
                        i--;
                        continue;
                    }
                }
                if (readList.Count > 0)
                {
                    OnSuccessfulRead(currentReadCommand, readList.ToArray());
                }
            }
            catch (System.Exception ex2)
            {
                Log.Write("ProcessReadingTags exception.", ex2);
            }
            finally
            {
                System.Threading.Interlocked.Decrement(ref procReadCnt);
            }
        }
        /// <summary>
        /// Linear search by tag ID; returns null when the tag is absent, and also if reading the
        /// list throws.
        /// </summary>
        RfidTag FindInList(string tagid, IList<RfidTag> tags)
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
        #endregion чтение

        #region запись
        /// <summary>
        /// Starts only from state On while Enabled, resetting writeTries for a fresh count. The 300
        /// ms write poll timer starts before the sequence is performed, except during the built-in
        /// tag search. Success sets WriteStarted and announces it, and a failure after the retry is
        /// logged.
        /// </summary>
        private void StartWriting()
        {
            if (rfidReaderState != RfidReaderState.On)
                return;
            if (!Enabled)
                return;
            if (rfidReaderState == RfidReaderState.WriteStarted)
                return;
            if (rfidReaderState == RfidReaderState.On)
                writeTries = 0;
            
            if (!findingInternalTag)
                readTimer = new System.Threading.Timer(ProcessWritingTags, null, 300, 300);
            
            try
            {
                TryStartOperationSafe(() =>
                {
                    reader.Actions.TagAccess.OperationSequence.PerformSequence(null, null, null);
                });
                rfidReaderState = RfidReaderState.WriteStarted;
                OnStateChanged();
            }
            catch (Exception e)
            {
                Log.Write(LR.Get("Couldn't enable the RFID reader for recording"), e);
            }
        }

        private void StopWriting()
        {
            StopWriting(true);
        }

        /// <summary>
        /// Acts only in WriteStarted: it stops the poll timer and the running operation, then
        /// returns to On. With sendMsg false no state event is raised, so ProcessWriteResult can
        /// raise the write result first and announce the state after it.
        /// </summary>
        private void StopWriting(bool sendMsg)
        {
            if (rfidReaderState == RfidReaderState.WriteStarted)
            {
                if (readTimer != null)
                {
                    readTimer.Change(-1, -1);
                    readTimer.Dispose();
                    readTimer = null;
                }
                
                try
                {
                    if (reader.Actions.TagAccess.OperationSequence.Length > 0)
                        reader.Actions.TagAccess.OperationSequence.StopSequence();
                    else
                        reader.Actions.Inventory.Stop();
                }
                catch (OperationFailureException ofe)
                {
                    if (ofe.Result != RFIDResults.RFID_BATCHMODE_NOT_ENABLED)
                        Log.Write(LR.Get("Couldn't disable the RFID reader from recording"), ofe);
                    rfidReaderState = RfidReaderState.On;
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't disable the RFID reader from recording"), ex);
                }
                rfidReaderState = RfidReaderState.On;
                if (sendMsg)
                {
                    OnStateChanged();
                }

            }
        }

        /// <summary>
        /// Write poll timer callback; skipped during the built-in tag search.
        /// </summary>
        void ProcessWritingTags(object state)
        {
            if (findingInternalTag)
                return;
            ProcessWriteResult();
        }

        #endregion запись
        #endregion Чтение и запись

        private void AsyncCall(System.Threading.ThreadStart d)
        {
            FormStack.BeginInvoke(d);
        }

        /// <summary>
        /// Releases the trigger and the reader, ignoring errors from each step, then clears them
        /// and initialized so State reports Off and TurnOn can initialize again. Called by failed
        /// initialization and by Dispose.
        /// </summary>
        private void Shutdown()
        {
            if (trigger != null)
            {
                try { trigger.Dispose(); }
                catch { }
            }
            if (reader != null)
            {
                if (reader.IsConnected)
                {
                    try { reader.Disconnect(); }
                    catch { }
                }
                try { reader.Dispose(); }
                catch { }
            }
            reader = null;
            trigger = null;
            initialized = false;

            OnStateChanged();
        }

        /// <summary>
        /// Cached power in percent; -1 means unknown, so the getter reads it from the antennas.
        /// </summary>
        int txPower = -1;
        /// <summary>
        /// Power is a percentage of the reader's transmit power table index. With L table entries,
        /// maxPower is L - 1 and one percent is maxPower / 100. The getter converts the first
        /// antenna's index, e.g. L = 201 gives 2.0 per percent and index 150 reads as 75. Any error
        /// is logged and gives 0.
        /// </summary>
        public override uint TxPower
        {
            get
            {
                try
                {
                    if (txPower >= 0)
                        return (uint)txPower;
                    if (reader == null)
                        return 0;
                    ushort maxPower = (ushort)(reader.ReaderCapabilities.TransmitPowerLevelValues.Length - 1);
                    float power100percent = maxPower/100.0f;
                    int value = 0;
                    ushort[] ports = reader.Config.Antennas.AvailableAntennas;
                    foreach (ushort port in ports)
                    {
                        var config = reader.Config.Antennas[port].GetConfig();
                        value = config.TransmitPowerIndex;
                        break;
                    }
                    uint percent = (uint)(value/power100percent);
                    if (percent > 100)
                        percent = 100;
                    txPower = (int)percent;
                    return percent;
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't get reader power"), ex, Log.LogType.ERROR);
                    return 0;
                }
            }
            // Clamps to 100, converts to an index truncated toward zero and writes it to every
            // antenna whose index differs. The cache stores the index converted back: with 100
            // entries (0.99 per percent), a value of 50 gives index 49 and a cached 49. On error
            // the cache is reset so the next get asks the reader.
            set
            {
                try
                {
                    if (reader == null)
                        return;
                    if (value > 100)
                        value = 100;
                    ushort maxPower = (ushort)(reader.ReaderCapabilities.TransmitPowerLevelValues.Length - 1);
                    float power100percent = maxPower / 100.0f;
                    float valuef = value * power100percent;
                    ushort power = (ushort)valuef;
                    if (power > maxPower)
                        power = maxPower;
                    ushort[] ports = reader.Config.Antennas.AvailableAntennas;
                    foreach (ushort port in ports)
                    {
                        var config = reader.Config.Antennas[port].GetConfig();
                        if (config.TransmitPowerIndex != power)
                        {
                            config.TransmitPowerIndex = power;
                            reader.Config.Antennas[port].SetConfig(config);
                        }
                    }
                    txPower = (int)(power/power100percent);
                    OnTxPowerChanged();
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't set the reader power =") + value, ex, Log.LogType.ERROR);
                    txPower = -1;
                }
            }
        }

        /// <summary>
        /// Base cleanup runs first, then the reader and trigger are released.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Shutdown();
        }
    }
}
