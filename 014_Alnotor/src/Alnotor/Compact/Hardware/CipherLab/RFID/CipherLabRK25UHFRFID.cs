/*
 * Drives a CipherLab UHF RFID reader through the vendor RfidManager service, and learns what the
 * service does from Android broadcasts. The constructor registers a receiver for four broadcast
 * actions and then blocks in Connect until the service-connected broadcast sets _init and signals
 * the wait event. Read and search commands are stored in InnerRfidData before the manager is
 * configured; each tag-data broadcast then passes through ProcessRead, which filters and
 * de-duplicates the tag before reporting it. Writes go through InnerRfidData.ProcessWrite and
 * StartWriting, which writes to tags picked by TID. Every change to InternalState raises
 * OnStateChanged, and attach/detach broadcasts move the state between UNAVAILABLE and STOPPED.
 */
using System;
using System.Threading;

using Android.Content;
using Android.Views;
using Alnotor.Core;
using Alnotor.Compact.Hardware.RFIDTools;
using Alnotor.Compact.Hardware.RFIDTools.Helpers;
using MelleVia;
using MelleVia.LLRP;

using Com.Talvavel.Rfid;
using Com.Talvavel.Rfidapi;

using RfidManager = Com.Talvavel.Rfidapi.RfidManager;

namespace Alnotor.Compact.Hardware.CipherLab.RFID
{
    /// <summary>
    /// Passes itself to InnerRfidData as IRfidToolsInterface, so the shared RfidData logic can call
    /// back into this reader.
    /// </summary>
    class CipherLabRK25UHFRFID : RfidReader, IRfidToolsInterface
    {
        /// <summary>
        /// Assigned in Connect. TurnOn, TurnOff and the TxPower getter all tolerate it still being
        /// null.
        /// </summary>
        private RfidManager _manager;

        private InnerRfidData RfidTools { get; }
        /// <summary>
        /// Reset by Connect and set by the receiver when SERVICE_CONNECTED arrives.
        /// </summary>
        private readonly ManualResetEvent _innerInitEvent = new ManualResetEvent(false);
        /// <summary>
        /// Set only when the SERVICE_CONNECTED broadcast is handled. Once it is true, later Connect
        /// calls do nothing.
        /// </summary>
        private bool _init;
        private readonly Context _context;
        private readonly InnerRfidData.ScannerBroadcastReciever _receiver;

        public CipherLabRK25UHFRFID(Context context)
        {
            RfidTools = new InnerRfidData(this);
            _context = context;

            // Each action added here is handled by a case in ScannerBroadcastReciever.OnReceive,
            // so adding an action also needs a matching case there.
            var filter = new IntentFilter();
            filter.AddAction("com.cipherlab.rfidservice.SERVICE_CONNECTED");
            filter.AddAction("com.cipherlab.rfidservice.SERVICE_TAG_DATA");
            filter.AddAction("com.cipherlab.rfidservice.GUN_Attached");
            filter.AddAction("com.cipherlab.rfidservice.GUN_Unattached");

            _receiver = new InnerRfidData.ScannerBroadcastReciever(this);
            // Registration comes before Connect so that the receiver already exists when the
            // service announces its connection.
            _context.RegisterReceiver(_receiver, filter);

            Connect();
        }

        public override void Initialize()
        {
            // Connects again only if the earlier attempt never received the connected broadcast.
            Connect();
            base.Initialize();
        }

        public void Connect()
        {
            if (_init) return;
            // Resetting first stops an earlier Set from satisfying this wait.
            _innerInitEvent.Reset();
            _manager = RfidManager.InitInstance(_context);
            // Waits at most 5000 ms and ignores the result. On timeout Connect returns with _init
            // still false, and the next call tries again.
            _innerInitEvent.WaitOne(5000);
        }

        public override void Dispose()
        {
            // Unregisters the receiver before releasing the manager, so no more broadcasts reach
            // this reader.
            _context.UnregisterReceiver(_receiver);
            _manager.Release();
            base.Dispose();
        }

