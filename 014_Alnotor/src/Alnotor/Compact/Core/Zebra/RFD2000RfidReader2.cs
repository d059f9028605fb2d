/*
 * Connects an Android handheld RFID reader through the RFID API3 library and implements the
 * application's RfidReader contract for reading and writing tags. Initialize connects to the
 * reader and subscribes to status events. ReadTags or WriteTagsInt then clears the reader's access
 * sequence and prefilters, rebuilds them from an LLRP command, and sets singulation on every
 * antenna. StartReading or StartWriting begins the operation, either directly or on a trigger
 * press, and a 300 ms timer then polls the reader. Read polls collect buffered tags, deduplicate
 * and filter them, and raise OnSuccessfulRead; write polls check the last access result counts.
 * All of this runs through rfidReaderState and the turnedOn, initialized and readerIsWritingTags
 * flags, and Shutdown releases the reader.
 */
using ausnt = Com.Zebra.Rfid.Api3;
using uaunts = Com.Zebra.Rfid.Api3.Antennas;
using uaPreFilters = Com.Zebra.Rfid.Api3.PreFilters;
using uaTagAccess = Com.Zebra.Rfid.Api3.TagAccess;

using ausno = Com.Zebra.Rfid.Api3.Antennas.Config;
using uaPreFilter = Com.Zebra.Rfid.Api3.PreFilters.PreFilter;
using uaOperation = Com.Zebra.Rfid.Api3.TagAccess.Sequence.Operation;


using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Threading;
using Android.Content;
using MelleVia;
using MelleVia.LLRP;
using Alnotor.Warehouse.Compact;
using Alnotor.Compact.Core.Zebra.RfidAPI3;

namespace Alnotor.Compact.Core.Zebra
{
    /// <summary>
    /// The reader handle is created and connected in Initialize, so every operation on a new
    /// instance is a no-op or fails until Initialize has succeeded.
    /// </summary>
    public class RFD2000RfidReader2 : RfidReader
    {
        private static bool needBanTags = false;
        /// <summary>
        /// Static, so it is shared by all instances. While it is true, StartReading and
        /// StartWriting create no poll timer, timer callbacks return at once, and access-stop
        /// events in read mode go to myUpdateStatus instead.
        /// </summary>
        private static bool findingInternalTag = false;
        /// <summary>
        /// Static lock that spans the write setup in WriteTagsInt and the read of
        /// readerIsWritingTags in trigger handling, so a trigger press never sees a half-built
        /// write configuration.
        /// </summary>
        private static object _writeStateLock = new object();

        public RFD2000RfidReader2(Context context)
        {
            // Only stores the Android context; the reader is located and connected later, in
            // InitializeThread.
            this.context = context;
        }

        private Context context;

        public override bool AllowTagReading
        {
            get { return true; }
        }

        public override bool AllowTagWriting
        {
            get { return true; }
        }

        private Boolean initialized = false;
        private ausnt.RFIDReader reader = null;
        private Boolean turnedOn = false;

        private RfidReaderState _rfidReaderState;

        /// <summary>
        /// Setting this raises no event, so every place that changes the state calls OnStateChanged
        /// itself when listeners must be told.
        /// </summary>
        private RfidReaderState rfidReaderState {
            set { _rfidReaderState = value; }
            get { return _rfidReaderState;  }
        }

        public override RfidReaderState State
        {
            get { return _rfidReaderState; }
        }

        /// <summary>
        /// Set by ReadTags and used by every read poll for its WhereParams and as the event
        /// argument. If it is null when tags arrive, the poll throws, and ProcessReadingTags
        /// catches and logs the exception.
        /// </summary>
        RfidReadCommand currentReadCommand = null;
        RfidWriteCommand currentWriteCommand = null;
        /// <summary>
        /// Chooses between the write path and the read path for trigger and access-stop events.
        /// WriteTagsInt sets it, while ReadTags and TurnOff clear it.
        /// </summary>
        bool readerIsWritingTags = false;
        private List<String> sessionTagIds = new List<string>();

        /// <summary>
        /// Tags already reported during the current reading session, kept only when AllowRepeating
        /// is false. StartReading and StopReading both clear it, so duplicate suppression lasts one
        /// session.
        /// </summary>
        private List<RfidTag> sessionTags = new List<RfidTag>();
        

        uint curReadByteOffsetForAdditionBlock = 0;
        int accessSequence_Index = 0;

        /// <summary>
        /// Holds the last tag object built by ProcessReadingTags; a new tag is added to the results
        /// only when it differs from this reference.
        /// </summary>
        RfidTag currentTag;
        ausnt.TagAccess.WriteAccessParams writeParams;
        /// <summary>
        /// Counts the write polls that reported errors and no successes. StartWriting resets it,
        /// and reaching 5 ends the write as failed.
        /// </summary>
        byte writeTries = 0;

        RfidCommandWriteParam currentWriteField;

        /// <summary>
        /// Re-entrancy counter for ProcessWriteResult, which runs both from the timer thread and
        /// from status events; a call that finds it above zero returns at once.
        /// </summary>
        int procWitingCnt = 0;

        /// <summary>
        /// Lets multipress mode toggle reading. A press calls StartReading, which sets this to
        /// true. The following release only clears it, so reading continues. The next press finds
        /// the state already Reading and does nothing. The release after that finds the flag false
        /// and calls StopReading.
        /// </summary>
        bool startingInProcess = false;
        /// <summary>
        /// Cached transmit power as a percentage from 0 to 100, where -1 means unknown. The getter
        /// fills the cache, and a failed set resets it to -1 so the next get reads the hardware
        /// again.
        /// </summary>
        private int txPower = -1;
        /// <summary>
        /// One timer handle shared by reading and writing. Both create it with a 300 ms due time
        /// and period, and StopReading or StopWriting disposes it.
        /// </summary>
        private System.Threading.Timer readTimer;

        public override void TurnOn()
        {
            // With no connected reader, turning on has no effect, so TurnOn must follow a
            // successful Initialize.
            if (reader == null)
                return;
            if (!turnedOn)
            {
                // Only the flag changes here; trigger events are ignored until it is set.
                turnedOn = true;
            }
        }

