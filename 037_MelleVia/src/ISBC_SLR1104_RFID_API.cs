/*
 * Adapts a GRreader UHFreader device to the RfidReader base class, and the nested support class
 * accepts ISBC URLs and creates instances. Connecting opens a network socket when the URL has an
 * endpoint and a serial port otherwise, then reads the module serial number and sets the region to
 * 5. Device calls go through RunSyncMethod, which serializes them on a lock shared by all
 * instances. A lookup clears the tag cache, then starts inventory and a polling thread that merges
 * received tags into the cache and raises a read event per tag until stop clears the run flag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GRreader;
using MelleVia.Etc;

namespace MelleVia
{
    /// <summary>
    /// Values match the Connect_Lable codes that IsConnected tests: 1 for the serial port, 2 for
    /// the client socket.
    /// </summary>
    public enum ConnectionType
    {
        None = 0,
        Com = 1,
        Net = 2,
    }

    public class ISBCSLR1104RfidReader : RfidReader
    {
        #region Reader Support Internals

        /// <summary>
        /// Factory that creates this reader type for URLs that IsUrlSupported accepts.
        /// </summary>
        private class IsbcSlr1104RfidSupportReader : RfidReadersSupport
        {
            public override RfidReader CreateReader(ReaderUrl url)
            {
                return new ISBCSLR1104RfidReader(url);
            }

            /// <summary>
            /// The manufacturer must equal "ISBC" in any case, and a missing manufacturer is
            /// rejected. The protocol may be empty or start with http, llrp or COM in any case, so
            /// "ISBC" with protocol "com3" is accepted.
            /// </summary>
            public override bool IsUrlSupported(ReaderUrl url)
            {
                if (string.IsNullOrEmpty(url.Manufacturer) ||
                    !string.Equals(url.Manufacturer, "ISBC", StringComparison.OrdinalIgnoreCase))
                    return false;

                return string.IsNullOrEmpty(url.Protocol) ||
                       url.Protocol.StartsWith("http", StringComparison.InvariantCultureIgnoreCase) ||
                       url.Protocol.StartsWith("llrp", StringComparison.InvariantCultureIgnoreCase) ||
                       url.Protocol.StartsWith("COM", StringComparison.InvariantCultureIgnoreCase);
            }
        }
        #endregion

        /// <summary>
        /// Static, so one lock spans all reader instances; it makes event raising in
        /// ProcessReceivedTag handle one tag at a time although tags arrive from parallel workers.
        /// </summary>
        private static readonly object _lockObj = new object();
        /// <summary>
        /// Static lock held by RunSyncMethod, so device calls from every instance and thread run
        /// one at a time.
        /// </summary>
        private static readonly object _lockRequest = new object();
        private readonly UHFreader _reader = new UHFreader();
        /// <summary>
        /// Tags from the running inventory, keyed by the hash code of the TID binary string, or of
        /// the tag id when no TID was decoded. Receive workers write it, and
        /// HardwarePrepareLookupInternal clears it.
        /// </summary>
        private readonly ConcurrentDictionary<int, RfidTag> _tagCache = new ConcurrentDictionary<int, RfidTag>();
        private readonly ReaderUrl _readerUrl;

        /// <summary>
        /// Set after an inventory start succeeds, and cleared by a failed start or by
        /// HardwareStopInventory. OnTagReceive polls only while it is true.
        /// </summary>
        private bool _inventoryRun;

        /// <summary>
        /// Module serial number read during connect; it stays null until a connect has read it.
        /// </summary>
        private string _readerId;
        /// <summary>
        /// Access password from the last HardwareLookupTagsBegin call, turned into the inventory
        /// read password.
        /// </summary>
        private uint _inventoryPass;
        /// <summary>
        /// Only records the URL; no device connection is made until ConnectWithPasswordImpl.
        /// </summary>
        public ISBCSLR1104RfidReader(ReaderUrl readerUrl)
            : base(readerUrl.ToString())
        {
            this._readerUrl = readerUrl;
        }

        #region RfidReader Properties

        public override string Model
        {
            get { return "SLR1104"; }
        }

        public override string Manufacturer
        {
            get { return "ISBC"; }
        }

        public override string DisplayName
        {
            get { return Manufacturer + " " + Model; }
        }

        public override int Timeout { get; set; }

        public override string Id
        {
            get { return _readerId; }
        }

        /// <summary>
        /// Connect_Lable 1 checks the serial port and 2 the client socket; any other value reports
        /// false.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                if (_reader.Connect_Lable == 1)
                {
                    return _reader.COM.IsOpen;
                }

                return _reader.Connect_Lable == 2 && _reader.ClientSocket.Connected;
            }
        }

        #endregion


        #region Connections Operations

        /// <summary>
        /// With no endpoint in the URL, the protocol text, such as "COM3", is passed to ComConnect
        /// as the port name.
        /// </summary>
        protected override void ConnectWithPasswordImpl(string userName, string password)
        {
            var connected = _readerUrl.EndPoint != null
                                ? RunSyncMethod(() => _reader.NetConnect(_readerUrl.EndPoint.Address.ToString(), _readerUrl.EndPoint.Port))
                                : RunSyncMethod(() => _reader.ComConnect(_readerUrl.Protocol));
            
            // In socket mode with an unconnected socket, a second attempt goes through
            // NetConnect_up; its exceptions are logged and turned into false instead of
            // propagating.
            if (_reader.Connect_Lable == 2 && !_reader.ClientSocket.Connected)
            {
                connected = RunSyncMethod(() =>
                    {
                        try
                        {
                            _reader.NetConnect_up(_readerUrl.EndPoint.Address.ToString(), _readerUrl.EndPoint.Port);
                            return true;
                        }
                        catch (Exception ex)
                        {
                            Log.Write(ex);
                            return false;
                        }
                    });
            }

            // A false result is still accepted when the reader is in socket mode with a connected
            // socket. Any other failure throws with the device's translated status code.
            if (!connected && (!_reader.ClientSocket.Connected || _reader.Connect_Lable != 2))
                throw new Exception(_reader.StatusCodeTranslate(false, _reader.StatusCode));

            // Passing true makes a failed query rethrow out of connect. An empty serial is
            // rejected next, so Id is not empty after a successful connect.
            _readerId = RunSyncMethod(() => _reader.getReaderMessage().ModuleSN, true);

            if (string.IsNullOrEmpty(_readerId))
                throw new Exception("Couldn'n get serial number from reader");

            // The region is written only when the reply is believable and differs from 5; an
            // unbelievable reply leaves the device region unchanged.
            var region = RunSyncMethod(() => _reader.GetRegion());
            if (region.IsBelievable && region != null && region.Num != 5)
                RunSyncMethod(() => _reader.SetRegion(5));
        }

        /// <summary>
        /// Disconnect errors are logged here and not passed on to the caller.
        /// </summary>
        protected override void DisconnectImpl()
        {
            try
            {
                RunSyncMethod(() => _reader.Disconnect());
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }
        /// <summary>
        /// Returns true at once when already connected. Otherwise it reruns the full connect with
        /// empty credentials; a failure is logged and returns false, and success calls
        /// LeaveInventory before returning true.
        /// </summary>
        public override bool Reconnect()
        {
            if (IsConnected) return true;

            var connected = false;

            try
            {
                ConnectWithPasswordImpl("", "");
                connected = true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

            if (!connected) return false;

            LeaveInventory();
            return true;
        }

        #endregion

        #region Antennas and power

        /// <summary>
        /// Reads the active antenna list, removes the first entry equal to the id and writes the
        /// list back. An id not in the list leaves it unchanged, but the list is still written.
        /// </summary>
        public override void DisableAntenna(int antennaId)
        {
            try
            {
                List<byte> workingAntennas = new List<byte>();
                workingAntennas.AddRange(_reader.GetAntenna_MultOpration());

                workingAntennas.Remove((byte)antennaId);
                RunSyncMethod(() => _reader.SetAntenna_MultOpration(workingAntennas.ToArray()));
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                throw;
            }
        }

        /// <summary>
        /// Appends the id without checking for it, so enabling an already active antenna sends it
        /// twice.
        /// </summary>
        public override void EnableAntenna(int antennaId)
        {
            try
            {
                List<byte> workingAntennas = new List<byte>();
                workingAntennas.AddRange(_reader.GetAntenna_MultOpration());

                workingAntennas.Add((byte)antennaId);
                RunSyncMethod(() => _reader.SetAntenna_MultOpration(workingAntennas.ToArray()));
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                throw;
            }
        }

        /// <summary>
        /// Reports four antennas, 1 to 4, each with its read power as a percent; for example, a
        /// read power of 33 gives 100. An unbelievable reply throws, and errors are logged and
        /// rethrown.
        /// </summary>
        public override RfidReaderCapabilities GetCapabilities()
        {
            var capabilities = new RfidReaderCapabilities();

            try
            {
                var reader_antanna = RunSyncMethod(() => _reader.GetPower());

                if (reader_antanna.IsBelievable)
                {
                    capabilities.Antennas.Add(new RfidAntennaInfo(1, true, true, 0,
                        Power.PowerToPercent((byte)reader_antanna.Ant1_ReadPower)));
                    capabilities.Antennas.Add(new RfidAntennaInfo(2, true, true, 0,
                        Power.PowerToPercent((byte)reader_antanna.Ant2_ReadPower)));
                    capabilities.Antennas.Add(new RfidAntennaInfo(3, true, true, 0,
                        Power.PowerToPercent((byte)reader_antanna.Ant3_ReadPower)));
                    capabilities.Antennas.Add(new RfidAntennaInfo(4, true, true, 0,
                        Power.PowerToPercent((byte)reader_antanna.Ant4_ReadPower)));
                }
                else
                {
                    throw new Exception("An error was received when accessing the antenna");
                }
            }
            catch (Exception ex)
            {
                Log.Write("An error was received when accessing the antenna", ex);
                throw;
            }

            return capabilities;
        }

        /// <summary>
        /// Reads all current powers and writes them back with only the chosen antenna changed,
        /// giving its read and write power the same value. An unbelievable reply skips the write,
        /// yet powerLevel is returned as given, as it is when SetPower reports false. Any
        /// exception, including one from an antennaId outside 1 to 4, is logged and returns 0.
        /// </summary>
        public override decimal SetTransmitPower(int antennaId, int powerLevel)
        {
            try
            {
                var antenna_power = RunSyncMethod(() => _reader.GetPower());
                if (antenna_power.IsBelievable)
                {
                    float read_power_1 = (byte)antenna_power.Ant1_ReadPower,
                          read_power_2 = (byte)antenna_power.Ant2_ReadPower,
                          read_power_3 = (byte)antenna_power.Ant3_ReadPower,
                          read_power_4 = (byte)antenna_power.Ant4_ReadPower;

                    float write_power_1 = (byte)antenna_power.Ant1_WritePower,
                          write_power_2 = (byte)antenna_power.Ant2_WritePower,
                          write_power_3 = (byte)antenna_power.Ant3_WritePower,
                          write_power_4 = (byte)antenna_power.Ant4_WritePower;

                    // Each antenna has a read entry followed by a write entry, so antenna n uses
                    // indexes 2n-2 and 2n-1.
                    var PowerArray = new[]
                        {
                            read_power_1, write_power_1,
                            read_power_2, write_power_2,
                            read_power_3, write_power_3,
                            read_power_4, write_power_4
                        };
                    // For example, antennaId 3 with powerLevel 50 sets indexes 5 and 4 to
                    // PercentToPower(50): 29 / 100 * 50 + 4 = 18.5, truncated to 18.
                    PowerArray[antennaId*2 - 1] = Power.PercentToPower(powerLevel);
                    PowerArray[antennaId*2 - 2] = Power.PercentToPower(powerLevel);

                    if (!RunSyncMethod(() => _reader.SetPower(PowerArray)))
                        Log.Write("Power have been set with exceptions. Rebooting reader may solve the problem.");
                }

                return powerLevel;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return 0;
            }
        }

        #endregion


        #region Tags Operations

        #region Read
        /// <summary>
        /// The returned bytes are turned into text with ASCII before EPCUII_BANK decodes them. The
        /// device call gets 500 as its timeout argument, and its errors are rethrown.
        /// </summary>
        public override RfidTag.EPCUII_BANK ReadEPCUII(string tagId, int accessPassword)
        {
            SelectPlan selectPlan = DataConvert.SelectPlanBuild(System.Text.Encoding.ASCII.GetBytes(tagId));
            // The first argument is the bank number. Bank 1 is read here from word 0 for 8 words,
            // TID reads use bank 2, and the tag is selected by the ASCII bytes of its id.
            ReadPlan readPlan = DataConvert.ReadPlanBuild(1, DataConvert.AddressBuild(0), 8);

            return RfidTag.EPCUII_BANK.Decode(System.Text.Encoding.ASCII.GetString(RunSyncMethod(() => _reader.TagRead(
                                          BitConverter.GetBytes(accessPassword), selectPlan, readPlan, 500))));
        }

        /// <summary>
        /// Same select-and-decode path as ReadEPCUII, over bank 0 from word 2 for 2 words.
        /// </summary>
        public override RfidTag.RESERVED_BANK ReadRESERVED(string tagId, int accessPassword)
        {
            SelectPlan selectPlan = DataConvert.SelectPlanBuild(System.Text.Encoding.ASCII.GetBytes(tagId));
            ReadPlan readPlan = DataConvert.ReadPlanBuild(0, DataConvert.AddressBuild(2), 2);

            return RfidTag.RESERVED_BANK.Decode(System.Text.Encoding.ASCII.GetString(RunSyncMethod(() => _reader.TagRead(
                                          BitConverter.GetBytes(accessPassword), selectPlan, readPlan, 500))));
        }

        /// <summary>
        /// Same path over bank 2 from word 0 for 6 words.
        /// </summary>
        public override RfidTag.TID_BANK ReadTID(string tagId, int accessPassword)
        {
            SelectPlan selectPlan = DataConvert.SelectPlanBuild(System.Text.Encoding.ASCII.GetBytes(tagId));
            ReadPlan readPlan = DataConvert.ReadPlanBuild(2, DataConvert.AddressBuild(0), 6);

            return RfidTag.TID_BANK.Decode(System.Text.Encoding.ASCII.GetString(RunSyncMethod(() => _reader.TagRead(
                                          BitConverter.GetBytes(accessPassword), selectPlan, readPlan, 500))));
        }

        /// <summary>
        /// Runs a base-class lookup with its first flag set, using the current lookup due time and
        /// session.
        /// </summary>
        public override RfidTagCollection ReadTIDs(int readTime, int accessPassword)
        {
            return LookupTags(readTime, accessPassword, true, false, false,
                              InternalLookupParams.DueTime, InternalLookupParams.Session);
        }

        /// <summary>
        /// Returns a copy of the cache taken with ToArray, so tags that receive workers add
        /// afterwards are not in the returned collection.
        /// </summary>
        protected override RfidTagCollection HardwareLookupCollectTags(int dueTime)
        {
            var tags = new RfidTagCollection();

            var cached = _tagCache.Values.ToArray();
            tags.AddRange(cached);

            return tags;
        }

        /// <summary>
        /// Same path as the other single-tag reads, over bank 3 from word 0 for 12 words.
        /// </summary>
        public override RfidTag.USER_BANK ReadUSER(string tagId, int accessPassword)
        {
            SelectPlan selectPlan = DataConvert.SelectPlanBuild(System.Text.Encoding.ASCII.GetBytes(tagId));
            ReadPlan readPlan = DataConvert.ReadPlanBuild(3, DataConvert.AddressBuild(0), 12);

            return RfidTag.USER_BANK.Decode(System.Text.Encoding.ASCII.GetString(RunSyncMethod(() => _reader.TagRead(
                                          BitConverter.GetBytes(accessPassword), selectPlan, readPlan, 500))));
        }

        /// <summary>
        /// Starts no read of its own: it returns a snapshot of what the cache holds from the
        /// current or last inventory, the same as HardwareLookupCollectTags.
        /// </summary>
        public override RfidTagCollection ReadUSERs(int readTime, int accessPassword)
        {
            var tags = new RfidTagCollection();

            var cached = _tagCache.Values.ToArray();
            tags.AddRange(cached);

            return tags;
        }
        #endregion

        #region Input/Multiple Read
        /// <summary>
        /// The stop command is sent only while running. After it succeeds, or when nothing was
        /// running, the flag is cleared, which ends OnTagReceive. A failing stop is logged and
        /// leaves the flag set.
        /// </summary>
        protected override void HardwareStopInventory()
        {
            try
            {
                if (_inventoryRun) RunSyncMethod(() => _reader.TagInventoryStop());
                _inventoryRun = false;

                if (_inventoryRun) throw new Exception("Couldn't stop inventory");
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Copies the lookup session into the Gen2 settings. A failure there is only logged, and
        /// the cache is cleared anyway, so each lookup starts empty.
        /// </summary>
        protected override void HardwarePrepareLookupInternal()
        {
            try
            {
                var gen2 = RunSyncMethod(() => _reader.GetGen2());
                gen2.Se = (byte)InternalLookupParams.Session;
                RunSyncMethod(() => _reader.SetGen2(gen2));
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

            if (_tagCache != null) _tagCache.Clear();
        }

        /// <summary>
        /// The device is started only when no inventory runs, but a polling thread starts on every
        /// call. After a failed start the flag is false, so that thread exits at once.
        /// </summary>
        protected override void HardwareLookupTagsBegin(bool asyncProc, uint password)
        {
            try
            {
                // The password is stored before the start call, so an inventory started here uses
                // the password given to this call.
                _inventoryPass = password;
                if (!_inventoryRun)
                {
                    // Bank read with each tag: 2 (TID) by default, or 3 when user data is
                    // requested, taking 6 words from word 0.
                    byte options = 0x02;
                    if (InternalLookupParams.ReadUser) options = 0x03;
                    var accessPassword = DataConvert.PasswordBuild((int)_inventoryPass);
                    var readPlan = DataConvert.ReadPlanBuild(options, DataConvert.AddressBuild(0), 6);

                    RunSyncMethod(() => _reader.TagInventoryAndDataReadStart(accessPassword, readPlan));
                    _inventoryRun = true;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                _inventoryRun = false;
            }

            var inventoryThread = new Thread(OnTagReceive);
            inventoryThread.Start();
        }
        #endregion

        #region Write Operations
        /// <summary>
        /// Unlike the reads, this selects the tag with the tagId string overload. The EPC hex is
        /// written to bank 1 from word 2, and a false result throws with the translated status
        /// code.
        /// </summary>
        public override void WriteEPCUII(string tagId, ObjectIdentity epcuii, int accessPassword)
        {
            SelectPlan selectPlan = DataConvert.SelectPlanBuild(tagId);
            var accessPasswordArray = DataConvert.PasswordBuild(accessPassword);
            var address = DataConvert.AddressBuild(2);
            var data = DataConvert.HexStringToByte(epcuii.BinaryString);
            WritePlan writePlan = DataConvert.WritePlanBuild(1, address, data);

            if (!RunSyncMethod(() => _reader.TagWrite(accessPasswordArray, selectPlan, writePlan, 500))) throw new Exception(RunSyncMethod(() => _reader.StatusCodeTranslate(false, _reader.StatusCode)));
        }

        /// <summary>
        /// Selects the tag by its TID bytes in bank 2 at word 0 with length 6, then writes the EPC
        /// as WriteEPCUII does.
        /// </summary>
        public override void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword, bool _lock)
        {
            byte[] tidWithoutBrand = HexString.GetBytes(tid.BinaryString);

            SelectPlan selectPlan = DataConvert.SelectPlanBuild(2, DataConvert.AddressBuild(0), 6, tidWithoutBrand);
            var accessPasswordArray = DataConvert.PasswordBuild(accessPassword);
            var address = DataConvert.AddressBuild(2);
            var data = DataConvert.HexStringToByte(epcuii.BinaryString);
            WritePlan writePlan = DataConvert.WritePlanBuild(1, address, data);

            if (!RunSyncMethod(() => _reader.TagWrite(accessPasswordArray, selectPlan, writePlan, 500))) throw new Exception(RunSyncMethod(() => _reader.StatusCodeTranslate(false, _reader.StatusCode)));
        }

        public override void WriteEpcUiiWithBank(string tagId, ObjectIdentity epcUii, RfidTag.USER_BANK userBank, int accessPassword)
        {
            var accessPasswordArray = DataConvert.PasswordBuild(accessPassword);
            byte[] tidWithoutBrand = HexString.GetBytes(userBank.BinaryString);

            // The user-bank contents select the tag through the user bank at word 0. The EPC data
            // is written to bank 1 from word 2.
            SelectPlan selectPlan = DataConvert.SelectPlanBuild(3, DataConvert.AddressBuild(0), 6, tidWithoutBrand);
            var address = DataConvert.AddressBuild(2);
            var data = DataConvert.HexStringToByte(epcUii.BinaryString);
            WritePlan writePlan = DataConvert.WritePlanBuild(1, address, data);

            if (!RunSyncMethod(() => _reader.TagWrite(accessPasswordArray, selectPlan, writePlan, 500))) throw new Exception(RunSyncMethod(() => _reader.StatusCodeTranslate(false, _reader.StatusCode)));
        }

        /// <summary>
        /// The filter selects by its bank, offset and data, with Data.Length as the length. A false
        /// result throws with the translated status code.
        /// </summary>
        public override void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int timeout = 7000)
        {
            var accessPasswordArray = DataConvert.PasswordBuild((int)data.AccessPassword);

            var selectPlan = DataConvert.SelectPlanBuild((byte)filter.BankType, 
                                                         DataConvert.AddressBuild((int)filter.BitOffset),
                                                         (byte)filter.Data.Length,
                                                         filter.Data);
            
            var writePlan = DataConvert.WritePlanBuild((byte)data.BankType,
                                                        DataConvert.AddressBuild((int)data.WordOffset),
                                                        (byte)data.Data.Length,
                                                        data.Data);

            if (!RunSyncMethod(() => _reader.TagWrite(accessPasswordArray, selectPlan, writePlan, 500))) throw new Exception(RunSyncMethod(() => _reader.StatusCodeTranslate(false, _reader.StatusCode)));
        }
        #endregion

        /// <summary>
        /// Polls the device every 100 ms while _inventoryRun is true and hands each batch to
        /// ProcessReceivedTag in parallel; errors are logged and polling goes on. The flag is
        /// checked once per pass, so one more batch can be processed after stop.
        /// </summary>
        private void OnTagReceive()
        {
            while (_inventoryRun)
            {
                try
                {
                    Thread.Sleep(100);

                    Parallel.ForEach(RunSyncMethod(() => _reader.TagInfoReceive(), true), ProcessReceivedTag);
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                }
            }
        }

        /// <summary>
        /// Builds a tag from the antenna, RSSI, EPC and the PC bytes as hex, where BitConverter's
        /// "30-00" becomes "3000". Extra data becomes the TID when TID reading is on, otherwise the
        /// user bank when user reading is on.
        /// </summary>
        private void ProcessReceivedTag(TagInfo tag)
        {
            try
            {
                var rTag = new RfidTag(this, tag.Antana, tag.RSSI, tag.EPCstring, BitConverter.ToString(tag.PC).Replace("-", ""));

                if (InternalLookupParams.ReadTid && tag.Data != null)
                {
                    rTag.TID = RfidTag.TID_BANK.Decode(HexString.GetString(tag.Data));
                }
                else if (InternalLookupParams.ReadUser && tag.Data != null)
                {
                    rTag.USER = RfidTag.USER_BANK.Decode(tag.Data);
                }

                // A tag with a decoded TID is tracked by its TID, so the same chip stays one entry
                // even if its EPC changes; otherwise the tag id is used.
                var cachedTag = 0;

                if (rTag.TID != null)
                {
                    cachedTag = rTag.TID.BinaryString.GetHashCode();
                }
                else
                {
                    cachedTag = rTag.TagId.GetHashCode();
                }

                // A new key stores this object with both seen times set. A known key switches to
                // the cached object, so later updates land on the stored entry, and only its last
                // seen time moves.
                if (!_tagCache.ContainsKey(cachedTag))
                {
                    _tagCache.TryAdd(cachedTag, rTag);
                    rTag.FirstTimeSeen = tag.Time;
                    rTag.LastTimeSeen = tag.Time;
                }
                else
                {
                    rTag = _tagCache[cachedTag];
                    if (!tag.Time.Equals(rTag.LastTimeSeen))
                        rTag.LastTimeSeen = tag.Time;
                }

                // SeenCount keeps the largest count reported, so a lower count from a later report
                // does not reduce it.
                if (rTag.SeenCount < tag.Count) rTag.SeenCount = tag.Count;

                // Holding the static lock keeps the command, the last tag field and OnReadComplete
                // together, so handlers see one tag at a time although parallel workers call this.
                lock (_lockObj)
                {
                    rTag.Command = (RfidCommand)_lookupTagsAsync_command;
                    event_Tags_lastTag = rTag;
                    OnReadComplete();
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Runs the action under the shared device lock. A null action returns default(T). An
        /// exception is logged, then rethrown when throwException is true, otherwise default(T) is
        /// returned. Every call in this class passes true or the default, so device errors reach
        /// the caller.
        /// </summary>
        private static T RunSyncMethod<T>(Func<T> action, bool throwException = true)
        {
            lock (_lockRequest)
            {
                try
                {
                    return action == null ? default(T) : action.Invoke();
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                    if (throwException)
                    {
                        throw;
                    }
                }

                return default(T);
            }
        }
        #endregion
    }
}
