using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Alnotor.CompactForms;
using Alnotor.Common;
using Alnotor.Licensing;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Control = System.Windows.Forms.Control;
using LicenseManager = Alnotor.Licensing.LicenseManager;

namespace MelleVia
{
    /// <summary>
    /// Basic Class For standart interractions with RFID Reader
    /// </summary>
    [ComVisible(true), Guid("89DA8E4F-873B-4dd0-B849-1CA4BE86CCA5")]
    public abstract class RfidReader : IDisposable
    {
        /// <summary>
        /// List of tags BANNED for reading
        /// </summary>
        public static List<string> BannedEpcs = null;

        /// <summary>
        /// List of tags BANNED for reading
        /// </summary>
        public static List<string> BannedTids = null;

        /// <summary>
        /// Loads the list of banned placemarks from an XML file
        /// </summary>
        /// <returns>Returns true if any tag is banned; false if there are none or on failure.</returns>
        public static bool LoadBannedTags()
        {
            // already loaded
            if (BannedEpcs != null && BannedTids != null)
                return BannedEpcs.Count > 0 || BannedTids.Count > 0;

            var epcs = new List<string>();
            var tids = new List<string>();
            var path = Path.Combine(PathConfiguration.MainPath, "bannedTags.xml");
            if (File.Exists(path))
            {
                try
                {
                    var doc = new XmlDocument();
                    doc.Load(path);
                    var root = doc["BannedTags"];
                    if (root == null)
                        throw new ArgumentException("File does not contain <BannedTags> section.");
                    var deviceId = CommonDevice.GetDeviceId();
                    foreach (XmlNode childNode in root.ChildNodes)
                    {
                        if (string.Equals(childNode.Name, "tag", StringComparison.OrdinalIgnoreCase))
                        {
                            var attrForBan = childNode.Attributes["deviceid"];
                            // Only entries whose deviceid exactly matches this device's ID apply.
                            // The compare is ordinal and case-sensitive, and entries with no
                            // deviceid are ignored.
                            if (attrForBan == null || attrForBan.Value != deviceId)
                                continue; // this tag is not banned on this device

                            var attrTagId = childNode.Attributes["tagid"];
                            var attrTid = childNode.Attributes["tid"];

                            // Empty values and duplicates are dropped. One tag element can add
                            // both an EPC (tagid) and a TID.
                            if (attrTagId != null && !string.IsNullOrEmpty(attrTagId.Value) &&
                                !epcs.Contains(attrTagId.Value))
                                epcs.Add(attrTagId.Value);
                            if (attrTid != null && !string.IsNullOrEmpty(attrTid.Value) &&
                                !tids.Contains(attrTid.Value))
                                tids.Add(attrTid.Value);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On any parse error the static lists stay null, so the next call will try to
                    // load the file again.
                    Log.Write(LR.Get("Couldn't load the list of banned placemarks"), ex);
                    return false;
                }
            }

            // A missing file still sets both lists to empty, so later calls return false without
            // touching the disk.
            BannedEpcs = epcs;
            BannedTids = tids;
            return BannedEpcs.Count > 0 || BannedTids.Count > 0;
        }

        /// <summary>
        /// Сохранение данных в XML-файл
        /// </summary>
        /// <param name="p">TID метки, запрещённой для чтения на этом устройстве.</param>
        public bool SaveBannedTags(string p)
        {
            try
            {
                LoadBannedTags();
                XmlDocument doc = new XmlDocument();

                var path = Path.Combine(PathConfiguration.MainPath, "bannedTags.xml");
                if (File.Exists(path))
                    doc.Load(path);
                var baseNode = doc["BannedTags"];
                if (baseNode == null)
                {
                    baseNode = (XmlElement)doc.AppendChild(doc.CreateElement("BannedTags"));
                }

                // Each call appends a new tag element, even when the same TID is already in the
                // file or in BannedTids, so duplicates can pile up.
                var currentNode = baseNode.AppendChild(doc.CreateElement("tag"));

                var deviceAttr = currentNode.Attributes.Append(doc.CreateAttribute("deviceid"));
                var tidAttr = currentNode.Attributes.Append(doc.CreateAttribute("tid"));

                deviceAttr.Value = CommonDevice.GetDeviceId();
                tidAttr.Value = p;

                // The file is written first and the in-memory list is updated only after that. If
                // the save fails, BannedTids is left unchanged.
                doc.Save(path);
                // If LoadBannedTags could not read the file, empty lists are created here so the
                // new TID is still kept in memory.
                if (BannedEpcs == null)
                    BannedEpcs = new List<string>();
                if (BannedTids == null)
                    BannedTids = new List<string>();
                BannedTids.Add(p);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't save the list of banned placemarks"), ex);
                return false;
            }
        }

        /// <summary>
        /// Search tags
        /// </summary>
        /// <param name="command">tag searching command</param>
        public virtual void SearchTags(RfidReadCommand command)
        {
            ReadTags(command);
        }

        // Virtual: the Windows CE readers (008, 074, 107, 138, 144) do not describe their capabilities.
        public virtual RfidReaderCapabilities GetCapabilities()
        {
            return null;
        }

        public abstract void ReadTags(RfidReadCommand command);

        /// <summary>
        /// Attention! The TX Power property can affect the performance of the rfid, as this property is interconnected with the reader mode.
        /// </summary>
        public abstract uint TxPower { get; set; }

        /// <summary>
        /// Fires when the TX Power was changed from any part of the program code.
        /// </summary>
        public event EventHandler TxPowerChanged;

        protected void OnTxPowerChanged()
        {
            if (TxPowerChanged != null)
                TxPowerChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Turns the reader on.
        /// </summary>
        public abstract void TurnOn(Control control);

        /// <summary>
        /// Turns the reader off.
        /// </summary>
        public abstract void TurnOff();

        /// <summary>
        /// True if reader is in a state where tag reading is permitted.
        /// </summary>
        public abstract bool AllowTagReading { get; }

        /// <summary>
        /// True if reader is in a state where tag writing is permitted.
        /// </summary>
        public abstract bool AllowTagWriting { get; }

        /// <summary>
        /// Current internal state of the RFID reader.
        /// </summary>
        public abstract RfidReaderState State { get; }

        /// <summary>
        /// Display name of the reader.
        /// </summary>
        public string DysplayName { get; internal set; }

        /// <summary>
        /// Reader address.
        /// </summary>
        public string Url { get; internal set; }

        /// <summary>
        /// Access to the current in-program state control visual management object.
        /// </summary>
        public RfidStateControl StateControl
        {
            get
            {
                // Created lazily on first access and released in Dispose, which sets it back to
                // null so a later access creates a new one.
                return stateControl ?? (stateControl = new RfidStateControl(this));
            }
        }

        private RfidStateControl stateControl;

        private bool _rfidLicenseIsOk;

        /// <summary>
        /// Should TID be read in separate command?
        /// </summary>
        public static bool ReadTIDInTwoCycles
        {
            get { return _readTIDInTwoCycles; }
            set { _readTIDInTwoCycles = value; }
        }

        private static bool _readTIDInTwoCycles = false;

        /// <summary>
        /// create RFID reader
        /// </summary>
        protected RfidReader()
        {
            // This is a static setting, so creating any reader resets it to false for every reader
            // instance.
            ReadTIDInTwoCycles = false;
        }

        /// <summary>
        /// Configuring and initializing the reader object. It is recommended to call it
        /// after instantiation and/or setting the connection parameters.
        /// </summary>
        public virtual void Initialize()
        {
            // The handler is removed before it is added, so calling Initialize more than once does
            // not attach it twice.
            AdvDataExchanger.CurrentExchanger.Finished -= this.OnExchangeFinished;
            AdvDataExchanger.CurrentExchanger.Finished += this.OnExchangeFinished;
        }

        private void OnExchangeFinished(object sender, EventArgs e)
        {
            // After every data exchange the license is forced to be checked again on the next
            // CheckRfidLicense call.
            ResetLicenseStatus();
        }

        /// <summary>
        /// Destructor clearing unmanaged resources
        /// </summary>
        ~RfidReader()
        {
            // The finalizer calls Dispose, and Dispose suppresses finalization. Overrides must
            // therefore work correctly on the finalizer thread.
            Dispose();
        }

        /// <summary>
        /// Проверяет, соответствует ли тег условиям фильтра команды
        /// </summary>
        public static bool IsTagInFilter(RfidTag tag, RfidReadCommand readCmd)
        {
            // A null command or an empty filter accepts every tag.
            if (readCmd == null || readCmd.WhereParams == null || readCmd.WhereParams.Count <= 0)
                return true;

            foreach (var whereParam in readCmd.WhereParams)
            {
                try
                {
                    // All conditions must match, using object.Equals. A condition that throws is
                    // logged and does not reject the tag.
                    if (!Equals(whereParam.Value, whereParam.Field.GetValue(tag)))
                        return false;
                }
                catch (Exception ex)
                {
                    Log.Write("IsTagInFilter", ex);
                }
            }

            return true;
        }

        /// <summary>
        /// Free any overriden resources and after that - release the object.
        /// </summary>
        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);

            if (stateControl != null)
            {
                try
                {
                    stateControl.Dispose();
                }
                catch
                {
                }
                stateControl = null;
            }
        }

        public static void InitReader()
        {
            try
            {
                // A reader that is already set on the device stops the load. A null result from
                // the loader leaves the current value unchanged.
                if (CommonDevice.Current.Rfid != null &&
                    typeof(RfidReader).IsAssignableFrom(CommonDevice.Current.Rfid.GetType()))
                    return; // already loaded

                var rfid = TryLoadRfidReaderDll();

                if (rfid != null)
                    CommonDevice.Current.Rfid = rfid;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("The Rfid reader DLL could not be loaded."), ex, Log.LogType.Error);
            }
        }

