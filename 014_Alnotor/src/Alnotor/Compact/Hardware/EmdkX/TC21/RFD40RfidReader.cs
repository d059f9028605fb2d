/*
 * Drives a Zebra RFID API3 handheld reader as an RfidReaderExtended. Initialize calls
 * RfidInitialize, which picks the first reader the Readers list offers or falls back to the
 * Bluetooth device named in the preferences. It then calls RfidConnect, which connects, sets a
 * region when the reader reports none, and calls ConfigureReader to enable events and attach one
 * shared listener. Reads and writes follow the base class's prepare, act and leave calls, all
 * sharing the inventory flag and the reader's tag buffer. Tags reach ProcessReadTag through
 * RfidEventHandler. Write and lock calls block on Data until the handler sees the operation-end
 * event. Trigger press and release are turned into ButtonL1 key events.
 */
using System;
using System.Linq;
using System.Threading;
using Alnotor.CompactForms;
using Alnotor.Rfid;
using MelleVia;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Com.Zebra.Rfid.Api3;
using Java.Lang;
using HANDHELD_TRIGGER_EVENT_TYPE = Com.Zebra.Rfid.Api3.HANDHELD_TRIGGER_EVENT_TYPE;
using SESSION = Com.Zebra.Rfid.Api3.SESSION;
using INVENTORY_STATE = Com.Zebra.Rfid.Api3.INVENTORY_STATE;
using TAG_FIELD = Com.Zebra.Rfid.Api3.TAG_FIELD;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Compact.Hardware.RFIDTools;
using Android.App;
using Logfile;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Views;
using Alnotor.Warehouse.Compact.Preferences;
using RegulatoryConfig = Com.Zebra.Rfid.Api3.RegulatoryConfig;
using FILTER_MATCH_PATTERN = Com.Zebra.Rfid.Api3.FILTER_MATCH_PATTERN;
using LOCK_PRIVILEGE = Com.Zebra.Rfid.Api3.LOCK_PRIVILEGE;
using MEMORY_BANK = Com.Zebra.Rfid.Api3.MEMORY_BANK;
using Debug = System.Diagnostics.Debug;
using ZebraRFIDSession = Com.Zebra.Rfid.Api3.SESSION;

namespace Alnotor.Compact.Hardware.EmdkX.TC21
{
    internal class RFD40RfidReader : RfidReaderExtended
    {
        /// <summary>
        /// Created once in RfidInitialize with all transports. If it or rfidReader is null,
        /// RfidConnect runs initialization again.
        /// </summary>
        Readers readers = null;
        /// <summary>
        /// The single reader every operation uses. RfidInitialize sets it, and TurnOn, TurnOff,
        /// RfidConnect, reads, writes and ClearThings use it without checking for null.
        /// </summary>
        private RFIDReader rfidReader = null;
        /// <summary>
        /// Copied from ReadData.IsInventory in RfidPrepareReading and cleared in
        /// RfidLeaveReadAction. It decides whether RfidRead and RfidStopReading use inventory or
        /// tag access, and whether ParseTag keeps memory bank data.
        /// </summary>
        private bool inventory = false;

        /// <summary>
        /// One instance is kept for the reader's lifetime, so RemoveEventsListener can find and
        /// drop the same object that AddEventsListener registered earlier.
        /// </summary>
        private readonly RfidEventHandler _rfidEventHandler;
        /// <summary>
        /// Created on the first registration and then reused, so the unregister call can pass the
        /// same object.
        /// </summary>
        private BluetoothStatusReceiver _bluetoothStatusReceiver;
        /// <summary>
        /// Guards against registering the receiver twice and against unregistering a receiver that
        /// was never registered.
        /// </summary>
        private bool _statusReceiverRegistered;

        /// <summary>
        /// True only when the reader was built from the Bluetooth device in the preferences. TurnOn
        /// and TurnOff then also manage the connection-change receiver.
        /// </summary>
        private bool _rfidViaBluetooth;
        /// <summary>
        /// Request code passed to StartActivityForResult when the Bluetooth enable prompt is shown.
        /// </summary>
        private readonly int REQUEST_ENABLE_BT = 1;