        public override void TurnOff()
        {
            // Without a successful Initialize there is nothing to stop, and the write flag is left
            // untouched as well.
            if (!initialized || reader == null)
                return;
            if (turnedOn)
            {
                
                try
                {
                    // Only the reading states stop a hardware operation here. Errors from stopping
                    // are swallowed, so the state still drops to ReadyToWork below.
                    if (rfidReaderState == RfidReaderState.Reading || rfidReaderState == RfidReaderState.ReadingHasData)
                    {
                        // A non-empty operation sequence means PerformSequence started the run, so
                        // it is stopped with StopSequence. Otherwise a plain inventory was started
                        // and is stopped with Inventory.Stop. StartReading uses the same rule.
                        if (reader.Actions.TagAccess.OperationSequence.Length > 0)
                        {
                            reader.Actions.TagAccess.OperationSequence.StopSequence();
                        }
                        else
                            reader.Actions.Inventory.Stop();
                    }
                    
                }
                catch (Exception ex)
                {
                }
                turnedOn = false;
                rfidReaderState = RfidReaderState.ReadyToWork;
                OnStateChanged();                
            }
            // Clearing this unconditionally makes the next trigger press take the read path, even
            // when the reader was never turned on.
            readerIsWritingTags = false;
        }

        public string ErrorText { get { return ""; } }

        /// <summary>
        /// Runs synchronously on the caller's thread and takes the first reader in the available
        /// list. An empty list makes the indexer throw, the outer catch logs the error, and
        /// Shutdown leaves reader null, which is how Initialize detects the failure.
        /// </summary>
        private void InitializeThread()
        {
            try
            {
                var readers = new Com.Zebra.Rfid.Api3.Readers(context, Com.Zebra.Rfid.Api3.ENUM_TRANSPORT.ServiceSerial);
                this.reader = readers.AvailableRFIDReaderList[0].RFIDReader;
                try
                {
                    this.reader.Connect();
                    this.reader.Events.EventStatusNotify += Events_StatusNotify;
                    // Tag data is not attached to read events, because tags are fetched by polling
                    // GetReadTagsEx. Disconnect and inventory-stop events are enabled, and
                    // handheld events are disabled.
                    this.reader.Events.SetAttachTagDataWithReadEvent(false);
                    this.reader.Events.SetReaderDisconnectEvent(true);
                    this.reader.Events.SetHandheldEvent(false);
                    this.reader.Events.SetInventoryStopEvent(true);
                    rfidReaderState = RfidReaderState.ReadyToWork;
                    this.OnStateChanged();
                }
                catch (ausnt.OperationFailureException ex)
                {
                    // A communication-open error gets its own log message, to tell a connection
                    // failure apart from other initialization errors; both paths end in Shutdown.
                    if (ex.Results == ausnt.RFIDResults.RfidCommOpenError)
                        Log.Write("Не удалось подключиться к RFID считывателю.", ex);
                    else
                        Log.Write("Не удалось инициализировать RFID считыватель.", ex);
                    Shutdown();
                }
                catch (Exception ex)
                {
                    Log.Write("Не удалось инициализировать RFID считыватель.", ex);
                    Shutdown();
                }
                // Runs after either inner outcome, since the inner catches do not rethrow; only
                // the reader object taken from the list is kept.
                readers.Dispose();
            }
            catch (Exception ex)
            {
                Log.Write("2 - Не удалось инициализировать RFID считыватель. ", ex);
                Shutdown();
            }
                     
        }

        public override void Initialize()
        {
            if (initialized)
                return;
            // initialized is set only when connection succeeded, so a later call to Initialize
            // retries after a failure.
            base.Initialize();
            
            // InitializeThread reports failure only by leaving reader null, so that is the only
            // check made here.
            this.InitializeThread();
            if (this.reader == null)
                return;
            

            initialized = true;
            rfidReaderState = RfidReaderState.ReadyToWork;
            this.OnStateChanged();
        }

        /// <summary>
        /// Trigger press and release are handled only when the reader exists, is enabled, is
        /// connected and is turned on. Access-stop events evaluate the write result in write mode,
        /// or go to myUpdateStatus while findingInternalTag is set.
        /// </summary>
        void Events_StatusNotify(object sender, Com.Zebra.Rfid.Api3.EventStatusNotifyEventArgs e)
        {
            if (e.P0.StatusEventData.StatusEventType == Com.Zebra.Rfid.Api3.STATUS_EVENT_TYPE.HandheldTriggerEvent)
            {
                if (reader == null || !base.Enabled || !reader.IsConnected || !turnedOn)
                    return;

                if (e.P0.StatusEventData.HandheldTriggerEventData.HandheldEvent == Com.Zebra.Rfid.Api3.HANDHELD_TRIGGER_EVENT_TYPE.HandheldTriggerPressed)
                {
                    ProcessStartStopByTrigger(true);
                }
                else if (e.P0.StatusEventData.HandheldTriggerEventData.HandheldEvent == Com.Zebra.Rfid.Api3.HANDHELD_TRIGGER_EVENT_TYPE.HandheldTriggerReleased)
                {
                    ProcessStartStopByTrigger(false);
                }
            }
            else if (e.P0.StatusEventData.StatusEventType == Com.Zebra.Rfid.Api3.STATUS_EVENT_TYPE.AccessStopEvent)
            {
                if(readerIsWritingTags)
                {
                    var stopEventData = e.P0.StatusEventData.InventoryStopEventData;
                    // The access-stop event is a second entry point to ProcessWriteResult besides
                    // the timer, so the counter inside it prevents overlapping evaluations.
                    ProcessWriteResult();
                }
                else if (findingInternalTag)
                {
                    myUpdateStatus(e.P0.StatusEventData);
                }
            }
        }

