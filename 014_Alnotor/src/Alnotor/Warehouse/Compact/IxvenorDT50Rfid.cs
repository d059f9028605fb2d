/*
 * Drives a serial-port RFID reader through the vendor's RFIDReaderHelper and adapts it to the
 * RfidReaderExtended base. The constructor opens the port, and TurnOn registers a Listener whose
 * callbacks pass tags to ProcessReadTag or set the shared Data waiter. RfidRead and the write
 * methods block on that waiter. Synchronous queries go through Command, whose static FIFO queue is
 * drained by status callbacks carrying command code 119. Output power is cached in _currPower
 * until a read action ends.
 */
using System; 
using System.Collections.Generic;
using System.Threading.Tasks;
using Alnotor.Compact.Hardware.RFIDTools;
using RfidData = Alnotor.Compact.Hardware.RFIDTools.Helpers.RfidData;
using MelleVia;
using static Alnotor.Log;
using Android.Device;
using Android.Views;
using Com.Rfid;
using Com.Rfid.Config;
using Com.Rfid.Rxobserver;
using Com.Rfid.Rxobserver.Bean;
using Com.Rfid.Trans;
using Java.Util;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Reader adapter for the Ixvenor DT50. Its RfidInitialize must run before any helper call,
    /// because that call supplies the reader id.
    /// </summary>
    internal class IxvenorDT50Rfid : RfidReaderExtended, IFirmwareVersionProvider
    {
        /// <summary>
        /// Status code that OnExeCMDStatus treats as success; every other status is logged.
        /// </summary>
        private const sbyte CMD_SUCCESS_STATUS = 0x10;

        #region Private variables

        private readonly DeviceManager deviceManager;
        private readonly RFIDReaderHelper helper;
        private readonly Listener listener;
        private ReaderSetting readerSetting;
        /// <summary>
        /// Taken from ReaderSetting in RfidInitialize and passed to every helper call.
        /// </summary>
        private sbyte _readerId;
        /// <summary>
        /// Guards TurnOn and TurnOff so the listener is registered and unregistered at most once
        /// per cycle.
        /// </summary>
        private bool _connected;
        /// <summary>
        /// Cached output power; 0 means unknown, so RfidGetPower queries the hardware again.
        /// </summary>
        private uint _currPower;

        #endregion

        public IxvenorDT50Rfid()
        {
            helper = RFIDReaderHelper.DefaultHelper;
            deviceManager = new DeviceManager();
            listener = new Listener(this);

            // Opens /dev/ttyHSL0 at 115200 baud; the result feeds the base class's RfidConnected
            // flag.
            RfidConnected = RfidConnect();
            OtgUtils.Set53GPIOEnabled(true);
        }

        public override void Dispose()
        {
            // It is necessary to turn off rfid before app will be closed
            // Otherwise it blocks components work: it needs to restart the application after that
            OtgUtils.Set53GPIOEnabled(false);

            base.Dispose();
        }

        public async Task<string> GetFirmwareAsync()
        {
            var maxAttemptsNumber = 40;
            // Polls every 100 ms, at most 40 times (about 4 s), only while helper is null and the
            // reader is connected. It then calls GetFirmware in any case.
            for (var attempts = 0; helper == null && (RfidConnected && attempts < maxAttemptsNumber); attempts++)
            {
                await Task.Delay(100);
            }

            return GetFirmware();
        }

        public string GetFirmware()
        {
            try
            {
                // A null helper or any exception from the vendor call yields an empty string
                // instead of throwing.
                if (helper != null)
                {
                    var version = helper.GetFirmwareVersion(_readerId);
                    return version.ToString();
                }
            }
            catch
            {
                // ignored
            }

            return "";
        }

        #region RFID_BASE

        public override void TurnOn()
        {
            if (_connected) return;

            // The listener is registered before StartWith, so callbacks raised once the reader
            // starts have a receiver.
            helper.RegisterObserver(listener);
            OtgUtils.Set53GPIOEnabled(true);
            helper.StartWith();
            _connected = true;
        }

        public override void TurnOff()
        {
            if (!_connected) return;

            helper.UnRegisterObserver(listener);
            OtgUtils.Set53GPIOEnabled(false);
            _connected = false;
        }

        protected override bool RfidConnect()
        {
            return (new ReaderConnector()).ConnectCom("/dev/ttyHSL0", 115200, Context);
        }

        protected override void RfidInitialize()
        {
            // Must run before reads or writes, because _readerId comes from this settings
            // instance.
            readerSetting = ReaderSetting.NewInstance();
            _readerId = readerSetting.BtReadId;
            helper.SetTrigger(false);
        }

        protected override bool HardwareFiltering => true;

        /// <summary>
        /// Power range in the units passed straight to SetOutputPower; 33 still fits the sbyte cast
        /// in RfidSetPower.
        /// </summary>
        protected override uint MinPower => 1;
        protected override uint MaxPower => 33;

        protected override uint? RfidGetPower()
        {
            if (!helper.IsAlive)
                return null;
            
            // Returns the cached value without a hardware round trip until RfidLeaveReadAction
            // zeroes it.
            if (_currPower != 0)
                return _currPower;

            // Queues a Command, sends the query and blocks up to 2 s for the status callback. The
            // answer is then read from readerSetting.BtAryOutputPower.
            new Command(() => helper.GetOutputPower(_readerId)).WaitForFinish();

            // A null or empty list makes the comparison false, so the method returns null.
            if (readerSetting.BtAryOutputPower?.Count > 0)
            {
                _currPower = readerSetting.BtAryOutputPower[0];
                return _currPower;
            }
            return null;
        }

        /// <summary>
        /// Maps memory banks to the reader's codes: Reserved 0, EPC 1, TID 2, User 3. The implicit
        /// operator allows casts such as (sbyte)(IxvenorBank)data.Bank.
        /// </summary>
        private class IxvenorBank : Alnotor.Compact.Hardware.RFIDTools.Converter<RfidBankId, sbyte>
        {
            static IxvenorBank()
            {
                AddConversion(RfidBankId.Reserved, 0);
                AddConversion(RfidBankId.Epc, 1);
                AddConversion(RfidBankId.Tid, 2);
                AddConversion(RfidBankId.User, 3);
            }

            public IxvenorBank(RfidBankId id) : base(id)
            {
            }

            public static implicit operator IxvenorBank(RfidBankId bankId) => new IxvenorBank(bankId);
        }

        private class IxvenorSession : Alnotor.Compact.Hardware.RFIDTools.Converter<InventorySession, sbyte>
        {
            static IxvenorSession()
            {
                AddConversion(InventorySession.S0, 0);
                AddConversion(InventorySession.S1, 1);
                AddConversion(InventorySession.S2, 2);
                AddConversion(InventorySession.S3, 3);
            }

            public IxvenorSession(InventorySession id) : base(id)
            {
            }

            public static implicit operator IxvenorSession(InventorySession session) => new IxvenorSession(session);
        }

        private class IxvenorLock : Alnotor.Compact.Hardware.RFIDTools.Converter<LockPayload, sbyte>
        {
            /// <summary>
            /// Unlock and ReadOnly both map to 0, so the reader receives the same code for either
            /// payload.
            /// </summary>
            static IxvenorLock()
            {
                AddConversion(LockPayload.Unlock, 0);
                AddConversion(LockPayload.ReadOnly, 0);
                AddConversion(LockPayload.Lock, 1);
                AddConversion(LockPayload.PermanentLockOrUnlock, 3);
            }

            public IxvenorLock(LockPayload id) : base(id)
            {
            }

            public static implicit operator IxvenorLock(LockPayload session) => new IxvenorLock(session);
        }

        protected override void RfidSetPower(uint power)
        {
            if (!helper.IsAlive)
                return;
            
            helper.SetOutputPower(_readerId, (sbyte)power);
        }

        protected override void RfidRead(ReadData data)
        {
            // Each pass arms the waiter, blocks, then resets it, so one signal triggers exactly
            // one command. A false Wait ends the read.
            Data.SetWaiter();
            while (!Data.CancellationToken.IsCancellationRequested)
            {
                if (!Data.Wait())
                {
                    Data.ResetWaiter();
                    return;
                }

                Data.ResetWaiter();
                if (Data.CancellationToken.IsCancellationRequested)
                    break;

                // Session S0 uses RealTimeInventory; every other session uses the session-targeted
                // variant with fixed arguments.
                if (data.IsInventory)
                {
                    // Mobile densitor mode (only in inventory mode)
                    if (data.Session == InventorySession.S0)
                        helper.RealTimeInventory(_readerId, (sbyte)1);
                    else
                        helper.CustomizedSessionTargetInventory(_readerId, (sbyte)1, 0, 1);

                    // Repeats the same inventory command every 2 s until cancellation, checking
                    // the token again after each delay.
                    Task.Run(async () =>
                    {
                        while (!Data.CancellationToken.IsCancellationRequested)
                        {
                            await Task.Delay(new TimeSpan(0, 0, 2));
                            if (Data.CancellationToken.IsCancellationRequested)
                                break;

                            if (data.Session == InventorySession.S0)
                                helper.RealTimeInventory(_readerId, (sbyte)1);
                            else
                                helper.CustomizedSessionTargetInventory(_readerId, (sbyte)1, 0, 1);
                        }
                    });
                }
                else
                {
                    var dataLength = data.Length.Words;
                    // A zero length means the default: User reads 1 word and TID reads 6 words.
                    // For example, TID at offset 2 with length 0 requests words 2–7. Other banks
                    // stay at 0.
                    if (dataLength == 0)
                    {
                        if (data.Bank == RfidBankId.User)
                            dataLength++;
                        else if (data.Bank == RfidBankId.Tid)
                            dataLength = 6;
                    }

                    helper.ReadTag(_readerId, (sbyte)(IxvenorBank)data.Bank, (sbyte)data.Offset.Words, (sbyte)dataLength, data.AccessPassword);
                }
            }
        }

        protected override void RfidStopReading()
        {
            Log.Write("Rfid Read stopping.", LogType.Debug);
            // Passing null clears the filter the base class holds.
            SetTagsForFilter(null);
        }

        protected override WriteResult RfidWrite(Filter target, WriteBankData bankData, RfidData password)
        {
            // Clears any earlier signal so only a callback from this write confirms it.
            Data.ResetWaiter();

            // Targets the write at tags matching the filter, always using session S0.
            SetMask((IxvenorSession)InventorySession.S0, target);

            // Ixvenor can't write without offsetting
            if (bankData.Bank == RfidBankId.Epc)
                bankData = bankData.WithMinOffset(4);

            // The non-short-circuit & always waits up to 1000 ms. Success needs both a 0 return
            // from WriteTag and OnOperationTag setting the waiter while CurrentAction is Write.
            var wrote = helper.WriteTag(_readerId, password, (sbyte)(IxvenorBank)bankData.Bank, (sbyte)bankData.Offset.Words,
                (sbyte)bankData.Length.Words, bankData.Data) == 0 & Data.Wait(timeout: 1000);

            // The mask is cleared whatever the outcome, so the next operation is not filtered by
            // this target.
            helper.ClearTagMask(_readerId, 0);

            return wrote ? WriteResult.Success : WriteResult.None;
        }

        protected override WriteResult RfidWriteLock(Filter target, RfidData password, RfidBankId rfidBankId, LockPayload lockPayload)
        {
            Data.ResetWaiter();

            SetMask((IxvenorSession)InventorySession.S0, target);
            
            sbyte bank;
            // Lock bank codes differ from IxvenorBank's (User 1, TID 2, EPC 3); Reserved and any
            // other bank throw.
            switch (rfidBankId)
            {
                case RfidBankId.User:
                    bank = 1;
                    break;
                case RfidBankId.Tid:
                    bank = 2;
                    break;
                case RfidBankId.Epc:
                    bank = 3;
                    break;
                default:
                    throw new ArgumentException();
            }

            // Follows the same pattern as RfidWrite: a 0 return plus a confirming operation
            // callback within 1000 ms, with the mask cleared afterwards.
            var wrote = helper.LockTag(_readerId, password, bank, (sbyte)(IxvenorLock)lockPayload) ==
                        0 & Data.Wait(timeout: 1000);
            helper.ClearTagMask(_readerId, 0);

            return wrote ? WriteResult.Success : WriteResult.None;
        }

        protected override void RfidStopWriting()
        {
            helper.ClearTagMask(_readerId, 0);
        }

        void SetMask(IxvenorSession session, Filter filter)
        {
            // Writes the filter into the reader's mask slot. Offset and length are cast to sbyte,
            // so they are expected to fit that range.
            helper.SetTagMask(_readerId, 0, session, 0, (IxvenorBank)filter.Bank, (sbyte)filter.Offset, (sbyte)filter.Length, filter.Data);
        }


        protected override void RfidPrepareReading(ReadData data)
        {
            // Without a filter, no mask is set and reads see all tags.
            if (data.TagFilter == null)
                return;

            SetMask((IxvenorSession)data.Session, data.TagFilter);
        }

        protected override void RfidLeaveReadAction(ReadData data)
        {
            // Only clears the mask when RfidPrepareReading set one.
            if (data.TagFilter != null)
                helper.ClearTagMask(_readerId, 0);
            
            // Forces the next RfidGetPower to query the hardware.
            _currPower = 0;
        }

        private class Listener : RXObserver
        {
            private readonly IxvenorDT50Rfid _reader;

            internal Listener(IxvenorDT50Rfid reader)
            {
                _reader = reader;
            }

            protected override void OnExeCMDStatus(sbyte cmd, sbyte status)
            {
                // another options are not possible
                if (cmd == 119)
                {
                    // Commands are dequeued in the order they were created, pairing each 119
                    // status with the oldest pending Command.
                    if (Command.CommandQueue.TryDequeue(out var command))
                        command.Process();
                }

                // this "error" should be ignored according to the vendor
                if (status != CMD_SUCCESS_STATUS)
                    Log.Write($"{CMD.Format(cmd)} : \n{ERROR.Format(status)}");

                // The base handler runs for every status, whether or not it was logged.
                base.OnExeCMDStatus(cmd, status);
            }

            protected override void OnInventoryTag(RXInventoryTag tag)
            {
                // Tags arriving after cancellation are dropped.
                if (_reader.Data.CancellationToken.IsCancellationRequested)
                    return;

                byte[] pc = HexString.GetBytes(tag.StrPC);
                var rssi = Int32.Parse(tag.StrRSSI);

                // format EPC
                var epc = tag.StrEPC.Replace(" ", "");
                // Inventory tags carry no bank data, so an empty data string is passed. The first
                // two PC bytes are read in machine byte order.
                _reader.ProcessReadTag(BitConverter.ToUInt16(pc), epc, rssi, "", tag.BtAntId);
            }

            protected override void OnOperationTag(RXOperationTag tag)
            {
                // During a write, the callback only confirms the operation by setting the waiter
                // that RfidWrite and RfidWriteLock wait on.
                if (_reader.Data.CurrentAction == Alnotor.Compact.Hardware.RFIDTools.RfidData.RfidState.Write)
                {
                    _reader.Data.SetWaiter();
                    base.OnOperationTag(tag);
                    return;
                }

                byte[] pc = HexString.GetBytes(tag.StrPC);

                // format EPC
                var epc = tag.StrEPC.Replace(" ", "");
                // Read results report RSSI 0 and the bank data with spaces removed.
                _reader.ProcessReadTag(BitConverter.ToUInt16(pc), epc, 0, tag.StrData.Replace(" ", ""), tag.BtAntId);
                base.OnOperationTag(tag);
            }
        }

        /// <summary>
        /// Hardware keys that trigger reading come from the mobile computer's key list.
        /// </summary>
        protected override HashSet<Keycode> TriggerKeys => IxvenorDT50MobileComputer.RfidKeycodeList;

        #endregion

        #region Inner classes

        class Command
        {
            internal Command(Action action)
            {
                // Enqueues before running the action, so a status callback raised during the
                // action already finds this command.
                CommandQueue.Enqueue(this);
                action();
            }

            // ReSharper disable once InconsistentlySynchronizedField
            internal void Process()
            {
                waiter.Set();
            }

            readonly System.Threading.ManualResetEventSlim waiter = new System.Threading.ManualResetEventSlim();

            internal void WaitForFinish()
            {
                // Returns after 2000 ms even if no callback arrived; callers then read whatever
                // settings hold.
                waiter.Wait(2000);
            }

            /// <summary>
            /// Static, so it is shared by every reader instance.
            /// </summary>
            internal static readonly Queue<Command> CommandQueue = new Queue<Command>();
        }

        #endregion
    }
}