        private static bool loadingDllStarted = false;
        private static bool doublePenetration = false;

        /// <summary>
        /// Looks for an RFID reader implementation in the core device libraries and creates it.
        /// </summary>
        public static RfidReader TryLoadRfidReaderDll()
        {
            // A call that arrives while a load is already running returns null at once and sets
            // doublePenetration, so the running call skips its early return of an already assigned
            // reader and scans the DLLs again.
            if (loadingDllStarted)
            {
                doublePenetration = true;
                return null;
            }

            loadingDllStarted = true;

            try
            {
                // On a normal first entry, an RfidReader already on CommonDevice.Current.Rfid is
                // returned without scanning. This is skipped only when a nested call has been seen.
                if (!doublePenetration)
                {
                    var loaded = CommonDevice.Current.Rfid as RfidReader;
                    if (loaded != null)
                        return loaded;
                }

                string cdPath;
                var cdDir = Helper.GetCurrentDirectory(typeof(CommonDevice), out cdPath);
                string ourImplPath = null;
                if (CommonDevice.Current != null)
                    Helper.GetCurrentDirectory(CommonDevice.Current.GetType(), out ourImplPath);
                var files = Directory.GetFiles(cdDir, "Alnotor.Compact.Core.*");
                foreach (var prospectiveDllName in files)
                {
                    // The assembly that contains CommonDevice also matches the name pattern, so it
                    // is skipped by a case-insensitive full-path compare.
                    if (string.Compare(prospectiveDllName, cdPath, true) == 0)
                        continue; // skip itself

                    if (Path.GetExtension(prospectiveDllName) != ".dll")
                        continue;

                    Assembly as1 = null;
                    // The assembly that holds the current CommonDevice implementation is already
                    // loaded, so its loaded Assembly is reused instead of loading the same file a
                    // second time with LoadFrom.
                    if (ourImplPath != null && string.Compare(prospectiveDllName, ourImplPath, true) == 0)
                        as1 = CommonDevice.Current.GetType().Assembly;

                    try
                    {
                        if (as1 == null) // не загружается во второй раз
                            as1 = Assembly.LoadFrom(prospectiveDllName);
                        foreach (var type in as1.GetTypes())
                        {
                            if (!typeof(RfidReader).IsAssignableFrom(type))
                                continue;

                            // The first type in the first matching DLL that can be assigned to
                            // RfidReader is created and returned. That includes abstract types,
                            // and for those CreateInstance throws, the error is logged and the
                            // next file is tried. File order follows Directory.GetFiles.
                            return Activator.CreateInstance(type) as RfidReader;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in one DLL is only logged, so the scan goes on with the
                        // remaining files.
                        Log.Write("RfidReader::TryLoadRfidReaderDll failed", ex);
                    }
                }
                return null;
            }
            finally
            {
                // Both flags are cleared in finally, so the next call can scan again even after a
                // failure or an early return from inside the loop.
                loadingDllStarted = false;
                doublePenetration = false;
            }
        }

        /// <summary>
        /// Включает индикацию работы считывателя. Если считывание (чтение меток) уже было включено методом StartReading(), объект индикации
        /// (из состояния выключения) сразу же переводится в состояние включения, в противном случае - только после вызова StartReading().
        /// </summary>
        public virtual void TurnTriggerOn()
        {
        }

        /// <summary>
        /// Выключает индикацию работы считывателя. Если считывание (чтение меток) уже было включено методом StartReading(), объект индикации
        /// сразу же переводится в состояние выключения, в противном случае - в состояние включения, но не
        /// переводится в состояние выключения до вызова TurnTriggerOff().
        /// </summary>
        public virtual void TurnTriggerOff()
        {
        }

        /// <summary>
        /// Включает считывание (чтение меток) для данных считывателя.
        /// </summary>
        public virtual void StartReading()
        {
        }

        /// <summary>
        /// Выключает считывание (чтение меток) для данных считывателя.
        /// </summary>
        public virtual void StopReading()
        {
        }

        public bool IsReading
        {
            get { return State == RfidReaderState.Reading; }
        }

        public bool IsWriting
        {
            get { return State == RfidReaderState.Writing; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        private bool enabled = true;

        #region Для текстовой индикации состояния и ошибок

        /// <summary>
        /// Событие, извещающее о смене состояния
        /// </summary>
        public event EventHandler StateChanged;

        protected virtual void OnStateChanged()
        {
            // Handlers run on the UI thread through FormStack. When the main form is missing or
            // disposed, no handler runs at all.
            SyncCall(() =>
            {
                if (StateChanged != null)
                    StateChanged(this, EventArgs.Empty);
            });

            // The read counter is reset whenever the state leaves Reading or Writing. The state
            // check does not depend on whether the UI call ran.
            if (State != RfidReaderState.Reading && State != RfidReaderState.Writing)
                readedTags = 0;
        }

        /// <summary>
        /// Возвращает текстовое описание текущего состояния считывателя
        /// </summary>
        public virtual string StateString
        {
            get
            {
                switch (State)
                {
                    case RfidReaderState.None:
                        return LR.Get("No connection");
                    case RfidReaderState.Initialization:
                        return LR.Get("Connecting...");
                    case RfidReaderState.Connected:
                        return LR.Get("Connected");
                    case RfidReaderState.Reading:
                        return LR.Get("Reading tags...");
                    case RfidReaderState.Writing:
                        return LR.Get("Recording tags...");
                    default:
                        return LR.Get("Error");
                }
            }
        }

        /// <summary>
        /// Возвращает текстовое описание последней ошибки
        /// </summary>
        public virtual string ErrorString
        {
            get { return null; }
        }

        /// <summary>
        /// Текстовое описание ошибки.
        /// </summary>
        public string ErrorText
        {
            get { return ErrorString; }
        }

        /// <summary>
        /// Указывает на то, доступен ли считыватель в текущем состоянии для считывания данных.
        /// </summary>
        public virtual bool IsTurnedOn
        {
            get
            {
                return (State == RfidReaderState.Connected || State == RfidReaderState.Reading ||
                        State == RfidReaderState.Writing);
            }
        }

        #endregion

        /// <summary>
        /// Событие, сигнализирующее об успешной записи/чтении тегов
        /// </summary>
        public event RfidSuccessEventHandler SuccessfulRead;

        /// <summary>
        /// Invokes external success notification event handler
        /// </summary>
        /// <param name="tags">list of tags</param>
        protected virtual void OnSuccessfulRead(RfidCommand command, params RfidTag[] tags)
        {
            // When the reader is disabled, results are dropped without any notification or count.
            if (!enabled)
                return;

            if (SuccessfulRead != null && tags != null)
            {
                // Tags are counted only when there is a subscriber and the tags array is not null.
                readedTags += tags.Length;
                FillExtraFieldsForTags(command as RfidReadCommand, tags);
                // 2012-07-02 вызов только в главном потоке
                SyncCall(() => SuccessfulRead(this, new RfidSuccessEventArgs(command, tags)));
            }
        }

        /// <summary>
        /// Fills the extra fields (programmable to the command directly)
        /// </summary>
        /// <param name="command"></param>
        /// <param name="tags"></param>
        protected virtual void FillExtraFieldsForTags(RfidReadCommand command, IEnumerable<RfidTag> tags)
        {
            if (command == null)
                return;

            foreach (var tag in tags)
            {
                RfidBankData epcuiiData = null;
                foreach (var readParam in command.ReadParams)
                {
                    var extraField = readParam.Field;
                    // Known fields are filled by the reader itself. Only extra fields are decoded
                    // here.
                    if (extraField is KnownRfidField)
                        continue;
                    switch (extraField.BankId)
                    {
                        case RfidBankId.RESERVED:
                            if (tag.RESERVED != null && tag.RESERVED.OriginalData != null)
                                try
                                {
                                    extraField.DecodeInto(tag.RESERVED.OriginalData, tag);
                                }
                                catch
                                {
                                }
                            break;
                        case RfidBankId.EPCUII:
                            if (tag.EPCUIIBANK.IsValid)
                            {
                                // The EPC bank data is built once per tag and shared by all EPCUII
                                // fields of that tag.
                                if (epcuiiData == null)
                                    epcuiiData = new RfidBankData(RfidBankId.EPCUII, tag.EPCUIIBANK.BinaryString);
                                try
                                {
                                    extraField.DecodeInto(epcuiiData, tag);
                                }
                                catch
                                {
                                }
                            }
                            break;
                        case RfidBankId.TID:
                            if (tag.TID != null && tag.TID.OriginalData != null)
                            {
                                try
                                {
                                    extraField.DecodeInto(tag.TID.OriginalData, tag);
                                }
                                catch
                                {
                                }
                            }
                            break;
                        case RfidBankId.Generic:
                            {
                                // Unlike the other banks, a decode error for the Generic bank is
                                // not caught and reaches the caller.
                                extraField.DecodeInto(new RfidBankData(RfidBankId.Generic, tag.TagId), tag);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// CheckRfidLicense
        /// </summary>
        public bool CheckRfidLicense(DocumentType docType)
        {
            // check every 100th time
            return CheckRfidLicense(docType, false);
        }
        /// <summary>
        /// The seed is fixed, so the random sequence, and with it the pattern of re-checks, is the
        /// same on every program run.
        /// </summary>
        private static readonly Random _random = new Random(16);

        /// <summary>
        /// CheckRfidLicense
        /// </summary>
        protected bool CheckRfidLicense(DocumentType docType, bool anyway)
        {
            // The cached result is an instance field, while the check-once flag is static. Another
            // instance can therefore return its own stale or default false value until the random
            // re-check runs.
            if (anyway || _checkedLicOneTime == false || _random.Next(100) == 1)
            {
                //Checking license RFID
                try
                {
                    DeviceLicensingInfo info = LicenseManager.FindLicensedDevice(null, "rfidEnabled", docType);
                    _rfidLicenseIsOk = (info != null);
                }
                catch (System.IO.FileNotFoundException)
                {
                    // A missing license file means a failed license, and this is logged as demo
                    // mode.
                    _rfidLicenseIsOk = false;
                    Log.Write(String.Format(
                        LR.Get(
                            "Checking the license's RFID - no license file was found in the program folder '{0}'. Reading RFID tags works in demo mode!"),
                        PathConfiguration.MainPath));
                }
                catch (Exception ex)
                {
                    _rfidLicenseIsOk = false;
                    Log.Write(LR.Get("Checking your RFID license"), ex);
                }
            }

            _checkedLicOneTime = true;

            return _rfidLicenseIsOk;
        }

        private static bool _checkedLicOneTime = false;

        /// <summary>
        /// Avaliable to check license status next time
        /// </summary>
        public static void ResetLicenseStatus()
        {
            _checkedLicOneTime = false;
        }

        /// <summary>
        /// Событие, сигнализирующее о неудачном чтении тегов
        /// </summary>
        public event RfidFailEventHandler FailedRead;

        /// <summary>
        /// Invokes external fail notification event handler
        /// </summary>
        /// <param name="tags">list of tags</param>
        /// <param name="error">throwed exeption</param>
        protected virtual void OnFailedRead(RfidCommand command, Exception error, params RfidTag[] tags)
        {
            if (!enabled)
                return;

            RfidFailEventHandler ev = FailedRead;
            // 2012-07-02 вызов только в главном потоке
            if (ev != null)
                SyncCall(() => ev(this, new RfidFailEventArgs(command, error, tags)));
        }

        /// <summary>
        /// Writes command to tag
        /// </summary>
        /// <param name="command">RFID Command</param>
        /// <param name="immediately">indicates whether tag will be written immediately</param>
        public void WriteTags(RfidWriteCommand command, bool immediately)
        {
            // Some tags must be prepared before writing. In that case the prepare command runs
            // first and the real command is saved to run after it.
            var initCmd = command.GetPrepareWriteCommand();
            if (initCmd == null)
                WriteTagsInt(command, immediately);
            else
            {
                _saveWriteCommand = command;
                _savedImmediately = immediately;
                _initializationCommandStarted = true;
                // тег иногда надо сначала проинициализировать для записи (напр., Impinj changeConfigWord по 2 байта)
                WriteTagsInt(initCmd, true);
            }
        }

        private bool _initializationCommandStarted;
        private bool _savedImmediately;
        private RfidWriteCommand _saveWriteCommand;

        /// <summary>
        /// Whether the prepare write succeeds or fails, the saved real write is started exactly
        /// once. The flag is cleared before the restart, so the completion of the real write raises
        /// the normal events.
        /// </summary>
        private bool RestartWritingAfterInitializeTag()
        {
            if (!_initializationCommandStarted)
                return false;

            // запускаем повторную запись тегов
            _initializationCommandStarted = false;
            WriteTagsInt(_saveWriteCommand, _savedImmediately);
            return true;
        }

        // Virtual: a Windows CE reader that cannot write (107: AllowTagWriting false) does not override it.
        protected virtual void WriteTagsInt(RfidWriteCommand command, bool immediately)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Событие, сигнализирующее об успешной записи/чтении тегов
        /// </summary>
        public event RfidSuccessEventHandler SuccessfulWrite;

        /// <summary>
        /// Invokes external success notification event handler
        /// </summary>
        /// <param name="tags">list of tags</param>
        protected virtual void OnSuccessfulWrite(RfidCommand command, params RfidTag[] tags)
        {
            if (!enabled)
                return;

            // The completion of the prepare command is not reported to subscribers. Only the
            // result of the real write is reported.
            if (RestartWritingAfterInitializeTag())
                return;

            RfidSuccessEventHandler ev = SuccessfulWrite;
            // 2012-07-02 вызов только в главном потоке
            if (ev != null)
                SyncCall(() => ev(this, new RfidSuccessEventArgs(command, tags)));
        }

        /// <summary>
        /// Событие, сигнализирующее о неудачной записи тегов
        /// </summary>
        public event RfidFailEventHandler FailedWrite;

        /// <summary>
        /// Invokes external fail notification event handler
        /// </summary>
        /// <param name="tags">list of tags</param>
        /// <param name="error">throwed exeption</param>
        protected virtual void OnFailedWrite(RfidCommand command, Exception error, params RfidTag[] tags)
        {
            if (!enabled)
                return;

            if (RestartWritingAfterInitializeTag())
                return;

            RfidFailEventHandler ev = FailedWrite;
            // 2012-07-02 вызов только в главном потоке
            if (ev != null)
                SyncCall(() => ev(this, new RfidFailEventArgs(command, error, tags)));
        }

        private int readedTags;

        public int ReadedTags
        {
            get { return readedTags; }
        }

        private void SyncCall(ThreadStart d)
        {
            // While the main form is missing or disposed, events are silently dropped.
            if (MainApp.MainForm == null || MainApp.MainForm.IsDisposed)
                return;

            FormStack.Invoke(d);
        }

        public void SetAdditionalOptions(RfidReadMode mode, RfidTriggerMode triggerMode, bool allowRepeating)
        {
            Mode = mode;
            TriggerMode = triggerMode;
            AllowRepeating = allowRepeating;
        }

        /// <summary>
        /// Режим срабатывания триггера
        /// </summary>
        protected RfidTriggerMode TriggerMode { get; set; }

        /// <summary>
        /// Режим работы сканера
        /// </summary>
        protected RfidReadMode Mode { get; set; }

        /// <summary>
        /// Позволять ли перечитывание меток одной и той же
        /// </summary>
        protected bool AllowRepeating { get; set; }

        /// <summary>
        /// Теги, для фильтрации (по какому-то параметру)
        /// </summary>
        protected IList<RfidTag> TagsForFilter { get; private set; }

        public void SetTagsForFilter(IList<RfidTag> ftags)
        {
            TagsForFilter = ftags;
        }

        /// <summary>
        /// Декодирует TID, полученный напрямую от считывателя
        /// </summary>
        public RfidTag.TID_BANK DecodeTID(string tid)
        {
            return RfidTag.TID_BANK.Decode(tid);
        }

        /// <summary>
        /// Задать состояние GPO-блока (gpoNumber - номер блока, status - статус, true = включен)
        /// </summary>
        public virtual void SetGPO(int gpoNumber, bool status)
        {
            Log.Write(LR.Get("GPIO block management is not implemented for this reader."));
        }

        /// <summary>
        /// Writes hex data at a byte offset of a bank of the tag with this TID (NxpChip sets a chip's EPC bank size so;
        /// in no part, written from that caller): readers that can do it override it.
        /// </summary>
        public virtual void WriteHexDataForTID(string tagId, RfidTag.TID_BANK tid, RfidBankId bankId, uint accessPassword, string hexData, int byteOffset, bool _lock)
        {
            throw new NotSupportedException();
        }

        private Dictionary<int, bool> gpoStates;

        /// <summary>
        /// Выставляет GPO на заданное время (timeout, мс)
        /// </summary>
        public void PulseGPO(int gpoNumber, int timeout)
        {
            if (gpoStates == null)
                gpoStates = new Dictionary<int, bool>();

            // A pulse that is already running on the same GPO is ignored. The flag is read here
            // and written on the pool thread without a lock.
            if (gpoStates.ContainsKey(gpoNumber) && gpoStates[gpoNumber])
                return;

            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    // Sets the output, keeps it on for timeout ms, then clears it. The flag is
                    // reset even if SetGPO throws.
                    gpoStates[gpoNumber] = true;
                    SetGPO(gpoNumber, true);
                    Thread.Sleep(timeout);
                    SetGPO(gpoNumber, false);
                    gpoStates[gpoNumber] = false;
                }
                catch (Exception ex)
                {
                    Log.Write("SetGPO", ex, Log.LogType.Error);
                    gpoStates[gpoNumber] = false;
                }
            });
        }

        private static Regex urlRegex = new Regex("https?://(?<ip>.*?):(?<port>\\d*)",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
    }

    /// <summary>
    /// Base class for various RFID readers
    /// </summary>
    public abstract class DeviceIndependedRfidReaderBase : RfidReader
    {
        protected DeviceIndependedRfidReaderBase()
        {
        }

        public virtual string ConnectionUrl { get; set; }
    }

    public class RfidCommonCoreSupportImpl : IRfidCommonCoreSupport
    {
        public string MainPath
        {
            get { return PathConfiguration.MainPath; }
        }

        public int G2IMPlus_WritingVariableEPCBankSize
        {
            get
            {
                // Any negative setting is reported as -1.
                if (MainApp.G2IMPlus_WritingVariableEPCBankSize >= 0)
                    return MainApp.G2IMPlus_WritingVariableEPCBankSize;
                return -1;
            }
        }

        public object SelectedProduct(string productSearchCode)
        {
            if (String.IsNullOrEmpty(productSearchCode))
                return null;

            try
            {
                return ProductsManager.FindOneEverywhere(productSearchCode, false, false, true);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

            return null;
        }

        public object GetValueCustomRfidField(RfidTag rfidTag, string nameAs)
        {
            IExpandable exp = rfidTag as IExpandable;
            return exp != null ? exp.GetField(nameAs) : null;
        }

        public bool TrySetValueCustomRfidField(RfidTag rfidTag, string nameAs, object value)
        {
            IExpandable exp = rfidTag as IExpandable;
            if (exp == null)
                return false;
            exp.SetField(nameAs, value);
            // Returns true once the field has been set.
            return true;
        }
    }

    public interface IDeviceIndependedRfidReader
    {
        string ConnectionUrl { get; set; }
    }

}