        /// <summary>
        /// Re-checks the write result on access stop in write mode, and on either buffer-full
        /// warning or buffer-full event purges the reader's tag buffer so tag collection can
        /// continue.
        /// </summary>
        private void myUpdateStatus(Com.Zebra.Rfid.Api3.Events.StatusEventData eventData)
        {
            if (reader == null)
                return;

            if (eventData.StatusEventType == Com.Zebra.Rfid.Api3.STATUS_EVENT_TYPE.AccessStopEvent)
            {
                if (readerIsWritingTags)
                {
                    ProcessWriteResult();
                }
            }
            else
                if (eventData.StatusEventType == Com.Zebra.Rfid.Api3.STATUS_EVENT_TYPE.BufferFullWarningEvent)
                {
                    reader.Actions.PurgeTags();
                }
                else if (eventData.StatusEventType == Com.Zebra.Rfid.Api3.STATUS_EVENT_TYPE.BufferFullEvent)
                {
                    reader.Actions.PurgeTags();
                }
        }

        /// <summary>
        /// Prepares a read but does not start it; StartReading or the trigger does that. It needs a
        /// connected reader, because with reader null the first call throws.
        /// </summary>
        public override void ReadTags(RfidReadCommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            // The old sequence, prefilters and buffered tags must be cleared first.
            // FillOperationSequenceAndFilters only appends, so without this step operations from
            // earlier commands would pile up.
            reader.Actions.TagAccess.OperationSequence.DeleteAll();
            reader.Actions.PreFilters.DeleteAll();
            reader.Actions.PurgeTags();

            command.DataBind();

            MelleVia.LLRP.Command llrpCommand = new MelleVia.LLRP.Command(command);
            FillOperationSequenceAndFilters(llrpCommand, command.Session);
            // Reads use the command's own session with state-aware singulation turned off.
            SetSingulationControl(command.Session, false);

            currentReadCommand = command;
            readerIsWritingTags = false;
            // Setting ReadyToWork is what lets the next StartReading pass its state check.
            rfidReaderState = RfidReaderState.ReadyToWork;
        }

        /// <summary>
        /// Same preparation as ReadTags, but the reader work runs under _writeStateLock, the banned
        /// tag lists are reloaded, and session S0 with state-aware singulation is always used. With
        /// immediately false, the write waits for a trigger press.
        /// </summary>
        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            // An empty write list is rejected before any reader state is changed.
            if (command.WriteParams.Count == 0)
                throw new ArgumentException("Банки для записи не заданы.");

            lock (_writeStateLock)
            {
                RfidReader.LoadBannedTags();
                reader.Actions.TagAccess.OperationSequence.DeleteAll();
                reader.Actions.PreFilters.DeleteAll();
                reader.Actions.PurgeTags();

                command.DataBind();

                MelleVia.LLRP.Command llrpCommand = new MelleVia.LLRP.Command(command);
                // Writes ignore any session on the command and always use S0.
                FillOperationSequenceAndFilters(llrpCommand, InventorySession.S0);
                SetSingulationControl(InventorySession.S0, true);

                currentWriteCommand = command;
                readerIsWritingTags = true;
                rfidReaderState = RfidReaderState.ReadyToWork;
            }

            // Runs outside the lock; StartWriting has its own state check.
            if (immediately)
                StartWriting();
        }


        #region Set prefilters, accesssuquence, singulationControl
        /// <summary>
        /// Builds the reader's access sequence in a fixed order: read operations, then write
        /// operations, then at most one combined lock operation. It then adds the prefilters. Reads
        /// with an unknown bank and writes with null or empty data are left out.
        /// </summary>
        private void FillOperationSequenceAndFilters(MelleVia.LLRP.Command command, InventorySession invSession)
        {
            foreach (var ap in command.Reads)
            {
                if (ap.BankId != MelleVia.RfidBankId.Unknown)
                {
                    // An EPC-bank read starting at word 2, past the CRC and PC words, with zero
                    // length is skipped, because the EPC already arrives with every inventoried
                    // tag as its TagID.
                    if ((ap.BankId == RfidBankId.Epc) && (ap.OffsetInWords == 2) && (ap.LengthInWords == 0))
                        continue;

                    var aao = GetReadAccessParams(command, ap);
                    reader.Actions.TagAccess.OperationSequence.Add(aao);
                }
            }
            foreach (var ap in command.Writes)
            {
                if (ap.Data != null && ap.Data.Length > 0)
                {
                    var aao = GetWriteAccessParams(command, ap);
                    reader.Actions.TagAccess.OperationSequence.Add(aao);
                }
            }
            // Null when no write asks for a lock, in which case no lock operation is added.
            var sss = GetLockParams(command);
            if (sss != null)
                reader.Actions.TagAccess.OperationSequence.Add(sss);

            // True only for read-only commands. A command with writes, or with neither reads nor
            // writes, gets selection prefilters instead.
            bool SelectASRTINV = (command.Reads.Count > 0 && command.Writes.Count == 0);

            foreach (var ap in command.Prefilters)
            {
                // Prefilters with no pattern bits are dropped, because an empty mask could not
                // select anything.
                if (ap.LengthInBits <= 0)
                    continue;

                uaPreFilter aapf = null;
                if (SelectASRTINV)
                {
                    aapf = GetInventoryPreFilter(command, ap, invSession);
                }
                else
                {
                    // The first filter is decided by the reader's list still being empty, which
                    // holds after the DeleteAll in ReadTags or WriteTagsInt. With three
                    // prefilters, the first gets AsrtSlNotDsrtSl and the second and third get
                    // AsrtSl.
                    bool first = reader.Actions.PreFilters.Length() == 0;
                    aapf = GetSelectionPreFilter(command, ap, first);
                }
                reader.Actions.PreFilters.Add(aapf);
            }
        }