        public override void TurnOn()
        {
            _manager?.SetRFIDSwitchStatus(true);
        }

        public override void TurnOff()
        {
            _manager?.SetRFIDSwitchStatus(false);
        }

        /// <summary>
        /// Reading and writing are allowed in every state except UNAVAILABLE, which is set when the
        /// gun is detached.
        /// </summary>
        public override bool AllowTagReading => State != RfidReaderState.UNAVAILABLE;
        public override bool AllowTagWriting => State != RfidReaderState.UNAVAILABLE;
        
        public override void StartReading()
        {
            // ProcessRead ignores incoming tag broadcasts unless this flag is true. Both Reset and
            // ProcessWrite clear it.
            RfidTools.ShouldRead = true;

            _manager.SetScanMode(ScanMode.Continuous);

            // An AccessPassword of 0 sends no password (null). A non-zero value is sent as its
            // BitConverter bytes, in machine byte order.
            byte[] password = null;
            if (RfidTools.LLRPCommand.AccessPassword > 0)
                password = BitConverter.GetBytes(RfidTools.LLRPCommand.AccessPassword);

            // Converts the read command's InventorySession S0–S3 to the vendor setting through the
            // Session converter; inventory uses state A and all SL flags.
            _manager.SetGen2(new Gen2Settings()
            {
                Session = new InnerRfidData.Session(RfidTools.ReadCommand.Session),
                InventoryStatusAction = InventoryStatusSettings.StateA,
                SLFlag = SLFlagSettings.All
            });

            // Reads the bank chosen by the last prefilter or command, starting at
            // RfidTools.Offset.
            _manager.RFIDReadTagMassive(password, RfidTools.Bank, (int) RfidTools.Offset, 0);
            _manager.SetRFIDMode(RFIDMode.InventoryEPCTID);
            // Enables the hardware trigger, so the physical trigger starts and stops the
            // continuous inventory.
            _manager.EnableDeviceTrigger(true);
        }

        public override void StopReading()
        {
            
        }

        /// <summary>
        /// Tries every write against every prefilter that has data, one TID-targeted write per
        /// pair. The first failure throws and ends the loop, and the error is reported through
        /// OnFailedWrite. If no pair was written, that is also reported as a failure.
        /// </summary>
        public void StartWriting()
        {
            // every write must be processed!
            try
            {
                bool written = false;
                foreach (var accessWrite in RfidTools.LLRPCommand.Writes)
                {
                    if (accessWrite.DataLength == 0)
                        continue; // no data to write!

                    foreach (var filter in RfidTools.LLRPCommand.Prefilters)
                    {
                        if (filter.LengthInBits == 0)
                            continue; // no data to match!

                        // Changes RfidTools.Bank as well, so later reads use this prefilter's
                        // bank.
                        RfidTools.InnerTargetBank = filter.BankId;

                        var targetBank = (InnerRfidData.TargetBank)accessWrite.BankId;
                        var offset = accessWrite.OffsetInWords;
                        string data = accessWrite.Data.GetBinaryString();
                        // With word offset 0 the first 4 characters of data are removed, and with
                        // offset 1 the first 2. The write then starts at word 2.
                        if ((RfidBankId)targetBank == RfidBankId.EPC && offset < 2)
                        {
                            data = data.Substring(2 * (2 - offset), data.Length - 2 * (2 - offset)); // Clear offset < 2
                            offset = 2; // Force offset 2, because it is first non reserved EPC word
                        }

                        byte[] pwd = BitConverter.GetBytes(RfidTools.LLRPCommand.AccessPassword);

                        // The filter data is the TID to match. The word offset is shifted left
                        // once, doubling it, so word offset 2 is sent as 4.
                        DeviceResponse response = _manager.RFIDDirectWriteTagByTID(pwd, filter.GetRightBitOrderData(), (RFIDMemoryBank)(InnerRfidData.TargetBank)accessWrite.BankId,
                            offset << 1, 1, data.GetBytes());

                        if (response != DeviceResponse.OperationSuccess)
                            throw new Exception("Unable to write to tag!");

                        // Any manager error text other than "OK" becomes the exception message,
                        // even when the response code reported success.
                        if (_manager.LastError != "OK")
                            throw new Exception(_manager.LastError);

                        written = true;
                    }
                }

                if (!written)
                    throw new Exception("No data was written!");

                // The success event carries no tags, because the written tags are not read back.
                OnSuccessfulWrite(RfidTools.WriteCommand, Array.Empty<RfidTag>());
            }
            catch (Exception ex)
            {
                OnFailedWrite(RfidTools.WriteCommand, ex, Array.Empty<RfidTag>());
            }
        }


