/*
 * Drives a Zebra RFID reader through the Com.Zebra.Rfid.Api3 library for the app's RfidReader
 * abstraction. It connects the first listed reader, sets up events and tag storage, runs inventory
 * or access reads, and writes memory banks with optional permanent locking. Callbacks from the
 * library come in through RfidEventListener to OnEventRead and OnEventStatus. These either feed
 * the read path (session dedup, banned-tag filtering, OnSuccessfulRead) or, while isWriteProcess
 * is set, signal the ManualResetEvent that Write2 waits on. Trigger key events and a 750 ms timer
 * call ProcessStartStopByTrigger, which starts or stops reading or writing according to
 * isWritingAction and TriggerMode. Reads and writes run on thread-pool threads; lockReadStop
 * serialises scan start, stop and tag handling, and writeLock serialises write start and stop.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnotor.Compact.Core.Android;
using Alnotor.CompactForms;
using MelleVia;
using MelleVia.LLRP;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Utils;
using Com.Zebra.Rfid.Api3;
using Java.Lang;
using Java.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Alnotor.Compact.Core.Zebra
{
    public partial class RFD2000RfidReader : RfidReader
    {
        /// <summary>
        /// One static listener serves every instance; StaticInitialize attaches it and Dispose
        /// detaches it.
        /// </summary>
        private static ReadersListener readersListener = new ReadersListener();
        /// <summary>
        /// The connected library reader. It stays null until InitReader finds a reader, and again
        /// after UninitReader disconnects; most members return early or swallow errors while it is
        /// null.
        /// </summary>
        private RFIDReader reader;
        private Readers readers;
        private Context context;
        private RfidEventListener eventListener;
        /// <summary>
        /// Set by the startup check and by the appear/disappear callbacks; AllowTagReading and
        /// AllowTagWriting return only this flag, not the instance state.
        /// </summary>
        public static bool RfidConnected = false;
        private volatile int procReadCnt = 0;
        /// <summary>
        /// Volatile because Write2 sets it on a pool thread while the event callbacks read it;
        /// while true, OnEventRead treats events only as write or lock results.
        /// </summary>
        private volatile bool isWriteProcess = false;
        /// <summary>
        /// Highest transmit power index (level count minus one), read from the reader capabilities
        /// on first use by TxPower and then cached.
        /// </summary>
        private int? maxTxPowerRawValue = null;
        /// <summary>
        /// Last power as a 0–100 value, or -1 after a failed get or set.
        /// </summary>
        private int txPower = -1;
        private RfidReaderState state;
        /// <summary>
        /// Tags seen since the current reading session started, used for dedup when AllowRepeating
        /// is false; StartReading and StopReading clear it.
        /// </summary>
        private List<RfidTag> sessionTags = new List<RfidTag>();
        /// <summary>
        /// Held by the StartReading work item while the scan starts, by StopReading, and by the
        /// read branch of OnEventRead, so tag handling waits for scan setup and never overlaps a
        /// stop.
        /// </summary>
        private object lockReadStop = new object();

        public override void OnEnterRfidAction()
        {
            base.OnEnterRfidAction();

            // Only a connected reader is switched; a failure to set RFID trigger mode is
            // swallowed, and scanner events are still detached below.
            if(reader != null)
            {
                if (reader.IsConnected)
                {
                    try
                    {
                        reader.Config.SetTriggerMode(ENUM_TRIGGER_MODE.RfidMode, false);
                    }
                    catch (System.Exception)
                    { 
                    }
                    // Detaches the barcode scanner's global events so the trigger does not also
                    // drive barcode scanning while RFID is active; OnLeaveRfidAction attaches them
                    // again.
                    if (CommonDevice.Current.HasScannerObject)
                    {
                        CommonDevice.Current.Scanner.UnsubscribeGlobalEvents();
                    }
                }
            }
        }

        public override void OnLeaveRfidAction()
        {
            base.OnLeaveRfidAction();

            if (reader != null)
            {
                if (reader.IsConnected)
                {
                    // Any running search or write is stopped before the trigger goes back to
                    // barcode use. Each flag is cleared first so trigger handling no longer routes
                    // to it.
                    if (searching)
                    {
                        searching = false;
                        StopReading();
                    }

                    if (this.isWritingAction)
                    {
                        this.isWritingAction = false;
                        StopWriting();
                    }

                    try
                    {
                        // Mirrors OnEnterRfidAction: trigger back to barcode mode (failure
                        // ignored), then scanner events attached again.
                        reader.Config.SetTriggerMode(ENUM_TRIGGER_MODE.BarcodeMode, false);
                    }
                    catch (System.Exception)
                    {                  
                    }
                    if (CommonDevice.Current.HasScannerObject)
                    {
                        CommonDevice.Current.Scanner.SubscribeGlobalEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Runs once per process before the type is first used, so the reader listener is attached
        /// and a presence check started before any instance exists.
        /// </summary>
        static RFD2000RfidReader()
        {
            StaticInitialize();
        }

        public static void StaticInitialize()
        {
            Readers.Attach(readersListener);
            // On the main looper thread the reader enumeration runs on a task so the UI thread is
            // not held; RfidConnected keeps its old value until that task finishes. Off the main
            // thread the check runs inline.
            if (Java.Lang.Thread.CurrentThread() == Looper.MainLooper.Thread)
            {
                Task.Run(() =>
                {
                    RfidConnected = CheckReaders();
                });
            }
            else
            {
                RfidConnected = CheckReaders();
            }
        }

        /// <summary>
        /// Called via ReadersListener when the library reports an attached reader; only the flag
        /// changes, and no connection is made here.
        /// </summary>
        public static void ReaderAppeared(ReaderDevice readerDevice)
        {
            RfidConnected = true;
        }

        public static void ReaderDisappeared(ReaderDevice readerDevice)
        {
            RfidConnected = false;
        }

        /// <summary>
        /// Creates a new Readers over the serial service transport with the application context and
        /// reports whether at least one RFID reader is listed; exceptions from the library reach
        /// the caller.
        /// </summary>
        internal static bool CheckReaders()
        {
            var rdrs = FormStack.ApplicationContext;
            var meerr = new Readers(rdrs, ENUM_TRANSPORT.ServiceSerial);
            var rd = meerr.AvailableRFIDReaderList;
            return rd.Count > 0;
        }

        /// <summary>
        /// Forwards library attach/detach callbacks to the static handlers. It derives from
        /// Java.Lang.Object so it can be handed to the Java side.
        /// </summary>
        private class ReadersListener : Java.Lang.Object, Com.Zebra.Rfid.Api3.Readers.IRFIDReaderEventHandler
        {
            public ReadersListener()
            {
            }

            public void RFIDReaderAppeared(ReaderDevice p0)
            {
                ReaderAppeared(p0);
            }

            public void RFIDReaderDisappeared(ReaderDevice p0)
            {
                ReaderDisappeared(p0);
            }
        }

        /// <summary>
        /// Per-instance bridge that passes the library's read and status notifications to the
        /// owning reader's OnEventRead and OnEventStatus.
        /// </summary>
        private class RfidEventListener : Java.Lang.Object, Com.Zebra.Rfid.Api3.IRfidEventsListener
        {
            private RFD2000RfidReader reader;

            public RfidEventListener(RFD2000RfidReader reader)
            {
                this.reader = reader;
            }

            public void EventReadNotify(RfidReadEvents p0)
            {
                reader.OnEventRead(p0);
            }

            public void EventStatusNotify(RfidStatusEvents p0)
            {
                reader.OnEventStatus(p0);
            }
        }

        /// <summary>
        /// RFD2000RfidReader
        /// </summary>
        public RFD2000RfidReader(Context context)
        {
            // Only stores the context and builds the event bridge; no hardware is touched until
            // Initialize.
            this.context = context;
            eventListener = new RfidEventListener(this);
        }

        /// <summary>
        /// Key codes treated as the RFID trigger by both key handlers; a subclass can override this
        /// to map other keys.
        /// </summary>
        protected virtual bool IsTriggerKey(Keycode kc)
        {
            return kc == Keycode.Refresh || kc == Keycode.ButtonL1;
        }

        /// <summary>
        /// Serialises whole OnEventRead calls, so write results and tag reports from overlapping
        /// callbacks are handled one at a time.
        /// </summary>
        private object readobj = new object();

        /// <summary>
        /// While a write or lock is in flight, only access results count and Write2 is woken.
        /// Otherwise, successful read-access events seen during Listening become search hits or
        /// session tags.
        /// </summary>
        private void OnEventRead(RfidReadEvents events)
        {
            // Events that arrive before a connection or after UninitReader are dropped.
            if (reader == null)
            {
                return;
            }

            lock (readobj)
            {
                if (isWriteProcess)
                {
                    // During a write, events with any other op code fall through to the return
                    // below and are ignored.
                    if (events.ReadEventData.TagData.OpCode == ACCESS_OPERATION_CODE.AccessOperationWrite ||
                        events.ReadEventData.TagData.OpCode == ACCESS_OPERATION_CODE.AccessOperationLock)
                    {
                        string opStatus = string.Empty;

                        // Only AccessSuccess sets writeAccessDone, so Write2 counts every other
                        // status as a failed attempt. The chain below only names the status for
                        // logging.
                        if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessSuccess)
                        {
                            writeAccessDone = true;
                            opStatus = "Success";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessBarkerError)
                        {
                            opStatus = "AccessBarkerError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessCauseUnknownError)
                        {
                            opStatus = "AccessCauseUnknownError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessCriteriaNotMatchingError)
                        {
                            opStatus = "AccessCriteriaNotMatchingError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessInsufficientPower)
                        {
                            opStatus = "AccessInsufficientPower";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessIoStopError)
                        {
                            opStatus = "AccessIoStopError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessLengthBitParityError)
                        {
                            opStatus = "AccessLengthBitParityError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessNoResponseFromTag)
                        {
                            opStatus = "AccessNoResponseFromTag";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessOlioTimeoutError)
                        {
                            opStatus = "AccessOlioTimeoutError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessRadioDwellTimeoutError)
                        {
                            opStatus = "AccessRadioDwellTimeoutError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessRadioStartError)
                        {
                            opStatus = "AccessRadioStartError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessReadLengthError)
                        {
                            opStatus = "AccessReadLengthError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessRegulatoryTimeoutError)
                        {
                            opStatus = "AccessRegulatoryTimeoutError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessStopRequestError)
                        {
                            opStatus = "AccessStopRequestError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessTagCrcError)
                        {
                            opStatus = "AccessTagCrcError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessTagMemoryLockedError)
                        {
                            // The locked-memory status sets tagLockedError. That stops Write2's
                            // retry loop, and when the write then fails, StartWriting picks the
                            // locked-tag log and toast.
                            tagLockedError = true;
                            opStatus = "AccessTagMemoryLockedError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessTagMemoryOverrunError)
                        {
                            opStatus = "AccessTagMemoryOverrunError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessTagPasswordError)
                        {
                            opStatus = "AccessTagPasswordError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessTagUnspecifiedError)
                        {
                            opStatus = "AccessTagUnspecifiedError";
                        }
                        else if (events.ReadEventData.TagData.OpStatus == ACCESS_OPERATION_STATUS.AccessZeroKillPasswordError)
                        {
                            opStatus = "AccessZeroKillPasswordError";
                        }

                        // Failed results go to the log; every result goes to the console.
                        if (events.ReadEventData.TagData.OpStatus != ACCESS_OPERATION_STATUS.AccessSuccess)
                        {
                            Log.Write("Rfid Write Zebra result = " + opStatus, Log.LogType.Info);
                        }
                        Console.WriteLine("Rfid Write Zebra result = " + opStatus);
                        // Releases Write2 from its 5 s wait. The null check matters because Write2
                        // disposes and clears the event in its finally block.
                        if (this.writeEvent != null)
                        {
                            this.writeEvent.Set();
                        }
                    }
                    return;
                }

                TagData tagData = events.ReadEventData.TagData;

                // The read branch accepts only successful read-access events.
                if (tagData.OpCode != null && tagData.OpCode == Com.Zebra.Rfid.Api3.ACCESS_OPERATION_CODE.AccessOperationRead && tagData.OpStatus == Com.Zebra.Rfid.Api3.ACCESS_OPERATION_STATUS.AccessSuccess)
                {
                    lock (lockReadStop)
                    {
                        // Events that arrive after StopReading has switched the state to Ready are
                        // discarded.
                        if (state == RfidReaderState.Listening)
                        {
                            RfidTagExpandable findedTag = null;
                            // A search passes the raw EPC and RSSI straight to OnTagFound, with no
                            // dedup or ban filtering.
                            if (searching)
                            {
                                OnTagFound(cmdRead, new RfidTagSimple[] { new RfidTagSimple { PeakRSSI = tagData.PeakRSSI, TagId = tagData.TagID } });
                            }
                            else
                            {
                                RfidBankId readBankId = FromMemoryBank(tagData.MemoryBank);
                                // Dedup looks first in this session's list, then in the caller's
                                // TagsForFilter. With AllowRepeating true no lookup is made, so
                                // every event creates and stores a new tag object.
                                if (!AllowRepeating)
                                {
                                    findedTag = FindInList(tagData.TagID, sessionTags);
                                    if (findedTag == null && TagsForFilter != null)
                                    {
                                        Log.Write(">>>>>>>>>> OnEventRead first findedTag is null.", Log.LogType.Info);
                                        findedTag = FindInList(tagData.TagID, TagsForFilter);
                                    }
                                    if (findedTag != null)
                                    {
                                        Log.Write(">>>>>>>>>> OnEventRead second findedTag is not null.", Log.LogType.Info);
                                        // Maps RSSI onto 0–100 by adding 110 and clamping: -60
                                        // gives 50, -5 gives 105 which becomes 100, and -120 gives
                                        // -10 which becomes 0.
                                        findedTag.PeakRSSI = 110 + tagData.PeakRSSI;
                                        if (findedTag.PeakRSSI > 100)
                                        {
                                            findedTag.PeakRSSI = 100;
                                        }
                                        else if (findedTag.PeakRSSI < 0)
                                        {
                                            findedTag.PeakRSSI = 0;
                                        }
                                        findedTag.SeenCount++;
                                    }
                                }
                                // Ban lists come from LoadBannedTags, called in ReadTags and
                                // WriteTagsInt; a banned EPC is dropped before it reaches
                                // OnSuccessfulRead.
                                if (BannedEpcs.Contains(tagData.TagID))
                                {
                                    Log.Write(">>>>>>>>>> OnEventRead Banned return.", Log.LogType.Info);
                                    return;
                                }
                                // The TID ban applies only when the event carries TID bank data.
                                if (tagData.MemoryBank == MEMORY_BANK.MemoryBankTid && BannedTids.Contains(tagData.MemoryBankData))
                                {
                                    Log.Write(">>>>>>>>>> OnEventRead MemmoryBank return.", Log.LogType.Info);
                                    return;
                                }
                                // For a tag not yet known, a new object is built from the event.
                                // Non-EPC bank data is decoded into it, and it is added to
                                // sessionTags so later events for the same EPC find it.
                                if (findedTag == null)
                                {
                                    Log.Write(">>>>>>>>>> OnEventRead tag is null.", Log.LogType.Info);
                                    // new tag 
                                    findedTag = new RfidTagExpandable(this, tagData.AntennaID, tagData.PeakRSSI, tagData.TagID, (ushort)tagData.PC);
                                    if (readBankId != RfidBankId.None && readBankId != RfidBankId.Epc && !string.IsNullOrEmpty(tagData.MemoryBankData))
                                    {
                                        RfidBankData bnkData = new RfidBankData(readBankId, tagData.MemoryBankData);
                                        findedTag.Decode(bnkData);
                                    }
                                    sessionTags.Add(findedTag);
                                }
                                // The seen count is set from the reader's own TagSeenCount on
                                // every report.
                                findedTag.SeenCount = (int)tagData.TagSeenCount;
                                OnSuccessfulRead(cmdRead, findedTag);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive EPC string. Any exception, such as an element
        /// that is not an RfidTagExpandable, ends the search with null.
        /// </summary>
        private RfidTagExpandable FindInList(string tagid, IList<RfidTag> tags)
        {
            try
            {
                for (int i = 0; i < tags.Count; i++)
                {
                    RfidTagExpandable tag = (RfidTagExpandable)tags[i];
                    if (tag.TagId == tagid)
                    { //возвращаем 
                        return tag;
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// A full buffer is purged so the reader keeps accepting tags. An access stop during a
        /// write marks the operation done and wakes Write2.
        /// </summary>
        private void OnEventStatus(RfidStatusEvents events)
        {
            Console.WriteLine("Status Event: " + events.StatusEventData.StatusEventType.ToString());
            if (events.StatusEventData.StatusEventType == STATUS_EVENT_TYPE.BufferFullEvent)
            {
                reader.Actions.PurgeTags();
            }

            // An access stop sets writeAccessDone to true without looking at an operation status,
            // so Write2 counts that wait as completed.
            if (events.StatusEventData.StatusEventType == STATUS_EVENT_TYPE.AccessStopEvent)
            {
                if (isWriteProcess)
                {
                    this.writeAccessDone = true;
                    writeEvent.Set();
                }
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            // Opens the serial service transport and then connects; InitReader throws if no reader
            // could be set up.
            base.Initialize();
            readers = new Readers(context, ENUM_TRANSPORT.ServiceSerial);
            InitReader(context);
        }

        /// <summary>
        /// Aborting Initialization if reader was not found in 10s
        /// </summary>
        private void InitReader(Context context)
        {
            // ret and success are written by the worker thread and read after Join. ret becomes
            // true only when connect and configuration finished without an exception.
            bool ret = false;
            if (readers != null)
            {
                bool success = false;
                // Enumeration and connect run on their own thread so the Join timeout below bounds
                // how long Initialize can hang.
                System.Threading.Thread th = new System.Threading.Thread(() =>
                {
                    int cnt = 0;
                    try
                    {
                        // A failed enumeration is treated as no reader present.
                        cnt = readers.AvailableRFIDReaderList.Count;
                    }
                    catch (System.Exception)
                    {
                    }
                    if (cnt > 0)
                    {
                        reader = readers.AvailableRFIDReaderList[0].RFIDReader;

                        // Only a reader that is not yet connected is configured. For an already
                        // connected one, ret stays false and the method ends by throwing.
                        if (reader != null && !reader.IsConnected)
                        {
                            try
                            {
                                // The Opening state is announced before Connect. If connecting or
                                // configuring throws, the state stays Opening until
                                // SetState(Disabled) below.
                                SetState(RfidReaderState.Opening);
                                reader.Connect();

                                // Registering the bridge routes read and status events to
                                // OnEventRead and OnEventStatus; the flags that follow choose
                                // which events are sent.
                                reader.Events.AddEventsListener(eventListener);

                                // tag event with tag data

                                reader.Events.SetAttachTagDataWithReadEvent(true);

                                // set inventory start event - UI update for inventory operation
                                reader.Events.SetInventoryStartEvent(true);

                                // set inventory stop event - UI update for inventory operation
                                reader.Events.SetInventoryStopEvent(true);

                                // enables tag read event
                                reader.Events.SetTagReadEvent(true);

                                // enable access successs
                                reader.Events.SetOperationEndSummaryEvent(true);

                                // enables buffer full events
                                reader.Events.SetBufferFullEvent(true);

                                // Asks the reader to report PC, peak RSSI, seen count, CRC and
                                // antenna id; OnEventRead uses the PC, RSSI, seen count and
                                // antenna fields.
                                TagStorageSettings tagStorageSettings = reader.Config.TagStorageSettings;
                                tagStorageSettings.SetTagFields(new TAG_FIELD[] { TAG_FIELD.Pc, TAG_FIELD.PeakRssi, TAG_FIELD.TagSeenCount, TAG_FIELD.Crc, TAG_FIELD.AntennaId });
                                reader.Config.TagStorageSettings = tagStorageSettings;

                                // RFIDReader device status - TRUE
                                SetState(RfidReaderState.Ready);
                                ret = true;
                            }
                            catch (System.Exception)
                            {
                            }

                            // create repeating function what proccess trigger events:
                            this._downTimer = new Warehouse.Compact.Utils.RepeatingAsyncFunction(() =>
                            {
                                this.keyDowned = false;
                                this.ProcessStartStopByTrigger(false);
                                this._downTimer.Stop();
                            }, 750);
                        }
                    }

                    // Set on every path that reaches the end of the worker, including the path
                    // where no reader was found.
                    success = true;
                });

                th.Start();

                th.Join(10000);

                if (!success)
                {
                    // If the worker has not finished in 10 s it is aborted and given up to 2 s
                    // more; ret is checked in either case.
                    th.Abort();
                    th.Join(2000);
                }

                if(ret)
                {
                    return;
                }
            }

            // Reached when there is no Readers object, on timeout, with no reader, or after a
            // failed setup. The state becomes Disabled and the caller gets an exception.
            SetState(RfidReaderState.Disabled);

            throw new System.Exception("RfidReader init failed.");
        }

        /// <summary>
        /// Acts only on a connected reader. The state is assigned directly, so OnStateChanged is
        /// not raised. If removal or disconnect throws, the reader reference is kept and the state
        /// becomes Fault.
        /// </summary>
        private void UninitReader()
        {
            if (reader != null && reader.IsConnected)
            {
                try
                {
                    // RFIDReader device status - FALSE
                    state = RfidReaderState.Closing;
                    // Unregister event handlers
                    reader.Events.RemoveEventsListener(eventListener);
                    // disconnect reader, if connected
                    reader.Disconnect();
                    state = RfidReaderState.Disabled;
                    reader = null;
                }
                catch (System.Exception)
                {
                    state = RfidReaderState.Fault;
                }
            }
        }

        /// <summary>
        /// Created by each Write2 call and disposed at its end. OnEventRead, OnEventStatus and
        /// StopWriting set it to end the current wait early.
        /// </summary>
        private System.Threading.ManualResetEvent writeEvent;

        /// <summary>
        /// Disconnects first, then releases the event bridge and the Readers object. Last it
        /// detaches the static listener; the static constructor does not run again, so the listener
        /// stays detached unless StaticInitialize is called.
        /// </summary>
        public override void Dispose()
        {
            UninitReader();

            if (eventListener != null)
            {
                eventListener.Dispose();
                eventListener = null;
            }

            if (readers != null)
            {
                readers.Dispose();
            }

            Readers.Deattach(readersListener);
            base.Dispose();
        }

        public override uint TxPower
        {
            get
            {
                // Reads the power index of the first available antenna and scales it to 0–100; for
                // example, with a maximum index of 300, an index of 150 reads as 50.
                try
                {
                    if (reader != null)
                    {
                        short powerIndex = 0;
                        // Only the first antenna is read. With no antennas the index stays 0, and
                        // the property reports 0.
                        foreach (short antennaId in reader.Config.Antennas.GetAvailableAntennas())
                        {
                            powerIndex = reader.Config.Antennas.GetAntennaConfig(antennaId).TransmitPowerIndex;
                            break;
                        }

                        if (!maxTxPowerRawValue.HasValue)
                        {
                            // The last index of the level table is the highest power; a table of
                            // 301 levels gives 300.
                            maxTxPowerRawValue = reader.ReaderCapabilities.GetTransmitPowerLevelValues().Length - 1;
                        }

                        int power = NormalizeRawPowerValue(powerIndex, maxTxPowerRawValue.Value);
                        txPower = power; return (uint)txPower;
                    }
                }
                catch (System.Exception err)
                {
                    // On failure txPower becomes -1, and the unchecked cast to uint returns
                    // 4294967295.
                    Log.Write("Не удалось получить мощность ридера ", err, Log.LogType.Error);
                    txPower = -1;
                    return (uint)txPower;
                }

                // With no reader connected the property reports 0.
                return 0;
            }
            set
            {
                try
                {
                    if (reader != null)
                    {
                        // Requests above 100 are clamped to 100.
                        if (value > 100)
                            value = 100;

                        if (!maxTxPowerRawValue.HasValue)
                        {
                            maxTxPowerRawValue = reader.ReaderCapabilities.GetTransmitPowerLevelValues().Length - 1;
                        }

                        // Truncating conversion: with maximum 299, a request of 33 gives
                        // 33*299/100 = 98. Reading back gives round(9800/299) = round(32.78) = 33,
                        // so the value round-trips.
                        short powerIndex = ConvertFromNormalizedToRawPowerValue(value, maxTxPowerRawValue.Value);

                        short[] antennaIDs = reader.Config.Antennas.GetAvailableAntennas();
                        // Every antenna gets the same index, and configuration is written only for
                        // antennas whose index differs.
                        if (antennaIDs != null && antennaIDs.Length > 0)
                        {
                            foreach (short antennaID in antennaIDs)
                            {
                                Antennas.Config antennaConfig = reader.Config.Antennas.GetAntennaConfig(antennaID);
                                if (antennaConfig.TransmitPowerIndex != powerIndex)
                                {
                                    antennaConfig.TransmitPowerIndex = powerIndex;
                                    reader.Config.Antennas.SetAntennaConfig(antennaID, antennaConfig);
                                }
                            }

                            // txPower is recomputed from the index, not the request, so it
                            // reflects rounding. OnTxPowerChanged fires whenever at least one
                            // antenna exists, even if none changed.
                            int power = NormalizeRawPowerValue(powerIndex, maxTxPowerRawValue.Value);
                            txPower = power;
                            OnTxPowerChanged();
                        }
                    }
                }
                catch (System.Exception err)
                {
                    Log.Write("Не удалось установить мощность ридера = " + value.ToString(), err, Log.LogType.Error);
                    txPower = -1;
                }
            }
        }

        public override bool AllowTagReading
        {
            get { return RfidConnected; }
        }

        public override bool AllowTagWriting
        {
            get { return RfidConnected; }
        }

        public override RfidReaderState State
        {
            get { return state; }
        }

        /// <summary>
        /// True during SearchTags: read events go to OnTagFound and trigger keys are ignored.
        /// OnLeaveRfidAction clears it and stops the reading.
        /// </summary>
        private bool searching = false;

        /// <summary>
        /// Prepares a read without starting it. It drops any pending write, stores the command,
        /// reloads ban lists, and clears access sequences, prefilters and buffered tags, then sets
        /// the session. StartReading or the trigger begins the scan.
        /// </summary>
        public override void ReadTags(RfidReadCommand command)
        {
            writing = false;
            cmdWrite = null;

            this.cmdRead = command;

            LoadBannedTags();

            // Each library call is wrapped on its own so one failure does not skip the remaining
            // cleanup.
            try
            {
                reader.Actions.TagAccess.OperationSequence.DeleteAll();
            }
            catch (System.Exception)
            {
            }
            try
            {
                reader.Actions.PreFilters.DeleteAll();
            }
            catch (System.Exception)
            {
            }

            try
            {
                reader.Actions.PurgeTags(); // mb~ пустой epc;
            }
            catch (System.Exception)
            {
            }

            // The session comes from the command, with state-aware singulation turned off.
            SetSingulationControl(command.Session, false);
        }

        public override void SearchTags(RfidReadCommand command)
        {
            // Set before ReadTags so events from the scan started next go to the search path.
            searching = true;
            ReadTags(command);
            StartReading();
        }

        private object writeLock = new object();
        /// <summary>
        /// Starts true, so StopWriting does nothing until Write2 clears it at the start of each
        /// attempt.
        /// </summary>
        private bool writeCanceled = true;

        // somewhat safe hack, which allows abstracting timeouts from reader-dependent
        // experience to something consistent
        private void SafeInvokeReaderFunction(Action del)
        {
            SafeInnerInvoke(del);
        }

        /// <summary>
        /// Tries the action up to 100 times with a 20 ms pause after each failure, so a call that
        /// always fails sleeps about 2 s in total. The last exception is logged at Info and
        /// swallowed, so callers cannot see the failure.
        /// </summary>
        public void SafeInnerInvoke(Action del)
        {
            System.Exception exception = null;
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    del.Invoke();
                    return;
                }
                catch (System.Exception ex)
                {
                    exception = ex;
                    System.Threading.Thread.Sleep(20);
                }
            }

            if (exception != null)
            {
                Log.Write(exception, Log.LogType.Info);
            }
        }

        /// <summary>
        /// Gates only trigger key handling; StartReading, SearchTags and WriteTagsInt do not check
        /// it.
        /// </summary>
        private bool turnedOn = false;

        public override void TurnOff()
        {
            turnedOn = false;
        }

        public override void TurnOn()
        {
            turnedOn = true;
        }

        /// <summary>
        /// Created in InitReader; its callback performs a synthetic trigger release when key
        /// repeats stop arriving.
        /// </summary>
        private RepeatingAsyncFunction _downTimer;

        /// <summary>
        /// True between trigger press and release or timer expiry, so key repeats do not start the
        /// action again; WriteTagsInt with immediately also sets it.
        /// </summary>
        private bool keyDowned;
        /// <summary>
        /// True from a successful write start until StopWriting; WriteTagsInt refuses new writes
        /// while it is set.
        /// </summary>
        private bool writing;
        /// <summary>
        /// Set by StartReading and consumed by the first trigger release in Press mode, so that
        /// release does not stop the scan it just started.
        /// </summary>
        private bool starting;

        /// <summary>
        /// The first trigger press starts the action and the timer, and each auto-repeat event
        /// restarts the timer. Trigger keys are marked Handled so they do not reach other handlers.
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (reader == null || !turnedOn || searching)
            {
                return;
            }

            if (e.Event.RepeatCount > 0) // если повторения прошли - то мы перезапускаем таймер 
            {
                if (!IsTriggerKey(e.KeyCode)) return;
                // Repeats are ignored once the timer is no longer running, for example after it
                // has already fired a synthetic release.
                if (!this._downTimer.Started) return;

                this._downTimer.Stop();
                this._downTimer.Start(false);
            }
            else if (IsTriggerKey(e.KeyCode))
            {
                if (!this.keyDowned)
                {
                    this.keyDowned = true;
                    this.ProcessStartStopByTrigger(true);

                    this._downTimer.Start(false);
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// A trigger release ends the press only if keyDowned is still set, so a release after the
        /// timer fired does nothing. Repeat-count events are ignored.
        /// </summary>
        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (reader == null || !turnedOn || searching)
            {
                return;
            }

            if (e.Event.RepeatCount > 0)
            {
                return;
            }
            else if (IsTriggerKey(e.KeyCode))
            {
                if (this.keyDowned)
                {
                    this.keyDowned = false;

                    this.ProcessStartStopByTrigger(false);

                    this._downTimer.Stop();
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Set RfidReader device status
        /// </summary>
        private void SetState(RfidReaderState state)
        {
            // OnStateChanged is raised only on a real change, between two log entries.
            if (this.state != state)
            {
                this.state = state;

                Log.Write("Before state change - state = " + state.ToString(), Log.LogType.Info);

                OnStateChanged();

                Log.Write("After state change - state = " + state.ToString(), Log.LogType.Info);
            }
        }

        /// <summary>
        /// Allow to perform select operation before inventory
        /// </summary>
        private void SetSingulationControl(MelleVia.InventorySession session, bool usingAwareSelection)
        {
            // Failures to list antennas or to get or set an antenna's control are swallowed, and
            // that antenna is skipped.
            short[] anntoneIDs = null;
            try
            {
                anntoneIDs = reader.Config.Antennas.GetAvailableAntennas();
            }
            catch (System.Exception)
            {
            }

            if (anntoneIDs != null && anntoneIDs.Length > 0)
            {
                foreach (short id in anntoneIDs)
                {
                    Antennas.SingulationControl s1_singulation = null;
                    try
                    {
                        s1_singulation = reader.Config.Antennas.GetSingulationControl(id);
                    }
                    catch (System.Exception)
                    {
                    }
                    if (s1_singulation != null)
                    {
                        s1_singulation.Session = FromSession(session);
                        // in case of EPCIDs only, there is no data after EPCID
                        s1_singulation.TagTransitTime = 0;
                        // Zero transit time and a population of 100 are fixed for every session.
                        s1_singulation.TagPopulation = 100;

                        // state aware singulation 
                        // false - perform select and inventory operation without state aware singulation
                        // true - perform select and inventory operation using state aware singulation
                        s1_singulation.Action.SetPerformStateAwareSingulationAction(usingAwareSelection);

                        // sl flag
                        // 0 = SL All (asserted or not asserted)
                        s1_singulation.Action.SLFlag = SL_FLAG.SlAll;

                        // Inventory state
                        // In inventory scenario where there is only single End Point, Zebra recommendation is to set Inventoried S0 target as {B, A}
                        s1_singulation.Action.InventoryState = session == InventorySession.S0 ? INVENTORY_STATE.InventoryStateAbFlip : INVENTORY_STATE.InventoryStateA;

                        // set singulation configurations
                        try
                        {
                            reader.Config.Antennas.SetSingulationControl(id, s1_singulation);
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any session value not listed falls back to S0.
        /// </summary>
        private Com.Zebra.Rfid.Api3.SESSION FromSession(MelleVia.InventorySession session)
        {
            switch (session)
            {
                case InventorySession.S0:
                    return Com.Zebra.Rfid.Api3.SESSION.SessionS0;
                case InventorySession.S1:
                    return Com.Zebra.Rfid.Api3.SESSION.SessionS1;
                case InventorySession.S2:
                    return Com.Zebra.Rfid.Api3.SESSION.SessionS2;
                case InventorySession.S3:
                    return Com.Zebra.Rfid.Api3.SESSION.SessionS3;
                default:
                    return Com.Zebra.Rfid.Api3.SESSION.SessionS0;
            }
        }

        public override void StartReading()
        {
            // Only a Ready reader can start, so a second start while Listening or Writing is
            // ignored.
            if (state != RfidReaderState.Ready) return;

            starting = true;
            // Очищаем мапу, чтобы избежать лишнего расхода памяти
            sessionTags.Clear();

            if (cmdRead == null) return;

            // Listening is set before the work item runs, so a second trigger press already sees a
            // non-Ready state and does not start again.
            SetState(RfidReaderState.Listening);

            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {

                    lock (lockReadStop)
                    {
                        cmdRead.DataBind();

                        var mani = new MelleVia.LLRP.Command(this.cmdRead);
                        // The scan is an inventory unless some read targets a bank other than None
                        // or EPC. For example, EPC-only reads run as an inventory, while any TID
                        // or User read makes it an access read.
                        bool isInventoryScan = true;
                        foreach (var item in mani.Reads)
                        {
                            if (item.BankId != RfidBankId.None && item.BankId != RfidBankId.Epc)
                            {
                                isInventoryScan = false;
                                break;
                            }
                        }
                        
                        // ScanRead2 starts the reader while lockReadStop is still held, so tag
                        // events and StopReading wait until it returns.
                        ScanRead2(isInventoryScan, mani);
                    }
                }
                catch (System.Exception err)
                {
                    // If starting fails, the state returns to Ready and the failure goes to
                    // OnFailedRead.
                    Log.Write("Запуск чтения не удался", err, Log.LogType.Error);
                    SetState(RfidReaderState.Ready);
                    OnFailedRead(cmdRead, err);
                }
            });
        }

        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            // A null command or one without bank parameters throws. A disabled reader, a non-Ready
            // state or a write already running returns silently.
            if (command == null) throw new ArgumentNullException("command");
            if (command.WriteParams.Count == 0) throw new ArgumentException("Банки для записи не заданы.");
            if (!Enabled || state != RfidReaderState.Ready || state == RfidReaderState.Writing || writing) return;

            // From here the trigger drives writes instead of reads, until OnLeaveRfidAction clears
            // the flag.
            isWritingAction = true;

            LoadBannedTags();
            SetSingulationControl(InventorySession.S0, false);
            cmdWrite = command;

            if (immediately)
            {
                // Marks the trigger as held, so a trigger press does not start a second write and
                // a trigger release calls StopWriting.
                keyDowned = true;
                StartWriting();
            }
        }

        private void StartWriting()
        {
            lock (writeLock)
            {
                try
                {
                    // Checked again under writeLock because trigger presses can reach here
                    // independently of WriteTagsInt.
                    if (!Enabled || state != RfidReaderState.Ready || state == RfidReaderState.Writing) return;

                    SetState(RfidReaderState.Writing);

                    cmdWrite.DataBind();

                    var command = new MelleVia.LLRP.Command(cmdWrite);
                    bool lockContained = false;
                    int writesCount = 0;
                    bool epcWrite = false;
                    // Only writes that carry data count toward writesCount and the lock check.
                    foreach (AccessWrite item in command.Writes)
                    {
                        if (item.Data != null && item.Data.Length > 0)
                        {
                            writesCount++;
                            lockContained |= item.Lock == LockPayload.Lock;
                            epcWrite |= item.Lock == LockPayload.PermaLock;
                        }
                    }

                    if (lockContained && !IsOnlyTID()) throw new System.Exception("Блокирование меток разрешено только при наличии единственного фильтра по TID");

                    ThreadPool.QueueUserWorkItem(x =>
                    {
                        try
                        {
                            bool success = Write2(command);

                            // A failure after cancellation ends quietly with no callback; the
                            // finally block still stops access and restores Ready.
                            if (writeCanceled && !success)
                            {
                                return;
                            }

                            if (!success) throw new System.Exception("Ошибка WriteData");

                            // StopWriting resets the flags before OnSuccessfulWrite, so the
                            // callback can start a new write.
                            StopWriting();

                            OnSuccessfulWrite(cmdWrite);
                        }
                        catch (System.Exception err)
                        {
                            // When the failure came from locked tag memory, a toast is shown on
                            // the UI thread through FormStack in addition to the log entry.
                            if(this.tagLockedError)
                            {
                                Log.Write("Запись метки не удалась. Метка защищена от записи!", err, Log.LogType.Error);

                                FormStack.InvokeIfNeeded(() =>
                                {
                                    Toast.MakeText(FormStack.OwnerForm, "Метка защищена от записи!!! Попробуйте другую метку", ToastLength.Long).Show();
                                }, false);
                            }
                            else
                            {
                                Log.Write("Запись метки не удалась.", err, Log.LogType.Error);
                            }                    

                            StopWriting();

                            OnFailedWrite(cmdWrite, err);
                        }
                        finally
                        {
                            // Whatever the outcome, any access operation is stopped and the state
                            // returns to Ready.
                            try
                            {
                                reader.Actions.TagAccess.StopAccess();
                            }
                            catch (System.Exception)
                            {
                            }

                            SetState(RfidReaderState.Ready);
                        }
                    });

                    writing = true;
                }
                catch (System.Exception err)
                {
                    // Synchronous failures such as DataBind or the lock check restore Ready, reset
                    // the write flags and report through OnFailedWrite.
                    Log.Write("Запуск записи метки не удался.", err, Log.LogType.Error);

                    SetState(RfidReaderState.Ready);
                    StopWriting();

                    OnFailedWrite(cmdWrite, err);
                }
            }
        }

        private void StopWriting()
        {
            lock (writeLock)
            {
                // writeCanceled makes repeated stops harmless; only the first stop after Write2
                // clears the flag has an effect.
                if (writeCanceled) return;   // Stop already performed

                writeCanceled = true;

                if (this.writeEvent != null)
                {
                    // Wakes Write2 from its current wait; Write2 then sees writeCanceled and ends
                    // its retry loop.
                    this.writeEvent.Set();
                }

                keyDowned = false;
                writing = false;
            }
        }

        private void StopScan2(bool isInventoryScan)
        {
            // Stops either the inventory or the access operation, then purges buffered tags,
            // retrying through SafeInnerInvoke.
            SafeInvokeReaderFunction(() =>
            {
                if (isInventoryScan)
                {
                    reader.Actions.Inventory.Stop();
                }
                else
                {
                    reader.Actions.TagAccess.StopAccess();
                }
                reader.Actions.PurgeTags();
            });
        }

        public override void StopReading()
        {
            lock (lockReadStop)
            {
                // Ready is set before stopping the hardware, so late tag events fail the Listening
                // check in OnEventRead and are dropped.
                if (state != RfidReaderState.Listening) return;

                if (state != RfidReaderState.Ready) SetState(RfidReaderState.Ready);

                sessionTags.Clear();
                keyDowned = false;
                StopScan2(isInventoryScan);
            }
        }

        private void ProcessStartStopByTrigger(bool start)
        {
            if (this.reader == null) return;

            // Write mode takes precedence over the trigger mode: press starts a write and release
            // cancels it.
            if (isWritingAction)
            {
                if (start)
                {
                    StartWriting();
                }
                else
                {
                    StopWriting();
                }

                return;
            }

            switch (base.TriggerMode)
            {
                // Hold: the scan runs only while the trigger is held.
                case RfidTriggerMode.Hold:
                    if (start)
                    {
                        StartReading();
                    }
                    else
                    {
                        StopReading();
                    }
                    break;

                // Press toggles the scan. The first press starts it and sets starting; the first
                // release only clears starting; the second press is ignored while Listening; the
                // second release stops.
                case RfidTriggerMode.Press:
                    if (start) // если нажали кнопку - то стартуем чтение
                    {
                        if (state == RfidReaderState.Ready)
                        {
                            StartReading();
                        }
                    }
                    else  // если отпустили кнопку - то стопим чтение
                    {
                        if (starting)
                        {
                            starting = false;
                            return;
                        }

                        StopReading();
                    }
                    break;
            }
        }

        private bool IsOnlyTID()
        {
            return true;
        }

        private bool IsAllWritesDone(bool [] values)
        {
            // AND over all entries; an empty array gives true.
            bool result = true;
            foreach (var it in values)
            {
                result &= it;
            }

            return result;
        }

        /// <summary>
        /// Returns true only when every write that has data, and the lock when one is requested,
        /// reports AccessSuccess. The whole sequence is retried until it succeeds, is canceled or
        /// hits locked memory, waiting up to 5 s per operation.
        /// </summary>
        private bool Write2(MelleVia.LLRP.Command command)
        {
            bool result = false;
            try
            {
                Console.WriteLine("StartWrite2");
                AccessFilter accessFilter = null;
                // Each prefilter overwrites pattern A, so only the last one filters the access.
                // With no prefilters the filter is null and the write goes to any tag in the
                // field.
                if (command.Prefilters != null && command.Prefilters.Count > 0)
                {
                    accessFilter = new AccessFilter();
                    // Используем выборку A
                    foreach (PreFilter item in command.Prefilters)
                    {
                        accessFilter.AccessFilterMatchPattern = FILTER_MATCH_PATTERN.A;
                        accessFilter.TagPatternA.SetTagPattern(item.Data);
                        accessFilter.TagPatternA.BitOffset = item.OffsetInBits;
                        accessFilter.TagPatternA.MemoryBank = ToMemoryBank(item.BankId);
                        accessFilter.TagPatternA.TagPatternBitCount = item.LengthInBits;
                        // настраиваем выборку как надо
                        byte[] mask = new byte[item.Data.Length];
                        for (int i = 0; i < mask.Length; i++)
                        {
                            mask[i] = 0xFF;
                        }

                        accessFilter.TagPatternA.SetTagMask(mask);
                        accessFilter.TagPatternA.TagMaskBitCount = item.LengthInBits;
                    }
                }

                writeEvent = new ManualResetEvent(false);

                do
                {
                    // Clearing writeCanceled here arms StopWriting for this attempt.
                    tagLockedError = false;
                    writeCanceled = false;
                    
                    Dictionary<RfidBankId, LOCK_PRIVILEGE> lockParams = new Dictionary<RfidBankId, LOCK_PRIVILEGE>();

                    bool isSuccess = false;

                    bool isFirstWrite = true;

                    // One result per write; writes without data are marked true so they do not
                    // block the writes after them.
                    bool [] isWriteSucess = new bool[command.Writes.Count];

                    for (int i = 0; i < command.Writes.Count; i++)
                    {
                        if (writeCanceled)
                        {
                            isSuccess = false;
                            break;
                        }

                        // The next write is not tried once the previous one failed.
                        if (!isFirstWrite)
                        {
                            if (!isWriteSucess[i - 1])
                            {
                                isSuccess = false;
                                break;
                            }
                        }

                        AccessWrite item = command.Writes[i];

                        if (item.DataLength > 0 && item.Data.Length > 0)
                        {
                            tagLockedError = false;

                            string data = HexString.GetString(BitStream.RotateBytes(item.Data));

                            var writeAccessParams = new TagAccess.WriteAccessParams(new TagAccess());

                            writeAccessParams.MemoryBank = ToMemoryBank(item.BankId);
                            writeAccessParams.Offset = item.OffsetInWords;
                            writeAccessParams.AccessPassword = (long)command.AccessPassword;

                            // An EPC write at word 0 drops the first 16-bit word of data (4 hex
                            // characters) and starts at word 1, leaving word 0 unwritten.
                            if (item.BankId == RfidBankId.Epc && item.OffsetInWords == 0)
                            {
                                // В случае записи EPC ключа нужно писать его с третьего слова (так возможно сделать на всех счётчиках)
                                writeAccessParams.Offset = 1;
                                data = data.Substring(4);
                            }

                            // Length in 16-bit words is the hex length divided by 4; 24 hex
                            // characters give 6 words.
                            writeAccessParams.WriteDataLength = data.Length / 4;
                            writeAccessParams.SetWriteData(data);

                            // Both Lock and PermaLock ask for a permanent lock. A second lock for
                            // the same bank makes Add throw, which the outer catch turns into a
                            // false result.
                            if (item.Lock == LockPayload.Lock || item.Lock == LockPayload.PermaLock)
                            {
                                lockParams.Add(item.BankId, LOCK_PRIVILEGE.LockPrivilegePermaLock);
                            }
                            
                            try
                            {
                                // GataPro8551 need to be stopped prior to f=write and lock operation. otherwise it returns empty port error
                                // see thi spost https://stackoverflow.com/questions/42142677/zebra-rfid-reader-barcode-session-empty-port-error
                                reader.Actions.TagAccess.StopAccess();
                            }
                            catch(System.Exception ex)
                            {
                                Log.Write("StopAccess failed", ex, Log.LogType.Error);
                            }

                            // GataPro8551 cannot unlock single tag, every tag must be lock or not at atime,ao lock or unlock them at all
                            writeEvent.Reset();
                            isWriteProcess = true;
                            this.writeAccessDone = false;
                            try
                            {
                                reader.Actions.TagAccess.WriteEvent(writeAccessParams, accessFilter, null);
                            }
                            catch(System.Exception ex)
                            {
                                Log.Write("WriteEvent failed", ex, Log.LogType.Error);
                            }
                            // If no result arrives within 5 s, writeAccessDone stays false and the
                            // attempt counts as failed.
                            writeEvent.WaitOne(5000);
                            isWriteProcess = false;

                            if (isFirstWrite)
                            {
                                isFirstWrite = false;
                                isSuccess = this.writeAccessDone;
                            }
                            else
                            {
                                isSuccess &= this.writeAccessDone;
                            }

                            // A cancel during the last write keeps its result; a cancel earlier in
                            // the list fails the attempt.
                            if (writeCanceled)
                            {
                                if (i + 1 >= command.Writes.Count)
                                {
                                    break;
                                }
                                else
                                {
                                    isSuccess = false;
                                    break;
                                }
                            }

                            isWriteSucess[i] = this.writeAccessDone;

                            // Locked memory ends this attempt, and the loop condition ends the
                            // retries as well.
                            if (tagLockedError)
                            {
                                break;
                            }
                        }
                        else
                        {
                            isWriteSucess[i] = true;
                        }
                    }

                    if (!writeCanceled)
                    {
                        // The lock runs only when nothing was canceled, every write succeeded and
                        // at least one lock was asked for; a single LockEvent covers every bank.
                        if (IsAllWritesDone(isWriteSucess) && lockParams.Count > 0)
                        {
                            var lockAccessParams = new TagAccess.LockAccessParams(new TagAccess());
                            lockAccessParams.AccessPassword = (long)command.AccessPassword;

                            foreach (var item in lockParams)
                            {
                                lockAccessParams.SetLockPrivilege(ToLockDataField(item.Key), item.Value);
                            }
                            writeEvent.Reset();
                            isWriteProcess = true;
                            this.writeAccessDone = false;
                            // GataPro8551 need to be stopped prior to f=write and lock operation. otherwise it returns empty port error
                            // see thi spost https://stackoverflow.com/questions/42142677/zebra-rfid-reader-barcode-session-empty-port-error
                            try
                            {
                                reader.Actions.TagAccess.StopAccess();
                            }
                            catch (System.Exception ex)
                            {
                                Log.Write("StopAccess failed", ex, Log.LogType.Error);
                            }
                            try
                            {
                                reader.Actions.TagAccess.LockEvent(lockAccessParams, accessFilter, null);
                            }
                            catch (System.Exception ex)
                            {
                                Log.Write("LockEvent failed", ex, Log.LogType.Error);
                            }

                            writeEvent.WaitOne(5000);
                            isWriteProcess = false;
                            isSuccess &= this.writeAccessDone;
                        }
                    }

                    result = isSuccess;
                }
                while (!result && !writeCanceled && !this.tagLockedError);
            }
            catch (System.Exception err)
            {
                Log.Write("Write2 error", err, Log.LogType.Error);
            }
            finally
            {
                // isWriteProcess is cleared before the event is disposed, so OnEventStatus no
                // longer sets it afterwards.
                isWriteProcess = false;
                writeEvent.Dispose();
                writeEvent = null;
            }

            return result;
        }

        /// <summary>
        /// Banks other than EPC, TID and User map to the access password field.
        /// </summary>
        private LOCK_DATA_FIELD ToLockDataField(RfidBankId bankId)
        {
            switch (bankId)
            {
                case RfidBankId.Epc:
                    return LOCK_DATA_FIELD.LockEpcMemory;
                case RfidBankId.Tid:
                    return LOCK_DATA_FIELD.LockTidMemory;
                case RfidBankId.User:
                    return LOCK_DATA_FIELD.LockUserMemory;
                default:
                    return LOCK_DATA_FIELD.LockAccessPassword;
            }
        }

        /// <summary>
        /// Any unlisted bank falls back to the EPC bank.
        /// </summary>
        private MEMORY_BANK ToMemoryBank(RfidBankId id)
        {
            switch (id)
            {
                case RfidBankId.Reserved:
                    return MEMORY_BANK.MemoryBankReserved;
                case RfidBankId.Epc:
                    return MEMORY_BANK.MemoryBankEpc;
                case RfidBankId.Tid:
                    return MEMORY_BANK.MemoryBankTid;
                case RfidBankId.User:
                    return MEMORY_BANK.MemoryBankUser;
                default:
                    return MEMORY_BANK.MemoryBankEpc;
            }
        }

        /// <summary>
        /// Unmatched banks give None, which makes OnEventRead skip decoding bank data.
        /// </summary>
        private RfidBankId FromMemoryBank(MEMORY_BANK memory_bank)
        {
            if (memory_bank == MEMORY_BANK.MemoryBankEpc) return RfidBankId.Epc;
            if (memory_bank == MEMORY_BANK.MemoryBankTid) return RfidBankId.Tid;
            if (memory_bank == MEMORY_BANK.MemoryBankUser) return RfidBankId.User;
            if (memory_bank == MEMORY_BANK.MemoryBankReserved) return RfidBankId.Reserved;
            return RfidBankId.None;
        }

        /// <summary>
        /// Scales an index to 0–100 with rounding; index 150 of maximum 300 gives 50, and 98 of 299
        /// gives 33.
        /// </summary>
        private static int NormalizeRawPowerValue(int rawValue, int maxRawValue)
        {
            return (int)System.Math.Round(100f * rawValue / maxRawValue);
        }

        /// <summary>
        /// The product is computed as long, then truncated; 50 with maximum 300 gives 150.
        /// </summary>
        private static short ConvertFromNormalizedToRawPowerValue(uint normalizedValue, int maxRawValue)
        {
            return (short)(((long)normalizedValue) * maxRawValue / 100);
        }

        /// <summary>
        /// cmdRead is set by ReadTags and used by StartReading and the read callbacks; cmdWrite is
        /// set by WriteTagsInt and cleared by ReadTags.
        /// </summary>
        private RfidReadCommand cmdRead;
        private RfidWriteCommand cmdWrite;
        private MelleVia.LLRP.Command currentCommand;

        private bool isInventoryScan = false;
        private bool stopingReading = false;

        /// <summary>
        /// True from WriteTagsInt until OnLeaveRfidAction; while set, trigger events start and stop
        /// writes instead of reads.
        /// </summary>
        bool isWritingAction = false;

        /// <summary>
        /// Cleared at the start of each write; set by OnEventRead on a locked-memory status, it
        /// ends Write2's retries and selects the locked-tag message.
        /// </summary>
        bool tagLockedError = false;

        /// <summary>
        /// Result of the operation Write2 is waiting on; only AccessSuccess or an AccessStop status
        /// event sets it to true.
        /// </summary>
        bool writeAccessDone = false;
    }
}