        /// <summary>
        /// Converts the word addressing to bytes. For example, offset 2 words and length 4 words
        /// become ByteOffset 4 and ByteCount 8. A fresh TagAccess and Sequence pair is created only
        /// to construct the Operation.
        /// </summary>
        private uaOperation GetReadAccessParams(MelleVia.LLRP.Command command, AccessRead ap)
        {
            var tagAccess = new uaTagAccess();
            uaOperation result = new uaTagAccess.Sequence.Operation(new ausnt.TagAccess.Sequence(tagAccess, tagAccess));
            result.AccessOperationCode = ausnt.ACCESS_OPERATION_CODE.AccessOperationRead;
            result.ReadAccessParams.MemoryBank = ToMemoryBank(ap.BankId);
            result.ReadAccessParams.ByteOffset = ap.OffsetInWords * 2;
            result.ReadAccessParams.ByteCount = ap.LengthInWords * 2;
            result.ReadAccessParams.AccessPassword = command.AccessPassword;
            return result;
        }

        private uaOperation GetWriteAccessParams(MelleVia.LLRP.Command command, AccessWrite ap)
        {
            uaTagAccess.Sequence.Operation result;
            var tagAccess = new uaTagAccess();
            result = new uaTagAccess.Sequence.Operation(new ausnt.TagAccess.Sequence(tagAccess, tagAccess));
            result.AccessOperationCode = ausnt.ACCESS_OPERATION_CODE.AccessOperationWrite;
            result.WriteAccessParams.AccessPassword = command.AccessPassword;
            result.WriteAccessParams.MemoryBank = ToMemoryBank(ap.BankId);
            // Writing to the EPC bank from word 0 drops the first two data bytes (the CRC word)
            // and starts at byte 2. For example, 14 bytes of CRC, PC and a 96-bit EPC become 12
            // bytes written from byte offset 2. Data shorter than 2 bytes makes the array size
            // negative, and the constructor throws.
            if ((ap.BankId == RfidBankId.Epc) && (ap.OffsetInWords == 0))
            {
                result.WriteAccessParams.ByteOffset = (ap.OffsetInWords * 2) + 2;
                byte[] data = new byte[ap.Data.Length - 2];
                Array.Copy(ap.Data, 2, data, 0, data.Length);
                // Both branches pass the data through BitStream.RotateBytes before it is given to
                // the reader.
                result.WriteAccessParams.SetWriteData(BitStream.RotateBytes(data));
            }
            else
            {
                result.WriteAccessParams.ByteOffset = (ap.OffsetInWords * 2);
                result.WriteAccessParams.SetWriteData(BitStream.RotateBytes(ap.Data));
            }
            result.WriteAccessParams.WriteDataLength = result.WriteAccessParams.WriteDataLength;
            ausnt.LOCK_PRIVILEGE lockpriv = ausnt.LOCK_PRIVILEGE.LockPrivilegeNone;
            switch (ap.Lock)
            {
                case LockPayload.Permalock:
                    lockpriv = ausnt.LOCK_PRIVILEGE.LockPrivilegePermaLock;
                    break;
                case LockPayload.Lock:
                    lockpriv = ausnt.LOCK_PRIVILEGE.LockPrivilegePermaLock;
                    break;
                case LockPayload.Unlock:
                    lockpriv = ausnt.LOCK_PRIVILEGE.LockPrivilegeUnlock;
                    break;
            }

            // When the write requests a lock, the write operation itself also carries a privilege
            // for the bank it writes; GetLockParams builds the separate lock operation.
            if (lockpriv != Com.Zebra.Rfid.Api3.LOCK_PRIVILEGE.LockPrivilegeNone)
            {
                if (ap.BankId == RfidBankId.Epc)
                    result.LockAccessParams.SetLockPrivilege(Com.Zebra.Rfid.Api3.LOCK_DATA_FIELD.LockEpcMemory, lockpriv);

                if (ap.BankId == RfidBankId.Tid)
                    result.LockAccessParams.SetLockPrivilege(Com.Zebra.Rfid.Api3.LOCK_DATA_FIELD.LockTidMemory, lockpriv);

                if (ap.BankId == RfidBankId.User)
                    result.LockAccessParams.SetLockPrivilege(Com.Zebra.Rfid.Api3.LOCK_DATA_FIELD.LockUserMemory, lockpriv);
            }

            return result;
        }

