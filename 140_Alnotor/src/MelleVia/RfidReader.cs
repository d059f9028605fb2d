/*
 * Abstract base for RFID readers that keeps the shared bookkeeping, while subclasses supply the
 * hardware work: capabilities, reading, writing, power and state. Initialize installs a global
 * products provider, hooks the Android forms' global key and touch events, and listens for the
 * data exchange finishing; Dispose removes the provider and the global event hooks. Subclasses
 * turn raw reads into tags with CreateReadTag, which drops repeats, banned tags and filtered tags,
 * and pass accepted tags to OnSuccessfulRead, which counts them, fills extra fields and raises
 * SuccessfulRead. WriteTags may run a prepare command first and replay the real write on the next
 * write callback. The banned lists, the license-checked flag, its random source and
 * ReadTIDInTwoCycles are static and shared by every instance.
 */
extern alias android;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Android.Views;
using Alnotor.Warehouse;
using Alnotor.Licensing;
using Alnotor.Warehouse.Compact;
using Newtonsoft.Json;
using Alnotor.CompactForms;
using Application = Android.App.Application;
using Alnotor.Exceptions;
using KeyEvent = Android.Views.KeyEvent;
using View = Android.Views.View;
using Android.Content.PM;
// The Android forms' FormControl and FormStack (Alnotor.Compact.Android), not the shared client's of the same names.
using FormControl = android::Alnotor.CompactForms.FormControl;
using FormStack = android::Alnotor.CompactForms.FormStack;

namespace MelleVia
{
    /// <summary>
    /// Provides base implementation for RfidReader
    /// </summary>
    public abstract class RfidReader : IRfidReader, IDisposable
    {
        private static Regex urlRegex = new Regex(@"https?://(?<ip>.*?):(?<port>\d*)", RegexOptions.IgnoreCase | RegexOptions.Singleline); //reader url format

        #region banned tags

        //already read tags before
        public static List<string> BannedEpcs = null;

        /// <summary>
        /// Holds the EPC tag ids and TID binary strings banned on this device. Both stay null until
        /// LoadBannedTags finishes without error or SaveBannedTags runs.
        /// </summary>
        public static List<string> BannedTids = null;