        public RFD40RfidReader()
        {
            // The handler gets a reference to this instance, so its callbacks can reach the
            // reader, ParseTag, the key handlers and Data.
            _rfidEventHandler = new RfidEventHandler(this);

            new CancellationTokenSource();

            // The base class's press-timeout callback is given a delegate with an empty body, so a
            // press timeout starts no reader action here.
            PressTimeoutFunction.Function = (token) =>
            {
            };
        }

        /// <summary>
        /// ButtonL1 is the only trigger key. EventStatusNotify builds key events with this same
        /// code, so the handheld trigger and the key take the same path. Each get returns a new
        /// set.
        /// </summary>
        protected override System.Collections.Generic.HashSet<Android.Views.Keycode> TriggerKeys { get => new System.Collections.Generic.HashSet<Android.Views.Keycode>() { Android.Views.Keycode.ButtonL1 }; }

        /// <summary>
        /// The base class's power values are bounded to 0 to 250. RfidSetPower writes them directly
        /// as the antenna's TransmitPowerIndex.
        /// </summary>
        protected override uint MinPower { get => 0; }
        protected override uint MaxPower { get => 250; }

        /// <summary>
        /// Tells the base class that tag filtering is done on the reader. GetFilter builds the
        /// access filter sent with each read, write and lock.
        /// </summary>
        protected override bool HardwareFiltering { get => true; }

        /// <summary>
        /// Detaches the listener and puts the trigger back into barcode mode. When connected over
        /// Bluetooth it also drops the connection-change receiver. Any exception is only logged, so
        /// the call never throws.
        /// </summary>
        public override void TurnOff()
        {
            try
            {
                rfidReader.Events.RemoveEventsListener(_rfidEventHandler);
                rfidReader.Config.SetTriggerMode(Com.Zebra.Rfid.Api3.ENUM_TRIGGER_MODE.BarcodeMode, false);
                if (_rfidViaBluetooth)
                {
                    UnregisterBluetoothConnectionChangeReceiver();
                }
            }
            catch (System.Exception e)
            {

                Log.Write(e);
            }
        }

