/*
 * Drives a reader through a NurApi object that is static, so every NordicRfidReader instance
 * shares it. The class adapts it to the RfidReader base: connection, identity strings, antenna
 * masks and power, singulated bank reads and writes, and streamed inventory. A lookup starts in
 * HardwareLookupTagsBegin, which calls StartReading to configure bank reading and start the
 * inventory stream. Each stream event then turns stored tags into RfidTag objects through
 * CreateRfidTag, gathers them in _syncTagCollection and raises OnReadComplete, until
 * HardwareLookupCollectTags takes the collection or HardwareStopInventory stops the stream. Many
 * calls branch on NewModel (reader name listed in _newIdModels) and on
 * _oldModelWithoutInventoryReadCtl, both settled only after connecting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Core.Helpers;
using MelleVia.Etc;
using MelleVia.Helpers;
using static MelleVia.GS1.Epc;

namespace MelleVia.Nordic
{
    public class NordicRfidReader : RfidReader
    {
        /// <summary>
        /// Manufacturer tag that the nested factory matches against reader URLs, ignoring case; it
        /// is also embedded in generated Id strings and used as the DisplayName fallback.
        /// </summary>
        private const string MANUFACTURER = "NORDICID";
        private const int WRITE_PERIOD_MS = 1;
        /// <summary>
        /// Bit offset used in every EPC-bank filter. In Gen2 EPC memory the EPC starts at bit 32,
        /// after the stored CRC and PC words, so the tagId bytes are matched against the EPC
        /// itself.
        /// </summary>
        private const UInt32 BitOffset_TagID = 32u;

        /// <summary>
        /// Created once in the static constructor and used by every instance, so two reader objects
        /// share one physical connection and one tag storage.
        /// </summary>
        private static readonly NurApiDotNet.NurApi _readerApi;
        /// <summary>
        /// Cached by Id and Model on first access while connected; nothing in this class clears
        /// them afterwards.
        /// </summary>
        private string _id;
        private string _model;

        /// <summary>
        /// True from the end of StartReading until HardwareStopInventory. Once it is false, the
        /// stream handler ignores events and no longer restarts the stream.
        /// </summary>
        private bool _inInventory;
        /// <summary>
        /// Set in ConnectWithPasswordImpl when reading InventoryReadCtl throws. It makes
        /// StartReading skip bank-read setup and makes CreateRfidTag read TID and USER with
        /// separate EPC-filtered reads.
        /// </summary>
        private bool _oldModelWithoutInventoryReadCtl;
        /// <summary>
        /// Timeout requested while disconnected; a network connect applies it and resets it to
        /// null.
        /// </summary>
        private int? _delayTimeout;

        /// <summary>
        /// Last log line recorded by the handler added in ConnectWithPasswordImpl; static, so it is
        /// shared by all instances.
        /// </summary>
        private static string _lastLogMessage = null;
        /// <summary>
        /// Tags gathered by the stream handler for the current lookup. HardwareLookupTagsBegin
        /// creates it, and HardwareLookupCollectTags hands it out and sets it to null, after which
        /// the handler adds nothing.
        /// </summary>
        private RfidTagCollection _syncTagCollection = null;

        /// <summary>
        /// Each instance adds its own stream and log handlers to the shared API, so every instance
        /// receives every event; _inInventory decides which one acts on it.
        /// </summary>
        public NordicRfidReader(string strUrl)
            : base(strUrl)
        {
            _readerApi.InventoryStreamEvent += _readerApi_InventoryStreamEvent;

            _readerApi.LogEvent += _readerApi_LogEvent;
            _readerApi.SetLogLevel(2);
        }

        void _readerApi_LogEvent(object sender, NurApiDotNet.NurApi.LogEventArgs e)
        {
            Console.WriteLine(e.message);
        }

        /// <summary>
        /// Default write budget of 7000 ms, also the fallback value reported by Timeout.
        /// </summary>
        private const int WRITING_TIMEOUT = 7 * 1000;

        #region Static helpers

        /// <summary>
        /// Creates the shared API and then runs ArchitectureAutoloader.Load, once per process and
        /// before any constructor runs.
        /// </summary>
        static NordicRfidReader()
        {
            _readerApi = new NurApiDotNet.NurApi();

            ArchitectureAutoloader.Load();
        }

        #endregion

        #region Debugging entry point

        /// <summary>
        /// Uses the USB URL; ConnectWithPasswordImpl handles it through USB auto-connect because
        /// the URL contains no dot.
        /// </summary>
        public NordicRfidReader()
            : this("NORDICID:usb")
        {
        }

        /// <summary>
        /// Manual test loop: connects over USB, prints and beeps for every reported tag, switches
        /// off antenna 1, starts an open-ended lookup, prints the reader details and then blocks
        /// until Enter is pressed.
        /// </summary>
        public static void Main()
        {

            NordicRfidReader nord = new NordicRfidReader();
            nord.Connect();

            nord.TagRead += delegate(RfidReader s, RfidReadEventArgs e)
            {
                foreach (RfidTag tag in e.Tags)
                {
                    Console.WriteLine("tagid = {0}; TID: {1}; User: {2}", tag.TagId,
                        tag.TID == null ? null : tag.TID.BinaryString, tag.USER == null? null: tag.USER.BinaryString);

                    _readerApi.Beep(1568, 50, 50);
             
                }
            };


            nord.DisableAntenna(1);

            // Int32.MaxValue as the read time keeps the lookup running while the process waits at
            // ReadLine.
            nord.LookupTagsBegin(Int32.MaxValue);
                              
            try
            {
                var info = _readerApi.GetReaderInfo();

                Console.WriteLine("Name\t" + info.name);
                Console.WriteLine("Version\t" + info.GetVersionString());
                Console.WriteLine("HW Ver\t" + info.hwVersion);
                Console.WriteLine("FCC\t  " + info.fccId);
                Console.WriteLine("Serial\t" + info.serial);
                Console.WriteLine("SW Ver\t" + info.swVerMajor + "." + info.swVerMinor);
                

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: GetReaderInfo:" + ex.Message);
            }

            Console.ReadLine();
        }

        #endregion

        #region Virtual properties overrides

        public override string Manufacturer
        {
            get { return MANUFACTURER; }
        }

        #region Model string supporting

        private const string AR85 = "AR85";

        /// <summary>
        /// Reader names that get the newer handling: the bare serial as Id, 32 antennas read
        /// through AntennaPowerEx, and an inverted power scale.
        /// </summary>
        private static readonly HashSet<string> _newIdModels = new HashSet<string>
        {
            AR85
        };

        /// <summary>
        /// Returns the reader name only when it is listed in _newIdModels, and an empty string
        /// otherwise. An empty result fails the IsNullOrEmpty check, so it is not cached and
        /// unlisted readers are queried with GetReaderInfo on every access.
        /// </summary>
        public override string Model
        {
            get
            {
                if (!IsConnected)
                    return String.Format("<" + SR.RFID_reader_is_not_connected + ">", Url);

                if (String.IsNullOrEmpty(_model))
                {
                    var info = _readerApi.GetReaderInfo();
                    var model = info.name;
                    if (!_newIdModels.Contains(model))
                        model = String.Empty;

                    _model = model;
                }

                return _model;
            }
        }
        #endregion

        #region Id  string supporting
        /// <summary>
        /// Listed models use the bare serial. Other readers get a composed string with everything
        /// except letters, digits and '-' removed; for example, name "X 1" and serial "A.42" give
        /// RFIDNORDICID-X1-A42.
        /// </summary>
        public override string Id
        {
            get
            {
                if (!IsConnected)
                    return String.Format("<" + SR.RFID_reader_is_not_connected + ">", Url);

                if (String.IsNullOrEmpty(_id))
                {
                    var info = _readerApi.GetReaderInfo();

                    if (!String.IsNullOrEmpty(Model))
                    {
                        _id = info.serial;
                        return _id;
                    }

                    var str = String.Format("RFID{0}-{1}-{2}", MANUFACTURER, info.name, info.serial);
                    var res = str.Where(x => Char.IsLetterOrDigit(x) || x == '-');

                    _id = String.Join("", res);
                }

                return _id;
            }
        }
        #endregion

        /// <summary>
        /// Falls back to the manufacturer tag when disconnected or when reading Model or Id throws.
        /// Otherwise it prefers the model name and uses Id for unlisted models.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                var defaultName = MANUFACTURER;

                try
                {
                    if (IsConnected)
                        defaultName = String.IsNullOrEmpty(Model) ? Id : Model;
                }
                catch
                {
                }

                return defaultName;
            }
        }

        public override bool IsConnected
        {
            get { return _readerApi.IsConnected(); }
        }

        /// <summary>
        /// While connected it reports the live CommTimeout; while disconnected it reports the
        /// pending value, or the 7000 ms default if none is pending.
        /// </summary>
        public override int Timeout
        {
            get
            {
                try
                {
                    if (_readerApi.IsConnected())
                        return (int)_readerApi.CommTimeout;

                    if (_delayTimeout != null)
                        return _delayTimeout.Value;

                    return WRITING_TIMEOUT;
                }
                catch
                {
                    return WRITING_TIMEOUT;
                }
            }
            // While disconnected the value is stored for the next network connect. The checked
            // cast makes a negative value throw OverflowException, which the empty catch swallows,
            // so a negative value changes nothing.
            set
            {
                try
                {
                    if (_readerApi.IsConnected())
                        _readerApi.CommTimeout = checked((uint)value);
                    else
                        _delayTimeout = value;
                }
                catch
                {
                }
            }
        }
        #endregion // Virtual properties overrides

        /// <summary>
        /// Antenna ids start at 1 and map to bit id-1 of AntennaMask. Antenna 3 clears bit 2 (mask
        /// 4) and leaves the other bits unchanged.
        /// </summary>
        public override void  DisableAntenna(int antennaId)
        {
            int mask = 1;
            mask <<= (antennaId - 1);
            _readerApi.AntennaMask &= ~mask;
        }

        /// <summary>
        /// Sets the same bit that DisableAntenna clears; antenna 1 sets bit 0.
        /// </summary>
        public override void  EnableAntenna(int antennaId)
        {
            int mask = 1;
            mask <<= (antennaId - 1);
            _readerApi.AntennaMask |= mask;
        }

        #region Capabilities
        /// <summary>
        /// CheckConnection runs first, before any antenna data is read. Listed models always report
        /// 32 antennas from AntennaPowerEx; other readers report deviceCaps.maxAnt antennas from
        /// AntennaPower. EnabledAntennas holds zero-based indexes, while the reported antenna
        /// numbers start at 1.
        /// </summary>
        public override RfidReaderCapabilities GetCapabilities()
        {
            CheckConnection();

            var res = new RfidReaderCapabilities();
            if (NewModel)
            {
                for(var antNum = 0; antNum < 32; antNum++)
                {
                    var antennaNumber = antNum + 1;
                    bool enabled = _readerApi.EnabledAntennas.Contains(antNum);
                    int defaultPower = _readerApi.AntennaPowerEx[antNum];

                    // A stored 255 is replaced by the global TxLevel before scaling.
                    if (defaultPower == 255)
                        defaultPower = _readerApi.TxLevel;

                    // Инвертируем шкалу
                    defaultPower = 19 - defaultPower;

                    // Прогоняем значение мощности в от 0 до 100 по шкале насадки
                    var _power = Normalize19To100(defaultPower);

                    // Device value 0 becomes 19 and then 100 %, and device value 19 becomes 0 %. A
                    // disabled antenna reports 0 and an enabled one at least 1, so for these
                    // models a result of 0 marks only disabled antennas.
                    if (!enabled)
                        _power = 0;
                    else if (_power == 0)
                        _power = 1;

                    var item = new RfidAntennaInfo(antennaNumber, true, enabled, 1M, _power);
                    res.Antennas.Add(item);
                }

                return res;
            }

            var deviceCaps = _readerApi.GetDeviceCaps();
            for (var antNum = 0; antNum < deviceCaps.maxAnt; antNum++)
            {
                var antennaNumber = antNum + 1;
                bool enabled = _readerApi.EnabledAntennas.Contains(antNum);
                int defaultPower = _readerApi.AntennaPower[antNum];

                if (defaultPower == 255)
                    defaultPower = _readerApi.TxLevel;

                // Values are scaled without inversion and without the 0/1 adjustment; for example,
                // 10 becomes round(52.6) = 53.
                var power = Normalize19To100(defaultPower);

                var item = new RfidAntennaInfo(antennaNumber, true, enabled, 1M, power);
                res.Antennas.Add(item);
            }
            return res;
        }
        #endregion

        #region Readings
        #region For ID-modules
        /// <summary>
        /// Converts tagId to bytes and singulates the tag by matching them against its EPC, then
        /// reads the EPC bank from offset 0 with a length argument of 255. A nonzero accessPassword
        /// is sent; zero means no password. The returned bytes are turned back into a string for
        /// Decode.
        /// </summary>
        public override RfidTag.EPCUII_BANK ReadEPCUII(string tagId, int accessPassword)
        {
            var binTagId = tagId.StringToByteArray();

            var resTag = _readerApi.ReadSingulatedTag((uint)accessPassword, accessPassword != 0,
                                                    (byte)RfidMemoryBankTypeNordic.Epc, BitOffset_TagID,
                                                    binTagId, (byte)RfidMemoryBankTypeNordic.Epc, 0, 255);
            return RfidTag.EPCUII_BANK.Decode(resTag.ByteArrayToString());
        }


        /// <summary>
        /// Same singulation as ReadEPCUII, but reads 8 bytes of the reserved bank from offset 0.
        /// </summary>
        public override RfidTag.RESERVED_BANK ReadRESERVED(string tagId, int accessPassword)
        {
            var binTagId = tagId.StringToByteArray();

            var resTag = _readerApi.ReadSingulatedTag((uint)accessPassword, accessPassword != 0,
                                                    (byte)RfidMemoryBankTypeNordic.Epc, BitOffset_TagID,
                                                    binTagId, (byte)RfidMemoryBankTypeNordic.Reserved, 0, 8);
            return RfidTag.RESERVED_BANK.Decode(resTag.ByteArrayToString());
        }

        /// <summary>
        /// The word count is converted to bytes for the read; for example, 6 TID words become 12
        /// bytes.
        /// </summary>
        public override RfidTag.TID_BANK ReadTID(string tagId, int accessPassword)
        {
            var bytesToRead = InternalLookupParams.TidWordsCount * 2;
            var binTagId = tagId.StringToByteArray();

            var resTag = _readerApi.ReadSingulatedTag((uint)accessPassword, accessPassword != 0,
                                                    (byte)RfidMemoryBankTypeNordic.Epc, BitOffset_TagID,
                                                    binTagId, (byte)RfidMemoryBankTypeNordic.Tid, 0, (byte)bytesToRead);
            return RfidTag.TID_BANK.Decode(resTag.ByteArrayToString());
        }

        /// <summary>
        /// Delegates to the base LookupTags with only TID reading requested.
        /// </summary>
        public override RfidTagCollection ReadTIDs(int readTime, int accessPassword)
        {
            return LookupTags(readTime, (uint) accessPassword, fReadTids: true, fReadUsers: false);
        }

        /// <summary>
        /// Works like ReadTID, using the USER bank and UserWordsCount words converted to bytes.
        /// </summary>
        public override RfidTag.USER_BANK ReadUSER(string tagId, int accessPassword)
        {
            var bytesToRead = InternalLookupParams.UserWordsCount * 2;
            var binTagId = tagId.StringToByteArray();

            var resTag = _readerApi.ReadSingulatedTag((uint)accessPassword, accessPassword != 0,
                                                    (byte)RfidMemoryBankTypeNordic.Epc, BitOffset_TagID,
                                                    binTagId, (byte)RfidMemoryBankTypeNordic.User, 0, (byte)bytesToRead);
            return RfidTag.USER_BANK.Decode(resTag.ByteArrayToString());
        }

        public override RfidTagCollection ReadUSERs(int readTime, int accessPassword)
        {
            return LookupTags(readTime, (uint)accessPassword, fReadTids: false, fReadUsers: true);
        }
        #endregion
        #endregion

        #region Writing
        /// <summary>
        /// Converts a 0–100 percentage to the 0–19 device scale (60 becomes 11), inverts it for
        /// listed models (11 becomes 8) and writes it to AntennaPowerEx. For listed models the
        /// final assignment gives all 32 antennas that value. The method returns the device-scale
        /// value, not the percentage.
        /// </summary>
        public override decimal SetTransmitPower(int antennaId, int powerLevel)
        {
           var antennaIndex = antennaId -1;
           var _power = Normalize100To19(powerLevel);

	        if (NewModel)
             {
                    _power = 19 - _power;
                    _readerApi.AntennaPowerEx[antennaIndex] = _power;
                    _readerApi.AntennaPowerEx = Enumerable.Repeat(_power, 32).ToArray();
             }
            else
                _readerApi.AntennaPowerEx[antennaIndex] = _power;

            return _power;
        }

        #region For ID-modules
        /// <summary>
        /// Finds the tag by its current id and passes data from CreateForPCAndTagId to
        /// WriteLowLevel with the 7000 ms budget and no lock. The first four characters of the
        /// identity's BinaryString are dropped before the data is built.
        /// </summary>
        public override void WriteEPCUII(string tagId, ObjectIdentity epcuii, int accessPassword)
        {
            var filter = TargetTagFilter.CreateByTagId(tagId);

            var data = TagDataForWriting.CreateForPCAndTagId(epcuii.BinaryString.Substring(4), (uint) accessPassword);
            WriteLowLevel(filter, data, WRITING_TIMEOUT);
        }


        // Нужно для записи тех-  и польз- банков для запирания
        // Под новый SPCDK должна работать:
        //      1) CL165 (UF200) 
        //      2) Impinj

        public override void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii,
            int accessPassword, bool _lock)
        {
            // The filter uses the TID bank from offset 0 rather than the EPC, so the tag can be
            // found regardless of its current EPC. Chip-specific initialisation runs first
            // whenever a ChipModel is present.
            if (tid == null)
                throw new ArgumentNullException("tid");

            // Некоторые настройки чипов требуют проведения доп инициализации
            if (tid.ChipModel != null)
                tid.ChipModel.InitTagForWriteEPC(tagId, tid, this, accessPassword);

            // The identity is passed as Sgtin, which is null for any other identity type, together
            // with the TID, before the new EPC bank is built.
            ReaderHelper.FillSerialIfEmpty(epcuii as Sgtin, tid);

            var bank = new RfidTag.EPCUII_BANK(epcuii);
            var filter = TargetTagFilter.CreateByTID(tid.BinaryString, 0);
            var data = TagDataForWriting.CreateForPCAndTagId(bank.BinaryString.Substring(4),
                                                                    (uint)accessPassword);
            WriteLowLevel(filter, data, WRITING_TIMEOUT, _lock);
        }

        public override void WriteEpcUiiWithBank(string tagId, ObjectIdentity epcUii, RfidTag.USER_BANK userBank, int accessPassword)
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Writes without locking; the timeout defaults to WRITING_TIMEOUT.
        /// </summary>
        public override void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int timeout = WRITING_TIMEOUT)
        {
            WriteLowLevel(filter, data, timeout, false);
        }

        /// <summary>
        /// Requires a local license for this reader's Id, which queries the reader before any
        /// write. It then repeats the write, plus the lock when requested, until one full pass
        /// succeeds or the deadline passes. The do-while makes at least one attempt even when
        /// timeout is 0 or less.
        /// </summary>
        public override void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int timeout, bool _lock)
        {
            if (!License.CheckLocalLicense(Id))
                throw new RfidException(String.Format(SR.WritingWithoutLicense, DisplayName, Id));

            UInt32 password = data.AccessPassword;
            bool fIncludePassword = password != 0;
            var filterBankType = (byte)filter.BankType;
            UInt32 filterOffsetInBits = filter.BitOffset;
            var filterData = filter.Data;
            var dataBankType = (byte)data.BankType;
            UInt32 dataOffsetInWords = data.WordOffset;
            var dataToWrite = data.Data;
            bool writeCompliteOnLocked = false;
            DateTime timeoutTime = DateTime.Now.AddMilliseconds(timeout);

            do
            {
                try
                {
                    _readerApi.WriteSingulatedTag(password, fIncludePassword,
                                filterBankType, filterOffsetInBits, filterData,
                                dataBankType, dataOffsetInWords, dataToWrite);

                    // A SetLock failure falls into the same catch, so the next pass writes the
                    // data again before retrying the lock.
                    if (_lock)
                    {
                        _readerApi.SetLock(password, filterBankType, filterOffsetInBits, filterData,
                            4u, 3u);
                    }

                    _readerApi.Beep(1568, 100, 50);
                    writeCompliteOnLocked = true;
                }
                catch (NurApiDotNet.NurApiException ex)
                {
                    // Any other NurApiException is swallowed and the loop retries at once with no
                    // pause; only this code ends the loop early. Exceptions of other types
                    // propagate.
                    if (ex.error == 4111)
                        throw new RfidMemoryLockedException(SR.MemoryLocked);
                }
            }
            while (!writeCompliteOnLocked && DateTime.Now < timeoutTime);

            // Reached only when the deadline passed without a full pass; the message names the
            // filter bank and its hex data.
            if (!writeCompliteOnLocked)
                throw new RfidException(String.Format(SR.Write_wait, 
                    "[" + filter.BankType + " = " +  filter.DataInHex + "]"));
        }

        #endregion

        #region Base behavior overrides

        protected override void ConnectWithPasswordImpl(string userName, string password)
        {
            // A URL containing a dot is treated as a network address and connected by socket, on
            // port 4333 unless the URL gives a port. Any other URL turns on USB auto-connect.
            if (Url.Contains("."))
            {
                var url = ParseUrl(Url);
                int comPort = 4333;
                if (url.EndPoint.Port > 0)
                    comPort = url.EndPoint.Port;

                _readerApi.ConnectSocket(url.EndPoint.Address.ToString(), comPort);
                try
                {
                    // A Timeout set while disconnected is applied now and cleared; any failure
                    // here is ignored so it does not abort the connect.
                    if (_delayTimeout != null)
                    {
                        _readerApi.CommTimeout = (uint)_delayTimeout.Value;
                        _delayTimeout = null;
                    }
                }
                catch { }
            }
            else
            {
                _readerApi.SetUsbAutoConnect(true);
            }

            // Readers on which reading InventoryReadCtl throws are marked as old models. Nothing
            // in this class resets the flag.
            try
            {
                _readerApi.InventoryReadCtl.ToString();
            }
            catch (Exception)  
            {
                _oldModelWithoutInventoryReadCtl = true;
            }
            
            _readerApi.SetLogLevel(2);
            // Added on every connect, in addition to the handler from the constructor; it also
            // stores each message in the static _lastLogMessage.
            _readerApi.LogEvent += (sender, args) =>
            {
                Console.WriteLine(args.message);
                _lastLogMessage = args.message;
            };

            // Both connection paths end here, and a failed connection surfaces as
            // InvalidOperationException.
            if (!_readerApi.IsConnected())
                throw new InvalidOperationException("Ошибка при подключении считывателя. Возможно, считыватель занят другой программой");

            // Runs after the connection check because NewModel reads Model, which queries the
            // reader.
            if (NewModel)
            {
                _readerApi.AntennaMaskEx = 0;
                _readerApi.SelectedAntenna = -1;
            }
        }

        /// <summary>
        /// Stops a running lookup first. Only network connections are closed; a USB connection
        /// stays open on the shared API.
        /// </summary>
        protected override void DisconnectImpl()
        {
            if (LookupTagsInProgress)
            {
                LookupTagsEnd();
            }

            if (Url.Contains(".") && _readerApi != null)
                _readerApi.Disconnect();
        }

        public override void Dispose()
        {
            DisconnectImpl();
            base.Dispose();
        }

        /// <summary>
        /// Beeps for each read event the base did not mark as Skip, provided the reader is still
        /// connected.
        /// </summary>
        protected override void OnSuccessfulRead(RfidReadEventArgs e)
        {
            base.OnSuccessfulRead(e);

            if (!e.Skip && _readerApi.IsConnected())
                _readerApi.Beep(1568, 50, 50);
        }
        #endregion

        /// <summary>
        /// Value handed to the base for its connection checks; CheckConnectionToReader supplies the
        /// actual state.
        /// </summary>
        protected override int ConnectionCheckTime
        {
            get { return 5000; }
        }

        protected override bool CheckConnectionToReader()
        {
            return _readerApi.IsConnected();
        }

        /// <summary>
        /// Only NurApiException from Connect is swallowed; other exceptions propagate. The result
        /// is the connection state after the attempt.
        /// </summary>
        public override bool Reconnect()
        {
            try
            {
                Connect();
            }
            catch (NurApiDotNet.NurApiException)
            {
            }

            return _readerApi.IsConnected();
        }

        #region HardwareStopInventory
        /// <summary>
        /// Clears _inInventory before stopping. The stream handler restarts a stopped stream only
        /// while that flag is set, so the stream stays down.
        /// </summary>
        protected override void HardwareStopInventory()
        {
            if (_inInventory || _readerApi.IsInventoryStreamRunning())
            {
                _inInventory = false;
                _readerApi.StopInventoryStream();
            }
        }
        #endregion

        #region HardwarePrepareLookupInternal
        protected override void HardwarePrepareLookupInternal()
        {
            //no any preparation needed
        }
        #endregion

        #region HardwareLookupTagsBegin
        protected override void HardwareLookupTagsBegin(bool async, uint password)
        {
            // Each lookup starts with an empty collection, which the stream handler fills until it
            // is collected.
            _syncTagCollection = new RfidTagCollection();
            StartReading();
        }
        #endregion

        #region HardwareCollectTags
        /// <summary>
        /// Under the base's event_syncRoot, resets the base's lookup dictionary and _dictTime and
        /// hands over the tags gathered since HardwareLookupTagsBegin. A second call without a new
        /// begin returns null.
        /// </summary>
        protected override RfidTagCollection HardwareLookupCollectTags(int dueTime)
        {
            lock (event_syncRoot)
                {
                    lock (event_tagsLookupDict)
                        event_tagsLookupDict.Clear();

                    _dictTime.Clear();

                    var res = _syncTagCollection;
                    _syncTagCollection = null;
                    return res;
                }
        }
        #endregion

        /// <summary>
        /// Polling form of reading: one synchronous inventory on the configured session, then each
        /// fetched tag is converted and announced, and the API's tag storage is cleared. Per-tag
        /// failures are skipped; any other error is printed and ends the tick.
        /// </summary>
        private void InventoryTimerTick(object state)
        {
            try
            {
                int session = InternalLookupParams.Session;
                var result = _readerApi.Inventory(0, 0, session);
                if (result.numTagsFound > 0)
                {

                    foreach (NurApiDotNet.NurApi.Tag nordicTag in _readerApi.FetchTags(true).OfType<NurApiDotNet.NurApi.Tag>())
                    {
                        try
                        {
                            event_Tags_lastTag = CreateRfidTag(nordicTag);

                            OnReadComplete();
                        }
                        catch (Exception)
                        {
                            //ignore
                        }
                    }
                    _readerApi.ClearTags();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Raised on the shared API for all instances; only an instance whose lookup is running
        /// reacts to it.
        /// </summary>
        private void _readerApi_InventoryStreamEvent(object sender, NurApiDotNet.NurApi.InventoryStreamEventArgs e)
        {
            if (!_inInventory)
                return;

            if (e.data.tagsAdded > 0)
            {
                // Walks the whole tag storage and clears it afterwards, so each event sees only
                // tags stored since the previous one.
                foreach (NurApiDotNet.NurApi.Tag nordicTag in _readerApi.GetTagStorage().OfType<NurApiDotNet.NurApi.Tag>())
                {
                    try
                    {
                        event_Tags_lastTag = CreateRfidTag(nordicTag);

                        // The collection gathers tags from the lookup's begin to its collect, each tag
                        // (by its hash) once, as the Impinj lookup keeps them: a read within DueTime ms
                        // of the kept one is dropped, a later one takes its place with the first-seen
                        // time kept and the count raised. Tags that CreateRfidTag rejects (null) are not
                        // added.
                        if (_syncTagCollection != null && event_Tags_lastTag != null)
                        {
                            int kept = _syncTagCollection.FindIndex(t => t.GetHashCode() == event_Tags_lastTag.GetHashCode());
                            if (kept < 0)
                                _syncTagCollection.Add(event_Tags_lastTag);
                            else if ((event_Tags_lastTag.LastTimeSeen - _syncTagCollection[kept].LastTimeSeen).TotalMilliseconds >= InternalLookupParams.DueTime)
                            {
                                event_Tags_lastTag.FirstTimeSeen = _syncTagCollection[kept].FirstTimeSeen;
                                event_Tags_lastTag.SeenCount = _syncTagCollection[kept].SeenCount + 1;
                                _syncTagCollection[kept] = event_Tags_lastTag;
                            }
                        }

                        // Raised for every tag in storage, including reads left out of the
                        // collection and tags for which CreateRfidTag returned null.
                        OnReadComplete();
                    }
                    catch (Exception exception)
                    {
                        string test = exception.ToString();
                        //ignore
                    }
                }
                _readerApi.ClearTags();
            }
            try
            {
                // If the reader ends the stream on its own, the stream is started again while the
                // reader is connected and this lookup is still running.
                if (IsConnected && e.data.stopped && _inInventory)
                {
                    _readerApi.StartInventoryStream();
                }
            }
            catch (Exception exception)
            {
                string test = exception.ToString();
                // ignored
            }
        }

        #region Readings
        /// <summary>
        /// Clears the ID buffer and tag storage so a new lookup starts empty. On readers that
        /// support InventoryReadCtl, EPC-only lookups switch bank reads off, and lookups needing
        /// TID or USER switch them on with InventoryRead. CreateRfidTag then takes each tag's
        /// irData as TID bytes.
        /// </summary>
        private void StartReading()
        {
            _readerApi.ClearIdBuffer();
            _readerApi.ClearTags();

            if (!_oldModelWithoutInventoryReadCtl)
            {
                bool isOnlyEpc = !InternalLookupParams.ReadTid && !InternalLookupParams.ReadUser;

                if (isOnlyEpc)
                {
                    _readerApi.InventoryReadCtl = false;
                }

                else
                {
                    //чтение баков
                    _readerApi.InventoryRead(true, 0u, 2u, 0u, 2u);
                }
            }

            //session
            var session = InternalLookupParams.Session;
            // The flag is raised only after the stream starts, so if StartInventoryStream throws,
            // stream events stay ignored.
            _readerApi.InventorySession = session;
            _readerApi.StartInventoryStream();
            _inInventory = true;
        }

        /// <summary>
        /// Returns null whenever a requested TID or USER read fails, so that tag is left out of the
        /// lookup collection. On newer readers the TID comes from irData. When
        /// DetermineTidLengthInWord reports more than 2 words, the full TID is read again by EPC
        /// and also replaces ir, which later serves as the filter for the USER read. When irData is
        /// null, no TID is decoded.
        /// </summary>
        private RfidTag CreateRfidTag(NurApiDotNet.NurApi.Tag nordicTag)
        {
            var pc = nordicTag.pc;
            var epc = nordicTag.GetEpcString();
            var antenna = nordicTag.antennaId;
            var rssi = nordicTag.rssi;
            var ir = nordicTag.irData;
            var raw = nordicTag.epc;
            var res = new RfidTag(this, antenna, rssi, epc, pc);

            if (InternalLookupParams.ReadTid)
            {
                try
                {
                    if (_oldModelWithoutInventoryReadCtl)
                        DecodeTag(ReadTid(raw, (byte)InternalLookupParams.TidWordsCount), res);
                    else if (ir != null)
                    {
                        var ir_txt = ir.ByteArrayToString();
                        var tidLenInWord = DetermineTidLengthInWord(ir_txt);

                        if (tidLenInWord > 2)
                            DecodeTag(ir = ReadTid(raw, tidLenInWord), res);
                        else
                            DecodeTag(ir, res);
                    }

                }
                catch (Exception)
                {
                    // Не считалось: слишком большое число слов в запросе либо еще что-то плохое
                    return null;
                }
            }

            if (InternalLookupParams.ReadUser)
            {
                try
                {
                    // For example, UserWordsCount 4 gives 8 bytes.
                    var resultLen = (byte)(this.InternalLookupParams.UserWordsCount * 2); // Число слов в байтах
                    byte[] userData = null;

                    // Old readers filter the USER read by EPC. Other readers filter by the TID
                    // bytes in ir at TID offset 0, and on a NurApiException repeat the read asking
                    // for 2 bytes only.
                    if (_oldModelWithoutInventoryReadCtl)
                        userData = _readerApi.ReadSingulatedTag(0, false, (byte)RfidMemoryBankTypeNordic.Epc, BitOffset_TagID,
                                                                raw, (byte)RfidMemoryBankTypeNordic.User, 0, resultLen);
                    else
                    {
                        try
                        {
                            userData = _readerApi.ReadSingulatedTag(0, false, (byte)RfidMemoryBankTypeNordic.Tid, 0,
                                                                ir, (byte)RfidMemoryBankTypeNordic.User, 0, resultLen);
                        }
                        catch (NurApiDotNet.NurApiException ex)
                        {
                            userData = _readerApi.ReadSingulatedTag(0, false, (byte)RfidMemoryBankTypeNordic.Tid, 0,
                                                                ir, (byte)RfidMemoryBankTypeNordic.User, 0, (byte)2);
                        }
                    }
                    var txt = BitConverter.ToString(userData).Replace("-", "");
                    var userBankData = new RfidBankData(RfidBankId.User, txt);
                    res.Decode(userBankData);
                }
                catch (Exception)
                {
                    // Не считалось: слишком большое число слов в запросе либо еще что-то плохое
                    return null;
                }
            }

            // Both times are set to the moment of conversion; the stream handler compares
            // LastTimeSeen against DueTime.
            res.FirstTimeSeen = DateTime.Now;
            res.LastTimeSeen = res.FirstTimeSeen;
            return res;
        }

        /// <summary>
        /// Reads tidLengthInWord words, converted to bytes, from the TID bank of the tag whose EPC
        /// matches epc, without a password.
        /// </summary>
        private static byte[] ReadTid(byte[] epc, byte tidLengthInWord)
        {
            var resultLen = (byte)(tidLengthInWord * 2); // Число слов в байтах
            return _readerApi.ReadSingulatedTag(0, false, (byte)RfidMemoryBankTypeNordic.Epc, BitOffset_TagID,
                epc, (byte)RfidMemoryBankTypeNordic.Tid, 0, resultLen);
        }

        /// <summary>
        /// BitConverter gives "0A-1B"; removing the dashes yields "0A1B", which is decoded into the
        /// tag as TID bank data.
        /// </summary>
        private static void DecodeTag(byte[] tid, RfidTag tag)
        {
            var txt = BitConverter.ToString(tid).Replace("-", "");
            var tidBankData = new RfidBankData(RfidBankId.Tid, txt);
            tag.Decode(tidBankData);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Linear scale: 19 becomes 100 and 10 becomes 53.
        /// </summary>
        private int Normalize19To100(int power0to19)
        {
            return (int)Math.Round(100.0d * power0to19 / 19);
        }

        private int Normalize100To19(int power0to100)
        {
            // 0.19 per percent, rounded: 100 becomes 19 and 60 becomes 11.
            return (int)Math.Round(0.19 * power0to100);
        }

        /// <summary>
        /// False while disconnected, because Model then returns the not-connected text, which is
        /// not in _newIdModels.
        /// </summary>
        private bool NewModel
        {
            get { return _newIdModels.Contains(Model); }
        }
        #endregion

        #region Readers factory
        /// <summary>
        /// Factory for this reader type: it runs ArchitectureAutoloader.Load before first use,
        /// builds readers from URLs and looks for a USB reader.
        /// </summary>
        private class NordicReadersSupport : RfidReadersSupport
        {
            static NordicReadersSupport()
            {
                ArchitectureAutoloader.Load();
            }

            public override RfidReader CreateReader(ReaderUrl url)
            {
                return new NordicRfidReader(url.ToString());
            }

            public override bool IsUrlSupported(ReaderUrl url)
            {
                // Accepts any URL whose manufacturer equals NORDICID ignoring case; the protocol
                // is not checked.
                if (String.Equals(MANUFACTURER, url.Manufacturer, StringComparison.InvariantCultureIgnoreCase))
                    return true;
                
                return false;
            }

            /// <summary>
            /// Uses a temporary API object, disposed in finally, only to test for a USB reader; the
            /// reader it creates uses the shared static API. At most one reader is reported, and
            /// any exception yields an empty collection.
            /// </summary>
            public override RfidReaderCollection LookupLocalReaders(ReaderFoundEventHandler readerFound)
            {
                var readerApi = new NurApiDotNet.NurApi();
                try
                {
                    readerApi.SetUsbAutoConnect(true);
                    if (readerApi.IsConnected())
                    {
                        var reader = new NordicRfidReader(new ReaderUrl
                            {
                                Manufacturer = NordicRfidReader.MANUFACTURER, 
                                Protocol = "usb"
                            }.ToString());

                        if (readerFound != null)
                            readerFound(reader);

                        return new RfidReaderCollection { reader };
                    }
                }
                catch (Exception)
                {
                    return new RfidReaderCollection();
                }
                finally
                {
                    readerApi.Dispose();
                }

                return new RfidReaderCollection();
            }
        }
        #endregion
    }
}