        /// <summary>
        /// Returns whether any banned entry exists. The file is parsed only while either list is
        /// null; after that the call just reports the cached counts.
        /// </summary>
        public static bool LoadBannedTags()
        {
            if (BannedEpcs != null && BannedTids != null)
            {
                return BannedEpcs.Count > 0 || BannedTids.Count > 0;
            }

            var epcList = new List<string>();
            var tidList = new List<string>();

            // A missing file is not an error: both lists are set empty below, so later calls
            // return from the cache and do not look for the file again.
            var bannedTagsFile = Path.Combine(PathConfiguration.MainPath, "bannedTags.xml");
            if (File.Exists(bannedTagsFile))
            {
                try
                {
                    var dom = new XmlDocument();
                    dom.Load(bannedTagsFile);

                    // The indexer finds the root only when it is named exactly "BannedTags"; any
                    // other root throws into the catch, which leaves the lists null.
                    var rootElement = dom["BannedTags"];
                    if (rootElement == null)
                    {
                        throw new ArgumentException("File does not contain <BannedTags> section.");
                    }
                    // Entries without a deviceid, or with another device's id, are ignored, so one
                    // file can hold bans for several devices; <tag deviceid="A" tagid="X"/> read
                    // on device B adds nothing.
                    string thisDeviceId = CommonDevice.GetDeviceId();

                    foreach (XmlNode node in rootElement.ChildNodes)
                    {
                        // The element name is compared ignoring case, so "Tag" also counts; every
                        // other child node is skipped.
                        if (string.Equals(node.Name, "tag", StringComparison.CurrentCultureIgnoreCase))
                        {
                            var deviceId = node.Attributes["deviceid"];
                            var tagId = node.Attributes["tagid"];
                            var tid = node.Attributes["tid"];

                            if (deviceId != null)
                            {
                                if (deviceId.Value == thisDeviceId)
                                {
                                    // Empty values and values already in the list are skipped, so
                                    // each list holds distinct non-empty strings.
                                    if (tagId != null && !string.IsNullOrEmpty(tagId.Value) && !epcList.Contains(tagId.Value))
                                    {
                                        epcList.Add(tagId.Value);
                                    }

                                    if (tid != null && !string.IsNullOrEmpty(tid.Value) && !tidList.Contains(tid.Value))
                                    {
                                        tidList.Add(tid.Value);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't load the list of banned placemarks"), ex);
                    // On a load failure the static lists stay null, so the next call tries the
                    // file again. ShouldReadTag skips these lists while they are null, which lasts
                    // until a load succeeds or a tag is saved.
                    return false;
                }
            }

            // The lists are published only after the whole file has parsed, so a failed parse
            // never leaves a half-filled list visible.
            BannedEpcs = epcList;
            BannedTids = tidList;

            return BannedEpcs.Count > 0 || BannedTids.Count > 0;
        }

        /// <summary>
        /// Appends a tag entry for this device with p as its tid, saves the file, then adds p to
        /// the in-memory TID list. Because this creates both lists when they are null, a later
        /// LoadBannedTags returns from its cache instead of reading the file.
        /// </summary>
        public bool SaveBannedTags(string p)
        {
            try
            {
                var dom = new XmlDocument();
                var bannedTagsFile = Path.Combine(PathConfiguration.MainPath, "bannedTags.xml");
                if (File.Exists(bannedTagsFile))
                {
                    // Loading an existing file keeps its earlier entries; a malformed file throws,
                    // so nothing is saved and false is returned.
                    dom.Load(bannedTagsFile);
                }

                XmlNode rootElement = dom["BannedTags"];
                if (rootElement == null)
                {
                    rootElement = dom.AppendChild(dom.CreateElement("BannedTags"));
                }

                XmlNode nNew = rootElement.AppendChild(dom.CreateElement("tag"));
                // Only deviceid and tid are written, so saved entries load into the TID list alone
                // and never into the EPC list.
                XmlAttribute a1 = nNew.Attributes.Append(dom.CreateAttribute("deviceid"));
                XmlAttribute a2 = nNew.Attributes.Append(dom.CreateAttribute("tid"));

                a1.Value = CommonDevice.GetDeviceId();
                a2.Value = p;
                dom.Save(bannedTagsFile);

                // The memory lists change only after dom.Save has succeeded; if saving throws,
                // they are left as they were.
                if (BannedEpcs == null)
                {
                    BannedEpcs = new List<string>();
                }
                if (BannedTids == null)
                {
                    BannedTids = new List<string>();
                }

                BannedTids.Add(p);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't save the list of banned placemarks"), ex);
                return false;
            }
        }
        #endregion

        #region Abstract methods

        /// <summary>
        /// Requests what this reader can support
        /// </summary>
        public abstract RfidReaderCapabilities GetCapabilities();

        /// <summary>
        /// SearchTags forwards here unless a subclass overrides it.
        /// </summary>
        public abstract void ReadTags(RfidReadCommand command);

        public abstract uint TxPower { get; set; }

        public abstract void TurnOn();

        public abstract void TurnOff();

        public bool IsReading
        {
            get { return State == RfidReaderState.Reading; }
        }

        /// <summary>
        /// True, if we can read tags right now
        /// </summary>
        public abstract bool AllowTagReading { get; }

        /// <summary>
        /// True, if we can write tags right now
        /// </summary>
        public abstract bool AllowTagWriting { get; }

        /// <summary>
        /// IsReading, IsWriting, IsTurnedOn and StateString all read this on every access rather
        /// than caching it.
        /// </summary>
        public abstract RfidReaderState State { get; }

        public bool IsWriting
        {
            get { return State == RfidReaderState.Writing; }
        }

        /// <summary>
        /// Called by WriteTags and by the replay after a prepare command; the prepare-then-replay
        /// sequence moves on only when a completion reaches OnSuccessfulWrite or OnFailedWrite.
        /// </summary>
        protected abstract void WriteTagsInt(RfidWriteCommand command, bool immediately);

        /// <summary>
        /// When false, the read and write success and failure callbacks return at once, which also
        /// stops a pending replayed write; OnTagFound does not check it.
        /// </summary>
        public bool Enabled { get; set; } = true;

        public virtual void OnEnterRfidAction()
        {
        }

        public virtual void OnLeaveRfidAction()
        {
        }

        #endregion

        /// <summary>
        /// The provider slot is static, so this replaces whatever another reader installed, and
        /// Dispose on any reader clears it for all.
        /// </summary>
        private void InitProductsProvider()
        {
            RfidProductsProvider.ProductsProvider = new ProductsProvider();
        }

        private void UninitProductsProvider()
        {
            RfidProductsProvider.ProductsProvider = null;
        }

        #region Global key monitoring

        /// <summary>
        /// The static FormControl events keep this reader referenced until UnsubscribeGlobalEvents
        /// runs. Nothing removes an earlier subscription first, so each Initialize call adds one
        /// more handler per event.
        /// </summary>
        private void SubscribeGlobalEvents()
        {
            FormControl.GlobalKeyDown += FormControl_GlobalKeyDown;
            FormControl.GlobalKeyUp += FormControl_GlobalKeyUp;
            FormControl.GlobalKeyPress += FormControl_GlobalKeyPress;
            FormControl.GlobalTouchEvent += FormControl_GlobalTouchEvent;
        }

        private void UnsubscribeGlobalEvents()
        {
            FormControl.GlobalKeyDown -= FormControl_GlobalKeyDown;
            FormControl.GlobalKeyUp -= FormControl_GlobalKeyUp;
            FormControl.GlobalKeyPress -= FormControl_GlobalKeyPress;
            FormControl.GlobalTouchEvent -= FormControl_GlobalTouchEvent;
        }

        /// <summary>
        /// The private handlers only forward to the virtual hooks below, so subclasses can react to
        /// input without touching the subscriptions.
        /// </summary>
        private void FormControl_GlobalTouchEvent(object sender, View.TouchEventArgs e)
        {
            OnGlobalTouchEvent(sender, e);
        }

        private void FormControl_GlobalKeyPress(object sender, View.KeyEventArgs e)
        {
            OnGlobalKeyPress(sender, e);
        }

        private void FormControl_GlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            OnGlobalKeyUp(sender, e);
        }

        private void FormControl_GlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            OnGlobalKeyDown(sender, e);
        }

        /// <summary>
        /// The default hooks do nothing.
        /// </summary>
        protected virtual void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
        }

        protected virtual void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
        }

        protected virtual void OnGlobalKeyPress(object sender, View.KeyEventArgs e)
        {
        }

        protected virtual void OnGlobalTouchEvent(object sender, View.TouchEventArgs e)
        {
        }

        #endregion

        public string DysplayName { get; internal set; }

        public string Url { get; internal set; }

        #region Searching

        public virtual void SearchTags(RfidReadCommand command)
        {
            ReadTags(command);
        }

        public event EventHandler TxPowerChanged;

        /// <summary>
        /// Raised only through this method; subclasses call it when they want TxPowerChanged
        /// listeners notified.
        /// </summary>
        protected void OnTxPowerChanged()
        {
            if (TxPowerChanged != null)
                TxPowerChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// This static flag is shared by all readers, and the RfidReader constructor resets it to
        /// false, so creating any reader clears a value set earlier.
        /// </summary>
        public static bool ReadTIDInTwoCycles
        {
            get { return _readTIDInTwoCycles; }
            set { _readTIDInTwoCycles = value; }
        }

        private static bool _readTIDInTwoCycles = false;

        /// <summary>
        /// Returns true when there is no command or no where parameters; otherwise every
        /// parameter's value must equal the tag's field by object.Equals. For a parameter {Field X,
        /// Value 5}, a tag with X = 5 passes and X = 6 fails. A parameter whose GetValue throws is
        /// logged and treated as a match.
        /// </summary>
        public static bool IsTagInFilter(RfidTag tag, RfidReadCommand readCmd)
        {
            if (readCmd == null || readCmd.WhereParams == null || readCmd.WhereParams.Count <= 0)
            {
                return true;
            }

            foreach (var where in readCmd.WhereParams)
            {
                try
                {
                    if (!object.Equals(where.Value, where.Field.GetValue(tag)))
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("IsTagInFilter", ex);
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the global products provider and removes the global input handlers; it is also
        /// reached from the finalizer.
        /// </summary>
        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);

            UninitProductsProvider();
            UnsubscribeGlobalEvents();
        }

        /// <summary>
        /// Decodes the EPC with the supplied PC bits, then follows the same path as the other
        /// overloads.
        /// </summary>
        protected RfidTag CreateReadTag(string epc, string tid, ushort pcBits, RfidCommand cmdRead)
        {
            var oid = ObjectIdentity.Decode(epc, pcBits);
            return CreateReadTag(oid, tid, cmdRead);
        }

        /// <summary>
        /// The TID is decoded only when a non-empty string is given. A null result means
        /// ShouldReadTag rejected the tag as a repeat, banned or filtered out, so callers must
        /// handle null.
        /// </summary>
        protected RfidTag CreateReadTag(ObjectIdentity objectIdentity, string tid, RfidCommand cmdRead)
        {
            var tag = new RfidTagExpandable(objectIdentity);
            if (!string.IsNullOrEmpty(tid))
            {
                tag.Decode(new RfidBankData(RfidBankId.Tid, tid));
            }

            if (ShouldReadTag(tag, cmdRead))
            {
                return tag;
            }
            return null;
        }

        /// <summary>
        /// Applies the where parameters as a software filter.
        /// </summary>
        protected bool ShouldReadTag(RfidTagExpandable tag, RfidCommand cmdRead)
        {
            return ShouldReadTag(tag, cmdRead, true);
        }

        /// <summary>
        /// Every tag that gets past the repeat and ban checks is appended, even one the where
        /// filter then rejects. Nothing in this class clears the list.
        /// </summary>
        protected List<RfidTag> _sessionTags = new List<RfidTag>();

        /// <summary>
        /// The checks run in this order: repeat suppression (only when AllowRepeating is false),
        /// then the banned EPC and TID lists, then recording the tag in the session, then the
        /// optional where filter. A tag rejected by the where filter has already been recorded, so
        /// when repeats are off, a second read of it is rejected as a repeat and increments
        /// SeenCount.
        /// </summary>
        protected bool ShouldReadTag(RfidTagExpandable tag, RfidCommand cmdRead, bool softwareFilter)
        {
            if (!AllowRepeating)
            {
                // The session list is searched before TagsForFilter. The SeenCount of the tag
                // already stored is incremented, not that of the new instance.
                var rt = FindInList(tag.TagId, _sessionTags);
                if (rt == null && TagsForFilter != null)
                {
                    rt = FindInList(tag.TagId, TagsForFilter);
                }

                if (rt != null)
                {
                    rt.SeenCount += 1;
                    return false;
                }
            }

            // A banned list that was never loaded or saved is still null and bans nothing.
            if (BannedEpcs != null && BannedEpcs.Contains(tag.TagId))
            {
                return false;
            }

            // TIDs are matched by their binary string, the same form SaveBannedTags' callers add
            // to BannedTids.
            if (tag.TID != null)
            {
                if (BannedTids != null && BannedTids.Contains(tag.TID.BinaryString))
                {
                    return false;
                }
            }

            _sessionTags.Add(tag);

            // With softwareFilter false, the where parameters are not checked here at all.
            if (!softwareFilter)
            {
                return true;
            }
            // Here cmdRead and its WhereParams must be non-null, unlike in IsTagInFilter, and an
            // exception from GetValue propagates to the caller.
            foreach (var where in cmdRead.WhereParams)
            {
                if (!object.Equals(where.Value, where.Field.GetValue(tag)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decodes the EPC without PC bits, then uses the shared overload.
        /// </summary>
        protected RfidTag CreateReadTag(string epc, string tid, RfidCommand cmdRead)
        {
            var oid = ObjectIdentity.Decode(epc);
            return CreateReadTag(oid, tid, cmdRead);
        }

        /// <summary>
        /// Linear search by TagId that skips null entries. Any exception is logged to the screen
        /// and null is returned, which callers treat as not found.
        /// </summary>
        private RfidTag FindInList(string tagid, IList<RfidTag> tags)
        {
            try
            {
                for (int i = 0; i < tags.Count; i++)
                {
                    var tag = tags[i];

                    if (tag != null && tag.TagId == tagid)
                    {
                        return tag;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Screen);
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Resets the static ReadTIDInTwoCycles flag for all readers whenever any reader is
        /// constructed.
        /// </summary>
        protected RfidReader()
        {
            ReadTIDInTwoCycles = false;
        }

        /// <summary>
        /// Removing the Finished handler before adding it keeps one handler per instance however
        /// often Initialize is called.
        /// </summary>
        public virtual void Initialize()
        {
            InitProductsProvider();
            SubscribeGlobalEvents();
            AdvDataExchanger.CurrentExchanger.Finished -= OnExchangeFinished;
            AdvDataExchanger.CurrentExchanger.Finished += OnExchangeFinished;

        }

        /// <summary>
        /// Clears the license-checked flag so the next CheckRfidLicense call performs a real
        /// lookup.
        /// </summary>
        private void OnExchangeFinished(object sender, EventArgs e)
        {
            ResetLicenseStatus();
        }

        ~RfidReader()
        {
            Dispose();
        }

        public virtual void TurnTriggerOn()
        {
            /* for MainForm */
        }

        public virtual void TurnTriggerOff()
        {
            /* for MainForm */
        }

        #region Reading operations

        public virtual void StartReading()
        {
            /* for MainForm */
        }

        public virtual void StopReading()
        {
            /* for MainForm */
        }


        #endregion

        #region State handling

        public event EventHandler StateChanged;

        /// <summary>
        /// StateChanged is raised through SyncCall, so it is not raised at all while no main form
        /// exists. Leaving the Reading and Writing states zeroes the tag counter, so ReadedTags
        /// covers only the current operation.
        /// </summary>
        protected virtual void OnStateChanged()
        {
            SyncCall(() =>
            {
                if (StateChanged != null)
                    StateChanged(this, EventArgs.Empty);
            });

            if (State != RfidReaderState.Reading && State != RfidReaderState.Writing)
            {
                readedTags = 0;
            }
        }

        /// <summary>
        /// Any state without its own branch, including ones added later, is shown as "Error".
        /// </summary>
        public virtual string StateString
        {
            get
            {
                if (State == RfidReaderState.NotConnected)
                    return LR.Get("No connection");
                if (State == RfidReaderState.Connecting)
                    return LR.Get("Connecting...");
                if (State == RfidReaderState.Ready)
                    return LR.Get("Connected");
                if (State == RfidReaderState.Reading)
                    return LR.Get("Reading tags...");
                if (State == RfidReaderState.Writing)
                    return LR.Get("Recording tags...");
                return LR.Get("Error");
            }
        }

        /// <summary>
        /// Subclasses override this to supply an error message; ErrorText returns the same value.
        /// </summary>
        public virtual string ErrorString
        {
            get { return null; }
        }

        public string ErrorText
        {
            get { return ErrorString; }
        }

        public virtual bool IsTurnedOn
        {
            get
            {
                // State is read once, so all three comparisons use the same value.
                RfidReaderState state = State;
                return state == RfidReaderState.Ready || state == RfidReaderState.Reading ||
                       state == RfidReaderState.Writing;
            }
        }

        #endregion

        #region Success/fail handling

        public event RfidSuccessEventHandler SuccessfulRead;
        public event RfidTagFoundEventHandler TagFound;

        /// <summary>
        /// Tags are counted and their extra fields filled only when someone subscribes to
        /// SuccessfulRead and tags is non-null. Three tags add 3 to readedTags.
        /// </summary>
        protected virtual void OnSuccessfulRead(RfidCommand command, params RfidTag[] tags)
        {
            if (!Enabled) return;

            if (SuccessfulRead != null && tags != null)
            {
                readedTags += tags.Length;
                FillExtraFieldsForTags(command as RfidReadCommand, tags);
                SuccessfulRead(this, new RfidSuccessEventArgs(command, tags));
            }
        }

        /// <summary>
        /// Unlike the other callbacks, this one ignores Enabled; an empty or null array raises
        /// nothing.
        /// </summary>
        protected virtual void OnTagFound(RfidCommand command, params RfidTagSimple[] tags)
        {
            if (tags == null || tags.Length == 0)
                return;

            TagFound?.Invoke(this, new RfidTagFoundEventArgs(command, tags));
        }

        /// <summary>
        /// Only read commands carry read parameters; the 'as' cast in OnSuccessfulRead passes null
        /// for other commands, which returns here. For each tag, every read parameter that is not a
        /// KnownRfidField is decoded from its bank. Failures in the EpcUii, Tid and Reserved
        /// branches are swallowed, so one bad field does not stop the others; a failure in the
        /// Unknown branch is not caught.
        /// </summary>
        protected virtual void FillExtraFieldsForTags(RfidReadCommand command, IEnumerable<RfidTag> tags)
        {
            if (command == null)
            {
                return;
            }

            foreach (var tag in tags)
            {
                RfidBankData epcuiiBankData = null;

                foreach (var readParam in command.ReadParams)
                {
                    if (readParam.Field is KnownRfidField)
                        continue;
                    switch (readParam.Field.BankId)
                    {
                        case RfidBankId.Unknown:
                            // An Unknown bank is decoded from the tag id string itself.
                            readParam.Field.DecodeInto(new RfidBankData(RfidBankId.Unknown, tag.TagId), tag);
                            break;

                        case RfidBankId.EpcUii:
                            if (!tag.EPCUIIBANK.IsValid)
                                break;

                            // The EPC bank data is built at most once per tag and reused by every
                            // EpcUii parameter of that tag.
                            if (epcuiiBankData == null)
                                epcuiiBankData = new RfidBankData(RfidBankId.EpcUii, tag.EPCUIIBANK.BinaryString);

                            try
                            {
                                readParam.Field.DecodeInto(epcuiiBankData, tag);
                            }
                            catch { }

                            break;

                        case RfidBankId.Tid:
                            if (tag.TID != null && tag.TID.OriginalData != null)
                            {
                                try
                                {
                                    readParam.Field.DecodeInto(tag.TID.OriginalData, tag);
                                }
                                catch
                                { }
                            }
                            break;

                        case RfidBankId.Reserved:
                            if (tag.RESERVED != null && tag.RESERVED.OriginalData != null)
                            {
                                try
                                {
                                    readParam.Field.DecodeInto(tag.RESERVED.OriginalData, tag);
                                }
                                catch
                                { }
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
        }


        public bool CheckRfidLicense(DocumentType docType)
        {
            return CheckRfidLicense(docType, false);
        }

        /// <summary>
        /// A real lookup runs when it is forced, on the first call since the last reset, or when
        /// Next(100), which returns 0 to 99, happens to be 1, about one call in 100; otherwise the
        /// cached result is returned. The checked flag is static and shared, but the result field
        /// belongs to each instance.
        /// </summary>
        protected bool CheckRfidLicense(DocumentType docType, bool anyway)
        {
            if (anyway || !_checkedLicOneTime || _random.Next(100) == 1)
            {
                try
                {
                    // A null result from FindLicensedDevice means no matching RFID license, not an
                    // error.
                    var lic = LicenseManager.FindLicensedDevice(null, "rfidEnabled", docType);
                    _rfidLicenseIsOk = (lic != null);
                }
                catch (FileNotFoundException)
                {
                    _rfidLicenseIsOk = false;
                    Log.Write(string.Format(LR.Get("Checking the license's RFID - no license file was found in the program folder '{0}'. Reading RFID tags works in demo mode!"), PathConfiguration.MainPath));
                }
                catch (Exception ex)
                {
                    _rfidLicenseIsOk = false;
                    Log.Write(LR.Get("Checking your RFID license"), ex);
                }
            }


            // The flag is set even after a failed lookup, so later calls reuse the false result
            // instead of retrying each time.
            _checkedLicOneTime = true;
            return _rfidLicenseIsOk;
        }

        public static void ResetLicenseStatus()
        {
            _checkedLicOneTime = false;
        }

        private static bool _checkedLicOneTime = false;
        /// <summary>
        /// The fixed seed gives the same sequence of periodic rechecks every time the process
        /// starts.
        /// </summary>
        private static readonly Random _random = new Random(16);
        private bool _rfidLicenseIsOk = false;

        public int ReadedTags
        {
            get { return readedTags; }
        }

        private int readedTags = 0;

        public event RfidFailEventHandler FailedRead;

        /// <summary>
        /// The delegate is copied to a local first, so an unsubscribe between the null check and
        /// the call cannot make the call fail.
        /// </summary>
        protected virtual void OnFailedRead(RfidCommand command, Exception error, params RfidTag[] tags)
        {
            if (!Enabled) return;

            var fr = FailedRead;
            if (fr != null)
                fr(this, new RfidFailEventArgs(command, error, tags));
        }

        /// <summary>
        /// These fields hold the real write command and its flag while its prepare command runs.
        /// </summary>
        private bool _initializationCommandStarted = false;
        private bool _savedImmediately = false;
        private RfidWriteCommand _saveWriteCommand = null;

        /// <summary>
        /// Executes the specified operation
        /// </summary>
        public void WriteTags(RfidWriteCommand command, bool immediately)
        {
            // When the command has a prepare step, that step runs immediately and the real command
            // is saved. The next write callback, success or failure, replays the saved command
            // instead of raising events. For a command with prepare step P, the calls go
            // WriteTagsInt(P, true), then OnSuccessfulWrite, then WriteTagsInt(command,
            // immediately), and the replayed command's own callback raises SuccessfulWrite or
            // FailedWrite.
            RfidWriteCommand cmdInit = command.GetPrepareWriteCommand();

            if (cmdInit == null)
            {
                WriteTagsInt(command, immediately); //there are not need in initialization of this tag
            }
            else
            {
                _saveWriteCommand = command;
                _savedImmediately = immediately;
                _initializationCommandStarted = true;
                WriteTagsInt(cmdInit, true); //here we write init command inmediate and then restart initial command again
            }
        }

        private bool RestartWritingAfterInitializeTag()
        {
            if (_initializationCommandStarted)
            {
                // The flag is cleared before the replay, so the replayed command's callback raises
                // events rather than replaying again.
                _initializationCommandStarted = false;
                WriteTagsInt(_saveWriteCommand, _savedImmediately);
                return true;
            }
            return false;
        }

        public event RfidSuccessEventHandler SuccessfulWrite;

        protected virtual void OnSuccessfulWrite(RfidCommand command, params RfidTag[] tags)
        {
            if (!Enabled) return;

            if (RestartWritingAfterInitializeTag())
            {
                return;
            }

            var buffer = SuccessfulWrite;
            if (buffer != null)
                buffer(this, new RfidSuccessEventArgs(command, tags));
        }

        public event RfidFailEventHandler FailedWrite;

        protected virtual void OnFailedWrite(RfidCommand command, Exception error, params RfidTag[] tags)
        {
            if (!Enabled) return;

            // A failed prepare step still replays the saved write, so the caller sees the outcome
            // of the real command.
            if (RestartWritingAfterInitializeTag())
            {
                return;
            }

            var buffer = FailedWrite;
            if (buffer != null)
                buffer(this, new RfidFailEventArgs(command, error, tags));
        }

        #endregion

        /// <summary>
        /// Posts to the forms' UI stack only while a main form exists; otherwise the delegate is
        /// dropped.
        /// </summary>
        private void SyncCall(ThreadStart d)
        {
            if (MainApp.MainForm != null)
                FormStack.Invoke(d, false);
        }

        /// <summary>
        /// When AllowRepeating is false, ShouldReadTag rejects tags already seen; Mode and
        /// TriggerMode are only stored here for subclasses.
        /// </summary>
        public void SetAdditionalOptions(RfidReadMode mode, RfidTriggerMode triggerMode, bool allowRepeating)
        {
            Mode = mode;
            TriggerMode = triggerMode;
            AllowRepeating = allowRepeating;
        }

        protected RfidTriggerMode TriggerMode { get; set; }
        protected RfidReadMode Mode { get; set; }
        protected bool AllowRepeating { get; set; }

        /// <summary>
        /// The list is stored by reference, so later changes the caller makes to it affect repeat
        /// checks.
        /// </summary>
        protected IList<RfidTag> TagsForFilter { get; private set; }

        public void SetTagsForFilter(IList<RfidTag> ftags)
        {
            TagsForFilter = ftags;
        }

        public RfidTag.TID_BANK DecodeTID(string tid)
        {
            return RfidTag.TID_BANK.Decode(tid);
        }

        /// <summary>
        /// The default only logs, so PulseGPO on a reader without GPIO support logs twice per
        /// pulse.
        /// </summary>
        public virtual void SetGPO(int gpoNumber, bool status)
        {
            Log.Write(LR.Get("GPIO block management is not implemented for this reader."));
        }

        /// <summary>
        /// Maps a GPO number to true while a pulse on it is running; it is created lazily by
        /// PulseGPO.
        /// </summary>
        Dictionary<int, bool> gpoStates = null;

        /// <summary>
        /// Returns at once. A request is ignored while a pulse on that number is marked running;
        /// otherwise a pool thread switches the output on, sleeps timeout milliseconds and switches
        /// it off. On an exception the mark is cleared, so a later pulse can run.
        /// </summary>
        public void PulseGPO(int gpoNumber, int timeout)
        {
            if (gpoStates == null)
            {
                gpoStates = new Dictionary<int, bool>();
            }

            if (gpoStates.ContainsKey(gpoNumber) && gpoStates[gpoNumber])
            {
                return;
            }

            ThreadPool.QueueUserWorkItem(new WaitCallback(o =>
            {
                try
                {
                    gpoStates[gpoNumber] = true;
                    SetGPO(gpoNumber, true);
                    Thread.Sleep(timeout);
                    SetGPO(gpoNumber, false);
                    gpoStates[gpoNumber] = false;
                }
                catch (Exception ex)
                {
                    Log.Write("SetGPO", ex, Log.LogType.ScreenOnly);
                    gpoStates[gpoNumber] = false;
                }
            }));
        }

        /// <summary>
        /// Writes hex data at a byte offset of a bank of the tag with this TID (034's NxpChip sets a chip's EPC bank size
        /// so; in no part, written from that caller, as 135's CE reader base has it): readers that can do it override it.
        /// </summary>
        public virtual void WriteHexDataForTID(string tagId, RfidTag.TID_BANK tid, RfidBankId bankId, uint accessPassword, string hexData, int byteOffset, bool _lock)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Resolves a product search code through ProductsManager.FindOneEverywhere; it is
        /// installed as the global provider by InitProductsProvider.
        /// </summary>
        private class ProductsProvider : IRfidProductsProvider
        {
            public object SelectedProduct(string productSearchCode)
            {
                return ProductsManager.FindOneEverywhere(productSearchCode, false, false, true);
            }

        }
    }


    /// <summary>
    /// Adds only a settable ConnectionUrl; every hardware member is still left abstract for
    /// subclasses.
    /// </summary>
    public abstract class DeviceIndependedRfidReaderBase : RfidReader
    {
        public virtual string ConnectionUrl { get; set; }
    }
}
