/*
 * Drives an RFID reader that runs inside a separate plugin service, reached through one static
 * PluginInteropConnection shared by every instance. Each operation calls a named remote function
 * through the connection's Invoker. When no connection exists, the operation first calls
 * Initialize or ConnectToService and quietly returns if that still fails. Reads and writes take
 * two steps: ReadTags or WriteTagsInt sends a prepared command, then the start and stop methods
 * change the local State, which gates most calls. Results arrive later as broadcasts that
 * PluginRfidReaderBroadcastReceiver passes to OnTagRead and OnTagWrite, which match them against
 * the last command sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms;
using Alnotor.PluginInterop;
using Alnotor.PluginInterop.Rfid;
using MelleVia;
using MelleVia.LLRP;

namespace Alnotor.Warehouse.Compact.Plugins
{
    /// <summary>
    /// RFID Reader через плагин
    /// </summary>
    public class PluginRfidReader : RfidReader
    {
        /// <summary>
        /// Static, so all instances and the static helpers share one connection, and
        /// ConnectToService replaces it every time it runs.
        /// </summary>
        private static PluginInteropConnection _connection;

        public static PluginInteropConnection Connection
        {
            get { return _connection; }
        }

        /// <summary>
        /// Registered with Common.Context in the constructor and unregistered in Dispose. It is the
        /// only path by which tag and write results reach this instance.
        /// </summary>
        private PluginRfidReaderBroadcastReceiver _receiver;

        /// <summary>
        /// Changed only through SetState, so listeners get OnStateChanged once per real change.
        /// </summary>
        private RfidReaderState _state;
        public override RfidReaderState State { get { return _state; } }
        public override bool AllowTagReading { get { return true; } }
        public override bool AllowTagWriting { get { return true; } }

        private string _connectionUrl;

        public string ConnectionUrl => _connectionUrl;

        /// <summary>
        /// True only when a connection object exists and reports itself connected. Nearly every
        /// member checks this first and tries to reconnect when it is false.
        /// </summary>
        public static bool HasConnection => _connection != null && _connection.IsConnected;

        public PluginRfidReader(string connectionUrl = "")
        {
            // Passed unchanged to the remote Initialize call, including the default empty string.
            _connectionUrl = connectionUrl;

            // Both result actions are registered here, so the receiver is live from construction
            // on. Dispose must run to unregister it, or it keeps forwarding results to this
            // reader.
            _receiver = new PluginRfidReaderBroadcastReceiver(this);
            var filter = new IntentFilter();
            filter.AddAction(PluginRfidReaderBroadcastReceiver.INTENT_READ_ACTION_NAME);
            filter.AddAction(PluginRfidReaderBroadcastReceiver.INTENT_WRITE_ACTION_NAME);
            Common.Context.RegisterReceiver(_receiver, filter);
        }

        /// <summary>
        /// Set on the first trigger press and cleared on its release, so each press and each
        /// release is processed once.
        /// </summary>
        private bool _isTriggerKeyDowned;

        /// <summary>
        /// Used only in OnOffStartOnOffStop mode. It is true right after a press has started
        /// reading, so the next press clears it instead of stopping.
        /// </summary>
        private bool _statusTriggerOnOffStartOnOffStop;
        /// <summary>
        /// Chooses the write or read path in ProcessStartStopByTrigger. WriteTagsInt sets it and
        /// ReadTags clears it.
        /// </summary>
        private bool _isWriting;

        /// <summary>
        /// Set by TurnOn and cleared by TurnOff; hardware trigger keys are ignored while it is
        /// false.
        /// </summary>
        private bool _isTurnedOn;

        /// <summary>
        /// The last read or write command sent. Incoming results whose command id differs from its
        /// Id are dropped.
        /// </summary>
        private RfidCommand _currentCommand;

        /// <summary>
        /// Holds the last power value the service accepted; once it is set, the TxPower getter
        /// returns it without a remote call. It is cleared only when reconnecting fails.
        /// </summary>
        private uint? _bufferedPower;

        /// <summary>
        /// Connects first if needed, then returns the first value of the service's answer. No
        /// connection or an exception from the call gives false.
        /// </summary>
        public static bool CheckReader()
        {
            if (!HasConnection)
            {
                ConnectToService();

                if (!HasConnection)
                    return false;
            }

            try
            {
                return _connection.Invoker.InvokeFunc("CheckReader").GetAt<bool>(0);
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error check rfid reader"), ex);
            }

            return false;
        }

        /// <summary>
        /// Follows the same pattern as CheckReader; errors are logged and give false.
        /// </summary>
        public static bool IsRfidAvailable()
        {
            if (!HasConnection)
            {
                ConnectToService();

                if (!HasConnection)
                    return false;
            }

            try
            {
                return _connection.Invoker.InvokeFunc("IsRfidAvailable").GetAt<bool>(0);
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error processing isRfidAvailable"), ex);
            }

            return false;
        }

        public static bool ConnectToService()
        {
            // Builds a fresh connection on every call and overwrites the shared field, even if one
            // already existed. Callers check HasConnection afterwards to learn whether it worked.
            _connection = new PluginInteropFactory().CreateGeneralIntegrationsRfid(true);
            return HasConnection;
        }

        /// <summary>
        /// Sets State to Initializing, connects if needed, then asks the service to initialize with
        /// ConnectionUrl. Only a true first result sets Idle and shows a toast. A false result sets
        /// nothing, so State stays Initializing. An exception or a missing connection sets
        /// NoDevice.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            SetState(RfidReaderState.Initializing);

            if (!HasConnection)
                ConnectToService();

            if (HasConnection)
            {
                try
                {
                    var res = _connection.Invoker.InvokeFunc("Initialize", _connectionUrl);
                    if (res.GetAt<bool>(0))
                    {
                        SetState(RfidReaderState.Idle);

                        FormStack.InvokeIfNeeded(() =>
                        {
                            Toast.MakeText(FormStack.OwnerForm, "Rfid Init Successful...", ToastLength.Short).Show();
                        });
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(LR.GetLog("Error initializing rfid reader"), ex);
                    SetState(RfidReaderState.NoDevice);
                }
            }
            else
            {
                Log.Write(LR.GetLog("Error initializing rfid reader"));
                SetState(RfidReaderState.NoDevice);
            }
        }

        /// <summary>
        /// Does nothing when the state is unchanged, so repeated calls do not raise duplicate
        /// OnStateChanged events.
        /// </summary>
        protected virtual void SetState(RfidReaderState newState)
        {
            if (_state != newState)
            {
                _state = newState;
                OnStateChanged();
            }
        }

        /// <summary>
        /// Reconnects through Initialize when needed. The flag is set before the remote call, so it
        /// stays true even if that call throws.
        /// </summary>
        public override void TurnOn()
        {
            if (!HasConnection)
            {
                Initialize();

                if (!HasConnection)
                    return;
            }

            try
            {
                _isTurnedOn = true;
                _connection.Invoker.Invoke("TurnOn");
                // While RFID is on, the barcode scanner's global event subscription is removed;
                // TurnOff restores it.
                if (CommonDevice.Current.HasScannerObject)
                {
                    CommonDevice.Current.Scanner.UnsubscribeGlobalEvents();
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error turn on rfid reader"), ex);
            }
        }

        public override void TurnOff()
        {
            if (!HasConnection)
            {
                Initialize();

                if (!HasConnection)
                    return;
            }

            try
            {
                _isTurnedOn = false;
                _connection.Invoker.Invoke("TurnOff");
                if (CommonDevice.Current.HasScannerObject)
                {
                    CommonDevice.Current.Scanner.SubscribeGlobalEvents();
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error turn Off rfid reader"), ex);
            }
        }

        /// <summary>
        /// Steps run in this order: base cleanup, unregister the receiver, set Disposing, ask the
        /// service to deinitialize, then always set NoDevice. A failed deinitialize shows a toast
        /// and passes through DeinitError, so listeners see Disposing, DeinitError, then NoDevice.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_receiver != null)
            {
                Common.Context.UnregisterReceiver(_receiver);
                _receiver = null;
            }
            SetState(RfidReaderState.Disposing);
            try
            {
                if (HasConnection)
                    _connection.Invoker.Invoke("Deintitialize");
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                Toast.MakeText(FormStack.OwnerForm, "DeinitializeImpl Error...", ToastLength.Short).Show();
                SetState(RfidReaderState.DeinitError);
            }
            SetState(RfidReaderState.NoDevice);
        }

        public override uint TxPower
        {
            // If there is still no connection after a reconnect attempt, the getter clears the
            // buffer and returns 0. Otherwise it returns the buffered value if one exists, or else
            // asks the service; a failed call returns 0.
            get
            {
                if (!HasConnection)
                {
                    Initialize();

                    if (!HasConnection)
                    {
                        _bufferedPower = null;
                        return 0;
                    }
                }

                if (_bufferedPower != null)
                    return _bufferedPower.Value;

                uint power = 0u;
                try { power = _connection.Invoker.InvokeFunc("GetPower").GetAt<uint>(0); }
                catch (Exception ex)
                {
                    Log.Write(LR.GetLog("Error get power of rfid reader"), ex);
                }
                
                return power;
            }
            // The value is buffered only after the service call succeeds, so a failed set keeps
            // the previous buffer.
            set
            {
                if (!HasConnection)
                {
                    Initialize();

                    if (!HasConnection)
                    {
                        _bufferedPower = null;
                        return;
                    }
                }

                try
                {
                    _connection.Invoker.InvokeFunc("SetPower", value);
                    _bufferedPower = value;
                }
                catch (Exception ex)
                {
                    Log.Write(LR.GetLog("Error set power of rfid reader"), ex);
                }
            }
        }

        /// <summary>
        /// Fetches the trigger key list from the service on every call and checks whether it
        /// contains the key. No connection or a failed call means the key is not a trigger.
        /// </summary>
        protected virtual bool IsTriggerKey(Keycode keycode)
        {
            if (!HasConnection)
            {
                Initialize();

                if (!HasConnection)
                    return false;
            }

            try
            {
                var keys = _connection.Invoker.InvokeFunc("GetTriggerKeys").GetAt<List<Keycode>>(0);
                return keys.Contains(keycode);
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error get trigger key of rfid reader"), ex);
            }

            return false;
        }

        /// <summary>
        /// Auto-repeat events are ignored, and a press counts only when the reader is on. A trigger
        /// key is marked handled even when it is already held down.
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (e.Event.RepeatCount > 0)
                return;

            if (!HasConnection || !_isTurnedOn)
                return;

            // Reading is allowed here so that OnOffStartOnOffStop mode can see the second and
            // third presses while reading.
            if (State != RfidReaderState.Idle && State != RfidReaderState.Reading)
                return;

            if (IsTriggerKey(e.KeyCode))
            {
                if (!_isTriggerKeyDowned)
                {
                    _isTriggerKeyDowned = true;
                    ProcessStartStopByTrigger(true);
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// A release is acted on only while Reading or Writing. A release with no recorded press is
        /// still marked handled but does nothing else.
        /// </summary>
        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (e.Event.RepeatCount > 0)
                return;

            if (!HasConnection || !_isTurnedOn)
                return;

            if (State != RfidReaderState.Reading && State != RfidReaderState.Writing)
                return;

            if (IsTriggerKey(e.KeyCode))
            {
                if (_isTriggerKeyDowned)
                {
                    _isTriggerKeyDowned = false;
                    ProcessStartStopByTrigger(false);
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Software trigger: unlike the key handlers, it never reconnects and acts only from Idle.
        /// </summary>
        public override void TurnTriggerOn()
        {
            if (!HasConnection)
            {
                return;
            }

            if (State != RfidReaderState.Idle)
                return;

            ProcessStartStopByTrigger(true);
        }

        public override void TurnTriggerOff()
        {
            if (!HasConnection)
            {
                return;
            }


            // Only a read is stopped here; while Writing this returns without action.
            if (State != RfidReaderState.Reading)
                return;

            ProcessStartStopByTrigger(false);
        }

        /// <summary>
        /// Write mode ignores TriggerMode: start begins writing and stop ends it. In
        /// OnStartOffStop, reading follows press and release. In OnOffStartOnOffStop only presses
        /// count: press 1 from Idle starts reading and sets the flag, press 2 only clears the flag,
        /// and press 3 stops reading. Other trigger modes do nothing.
        /// </summary>
        protected virtual void ProcessStartStopByTrigger(bool isStart)
        {
            if (_isWriting)
            {
                if (isStart)
                    StartWriting();
                else
                    StopWriting();
            }
            else
            {
                switch (TriggerMode)
                {
                    case RfidTriggerMode.OnStartOffStop:
                        if (isStart)
                            StartReading();
                        else
                            StopReading();
                        break;

                    case RfidTriggerMode.OnOffStartOnOffStop:
                        if (isStart)
                        {
                            if (_state == RfidReaderState.Idle)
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
        /// Prepares but does not start a read. It clears session tags, reloads banned tags, binds
        /// and converts the command, and sends an RfidServiceReadCommand; StartReading must follow.
        /// A null command is ignored.
        /// </summary>
        public override void ReadTags(RfidReadCommand command)
        {
            if (!HasConnection)
            {
                Initialize();

                if (!HasConnection)
                    return;
            }

            if (command == null)
                return;

            _isWriting = false;
            
            try
            {
                _sessionTags.Clear();
                RfidReader.LoadBannedTags();
                command.DataBind();

                // The converted command supplies reads, prefilters and the access password. The
                // original is kept so that incoming tags can be matched by its Id.
                var cmd = new RFID.LLRP.Command(command);
                _currentCommand = command;

                RfidServiceReadBank[] readBanks = new RfidServiceReadBank[cmd.Reads.Count];

                for (int i = 0; i < readBanks.Length; i++)
                {
                    // Word units become bits: an offset of 2 words and a length of 6 words give
                    // OffsetInBits 32 and LengthInBits 96.
                    readBanks[i] = new RfidServiceReadBank
                    {
                        BankId = cmd.Reads[i].BankId,
                        OffsetInBits = cmd.Reads[i].OffsetInWords * 16,
                        LengthInBits = cmd.Reads[i].LengthInWords * 16
                    };
                }

                RfidServiceFilter[] filters = new RfidServiceFilter[cmd.Prefilters.Count];

                for (int i = 0; i < filters.Length; i++)
                {
                    // Prefilter offsets and lengths are already in bits; the data is taken in the
                    // order GetRightBitOrderData returns.
                    filters[i] = new RfidServiceFilter
                    {
                        BankId = cmd.Prefilters[i].BankId,
                        Data = cmd.Prefilters[i].GetRightBitOrderData(),
                        OffsetInBits = cmd.Prefilters[i].OffsetInBits,
                        LengthInBits = cmd.Prefilters[i].LengthInBits
                    };
                }

                var readCommand = new RfidServiceReadCommand
                {
                    Id = command.Id,
                    AccessPassword = cmd.AccessPassword,
                    Banks = readBanks,
                    Filters = filters,
                    Session = (int)command.Session
                };

                // Only hands the command to the service; any error is logged and State is left
                // unchanged.
                _connection.Invoker.InvokeFunc("InitializeReading", readCommand);
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error read tags of rfid reader"), ex);
            }
        }

        /// <summary>
        /// Acts only from Idle. State becomes Reading before the remote call; if the call throws,
        /// listeners get a failed read with an empty tag list and State returns to Idle.
        /// </summary>
        public override void StartReading()
        {
            if (!HasConnection)
            {
                Initialize();

                if (!HasConnection)
                    return;
            }

            if (State != RfidReaderState.Idle)
                return;

            SetState(RfidReaderState.Reading);

            try
            {
                _connection.Invoker.Invoke("StartReading");

                FormStack.InvokeIfNeeded(() =>
                {
                    Toast.MakeText(FormStack.OwnerForm, "Start reading...", ToastLength.Short).Show();
                });
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error start reading of rfid reader"), ex);
                OnFailedRead(_currentCommand, ex, new RfidTag[] { });
                SetState(RfidReaderState.Idle);
            }
        }

        /// <summary>
        /// Acts only while Reading, and sets Idle before the service is asked to stop.
        /// </summary>
        public override void StopReading()
        {
            if (!HasConnection)
            {
                Initialize();

                if (!HasConnection)
                    return;
            }

            if (State != RfidReaderState.Reading)
                return;

            SetState(RfidReaderState.Idle);

            try
            {
                _connection.Invoker.Invoke("StopReading");

                FormStack.InvokeIfNeeded(() =>
                {
                    Toast.MakeText(FormStack.OwnerForm, "Stop reading...", ToastLength.Short).Show();
                });
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error stop reading of rfid reader"), ex);
                StopReading();
            }
        }

        /// <summary>
        /// Called by the broadcast receiver for each tag. A tag is dropped when there is no current
        /// command or its command id differs, so results for an earlier command are ignored.
        /// </summary>
        public void OnTagRead(RfidServiceTag rfidServiceTag)
        {
            if (rfidServiceTag == null)
                return;

            if (_currentCommand == null)
                return;

            if (!_currentCommand.Id.Equals(rfidServiceTag.CommandId))
                return;

            try
            {
                // PC arrives as a decimal string and is parsed to ushort; a null or non-numeric
                // value throws and is only logged. When CreateReadTag returns null, nothing is
                // reported.
                var rfidTag = CreateReadTag(rfidServiceTag.TagId, rfidServiceTag.TIDData, ushort.Parse(rfidServiceTag.PC), _currentCommand);
                if (rfidTag == null)
                    return;

                rfidTag.PeakRSSI = rfidServiceTag.RSSI;
                // Each tag is reported alone in a one-element array, carrying the RSSI copied from
                // the broadcast.
                OnSuccessfulRead(_currentCommand, new RfidTag[] { rfidTag });
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error read tag of rfid reader"), ex);
            }
        }

        /// <summary>
        /// Mirrors ReadTags for writes. It switches to write mode, then sends banks with data, word
        /// offset and lock type, plus prefilters. Writing starts at once only when immediately is
        /// true. Unlike ReadTags, it does not clear session tags.
        /// </summary>
        protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            if (!HasConnection)
            {
                Initialize();

                if (!HasConnection)
                    return;
            }

            if (command == null)
                return;

            this._isWriting = true;

            try
            {
                RfidReader.LoadBannedTags();
                command.DataBind();

                var cmd = new RFID.LLRP.Command(command);
                _currentCommand = command;

                RfidServiceWriteBank[] writeBanks = new RfidServiceWriteBank[cmd.Writes.Count];

                for (int i = 0; i < writeBanks.Length; i++)
                {
                    // Write offsets stay in words, unlike read banks, which are converted to bits.
                    writeBanks[i] = new RfidServiceWriteBank()
                    {
                        BankId = cmd.Writes[i].BankId,
                        Data = cmd.Writes[i].GetRightBitOrderData(),
                        OffsetInWords = cmd.Writes[i].OffsetInWords,
                        LockType = cmd.Writes[i].Lock
                    };
                }

                RfidServiceFilter[] filters = new RfidServiceFilter[cmd.Prefilters.Count];

                for (int i = 0; i < filters.Length; i++)
                {
                    filters[i] = new RfidServiceFilter()
                    {
                        BankId = cmd.Prefilters[i].BankId,
                        Data = cmd.Prefilters[i].GetRightBitOrderData(),
                        OffsetInBits = cmd.Prefilters[i].OffsetInBits,
                        LengthInBits = cmd.Prefilters[i].LengthInBits
                    };
                }

                var writeCommand = new RfidServiceWriteCommand
                {
                    Id = command.Id,
                    AccessPassword = cmd.AccessPassword,
                    Banks = writeBanks,
                    Filters = filters
                };

                _connection.Invoker.InvokeFunc("InitializeWriting", writeCommand);

                if (immediately)
                    StartWriting();
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error write tags of rfid reader"), ex);
            }
        }

        /// <summary>
        /// Acts only from Idle and sets Writing first. If the remote call throws, a failed write
        /// with no tags is reported and StopWriting returns State to Idle.
        /// </summary>
        public void StartWriting()
        {
            if (!HasConnection)
            {
                Initialize();

                if (!HasConnection)
                    return;
            }

            if (State != RfidReaderState.Idle)
                return;

            SetState(RfidReaderState.Writing);

            try
            {
                _connection.Invoker.Invoke("StartWriting");

                FormStack.InvokeIfNeeded(() =>
                {
                    Toast.MakeText(FormStack.OwnerForm, "Start Writing...", ToastLength.Short).Show();
                });
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error start writing of rfid reader"), ex);
                OnFailedWrite(_currentCommand, ex, new RfidTag[] { });
                StopWriting();
            }
        }

        /// <summary>
        /// Acts only while Writing; State becomes Idle before the service is told to stop.
        /// </summary>
        public void StopWriting()
        {
            if (!HasConnection)
            {
                Initialize();

                if (!HasConnection)
                    return;
            }

            if (State != RfidReaderState.Writing)
                return;

            SetState(RfidReaderState.Idle);


            try
            {
                _connection.Invoker.Invoke("StopWriting");

                FormStack.InvokeIfNeeded(() =>
                {
                    Toast.MakeText(FormStack.OwnerForm, "Stop writing...", ToastLength.Short).Show();
                });
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error stop writing of rfid reader"), ex);
                SetState(RfidReaderState.Idle);
            }
        }

        /// <summary>
        /// Finishes a write reported by broadcast. Result code 0 is reported as success with an
        /// empty tag array. Any other code becomes an Exception carrying errorText, reported with
        /// null tags. State returns to Idle in both cases unless a handler throws.
        /// </summary>
        public void OnTagWrite(string commandId, int resultCode, string errorText)
        {
            if (_currentCommand == null)
                return;

            if (!_currentCommand.Id.Equals(commandId))
                return;

            try
            {
                if (resultCode == 0)
                {
                    OnSuccessfulWrite(_currentCommand, new List<RfidTag>().ToArray());
                }
                else
                {
                    var ex = new Exception(errorText);
                    OnFailedWrite(_currentCommand, ex, null);
                }
                SetState(RfidReaderState.Idle);
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error write tag of rfid reader"), ex);
            }
        }

        /// <summary>
        /// Forwards the output number and level to the service unchanged; failures are only logged.
        /// </summary>
        public override void SetGPO(int gpoNumber, bool status)
        {
            if (!HasConnection)
            {
                Initialize();

                if (!HasConnection)
                    return;
            }

            try
            {
                _connection.Invoker.InvokeFunc("SetGPOState", gpoNumber, status);
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Error set GPO state of rfid reader"), ex);
            }
        }
    }
}