        private RfidReaderState _state;
        /// <summary>
        /// The setter raises OnStateChanged on every assignment, including one that does not change
        /// the value.
        /// </summary>
        public RfidReaderState InternalState { get => _state; 
            set
                {
                    _state = value;
                    OnStateChanged();
                }
        }

        public override RfidReaderState State => InternalState;

        public void StopWriting()
        {
        }

        public void CancelWriting()
        {
        }

        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            // Banned tags are loaded before the command is handed to RfidTools for processing.
            LoadBannedTags();
            RfidTools.ProcessWrite(command, immediately);
        }

        public override RfidReaderCapabilities GetCapabilities()
        {
            // No capabilities are filled in; the reader returns a default instance.
            return new RfidReaderCapabilities();
        }

        public override void ReadTags(RfidReadCommand command)
        {
            // The command must be stored first, because StartReading reads its session, bank and
            // offset from RfidTools.
            RfidTools.ProcessRead(command);
            StartReading();
        }

        /// <summary>
        /// Unlike ReadTags, this sets READING at once, then turns off the device trigger and holds
        /// a software trigger on, so scanning runs without a key press. OnLeaveRfidAction reverses
        /// these trigger settings.
        /// </summary>
        public override void SearchTags(RfidReadCommand command)
        {
            RfidTools.ProcessSearch(command);
            InternalState = RfidReaderState.READING;
            StartReading();

            _manager.EnableDeviceTrigger(false);
            _manager.SoftScanTrigger(true);
        }

        public override uint TxPower
        {
            // Maps between the manager's power and a percentage using the bounds 5 and 30 in both
            // directions. With no manager the getter returns 40; the setter always needs the
            // manager.
            get => _manager != null ? Power.PowerToPercent((uint) _manager.TxPower, 5, 30) : 40;
            set => _manager.SetTxPower((int) Power.PercentToPower(value, 5, 30));
        }
        public override void OnLeaveRfidAction()
        {
            // Only a search changes the trigger settings, so only a search needs them restored;
            // Reset then also clears ShouldRead.
            if (RfidTools.CurrentAction == RfidData.RfidState.Search)
            {
                _manager.SoftScanTrigger(false);
                _manager.EnableDeviceTrigger(true);
                InternalState = RfidReaderState.STOPPED;
            }
            RfidTools.Reset();
            base.OnLeaveRfidAction();
        }

