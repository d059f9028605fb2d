/*
 * Runs RFID reading and writing on top of the base reader, using device hooks that derived classes
 * supply as the abstract *Impl members. This class keeps the reader state, the initialized and
 * turned-on flags, trigger-key handling and a cached power value. A read request is bound to the
 * active session and converted through an LLRP Command into a service read command. That command
 * is stored and later run on a thread-pool worker, either as a continuous inventory loop that
 * polls a buffer or as a single tag read. Writes follow the same conversion and run one checked
 * write on a worker. Reading, writing, power and GPO calls reach the device only after TurnOn has
 * succeeded and the derived HasInstance is true.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Alnotor.PluginInterop.Rfid;
using MelleVia;
using MelleVia.LLRP;
using RfidReader = MelleVia.RfidReader;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Alnotor.Compact.Hardware.RFIDTools
{
    internal abstract class ServiceRfidReader : RfidReader, IServiceRfidReader
    {
        #region constants

        /// <summary>
        /// Holds one instance per concrete reader type, keyed by the type's full name. Create
        /// returns the stored instance instead of building a new one.
        /// </summary>
        private static readonly Dictionary<string, ServiceRfidReader> ExistReaders = new Dictionary<string, ServiceRfidReader>();

        #endregion

        #region fields

        private RfidReaderState _state;
        /// <summary>
        /// Marks that this reader took a trigger key press, so a later key-up or CheckAndSet can
        /// stop the running operation. StopReading and StopWriting clear it.
        /// </summary>
        private bool _isTriggerKeyDowned;
        /// <summary>
        /// Used only in OnOffStartOnOffStop mode. It is set when a trigger start begins reading,
        /// and ProcessStartStopByTrigger uses it to decide whether a later start only clears it or
        /// stops reading.
        /// </summary>
        private bool _statusTriggerOnOffStartOnOffStop;
        /// <summary>
        /// Set by WriteTagsInt and cleared by ReadTags and StopWriting. While it is true, trigger
        /// presses start and stop writing instead of reading.
        /// </summary>
        private bool _isWriting;
        private bool _isTurnedOn;
        private bool _isInitialized;
        /// <summary>
        /// Last known power as a percentage from 1 to 100. Null means unknown, so the TxPower
        /// getter asks the device.
        /// </summary>
        private uint? _bufferedPower;
        /// <summary>
        /// The caller's original commands are kept so that result callbacks receive them.
        /// OnSuccessfulRead also compares tag command ids against the current read command.
        /// </summary>
        private RfidReadCommand _currentReadCommand;
        private RfidWriteCommand _currentWriteCommand;

        protected string _connectionUrl;
        #endregion

        #region properties

        /// <summary>
        /// The converted command used by the worker threads and ContinuousRead. InitializeReading
        /// sets it and clears _writeCommand, and InitializeWriting does the reverse.
        /// </summary>
        protected Alnotor.PluginInterop.Rfid.RfidServiceReadCommand _readCommand;
        private Alnotor.PluginInterop.Rfid.RfidServiceWriteCommand _writeCommand;

        protected Alnotor.PluginInterop.Rfid.RfidServiceReadCommand ReadCommand
        {
            get { return _readCommand; }
        }

        protected string ConnectionUrl
        {
            get { return _connectionUrl; }
        }

        protected bool IsInitialized
        {
            get { return _isInitialized; }
        }

        protected bool IsTurnedOn
        {
            get { return _isTurnedOn; }
        }

        protected bool IsAvailable
        {
            // Does not look at IsInitialized. It depends only on the derived HasInstance and a
            // successful TurnOn.
            get { return HasInstance && _isTurnedOn; }
        }

        /// <summary>
        /// True while a continuous inventory runs. The ContinuousRead worker loops on it, and
        /// StopReading uses it to choose which stop hook to call.
        /// </summary>
        protected bool _readingLoopFlag;

        protected bool ReadingLoopFlag
        {
            get { return _readingLoopFlag; }
            set { _readingLoopFlag = value; }
        }

        public override bool AllowTagReading
        {
            get { return true; }
        }

        public override bool AllowTagWriting
        {
            get { return true; }
        }

        public override RfidReaderState State
        {
            get { return _state; }
        }

        #endregion

        #region methods

        public override RfidReaderCapabilities GetCapabilities()
        {
            return new RfidReaderCapabilities();
        }

        /// <summary>
        /// Returns the cached instance for T if there is one. Otherwise it builds a new T and
        /// caches it only when CheckReader returns true. Exceptions from construction or the check
        /// are logged and give null, and a rejected reader is not cached, so the next call tries
        /// again.
        /// </summary>
        public static T Create<T>() where T : ServiceRfidReader, new()
        {
            string readerType = typeof(T).FullName;
            if (!string.IsNullOrEmpty(readerType)
                && ExistReaders.TryGetValue(readerType, out ServiceRfidReader existReader))
                return (T)existReader;
            T reader = null;
            bool readerCreated = false;
            try
            {
                reader = new T();
                readerCreated = reader.CheckReader();
            }
            catch (Exception ex)
            {
                Alnotor.Warehouse.Log.Write("RfidInstance create error", ex);
            }
            if (readerCreated && reader != null)
            {
                ExistReaders[readerType] = reader;
                return reader;
            }
            return null;
        }

        public static bool IsRfidAvailable<T>() where T : ServiceRfidReader, new()
        {
            // Goes through Create, so a successful check also leaves the instance cached for later
            // Create calls.
            T reader = Create<T>();
            return reader != null && reader.IsRfidAvailable();
        }

        public bool CheckReader()
        {
            return CheckReaderImpl();
        }

        public virtual bool IsRfidAvailable()
        {
            return CheckReader();
        }

        /// <summary>
        /// Once initialized, this only reports Ready and ignores the new URL. Otherwise the URL is
        /// stored before PreInitialize and InitializeImpl run, so the hooks can read ConnectionUrl.
        /// The state goes from Initializing to Ready on success, or to NotInitialized when
        /// InitializeImpl returns false. Exceptions from the hooks are not caught here.
        /// </summary>
        public virtual bool Initialize(string connectionUrl)
        {
            if (_isInitialized)
            {
                SetState(RfidReaderState.Ready);
                return true;
            }
            _connectionUrl = connectionUrl;
            SetState(RfidReaderState.Initializing);
            PreInitialize();
            if (InitializeImpl())
            {
                PostInitialize();
                _isInitialized = true;
                SetState(RfidReaderState.Ready);
                return true;
            }
            SetState(RfidReaderState.NotInitialized);
            return false;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The parameterless form passes an empty connection URL.
            Initialize(string.Empty);
        }

        /// <summary>
        /// Deinitialize clears the initialized flag first, so Initialize runs the hooks again with
        /// the previously stored URL. Any exception is logged and gives false.
        /// </summary>
        public virtual bool ReInitialize()
        {
            try
            {
                Deinitialize();
                return Initialize(_connectionUrl);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            return false;
        }

        public override void TurnOn()
        {
            try
            {
                // _isTurnedOn is set only after TurnOnImpl returns, so a throwing hook leaves the
                // reader unavailable. The scanner's global events are unsubscribed here and
                // resubscribed in TurnOff.
                TurnOnImpl();
                _isTurnedOn = true;
                if (Alnotor.Warehouse.Compact.CommonDevice.Current.HasScannerObject)
                    Alnotor.Warehouse.Compact.CommonDevice.Current.Scanner.UnsubscribeGlobalEvents();
            }
            catch (Exception ex)
            {
                Alnotor.Warehouse.Log.Write("Error turn on rfid reader", ex);
            }
        }

        public override void TurnOff()
        {
            try
            {
                TurnOffImpl();
                _isTurnedOn = false;
                if (Alnotor.Warehouse.Compact.CommonDevice.Current.HasScannerObject)
                    Alnotor.Warehouse.Compact.CommonDevice.Current.Scanner.SubscribeGlobalEvents();
            }
            catch (Exception ex)
            {
                Alnotor.Warehouse.Log.Write("Error turn off rfid reader", ex);
            }
        }

        public virtual void Deinitialize()
        {
            // Does nothing when the reader is not initialized, so calling it twice is harmless.
            if (!_isInitialized)
                return;
            DeinitializeImpl();
            _isInitialized = false;
        }

        /// <summary>
        /// Moves to Closing, then to Error if deinitializing throws. It ends by setting
        /// NotInitialized, and each change raises OnStateChanged.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            try
            {
                SetState(RfidReaderState.Closing);
                Deinitialize();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                SetState(RfidReaderState.Error);
            }
            SetState(RfidReaderState.NotInitialized);
        }

        /// <summary>
        /// The getter returns the cached percentage when there is one; otherwise it asks the device
        /// once and caches the answer. The setter writes to the device and the cache, then raises
        /// OnTxPowerChanged. While the reader is unavailable, the getter returns 0 and the setter
        /// does nothing, and both drop the cache so the next available read queries the device
        /// again.
        /// </summary>
        public override uint TxPower
        {
            get
            {
                if (!IsAvailable)
                {
                    _bufferedPower = null;
                    return 0;
                }
                if (_bufferedPower != null)
                    return _bufferedPower.Value;
                uint power = GetPower();
                _bufferedPower = power;
                return power;
            }
            set
            {
                if (!IsAvailable)
                {
                    _bufferedPower = null;
                    return;
                }
                SetPower(value);
                _bufferedPower = value;
                OnTxPowerChanged();
            }
        }

        protected abstract bool CheckReaderImpl();
        protected abstract bool HasInstance { get; }
        protected abstract bool CanInventory { get; }
        protected abstract bool InitializeImpl();

        protected abstract void TurnOnImpl();
        protected abstract void TurnOffImpl();
        protected abstract List<Keycode> GetTriggerKeys();
        protected abstract void DeinitializeImpl();

        /// <summary>
        /// The raw power range of the device, which RawPowerToPercent and PercentToRawPower map
        /// onto 1 to 100 percent.
        /// </summary>
        protected abstract int MinPower { get; }
        protected abstract int MaxPower { get; }
        protected abstract int GetPowerImpl();
        protected abstract void SetPowerImpl(int power);

        /// <summary>
        /// Returns 0 when unavailable. Otherwise it converts the device's raw power into a
        /// percentage.
        /// </summary>
        public virtual uint GetPower()
        {
            if (!IsAvailable)
                return 0;
            int rawPower = GetPowerImpl();
            return RawPowerToPercent(rawPower);
        }

        public virtual void SetPower(uint power)
        {
            if (!IsAvailable)
                return;
            SetPowerImpl(PercentToRawPower(power));
        }

        /// <summary>
        /// Ignores missing events, auto-repeats, key presses while the reader is off, and keys that
        /// are not triggers. In Ready, the first press starts the operation. While reading or
        /// writing, a press only marks the key as down so that its key-up stops the operation.
        /// Every trigger key that gets this far is marked handled, in any state.
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (e.Event == null)
                return;
            if (e.Event.RepeatCount > 0)
                return;
            if (!_isTurnedOn)
                return;
            if (!IsTriggerKey(e.KeyCode))
                return;
            if (State == RfidReaderState.Ready)
            {
                if (!_isTriggerKeyDowned)
                {
                    _isTriggerKeyDowned = true;
                    ProcessStartStopByTrigger(true);
                }
            }
            else if (State == RfidReaderState.Reading || State == RfidReaderState.Writing)
            {
                _isTriggerKeyDowned = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// In Ready, a release only clears the pressed mark. While reading or writing, each trigger
        /// release stops the operation through ProcessStartStopByTrigger(false). In other states
        /// the event is left unhandled.
        /// </summary>
        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (e.Event == null)
                return;
            if (e.Event.RepeatCount > 0)
                return;
            if (!_isTurnedOn)
                return;
            if (!IsTriggerKey(e.KeyCode))
                return;
            if (State == RfidReaderState.Ready && _isTriggerKeyDowned)
            {
                _isTriggerKeyDowned = false;
                e.Handled = true;
            }
            else if (State == RfidReaderState.Reading || State == RfidReaderState.Writing)
            {
                if (_isTriggerKeyDowned || State == RfidReaderState.Reading || State == RfidReaderState.Writing)
                {
                    _isTriggerKeyDowned = false;
                    ProcessStartStopByTrigger(false);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// A programmatic trigger press. A running write or read is stopped first, and a start
        /// follows only if that left the reader in Ready.
        /// </summary>
        public override void TurnTriggerOn()
        {
            if (State == RfidReaderState.Writing)
                StopWriting();
            else if (State == RfidReaderState.Reading)
                StopReading();
            if (State != RfidReaderState.Ready)
                return;
            ProcessStartStopByTrigger(true);
        }

        public override void TurnTriggerOff()
        {
            // Acts only while an operation is running, so an off in any other state does nothing.
            if (State != RfidReaderState.Reading && State != RfidReaderState.Writing)
                return;
            ProcessStartStopByTrigger(false);
        }

        /// <summary>
        /// A write whose trigger is still held is stopped through CheckAndSet while _isWriting is
        /// still true. Then the session tags are cleared, banned tags are reloaded, and the command
        /// is bound to the active session before conversion. This method only prepares reading;
        /// StartReading performs the read. Failures are logged and reported through OnFailedRead.
        /// </summary>
        public override void ReadTags(RfidReadCommand command)
        {
            if (command == null)
                return;
            if (State == RfidReaderState.Writing)
            {
                CheckAndSet();
            }
            _isWriting = false;
            try
            {
                _sessionTags.Clear();
                RfidReader.LoadBannedTags();

                command.DataBind(Alnotor.Warehouse.Compact.ActionSession.ActiveSession);
                Command llrpCommand = new Command(command);

                _currentReadCommand = command;
                // Word offsets and lengths become bits at 16 per word. For example, an offset of 2
                // words and a length of 6 words give 32 and 96 bits.
                var readBanks = new Alnotor.PluginInterop.Rfid.RfidServiceReadBank[llrpCommand.Reads.Count];
                for (int i = 0; i < readBanks.Length; i++)
                {
                    readBanks[i] = new Alnotor.PluginInterop.Rfid.RfidServiceReadBank()
                    {
                        BankId = (Alnotor.PluginInterop.Rfid.RfidServiceBankId)llrpCommand.Reads[i].BankId,
                        OffsetInBits = llrpCommand.Reads[i].OffsetInWords * 16,
                        LengthInBits = llrpCommand.Reads[i].LengthInWords * 16,
                    };
                }
                // Prefilter offsets and lengths are already in bits, and the data is taken in the
                // bit order the service expects.
                var preFilters = new Alnotor.PluginInterop.Rfid.RfidServiceFilter[llrpCommand.Prefilters.Count];
                for (int i = 0; i < preFilters.Length; i++)
                {
                    preFilters[i] = new Alnotor.PluginInterop.Rfid.RfidServiceFilter()
                    {
                        BankId = (Alnotor.PluginInterop.Rfid.RfidServiceBankId)llrpCommand.Prefilters[i].BankId,
                        Data = llrpCommand.Prefilters[i].GetRightBitOrderData(),
                        OffsetInBits = llrpCommand.Prefilters[i].OffsetInBits,
                        LengthInBits = llrpCommand.Prefilters[i].LengthInBits
                    };
                }
                InitializeReading(new Alnotor.PluginInterop.Rfid.RfidServiceReadCommand()
                {
                    Id = command.Id,
                    AccessPassword = llrpCommand.AccessPassword,
                    Banks = readBanks,
                    Filters = preFilters,
                    Session = (int)command.Session
                });
            }
            catch (Exception ex)
            {
                Alnotor.Warehouse.Log.Write("Error read tags of rfid reader", ex);
                OnFailedRead(command, ex);
            }
        }

        public override void SearchTags(RfidReadCommand command)
        {
            ReadTags(command);
        }

        /// <summary>
        /// Any running inventory is stopped before InitializeReadingImpl runs. The stored commands
        /// are replaced only after the hook returns, so a throwing hook leaves the previous
        /// commands in place.
        /// </summary>
        public virtual void InitializeReading(Alnotor.PluginInterop.Rfid.RfidServiceReadCommand readCommand)
        {
            //turn off reading
            if (_readingLoopFlag)
                StopReading();

            // init reading
            InitializeReadingImpl(readCommand);

            _readCommand = readCommand;
            _writeCommand = null;
        }

        public abstract void InitializeReadingImpl(Alnotor.PluginInterop.Rfid.RfidServiceReadCommand readCommand);

        /// <summary>
        /// The state becomes Reading on the caller's thread before the worker is queued. On the
        /// worker, inventory mode is chosen only when the derived class can inventory and every
        /// bank is EPCSPECIAL, EPC, TID or USER. Any other bank, or no inventory support, falls
        /// back to one ReadTag followed by Ready. For example, banks EPC and USER give an inventory
        /// with BankMode.EpcAndUser, while banks EPC and RESERVED-like ids outside that set take
        /// the single-read path.
        /// </summary>
        public override void StartReading()
        {
            if (!IsAvailable)
                return;
            SetState(RfidReaderState.Reading);
            ThreadPool.QueueUserWorkItem((arg) =>
            {
                try
                {
                    if (_readCommand == null)
                    {                        
                            Alnotor.Warehouse.Log.Write("StartReading failed: ReadCommand is null", Alnotor.Warehouse.Log.LogType.Error);                        
                        return;
                    }
                    bool inventory = true;
                    bool includeUserBank = false;

                    if (CanInventory)
                    {
                        if (_readCommand.Banks.Any(bank => bank.BankId == Alnotor.PluginInterop.Rfid.RfidServiceBankId.USER))
                            includeUserBank = true;
                        if (_readCommand.Banks.Any(bank => bank.BankId != Alnotor.PluginInterop.Rfid.RfidServiceBankId.EPCSPECIAL && bank.BankId != Alnotor.PluginInterop.Rfid.RfidServiceBankId.EPC && bank.BankId != Alnotor.PluginInterop.Rfid.RfidServiceBankId.TID && bank.BankId != Alnotor.PluginInterop.Rfid.RfidServiceBankId.USER))
                            inventory = false;
                    }
                    else
                    {
                        inventory = false;
                    }

                    // An inventory that is still running is stopped first. StopReading logs errors
                    // from the stop hook and leaves the flag set in that case, which makes the
                    // start abort here.
                    if (_readingLoopFlag)
                        StopReading();

                    if (_readingLoopFlag)
                    {
                        Alnotor.Warehouse.Log.Write("StartReading: inventory still active after StopReading; aborting start.", Alnotor.Warehouse.Log.LogType.Warning);
                        return;
                    }

                    if (inventory)
                    {
                        SetBankMode(includeUserBank ? BankMode.EpcAndUser : BankMode.EpcOnly, _readCommand);

                        if (StartInventoryImpl())
                        {
                            // The flag is raised only after StartInventoryImpl succeeds, and
                            // ContinuousRead's worker loops for as long as it stays raised.
                            _readingLoopFlag = true;
                            ContinuousRead();
                        }
                        else
                        {
                            throw new Exception(LR.Get("Error while start inventory"));
                        }
                    }
                    else
                    {
                        BeforeStartTagReadingImpl();
                        ReadTag(_readCommand);
                        SetState(RfidReaderState.Ready);
                    }
                }
                catch (Exception ex)
                {
                    // After a failure, the read is interrupted and the caller's original command
                    // is reported as failed.
                    Alnotor.Warehouse.Log.Write("Start Reading error", ex);
                    // try interrupt reading
                    StopReading();
                    OnFailedRead(_currentReadCommand, ex);
                }
            });
        }

        /// <summary>
        /// Chooses the stop hook by the loop flag: StopInventoryImpl for a running inventory,
        /// StopReadingTagImpl otherwise. Errors are logged. The state drops to Ready only from
        /// Reading, so a Writing state is kept. This method checks only HasInstance, not the
        /// turned-on flag.
        /// </summary>
        public override void StopReading()
        {
            if (!HasInstance)
                return;
            try
            {
                if (!_readingLoopFlag)
                {
                    StopReadingTagImpl();
                }
                else
                {
                    StopInventoryImpl();
                    _readingLoopFlag = false;
                }
            }
            catch (Exception ex)
            {
                Alnotor.Warehouse.Log.Write("Error StopReading", ex);
            }
            if (State == RfidReaderState.Reading)
                SetState(RfidReaderState.Ready);
            _isTriggerKeyDowned = false;
        }

        /// <summary>
        /// Mirrors ReadTags for writes. Banks keep word offsets and carry the lock type. When
        /// immediately is false, the command is only prepared, and because _isWriting is now true,
        /// a later trigger press starts it through StartWriting. The finally block sets Ready
        /// unless StartWriting has already moved the state to Writing.
        /// </summary>
        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            if (command == null)
                return;

            _isWriting = true;
            try
            {
                RfidReader.LoadBannedTags();
                command.DataBind(Alnotor.Warehouse.Compact.ActionSession.ActiveSession);
                Command llrpCommand = new Command(command);

                _currentWriteCommand = command;
                var writeBanks = new Alnotor.PluginInterop.Rfid.RfidServiceWriteBank[llrpCommand.Writes.Count];
                for (int i = 0; i < writeBanks.Length; i++)
                {                
                    // The write data is taken in the bit order the service expects, and the lock
                    // value is cast straight to the service lock type.
                    writeBanks[i] = new Alnotor.PluginInterop.Rfid.RfidServiceWriteBank()
                    {
                        BankId = (Alnotor.PluginInterop.Rfid.RfidServiceBankId)llrpCommand.Writes[i].BankId,
                        Data = llrpCommand.Writes[i].GetRightBitOrderData(),
                        OffsetInWords = llrpCommand.Writes[i].OffsetInWords,                        
                        LockType = (Alnotor.PluginInterop.Rfid.RfidServiceLockPayload)llrpCommand.Writes[i].Lock,
                                              
                    };
                }
                var preFilters = new Alnotor.PluginInterop.Rfid.RfidServiceFilter[llrpCommand.Prefilters.Count];
                for (int i = 0; i < preFilters.Length; i++)
                {
                    preFilters[i] = new Alnotor.PluginInterop.Rfid.RfidServiceFilter()
                    {
                        BankId = (Alnotor.PluginInterop.Rfid.RfidServiceBankId)llrpCommand.Prefilters[i].BankId,
                        Data = llrpCommand.Prefilters[i].GetRightBitOrderData(),
                        OffsetInBits = llrpCommand.Prefilters[i].OffsetInBits,
                        LengthInBits = llrpCommand.Prefilters[i].LengthInBits
                    };
                }
                InitializeWriting(new Alnotor.PluginInterop.Rfid.RfidServiceWriteCommand()
                {
                    Id = command.Id,
                    AccessPassword = llrpCommand.AccessPassword,                    
                    Banks = writeBanks,
                    Filters = preFilters
                });
                if (immediately)
                    StartWriting();
            }
            catch (Exception ex)
            {
                Log.Write("Error write tags of rfid reader", ex);
                StopWriting();
                OnFailedWrite(command, ex);
            }
            finally
            {
                if (State != RfidReaderState.Writing)
                {
                    SetState(RfidReaderState.Ready);
                }
            }
        }

        /// <summary>
        /// Stops the device inventory when available and ignores any error. The new write command
        /// then replaces the stored read command once InitializeWritingImpl returns.
        /// </summary>
        public virtual void InitializeWriting(Alnotor.PluginInterop.Rfid.RfidServiceWriteCommand writeCommand)
        {
            // abort reading
            try
            {
                if (IsAvailable)
                    StopInventoryImpl();
            }
            catch
            {
            }
            // init writing 
            InitializeWritingImpl(writeCommand);

            _readCommand = null;
            _writeCommand = writeCommand;
        }

        public abstract void InitializeWritingImpl(Alnotor.PluginInterop.Rfid.RfidServiceWriteCommand writeCommand);

        /// <summary>
        /// On the worker, banks with data are counted and exactly one is allowed. For example, data
        /// lengths 0, 12 and 0 pass, while 12 and 4 throw. A Lock lock type on that bank also
        /// requires IsOnlyTID, and either Lock or Permalock asks Write to lock. A non-empty string
        /// from Write is treated as the error message. On success, writing is stopped before
        /// OnSuccessfulWrite. On failure, OnFailedWrite is called before stopping.
        /// </summary>
        public virtual void StartWriting()
        {
            if (!IsAvailable)
                return;
            SetState(RfidReaderState.Writing);
            ThreadPool.QueueUserWorkItem((arg) =>
            {
                try
                {
                    if (_writeCommand == null)
                    {
                        Log.Write("StartWriting failed: WriteCommand is null", Alnotor.Warehouse.Log.LogType.Error);
                        return;
                    }

                    bool lockTID = false; int noEmptyBanks = 0; bool lockEPC = false;
                    foreach (var bank in _writeCommand.Banks)
                    {
                        if (bank.Data != null && bank.Data.Length > 0)
                        {
                            noEmptyBanks++;
                            lockTID |= (bank.LockType == Alnotor.PluginInterop.Rfid.RfidServiceLockPayload.Lock);
                            lockEPC |= (bank.LockType == Alnotor.PluginInterop.Rfid.RfidServiceLockPayload.Permalock);
                        }
                    }
                    if (noEmptyBanks != 1)
                        throw new Exception(LR.Get("The reader only supports one write operation per command"));
                    if (lockTID && !IsOnlyTID())
                        throw new Exception(LR.Get("Blocking tags is only allowed if there is a single filter by TID"));
                    bool needLock = (lockEPC || lockTID);

                    string error = Write(_writeCommand, needLock);
                    if (!string.IsNullOrEmpty(error))
                        throw new Exception(error);

                    StopWriting();
                    OnSuccessfulWrite(_currentWriteCommand);
                    return;
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Write tag error"), ex);
                    try
                    {
                        OnFailedWrite(_currentWriteCommand, ex);
                        StopWriting();
                    }
                    catch (Exception ex1)
                    {
                        Log.Write(LR.Get("Stop write tag error"), ex1);
                    }
                }
            });
        }

        /// <summary>
        /// Also calls StopReading, so an inventory or single read left on the device is stopped and
        /// the trigger mark is cleared. The state falls back to Ready only from Writing.
        /// </summary>
        public virtual void StopWriting()
        {
            if (!IsAvailable)
                return;
            StopWritingImpl();
            StopReading();
            _isWriting = false;
            if (State == RfidReaderState.Writing)
                SetState(RfidReaderState.Ready);
            _isTriggerKeyDowned = false;
        }

        /// <summary>
        /// The explicit interface members forward to the protected and public members of this
        /// class, and the GPO call keeps the availability check.
        /// </summary>
        System.Collections.Generic.List<Keycode> IServiceRfidReader.GetTriggerKeys()
        {
            return GetTriggerKeys();
        }

        void IServiceRfidReader.SetGPOState(int gpoNumber, bool status)
        {
            SetGPO(gpoNumber, status);
        }

        public override void SetGPO(int gpoNumber, bool status)
        {
            if (!IsAvailable)
                return;
            SetGPOStateImpl(gpoNumber, status);
        }

        protected virtual void PreInitialize()
        {
        }

        protected virtual void PostInitialize()
        {
        }

        protected virtual void BeforeStartTagReadingImpl()
        {
        }

        protected abstract bool StartInventoryImpl();

        /// <summary>
        /// Milliseconds the polling loop sleeps when the buffer returns no tag. While tags keep
        /// arriving, the buffer is drained without sleeping.
        /// </summary>
        protected virtual int ContinuousReadDelay
        {
            get { return 5; }
        }

        /// <summary>
        /// Tags whose CommandId differs from the current command's Id are dropped. PC is parsed
        /// with ushort.Parse, so a non-numeric PC throws, and that error, like the others, goes to
        /// OnFailedRead. USER data, when present, is decoded into the tag before the RSSI is copied
        /// and the base callback runs.
        /// </summary>
        protected virtual void OnSuccessfulRead(Alnotor.PluginInterop.Rfid.RfidServiceTag rfidTag)
        {
            if (rfidTag == null || _currentReadCommand == null)
                return;
            if (!_currentReadCommand.Id.Equals(rfidTag.CommandId))
                return;
            try
            {
                RfidTag tag = CreateReadTag(rfidTag.TagId, rfidTag.TIDData, ushort.Parse(rfidTag.PC), _currentReadCommand);
                if (tag == null)
                    return;

                if (!string.IsNullOrEmpty(rfidTag.USERData))
                    tag.Decode(new RfidBankData(RfidBankId.User, rfidTag.USERData));

                tag.PeakRSSI = rfidTag.RSSI;
                OnSuccessfulRead(_currentReadCommand, tag);
            }
            catch (Exception ex)
            {
                OnFailedRead(_currentReadCommand, ex);
                Alnotor.Warehouse.Log.Write("Error read tag of rfid reader", ex);
            }
        }

        /// <summary>
        /// Runs on its own pool thread until _readingLoopFlag is cleared. It reads _readCommand on
        /// every pass, so a command replaced by InitializeReading is picked up. Errors are logged
        /// per pass and do not end the loop.
        /// </summary>
        protected virtual void ContinuousRead()
        {
            ThreadPool.QueueUserWorkItem((arg) =>
            {
                while (_readingLoopFlag)
                {
                    try
                    {
                        Alnotor.PluginInterop.Rfid.RfidServiceTag rfidTag = ReadTagFromBuffer(_readCommand);
                        if (rfidTag != null)
                            OnSuccessfulRead(rfidTag);
                        else
                            Thread.Sleep(ContinuousReadDelay);
                    }
                    catch (Exception ex)
                    {
                        Alnotor.Warehouse.Log.Write("Error in ContinuousRead", ex);
                    }
                }
            });
        }

        protected abstract Alnotor.PluginInterop.Rfid.RfidServiceTag ReadTagImpl(Alnotor.PluginInterop.Rfid.RfidServiceReadCommand readCommand);

        /// <summary>
        /// Returns true only when a tag came back and was passed to OnSuccessfulRead. A null tag or
        /// an exception gives false, and the exception is logged.
        /// </summary>
        protected virtual bool ReadTag(Alnotor.PluginInterop.Rfid.RfidServiceReadCommand readCommand)
        {
            try
            {
                Alnotor.PluginInterop.Rfid.RfidServiceTag rfidTag = ReadTagImpl(_readCommand);
                if (rfidTag != null)
                {
                    OnSuccessfulRead(rfidTag);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Alnotor.Warehouse.Log.Write("Error in ReadTag", ex);
            }
            return false;
        }

        protected abstract void StopReadingTagImpl();

        protected virtual void SetGPOStateImpl(int gpoNumber, bool status)
        {
        }

        protected abstract bool SetBankMode(BankMode bankMode, Alnotor.PluginInterop.Rfid.RfidServiceReadCommand readCommand);
        protected abstract Alnotor.PluginInterop.Rfid.RfidServiceTag ReadTagFromBuffer(Alnotor.PluginInterop.Rfid.RfidServiceReadCommand readCommand);
        protected abstract void StopInventoryImpl();
        protected abstract bool IsOnlyTID();
        protected abstract string Write(Alnotor.PluginInterop.Rfid.RfidServiceWriteCommand writeCommand, bool needLock);
        protected abstract void StopWritingImpl();

        #endregion

        #region private methods

        /// <summary>
        /// A null key list from the derived class means that no key counts as a trigger.
        /// </summary>
        private bool IsTriggerKey(Keycode keycode)
        {
            var triggerKeys = GetTriggerKeys();
            return triggerKeys != null && triggerKeys.Contains(keycode);
        }

        private void CheckAndSet()
        {
            if (_isTriggerKeyDowned)
            {
                _isTriggerKeyDowned = false;
                ProcessStartStopByTrigger(false);
            }
        }

        /// <summary>
        /// Raises OnStateChanged only on a real change, so repeated calls with the same state do
        /// not raise it.
        /// </summary>
        private void SetState(RfidReaderState newState)
        {
            if (_state == newState)
                return;
            _state = newState;
            OnStateChanged();
        }

        /// <summary>
        /// While a write is prepared, start and stop map to StartWriting and StopWriting whatever
        /// the trigger mode. In OnOff mode, a start begins reading and a stop ends it. In
        /// OnOffStartOnOffStop mode only starts do anything. From Ready, a start sets the flag and
        /// begins reading. From any other state, a start with the flag set only clears it, and one
        /// with the flag clear stops reading. Other modes do nothing.
        /// </summary>
        private void ProcessStartStopByTrigger(bool isStart)
        {
            if(_isWriting)
            {
                if(isStart)
                {
                    StartWriting();
                } else
                {
                    StopWriting();
                }
            } else
            {
                switch (TriggerMode)
                {
                    case Alnotor.Warehouse.Compact.RfidTriggerMode.OnOff:
                        if (isStart)
                            StartReading();
                        else
                            StopReading();
                        break;
                    case Alnotor.Warehouse.Compact.RfidTriggerMode.OnOffStartOnOffStop:
                        if (isStart)
                        {
                            if (_state == RfidReaderState.Ready)
                            {
                                _statusTriggerOnOffStartOnOffStop = true;
                                StartReading();
                            }
                            else
                            {
                                if (_statusTriggerOnOffStartOnOffStop)
                                    _statusTriggerOnOffStartOnOffStop = false;
                                else
                                    StopReading();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Maps MinPower to MaxPower linearly onto 1 to 100 and truncates the result. With MinPower
        /// 0 and MaxPower 30, raw 15 gives 15/30*99+1 = 50.5, which becomes 50. Results are then
        /// kept within 1 to 100.
        /// </summary>
        private uint RawPowerToPercent(int rawPower)
        {
            uint result = (uint)(((double)(rawPower - MinPower) / (double)(MaxPower - MinPower) * 99) + 1);
            if (result < 1) result = 1;
            if (result > 100) result = 100;
            return result;
        }

        /// <summary>
        /// The inverse mapping. The percent is first limited to 1 to 100 (0 becomes 1), then
        /// (percent-1)*(Max-Min)/99+Min is truncated, with the range multiplied as a long. With
        /// range 0 to 30, 50 gives 49*30/99 = 14.85, which becomes 14, and 100 gives exactly 30.
        /// </summary>
        private int PercentToRawPower(uint percent)
        {
            if (percent <= 0) percent = 1;
            if (percent > 100) percent = 100;
            return (int)((percent - 1) * ((long)(MaxPower - MinPower)) / (99.0) + MinPower);
        }
        #endregion
    }
}
