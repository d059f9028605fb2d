/*
 * Base class for Android RFID reader drivers. It turns trigger-key presses and read, write and
 * search commands into calls on abstract hardware hooks that subclasses implement. Commands pass
 * to the nested RfidReaderExtendedData, which converts them into ReadData or WriteData on a
 * thread-pool thread and calls the prepare hooks; the trigger key then starts or stops the
 * prepared action. InternalState gates every start and stop method and raises OnStateChanged
 * whenever it is set. Writing tries every bank write against every filter, retrying while a hook
 * returns None and checking the shared cancellation token between steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using Android.Content;
using Android.OS;
using Android.Views;
using Alnotor.CompactForms;
using MelleVia;
using MelleVia.LLRP;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Utils;

using Object = System.Object;

namespace Alnotor.Compact.Hardware.RFIDTools
{
    internal abstract class RfidReaderExtended : RfidReader, IRfidToolsInterface
    {
        /// <summary>
        /// Read from FormStack on every access rather than stored, so it follows whatever that
        /// property currently returns.
        /// </summary>
        protected Android.Content.Context Context
        {
            get { return FormStack.ApplicationContext; }
        }
        /// <summary>
        /// Holds the state of the current action: the converted ReadData or WriteData, the
        /// two-press toggle flag and a waiter event. The Process methods only queue work on the
        /// thread pool, so they return before the command has been converted or prepared.
        /// </summary>
        protected class RfidReaderExtendedData : RfidData
        {
            internal ReadData ReadData;
            internal WriteData WriteData;
            private readonly RfidReaderExtended _rfidReaderExtended;
            private bool _started;
            public RfidReaderExtendedData(RfidReaderExtended reader)
                : base(reader)
            {
                _rfidReaderExtended = reader;
            }
            /// <summary>
            /// Maps a start or stop request onto the current action. None and Search do nothing, so
            /// the trigger never affects a search, which ProcessSearch starts by itself. Any other
            /// enum value throws.
            /// </summary>
            private void ToggleReadWrite(bool start)
            {
                switch (CurrentAction)
                {
                    case RfidState.Read:
                        if (start)
                            Reader.StartReading();
                        else
                            Reader.StopReading();
                        break;
                    case RfidState.Write:
                        if (start)
                            Reader.StartWriting();
                        else
                            Reader.StopWriting();
                        break;
                    case RfidState.None:
                        break;
                    case RfidState.Search:
                        // Not supported
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            /// <summary>
            /// OnePress starts on press and stops on release. TwoPress ignores releases, and each
            /// press flips _started: the first press starts, the second stops, the third starts
            /// again. Each call is queued separately, so a press and its release can run on
            /// different pool threads.
            /// </summary>
            public override void ProcessTrigger(bool pressed)
            {
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    switch (_rfidReaderExtended.TriggerMode)
                    {
                        case RfidTriggerMode.OnePress:
                            ToggleReadWrite(pressed);
                            break;
                        case RfidTriggerMode.TwoPress:
                            if (pressed)
                            {
                                _started = !_started;
                                ToggleReadWrite(_started);
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                });
            }

            /// <summary>
            /// Sets ReadCommand first because ReadData is built from it by the implicit conversion,
            /// which data-binds the command and builds the LLRP command. Reading itself waits for
            /// the trigger.
            /// </summary>
            public override void ProcessRead(RfidReadCommand command, bool async = true)
            {
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    LoadBannedTags();
                    ReadCommand = command;
                    CurrentAction = RfidState.Read;
                    ReadData = ReadCommand;
                    _rfidReaderExtended.RfidPrepareReading(ReadData);
                });
            }
            public override void ProcessWrite(RfidWriteCommand command, bool immediately)
            {
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        LoadBannedTags();
                        CurrentAction = RfidState.Write;
                        WriteCommand = command;
                        WriteData = command;
                        // IsValid is false when every write or every filter has zero length, and
                        // also when either collection is empty, since All returns true on an empty
                        // sequence.
                        if (WriteData.IsValid == false)
                        {
                            // Fail fast
                            _reader.OnFailedWrite(WriteCommand, new Exception("No tags to write!"));
                            return;
                        }
                        _rfidReaderExtended.RfidPrepareWriting(WriteData);
                        // StartWriting runs the whole write loop on this pool thread and ends in
                        // StopWriting. Clearing CurrentAction afterwards makes later triggers do
                        // nothing in ToggleReadWrite.
                        if (immediately)
                        {
                            Reader.StartWriting();
                            CurrentAction = RfidState.None;
                            Reader.InternalState = RfidReaderState.Ready;
                        }
                    }
                    catch (ArgumentException e)
                    {
                        Log.Write(e, Log.LogType.Error);
                        Baloon.ShowError("Failed to write a tag! Data is too big.");
                        _reader.OnFailedWrite(command, e);
                    }
                    catch (Exception e)
                    {
                        Baloon.ShowError("Failed to write a tag!");
                        Log.Write(e, Log.LogType.Error);
                        _reader.OnFailedWrite(command, e);
                    }
                });
            }
            /// <summary>
            /// Unlike ProcessRead, reading starts at once without waiting for the trigger, because
            /// ToggleReadWrite ignores the Search action.
            /// </summary>
            public override void ProcessSearch(RfidReadCommand command, bool async = true)
            {
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    LoadBannedTags();
                    ReadCommand = command;
                    CurrentAction = RfidState.Search;
                    ReadData = ReadCommand;
                    _rfidReaderExtended.RfidPrepareReading(ReadData);
                    _rfidReaderExtended.StartReading();
                });
            }
            /// <summary>
            /// Clearing _started makes the next TwoPress press start rather than stop. The waiter
            /// is also reset so a later Wait blocks again.
            /// </summary>
            public override void Reset()
            {
                _started = false;
                ReadData = null;
                WriteData = null;
                _waiter.Reset();
                base.Reset();
            }

            /// <summary>
            /// Manual-reset event driven only through SetWaiter and ResetWaiter; once set, it stays
            /// signalled until reset.
            /// </summary>
            private readonly ManualResetEventSlim _waiter = new ManualResetEventSlim();
            /// <summary>
            /// Returns true if the event is set within msTimeout (-1 waits without limit). It
            /// returns false on timeout or cancellation. The internal CancellationToken is used
            /// only when no token is passed and useInternalToken is true.
            /// </summary>
            public bool Wait(CancellationToken? token = null, bool useInternalToken = false, int msTimeout = -1)
            {
                if (token == null && useInternalToken) token = CancellationToken;
                try
                {
                    return _waiter.Wait(msTimeout, token ?? CancellationToken.None);
                }
                catch (OperationCanceledException)
                {
                    return false;
                }
            }
            public void SetWaiter()
            {
                _waiter.Set();
            }
            public void ResetWaiter()
            {
                _waiter.Reset();
            }
        }

        /// <summary>
        /// Key codes treated as trigger keys by the global key handlers; any other key goes to the
        /// base handlers.
        /// </summary>
        abstract protected HashSet<Keycode> TriggerKeys { get; }
        abstract protected void RfidRead(ReadData data);
        abstract protected void RfidStopReading();
        /// <summary>
        /// Returning None makes StartWriting call this again with the same arguments until it
        /// returns Success or Failure or the action is cancelled.
        /// </summary>
        abstract protected WriteResult RfidWrite(Filter target, WriteBankData bankData, Helpers.RfidData password);
        abstract protected WriteResult RfidWriteLock(Filter target, Helpers.RfidData password, RfidBankId bank, LockPayload lockType);
        abstract protected void RfidStopWriting();
        abstract protected void RfidInitialize();
        /// <summary>
        /// Raw hardware power range; TxPower maps percentages onto it.
        /// </summary>
        abstract protected uint MinPower { get; }
        abstract protected uint MaxPower { get; }
        abstract protected uint? RfidGetPower();
        abstract protected void RfidSetPower(uint power);
        /// <summary>
        /// When true, searches report raw tags directly and ShouldReadTag is told not to filter in
        /// software.
        /// </summary>
        abstract protected bool HardwareFiltering { get; }

        protected virtual void RfidPrepareWriting(WriteData data)
        { }
        protected virtual void RfidPrepareReading(ReadData data)
        { }
        protected virtual void RfidLeaveWriteAction(WriteData data)
        { }
        protected virtual void RfidLeaveReadAction(ReadData data)
        { }
        /// <summary>
        /// Default assumes a connection. Exceptions thrown here are caught by TryConnect and
        /// treated as not connected.
        /// </summary>
        protected virtual bool RfidConnect()
        {
            return true;
        }

        /// <summary>
        /// One static slot shared by every subclass. Asking for a type that does not match the
        /// cached object creates a new one and replaces it, so requesting A, B, then A again
        /// creates three objects.
        /// </summary>
        private static RfidReaderExtended _reader;
        public static T GetRfidReaderObject<T>()
            where T : RfidReaderExtended, new()
        {
            var result = _reader as T;
            if (result != null)
                return result;
            result = new T();
            _reader = result;
            return result;
        }

        /// <summary>
        /// Cached after the first call whatever T was used. Later calls return that first result
        /// without connecting again.
        /// </summary>
        private static bool? _rfidSupported;
        public static bool IsRfidSupported<T>()
            where T : RfidReaderExtended, new()
        {
            return _rfidSupported ?? (bool)(_rfidSupported = GetRfidReaderObject<T>().TryConnect());
        }

        protected RfidReaderExtendedData Data;
        /// <summary>
        /// In OnePress mode a key down (re)starts this function. If it runs before the next key
        /// down restarts it, it sends a release, clears keyDown and stops itself, so a lost key-up
        /// still ends the action.
        /// </summary>
        private readonly RepeatingAsyncFunction _pressTimeoutFunction;
        /// <summary>
        /// Set on the first trigger key down so that auto-repeated key downs trigger only once.
        /// </summary>
        private bool keyDown;

        private RfidReaderState _readerState;
        /// <summary>
        /// The setter raises OnStateChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public RfidReaderState InternalState
        {
            get { return _readerState; }
            set
            {
                _readerState = value;
                OnStateChanged();
            }
        }
        /// <summary>
        /// Data is created before the timeout function because the function's callback calls
        /// Data.ProcessTrigger.
        /// </summary>
        protected RfidReaderExtended()
        {
            Data = new RfidReaderExtendedData(this);
            _pressTimeoutFunction = new RepeatingAsyncFunction(() =>
            {
                Data.ProcessTrigger(false);
                keyDown = false;
                _pressTimeoutFunction.Stop();
            }, 1000);
        }

        public bool RfidConnected { get; protected set; }

        /// <summary>
        /// Called for each tag the hardware reports. A positive RSSI is negated, so 55 becomes -55.
        /// Any exception is logged and swallowed, so one bad tag does not end reading.
        /// </summary>
        protected void ProcessReadTag(ushort pc, string epc, int rssi, string bankData = "", int antennaId = 0)
        {
            try
            {
                if (rssi > 0)
                    rssi = -rssi;
                // A search with hardware filtering reports a simple tag at once, skipping decoding
                // and software filtering.
                if (HardwareFiltering && Data.CurrentAction == RfidData.RfidState.Search)
                {
                    OnTagFound(Data.ReadCommand, new[] { new RfidTagSimple { PeakRSSI = rssi, TagId = epc } });
                    return;
                }
                var tag = new RfidTagExpandable(this, antennaId, rssi, epc, pc)
                {
                    Command = Data.ReadData.ReadCommand,
                    FirstTimeSeen = DateTime.Now
                };
                // Inventory reads carry only the EPC. Other banks decode bankData at the read
                // offset.
                if (Data.ReadData.Bank != RfidBankId.InventoryBank)
                    tag.Decode(new RfidBankData(Data.ReadData.Bank, bankData, (int)Data.ReadData.Offset));
                if (ShouldReadTag(tag, Data.ReadData.ReadCommand, !HardwareFiltering))
                    OnSuccessfulRead(Data.ReadCommand, new RfidTag[] { tag });
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Error);
            }
        }

        public override RfidReaderCapabilities GetCapabilities()
        {
            return new RfidReaderCapabilities();
        }
        /// <summary>
        /// Reading and writing are allowed only while connected.
        /// </summary>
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
            get { return InternalState; }
        }

        /// <summary>
        /// Connects if needed, then moves through Initializing, the subclass hook and base
        /// initialization to Ready. Any exception marks the reader disconnected and in Error, after
        /// which the key handlers pass trigger keys to the base.
        /// </summary>
        public override void Initialize()
        {
            try
            {
                if (!RfidConnected)
                    TryConnect();
                InternalState = RfidReaderState.Initializing;
                RfidInitialize();
                base.Initialize();
                InternalState = RfidReaderState.Ready;
            }
            catch (Exception e)
            {
                RfidConnected = false;
                Log.Write(e, Log.LogType.Debug);
                InternalState = RfidReaderState.Error;
            }
        }
        private bool TryConnect()
        {
            try
            {
                RfidConnected = RfidConnect();
            }
            catch (Exception e)
            {
                RfidConnected = false;
                Log.Write(e, Log.LogType.Debug);
            }
            return RfidConnected;
        }

        /// <summary>
        /// Exposed in percent. A null hardware reading is reported as 0.
        /// </summary>
        public override uint TxPower
        {
            get
            {
                var power = RfidGetPower();
                if (power == null)
                    return 0;
                return Helpers.Power.PowerToPercent(power.Value, MinPower, MaxPower);
            }
            set { RfidSetPower(Helpers.Power.PercentToPower(value, MinPower, MaxPower)); }
        }

        /// <summary>
        /// Does nothing unless Reading. The token is cancelled before the stop hook so running
        /// loops see cancellation, then a fresh token is prepared before the state returns to
        /// Ready.
        /// </summary>
        public override void StopReading()
        {
            if (InternalState != RfidReaderState.Reading)
                return;
            Data.Cancel();
            RfidStopReading();
            Data.ResetCancelToken();
            InternalState = RfidReaderState.Ready;
        }
        public void StopWriting()
        {
            if (InternalState != RfidReaderState.Writing)
                return;
            Data.Cancel();
            RfidStopWriting();
            Data.ResetCancelToken();
            InternalState = RfidReaderState.Ready;
        }
        /// <summary>
        /// Starts only from Ready. The state is set to Reading before the hook, so if the hook
        /// throws, the failure is reported and StopReading can still stop it.
        /// </summary>
        public override void StartReading()
        {
            if (InternalState != RfidReaderState.Ready)
                return;
            try
            {
                Data.PrepareCancelToken();
                _sessionTags.Clear();
                InternalState = RfidReaderState.Reading;
                RfidRead(Data.ReadData);
            }
            catch (Exception e)
            {
                OnFailedRead(Data.ReadCommand, e);
                StopReading();
            }
        }
        /// <summary>
        /// Runs synchronously on the calling thread. With 2 writes and 3 filters it runs up to 6
        /// write sequences, skipping zero-length writes or filters. A Failure result throws,
        /// skipping the remaining pairs and reporting failure.
        /// </summary>
        public void StartWriting()
        {
            if (InternalState != RfidReaderState.Ready)
                return;
            try
            {
                if (!Data.WriteData.IsValid)
                {
                    OnFailedWrite(Data.WriteCommand, new Exception("No tags to write!"));
                    StopWriting();
                    return;
                }
                Data.PrepareCancelToken();
                _sessionTags.Clear();
                InternalState = RfidReaderState.Writing;
                // A cancellation return reports neither success nor failure and skips the
                // StopWriting call at the end of the method.
                if (Data.CancellationToken.IsCancellationRequested)
                    return;
                foreach (var bankData in Data.WriteData.Writes)
                {
                    if (Data.CancellationToken.IsCancellationRequested)
                        return;
                    if (bankData.Length == 0)
                        continue;
                    foreach (var filter in Data.WriteData.Filters)
                    {
                        if (Data.CancellationToken.IsCancellationRequested)
                            return;
                        if (filter.Length == 0)
                            continue;
                        WriteResult result;
                        // Retried while the hook returns None, stopping early if cancelled.
                        do
                        {
                            result = RfidWrite(filter, bankData, Data.WriteData.AccessPassword);
                            if (Data.CancellationToken.IsCancellationRequested)
                                return;
                        } while (result == WriteResult.None && !Data.CancellationToken.IsCancellationRequested);

                        if (result == WriteResult.Success && bankData.Lock != LockPayload.None)
                        {
                            // When the filter targets the bank just written, the lock uses a
                            // filter built from the written data, matching the tag's new contents.
                            var lockTarget = filter.Bank == bankData.Bank ? new Filter(bankData) : filter;
                            do
                            {
                                result = RfidWriteLock(lockTarget, Data.WriteData.AccessPassword, bankData.Bank, bankData.Lock);
                            } while (result == WriteResult.None && !Data.CancellationToken.IsCancellationRequested);
                        }

                        // A cancelled Failure is not thrown; the loop goes on, and the next
                        // cancellation check returns.
                        if (result == WriteResult.Failure && !Data.CancellationToken.IsCancellationRequested)
                            throw new Exception();
                    }
                }
                OnSuccessfulWrite(Data.WriteCommand);
            }
            catch (Exception e)
            {
                Baloon.ShowError("Failed to write a tag!");
                OnFailedWrite(Data.WriteCommand, e);
            }
            // Runs after both success and reported failure, returning the state to Ready.
            StopWriting();
        }
        public void CancelWriting()
        {
            StopWriting();
        }

        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            Data.ProcessWrite(command, immediately);
        }
        public override void ReadTags(RfidReadCommand command)
        {
            Data.ProcessRead(command);
        }
        public override void SearchTags(RfidReadCommand command)
        {
            Data.ProcessSearch(command);
        }

        /// <summary>
        /// Stops any running read or write, then calls the leave hook for the current action. Reset
        /// must come after the hook because it clears the ReadData or WriteData the hook receives.
        /// </summary>
        public override void OnLeaveRfidAction()
        {
            if (InternalState == RfidReaderState.Reading)
                StopReading();
            else if (InternalState == RfidReaderState.Writing)
                StopWriting();
            switch (Data.CurrentAction)
            {
                case RfidData.RfidState.Read:
                case RfidData.RfidState.Search:
                    RfidLeaveReadAction(Data.ReadData);
                    break;
                case RfidData.RfidState.Write:
                    RfidLeaveWriteAction(Data.WriteData);
                    break;
                case RfidData.RfidState.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            Data.Reset();
            base.OnLeaveRfidAction();
        }
        public override void OnEnterRfidAction()
        {
            // Clears a stale press so the first trigger after entering is not swallowed as a
            // repeat.
            keyDown = false;
            base.OnEnterRfidAction();
        }

        protected override void OnGlobalKeyUp(object sender, Android.Views.View.KeyEventArgs e)
        {
            // Trigger key ups without a matching trigger key down are dropped, which also stops a
            // key up after OnEnterRfidAction from stopping work.
            if (e.Event == null)
                return;
            // Non-trigger keys, and all keys while in Error, go to the base handler.
            if (!TriggerKeys.Contains(e.KeyCode) || InternalState == RfidReaderState.Error)
            {
                base.OnGlobalKeyUp(sender, e);
                return;
            }
            if (!keyDown)
                return;
            keyDown = false;
            _pressTimeoutFunction.Stop();
            Data.ProcessTrigger(false);
        }
        protected override void OnGlobalKeyDown(object sender, Android.Views.View.KeyEventArgs e)
        {
            if (e.Event == null)
                return;
            if (!TriggerKeys.Contains(e.KeyCode) || InternalState == RfidReaderState.Error)
            {
                base.OnGlobalKeyDown(sender, e);
                return;
            }
            // In OnePress mode every key down, including repeats, restarts the timeout, so holding
            // the key keeps the action alive.
            if (TriggerMode == RfidTriggerMode.OnePress)
            {
                _pressTimeoutFunction.Stop();
                _pressTimeoutFunction.Start(false);
            }
            if (keyDown)
                return;
            keyDown = true;
            Data.ProcessTrigger(true);
        }

        /// <summary>
        /// Tag selection by bank, bit offset, bit length and data. When built from a PreFilter it
        /// takes that filter's right-bit-order data. When built from a WriteBankData it creates a
        /// PreFilter from the reversed bytes.
        /// </summary>
        [DebuggerDisplay("{Data,nq}")]
        protected class Filter
        {
            internal PreFilter PreFilter { get; }
            internal RfidBankId Bank { get; }
            internal Helpers.RfidDataLength Length { get; }
            internal Helpers.RfidDataLength Offset { get; }
            internal Helpers.RfidData Data { get; }
            internal Filter(PreFilter filter)
            {
                PreFilter = filter;
                Bank = PreFilter.BankId;
                Length = PreFilter.LengthInBits;
                Offset = PreFilter.OffsetInBits;
                Data = PreFilter.GetRightBitOrderData();
            }

            internal Filter(WriteBankData writeData)
            {
                Bank = writeData.Bank;
                Length = writeData.Length;
                Offset = writeData.Offset;
                Data = writeData.Data;
                PreFilter = new PreFilter(Bank, Data.ReversedByteArray, (int)Offset, (int)Length);
            }
            public static implicit operator Filter(PreFilter data)
            {
                return new Filter(data);
            }
        }

        [DebuggerDisplay("{Data,nq}")]
        protected class WriteBankData
        {
            private WriteBankData(WriteBankData bankData)
            {
                Write = bankData.Write;
                Data = bankData.Data;
                Bank = bankData.Bank;
                Length = bankData.Length;
                Offset = bankData.Offset;
                Lock = bankData.Lock;
            }
            internal WriteBankData(AccessWrite write)
            {
                Write = write;
                Data = BitStream.RotateBytes(Write.Data);
                Bank = Write.BankId;
                Length = Write.DataLength * 8;
                Offset = Write.OffsetInWords * 16;
                Lock = Write.Lock;
            }
            internal AccessWrite Write { get; }
            internal RfidBankId Bank { get; }
            internal LockPayload Lock { get; }
            internal Helpers.RfidData Data { get; private set; }
            internal Helpers.RfidDataLength Length { get; private set; }
            internal Helpers.RfidDataLength Offset { get; private set; }

            /// <summary>
            /// Slices the data by byte indices, swapping a reversed range and returning this
            /// unchanged when out of bounds. With 8 data bytes, Length.Bytes 8 and Offset.Bytes 4,
            /// the range 2.. gives start 2 and end 8, Length (8-2)*8 = 48 and Offset (4+2)*8 = 48.
            /// </summary>
            internal WriteBankData this[Range range]
            {
                get
                {
                    try
                    {
                        int start = (range.Start.IsFromEnd ? Data.ByteArray.Length - range.Start.Value : range.Start.Value);
                        int end = (range.End.IsFromEnd ? Data.ByteArray.Length - range.End.Value : range.End.Value);
                        if (start > end)
                        {
                            var temp = start;
                            start = end;
                            end = temp;
                        }
                        if (start < 0 || end > Data.ByteArray.Length)
                            return this;
                        var result = new WriteBankData(this);
                        result.Data = Data.ByteArray[new Range(start, end)];
                        result.Length = (Length.Bytes - start) * 8;
                        result.Offset = (Offset.Bytes + start) * 8;
                        return result;
                    }
                    catch (IndexOutOfRangeException)
                    {
                        return this;
                    }
                }
            }
            /// <summary>
            /// Drops leading bytes so the write starts no earlier than offsetBytes. With
            /// Offset.Bytes 4 and offsetBytes 6, the first 2 bytes are dropped.
            /// </summary>
            internal WriteBankData WithMinOffset(int offsetBytes)
            {
                if (offsetBytes <= Offset.Bytes)
                    return this;
                offsetBytes = offsetBytes - Offset.Bytes;
                return this[offsetBytes..];
            }
            public static implicit operator WriteBankData(AccessWrite data)
            {
                return new WriteBankData(data);
            }
        }

        /// <summary>
        /// None means no result yet, and StartWriting retries on it.
        /// </summary>
        protected enum WriteResult
        {
            None,
            Failure,
            Success
        }

        /// <summary>
        /// Filters and Writes are lazy LINQ projections, so each enumeration creates new Filter and
        /// WriteBankData objects. IsValid enumerates both once at construction.
        /// </summary>
        protected class WriteData
        {
            internal RfidWriteCommand WriteCommand { get; }
            internal Command LlrpCommand { get; }
            internal IEnumerable<Filter> Filters { get; }
            internal IEnumerable<WriteBankData> Writes { get; }
            internal Helpers.RfidData AccessPassword { get; }
            internal Boolean IsValid { get; }
            public WriteData(RfidWriteCommand data)
            {
                WriteCommand = data;
                WriteCommand.DataBind();
                LlrpCommand = new Command(WriteCommand);
                Filters = LlrpCommand.Prefilters.Select(f => (RfidReaderExtended.Filter)f);
                Writes = LlrpCommand.Writes.Select(w => (RfidReaderExtended.WriteBankData)w);
                // Password bytes come in the platform's byte order.
                AccessPassword = BitConverter.GetBytes(LlrpCommand.AccessPassword);
                IsValid = !Writes.All(w => w.Length == 0) && !Filters.All(f => f.Length == 0);

            }
            public static implicit operator WriteData(RfidWriteCommand data)
            {
                return new WriteData(data);
            }
        }
        [DebuggerDisplay("{Bank.ToString(),nq}")]
        protected class ReadData
        {
            internal RfidReadCommand ReadCommand { get; }
            internal Command LlrpCommand { get; }
            internal Filter TagFilter { get; }
            internal AccessRead ReadTarget { get; }
            internal RfidBankId Bank { get; }
            internal Helpers.RfidDataLength Length { get; }
            internal Helpers.RfidDataLength Offset { get; }
            internal InventorySession Session { get; }
            internal Helpers.RfidData AccessPassword { get; }
            internal bool IsInventory{ get; }
            internal ReadData(RfidReadCommand readCommand)
            {
                ReadCommand = readCommand;
                ReadCommand.DataBind();
                LlrpCommand = new Command(readCommand);
                TagFilter = LlrpCommand.Prefilters.Count > 0 ? (Filter)LlrpCommand.Prefilters.Last() : null;
                ReadTarget = LlrpCommand.Reads.Last();
                Bank = ReadTarget.BankId;
                // Word counts become bits: 4 words gives a length of 64.
                Length = (Helpers.RfidDataLength)(ReadTarget.LengthInWords * 16);
                Offset = (Helpers.RfidDataLength)(ReadTarget.OffsetInWords * 16);
                Session = ReadCommand.Session;
                AccessPassword = BitConverter.GetBytes(ReadCommand.AccessPassword);
                IsInventory = Bank == RfidBankId.InventoryBank;
            }
            public static implicit operator ReadData(RfidReadCommand data)
            {
                return new ReadData(data);
            }
        }
    }
}