        /// <summary>
        /// In write mode the trigger press is passed to RfidTools. In read mode it only sets
        /// READING, and the key-up handler below sets STOPPED again. Every key still reaches the
        /// base handler.
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // trigger key code is 545
            if (RfidTools.CurrentAction == RfidData.RfidState.Write && (int) e.KeyCode == 545)
                RfidTools.ProcessTrigger(true);
            else if (RfidTools.CurrentAction == RfidData.RfidState.Read && (int) e.KeyCode == 545)
                InternalState = RfidReaderState.READING;
            base.OnGlobalKeyDown(sender, e);
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (RfidTools.CurrentAction == RfidData.RfidState.Read && (int) e.KeyCode == 545)
                InternalState = RfidReaderState.STOPPED;
            base.OnGlobalKeyUp(sender, e);
        }

        public void ProcessRead(Intent tagIntent)
        {
            // Tag broadcasts that arrive outside a read or search, or during a write, are dropped
            // here.
            if (!RfidTools.ShouldRead)
                return;

            var tagInfo = InnerRfidData.TagInfo.ParseTagEvent(tagIntent);
            // The RSSI double is cast to int, which cuts off the fraction. The EPC is stored
            // uppercase.
            var tag = new RfidTag(this, 0, (int) tagInfo.DataRssi, tagInfo.Epc?.ToUpper(),
                ObjectIdentity.Decode(tagInfo.Epc));

            // When a bank other than EPC is selected, the TID string from the broadcast is decoded
            // as that bank's data at RfidTools.Offset.
            if ((RfidBankId)RfidTools.Bank != RfidBankId.EPC && !string.IsNullOrEmpty(tagInfo.Tid))
                tag.Decode(new RfidBankData((RfidBankId)RfidTools.Bank, tagInfo.Tid.ToUpper(), (int) RfidTools.Offset));

            // needs tag filter check
            if (RfidTools.SearchOption == RfidData.SearchOptions.Filtered)
            {
                RfidCommandParamCollection<RfidCommandWhereParam> filters;
                switch (RfidTools.CurrentAction)
                {
                    case RfidData.RfidState.Read:
                        filters = RfidTools.ReadCommand.WhereParams;
                        break;
                    case RfidData.RfidState.Write:
                        filters = RfidTools.WriteCommand.WhereParams;
                        break;
                    default:
                        filters = null;
                        break;
                }

                if (filters == null)
                    throw new Exception("SearchOptions is filtered without params!");

                // Every where-parameter must match the tag; an empty collection lets every tag
                // through.
                if (!filters.All(filter => filter.IsTrue(tag)))
                    return;
            }

            // Duplicates are removed by tag ID, depending on AllowRepeating.
            if (!RfidTools.ShouldScanTag(tag.TagId, AllowRepeating))
                return;

            // The event is always raised with ReadCommand, whatever the current action is.
            OnSuccessfulRead(RfidTools.ReadCommand, tag);
        }

        /// <summary>
        /// Extends RfidData with the vendor bank and session converters, the ShouldRead gate and
        /// the broadcast receiver.
        /// </summary>
        private class InnerRfidData : RfidData
        {
            public class TagInfo
            {
                public int DataType,
                    Response;

                public double DataRssi;

                public string Pc,
                    Epc,
                    Tid,
                    ReadData;

                public int EpcLength,
                    TidLength,
                    ReadDataLength;

                /// <summary>
                /// Extras that are missing give -1 for type and response, 0 for RSSI and the three
                /// lengths, and null for the strings.
                /// </summary>
                public static TagInfo ParseTagEvent(Intent intent)
                {
                    return new TagInfo
                    {
                        DataType = intent.GetIntExtra("type", -1),
                        Response = intent.GetIntExtra("response", -1),
                        DataRssi = intent.GetDoubleExtra("rssi", 0),
                        Pc = intent.GetStringExtra("PC"),
                        Epc = intent.GetStringExtra("EPC"),
                        Tid = intent.GetStringExtra("TID"),
                        ReadData = intent.GetStringExtra("ReadData"),
                        EpcLength = intent.GetIntExtra("EPC_length", 0),
                        TidLength = intent.GetIntExtra("TID_length", 0),
                        ReadDataLength = intent.GetIntExtra("ReadData_length", 0)
                    };
                }
            }

            /// <summary>
            /// Maps each RfidBankId to a vendor memory bank and lock target. RESERVED has no lock
            /// target, and EMPTY has neither.
            /// </summary>
            public class TargetBank : Converter<RfidBankId, RFIDMemoryBank, LockTarget>
            {
                static TargetBank()
                {
                    AddConversion(RfidBankId.EMPTY);

                    AddConversion(RfidBankId.EPC, RFIDMemoryBank.Epc, LockTarget.EPCBank);
                    AddConversion(RfidBankId.RESERVED, RFIDMemoryBank.Reserved);
                    AddConversion(RfidBankId.TID, RFIDMemoryBank.Tid, LockTarget.TIDBank);
                    AddConversion(RfidBankId.USER, RFIDMemoryBank.User, LockTarget.UserBank);
                }

                public TargetBank(RfidBankId id) : base(id) { }

                /// <summary>
                /// Makes the explicit cast from a bank ID in StartWriting build a converter.
                /// </summary>
                public static implicit operator TargetBank(RfidBankId bankId)
                {
                    return new TargetBank(bankId);
                }
            }

            /// <summary>
            /// Maps the four inventory sessions one to one onto the vendor session settings.
            /// </summary>
            public class Session : Converter<InventorySession, SessionSettings>
            {
                static Session()
                {
                    AddConversion(InventorySession.S0, SessionSettings.S0);
                    AddConversion(InventorySession.S1, SessionSettings.S1);
                    AddConversion(InventorySession.S2, SessionSettings.S2);
                    AddConversion(InventorySession.S3, SessionSettings.S3);
                }

                public Session(InventorySession id) : base(id) { }

                public static implicit operator Session(InventorySession id)
                {
                    return new Session(id);
                }
            }

            /// <summary>
            /// Builds a new converter from InnerTargetBank on every read.
            /// </summary>
            public TargetBank Bank => new TargetBank(InnerTargetBank);
            public bool ShouldRead { get; set; }

            public InnerRfidData(IRfidToolsInterface reader) : base(reader) { }

            public override void Reset()
            {
                ShouldRead = false;
                base.Reset();
            }

            public override void ProcessWrite(RfidWriteCommand command, bool immediately)
            {
                // Turning reads off means tag broadcasts during a write are not reported as reads.
                ShouldRead = false;
                base.ProcessWrite(command, immediately);
            }

            public class ScannerBroadcastReciever : BroadcastReceiver
            {
                private readonly CipherLabRK25UHFRFID _reader;

                public ScannerBroadcastReciever(CipherLabRK25UHFRFID reader)
                {
                    _reader = reader;
                }

                public override void OnReceive(Context context, Intent intent)
                {
                    if (intent == null)
                        return;

                    switch (intent.Action)
                    {
                        case "com.cipherlab.rfidservice.SERVICE_CONNECTED":
                            // Resets the manager before setting the event, so Connect can return
                            // while the state and notification setup below is still running.
                            _reader._manager.ResetToDefault();

                            _reader._innerInitEvent.Set();

                            // The state becomes STOPPED and notifications are set only if RFID is
                            // enabled, but _init is set in both cases.
                            if (_reader._manager.TxPower != -1) // Check if RFID enabled.
                            {
                                _reader.InternalState = RfidReaderState.STOPPED;
                                var notifyParams = new NotificationParams()
                                {
                                    ReaderBeep = BeepType.Mute,
                                    BatteryBeep = Enable_State.True,
                                    BatteryLED = Enable_State.True,
                                    ModuleTemperature = Enable_State.False
                                };
                                _reader._manager.SetNotification(notifyParams);
                            }

                            _reader._init = true;
                            break;

                        case "com.cipherlab.rfidservice.GUN_Attached":
                            // Attaching moves the reader only from UNAVAILABLE, so a READING or
                            // STOPPED state is kept.
                            if(_reader.InternalState == RfidReaderState.UNAVAILABLE) _reader.InternalState = RfidReaderState.STOPPED;
                            break;

                        case "com.cipherlab.rfidservice.GUN_Unattached":
                            // Detaching always sets UNAVAILABLE, which turns AllowTagReading and
                            // AllowTagWriting false.
                            _reader.InternalState = RfidReaderState.UNAVAILABLE;
                            break;

                        case "com.cipherlab.rfidservice.SERVICE_TAG_DATA":
                            _reader.ProcessRead(intent);
                            break;
                    }
                }
            }
        }
    }
}
