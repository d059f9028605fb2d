/*
 * Drives an Impinj reader through the Octane SDK behind the common RfidReader interface. It
 * connects, reports antenna and GPO capabilities, sets transmit power, reads single banks of one
 * tag, runs inventories and writes EPC or arbitrary bank data. The single-tag reads and writes
 * share one pattern: narrow the reader to one tag with a settings filter or the sequence's target
 * tag, record the expected ops and a processing mode in _seqDescr, hook the SDK events, start the
 * reader, block on _syncTagOccured, then stop and restore the reader with _resetReaderState. SDK
 * callbacks hold per-tag partial results in _tagCache until the recorded ops finish. A finished
 * tag is then raised as a read event for asynchronous inventory, or stored in _syncLookupResult or
 * _writeTagResult with the wait handle set. _resetLookupInternal clears that shared state between
 * operations, so results from an earlier run are not mistaken for new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Alnotor.Collections;
using MelleVia.Etc;
using Impinj.OctaneSdk;
using MelleVia.Helpers;
using MelleVia.ISO;

namespace MelleVia
{
    public class ImpinjRfidReader : RfidReader
    {
        /// <summary>
        /// Tells the reader factory which URLs this class handles and builds an ImpinjRfidReader
        /// for them.
        /// </summary>
        class ImpinjReadersSupport : RfidReadersSupport
        {
            /// <summary>
            /// Single shared instance; the class holds no state, so one object serves every lookup.
            /// </summary>
            public static readonly ImpinjReadersSupport Instance = new ImpinjReadersSupport();
            /// <summary>
            /// Each URL field is checked only when it is non-empty, so a URL with no manufacturer,
            /// protocol or model is accepted. For example, protocol "llrp" with no manufacturer
            /// passes, while manufacturer "acme" fails. Protocol matching is by prefix, so "https"
            /// also passes the "http" test.
            /// </summary>
            public override Boolean IsUrlSupported(ReaderUrl url)
            {
                // Manufacturer check
                if (!String.IsNullOrEmpty(url.Manufacturer) && !String.Equals("impinj", url.Manufacturer, StringComparison.InvariantCultureIgnoreCase))
                    return false;

                // Protocol check
                if (!String.IsNullOrEmpty(url.Protocol) && !(url.Protocol.StartsWith("http", StringComparison.InvariantCultureIgnoreCase)
                    || url.Protocol.StartsWith("llrp", StringComparison.InvariantCultureIgnoreCase)))
                    return false;

                // Model check
                if (!String.IsNullOrEmpty(url.Model) && !String.Equals(url.Model, "SpeedwayR420", StringComparison.InvariantCultureIgnoreCase))
                    return false;

                return true;
            }

            public override RfidReader CreateReader(ReaderUrl url)
            {
                // The URL is passed on as text; ConnectWithPasswordImpl parses it again when
                // connecting.
                return new ImpinjRfidReader(url.ToString());
            }
        }

        /// <summary>
        /// Milliseconds to wait for a tag in ReadEPCUII, ReadBank and WriteBANK01; WriteLowLevel
        /// takes its timeout from the caller instead.
        /// </summary>
        const int SYNC_OPERATION_TIMEOUT = 7000;
        
        /// <summary>
        /// Used when the URL gives no port; 5084 is the standard LLRP port.
        /// </summary>
        const int PORT_DEFAULT = 5084;

        ImpinjReader _reader = new ImpinjReader();

        /// <summary>
        /// Static, so the tag-changed event is serialized across all reader instances, not just
        /// this one.
        /// </summary>
        static Object objChangedLock = new Object();
        /// <summary>
        /// Cached identity built lazily by Id; emptied on connect so it is rebuilt for whichever
        /// reader is now attached.
        /// </summary>
        private string _internalId;
        /// <summary>
        /// Guards ConnectReaderEvents and DisconnectReaderEvents against subscribing or
        /// unsubscribing the SDK handlers twice.
        /// </summary>
        bool _readEventsConnected = false;
        /// <summary>
        /// First finished write or lock result of the current write operation, set by
        /// _processSyncWriteTagCompleteAll and read after _syncTagOccured fires.
        /// </summary>
        ImpinjTag _writeTagResult = null;
        
        /// <summary>
        /// Tags collected by synchronous reads and inventories, keyed by the RfidTag hash code so
        /// repeated sightings of one tag merge into one entry.
        /// </summary>
        protected Dictionary<int, RfidTag> _syncLookupResult = new Dictionary<int, RfidTag>();

        /// <summary>
        /// True while _reader_TagsReported is working through a report; _resetLookupInternal spins
        /// until it drops before clearing shared state.
        /// </summary>
        bool _inTagReportProcessing = false;
        /// <summary>
        /// Manual-reset handle signalled when the first tag or write result arrives. It stays set
        /// until explicitly reset, so each operation resets it before or after waiting.
        /// </summary>
        protected EventWaitHandle _syncTagOccured = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Holds tags whose op results are still arriving, until IsDone says all ops recorded in
        /// _seqDescr are complete.
        /// </summary>
        ImpinjTagCache _tagCache = new ImpinjTagCache();
        /// <summary>
        /// Lists the ops of the current op sequence and the processing mode; the event handlers use
        /// it to look up ops by id and to choose where a finished tag goes.
        /// </summary>
        ImpinjSequenceDescription _seqDescr = new ImpinjSequenceDescription();

        /// <summary>
        /// The TID bank is read up to this many 16-bit words in CreateAsyncSequence.
        /// </summary>
        const int MAX_TID_WORD_COUNT = 8;

        public ImpinjRfidReader(string url)
            : base(url)
        {
            
        }

        /// <summary>
        /// Does nothing if the SDK already reports a connection.
        /// </summary>
        protected override void ConnectWithPasswordImpl(string userName, string password)
        {
            lock (this)
            {
                if (_reader.IsConnected)
                    return;

                ReaderUrl uri = ParseUrl(_url);

                // Credentials from the URL are used only when the caller passed no user name and
                // the URL carries a login. The stored password is decoded first.
                if (String .IsNullOrEmpty(userName) && !String.IsNullOrEmpty(uri.Login))
                {
                    userName = uri.Login;
                    password = DecodePass(uri.Password);
                }

                int port = uri.EndPoint.Port;

                if (port == 0)
                    port = PORT_DEFAULT;

                _reader.Connect(uri.EndPoint.Address.ToString(), port);

                // Forces the Id getter to query the serial number again for the newly connected
                // reader.
                _internalId = "";

                FeatureSet fs = _reader.QueryFeatureSet();
                _displayName = "Impinj " + NormalizeId(fs.ModelName);

            }
        }

        /// <summary>
        /// Keeps letters and digits, turns ':' and '-' into '-', and drops every other character.
        /// For example "AB:12 x" becomes "AB-12x". Null or empty input gives "".
        /// </summary>
        string NormalizeId(string id)
        {            
            if (String.IsNullOrEmpty(id))
                return "";

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < id.Length; i++)
            {
                if (id[i] == ':' || id[i] == '-')
                    sb.Append('-');

                if (Char.IsLetterOrDigit(id[i]))
                    sb.Append(id[i]);

            }

            return sb.ToString();
        }

        /// <summary>
        /// Built from the model name and serial number on first use while connected, then cached.
        /// For example, model "Speedway R420" and serial "37-01" give "ImpinjSpeedwayR420-37-01";
        /// with no serial the dash part is left off.
        /// </summary>
        public override String Id
        {
            get
            {
                // When disconnected a placeholder text is returned instead of querying the reader,
                // and nothing is cached.
                if (!_reader.IsConnected)
                    return ('<' + SR.RFID_reader_is_not_connected + '>');

                if (String .IsNullOrEmpty(_internalId))
                {
                    FeatureSet fs = _reader.QueryFeatureSet();
                    string number = NormalizeId(fs.SerialNumber);
                    _internalId = "Impinj" + NormalizeId(fs.ModelName);
                    if (!String.IsNullOrEmpty(number))
                        _internalId += '-' + number;
                }
                return _internalId;
            }
        }

        public override bool IsConnected
        {
            get
            {
                return (_reader.IsConnected);
            }
        }


        /// <summary>
        /// The getter reports the smaller of the SDK connect and message timeouts; the setter
        /// applies one value to both.
        /// </summary>
        public override Int32 Timeout
        {
            get
            {
                return Math.Min(_reader.ConnectTimeout, _reader.MessageTimeout);
            }
            set
            {
                _reader.ConnectTimeout = value;
                _reader.MessageTimeout = value;
            }
        }

        public override bool IsLoggedIn
        {
            get 
            {
                return (false); 
            }
        }

        protected override void OnSuccessfulRead(RfidReadEventArgs e)
        {
            // Serializes read events through a lock shared with the base class, so SDK callback
            // threads do not raise them concurrently.
            lock (RfidReader._successfulRead_Lock)
            {
                base.OnSuccessfulRead(e);
            }
        }

        protected override void OnSuccessfulChanged(RfidTagChangedEventArgs e)
        {
            lock (objChangedLock)
            {
                base.OnSuccessfulChanged(e);
            }
        }

        /// <summary>
        /// Reads the current settings, feature set and status and converts each configured antenna
        /// and GPO into capability entries.
        /// </summary>
        public override RfidReaderCapabilities GetCapabilities()
        {
            CheckConnection();

            var c = new RfidReaderCapabilities();

            var settings = _saveQuerySettings();
            var features = _reader.QueryFeatureSet();
            var status = _reader.QueryStatus();

            var txTable = features.TxPowers;

            // _compareTx sorts ascending, so maxPower below holds the lowest table entry and
            // minPower the highest.
            txTable.Sort(_compareTx);

            var maxPower = (double)txTable[0].Dbm;
            var minPower = (double)txTable[txTable.Count - 1].Dbm;
            
            // Power is turned into a 0 to 100 scale. The MaxTxPower flag counts as 100, a power of
            // 0 dBm or less as 0, and a table with one entry as 100. Otherwise the dBm value is
            // placed within the table range: with entries from 10 to 30 dBm, an antenna at 20 dBm
            // gives (20 - 10) * 100 / (30 - 10) = 50.
            foreach (var antenna in settings.Antennas)
            {
                var xmitPower = 0d;

                if (antenna.MaxTxPower)
                {
                    xmitPower = 100;
                }
                else if (antenna.TxPowerInDbm <= 0)
                {
                    xmitPower = 0;
                }
                else if (txTable.Count <= 1)
                {
                    xmitPower = 100;
                }
                else
                {
                    xmitPower = ((antenna.TxPowerInDbm) - maxPower) * 100.0 / (minPower - maxPower);
                }

                // The live status supplies whether an antenna is physically connected, while the
                // settings supply whether it is enabled.
                var antennaStatus = status.Antennas.GetAntenna(antenna.PortNumber);

                    var info = new RfidAntennaInfo((int)antenna.PortNumber, antenna.IsEnabled, antennaStatus.IsConnected, 1, (decimal)xmitPower);

                c.Antennas.Add(info);
            }
            
            foreach (var gpo in settings.Gpos)
            {
                var info = new ImpinjRfidGPOInfo(this._reader, gpo.PortNumber, false);

                c.GPO.Add(info);
            }

            return c;
        }

        /// <summary>
        /// Strips spaces, for example "E2 00 34" becomes "E20034".
        /// </summary>
        String ImpinjHEXNormalize(String hex)
        {
            return (hex.Replace(" ", ""));
        }
        

        /// <summary>
        /// If the reader refuses to report its settings, it is reset to factory defaults and asked
        /// again. A second failure propagates to the caller.
        /// </summary>
        Settings _saveQuerySettings()
        {
            Settings res = null;
            try
            {
                res = _reader.QuerySettings();
            }
            catch (OctaneSdkException)
            {
                _reader.ApplyDefaultSettings();
                res = _reader.QuerySettings();
            }
            return (res);
        }

        /// <summary>
        /// Starts from the reader's current settings, clears any tag filter and asks for one report
        /// per tag, with antenna, counts, timestamps, CRC, PC bits and peak RSSI. The event
        /// handlers and RfidTag creation rely on these report fields.
        /// </summary>
        Settings _getCurrentCommonSettings()
        {
            Settings res = _saveQuerySettings();
            res.Filters.Mode = TagFilterMode.None;
            res.Report.Mode = ReportMode.Individual;
            res.Report.IncludeAntennaPortNumber = true;
            res.Report.IncludeSeenCount = true;
            res.Report.IncludeLastSeenTime = true;
            res.Report.IncludeFirstSeenTime = true;
            res.Report.IncludeCrc = true;
            res.Report.IncludePcBits = true;
            res.Report.IncludePeakRssi = true;


            _reader.QueryDefaultSettings();
            res.Filters.Mode = TagFilterMode.None;


            return (res);
        }

        /// <summary>
        /// Returns null on timeout. Otherwise it returns the first collected tag under
        /// event_syncRoot, so a callback cannot change the dictionary while it is read.
        /// </summary>
        private RfidTag WaitForTagReadBankResult(Int32 msecToWait)
        {

            if (!_syncTagOccured.WaitOne(msecToWait))
                return null;

            lock (event_syncRoot)
            {
                if (_syncLookupResult.Values.Count > 0)
                {
                    var vals = _syncLookupResult.Values.GetEnumerator();
                    vals.MoveNext();
                    return vals.Current;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns whatever _writeTagResult holds once the handle is set, or null on timeout.
        /// </summary>
        private ImpinjTag WaitForTagWriteBankResult(Int32 msecToWait)
        {
            if (!_syncTagOccured.WaitOne(msecToWait))
                return null;
            else
                return _writeTagResult;
        }

        /// <summary>
        /// Reads a tag's EPC by matching the EPC reported in inventory, without any op sequence.
        /// Any failure, including a timeout, comes back as an EPCUII_BANK built from the error
        /// message rather than an exception.
        /// </summary>
        public override RfidTag.EPCUII_BANK ReadEPCUII(String tagId, Int32 accessPassword)
        {
            lock (this)
            {
                // Clears stale results and resets _seqDescr before the mode is set, so the wait
                // below sees only tags from this run.
                _resetLookupInternal();
                Settings settings = _getCurrentCommonSettings();
                settings.Filters.Mode = TagFilterMode.OnlyFilter1;
                settings.Filters.TagFilter1.FilterOp = TagFilterOp.Match;
                settings.Filters.TagFilter1.MemoryBank = Impinj.OctaneSdk.MemoryBank.Epc;
                settings.Filters.TagFilter1.TagMask = tagId;
                // Bit 0x20 skips the CRC and PC words of the Gen2 EPC bank. The mask length is
                // converted from hex characters to bits, for example 24 hex characters give (24 /
                // 2) * 8 = 96 bits.
                settings.Filters.TagFilter1.BitPointer = 0x20;
                settings.Filters.TagFilter1.BitCount = (tagId.Length / 2) * 8;
                _reader.ApplySettings(settings);
                _reader.DeleteAllOpSequences();
                _seqDescr.Mode = ImpinjProcessMode.SyncSingleTagRead;
                try
                {
                    this.EnterInventory();

                    // Handlers must be attached before Start, or the first reports could be lost.
                    this.ConnectReaderEvents();
                    _reader.Start();
                    try
                    {
                        var tag = WaitForTagReadBankResult(SYNC_OPERATION_TIMEOUT);
                        _reader.Stop();

                        if (tag == null)
                            throw new Exception(string.Format("Метка с указанным TagID='{0}' не найдена.", tagId));

                        return tag.EPCUIIBANK;
                    }
                    catch (Exception ex)
                    {
                        return RfidTag.EPCUII_BANK.FromError(ex.Message);
                    }
                }
                finally
                {
                    _reader.Stop();
                    this._resetLookupInternal();
                    this._resetReaderState();

                    this.LeaveInventory();
                }
            }
        }


        public override RfidTag.RESERVED_BANK ReadRESERVED(String tagId, Int32 accessPassword)
        {
            // Reads the first two words of the reserved bank of the tag with this EPC.
            return this.ReadBank(tagId, (uint)accessPassword, Impinj.OctaneSdk.MemoryBank.Reserved, 2).RESERVED;
        }


        public override RfidTag.TID_BANK ReadTID(String tagId, Int32 accessPassword)
        {
            return this.ReadBank(tagId, (uint)accessPassword, Impinj.OctaneSdk.MemoryBank.Tid, (int)InternalLookupParams.TidWordsCount).TID;
        }


        public override RfidTag.USER_BANK ReadUSER(String tagId, Int32 accessPassword)
        {
            return this.ReadBank(tagId, (uint)accessPassword, Impinj.OctaneSdk.MemoryBank.User, (int)InternalLookupParams.UserWordsCount).USER;
        }

        /// <summary>
        /// Both lookups go through LookupTags and read only the requested bank.
        /// </summary>
        public override RfidTagCollection ReadTIDs(Int32 readTime, Int32 accessPassword)
        {
            return LookupTags(readTime, (uint)accessPassword, true, false, false);
        }

        public override RfidTagCollection ReadUSERs(Int32 readTime, Int32 accessPassword)
        {
            return LookupTags(readTime, (uint)accessPassword, false, true, false);
        }

        /// <summary>
        /// Reads bankSizeInWords words from word 0 of memBank on the single tag whose EPC matches
        /// tagId. It returns the RfidTag built once every recorded op has finished. A timeout or
        /// any other failure is rethrown as an RfidException naming the tag, with the original as
        /// inner exception.
        /// </summary>
        private RfidTag ReadBank(string tagId, uint accessPassword, Impinj.OctaneSdk.MemoryBank memBank, Int32 bankSizeInWords)
        {
            lock (this)
            {
                // Must run before AddOp, because it resets _seqDescr, which would otherwise drop
                // the op recorded below.
                _resetLookupInternal();
                TagOpSequence seq = new TagOpSequence();

                seq.TargetTag.MemoryBank = Impinj.OctaneSdk.MemoryBank.Epc;
                seq.TargetTag.BitPointer = 0x20;
                // The null data leaves targeting to the settings filter applied below.
                seq.TargetTag.Data = null;

                TagReadOp readEpcOnly = new TagReadOp();
                readEpcOnly.AccessPassword = TagData.FromUnsignedInt(accessPassword);
                readEpcOnly.MemoryBank = memBank;
                readEpcOnly.WordPointer = 0;
                readEpcOnly.WordCount = (UInt16)bankSizeInWords;

                // The op is recorded in _seqDescr so the TagOpComplete handler can match its
                // result by op id and decide when the tag is done.
                _seqDescr.AddOp(readEpcOnly);

                seq.Ops.Add(readEpcOnly);

                Settings settings = _getCurrentCommonSettings();
                settings.Filters.Mode = TagFilterMode.OnlyFilter1;
                settings.Filters.TagFilter1.FilterOp = TagFilterOp.Match;
                settings.Filters.TagFilter1.MemoryBank = Impinj.OctaneSdk.MemoryBank.Epc;
                settings.Filters.TagFilter1.TagMask = tagId;
                settings.Filters.TagFilter1.BitPointer = 0x20;
                settings.Filters.TagFilter1.BitCount = (tagId.Length / 2) * 8;
                _reader.ApplySettings(settings);

                _reader.DeleteAllOpSequences();
                _reader.AddOpSequence(seq);
                _seqDescr.Mode = ImpinjProcessMode.SyncSingleTagRead;

                try
                {
                    this.EnterInventory();

                    this.ConnectReaderEvents();
                    _reader.Start();
                    try
                    {
                        // The tag is stored only after the read op result arrives, through
                        // _reader_TagOpProcessReadOp and _processSyncTagCompleteAll.
                        var tag = WaitForTagReadBankResult(SYNC_OPERATION_TIMEOUT);
                        _reader.Stop();

                        if (tag == null)
                            throw new Exception(string.Format("Метка с указанным TagID='{0}' не найдена.", tagId));

                        return tag;
                    }
                    finally
                    {
                        _reader.Stop();
                        this._resetLookupInternal();
                        this._resetReaderState();

                        this.LeaveInventory();
                    }
                }
                catch (Exception ex)
                {
                    throw new RfidException(string.Format(SR.Read_wait, tagId), ex);
                }
            }
        }

        /// <summary>
        /// Builds the new EPC bank content, limits the reader to the tag whose current EPC equals
        /// tagId, and writes without locking.
        /// </summary>
        public override void WriteEPCUII(String tagId, ObjectIdentity epcuii, Int32 accessPassword)
        {
            lock (this)
            {
                var bank = new RfidTag.EPCUII_BANK(epcuii);

                var settings = _getCurrentCommonSettings();
                settings.Filters.Mode = TagFilterMode.OnlyFilter1;
                settings.Filters.TagFilter1.FilterOp = TagFilterOp.Match;
                settings.Filters.TagFilter1.MemoryBank = Impinj.OctaneSdk.MemoryBank.Epc;
                settings.Filters.TagFilter1.TagMask = tagId;
                settings.Filters.TagFilter1.BitPointer = 0x20;
                settings.Filters.TagFilter1.BitCount = (tagId.Length / 2) * 8;
                _reader.ApplySettings(settings);

                WriteBANK01(tagId, bank, (uint)accessPassword, false);
            }
        }

        public override void WriteEpcUiiWithBank(string tagId, ObjectIdentity epcUii, RfidTag.USER_BANK userBank, int accessPassword)
        {
        }

        /// <summary>
        /// Finds the tag by its TID instead of its EPC. An empty serial in an SGTIN is filled from
        /// the TID, and when the chip model is known the new EPC is checked against its capacity
        /// before anything is written.
        /// </summary>
        public override void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword, bool _lock)
        {
            lock (this)
            {
                if (tid == null)
                {
                    throw new ArgumentNullException("tid");
                }
                ReaderHelper.FillSerialIfEmpty(epcuii as GS1.Epc.Sgtin, tid);

                var bank = new RfidTag.EPCUII_BANK(epcuii);

                if (tid.ChipModel != null)
                {
                    tid.ChipModel.ThrowIfDataTooBig(bank);
                }


                WriteBANK01forTID(tagId, tid, bank, (uint)accessPassword, _lock);
            }
        }

        /// <summary>
        /// Filters inventory on the whole encoded TID from bit 0 of the TID bank, then hands over
        /// to WriteBANK01. Its op sequence still targets the current EPC tagId.
        /// </summary>
        private void WriteBANK01forTID(string tagId, RfidTag.TID_BANK tid, RfidTag.EPCUII_BANK bank01, uint accessPassword, bool _lock)
        {
            lock (this)
            {
                string encodedTid = tid.EncodeToString();

                var settings = _getCurrentCommonSettings();
                settings.Filters.Mode = TagFilterMode.OnlyFilter1;
                settings.Filters.TagFilter1.FilterOp = TagFilterOp.Match;
                settings.Filters.TagFilter1.MemoryBank = Impinj.OctaneSdk.MemoryBank.Tid;
                settings.Filters.TagFilter1.TagMask = encodedTid;
                settings.Filters.TagFilter1.BitPointer = 0x00;
                settings.Filters.TagFilter1.BitCount = (encodedTid.Length / 2) * 8;
                _reader.ApplySettings(settings);

                WriteBANK01(tagId, bank01, accessPassword, _lock);
            }
        }

        private string _invertBits(String hexStr)
        {
            return HexString.GetString(BitStream.RotateBytes(HexString.GetBytes(hexStr)));
        }

        /// <summary>
        /// Writes the new EPC bank data from word 1, the PC word, onward, and optionally locks the
        /// EPC bank with the same access password. Callers apply the inventory filter first. It
        /// throws on timeout, on a write status other than Success, or on a failed lock when
        /// locking was asked for.
        /// </summary>
        private void WriteBANK01(string tagId, RfidTag.EPCUII_BANK bank01, uint accessPassword, bool _lock)
        {


            // When this reader has only the local library license, only LibraryUii identities may
            // be written.
            if (License.CheckLocalLibraryLicense(Id))
            {
                if (!(bank01.EPCUII is LibraryUii))
                {
                    throw new RfidException(SR.WritingWithLibraryLicense);
                }
            }

            _seqDescr.Reset();
            var op = new TagOpSequence();

            // The first four characters of the bank's binary string are dropped; the rest starts
            // at word 1.
            string passData = bank01.BinaryString.Substring(4);
            
            op.TargetTag.MemoryBank = Impinj.OctaneSdk.MemoryBank.Epc;
            op.TargetTag.BitPointer = 0x20;
            op.TargetTag.Data = tagId;

            TagWriteOp writeOp1 = new TagWriteOp();
            writeOp1.MemoryBank = Impinj.OctaneSdk.MemoryBank.Epc;
            writeOp1.Data = TagData.FromHexString(passData);
            writeOp1.WordPointer = 0x01;
            writeOp1.AccessPassword = TagData.FromUnsignedInt(accessPassword);

            op.Ops.Add(writeOp1);

            _seqDescr.AddOp(writeOp1);

            if (_lock)
            {
                TagLockOp lockOp = new TagLockOp();
                lockOp.EpcLockType = TagLockState.Lock;
                lockOp.AccessPassword = TagData.FromUnsignedInt(accessPassword);
                
                op.Ops.Add(lockOp);

                _seqDescr.AddOp(lockOp);
            }
            _reader.DeleteAllOpSequences();
            _reader.AddOpSequence(op);
            
            _seqDescr.Mode = ImpinjProcessMode.SyncSingleTagWrite;
            try
            {
                this.ConnectReaderEvents();

                // The handle and the previous result are cleared before Start, so a result left
                // from an earlier operation cannot satisfy this wait.
                _syncTagOccured.Reset();
                _writeTagResult = null;
                _reader.Start();

                ImpinjTag impTag = WaitForTagWriteBankResult(SYNC_OPERATION_TIMEOUT);

                if (impTag == null)
                {
                    throw new RfidException(string.Format(SR.Write_wait, tagId));
                }

                if (impTag.WriteOpResult.Result != WriteResultStatus.Success)
                {
                    throw new Exception(impTag.WriteOpResult.Result.ToString());
                }

                // Lock results are checked only when a lock op was added to the sequence.
                if(_lock)
                    if (impTag.LockOpResult.Result != LockResultStatus.Success)
                    {
                        throw new Exception(impTag.LockOpResult.Result.ToString());
                    }
            }
            finally
            {
                // Stops the reader, clears the wait state and restores unfiltered settings, even
                // when a check above threw.
                _reader.Stop();
                _syncTagOccured.Reset();
                _writeTagResult = null;

                _resetReaderState();
            }
        }

        /// <summary>
        /// Removes the tag filter, detaches the SDK handlers, deletes op sequences and resumes
        /// reports. Each operation ends with it, so the reader is left with no leftover targeting.
        /// </summary>
        private void _resetReaderState()
        {
            Settings settings = _getCurrentCommonSettings();
            settings.Filters.Mode = TagFilterMode.None;
            _reader.ApplySettings(settings);

            DisconnectReaderEvents();
            _reader.DeleteAllOpSequences();
            _reader.ResumeEventsAndReports();
        }

        /// <summary>
        /// Writes raw hex data to any bank of the tags selected by a bank, bit offset, data and
        /// optional mask, and waits up to timeout ms for the first result. A full local license is
        /// required. Unlike the other writes it takes no instance lock and applies no settings
        /// filter; it relies only on the op sequence's target tag.
        /// </summary>
        public override void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int timeout)
        {
            if (!License.CheckLocalLicense(this.Id, false))
            {
                throw new RfidException(String.Format(SR.WritingWithoutLicense, this.DisplayName, this.Id));
            }

            _seqDescr.Reset();
            ConnectReaderEvents();

            var op = new TagOpSequence();

            op.TargetTag.MemoryBank = BankTypeConvert(filter.BankType);
            op.TargetTag.BitPointer = (UInt16)filter.BitOffset;
            op.TargetTag.Data = filter.DataInHex;

            // Without a mask the SDK compares the target data as given.
            if (!String.IsNullOrEmpty(filter.MaskInHex))
            {
                op.TargetTag.Mask = filter.MaskInHex;
            }

            TagWriteOp writeOp1 = new TagWriteOp();
            writeOp1.MemoryBank = BankTypeConvert(data.BankType);
            writeOp1.Data = TagData.FromHexString(data.DataInHex);
            writeOp1.WordPointer = (UInt16)data.WordOffset;
            writeOp1.AccessPassword = TagData.FromUnsignedInt((uint)data.AccessPassword);

            op.Ops.Add(writeOp1);

            _seqDescr.AddOp(writeOp1);

            _seqDescr.Mode = ImpinjProcessMode.SyncSingleTagWrite;
            try
            {
                _syncTagOccured.Reset();
                _writeTagResult = null;
                // The reader is stopped before its op sequences are replaced, then restarted with
                // only this sequence.
                _reader.Stop();
                _reader.DeleteAllOpSequences();
                _reader.AddOpSequence(op);
                _reader.Start();

                ImpinjTag impTag = WaitForTagWriteBankResult(timeout);
                

                if (impTag == null)
                {
                    throw new RfidException(String.Format(SR.Write_wait, ("[" + filter.BankType.ToString() + " = " + filter.DataInHex + "]")));
                }

                if (impTag.WriteOpResult.Result != WriteResultStatus.Success)
                {
                    throw new Exception(impTag.WriteOpResult.Result.ToString());
                }
            }
            finally
            {
                _reader.Stop();
                _syncTagOccured.Reset();
                _writeTagResult = null;

                _resetReaderState();
            }
        }

        /// <summary>
        /// Maps the library bank ids one to one onto SDK banks. Any other value throws.
        /// </summary>
        private static Impinj.OctaneSdk.MemoryBank BankTypeConvert(RfidBankId rfidBankId)
        {
            if (rfidBankId == RfidBankId.Reserved)
                return Impinj.OctaneSdk.MemoryBank.Reserved;

            if (rfidBankId == RfidBankId.Epc)
                return Impinj.OctaneSdk.MemoryBank.Epc;

            if (rfidBankId == RfidBankId.Tid)
                return Impinj.OctaneSdk.MemoryBank.Tid;

            if (rfidBankId == RfidBankId.User)
                return Impinj.OctaneSdk.MemoryBank.User;

            throw new ArgumentOutOfRangeException(SR.RequiredMemoryBankWasNotSelected);
        }

        /// <summary>
        /// Both antenna methods change only the enabled flag of one port and apply the rest of the
        /// current settings unchanged.
        /// </summary>
        public override void EnableAntenna(int antennaId)
        {
            CheckConnection();
            var settings = _saveQuerySettings();
            settings.Antennas.GetAntenna((ushort)antennaId).IsEnabled = true;
            _reader.ApplySettings(settings);
        }

        public override void DisableAntenna(int antennaId)
        {
            CheckConnection();
            var settings = _saveQuerySettings();
            settings.Antennas.GetAntenna((ushort)antennaId).IsEnabled = false;
            _reader.ApplySettings(settings);
        }

        private Int32 _compareTx(TxPowerTableEntry tx1, TxPowerTableEntry tx2)
        {
            if (tx1.Dbm < tx2.Dbm)
                return -1;
            if (tx1.Dbm > tx2.Dbm)
                return 1;
            return 0;
        }

        /// <summary>
        /// Maps a level from 1 to 100 onto the reader's transmit power table and snaps it to the
        /// nearest table entry. An empty table returns 0 without changing anything. For example,
        /// with entries 10, 15 and 20 dBm, level 30 gives 10 + 10 * 30 / 100 = 13, which lies
        /// between 10 and 15 and is nearer to 15, so 15 is used.
        /// </summary>
        public override Decimal SetTransmitPower(Int32 antennaId, Int32 powerLevel)
        {
            if ((powerLevel < 1) || (powerLevel > 100))
            {
                throw new ArgumentOutOfRangeException("powerLevel", powerLevel, string.Format(SR.Power_level_out_of_range, 1, 100));
            }

            CheckConnection();
            // вычислить нужный уровень
            FeatureSet fs = _reader.QueryFeatureSet();
            List<TxPowerTableEntry> li = fs.TxPowers;
            if (li.Count <= 0)
                return 0;

            li.Sort(_compareTx);
            Double min = li[0].Dbm;
            Double max = li[li.Count - 1].Dbm;
            Double newVal = 0;
            if (li.Count == 1)
            {
                newVal = min;
            }
            else
            {
                newVal = min + ((max - min) * powerLevel) / 100;
            }
            // Clamps rounding results into the table range before the search below.
            if (newVal < li[0].Dbm)
                newVal = li[0].Dbm;
            else
                if (newVal > li[li.Count - 1].Dbm)
                    newVal = li[li.Count - 1].Dbm;

            for (int i = 1; i < li.Count; i++)
            {
                Double a1 = li[i - 1].Dbm;
                Double a2 = li[i].Dbm;

                // Between two neighbouring entries the nearer one wins; an exact tie goes to the
                // higher entry a2.
                if ((newVal >= a1) && (newVal <= a2))
                {
                    Double d1 = Math.Abs(newVal - a1);
                    Double d2 = Math.Abs(newVal - a2);
                    if (d1 < d2)
                    {
                        newVal = a1; break;
                    }
                    newVal = a2; break;
                }
            }

            // применить к антенне
            Settings settings;
            AntennaConfig antenna;

            settings = _saveQuerySettings();
            antenna = settings.Antennas.GetAntenna((ushort)antennaId);

            // The top table entry is set with the MaxTxPower flag instead of a dBm value. When the
            // antenna already has the chosen power, it returns without applying settings.
            if (newVal == li[li.Count - 1].Dbm)
            {
                if (antenna.MaxTxPower)
                    return (Decimal)newVal;
                antenna.MaxTxPower = true;
            }
            else
            {
                if (antenna.TxPowerInDbm != newVal || antenna.MaxTxPower)
                {
                    antenna.MaxTxPower = false;
                    antenna.TxPowerInDbm = newVal;
                }
                else
                {
                    return (Decimal)newVal;
                }
            }

            _reader.ApplySettings(settings);

            return (Decimal)newVal;
        }

        protected override void DisconnectImpl()
        {
            lock (this)
            {
                // Ends any running lookup and restores the reader before the connection is closed.
                LookupTagsEnd();
                _resetReaderState();
                _reader.Disconnect();
            }
        }


        /// <summary>
        /// Attaches both SDK handlers at most once, however often it is called.
        /// </summary>
        private void ConnectReaderEvents()
        {
            lock (this)
            {
                if (_readEventsConnected)
                    return;
                _reader.TagOpComplete += new ImpinjReader.TagOpCompleteHandler(_reader_TagOpComplete);
                _reader.TagsReported += new ImpinjReader.TagsReportedHandler(_reader_TagsReported);
                _readEventsConnected = true;
            }
        }


        private void DisconnectReaderEvents()
        {
            lock (this)
            {
                if (!_readEventsConnected)
                    return;

                _reader.TagOpComplete -= new ImpinjReader.TagOpCompleteHandler(_reader_TagOpComplete);
                _reader.TagsReported -= new ImpinjReader.TagsReportedHandler(_reader_TagsReported);
                _readEventsConnected = false;
            }
        }

        /// <summary>
        /// Only the first finished tag of a write is kept. Later results are ignored until
        /// WriteBANK01 or WriteLowLevel clears _writeTagResult.
        /// </summary>
        private void _processSyncWriteTagCompleteAll(ImpinjTag tag)
        {
            if (_seqDescr.Mode != ImpinjProcessMode.SyncSingleTagWrite)
                return;

            if (_writeTagResult != null)
                return;

            _writeTagResult = tag;
            _syncTagOccured.Set();
        }

        /// <summary>
        /// Lock and write results add the tag to the cache when it is missing, since write
        /// operations have no mode that fills the cache from tag reports.
        /// </summary>
        private void _reader_TagOpProcessLockOp(ImpinjReader reader, TagLockOpResult result)
        {
            ImpinjTag tag = _tagCache.GetTag(result.Tag);
            if (tag == null)
                tag = _tagCache.Add(result.Tag);

            // Results whose op id is not recorded in _seqDescr are ignored.
            var op = _seqDescr.GetOp(result.OpId) as TagLockOp;

            if (op == null)
                return;

            tag.ProcessTagOpLockComplete(reader, op, result);

            if (tag.IsDone(_seqDescr))
            {
                switch (_seqDescr.Mode)
                {
                    case ImpinjProcessMode.SyncSingleTagWrite:
                        {
                            _processSyncWriteTagCompleteAll(tag);
                            break;
                        }
                }
            }
        }

        private void _reader_TagOpProcessWriteOp(ImpinjReader reader, TagWriteOpResult result)
        {
            ImpinjTag tag = _tagCache.GetTag(result.Tag);
            if (tag == null)
                tag = _tagCache.Add(result.Tag);

            var op = _seqDescr.GetOp(result.OpId) as TagWriteOp;

            if (op == null)
                return;

            tag.ProcessTagOpWriteComplete(reader, op, result);

            if (tag.IsDone(_seqDescr))
            {
                switch (_seqDescr.Mode)
                {
                    case ImpinjProcessMode.SyncSingleTagWrite:
                        {
                            _processSyncWriteTagCompleteAll(tag);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Read results are handled only for tags already cached from a tag report. A tag whose
        /// read completion fails is dropped from the cache and not reported.
        /// </summary>
        private void _reader_TagOpProcessReadOp(ImpinjReader reader, TagReadOpResult result)
        {
            ImpinjTag tag = _tagCache.GetTag(result.Tag);
            if (tag == null)
                return;

            var op = _seqDescr.GetOp(result.OpId) as TagReadOp;

            if (op == null)
                return;


            if (!tag.ProcessTagOpReadComplete(reader, op, result))
            {
                _tagCache.RemoveTag(tag);
                return;
            }

            if (tag.IsDone(_seqDescr))
            {
                switch (_seqDescr.Mode)
                {
                    case ImpinjProcessMode.AsyncInventory:
                        {
                            _processAsyncTagCompleteAll(tag);
                            break;
                        }

                    case ImpinjProcessMode.SyncInventory:
                    case ImpinjProcessMode.SyncSingleTagRead:
                        {
                            _processSyncTagCompleteAll(tag);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// All op results are handled under event_syncRoot, the same lock that tag reports and the
        /// result collectors use.
        /// </summary>
        private void _reader_TagOpProcess(ImpinjReader reader, TagOpResult result)
        {
            lock (event_syncRoot)
            {
                if (result is TagReadOpResult)
                {
                    _reader_TagOpProcessReadOp(reader, result as TagReadOpResult);
                    return;
                }

                if (result is TagWriteOpResult)
                {
                    _reader_TagOpProcessWriteOp(reader, result as TagWriteOpResult);
                    return;
                }

                if (result is TagLockOpResult)
                {
                    _reader_TagOpProcessLockOp(reader, result as TagLockOpResult);
                    return;
                }

            }
        }

        /// <summary>
        /// Exceptions are logged rather than passed back to the SDK's callback thread.
        /// </summary>
        private void _reader_TagOpComplete(ImpinjReader reader, TagOpReport results)
        {
            try
            {
                foreach (TagOpResult result in results.Results) // читаем все результаты
                {
                    _reader_TagOpProcess(reader, result);
                }
            }
            catch (Exception ex)
            {
                Log.Write("_reader_TagOpComplete error", ex);
            }
        }

        /// <summary>
        /// The flag lets _resetLookupInternal wait for an in-progress report before clearing. An
        /// empty or null report is ignored, and errors are logged.
        /// </summary>
        private void _reader_TagsReported(ImpinjReader reader, TagReport report)
        {
            lock (event_syncRoot)
            {
                _inTagReportProcessing = true;
                try
                {
                    if (report == null || report.Tags == null || report.Tags.Count <= 0)
                        return;

                    foreach (Impinj.OctaneSdk.Tag t in report.Tags)
                        _reader_OnTagOccured(t);
                }
                catch (Exception ex)
                {
                    Log.Write("_reader_TagsReported error", ex);
                }
                finally
                {
                    _inTagReportProcessing = false;
                }
            }
        }

        /// <summary>
        /// A tag seen in inventory is cached; if it already needs no further op results, it is
        /// published at once.
        /// </summary>
        private void _reader_OnTagOccuredAsyncInventory(Tag impinjTag)
        {

            ImpinjTag impTag = _tagCache.GetTag(impinjTag);

            if (impTag == null)
                impTag = _tagCache.Add(impinjTag);

            if (impTag.IsDone(_seqDescr))
            {
                _processAsyncTagCompleteAll(impTag);
            }
        }

        /// <summary>
        /// Removing the tag from the cache lets a later sighting start a fresh record and raise
        /// another read event.
        /// </summary>
        private void _processAsyncTagCompleteAll(ImpinjTag tag)
        {
            _tagCache.RemoveTag(tag);
            Tag impinjTag = tag.Tag;
            event_Tags_lastTag = tag.CreateRfidTag(this, _lookupTagsAsync_command);
            OnReadComplete();
        }

        /// <summary>
        /// In single-tag read mode only the first result counts. In sync inventory a tag already
        /// stored is refreshed only when its new LastTimeSeen is at least DueTime ms after the
        /// stored one. The first time seen is then kept and SeenCount goes up by one.
        /// </summary>
        private void _processSyncTagCompleteAll(ImpinjTag tag)
        {
            if (_seqDescr.Mode == ImpinjProcessMode.SyncSingleTagRead && _syncLookupResult.Count > 0)
            {
                return;
            }

            _tagCache.RemoveTag(tag);
            Tag impinjTag = tag.Tag;
            event_Tags_lastTag = tag.CreateRfidTag(this, _lookupTagsAsync_command);

            if (_syncLookupResult.ContainsKey(event_Tags_lastTag.GetHashCode()))
            {
                RfidTag oldTag = _syncLookupResult[event_Tags_lastTag.GetHashCode()];

                if ((event_Tags_lastTag.LastTimeSeen - oldTag.LastTimeSeen).TotalMilliseconds < InternalLookupParams.DueTime)
                    return;

                event_Tags_lastTag.FirstTimeSeen = oldTag.FirstTimeSeen;
                event_Tags_lastTag.LastTimeSeen = DateTime.Now;
                event_Tags_lastTag.SeenCount = oldTag.SeenCount + 1;
                _syncLookupResult[oldTag.GetHashCode()] = event_Tags_lastTag;
            }
            else
            {
                event_Tags_lastTag.FirstTimeSeen = DateTime.Now;
                event_Tags_lastTag.LastTimeSeen = event_Tags_lastTag.FirstTimeSeen;
                event_Tags_lastTag.SeenCount = 1;
                _syncLookupResult.Add(event_Tags_lastTag.GetHashCode(), event_Tags_lastTag);

                // Only a tag not stored before signals the waiter; refreshed sightings of stored
                // tags do not.
                _syncTagOccured.Set();
            }

        }

        private void _reader_OnTagOccuredSyncInventory(Tag impinjTag)
        {

            ImpinjTag impTag = _tagCache.GetTag(impinjTag);

            if (impTag == null)
                impTag = _tagCache.Add(impinjTag);

            if (impTag.IsDone(_seqDescr))
            {
                _processSyncTagCompleteAll(impTag);
            }
        }

        /// <summary>
        /// Reports are ignored in the write modes; there, results come only through the
        /// TagOpComplete path.
        /// </summary>
        private void _reader_OnTagOccured(Tag impinjTag)
        {

            if (impinjTag == null)
                return;

            switch (_seqDescr.Mode)
            {
                case ImpinjProcessMode.AsyncInventory:
                    {
                        _reader_OnTagOccuredAsyncInventory(impinjTag);
                        break;
                    }

                case ImpinjProcessMode.SyncInventory:
                case ImpinjProcessMode.SyncSingleTagRead:
                    {
                        _reader_OnTagOccuredSyncInventory(impinjTag);
                        break;
                    }
            }
        }

        /// <summary>
        /// Uses the dense-reader mode chosen automatically, single-target search and the session
        /// from the lookup parameters.
        /// </summary>
        protected override void HardwarePrepareLookupInternal()
        {
            // Configure inventory operation
            Settings settings = _saveQuerySettings();

            settings.ReaderMode = ReaderMode.AutoSetDenseReader;
            settings.SearchMode = Impinj.OctaneSdk.SearchMode.SingleTarget;
            settings.Session = (UInt16)this.InternalLookupParams.Session;

            _reader.ApplySettings(settings);
        }

        /// <summary>
        /// Errors while stopping are logged, not thrown, so stopping an inventory does not fail for
        /// the caller.
        /// </summary>
        protected override void HardwareStopInventory()
        {
            try
            {
                _reader.Stop();
                this._resetLookupInternal();
                _resetReaderState();
            }
            catch (Exception e)
            {
                Log.Write("Impinj.HardwareStopInventory", e);
            }
        }

        /// <summary>
        /// Waits in 100 ms steps for a report in progress to finish, then clears results, the wait
        /// handle, the tag cache and the op description under event_syncRoot.
        /// </summary>
        private void _resetLookupInternal()
        {
            while (_inTagReportProcessing)
                Thread.Sleep(100);

            lock (event_syncRoot)
            {
                _syncLookupResult.Clear();
                _syncTagOccured.Reset();
                _tagCache.Clear();
                _seqDescr.Reset();
            }
        }

        /// <summary>
        /// Builds one sequence that runs on every inventoried tag until stopped. It reads the
        /// reserved bank (4 words), the user bank and the TID bank as the lookup parameters ask,
        /// and records each op in _seqDescr.
        /// </summary>
        private TagOpSequence CreateAsyncSequence(bool async, RfidLookupParamsInternal lookupParams, uint password)
        {
            // Define custom TagSequence, in this case we'll be reading all tags

            TagOpSequence seq = new TagOpSequence();

            seq.TargetTag.MemoryBank = Impinj.OctaneSdk.MemoryBank.Epc;
            seq.TargetTag.BitPointer = 0x20;
            seq.TargetTag.Data = null;

            // With no stop trigger the sequence keeps running for every tag the reader sees until
            // the reader is stopped.
            seq.SequenceStopTrigger = SequenceTriggerType.None;

            _seqDescr.Reset();
            
            if (async)
            {
                _seqDescr.Mode = ImpinjProcessMode.AsyncInventory;
            }
            else
            {
                _seqDescr.Mode = ImpinjProcessMode.SyncInventory;
            }

            TagReadOp readOp = null;

            if (lookupParams.ReadReserved)
            {
                readOp = new TagReadOp();
                readOp.AccessPassword = TagData.FromUnsignedInt(password);
                readOp.MemoryBank = Impinj.OctaneSdk.MemoryBank.Reserved;
                readOp.WordPointer = 0x00;
                readOp.WordCount = 0x04;

                seq.Ops.Add(readOp);
                _seqDescr.AddOp(readOp);
            }

            if (lookupParams.ReadUser)
            {
                readOp = new TagReadOp();
                readOp.AccessPassword = TagData.FromUnsignedInt(password);
                readOp.MemoryBank = Impinj.OctaneSdk.MemoryBank.User;
                readOp.WordPointer = 0x00;
                readOp.WordCount = (UInt16)lookupParams.UserWordsCount;

                seq.Ops.Add(readOp);
                _seqDescr.AddOp(readOp);
            }

            // The TID is read as one 2-word op at word 0 and then single-word ops up to
            // MAX_TID_WORD_COUNT. With 8 words that gives reads at 0 (2 words) and at 2, 3, 4, 5,
            // 6 and 7, seven ops in all.
            if (lookupParams.ReadTid)
            {
                var words = 0;
                var batchSize = 2;
                while (words < MAX_TID_WORD_COUNT)
                {
                    readOp = new TagReadOp();
                    readOp.AccessPassword = TagData.FromUnsignedInt(password);
                    readOp.MemoryBank = Impinj.OctaneSdk.MemoryBank.Tid;
                    readOp.WordPointer = (UInt16)(words);
                    readOp.WordCount = (UInt16)(batchSize);

                    seq.Ops.Add(readOp);
                    _seqDescr.AddOp(readOp);

                    words = words + batchSize;
                    batchSize = 1;
                }
            }

            return seq;
        }

        /// <summary>
        /// Events are attached and shared state cleared before settings and the sequence change,
        /// then the reader starts.
        /// </summary>
        protected override void HardwareLookupTagsBegin(bool async, uint password)
        {
            ConnectReaderEvents();
            _resetLookupInternal();

            Settings settings = _getCurrentCommonSettings();
            _reader.ApplySettings(settings);


            TagOpSequence seq = CreateAsyncSequence(async, this.InternalLookupParams, password);
            _reader.DeleteAllOpSequences();

            // With no banks requested, no sequence is added and tags come only from reports.
            if (seq.Ops.Count > 0)
            {
                _reader.AddOpSequence(seq);
            }
            _reader.Start();
        }

        /// <summary>
        /// Drains the tags gathered so far and resets the wait handle, so the next call returns
        /// only tags gathered after it. Returns an empty collection when the reader is
        /// disconnected.
        /// </summary>
        protected override RfidTagCollection HardwareLookupCollectTags(Int32 dueTime)
        {
            RfidTagCollection tags = new RfidTagCollection();
            lock (event_syncRoot)
            {
                lock (event_tagsLookupDict)
                {
                    event_tagsLookupDict.Clear();
                }
                _dictTime.Clear();

                if (!_reader.IsConnected)
                    return tags;

                foreach (RfidTag t in _syncLookupResult.Values)
                {
                    tags.Add(t);
                }

                _syncLookupResult.Clear();
                _syncTagOccured.Reset();
            }
            return tags;
        }
    }

}