        /// <summary>
        /// Combines every lock request into one lock operation, created lazily on the first write
        /// that has data and a lock. Each bank's privilege is set on that same operation, so a
        /// later write to the same bank replaces an earlier privilege. Here Lock maps to ReadWrite.
        /// </summary>
        private uaOperation GetLockParams(MelleVia.LLRP.Command command)
        {
            uaOperation result = null;
            foreach (var ap in command.Writes)
            {
                if (ap.Data != null && ap.Data.Length > 0 && ap.Lock != LockPayload.None)
                {
                    if (result == null)
                    {
                        var tagAccess = new uaTagAccess();
                        result = new uaTagAccess.Sequence.Operation(new ausnt.TagAccess.Sequence(tagAccess, tagAccess));
                        result.AccessOperationCode = ausnt.ACCESS_OPERATION_CODE.AccessOperationLock;
                    }
                    ausnt.LOCK_PRIVILEGE lockpriv = ausnt.LOCK_PRIVILEGE.LockPrivilegeNone;
                    switch (ap.Lock)
                    {
                        case LockPayload.Permalock:
                            lockpriv = ausnt.LOCK_PRIVILEGE.LockPrivilegePermaLock;
                            break;
                        case LockPayload.Lock:
                            lockpriv = ausnt.LOCK_PRIVILEGE.LockPrivilegeReadWrite;
                            break;
                        case LockPayload.Unlock:
                            lockpriv = ausnt.LOCK_PRIVILEGE.LockPrivilegeUnlock;
                            break;
                    }
                    if (lockpriv != Com.Zebra.Rfid.Api3.LOCK_PRIVILEGE.LockPrivilegeNone)
                    {
                        if (ap.BankId == RfidBankId.Epc)
                            result.LockAccessParams.SetLockPrivilege(Com.Zebra.Rfid.Api3.LOCK_DATA_FIELD.LockEpcMemory, lockpriv);

                        if (ap.BankId == RfidBankId.Tid)
                            result.LockAccessParams.SetLockPrivilege(Com.Zebra.Rfid.Api3.LOCK_DATA_FIELD.LockTidMemory, lockpriv);

                        if (ap.BankId == RfidBankId.User)
                            result.LockAccessParams.SetLockPrivilege(Com.Zebra.Rfid.Api3.LOCK_DATA_FIELD.LockUserMemory, lockpriv);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Pattern bytes for the EPC bank are rotated in the same way as write data; patterns for
        /// other banks pass through unchanged.
        /// </summary>
        private byte[] GetEncodingBankData(RfidBankId bankId, byte[] data)
        {
            if (bankId == RfidBankId.Epc)
                return BitStream.RotateBytes(data);
            return data;
        }

        /// <summary>
        /// Builds the prefilter used for read-only commands; every such filter asserts the SL flag
        /// on matching tags. The bit offset is cast to short, so offsets above 32767 wrap.
        /// </summary>
        private uaPreFilter GetInventoryPreFilter(MelleVia.LLRP.Command command, MelleVia.LLRP.PreFilter preFilter, InventorySession invSession)
        {
            var prefil = new Com.Zebra.Rfid.Api3.PreFilters();
            var result = new uaPreFilters.PreFilter(prefil);
            result.MemoryBank = ToMemoryBank(preFilter.BankId);
            result.BitOffset = (short)preFilter.OffsetInBits;
            result.SetTagPattern(GetEncodingBankData(preFilter.BankId, preFilter.Data));
            result.TagPatternBitCount = preFilter.LengthInBits;
            result.FilterAction = ausnt.FILTER_ACTION.FilterActionDefault;
            result.TruncateAction = ausnt.TRUNCATE_ACTION.TruncateActionDoNotTruncate;
            result.StateAwareAction.StateAwareAction = ausnt.STATE_AWARE_ACTION.StateAwareActionAsrtSl;
            return result;
        }

        /// <summary>
        /// Builds the prefilter used for commands with writes. The first filter also deasserts SL
        /// on tags that do not match, which clears the flags left by earlier commands; later
        /// filters only assert SL.
        /// </summary>
        private uaPreFilter GetSelectionPreFilter(MelleVia.LLRP.Command command, MelleVia.LLRP.PreFilter preFilter, bool first)
        {
            var prefil = new uaPreFilters();
            var result = new uaPreFilters.PreFilter(prefil);
            result.MemoryBank = ToMemoryBank(preFilter.BankId);
            result.BitOffset = (short)preFilter.OffsetInBits;
            result.SetTagPattern(GetEncodingBankData(preFilter.BankId, preFilter.Data));
            result.TagPatternBitCount = preFilter.LengthInBits;
            result.FilterAction = ausnt.FILTER_ACTION.FilterActionDefault;
            result.TruncateAction = ausnt.TRUNCATE_ACTION.TruncateActionDoNotTruncate;
            result.StateAwareAction.StateAwareAction = first ? ausnt.STATE_AWARE_ACTION.StateAwareActionAsrtSlNotDsrtSl : ausnt.STATE_AWARE_ACTION.StateAwareActionAsrtSl;
            return result;
        }

        /// <summary>
        /// Any id outside the four listed banks, including Unknown, falls back to the EPC bank.
        /// </summary>
        private ausnt.MEMORY_BANK ToMemoryBank(MelleVia.RfidBankId id)
        {
            switch (id)
            {
                case RfidBankId.Reserved:
                    return Com.Zebra.Rfid.Api3.MEMORY_BANK.MemoryBankReserved;
                case RfidBankId.Epc:
                    return Com.Zebra.Rfid.Api3.MEMORY_BANK.MemoryBankEpc;
                case RfidBankId.Tid:
                    return Com.Zebra.Rfid.Api3.MEMORY_BANK.MemoryBankTid;
                case RfidBankId.User:
                    return Com.Zebra.Rfid.Api3.MEMORY_BANK.MemoryBankUser;
                default:
                    return Com.Zebra.Rfid.Api3.MEMORY_BANK.MemoryBankEpc;
            }
        }
        /// <summary>
        /// Applies the same singulation settings to every available antenna and does nothing when
        /// there are none. A session value outside S0 to S3 leaves the antenna's current session in
        /// place.
        /// </summary>
        private void SetSingulationControl(InventorySession session, bool usingAwareSelection)
        {
            if (reader.Config.Antennas.GetAvailableAntennas().Length == 0)
                return;
            foreach (short antennaId in reader.Config.Antennas.GetAvailableAntennas())
            {
                ausnt.Antennas.SingulationControl antcfg = reader.Config.Antennas.GetSingulationControl(antennaId);
                switch (session)
                {
                    case InventorySession.S0:
                        antcfg.Session = ausnt.SESSION.SessionS0;
                        break;
                    case InventorySession.S1:
                        antcfg.Session = ausnt.SESSION.SessionS1;
                        break;
                    case InventorySession.S2:
                        antcfg.Session = ausnt.SESSION.SessionS2;
                        break;
                    case InventorySession.S3:
                        antcfg.Session = ausnt.SESSION.SessionS3;
                        break;
                }
                // Fixed values: an expected population of 100 tags and no transit time, for every
                // command.
                antcfg.TagPopulation = 100;
                antcfg.TagTransitTime = 0;
                if (usingAwareSelection)
                {
                    // State-aware singulation inventories tags in state A among all SL values,
                    // which works together with the SL flags set by the selection prefilters.
                    antcfg.Action.SetPerformStateAwareSingulationAction(true);
                    antcfg.Action.InventoryState = ausnt.INVENTORY_STATE.InventoryStateA;
                    antcfg.Action.SLFlag = ausnt.SL_FLAG.SlAll;
                    
                }
                else
                {
                    antcfg.Action.SetPerformStateAwareSingulationAction(false);
                }
                reader.Config.Antennas.SetSingulationControl(antennaId, antcfg);
            }

        }
        #endregion

        #region Process tags
        /// <summary>
        /// Sums the per-result counts filled in by GetLastAccessResult; a null or empty array
        /// counts as 0.
        /// </summary>
        private int CountArray(int[] array)
        {
            int res = 0;
            if (array != null && array.Length > 0)
                foreach (var i in array)
                    res += i;
            return res;
        }

        /// <summary>
        /// Reads the success and error counts of the last access run. Any success ends the write as
        /// successful. Errors with no success count one try, and the fifth try ends the write as
        /// failed. With errors on polls 1 to 4 the write keeps running, and poll 5 stops it. A poll
        /// with neither count changes nothing.
        /// </summary>
        private void ProcessWriteResult()
        {
            if (procWitingCnt > 0)
                return;
            try
            {
                System.Threading.Interlocked.Increment(ref procWitingCnt);
                int[] ok = new int[10];
                int[] er = new int[10];
                reader.Actions.TagAccess.GetLastAccessResult(ok, er);

                if (CountArray(ok) > 0)
                {
                    // The false argument suppresses StopWriting's own notification, so that
                    // listeners get the state change only after the write event.
                    StopWriting(false);
                    // Reports an empty tag array, because individual written tags are not
                    // collected on this path.
                    OnSuccessfulWrite(this.currentWriteCommand, new RfidTag[0]);
                    OnStateChanged();
                }
                else if (CountArray(er) > 0)
                {
                    writeTries++;
                    if (writeTries >= 5)
                    {
                        StopWriting(false);
                        OnFailedWrite(this.currentWriteCommand, null, new RfidTag[0]);
                        OnStateChanged();
                    }
                }
            }
            finally
            {
                System.Threading.Interlocked.Decrement(ref procWitingCnt);
            }
        }

        /// <summary>
        /// The write flag is read under the lock, and the decision is then made outside it. In
        /// write mode a press starts writing and a release stops it. In HandleTrigger mode reading
        /// lasts while the trigger is held. In MultipressTrigger mode reading toggles, following
        /// startingInProcess. Other trigger modes do nothing.
        /// </summary>
        private void ProcessStartStopByTrigger(bool start)
        {
            if (!turnedOn)
                return;
            bool wr;
            lock (_writeStateLock)
            {
                wr = readerIsWritingTags;
            }

            if (wr)
            {
                if (start) StartWriting(); else StopWriting();
            }
            else
                switch (TriggerMode)
                {
                    case RfidTriggerMode.HandleTrigger:
                        if (start) StartReading(); else StopReading();
                        break;
                    case RfidTriggerMode.MultipressTrigger:
                        if (start)
                        {
                            // In multipress mode a press during an active read is ignored; only
                            // the release that follows stops the read.
                            if (rfidReaderState == RfidReaderState.ReadyToWork)
                                StartReading();
                        }
                        else
                            if (startingInProcess) startingInProcess = false; else StopReading();
                        break;
                }
        }

        public override void StartReading()
        {
            // Reading starts only from ReadyToWork on an enabled reader, so a second call while
            // already reading returns at once.
            if (rfidReaderState != RfidReaderState.ReadyToWork || !base.Enabled)
                return;
            try
            {
                startingInProcess = true;
                sessionTags.Clear();
                // An operation sequence is run when ReadTags added any operations; otherwise a
                // plain inventory is enough to collect EPCs.
                if (reader.Actions.TagAccess.OperationSequence.Length > 0)
                {
                    reader.Actions.TagAccess.OperationSequence.PerformSequence((ausnt.AccessFilter)null, (ausnt.TriggerInfo)null, (ausnt.AntennaInfo)null); 
                }
                else
                {
                    reader.Actions.Inventory.Perform();
                }
                if (!findingInternalTag)
                    this.readTimer = new System.Threading.Timer(ProcessReadingTags, null, 300, 300);
                rfidReaderState = RfidReaderState.Reading;
                this.OnStateChanged();
            }
            catch (Exception ex)
            {
                Log.Write("Не удалось включить RFID ридер на чтение", ex);
            }
        }

        /// <summary>
        /// The timer is disposed before the hardware stops, so no new poll starts against a
        /// stopping reader. The state drops to ReadyToWork even when the stop call failed.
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
                    if (reader.Actions.TagAccess.OperationSequence.Length > 0)
                    {
                        reader.Actions.TagAccess.OperationSequence.StopSequence();
                    }
                    else
                        reader.Actions.Inventory.Stop();
                }
                catch (ausnt.OperationFailureException ex)
                {
                    // A "no access in progress" result means the run had already ended, so it is
                    // not logged.
                    if (ex.Results != ausnt.RFIDResults.RfidNoAccessInProgress)
                        Log.Write("Не удалось выключить RFID ридер после чтения", ex);
                    rfidReaderState = RfidReaderState.ReadyToWork;
                }
                catch (Exception ex)
                {
                    Log.Write("Не удалось выключить RFID ридер после чтения", ex);
                }
                rfidReaderState = RfidReaderState.ReadyToWork;
                this.OnStateChanged();
                sessionTags.Clear();
                
            }
        }

        /// <summary>
        /// Guard against overlapping polls: a timer tick that arrives while the previous poll is
        /// still running returns at once.
        /// </summary>
        int procReadCnt = 0;

        private void ProcessReadingTags(object state)
        {
            if (findingInternalTag)
                    return;
            ProcessReadingTags();
        }
        /// <summary>
        /// Fetches up to 1000 buffered tag records and purges the buffer, so the next poll sees
        /// only new reads. Records are walked from last to first, and only successful read or plain
        /// inventory records are kept. Each EPC is taken once per poll through tempList. Before the
        /// read event is raised, the results are filtered by the command's WhereParams.
        /// </summary>
        private void ProcessReadingTags()
        {
            if (procReadCnt > 0)
                return;

            if (reader == null)
                return;

            System.Threading.Interlocked.Increment(ref procReadCnt);
            try
            {
                ausnt.TagDataArray asrttd = reader.Actions.GetReadTagsEx(1000);
                reader.Actions.PurgeTags();

                if (asrttd == null || asrttd.Length == 0)
                    return;

                var result = new List<RfidTag>();
                var time = DateTime.Now;
                var tempList = new List<string>(asrttd.Length / 2);
                var rfidTags = asrttd.GetTags();
                for (int aarttdi = asrttd.Length - 1; aarttdi >= 0; aarttdi--)
                {
                    ausnt.TagData anr = rfidTags[aarttdi];
                    //Берем данные только, если операция выполнена успешно
                    if (anr.OpStatus == ausnt.ACCESS_OPERATION_STATUS.AccessSuccess)
                    {
                        //И пытаемся его найти в списке:
                        if ((anr.OpCode == ausnt.ACCESS_OPERATION_CODE.AccessOperationRead) || (anr.OpCode == ausnt.ACCESS_OPERATION_CODE.AccessOperationNone))
                        {
                            if (!tempList.Contains(anr.TagID))
                            {
                                // Without repeats, a tag already seen in this session or listed in
                                // TagsForFilter only has its timestamps, RSSI and seen count
                                // refreshed, and it is not reported again.
                                if (!this.AllowRepeating)
                                {
                                    var tag = FindInList(anr.TagID, sessionTags);
                                    if(tag == null && TagsForFilter != null)
                                        tag = FindInList(anr.TagID, TagsForFilter);

                                    if (tag != null)
                                    {
                                        tag.LastTimeSeen = ToLocalDateTime(anr.SeenTime.UTCTime.LastSeenTimeStamp);
                                        // Maps dBm to a 0 to 100 scale: -60 becomes 50, -5 becomes
                                        // 105 and is clamped to 100, and -120 becomes -10 and is
                                        // clamped to 0.
                                        tag.PeakRSSI = 110 + anr.PeakRSSI;
                                        if (tag.PeakRSSI > 100)
                                            tag.PeakRSSI = 100;
                                        else if (tag.PeakRSSI < 0)
                                            tag.PeakRSSI = 0;
                                        tag.SeenCount++;
                                        continue;
                                    }
                                }
                                // Banned EPCs are dropped. Banned TIDs are checked only when the
                                // returned bank data is from the TID bank.
                                if (RfidReader.BannedEpcs.Contains(anr.TagID))
                                    continue;
                                if (anr.MemoryBank == Com.Zebra.Rfid.Api3.MEMORY_BANK.MemoryBankTid && RfidReader.BannedTids.Contains(anr.MemoryBankData))
                                    continue;

                                RfidTag tag2 = currentTag;
                                bool expMode = true;
                                if (expMode)
                                {
                                    // Each record becomes a new expandable tag built from its
                                    // antenna, RSSI, EPC and PC word.
                                    tag2 = new RfidTagExpandable(this, (int)anr.AntennaID, (int)anr.PeakRSSI, anr.TagID, (ushort)anr.PC);
                                    accessSequence_Index = 0;
                                }

                                tag2.FirstTimeSeen = ToLocalDateTime(anr.SeenTime.UTCTime.FirstSeenTimeStamp);
                                tag2.LastTimeSeen = ToLocalDateTime(anr.SeenTime.UTCTime.LastSeenTimeStamp);
                                tag2.PeakRSSI = anr.PeakRSSI;
                                tag2.SeenCount = anr.TagSeenCount;
                                RfidBankId bankId = RfidBankId.Unknown;
                                if (anr.MemoryBank == Com.Zebra.Rfid.Api3.MEMORY_BANK.MemoryBankEpc)
                                    bankId = RfidBankId.Epc;
                                else if (anr.MemoryBank == Com.Zebra.Rfid.Api3.MEMORY_BANK.MemoryBankTid)
                                    bankId = RfidBankId.Tid;
                                else if (anr.MemoryBank == Com.Zebra.Rfid.Api3.MEMORY_BANK.MemoryBankUser)
                                    bankId = RfidBankId.User;
                                else if (anr.MemoryBank == Com.Zebra.Rfid.Api3.MEMORY_BANK.MemoryBankReserved)
                                    bankId = RfidBankId.Reserved;
                                // Bank data is decoded for TID, User and Reserved records, and for
                                // any record that carries non-empty bank data.
                                if (((bankId != RfidBankId.Unknown) && (bankId != RfidBankId.Epc)) || (!String.IsNullOrEmpty(anr.MemoryBankData)))
                                    tag2.Decode(new RfidBankData(bankId, anr.MemoryBankData));

                                // The tag enters the poll result and the duplicate list, and also
                                // the session list when repeats are not allowed.
                                if (tag2 != currentTag)
                                {
                                    result.Add(tag2);
                                    tempList.Add(tag2.TagId);
                                    if (!this.AllowRepeating)
                                        sessionTags.Add(tag2);
                                }
                                currentTag = tag2;
                                accessSequence_Index++;
                            }
                        }
                    }
                }

                for (int i = 0; i < result.Count; i++)
                {
                    // учитываем пре-фильтры пл результатам инвентаризации
                    RfidTag tag = result[i];
                    // A tag is removed when any where-parameter's field value on it differs from
                    // the expected value, compared with object.Equals. Decrementing i after
                    // RemoveAt keeps the next tag from being skipped: with A, B, C where B fails,
                    // i drops back to 0 and the next check is on C.
                    foreach (RfidCommandWhereParam param in currentReadCommand.WhereParams)
                    {
                        object vval = param.Field.GetValue(tag);
                        if (!object.Equals(param.Value, vval))
                        {
                            result.RemoveAt(i);
                            i--;
                            break;
                        }
                    }
                }

                // The read event is raised only when at least one tag survives filtering.
                if (result.Count > 0)
                {
                    this.OnSuccessfulRead(currentReadCommand, result.ToArray());
                }
            }
            catch (Exception x) {
                // Any failure during a poll is logged and swallowed, and the finally block
                // releases the guard so later ticks can run.
                Log.Write("ProcessReadingTags exception.", x);
            }
            finally
            {
                System.Threading.Interlocked.Decrement(ref procReadCnt);
            }
        }

        /// <summary>
        /// Builds a DateTime with Kind Local from the SYSTEMTIME fields, to whole seconds; a null
        /// time gives DateTime.MinValue.
        /// </summary>
        private DateTime ToLocalDateTime(ausnt.SYSTEMTIME time)
        {
            if (time != null)
            {
                return new DateTime((int)time.Year, (int)time.Month, (int)time.Day,
                     (int)time.Hour, (int)time.Minute, (int)time.Second, DateTimeKind.Local);
            }
            else
                return DateTime.MinValue;
        }
        /// <summary>
        /// Linear search by TagId. Any exception while walking the list gives null, the same as no
        /// match.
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
            catch
            {
            }
            return null;
        }


