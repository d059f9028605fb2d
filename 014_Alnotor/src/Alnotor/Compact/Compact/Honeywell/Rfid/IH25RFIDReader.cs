/*
 * Drives a Bluetooth-attached Honeywell RFID handle through the RfidManager service and adapts it
 * to the MelleVia.RfidReader base class. GetReader makes one shared instance, and Initialize
 * checks Bluetooth permission, discovers a device whose name starts with "ih", connects and waits
 * on the shared _mre event until the nested EventListener receives OnReaderCreated. Tag reports
 * from the listener are queued and drained on a thread-pool worker, which decodes and filters them
 * and then either raises read events or collects tags for writing. StartWriting collects nearby
 * tags for 1200 ms, then writes and optionally locks the configured banks on each tag, checking
 * the cancellation token between steps. The nested IH25RfidData holds antenna power, the target
 * bank and the collected tags, and maps library bank and lock values to the Honeywell ones.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Runtime;
using Alnotor.Compact.Hardware.RFIDTools;
using Alnotor.CompactForms;
using MelleVia;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Com.Honeywell.Rfidservice;
using Com.Honeywell.Rfidservice.Rfid;
using Com.Honeywell.Rfidservice.Rfid.Gen2;
using Session = Com.Honeywell.Rfidservice.Rfid.Gen2.Session;

#endregion

namespace Alnotor.Compact.Compact.Honeywell.Rfid
{
    /// <summary>
    /// RFID reader for IH25 devices using the Honeywell RFID management service
    /// </summary>
    internal class IH25RFIDReader: MelleVia.RfidReader, IRfidToolsInterface
    {
        #region private variables

        /// <summary>
        /// Set after the first creation attempt in GetReader, even a failed one, so later calls
        /// return the stored instance, possibly null, without retrying; Initialize also reads it.
        /// </summary>
        private static bool _init;
        private static IH25RFIDReader _rfidReader;
        /// <summary>
        /// Set by BleSearch when no device is found; GetReader checks it right after constructing
        /// and then stores null instead of the new instance.
        /// </summary>
        private static bool _rfidError;
        /// <summary>
        /// Lowercase prefix that discovered device names are matched against in BleSearch.
        /// </summary>
        private const  string IH_MODEL = "ih";

        private readonly RfidManager _manager;
        /// <summary>
        /// Honeywell reader object, null until OnReaderCreated assigns it; IsTurnedOn and every
        /// read, write, lock and antenna call depend on it.
        /// </summary>
        public Com.Honeywell.Rfidservice.Rfid.RfidReader _reader;
        private EventListener _listener;
        private readonly Context _context;
        /// <summary>
        /// Bounds passed to the Helpers.Power percent conversions for antenna power.
        /// </summary>
        private const  int Min = 500, Max = 3000;


        private RfidReaderState _state;

        #endregion

        #region Initialize methods

        private static readonly object _creatingLock = new object();
        /// <summary>
        /// Returns the shared instance and builds it only once; if another thread holds the
        /// creation lock, TryEnter fails and the current value, possibly still null, is returned at
        /// once instead of waiting.
        /// </summary>
        public static IH25RFIDReader GetReader(Context context)
        {
            if (_init || _rfidReader != null)
                return _rfidReader;
            if (!Monitor.TryEnter(_creatingLock))
                return _rfidReader;

            _rfidReader = new IH25RFIDReader(context);
            if (_rfidError)
                _rfidReader = null;
            _init = true;
            Monitor.Exit(_creatingLock);
            return _rfidReader;
        }


        /// <summary>
        /// Only binds the manager and the data helper; no connection is made until Initialize runs.
        /// </summary>
        public IH25RFIDReader(Context context)
        {
            _context = context;
            _manager = RfidManager.GetInstance(_context);
            RFIDData = new IH25RfidData(this);
        }

        private IH25RfidData RFIDData { get; }

        /// <summary>
        /// Reports on only when the base state agrees and the Honeywell reader object exists.
        /// </summary>
        public override bool IsTurnedOn
        {
            get { return base.IsTurnedOn && _reader != null; }
        }

        /// <summary>
        /// Called from OnReaderCreated once _reader is set, which InitAntenna needs. The trigger
        /// starts in barcode mode until TurnOn switches it, auto-reconnect is enabled, and the
        /// antenna gets its default power before base initialization.
        /// </summary>
        public void AfterConnect()
        {
            Baloon.ShowAnyway("IH device has been connected", 2000);
            var connectStatus = _manager.ConnectionState;
            _manager.ReaderAvailable();
            _manager.TriggerMode = TriggerMode.BarcodeScan;
            _manager.SetAutoReconnect(true);

            RFIDData.InitAntenna();
            base.Initialize();
        }

        private BluetoothDevice device;
        private bool bluetoothAllowed;

        /// <summary>
        /// Uses _mre twice: first to wait for the Bluetooth permission callback, then, after a
        /// reset, for discovery. It returns false when there is no main looper or Bluetooth is not
        /// allowed, skips discovery when the manager is not disconnected, and throws when no
        /// matching device turns up.
        /// </summary>
        public bool BleSearch(BluetoothInterface @interface)
        {
            bluetoothAllowed = false;
            @interface.Enabled = true;
            CheckBluetooth();
            if (_context.MainLooper == null)
                return false;
            // No timeout: this blocks until the permission callback or CheckBluetooth's exception
            // handler sets the event.
            _mre.Wait();
            if (!bluetoothAllowed)
                return false;
            _mre.Reset();
            if (ConnectionState.StateDisconnected == _manager.ConnectionState)
            {
                device = null;
                // The first callback runs per found device and stops at the first "ih" name; the
                // second runs when discovery ends, so the wait below ends early either way.
                @interface.DiscoverDevices(foundDevice =>
                    {
                        if (!foundDevice.Name.ToLower().StartsWith(IH_MODEL))
                            return;
                        device = foundDevice;
                        @interface.StopDiscover();
                        _mre.Set();
                        Baloon.ShowAnyway("IH device has been found", 2000);
                    },
                    () => { _mre.Set(); }
                );
                // Waits up to 5 seconds; if nothing matched, device stays null and the error path
                // below runs.
                _mre.Wait(5000);
                var address = device?.AddressString;
                if (device == null)
                {
                    @interface.StopDiscover();
                    _rfidError = true;
                    Baloon.ShowAnyway("Maybe the bluetooth handle is turned off", 2000);
                    throw new Exception("Unable to find reader!");
                }
            }

            return true;
        }

        /// <summary>
        /// Skips all work when a reader already exists on a live connection. Otherwise it registers
        /// a fresh listener, starts the connection on a pool thread and blocks up to 20 seconds for
        /// OnReaderCreated to set _mre.
        /// </summary>
        public override void Initialize()
        {
            if (_init && _manager.IsConnected && _reader != null)
                return;
            var bt = CommonDevice.Current.Bluetooth ?? new BluetoothInterface();
            BleSearch(bt);
            _mre.Reset();
            _listener = new EventListener(this);
            _manager.RemoveEventListener(_listener);
            Thread.Sleep(150);
            _manager.AddEventListener(_listener);

            ThreadPool.QueueUserWorkItem(tt =>
            {
                int delay = 0;
                // delay < 1 allows one pass: delay goes 0 to 1, the body runs once, and after the
                // 5 second sleep the loop exits.
                while (_reader == null && delay < 1)
                {
                    delay++;
                    if (ConnectionState.StateDisconnected == _manager.ConnectionState)
                        _manager.Connect(device.AddressString);
                    if (ConnectionState.StateConnecting == _manager.ConnectionState)
                        Thread.Sleep(100);

                    // If the connection finished during the short sleep, the reader is requested
                    // here too; OnDeviceConnected also requests it when the manager reports the
                    // connection.
                    if (ConnectionState.StateConnected == _manager.ConnectionState && _reader == null)
                    {
                        Thread.Sleep(150);
                        _manager.CreateReader();
                    }

                    Thread.Sleep(5000);
                }

                // Marks the reader off only after the single pass ends without OnReaderCreated
                // having stored a reader.
                if (_reader == null)
                    InternalState = RfidReaderState.ReaderOff;
            });
            // Returns when OnReaderCreated sets the event or after 20 seconds; a timeout is not
            // reported here, and the state may still turn to ReaderOff later from the worker.
            _mre.Wait(20000);
        }

        /// <summary>
        /// Runs the Bluetooth presence check and the permission request. bluetoothAllowed becomes
        /// true only when the device exposes a Bluetooth interface, and both the permission
        /// callback and the exception handler set _mre so BleSearch stops waiting.
        /// </summary>
        private void CheckBluetooth()
        {
            BTSearchForm.CheckHaveBluetoothAndDoAction(FormStack.OwnerForm, () =>
            {
                try
                {
                    FormStack.OwnerForm.CheckOrRequestPermissionsForBluetoothWorking(() =>
                    {
                        if (CommonDevice.Current.Bluetooth != null)
                        {
                            CommonDevice.Current.Bluetooth.Enabled = true;
                            bluetoothAllowed = true;
                        }
                        else
                        {
                            AudioPlayer.PlayError();
                            MessageBox.Show(LR.Get("Bluetooth interface is not available for this device."));
                        }

                        _mre.Set();
                    }, LR.Get("You have no rights to get the location and thus may not search for bluetooth devices! "));
                }
                catch (Exception)
                {
                    _mre.Set();
                }
            });
        }

        #endregion

        /// <inheritdoc />
        public override bool AllowTagReading
        {
            get { return true; }
        }

        /// <inheritdoc />
        public override bool AllowTagWriting
        {
            get { return true; }
        }

        /// <inheritdoc />
        public override uint TxPower
        {
            // Value is a percentage handled by RFIDData.Power; before the antenna exists it is
            // only saved.
            get
            {
                return RFIDData.Power;
            }
            set
            {
                RFIDData.Power = value;
            }
        }

        /// <inheritdoc />
        public override void TurnOff()
        {
            // Turning off only hands the trigger back to barcode scanning and does nothing while
            // disconnected; a running read is not stopped here.
            if (!_manager.IsConnected)
                return;
            _manager.TriggerMode = TriggerMode.BarcodeScan;
        }

        /// <inheritdoc />
        public override void TurnOn()
        {
            if (!_manager.IsConnected)
                return;

            // Switches the handle trigger to RFID mode; without a connection the call is ignored.
            _manager.TriggerMode = TriggerMode.Rfid;
        }

        public RfidReaderState InternalState
        {
            get { return _state; }
            // Every assignment raises OnStateChanged, even when the value does not change.
            set
            {
                _state = value;
                OnStateChanged();
            }
        }

        public override RfidReaderState State
        {
            get { return InternalState; }
        }

        /// <inheritdoc />
        public override void OnLeaveRfidAction()
        {
            RFIDData.Reset();

            base.OnLeaveRfidAction();
        }

        public override RfidReaderCapabilities GetCapabilities()
        {
            // No capabilities are reported; callers get null.
            return null;
        }

        /// <inheritdoc />
        public override void ReadTags(RfidReadCommand command)
        {
            // The session enum is cast to int and used as an index into Honeywell's
            // Session.Values(), so both orderings must match; session value 1 selects Values()[1].
            _reader.Session = Session.Values()[(int) command.Session];
            RFIDData.ProcessRead(command, true);
        }

        public override void OnEnterRfidAction()
        {
            base.OnEnterRfidAction();

            try
            {
                // Any failure while clearing is ignored so entering the action always completes.
                RFIDData?.ScannedTags?.Clear();
            }
            catch
            {
            }
        }

        public override void StartReading()
        {
            InternalState = RfidReaderState.Reading;
            _reader.SetOnTagReadListener(_listener);
            // Start time and the tagsRead counter feed the throughput line printed by StopReading.
            startReadingTime = DateTime.Now;
            _reader.Read(RFIDData.TargetBank, new TagReadOption {Data = true, Rssi = true});
        }

        public override void StopReading()
        {
            InternalState = RfidReaderState.ReaderOn;
            _reader.RemoveOnTagReadListener(_listener);
            _reader.StopRead();
            // tagsRead counts raw reports, including ones later filtered out: 300 reports over 2
            // seconds prints 150 tags/seconds. The counter is reset afterwards.
            Console.WriteLine($"Read ended. Avg: {tagsRead/ (DateTime.Now - startReadingTime).TotalSeconds} tags/seconds. Tags count: {tagsRead}");
            tagsRead = 0;
        }

        #region Read/Write methods

        /// <summary>
        /// Returns null to drop a report: when decoding or filtering rejects it, or when
        /// ShouldScanTag, given AllowRepeating, refuses the EPC.
        /// </summary>
        private RfidTag ProcessReadTag(TagReadData data)
        {
            var rfidTag = DecodeTagData(data);
            if (rfidTag == null)
                return null;
            return !RFIDData.ShouldScanTag(rfidTag.TagId, AllowRepeating) ? null : rfidTag;
        }

        /// <summary>
        /// Builds the tag from antenna, RSSI and EPC hex, and decodes the rotated additional data
        /// at RFIDData.Offset when the target bank is not EPC. In filtered mode every where-param
        /// of the current read command, otherwise of the write command, must match; missing params
        /// throw RfidInformationException, which ProcessTagsQueue shows to the user.
        /// </summary>
        private RfidTag DecodeTagData(TagReadData data)
        {
            string bytes =  HexString.GetBinaryString(BitStream.RotateBytes(data.GetAdditionData()));
            var tag = new RfidTagExpandable(this, data.Antenna, data.Rssi, data.EpcHexStr, ObjectIdentity.Decode(data.EpcHexStr));
            if (RFIDData.TargetBank != RfidBankId.Epc)
                tag.Decode(new RfidBankData(RFIDData.TargetBank, bytes, (int) RFIDData.Offset));

            if (RFIDData.SearchOption == RfidData.SearchOptions.Filtered)
            {
                RfidCommandParamCollection<RfidCommandWhereParam> whereParams;
                switch (RFIDData.CurrentAction)
                {
                    case RfidData.RfidState.Read:
                        whereParams = RFIDData.ReadCommand.WhereParams;
                        break;
                    case RfidData.RfidState.Write:
                        whereParams = RFIDData.WriteCommand.WhereParams;
                        break;
                    default:
                        whereParams = RFIDData.WriteCommand.WhereParams;
                        break;
                }

                var filters = whereParams;
                if (whereParams == null)
                    throw new RfidInformationException("SearchOptions is filtered without params!");

                if (!filters.All(filter => filter.IsTrue(tag)))
                    return null;
            }

            return tag;
        }

        /// <summary>
        /// Stores the tag under its EPC, replacing an existing entry only when the stored TID
        /// differs, so repeated reports of the same tag keep the first one.
        /// </summary>
        private void ProcessTagWrite(TagReadData data)
        {
            var tag = DecodeTagData(data);
            if (tag == null)
                return;
            var epc = tag.TagId;
            if (!RFIDData.Tags.ContainsKey(epc) || !RFIDData.Tags[epc].TID.BinaryString.Equals(tag.TID.BinaryString))
                RFIDData.Tags[epc] = tag;
        }

        /// <summary>
        /// Filled by the listener thread in RunProcessRead and emptied by the pool worker in
        /// ProcessTagsQueue.
        /// </summary>
        private readonly ConcurrentQueue<TagReadData> _tagsQueue = new ConcurrentQueue<TagReadData>();

        /// <summary>
        /// Shared signal for the permission check, discovery, reader creation and Initialize's
        /// wait; callers reset it before each reuse.
        /// </summary>
        private readonly ManualResetEventSlim _mre = new ManualResetEventSlim();
        private int tagsRead;

        /// <summary>
        /// Run read/write tags.
        /// </summary>
        /// <param name="tags">Data -> encoded EPC string, Antenna number, TagId as String, TagId as Byte, PC bits, RSSI int value</param>
        internal void RunProcessRead(TagReadData[] tags)
        {
            // Counts every raw report for StopReading's average before any filtering.
            tagsRead += tags.Length;
            foreach (var aData in tags)
                _tagsQueue.Enqueue(aData);
            // A worker is queued only when none is flagged as running; a running worker's loop
            // picks up the reports just added.
            if (!_processingTags)
                ThreadPool.QueueUserWorkItem(o => { TagsProcess(); });
        }

        private volatile bool _processingTags;

        /// <summary>
        /// Keeps draining until the queue is empty, so reports enqueued during a batch are handled
        /// by the next pass; GetNearbyTags polls the flag to know when processing is done.
        /// </summary>
        private void TagsProcess()
        {
            _processingTags = true;
            while (!_tagsQueue.IsEmpty)
                ProcessTagsQueue();
            _processingTags = false;
        }

        DateTime startReadingTime;

        /// <summary>
        /// Dequeues everything available and dispatches on CurrentAction; reports seen under any
        /// other state are discarded. Accepted read tags go out in one OnSuccessfulRead per batch.
        /// On an exception the collected list is dropped, the rest of the queue is left for the
        /// next pass, and a failure event for the current action is raised.
        /// </summary>
        private void ProcessTagsQueue()
        {
            int processedCount = 0;
            try
            {
                List<RfidTag> list = new List<RfidTag>();
                while (_tagsQueue.TryDequeue(out var data))
                {
                    switch (RFIDData.CurrentAction)
                    {
                        case RfidData.RfidState.Read:
                            var tag = ProcessReadTag(data);
                            if (tag != null) list.Add(tag);
                            break;
                        case RfidData.RfidState.Write:
                            ProcessTagWrite(data);
                            break;
                    }

                    processedCount++;
                }

                if (RFIDData.CurrentAction == RfidData.RfidState.Read && list.Count > 0)
                    OnSuccessfulRead(RFIDData.ReadCommand, list.ToArray());
            }
            catch (Exception e)
            {
                // Only RfidInformationException messages are shown to the user; the failure event
                // below is raised for every exception.
                if (e is RfidInformationException && !string.IsNullOrEmpty(e.Message))
                    Baloon.ShowErrorAnyway(e.Message);
                switch (RFIDData.CurrentAction)
                {
                    case RfidData.RfidState.Read:
                        OnFailedRead(RFIDData.ReadCommand, e);
                        break;
                    case RfidData.RfidState.Write:
                        OnFailedWrite(RFIDData.WriteCommand, e);
                        break;
                }
            }
        }

        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            // Banned tags are loaded before the command is handed to RFIDData.ProcessWrite with
            // the immediately flag.
            LoadBannedTags();
            RFIDData.ProcessWrite(command, immediately);
        }

        public void StartWriting()
        {
            RFIDData.PrepareCancelToken();
            bool isExecuted = false;
            try
            {
                // The first prefilter's bank becomes the read bank for tag collection; with no
                // prefilters 0xff is used, which TagBankId maps to TagAdditionData.None.
                RFIDData.TargetBank = RFIDData.LLRPCommand.Prefilters.FirstOrDefault()?.BankId ?? (RfidBankId) 0xff;

                if (RFIDData.CancellationToken.IsCancellationRequested)
                    return;
                InternalState = RfidReaderState.Writing;


                GetNearbyTags();

                if (RFIDData.CancellationToken.IsCancellationRequested)
                    return;

                // With no tags found, ProcessError shows the message and cancels the write, and
                // the method returns without a success event.
                if (RFIDData.Tags.Count == 0)
                {
                    RFIDData.ProcessError("No tags found!", true);
                    return;
                }

                // Tag keys are EPC strings; TakeWhile stops the outer loop once cancellation is
                // requested.
                foreach (var tag in RFIDData.Tags.Keys.TakeWhile(IsNotCancelled))
                {
                    foreach (var aWrite in RFIDData.LLRPCommand.Writes)
                    {
                        if (RFIDData.CancellationToken.IsCancellationRequested)
                            break;

                        if (aWrite.DataLength == 0) continue;

                        var target = (IH25RfidData.TagBankId) aWrite.BankId;
                        var offset = aWrite.OffsetInWords;
                        var data = HexString.GetBinaryString(aWrite.Data);
                        // Marks that at least one write was attempted; cancellation before this
                        // point returns without OnSuccessfulWrite, while cancellation after it
                        // still reports success.
                        isExecuted = true;

                        // EPC writes below word 1 are shifted, with four data characters counted
                        // as one word: offset 0 gives toCut 4, so the first 4 characters are
                        // dropped and the write starts at word 1.
                        if (target == RfidBankId.Epc && offset < 1)
                        {
                            var test = data;
                            var toCut = 4 * (1 - offset);
                            data = test.Substring(toCut, test.Length - toCut);
                            offset = 1;
                        }

                        // The access password is formatted as eight uppercase hex digits, so
                        // 0x1A2B becomes "00001A2B".
                        string password =
                            RFIDData.LLRPCommand.AccessPassword.ToString("X8");

                        // The bank goes through TagBankId to TagAdditionData and is passed as its
                        // Java ordinal; the tag is addressed by its EPC key.
                        _reader.WriteTagData(tag, ((Java.Lang.Enum) (TagAdditionData) target).Ordinal(), offset, password, data);
                        if (aWrite.Lock != LockPayload.None)
                        {
                            if (RFIDData.CancellationToken.IsCancellationRequested)
                                break;
                            // For EPC locks the tag is addressed by the written data after offset
                            // * 4 characters, using the adjusted offset: offset 1 skips 4
                            // characters.
                            var lockEpc = tag;
                            if (target == RfidBankId.Epc)
                            {
                                var test = data;
                                var toCut = offset * 4;
                                lockEpc = test.Substring(toCut, test.Length - toCut);
                            }

                            // The lock payload maps through the Lock converter: Lock becomes
                            // TemporaryLock and Perma becomes PermanentLock.
                            _reader.LockTag(lockEpc, (LockBank) target,
                                (LockType) (IH25RfidData.Lock) aWrite.Lock, password);
                        }
                    }
                }

                if (RFIDData.CancellationToken.IsCancellationRequested && !isExecuted)
                    return;

                OnSuccessfulWrite(RFIDData.WriteCommand);
                StopWriting();
            }
            catch (Exception e)
            {
                // Clears the write action before reporting, so reports still queued are no longer
                // stored as write targets.
                StopWriting();
                OnFailedWrite(RFIDData.WriteCommand, e);
            }
            finally
            {
                // Runs on every exit path, including early returns, so the token is reset and the
                // state returns to ReaderOn.
                RFIDData.ResetCancelToken();
                InternalState = RfidReaderState.ReaderOn;
            }
        }

        public void CancelWriting()
        {
            RFIDData.Cancel();
        }

        public void StopWriting()
        {
            // With CurrentAction at None, ProcessTagsQueue neither stores nor reports later tag
            // reports.
            RFIDData.CurrentAction = RfidData.RfidState.None;
        }

        #endregion

        /// <summary>
        /// Fills RFIDData.Tags by reading for up to 1200 ms; reports land there through
        /// ProcessTagsQueue while CurrentAction is Write. Filtered mode is switched on when
        /// prefilters exist and is not switched back here.
        /// </summary>
        internal void GetNearbyTags()
        {
            RFIDData.Tags.Clear();
            if (RFIDData.CancellationToken.IsCancellationRequested)
                return;
            var readingTime = 1200;
            if (RFIDData.LLRPCommand.Prefilters.Count > 0)
                RFIDData.SearchOption = RfidData.SearchOptions.Filtered;
            if (RFIDData.CancellationToken.IsCancellationRequested)
                return;
            _reader.SetOnTagReadListener(_listener);
            _reader.Read(RFIDData.TargetBank, new TagReadOption {Data = true, Rssi = true});
            // Returns early when Cancel signals the token, so a cancelled collection ends before
            // the 1200 ms are up.
            RFIDData.CancellationToken.WaitHandle.WaitOne(readingTime);
            if (RFIDData.CancellationToken.IsCancellationRequested)
                RFIDData.Tags.Clear();
            _reader.StopRead();
            _reader.RemoveOnTagReadListener(_listener);
            // Batches still queued or on a pool worker are stored before the tags are used.
            while (_processingTags || !_tagsQueue.IsEmpty)
                Thread.Sleep(10);
        }


        /// <summary>
        /// Ignores the tag argument and only gives TakeWhile a per-item cancellation check.
        /// </summary>
        private bool IsNotCancelled(string tag)
        {
            return !RFIDData.CancellationToken.IsCancellationRequested;
        }


        #region Event listeners

        /// <summary>
        /// Event Listener for Barcode/RFID device events
        /// </summary>
        internal class EventListener : Java.Lang.Object, IEventListener, IOnTagReadListener
        {
            private readonly IH25RFIDReader _main;

            public EventListener(IH25RFIDReader _reader)
            {
                _main = _reader;
            }

            public void OnDeviceConnected(Java.Lang.Object data)
            {
                // The reader object is requested right away; the result arrives in
                // OnReaderCreated.
                _main.InternalState = RfidReaderState.ConnectedNotInit;
                _main._manager.CreateReader();
            }

            public void OnDeviceDisconnected(Java.Lang.Object data)
            {
                Baloon.ShowAnyway("RFID device disconnected", 2000);
                // Only the state changes here; _reader keeps its old object, so IsTurnedOn depends
                // on the base state.
                _main.InternalState = RfidReaderState.ReaderOff;
            }

            public void OnReaderCreated(bool success, Com.Honeywell.Rfidservice.Rfid.RfidReader reader)
            {
                // A null reader is ignored whatever success says, so Initialize then waits until
                // its timeout.
                if (reader == null)
                    return;
                _main.InternalState = RfidReaderState.ReaderOn;
                // Assigned before AfterConnect because InitAntenna and the later calls use it; the
                // final Set releases Initialize's wait.
                _main._reader = reader;
                Baloon.ShowAnyway("RFID device connected", 2000);
                _main.AfterConnect();
                _main._mre.Set();
            }

            public void OnRfidTriggered(bool trigger)
            {
                // Trigger presses and releases are passed to the data helper.
                _main.RFIDData.ProcessTrigger(trigger);
            }

            public void OnTagRead(TagReadData[] tags)
            {
                // Goes through the data helper's Reader, which its constructor sets to the owning
                // reader.
                _main.RFIDData.Reader.RunProcessRead(tags);
            }

            public void OnTriggerModeSwitched(TriggerMode currentMode)
            {
            }
        }

        #endregion

        #region Inner Classes

        /// <summary>
        /// Holds the per-session state for this reader: antenna power, target bank, the tags
        /// collected for writing, and the bank and lock conversion tables.
        /// </summary>
        internal class IH25RfidData : RfidData
        {
            private AntennaPower _antenna;
            public AntennaPower Antenna
            {
                get
                {
                    // Created on first access from savedPower and pushed to the device; this needs
                    // the Honeywell reader to exist.
                    if (_antenna != null)
                        return _antenna;
                    _antenna = new AntennaPower(0, (int) Helpers.Power.PercentToPower(savedPower, (uint) Min, (uint) Max));
                    Reader._reader.SetAntennaPower(new[] {_antenna});
                    return _antenna;
                }
            }

            public void InitAntenna()
            {
                if (Reader._reader == null) return;
                // Uses a fixed 40 percent; a TxPower set before connecting stays in savedPower and
                // is not applied here.
                _antenna = new AntennaPower(0, (int) Helpers.Power.PercentToPower(40, (uint) Min, (uint) Max));
                Reader._reader.SetAntennaPower(new[] {_antenna});
            }

            private uint savedPower;
            public uint Power
            {
                get
                {
                    // Before the antenna exists the saved percentage is returned; afterwards the
                    // device read power is converted back to a percentage within Min..Max.
                    if (_antenna == null)
                        return savedPower;
                    return Helpers.Power.PowerToPercent((uint) Antenna.ReadPower, (uint) Min, (uint) Max);
                }
                set
                {
                    if (_antenna == null)
                    {
                        savedPower = value;
                        return;
                    }
                    // One converted value is used for both read and write power, and then the
                    // antenna is sent to the device.
                    int power = (int) Helpers.Power.PercentToPower(value, (uint) Min, (uint) Max);
                    Antenna.ReadPower = power;
                    Antenna.WritePower = power;
                    Reader._reader.SetAntennaPower(new[] {Antenna});
                }
            }

            public override void Reset()
            {
                // 0xff maps to TagAdditionData.None, so the next read has no extra bank selected.
                TargetBank = (RfidBankId) 0xff;
                base.Reset();
            }

            public void ProcessError(string message, bool cancelWrite = false)
            {
                if (!string.IsNullOrEmpty(message))
                    Baloon.ShowErrorAnyway(message);
                // Cancels only during a write and only when asked; the message alone is shown
                // otherwise.
                if (CurrentAction == RfidState.Write & cancelWrite)
                {
                    Cancel();
                }
            }
            /// <summary>
            /// Static table linking each library bank to its Honeywell data, lock and Gen2 bank;
            /// the Reserved bank has no lock bank, and 0xFF maps to None.
            /// </summary>
            internal class TagBankId:Converter<RfidBankId, TagAdditionData, LockBank, Com.Garveza.Gen2.MemBankE>
            {
                static TagBankId()
                {
                    AddConversion((RfidBankId) 0xFF, TagAdditionData.None, null, null);
                    AddConversion(RfidBankId.Epc, TagAdditionData.EpcBank, LockBank.Epc, Com.Garveza.Gen2.MemBankE.Epc);
                    AddConversion(RfidBankId.Reserved, TagAdditionData.ReservedBank, null, Com.Garveza.Gen2.MemBankE.Reserved);
                    AddConversion(RfidBankId.Tid, TagAdditionData.TidBank, LockBank.Tid, Com.Garveza.Gen2.MemBankE.Tid);
                    AddConversion(RfidBankId.User, TagAdditionData.UserBank, LockBank.User, Com.Garveza.Gen2.MemBankE.User);
                }

                public TagBankId(RfidBankId id) : base(id)
                {
                }

                public static implicit operator TagBankId(RfidBankId bankId)
                {
                    return new TagBankId(bankId);
                }
            }

            public TagBankId TargetBank
            {
                // A new converter is built on each get from the value stored in the base class's
                // InnerTargetBank.
                get { return new TagBankId(InnerTargetBank); }
                set { InnerTargetBank = value; }

            }
            /// <summary>
            /// Maps library lock payloads to Honeywell lock types; Unlock, Lock and Perma are the
            /// only entries.
            /// </summary>
            internal class Lock : Converter<LockPayload, LockType>
            {
                static Lock()
                {
                    AddConversion(LockPayload.Unlock, LockType.Unlock);
                    AddConversion(LockPayload.Lock, LockType.TemporaryLock);
                    AddConversion(LockPayload.Perma, LockType.PermanentLock);
                }


                public Lock(LockPayload id) : base(id)
                {
                }

                public static implicit operator Lock(LockPayload id)
                {
                    return new Lock(id);
                }
            }

            /// <summary>
            /// Keyed by EPC hex; concurrent because the pool worker adds entries while StartWriting
            /// clears and enumerates them.
            /// </summary>
            public ConcurrentDictionary<string, RfidTag> Tags { get; } = new ConcurrentDictionary<string, RfidTag>();

            public IH25RfidData(IRfidToolsInterface reader) : base(reader)
            {
                var rfidReader = reader as IH25RFIDReader;
                // Only this reader type is accepted, because the helper calls into its Honeywell
                // reader object.
                if (rfidReader == null)
                    throw new ArgumentException();

                Reader = rfidReader;
            }

            public IH25RFIDReader Reader { get; set; }
        }

        /// <summary>
        /// Marks errors whose message is meant for the user; ProcessTagsQueue shows it in an error
        /// balloon.
        /// </summary>
        internal class RfidInformationException : Exception
        {
            public RfidInformationException(string message) : base(message)
            {
            }
        }

        #endregion
    }
}