        /// <summary>
        /// Removing the listener before adding it again keeps repeated TurnOn calls from stacking
        /// registrations. RfidMode routes the handheld trigger to RFID status events. Exceptions
        /// are logged and swallowed.
        /// </summary>
        public override void TurnOn()
        {
            try
            {
                rfidReader.Events.RemoveEventsListener(_rfidEventHandler);
                rfidReader.Events.AddEventsListener(_rfidEventHandler);
                rfidReader.Config.SetTriggerMode(Com.Zebra.Rfid.Api3.ENUM_TRIGGER_MODE.RfidMode, false);
                if (_rfidViaBluetooth)
                {
                    RegisterBluetoothConnectionChangeReceiver();
                }
            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Reads the transmit power index of the first available antenna, trying up to 10 times. It
        /// returns null when the reader is missing or disconnected, or when every attempt fails.
        /// Example: two lock-acquire failures and then a success wait about 20 ms and return the
        /// index.
        /// </summary>
        protected override uint? RfidGetPower()
        {
            uint? power = null;

            for (int i = 0; i < 10; i++)
            {
                try
                {
                    if (rfidReader == null || !rfidReader.IsConnected)
                        return power;

                    var antID = rfidReader.Config.Antennas.GetAvailableAntennas()[0];

                    Com.Zebra.Rfid.Api3.Antennas.Config antennaConfig = rfidReader.Config.Antennas.GetAntennaConfig(antID);
                    power = (uint)antennaConfig.TransmitPowerIndex;

                    break;
                }
                catch (OperationFailureException ex)
                {
                    // Another operation holds the reader's lock. Wait 10 ms and try again, using
                    // one of the 10 attempts.
                    if (ex.Results == RFIDResults.RfidApiLockAcquireFailure)
                    {
                        Thread.Sleep(10);
                        continue;
                    }

                    // The connection dropped. Reconnect and retry. If Reconnect throws, the
                    // general catch logs it and the loop moves on.
                    if (ex.Results == RFIDResults.RfidCommNoConnection)
                    {
                        rfidReader.Reconnect();

                        continue;
                    }

                    // Any other API failure is logged and retried until the attempts run out.
                    Log.Write(ex.VendorMessage, ex);

                    continue;
                }
                catch (System.Exception e)
                {
                    Log.Write(e);

                    continue;
                }
            }

            return power;
        }

        /// <summary>
        /// Writes the power index to the first available antenna only. Nothing happens when there
        /// is no connected reader. API exceptions are not caught here and reach the caller.
        /// </summary>
        protected override void RfidSetPower(uint power)
        {
            if (rfidReader == null || !rfidReader.IsConnected)
                return;

            var antID = rfidReader.Config.Antennas.GetAvailableAntennas()[0];

            Com.Zebra.Rfid.Api3.Antennas.Config antennaConfig = rfidReader.Config.Antennas.GetAntennaConfig(antID);
            // The index is stored as a short. The MaxPower of 250 fits without loss.
            antennaConfig.TransmitPowerIndex = (short)power;
            rfidReader.Config.Antennas.SetAntennaConfig(antID, antennaConfig);
        }

        /// <summary>
        /// Creates the reader if needed and connects it. Returns false only when the follow-up
        /// Reconnect throws. After a connect attempt it waits 500 ms and re-attaches the listener.
        /// ConfigureReader runs on every call, including when the reader was already connected, and
        /// then the method returns true.
        /// </summary>
        protected override bool RfidConnect()
        {
            if (rfidReader == null || readers == null)
            {
                RfidInitialize();
            }

            if (!rfidReader.IsConnected)
            {
                try
                {
                    rfidReader.Connect();
                }
                catch (OperationFailureException ofe)
                {
                    // A reader with no region configured refuses to connect. SetRegion writes one
                    // before the reconnect that follows.
                    if (ofe.Results == RFIDResults.RfidReaderRegionNotConfigured)
                    {
                        SetRegion();
                    }
                    else
                    {
                        Log.Write(ofe.VendorMessage);
                    }

                    // Every failed Connect, whatever its cause, is followed by one Reconnect
                    // attempt.
                    try
                    {
                        rfidReader.Reconnect();
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(ex);
                        return false;
                    }
                }

                Thread.Sleep(500);
                rfidReader.Events.RemoveEventsListener(_rfidEventHandler);
                rfidReader.Events.AddEventsListener(_rfidEventHandler);
            }

            ConfigureReader();
            return true;
        }

        /// <summary>
        /// Does nothing once both readers and rfidReader exist. Exceptions, including the one
        /// thrown when the Bluetooth path leaves no connected reader, are logged and not rethrown.
        /// After a failure rfidReader may be null or an unconnected instance.
        /// </summary>
        protected override void RfidInitialize()
        {
            try
            {
                if (readers != null && rfidReader != null)
                {
                    return;
                }

                readers = new Readers(Alnotor.Common.Context, Com.Zebra.Rfid.Api3.ENUM_TRANSPORT.All);

                // No reader was found on any transport, so the code tries the external Bluetooth
                // reader saved in the preferences.
                if (readers.AvailableRFIDReaderList.Count == 0)
                {
                    var btAdapter = BluetoothAdapter.DefaultAdapter;

                    if (btAdapter is null || !btAdapter.IsEnabled)
                    {
                        // Shows the system prompt to enable Bluetooth. The code does not wait for
                        // the activity result and continues at once.
                        var enableBtIntent = new Intent(BluetoothAdapter.ActionRequestEnable);
                        
                        ((Activity)FormStack.OwnerForm).StartActivityForResult(enableBtIntent, REQUEST_ENABLE_BT);
                    }

                    var deviceAddress = PreferenceUtils.Instance.BTExternalRfidUrl;

                    var btRfid = CommonDevice.Current.Bluetooth.GetDevice(deviceAddress);

                    // Only a device that reports a non-empty name is used, and the reader is
                    // created from that name.
                    if (!string.IsNullOrEmpty(btRfid.Name))
                    {
                        _rfidViaBluetooth = true;
                        rfidReader = new RFIDReader(btRfid.Name, 0, 0, "ASCII", "BLUETOOTH");
                    }

                    if (rfidReader is null || !rfidReader.IsConnected)
                    {
                        throw new System.Exception("Couldn't create rfid reader");
                    }
                }
                else
                {
                    // When several readers are listed, the first one is used.
                    rfidReader = readers.AvailableRFIDReaderList.First().RFIDReader;
                    _rfidViaBluetooth = false;
                }

            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Sets the base state Connecting while connecting, then Idle or Disconnected after
        /// base.Initialize. Any exception sets Failure and RfidConnected to false. The connect step
        /// is skipped when RfidConnected is already true.
        /// </summary>
        public override void Initialize()
        {
            try
            {
                RfidInitialize();

                if (!RfidConnected)
                {
                    InternalState = RfidReaderState.Connecting;
                    RfidConnected = RfidConnect();
                }

                base.Initialize();

                InternalState = RfidConnected ? RfidReaderState.Idle : RfidReaderState.Disconnected;
            }
            catch (System.Exception e)
            {
                RfidConnected = false;
                Log.Write(e, Log.LogType.Important);
                InternalState = RfidReaderState.Failure;
            }
        }

        /// <summary>
        /// Looks through the reader's supported regions for the code "RUS", ignoring case. If it is
        /// missing, nothing changes. If found, it enables all of that region's supported channels
        /// (an empty set when the list is null), turns hopping on or off to match
        /// IsHoppingConfigurable, and writes the config back. Only OperationFailureException is
        /// caught.
        /// </summary>
        private void SetRegion()
        {
            try
            {
                Com.Zebra.Rfid.Api3.SupportedRegions regions = rfidReader.ReaderCapabilities.SupportedRegions;
                Com.Zebra.Rfid.Api3.RegionInfo regionInfo = null;
                for (var counter = 0; counter < regions.Length(); counter++)
                {
                    var region = regions.GetRegionInfo(counter);
                    if (region.RegionCode.Equals("RUS", StringComparison.OrdinalIgnoreCase))
                    {
                        regionInfo = region;
                        break;
                    }
                }

                var config = rfidReader.Config;
                var regSettings = rfidReader.Config.RegulatoryConfig;
                if (regionInfo != null)
                {
                    regSettings.Region = regionInfo.RegionCode;
                    rfidReader.Config.GetRegionInfo(regionInfo);
                    var channels = regionInfo.GetSupportedChannels();
                    if (channels == null)
                        channels = new string[] { };
                    regSettings.SetEnabledChannels(channels);
                    regSettings.SetIsHoppingOn(regionInfo.IsHoppingConfigurable);
                    config.RegulatoryConfig = regSettings;
                    rfidReader.Config = config;
                }
            }
            catch (OperationFailureException ex)
            {
                Log.Write("Exception: " + ex.VendorMessage, ex);
            }
        }

        /// <summary>
        /// Returns without doing anything when the reader is not connected. Tag data is not
        /// attached to read events, so EventReadNotify must pull tags from the reader buffer. The
        /// operation-end summary event enabled here is what releases waiting writes and locks.
        /// </summary>
        private void ConfigureReader()
        {
            if (!rfidReader.IsConnected)
            {
                return;
            }

            try
            {
                Log.Write("Configuiring Reader", Log.LogType.Debug);
                rfidReader.Events.SetHandheldEvent(true);
                rfidReader.Events.SetTagReadEvent(true);
                rfidReader.Events.SetAttachTagDataWithReadEvent(false);
                rfidReader.Events.SetInventoryStartEvent(true);
                rfidReader.Events.SetInventoryStopEvent(true);
                rfidReader.Events.SetOperationEndSummaryEvent(true);
                rfidReader.Events.SetReaderDisconnectEvent(true);
                rfidReader.Events.SetBatteryEvent(true);
                rfidReader.Events.SetPowerEvent(true);
                rfidReader.Events.SetTemperatureAlarmEvent(true);
                rfidReader.Events.SetBufferFullEvent(true);
                rfidReader.Events.SetBufferFullWarningEvent(true);
                rfidReader.Events.AddEventsListener(_rfidEventHandler);
                rfidReader.Config.SetTriggerMode(Com.Zebra.Rfid.Api3.ENUM_TRIGGER_MODE.RfidMode, false);
                // Sets the antenna 1 defaults to session S0, inventory state A and no state-aware
                // singulation. RfidRead later sets the session for each request.
                Com.Zebra.Rfid.Api3.Antennas.SingulationControl s1_singulationControl = rfidReader.Config.Antennas.GetSingulationControl(1);
                s1_singulationControl.Session = Com.Zebra.Rfid.Api3.SESSION.SessionS0;
                s1_singulationControl.Action.InventoryState = Com.Zebra.Rfid.Api3.INVENTORY_STATE.InventoryStateA;
                s1_singulationControl.Action.SetPerformStateAwareSingulationAction(false);

                Com.Zebra.Rfid.Api3.TagStorageSettings tagStorageSettings = rfidReader.Config.TagStorageSettings;
                // Peak RSSI and seen count are stored for each tag. ParseTag forwards PeakRSSI.
                Com.Zebra.Rfid.Api3.TAG_FIELD[] tagFields = { Com.Zebra.Rfid.Api3.TAG_FIELD.PeakRssi, Com.Zebra.Rfid.Api3.TAG_FIELD.TagSeenCount };
                tagStorageSettings.SetTagFields(tagFields);

                rfidReader.Config.GetDeviceStatus(true, true, true);
            }
            catch (Com.Zebra.Rfid.Api3.InvalidUsageException e)
            {
                e.PrintStackTrace();
            }
            catch (Com.Zebra.Rfid.Api3.OperationFailureException e)
            {
                e.PrintStackTrace();
            }
        }

        protected override void RfidRead(ReadData data)
        {
            // Sets the requested session on antenna 1 and writes it back to the reader.
            var singulationControl = rfidReader.Config.Antennas.GetSingulationControl(1);
            singulationControl.Session = ConvertSession(data.Session);
            rfidReader.Config.Antennas.SetSingulationControl(1, singulationControl);

            // Inventory mode performs a full inventory. Otherwise a single memory bank read runs,
            // with offset and count in words. Results arrive later through EventReadNotify, not as
            // return values.
            if (inventory)
            {
                rfidReader.Actions.Inventory.Perform();
            }
            else
            {
                var readParams = new Com.Zebra.Rfid.Api3.TagAccess.ReadAccessParams(new Com.Zebra.Rfid.Api3.TagAccess())
                {
                    MemoryBank = new ZebraMemoryBank(data.Bank),
                    Offset = data.Offset.Words,
                    Count = data.Length.Words,
                    AccessPassword = data.ReadCommand.AccessPassword,

                };
                // A null TagFilter gives a null access filter, which means the read is not limited
                // to a matching tag.
                rfidReader.Actions.TagAccess.ReadEvent(readParams, GetFilter(data.TagFilter), null);
            }
        }

        /// <summary>
        /// Maps the app's session values to the API's. Any unmatched value falls back to S0.
        /// </summary>
        private Com.Zebra.Rfid.Api3.SESSION ConvertSession(InventorySession session)
        {
            switch (session)
            {
                case InventorySession.InventorySessionS0: return Com.Zebra.Rfid.Api3.SESSION.SessionS0;
                case InventorySession.InventorySessionS1: return Com.Zebra.Rfid.Api3.SESSION.SessionS1;
                case InventorySession.InventorySessionS2: return Com.Zebra.Rfid.Api3.SESSION.SessionS2;
                case InventorySession.InventorySessionS3: return Com.Zebra.Rfid.Api3.SESSION.SessionS3;
            }

            return Com.Zebra.Rfid.Api3.SESSION.SessionS0;
        }

        /// <summary>
        /// Stops whichever operation RfidRead started, based on the inventory flag, so it must run
        /// before RfidLeaveReadAction clears that flag. Errors are logged.
        /// </summary>
        protected override void RfidStopReading()
        {
            try
            {
                if (inventory)
                {
                    rfidReader.Actions.Inventory.Stop();
                }
                else
                {
                    rfidReader.Actions.TagAccess.StopAccess();
                }
            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Unlike RfidStopReading, exceptions from StopAccess reach the caller here.
        /// </summary>
        protected override void RfidStopWriting()
        {
            rfidReader.Actions.TagAccess.StopAccess();
        }

        /// <summary>
        /// Resets the waiter, starts an asynchronous write and blocks on Data.Wait. It returns None
        /// when the wait gives up, Failure on any exception, and Success once the handler signals
        /// that the operation ended. The access password is the first four bytes of password as an
        /// Int32 in the machine's byte order. Fewer than four bytes throws and yields Failure.
        /// </summary>
        protected override WriteResult RfidWrite(Filter target, WriteBankData bankData, Alnotor.Compact.Hardware.RFIDTools.Helpers.RfidData password)
        {
            try
            {
                // The reset must come before WriteEvent. Otherwise a signal left over from an
                // earlier operation could release this wait before the write ends.
                Data.ResetWaiter();
                var writeAccessParams = new Com.Zebra.Rfid.Api3.TagAccess.WriteAccessParams(new Com.Zebra.Rfid.Api3.TagAccess())
                {
                    MemoryBank = new ZebraMemoryBank(bankData.Bank),
                    AccessPassword = BitConverter.ToInt32(password.ByteArray, 0)
                };

                // In the Gen2 EPC bank, words 0 and 1 hold the CRC and the PC, and the EPC starts
                // at word 2. EPC writes therefore go through WithMinOffset(2) before the offset is
                // used.
                if (bankData.Bank == RfidBankId.Epc)
                    bankData = bankData.WithMinOffset(2);

                writeAccessParams.Offset = bankData.Offset.Words;
                writeAccessParams.WriteDataLength = bankData.Length.Words;
                writeAccessParams.SetWriteData(bankData.Data.String);

                rfidReader.Actions.TagAccess.WriteEvent(writeAccessParams, GetFilter(target), null);

                if (!Data.Wait())
                    return WriteResult.None;
            }
            catch (System.Exception)
            {
                return WriteResult.Failure;
            }

            return WriteResult.Success;
        }

        /// <summary>
        /// Stops any running tag access, then locks one bank with the same reset, start and wait
        /// pattern as RfidWrite. The bare catch turns every exception into Failure.
        /// </summary>
        protected override WriteResult RfidWriteLock(Filter target, Alnotor.Compact.Hardware.RFIDTools.Helpers.RfidData password, RfidBankId bank,
            LockPayload lockType)
        {
            try
            {
                rfidReader.Actions.TagAccess.StopAccess();
                
                Data.ResetWaiter();
                var lockType1 = GetLockType(lockType);

                var lockAccessParams = new Com.Zebra.Rfid.Api3.TagAccess.LockAccessParams(new Com.Zebra.Rfid.Api3.TagAccess())
                {
                    AccessPassword = BitConverter.ToInt32(password.ByteArray, 0)
                };

                lockAccessParams.SetLockPrivilege(new ZebraMemoryBank(bank), lockType1);

                rfidReader.Actions.TagAccess.LockEvent(lockAccessParams, GetFilter(target), null);

                if (!Data.Wait())
                    return WriteResult.None;
            }
            catch
            {
                return WriteResult.Failure;
            }

            return WriteResult.Success;
        }

        /// <summary>
        /// LockPayload.Lock maps to read-write lock privilege. Any value not listed also falls back
        /// to read-write lock.
        /// </summary>
        private Com.Zebra.Rfid.Api3.LOCK_PRIVILEGE GetLockType(LockPayload lockType)
        {
            switch (lockType)
            {
                case LockPayload.Permalock: return Com.Zebra.Rfid.Api3.LOCK_PRIVILEGE.LockPrivilegePermaLock;
                case LockPayload.Unlock: return Com.Zebra.Rfid.Api3.LOCK_PRIVILEGE.LockPrivilegeUnlock;
                case LockPayload.Lock: return Com.Zebra.Rfid.Api3.LOCK_PRIVILEGE.LockPrivilegeReadWrite;
                case LockPayload.NoChange: return Com.Zebra.Rfid.Api3.LOCK_PRIVILEGE.LockPrivilegeNone;
            }

            return Com.Zebra.Rfid.Api3.LOCK_PRIVILEGE.LockPrivilegeReadWrite;
        }

        /// <summary>
        /// Clears queued operations, prefilters and buffered tags before each read, then records
        /// whether this read is an inventory.
        /// </summary>
        protected override void RfidPrepareReading(ReadData data)
        {
            ClearThings();

            inventory = data.IsInventory;
        }

        /// <summary>
        /// The inventory flag is reset before clearing, so the next read starts in tag-access mode
        /// unless RfidPrepareReading says otherwise.
        /// </summary>
        protected override void RfidLeaveReadAction(ReadData data)
        {
            inventory = false;
            ClearThings();
        }

        /// <summary>
        /// Writes start and end with the same cleanup as reads, so no operation sequence, prefilter
        /// or buffered tag carries over.
        /// </summary>
        protected override void RfidPrepareWriting(WriteData data)
        {
            ClearThings();
        }

        protected override void RfidLeaveWriteAction(WriteData data)
        {
            ClearThings();
        }

        /// <summary>
        /// Probes for a reader with a separate throwaway instance: initialize, connect, then
        /// disconnect. It returns the connect result, or false when any step throws.
        /// </summary>
        public static bool IsRfidAvailable()
        {
            try
            {
                RFD40RfidReader rfid = new RFD40RfidReader();
                rfid.RfidInitialize();
                bool connected = rfid.RfidConnect();
                rfid.RfidDisconnect();
                return connected;
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Does nothing if the receiver is already registered. One receiver is registered for both
        /// ACL disconnects and adapter state changes, and it is built with RfidDisconnect as its
        /// callback.
        /// </summary>
        private void RegisterBluetoothConnectionChangeReceiver()
        {
            if (_statusReceiverRegistered)
            {
                return;
            }

            if (_bluetoothStatusReceiver is null)
            {
                _bluetoothStatusReceiver = new BluetoothStatusReceiver(RfidDisconnect);
            }

            var filter = new IntentFilter(Android.Bluetooth.BluetoothDevice.ActionAclDisconnected);
            Alnotor.Common.Context.SafeRegisterReceiver(_bluetoothStatusReceiver, filter);

            filter = new IntentFilter(BluetoothAdapter.ActionStateChanged);
            Alnotor.Common.Context.SafeRegisterReceiver(_bluetoothStatusReceiver, filter);
            _statusReceiverRegistered = true;
        }

        /// <summary>
        /// A single UnregisterReceiver call on Android removes the receiver for all of its filters,
        /// so both registrations end here.
        /// </summary>
        private void UnregisterBluetoothConnectionChangeReceiver()
        {
            if (_bluetoothStatusReceiver is null || !_statusReceiverRegistered)
            {
                return;
            }

            Alnotor.Common.Context.UnregisterReceiver(_bluetoothStatusReceiver);
            _statusReceiverRegistered = false;
        }

        /// <summary>
        /// Disconnects the reader when it is connected and marks the state as Disconnected.
        /// </summary>
        public void RfidDisconnect()
        {
            // With no reader created, the state is left as it is.
            if (rfidReader == null)
                return;

            if (rfidReader.IsConnected)
                rfidReader.Disconnect();
            InternalState = RfidReaderState.Disconnected;
        }

        /// <summary>
        /// Returns null for a null filter, which means no filtering. Otherwise it builds a pattern
        /// A filter on the given bank with a mask of all ones as long as the pattern. Every bit in
        /// the pattern's length must then match. Example: a 12-byte EPC at bit offset 32 with 96
        /// bits gets twelve 0xFF mask bytes and a 96-bit mask count.
        /// </summary>
        private Com.Zebra.Rfid.Api3.AccessFilter GetFilter(Filter filter)
        {
            Com.Zebra.Rfid.Api3.AccessFilter accessFilter = null;

            if (filter != null)
            {
                accessFilter = new AccessFilter();

                accessFilter.AccessFilterMatchPattern = FILTER_MATCH_PATTERN.A;
                accessFilter.TagPatternA.SetTagPattern(filter.Data.ByteArray);
                accessFilter.TagPatternA.MemoryBank = new ZebraMemoryBank(filter.Bank);
                accessFilter.TagPatternA.BitOffset = filter.Offset.Bits;
                accessFilter.TagPatternA.TagPatternBitCount = filter.Length.Bits;

                var mask = new byte[filter.Data.ByteArray.Length];
                for (var i = 0; i < mask.Length; i++)
                    mask[i] = 0xff;

                accessFilter.TagPatternA.SetTagMask(mask);
                accessFilter.TagPatternA.TagMaskBitCount = filter.Length.Bits;
            }

            return accessFilter;
        }

        /// <summary>
        /// Deletes any queued access operations and prefilters, then purges the reader's tag
        /// buffer, so GetReadTags does not return tags from an earlier operation.
        /// </summary>
        private void ClearThings()
        {
            if (rfidReader.Actions.TagAccess.OperationSequence?.Length > 0)
            {
                rfidReader.Actions.TagAccess.OperationSequence.DeleteAll();
            }

            if (rfidReader.Actions.PreFilters?.Length() > 0)
            {
                rfidReader.Actions.PreFilters.DeleteAll();
            }

            if (rfidReader.Actions != null)
            {
                rfidReader.Actions.PurgeTags();
            }
        }

        /// <summary>
        /// Forwards one tag to the base class's ProcessReadTag. Memory bank data is only passed for
        /// tag-access reads. An inventory passes an empty string. PC is narrowed to ushort.
        /// </summary>
        internal void ParseTag(Com.Zebra.Rfid.Api3.TagData tag)
        {
            var PC = (ushort)tag.PC;
            var tagId = tag.TagID;
            var rssi = tag.PeakRSSI;
            var antennaId = tag.AntennaID;

            var readData = "";

            if (!inventory)
                readData = tag.MemoryBankData;

            ProcessReadTag(PC, tagId, rssi, readData, antennaId);
        }

        /// <summary>
        /// Derives from Java.Lang.Object because the API's listener interface is Java-bound and
        /// must be implemented by a Java peer object. Each callback routes back to the owning
        /// reader.
        /// </summary>
        public class RfidEventHandler : Java.Lang.Object, IRfidEventsListener
        {
            private RFD40RfidReader _rfidReader;

            public RfidEventHandler(RFD40RfidReader reader)
            {
                _rfidReader = reader;
            }

            /// <summary>
            /// Since tag data is not attached to the event, each notification pulls at most 100
            /// tags from the reader buffer. A null result means there is nothing to parse.
            /// </summary>
            public void EventReadNotify(RfidReadEvents rfidReadEvents)
            {
                TagData[] myTags = _rfidReader.rfidReader.Actions.GetReadTags(100);
                if (myTags != null)
                {
                    foreach (var tag in myTags)
                    {
                        _rfidReader.ParseTag(tag);
                    }
                }
            }

            /// <summary>
            /// Handheld trigger press and release are replayed as ButtonL1 key down and key up
            /// through the reader's global key handlers. The trigger then starts and stops
            /// operations the same way the TriggerKeys key does.
            /// </summary>
            public void EventStatusNotify(RfidStatusEvents rfidStatusEvents)
            {
                if (rfidStatusEvents.StatusEventData.HandheldTriggerEventData.HandheldEvent == HANDHELD_TRIGGER_EVENT_TYPE.HandheldTriggerPressed)
                {
                    var data = new KeyEvent(KeyEventActions.Down, Keycode.ButtonL1);
                    var test = new View.KeyEventArgs(false, Keycode.ButtonL1, data);
                    _rfidReader.OnGlobalKeyDown(null, test);
                }
                else if (rfidStatusEvents.StatusEventData.HandheldTriggerEventData.HandheldEvent == HANDHELD_TRIGGER_EVENT_TYPE.HandheldTriggerReleased)
                {
                    var data = new KeyEvent(KeyEventActions.Down, Keycode.ButtonL1);
                    var test = new View.KeyEventArgs(false, Keycode.ButtonL1, data);
                    _rfidReader.OnGlobalKeyUp(null, test);
                }

                // The end of the access operation, reported while writing, releases the waiting
                // write or lock call.
                if (_rfidReader.State == RfidReaderState.Writing
                    && rfidStatusEvents.StatusEventData.StatusEventType == STATUS_EVENT_TYPE.OperationEndSummaryEvent)
                    _rfidReader.Data.SetWaiter();
            }
        }
    }

    /// <summary>
    /// Holds a static table that maps each RfidBankId to the API memory bank and lock field.
    /// Unknown maps to nulls, and Reserved has no lock field. The implicit operator lets an
    /// RfidBankId be passed wherever a ZebraMemoryBank is expected.
    /// </summary>
    internal class ZebraMemoryBank : Converter<RfidBankId, MEMORY_BANK, LOCK_DATA_FIELD>
    {
        static ZebraMemoryBank()
        {
            AddConversion(RfidBankId.Unknown, null, null);
            AddConversion(RfidBankId.Epc, MEMORY_BANK.MemoryBankEpc, LOCK_DATA_FIELD.LockEpcMemory);
            AddConversion(RfidBankId.Tid, MEMORY_BANK.MemoryBankTid, LOCK_DATA_FIELD.LockTidMemory);
            AddConversion(RfidBankId.User, MEMORY_BANK.MemoryBankUser, LOCK_DATA_FIELD.LockUserMemory);
            AddConversion(RfidBankId.Reserved, MEMORY_BANK.MemoryBankReserved, null);
        }

        public ZebraMemoryBank(RfidBankId id) : base(id) { }

        public static implicit operator ZebraMemoryBank(RfidBankId id)
        {
            return new ZebraMemoryBank(id);
        }
    }


}