        /// <summary>
        /// Runs the access sequence built by WriteTagsInt, only from ReadyToWork on an enabled
        /// reader. The try counter restarts for each run, and the poll timer checks results every
        /// 300 ms.
        /// </summary>
        private void StartWriting()
        {
            if (rfidReaderState != RfidReaderState.ReadyToWork || !base.Enabled || this.rfidReaderState == RfidReaderState.Writing)
                return;

            if (rfidReaderState == RfidReaderState.ReadyToWork)
            {
                writeTries = 0;
            }

            if (!findingInternalTag)
                this.readTimer = new System.Threading.Timer(ProcessWritingTags, null, 300, 300);

            try
            {
                reader.Actions.TagAccess.OperationSequence.PerformSequence((ausnt.AccessFilter)null, (ausnt.TriggerInfo)null, (ausnt.AntennaInfo)null);
                rfidReaderState = RfidReaderState.Writing;
                this.OnStateChanged();
            }
            catch (Exception ex)
            {
                Log.Write("Не удалось включить RFID ридер на запись", ex);
            }
        }

        /// <summary>
        /// Used on trigger release, where listeners must hear about the state change.
        /// </summary>
        private void StopWriting()
        {
            StopWriting(true);
        }

        /// <summary>
        /// Acts only while Writing; it disposes the poll timer, stops the sequence or the
        /// inventory, and returns to ReadyToWork even when the stop call failed.
        /// </summary>
        private void StopWriting(bool sendMsg)
        {
            if (rfidReaderState == RfidReaderState.Writing)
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
                    {
                        reader.Actions.TagAccess.OperationSequence.StopSequence();
                    }
                    else
                        reader.Actions.Inventory.Stop();
                }
                catch (ausnt.OperationFailureException ex)
                {
                    // As in StopReading, a "no access in progress" result is not logged, because
                    // the run had already finished.
                    if (ex.Results != ausnt.RFIDResults.RfidNoAccessInProgress)
                        Log.Write("Не удалось выключить RFID ридер из записи", ex);
                    rfidReaderState = RfidReaderState.ReadyToWork;
                }
                catch (Exception ex)
                {
                    Log.Write("Не удалось выключить RFID ридер из записи", ex);
                }
                rfidReaderState = RfidReaderState.ReadyToWork;
                if (sendMsg)
                    this.OnStateChanged();
            }
        }


        /// <summary>
        /// Timer callback for writing; it yields to findingInternalTag, as the read callback does.
        /// </summary>
        private void ProcessWritingTags(object state)
        {
            if (findingInternalTag)
                return;

            ProcessWriteResult();            
        }
        #endregion

        /// <summary>
        /// Errors from disconnecting or disposing are ignored. Resetting reader and initialized
        /// lets a later Initialize try again, and the state change is announced even though
        /// rfidReaderState is left as it was.
        /// </summary>
        private void Shutdown()
        {
            if (this.reader != null)
            {
                if (this.reader.IsConnected)
                {
                    try
                    {
                        this.reader.Disconnect();
                    }
                    catch { }
                }
                try
                {
                    this.reader.Dispose();
                }
                catch { }
            }
            this.reader = null;
            this.initialized = false;
            this.OnStateChanged();
        }

        /// <summary>
        /// Power is a percentage of the highest transmit power index.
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

                    // The step is the highest power index divided by 100. With 271 levels the
                    // highest index is 270 and the step is 2.7.
                    var step = (ushort)(reader.ReaderCapabilities.GetTransmitPowerLevelValues().Length - 1) / 100f;
                    
                    int z = 0;
                    foreach (ushort antid in reader.Config.Antennas.GetAvailableAntennas())
                    {
                        // Only the first available antenna is read. With none, z stays 0 and the
                        // result is 0.
                        z = reader.Config.Antennas.GetAntennaConfig(antid).TransmitPowerIndex;
                        break;
                    }

                    // With step 2.7, index 135 gives 50; the result is clamped to 100 and cached.
                    uint result = (uint)(z / step);

                    if (result > 100)
                        result = 100u;

                    this.txPower = (int)result;

                    return result;
                }
                catch (Exception ex)
                {
                    Log.Write("Не удалось получить мощность ридера ", ex);
                }
                // On failure 0 is returned and nothing is cached, so the next get tries the
                // hardware again.
                return 0;
            }
            set
            {
                try
                {
                    if (reader == null)
                        return;

                    if (value > 100) value = 100;

                    short max = (short)(reader.ReaderCapabilities.GetTransmitPowerLevelValues().Length - 1);
                    var step = max / 100f;
                    
                    // The index is truncated. With max 270, 50% gives index 135, and 33% gives
                    // 89.1, truncated to 89.
                    short power = (short)((float)value * step);

                    if (power > max)
                        power = max;

                    foreach (short aid in reader.Config.Antennas.GetAvailableAntennas())
                    {
                        var x1 = reader.Config.Antennas.GetAntennaConfig(aid);

                        // Antennas already at the target index are not written again.
                        if (x1.TransmitPowerIndex == power)
                            continue;

                        x1.TransmitPowerIndex = (short)power;
                        reader.Config.Antennas.SetAntennaConfig(aid, x1);
                    }

                    // The cache stores the percentage that the index really represents, so setting
                    // 33 caches (int)(89 / 2.7) = 32.
                    this.txPower = (int)(power / step);

                    base.OnTxPowerChanged();
                }
                catch (Exception ex)
                {
                    Log.Write("Не удалось установить мощность ридера = "+value, ex);
                    // Resetting to unknown makes the next get read the real power from the reader.
                    this.txPower = -1;
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // The reader is released after the base cleanup, and Shutdown raises one last state
            // change.
            Shutdown();
        }
    }
}
