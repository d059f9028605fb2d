/*
 * Drives RFID readers built on the Symbol.RFID3 library behind the common RfidReader base class:
 * discovery, connection with an optional management login, inventory, bank reads and writes,
 * antenna power and status. The nested support class turns URLs, discovery records or IP ranges
 * into reader instances, and each instance owns one RFIDReader link and one ReaderManagement
 * session. ConnectWithPasswordImpl must run before the hardware methods, because they all work
 * through that link. Lookups follow the base class order of prepare, begin, collect and stop,
 * feeding tags either to the ReadNotify handler or to HardwareLookupCollectTags. Reads and writes
 * lock on the instance while they rebuild the shared operation sequence and prefilters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Symbol.RFID3;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using Alnotor;
using Alnotor.Collections;
using MelleVia.Helpers;

#pragma warning disable 1591
#pragma warning disable 1572
#pragma warning disable 1573

#pragma warning disable 168

using Alnotor.Core.Helpers;

namespace MelleVia
{
    /// <summary>
    /// Maps the base reader operations onto the RFID3 reader object and its management session,
    /// keeping the detected model and a disconnect flag.
    /// </summary>
    public class MotorolaRfidReader : RfidReader
    {
        /// <summary>
        /// Registers this reader type with the generic lookup: it decides which URLs it handles and
        /// discovers readers by WS-Discovery records or by probing IP addresses.
        /// </summary>
        private class MotorolaReadersSupport : RfidReadersSupport
        {
            /// <summary>
            /// Single shared instance; its static constructor runs the architecture loader before
            /// any member is used.
            /// </summary>
            public static readonly MotorolaReadersSupport Instance = new MotorolaReadersSupport();

            static MotorolaReadersSupport()
            {
                ArchitectureAutoloader.Load();
            }

            /// <summary>
            /// Accepts a URL unless a field is present and does not match; an empty manufacturer,
            /// protocol or model counts as a match.
            /// </summary>
            public override bool IsUrlSupported(ReaderUrl url)
            {
                if (!string.IsNullOrEmpty(url.Manufacturer)
                  && !string.Equals("motorola", url.Manufacturer, StringComparison.InvariantCultureIgnoreCase))
                    return false;

                // The protocol check is a prefix test, so "https" passes as well as "http" and
                // "llrp".
                if (!string.IsNullOrEmpty(url.Protocol)
                  && !url.Protocol.StartsWith("http", StringComparison.InvariantCultureIgnoreCase)
                  && !url.Protocol.StartsWith("llrp", StringComparison.InvariantCultureIgnoreCase))
                    return false;

                // Each model family is accepted either by its full name or by its short prefix,
                // compared without regard to case.
                if (!string.IsNullOrEmpty(url.Model)
                  && !string.Equals(url.Model, "MotorolaFX74", StringComparison.InvariantCultureIgnoreCase)
                  && !url.Model.StartsWith("FX74", StringComparison.InvariantCultureIgnoreCase)
                  && !string.Equals(url.Model, "MotorolaFX95", StringComparison.InvariantCultureIgnoreCase)
                  && !url.Model.StartsWith("FX95", StringComparison.InvariantCultureIgnoreCase)
                  && !string.Equals(url.Model, "MotorolaXR48", StringComparison.InvariantCultureIgnoreCase)
                  && !url.Model.StartsWith("XR48", StringComparison.InvariantCultureIgnoreCase))
                    return false;

                return true;
            }

            public override RfidReader CreateReader(ReaderUrl url)
            {
                // Readers created from a URL start with an empty display name and no model;
                // ConnectWithPasswordImpl fills both in later.
                return new MotorolaRfidReader(url.ToString(), "");
            }

            /// <summary>
            /// Identifies the model by downloading the device's root web page and searching it for
            /// marker text; each marker maps to one model.
            /// </summary>
            public static MotorolaReaderModel DetermineReaderModel(IPAddress ip)
            {
                try
                {
                    WebClient wc = new WebClient();
                    // Any network or decoding failure falls through to the catch, so an
                    // unreachable host yields null rather than an exception.
                    byte[] raw = wc.DownloadData("http://" + ip.ToString());
                    string html = Encoding.UTF8.GetString(raw);

                    if (html.Contains("Motorola RFID Reader Configuration"))
                        return MotorolaReaderModels.MotorolaFX7400;

                    if (html.Contains("http://www.motorolasolutions.com/fx9500"))
                        return MotorolaReaderModels.MotorolaFX9500;

                    if (html.Contains("RFID Reader Admin Console"))
                        return MotorolaReaderModels.MotorolaXR480;
                }
                catch
                {
                    // Eat up the exception.
                }

                // Reached when the page held no known marker or the request failed; callers treat
                // null as "not a reader".
                return null;
            }

            /// <summary>
            /// Builds one reader for every LLRP service of every discovered device and reports each
            /// one to readerFound as it is added.
            /// </summary>
            public override RfidReaderCollection LookupReaders(List<WS_Discovery_Device> listWSDDevices, ReaderFoundEventHandler readerFound)
            {
                RfidReaderCollection _listReaders = new RfidReaderCollection();

                foreach (WS_Discovery_Device wsdDevice in listWSDDevices)
                {
                    foreach (WS_Discovery_Service wsdService in wsdDevice.Services)
                    {
                        if (wsdService.ServiceId == "LLRP")
                        {
                            MotorolaReaderModel readerModel;
                            // The model is picked by a substring of the model number; an unknown
                            // number gets an ad hoc model named from model name plus number.
                            if (wsdDevice.ModelNumber.Contains("7400"))
                                readerModel = MotorolaReaderModels.MotorolaFX7400;
                            else if (wsdDevice.ModelNumber.Contains("9500"))
                                readerModel = MotorolaReaderModels.MotorolaFX9500;
                            else if (wsdDevice.ModelNumber.Contains("480"))
                                readerModel = MotorolaReaderModels.MotorolaXR480;
                            else
                                readerModel = new MotorolaReaderModel(wsdDevice.ModelName + wsdDevice.ModelNumber, 5084);

                            // The key becomes the reader URL: the raw service address when no
                            // manufacturer is known, otherwise the lower-case manufacturer, a
                            // colon and the address with its scheme replaced by llrp.
                            string sKey = null;
                            if (string.IsNullOrEmpty(wsdDevice.Manufacturer))
                                sKey = wsdService.Address;
                            else
                            {
                                sKey = wsdDevice.Manufacturer.ToLower() + ":";

                                UriBuilder uriB = new UriBuilder(wsdService.Address);
                                uriB.Scheme = "llrp";
                                sKey += uriB.Uri.ToString();
                                // Uri.ToString adds a trailing slash for a bare host and port,
                                // which is stripped so the key ends at the port.
                                if (sKey.EndsWith("/"))
                                    sKey = sKey.Substring(0, sKey.Length - 1);
                            }

                            var reader = new MotorolaRfidReader(sKey, wsdDevice.Manufacturer + " " + wsdDevice.ModelName + wsdDevice.ModelNumber, readerModel);

                            _listReaders.Add(reader);

                            if (readerFound != null)
                                readerFound(reader);
                        }
                    }
                }

                return _listReaders;
            }

            /// <summary>
            /// Probes every address on its own thread, at most 100 at a time, and returns once all
            /// probes have finished.
            /// </summary>
            public override RfidReaderCollection LookupReaders(List<IPAddress> listIPAddresses, ReaderFoundEventHandler readerFound)
            {
                var listReaders = new RfidReaderCollection();
                var nCount = 0;

                // The semaphore caps concurrency: the loop blocks on WaitOne once 100 probe
                // threads are running, and each thread releases a slot in its finally block.
                var semaphore = new Semaphore(100, 100);

                foreach (IPAddress ip in listIPAddresses)
                {
                    semaphore.WaitOne();

                    // Each probe identifies the model over HTTP, then logs in through the
                    // management API to learn the LLRP port and reader name.
                    var t = new Thread(objParam =>
                    {
                        try
                        {
                            var ipAddress = (IPAddress)objParam;

                            MotorolaReaderModel model = MotorolaReadersSupport.DetermineReaderModel(ipAddress);
                            if (model != null)
                            {
                                if (Api.Static_DetailedLog) Log.Write("Found reader: " + model.Name + " at " + ipAddress);

                                // The management login needs the reader family; every model except
                                // the XR one is logged in as FX.
                                READER_TYPE readerType = READER_TYPE.FX;
                                if (model == MotorolaReaderModels.MotorolaXR480)
                                    readerType = READER_TYPE.XR;

                                try
                                {
                                    // Пытаемся залогиниться в ридер чтобы опрделить серийный номер, потому что ридер может определиться без серийника. Это плохо.

                                    LoginInfo loginInfo = new LoginInfo();
                                    loginInfo.HostName = ipAddress.ToString();
                                    loginInfo.UserName = "admin";
                                    loginInfo.Password = "change";
                                    loginInfo.SecureMode = SECURE_MODE.NONE;
                                    loginInfo.ForceLogin = true;

                                    ReaderManagement management = new ReaderManagement();

                                    management.Login(loginInfo, readerType);
                                    // The LLRP port reported by the management session goes into
                                    // the URL, so later connections use the port the reader is
                                    // actually configured for.
                                    var port = management.LLRPConnection.Config.Port;

                                    string name = String.Format("motorola:{0}:llrp://{1}:{2}", model.Name.ToLower(), ipAddress, port);
                                    var display = management.ReaderInfo.Name;
                                    var motorolaRfidReader = new MotorolaRfidReader(name, display, model);

                                    // Probe threads add to one shared collection, so every Add is
                                    // made under its lock.
                                    lock (listReaders)
                                        listReaders.Add(motorolaRfidReader);

                                    management.Logout();
                                }
                                catch (OperationFailureException fEx)
                                {
                                    Log.Write("Symbol.RFID3.OperationFailureException, " + ipAddress.ToString(), fEx);
                                    // For these two login failures the reader is still listed,
                                    // without a port and with a generic display name; any other
                                    // management failure drops the address.
                                    if (fEx.StatusDescription == "RM command processing failed" || fEx.StatusDescription == "Invalid Username or password")
                                    {
                                        string name = String.Format("motorola:{0}:llrp://{1}", model.Name.ToLower(), ipAddress);
                                        var display = "Motorola";
                                        var motorolaRfidReader = new MotorolaRfidReader(name, display, model);

                                        lock (listReaders)
                                            listReaders.Add(motorolaRfidReader);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Write(ex);
                        }
                        finally
                        {
                            // The finally block always decrements the live count and frees a
                            // semaphore slot, even when the probe threw.
                            lock (semaphore)
                                nCount--;
                            semaphore.Release();
                        }
                    });

                    // The thread is named after its address so log entries and debugger views show
                    // which host it probes.
                    t.Name = ip.ToString();
                    // The count goes up before the thread starts, so the wait loop below cannot
                    // see zero while threads are still starting.
                    lock (semaphore)
                        nCount++;
                    // The address goes in as the thread argument, so the lambda does not capture
                    // the loop variable.
                    t.Start(ip);
                }

                // Polls every 100 ms until all started probes have decremented the count.
                while (nCount > 0)
                    Thread.Sleep(100);

                return listReaders;
            }
        }

        /// <summary>
        /// Model known from discovery, or detected from the reader's capabilities during connect;
        /// it selects the management login type.
        /// </summary>
        private MotorolaReaderModel readerModel;
        /// <summary>
        /// Set only for the span of DisconnectImpl so that Events_ReadNotify ignores reports that
        /// arrive during teardown.
        /// </summary>
        private bool _fDisconnecting;
        /// <summary>
        /// Static, so OnSuccessfulChanged handlers are serialized across all reader instances, not
        /// just within one.
        /// </summary>
        private static object _objChangedLock;

        /// <summary>
        /// Runs the architecture loader before any instance creates RFID3 objects, the same as the
        /// support class does.
        /// </summary>
        static MotorolaRfidReader()
        {
            _objChangedLock = new object();
            ArchitectureAutoloader.Load();
        }

        public MotorolaRfidReader(string url, string displayName): this(url, displayName, null) { }

        /// <summary>
        /// Stores the URL and display name locally as well as passing the URL to the base class;
        /// model may be null.
        /// </summary>
        internal MotorolaRfidReader(string url, string displayName, MotorolaReaderModel model)
          : base(url)
        {
            if (url == null)
                throw new ArgumentNullException("url");

            _url = url;
            _displayName = displayName;
            readerModel = model;
        }

        /// <summary>
        /// One library reader and one management session per instance; ConnectWithPasswordImpl may
        /// replace the reader object.
        /// </summary>
        Symbol.RFID3.RFIDReader reader = new Symbol.RFID3.RFIDReader();
        Symbol.RFID3.ReaderManagement management = new Symbol.RFID3.ReaderManagement();

        /// <summary>
        /// Signalled by WaitForEndOfWriting when a low level write reports success; WriteLowLevel
        /// waits on it.
        /// </summary>
        ManualResetEvent _eventWriteLowLevelSuccessful = new ManualResetEvent(false);
        /// <summary>
        /// Holds the write call so that WaitForEndOfWriting can repeat it after an unsuccessful
        /// access stop.
        /// </summary>
        Action _actionDoWriteLowLevel;

        /// <summary>Ид ридера включает модель и серийный номер, если РМ сервис недоступен то его не будет</summary>
        public override string Id
        {
            get
            {
                // Returns a placeholder while not connected; once connected the id is the model
                // name plus the reader's hardware ID with ':' turned into '-', so "AB:CD" becomes
                // "AB-CD".
                if (reader == null) return "<" + SR.Unknown + ">";
                if (!reader.IsConnected) return "<" + SR.RFID_reader_is_not_connected + ">";
                else return "Motorola" + (readerModel != null ? readerModel.Name : "") + '-' + reader.ReaderCapabilities.ReaderID.ID.Replace(':', '-');
            }
        }

        /// <summary>
        /// Null until a model is passed in at construction or detected during connect.
        /// </summary>
        public MotorolaReaderModel Model { get { return readerModel; } }

        public override bool IsConnected
        {
            get { return reader.IsConnected; }
        }

        public override int Timeout
        {
            // The library keeps the timeout as unsigned milliseconds; the value is cast both ways
            // with no range check.
            get { return (int)reader.TimeoutMilliseconds; }
            set { reader.TimeoutMilliseconds = (uint)value; }
        }

        public override bool IsLoggedIn
        {
            // True only while the management session is logged in; antenna control and read point
            // status need it.
            get { return management.IsLoggedIn; }
        }

        /// <summary>
        /// Connects the LLRP link, then, when a user name is available, logs into the management
        /// service and builds the display name; an already connected reader is left unchanged.
        /// </summary>
        protected override void ConnectWithPasswordImpl(string userName, string password)
        {
            if (reader.IsConnected)
                return;

            // URL format: llrp://reader_ip_address:llrp_port_number

            ReaderUrl url = ParseUrl(_url);

            // Set when the LLRP connect failed but a user name exists, so the management login is
            // still tried to give a more precise error.
            bool fNoManageSupport = false;

            // Credentials embedded in the URL are used only when the caller supplied no user name;
            // the stored password is decoded first.
            if (string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(url.Login))
            {
                userName = url.Login;
                password = DecodePass(url.Password);
            }

            reader.HostName = url.EndPoint.Address.ToString();
            reader.Port = (uint)url.EndPoint.Port;

            try
            {
                // Если это устройство только FX или только XR, то подключиться можно только так
                try
                {
                    // The plain connect works for readers that speak only one connection type.
                    reader.Connect();
                }
                catch (InvalidUsageException)
                {
                    // В RFID API 3.10 так: если мы попробуем подключиться к любому XR устройству через FX
                    // коннект, то укажется, что устройство подключилось, и потом, когда мы попробуем
                    // подключиться через XR коннект, получим "RFID reader with Connection Id NN already exists."
                    // InvalidUsageException

                    reader = new RFIDReader();
                    // A fresh library reader is needed because the failed attempt leaves the old
                    // object registered under the same connection.
                    base.ConnectWithPassword(userName, password);
                }
            }
            catch (OperationFailureException eConn)
            {
                // Library connection failures become OperationCanceledException, with a specific
                // message for unreachable, duplicate and region-not-configured cases.
                switch (eConn.Result)
                {
                    case RFIDResults.RFID_CONNECTING_TO_READER_FAILED:
                        throw new OperationCanceledException(String.Format(SR.Unable_to_open_connection_to_reader, _url), eConn);

                    case RFIDResults.RFID_CONNECTING_TO_READER_DUPLICATE:
                        throw new OperationCanceledException(String.Format(SR.RFID_reader_connection_already_exists, _url), eConn);

                    case RFIDResults.REGION_NOT_CONFIGURED:
                        throw new OperationCanceledException(String.Format(SR.Region_is_not_configured, url.EndPoint.ToString()), eConn);

                    default:
                        throw new OperationCanceledException(eConn.StatusDescription, eConn);
                }
            }
            catch (Exception ex)
            {
                Log.Write("Reader.Connect failed", ex);

                // Without a user name there is no management path to fall back to, so the original
                // error propagates.
                if (userName == null)
                    throw;
                else
                    fNoManageSupport = true;
            }

            if(!fNoManageSupport)
            {

                // The model from the capabilities overrides any model given at construction; names
                // matching none of the three prefixes keep the previous value.
                string modelName = reader.ReaderCapabilities.ModelName;
                if (modelName.StartsWith("7400"))
                    readerModel = MotorolaReaderModels.MotorolaFX7400;
                else if (modelName.StartsWith("9500"))
                    readerModel = MotorolaReaderModels.MotorolaFX9500;
                else if (modelName.StartsWith("480"))
                    readerModel = MotorolaReaderModels.MotorolaXR480;

                // Tag data is not attached to read events by default; HardwareLookupTagsBegin
                // turns it on for asynchronous lookups.
                reader.Events.AttachTagDataWithReadEvent = false;
                reader.Events.ReadNotify += new Symbol.RFID3.Events.ReadNotifyHandler(this.Events_ReadNotify);
            }

            // The management login runs whenever a user name is known, whether it came from the
            // caller or from the URL.
            if (userName != null)
            {
                try
                {
                    LoginInfo loginInfo = new LoginInfo();
                    loginInfo.HostName = reader.HostName;
                    loginInfo.UserName = userName;
                    loginInfo.Password = password;

                    // An https URL selects the HTTPS management mode; any other scheme uses plain
                    // mode.
                    if (Url.StartsWith("https:"))
                    {
                        loginInfo.SecureMode = SECURE_MODE.NONE_HTTPS;
                    }
                    else
                    {
                        loginInfo.SecureMode = SECURE_MODE.NONE;
                    }

                    loginInfo.ForceLogin = true;

                    // Login type follows the model; an unknown or null model throws here and is
                    // then logged and rethrown by the catch below.
                    READER_TYPE readerType;
                    if (Model == MotorolaReaderModels.MotorolaFX7400)
                    {
                        readerType = READER_TYPE.FX;
                    }
                    else if (Model == MotorolaReaderModels.MotorolaXR480)
                    {
                        readerType = READER_TYPE.XR;
                    }
                    else if (Model == MotorolaReaderModels.MotorolaFX9500)
                    {
                        readerType = READER_TYPE.FX;
                    }
                    else
                    {
                        throw new InvalidOperationException();
                    }

                    management.Login(loginInfo, readerType);

                    // A port mismatch is only logged; the connection already made on the URL port
                    // is kept.
                    if (management.LLRPConnection.Config.Port != url.EndPoint.Port)
                        Log.Write("Management port: " + management.LLRPConnection.Config.Port + ", Endpoint port: " + url.EndPoint.Port);

                    try
                    {
                        // Syncing the reader clock to local time is optional, so a failure here
                        // does not abort the connect.
                        management.LocalTime = DateTime.Now;
                    }
                    catch
                    {
                    }

                    // The management login worked although the LLRP connect did not, which means
                    // LLRP is disabled on the reader; that is reported as its own error.
                    if (fNoManageSupport)
                        throw new InvalidOperationException(String.Format(SR.LLRP_is_not_enabled, Url));
                }
                catch (Exception eLogin)
                {
                    Log.Write("Management.Login failed", eLogin);

                    // Any login failure disconnects the LLRP link before rethrowing, so the reader
                    // does not stay half connected.
                    if (reader.IsConnected)
                        reader.Disconnect();

                    throw;
                }
            }

            // The display name adds the reader's configured name and contact when the management
            // session can supply them; otherwise only the model name is used.
            if (!management.IsLoggedIn)
            {
                _displayName = "Motorola " + reader.ReaderCapabilities.ModelName;
            }
            else
            {
                try
                {
                    ReaderInfo readerInfo = management.ReaderInfo;
                    _displayName = "Motorola " + reader.ReaderCapabilities.ModelName + " (" + readerInfo.Name + ", " + readerInfo.Contact + ")";
                }
                catch
                {
                    _displayName = "Motorola " + reader.ReaderCapabilities.ModelName;
                }
            }
        }

        /// <summary>
        /// Handles asynchronous read reports: each tag arrives as one report per bank, in the order
        /// EPC, TID, USER, RESERVED set up by ConstructSequence, and completion is raised after the
        /// last bank requested.
        /// </summary>
        void Events_ReadNotify(object sender, Symbol.RFID3.Events.ReadEventArgs e)
        {
            if (_fDisconnecting)
                return;

            TagData tagData = e.ReadEventData.TagData;

            // Reports are dropped unless an inventory started by the base class is in progress.
            if (!_reader_Actions_Inventory_Perform_flag)
                return;

            if (tagData == null)
                return;

            // Only successful plain inventory or read results are used; write and lock results
            // from other sequences are ignored.
            if (tagData.OpCode != ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ
                && tagData.OpCode != ACCESS_OPERATION_CODE.ACCESS_OPERATION_NONE)
                return;

            if (tagData.OpStatus != ACCESS_OPERATION_STATUS.OPERATION_SUCCESS)
                return;

            if (tagData.MemoryBank == MEMORY_BANK.MEMORY_BANK_EPC)
            {
                // An EPC report starts a new tag, which the later bank reports for the same tag
                // then fill in.
                event_Tags_lastTag = LookupTags_CreateTag(tagData);

                // With no extra banks requested the EPC report alone finishes the tag.
                if (!InternalLookupParams.ReadTid && !InternalLookupParams.ReadUser && !InternalLookupParams.ReadReserved)
                    base.OnReadComplete();
            }
            else if (tagData.MemoryBank == MEMORY_BANK.MEMORY_BANK_TID)
            {
                if (InternalLookupParams.ReadTid)
                    LookupTags_PopulateTag(event_Tags_lastTag, tagData);

                // For example, with TID requested and USER and RESERVED not, the TID report fills
                // the tag and raises completion.
                if (!InternalLookupParams.ReadUser && !InternalLookupParams.ReadReserved)
                    base.OnReadComplete();
            }
            else if (tagData.MemoryBank == MEMORY_BANK.MEMORY_BANK_USER)
            {
                if (InternalLookupParams.ReadUser)
                    LookupTags_PopulateTag(event_Tags_lastTag, tagData);

                if (!InternalLookupParams.ReadReserved)
                    base.OnReadComplete();
            }
            else if (tagData.MemoryBank == MEMORY_BANK.MEMORY_BANK_RESERVED)
            {
                if (InternalLookupParams.ReadReserved)
                    LookupTags_PopulateTag(event_Tags_lastTag, tagData);

                // RESERVED is always last in the sequence, so its report always completes the tag.
                base.OnReadComplete();
            }
        }

        protected override void OnSuccessfulRead(RfidReadEventArgs e)
        {
            // Uses the base class's static lock so successful-read handlers of all readers run one
            // at a time.
            lock (RfidReader._successfulRead_Lock)
                base.OnSuccessfulRead(e);
        }

        protected override void OnSuccessfulChanged(RfidTagChangedEventArgs e)
        {
            lock (_objChangedLock)
                base.OnSuccessfulChanged(e);
        }

        private void Events_StatusNotify(object sender, Symbol.RFID3.Events.StatusEventArgs e)
        {
        }

        #region Inventory basic functions

        /// <summary>
        /// Reports each available antenna with enabled state, connection, gain and power grade,
        /// plus every GPO port with its current level.
        /// </summary>
        public override RfidReaderCapabilities GetCapabilities()
        {
            CheckConnection();

            RfidReaderCapabilities cap = new RfidReaderCapabilities();

            Symbol.RFID3.Config configRoot = reader.Config;
            int[] powerValues = reader.ReaderCapabilities.TransmitPowerLevelValues;

            foreach (var nId in configRoot.Antennas.AvailableAntennas)
            {
                Symbol.RFID3.Antennas.PhysicalProperties aProps = configRoot.Antennas[nId].GetPhysicalProperties();

                bool? fAntennaEnabled = null;
                // Enabled state can only be read through management, so it stays null when not
                // logged in.
                if (management.IsLoggedIn)
                    fAntennaEnabled = (management.ReadPoint.GetReadPointStatus(nId) == READPOINT_STATUS.READPOINT_STATUS_ENABLED);

                Symbol.RFID3.Antennas.Config aConfig = configRoot.Antennas[nId].GetConfig();

                var powerMin = powerValues[0];
                var powerMax = powerValues[powerValues.Length - 1];
                // Grade is the antenna's power as a percentage of the range of power values; with
                // values 1000,1500,2000,2500,3000 and index 2 it is (2000-1000)*100/2000 = 50.
                decimal grade = (((decimal)(powerValues[aConfig.TransmitPowerIndex] - powerMin)) * 100) / (powerMax - powerMin);

                // Gain is reported by the library in hundredths and is divided by 100 here.
                var antenna = new RfidAntennaInfo(nId, fAntennaEnabled, aProps.IsConnected, ((decimal)aProps.AntennaGain) / 100, grade);

                cap.Antennas.Add(antenna);
            }

            // GPO ports are addressed from 1, so the loop runs from 1 up to and including the port
            // count.
            for (int nIndex = 1; nIndex < (configRoot.GPO.Length + 1); nIndex++)
            {
                Symbol.RFID3.GPOs.Port gpoPort = configRoot.GPO[nIndex];

                RfidGPOInfo gpoInfo = new MotorolaRfidGPOInfo(reader, nIndex, gpoPort.PortState == Symbol.RFID3.GPOs.GPO_PORT_STATE.GPO_STATE_HIGH);

                cap.GPO.Add(gpoInfo);
            }

            return cap;
        }

        // Write function which populates the OperationParams Sequence with the Read Access operations for each bank.
        private void ConstructSequence(bool readReserved, bool readTid, bool readUser, uint password)
        {
            // Rebuilds the sequence from empty so operations from earlier calls do not run again.
            reader.Actions.TagAccess.OperationSequence.DeleteAll();

            // EPC is always read first; the optional banks follow in the fixed order TID, USER,
            // RESERVED that the read handlers and tag collection depend on.
            AddReadSequence(MEMORY_BANK.MEMORY_BANK_EPC, password);

            if (readTid)
                AddReadSequence(MEMORY_BANK.MEMORY_BANK_TID, password);

            if (readUser)
                AddReadSequence(MEMORY_BANK.MEMORY_BANK_USER, password);

            if (readReserved)
                AddReadSequence(MEMORY_BANK.MEMORY_BANK_RESERVED, password);
        }

        // Helper function to make a read Access operation out of the bank and password parameters
        private void AddReadSequence(MEMORY_BANK bank, uint password)
        {
            // Each operation carries the same access password; no offset or count is set on the
            // read parameters.
            Symbol.RFID3.TagAccess.Sequence.Operation op = new Symbol.RFID3.TagAccess.Sequence.Operation();
            op.AccessOperationCode = Symbol.RFID3.ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;
            op.ReadAccessParams.MemoryBank = bank;
            op.ReadAccessParams.AccessPassword = password;

            reader.Actions.TagAccess.OperationSequence.Add(op);
        }

        /// <summary>
        /// Decodes one bank report into an existing tag and updates its last-seen time; a report
        /// with no bank data leaves the tag unchanged.
        /// </summary>
        private void LookupTags_PopulateTag(RfidTag last_tag, TagData tagdata)
        {
            if (string.IsNullOrEmpty(tagdata.MemoryBankData))
                return;

            // The library bank value is cast directly to the local bank id, which relies on the
            // two enumerations sharing numeric values.
            RfidBankId bank = (RfidBankId)tagdata.MemoryBank;

            last_tag.LastTimeSeen = UTCSafeToLocal(tagdata.SeenTime.UTCTime.LastSeenTimeStamp);
            last_tag.Decode(new RfidBankData(bank, tagdata.MemoryBankData));
        }

        /// <summary>
        /// Builds a tag from an inventory report; the RSSI sign is inverted, and first and last
        /// seen both take the report's last-seen time.
        /// </summary>
        private RfidTag LookupTags_CreateTag(TagData tagdata)
        {
            RfidTag tag = new RfidTag(this, tagdata.AntennaID, -tagdata.PeakRSSI, tagdata.TagID, tagdata.PC);

            // The tag carries the command of the asynchronous lookup that produced it.
            tag.Command = _lookupTagsAsync_command;

            tag.FirstTimeSeen = UTCSafeToLocal(tagdata.SeenTime.UTCTime.LastSeenTimeStamp);
            tag.LastTimeSeen = tag.FirstTimeSeen;
            tag.SeenCount = (int)tagdata.TagSeenCount;

            return tag;
        }

        /// <summary>
        /// Reads the whole EPC bank of one tag synchronously; a failed status or an exception is
        /// returned as an error value instead of being thrown.
        /// </summary>
        public override RfidTag.EPCUII_BANK ReadEPCUII(string tagId, int accessPassword)
        {
            lock (this)
            {
                // Init ReadAccessParams with provided parameters
                Symbol.RFID3.TagAccess.ReadAccessParams readAccessParams = new Symbol.RFID3.TagAccess.ReadAccessParams();
                readAccessParams.MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
                readAccessParams.ByteOffset = 0;
                readAccessParams.ByteCount = 0;
                readAccessParams.AccessPassword = (uint)accessPassword;

                try
                {
                    TagData tagData = reader.Actions.TagAccess.ReadWait(tagId, readAccessParams, null);

                    if (tagData.OpStatus != ACCESS_OPERATION_STATUS.OPERATION_SUCCESS)
                    {
                        ACCESS_OPERATION_STATUS e = tagData.OpStatus;
                        return new RfidTag.EPCUII_BANK(MelleVia.GS1.Epc.FromError(e.ToString()));
                    }

                    return RfidTag.EPCUII_BANK.Decode(tagData.MemoryBankData);
                }
                catch (Exception ex)
                {
                    return new RfidTag.EPCUII_BANK(MelleVia.GS1.Epc.FromError(ex.Message));
                }
            }
        }

        /// <summary>
        /// Encodes the identity into an EPC bank image and writes it to the tag without locking.
        /// </summary>
        public override void WriteEPCUII(string tagId, ObjectIdentity epcuii, int accessPassword)
        {
            RfidTag.EPCUII_BANK bank01 = new RfidTag.EPCUII_BANK(epcuii);

            WriteBANK01(tagId, bank01, (uint)accessPassword, false);
        }

        public override void WriteEpcUiiWithBank(string tagId, ObjectIdentity epcUii, RfidTag.USER_BANK userBank, int accessPassword)
        {
        }

        /// <summary>
        /// Only the EPC bank is supported; any other bank throws before anything is sent to the
        /// reader.
        /// </summary>
        public override void WriteHexDataForTID(string tagId, RfidTag.TID_BANK tid, RfidBankId bankId, uint accessPassword, string hexData, int byteOffset, bool _lock)
        {
            if (bankId != RfidBankId.Epc)
                throw new NotImplementedException("Запись в банк " + bankId.ToString() + " не поддерживается.");

            WriteBANK01Hex(hexData, tagId, byteOffset, accessPassword, _lock);
        }

        /// <summary>
        /// Writes hex data into the EPC bank at a byte offset, optionally write-locks the EPC
        /// memory afterwards, then checks the result by reading back; the whole step holds the
        /// instance lock.
        /// </summary>
        void WriteBANK01Hex(string bank01, string targetTagId, int byteOffset, uint accessPassword, bool _lock = false)
        {
            lock (this)
            {
                reader.Events.AttachTagDataWithReadEvent = false;

                if (Api.Static_DetailedLog)
                {
                    Log.Write(string.Format("WriteBANK01Hex. data = {0}", bank01));
                }

                // The hex text becomes raw bytes; the write length is the byte count, half the
                // number of hex characters.
                byte[] toWriteBytes = HexString.GetBytes(bank01);

                Symbol.RFID3.TagAccess.Sequence.Operation writeOp = new Symbol.RFID3.TagAccess.Sequence.Operation();
                writeOp.AccessOperationCode = Symbol.RFID3.ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
                writeOp.WriteAccessParams.AccessPassword = accessPassword;
                writeOp.WriteAccessParams.MemoryBank = Symbol.RFID3.MEMORY_BANK.MEMORY_BANK_EPC;
                writeOp.WriteAccessParams.ByteOffset = (uint)byteOffset;
                writeOp.WriteAccessParams.WriteData = toWriteBytes;
                writeOp.WriteAccessParams.WriteDataLength = (uint)writeOp.WriteAccessParams.WriteData.Length;

                // The sequence holds only this write, plus the optional lock, which the reader
                // runs after the write.
                reader.Actions.TagAccess.OperationSequence.DeleteAll();
                reader.Actions.TagAccess.OperationSequence.Add(writeOp);

                // Enables lock after write is successful
                if (_lock)
                {
                    Symbol.RFID3.TagAccess.Sequence.Operation lockOp = new Symbol.RFID3.TagAccess.Sequence.Operation();
                    lockOp.AccessOperationCode = Symbol.RFID3.ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK;
                    lockOp.LockAccessParams.AccessPassword = accessPassword;
                    lockOp.LockAccessParams.LockPrivilege[lockOp.LockAccessParams.EPCMemory] = Symbol.RFID3.LOCK_PRIVILEGE.LOCK_PRIVILEGE_WRITE_LOCK;
                    reader.Actions.TagAccess.OperationSequence.Add(lockOp);
                }

                // The lookup handler is detached so write and verify reports are not mistaken for
                // inventory results; the finally block reattaches it.
                reader.Events.ReadNotify -= new Symbol.RFID3.Events.ReadNotifyHandler(this.Events_ReadNotify);

                var writeTimeOut = RFIDSettings.Instance.WriteBankTimeout;
                var checkTimeOut = RFIDSettings.Instance.CheckWriteBankTimeout;
                try
                {
                    try
                    {
                        // Session 1 is used for the write, with state-aware singulation off.
                        SetSingulationControl(1, false);
                        reader.Actions.TagAccess.OperationSequence.PerformSequence();
                        // The sequence keeps running for the configured write time and is then
                        // stopped explicitly.
                        Thread.Sleep(writeTimeOut);
                    }
                    catch (Exception ex)
                    {
                        reader.Actions.TagAccess.OperationSequence.StopSequence();

                        throw new RfidException(string.Format(SR.Read_wait, targetTagId), ex);
                    }

                    reader.Actions.TagAccess.OperationSequence.StopSequence();

                    // Purging clears reports collected during the write, so the verification only
                    // sees fresh reads.
                    reader.Actions.PurgeTags();

                    uint pOpStatus = 0;
                    uint pOperation = 0;
                    reader.Actions.TagAccess.GetLastAccessResult(ref pOperation, ref pOpStatus);

                    // With an offset of 2 the first four hex characters, the first two bytes, are
                    // dropped before comparing, because the check at that offset matches against
                    // reported tag IDs.
                    if (byteOffset == 2)
                    {
                        WaitForWrittenHexDataBank01(bank01.Substring(4), targetTagId, byteOffset, accessPassword, checkTimeOut);
                    }
                    else
                    {
                        WaitForWrittenHexDataBank01(bank01, targetTagId, byteOffset, accessPassword, checkTimeOut);
                    }
                }
                finally
                {
                    reader.Events.ReadNotify += new Symbol.RFID3.Events.ReadNotifyHandler(this.Events_ReadNotify);
                }
            }
        }

        /// <summary>
        /// Confirms a write by reading tags for the check timeout and comparing the expected hex
        /// with what the reader reports, ignoring case; it throws when no report matches.
        /// </summary>
        private void WaitForWrittenHexDataBank01(string hexData, string tagId, int byteOffset, uint accessPassword, int checkWriteTimeout)
        {
            reader.Actions.PreFilters.DeleteAll();

            // At offset 2 an inventory is enough, since the reported tag IDs already show the
            // written bytes.
            if (byteOffset == 2)
            {
                // Инвентори перформ чтобы отчитать номера меток.
                reader.Actions.Inventory.Perform();

                // Тайм аут на ожидание отчета о метках.
                Thread.Sleep(checkWriteTimeout);
                reader.Actions.Inventory.Stop();
            }
            else
            {
                Symbol.RFID3.TagAccess.Sequence.Operation readOp = new Symbol.RFID3.TagAccess.Sequence.Operation();
                readOp.AccessOperationCode = Symbol.RFID3.ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;
                readOp.ReadAccessParams.MemoryBank = Symbol.RFID3.MEMORY_BANK.MEMORY_BANK_EPC;
                readOp.ReadAccessParams.AccessPassword = accessPassword;
                readOp.ReadAccessParams.ByteOffset = (uint)byteOffset;
                // Otherwise the exact written range is read back: hex length divided by 2 gives
                // the byte count, so "0A1B" reads 2 bytes.
                readOp.ReadAccessParams.ByteCount = (uint)hexData.Length / 2;

                reader.Actions.TagAccess.OperationSequence.DeleteAll();
                reader.Actions.TagAccess.OperationSequence.Add(readOp);
                reader.Actions.TagAccess.OperationSequence.PerformSequence();

                Thread.Sleep(checkWriteTimeout);

                reader.Actions.TagAccess.OperationSequence.StopSequence();
            }

            // The lookup sync root is held so collection of tags cannot consume these reports at
            // the same time.
            lock (event_syncRoot)
            {
                var readTags = reader.Actions.GetReadTags(10000);

                if (readTags != null)
                {
                    foreach (var tagData in readTags)
                    {
                        if (tagData.MemoryBank == MEMORY_BANK.MEMORY_BANK_EPC && tagData.OpStatus == ACCESS_OPERATION_STATUS.OPERATION_SUCCESS)
                        {
                            if (string.IsNullOrEmpty(tagData.MemoryBankData))
                            {
                                // An inventory report carries no bank data, so its tag ID is
                                // compared, and a match raises the successful-write event.
                                if (string.Compare(hexData, tagData.TagID, true) == 0)
                                {
                                    OnSuccessfulWrite(new RfidWriteEventArgs(tagId, hexData));
                                    return;
                                }
                            }
                            else
                            {
                                // A read-back report is compared by its bank data; a match returns
                                // without raising the write event.
                                if (string.Compare(hexData, tagData.MemoryBankData, true) == 0)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // Reached when no report matched, including when the reader returned no reports at
            // all.
            throw new RfidException(string.Format(SR.Write_wait, tagId));
        }

        // Запись в первый банк - для "обычных" меток
        private void WriteBANK01(string tagId, RfidTag.EPCUII_BANK bank01, uint accessPassword, bool _lock = false)
        {
            // Under a local library licence only library identities may be written; anything else
            // is refused before touching the tag.
            if (License.CheckLocalLibraryLicense(Id) && !(bank01.EPCUII is MelleVia.ISO.LibraryUii))
            {
                throw new RfidException(SR.WritingWithLibraryLicense);
            }

            // ВАЖНО! В EPC bank мисинг длинна и т.д. записывается по два байта вместе, так что разворот байтов необходим!
            string bank01Str = HexString.GetString(BitStream.RotateBytes(bank01.Encode().Skip(2).ToArray()));

            // The encoded bank minus its first two bytes, with bytes swapped in pairs, is written
            // from byte offset 2 onward.
            WriteBANK01Hex(bank01Str, tagId, 2, accessPassword, _lock);
        }

        /// <summary>
        /// Writes a new identity to the tag selected by its TID, letting the chip model prepare the
        /// tag and check capacity first.
        /// </summary>
        public override void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword, bool _lock)
        {
            if (tid == null) throw new ArgumentNullException("tid");

            // Считаем длину исходя из данных метки.
            if (tid.ChipModel != null)
            {
                tid.ChipModel.InitTagForWriteEPC(tagId, tid, this, accessPassword);
            }

            // Дополняем серийный номер сгенерированным.
            MelleVia.Helpers.ReaderHelper.FillSerialIfEmpty(epcuii as MelleVia.GS1.Epc.Sgtin, tid);

            // Конвертим EPCUII в EPCUII_BANK
            var bank01 = new RfidTag.EPCUII_BANK(epcuii);

            // Проверяем размер помещается ли данных в метку.
            if (tid.ChipModel != null)
            {
                // Data too large for the chip throws here, before any write is sent.
                tid.ChipModel.ThrowIfDataTooBig(bank01);
            }

            WriteBANK01forTID(tagId, tid, bank01, (uint)accessPassword, _lock);
        }

        /// <summary>
        /// Restricts the write to the tag whose TID matches by installing a prefilter, then clears
        /// the filters again afterwards.
        /// </summary>
        void WriteBANK01forTID(string tagId, RfidTag.TID_BANK tid, RfidTag.EPCUII_BANK bank01, uint accessPassword, bool _lock = false)
        {
            lock (this)
            {
                Symbol.RFID3.PreFilters.PreFilter preFilter = new Symbol.RFID3.PreFilters.PreFilter();
                preFilter.MemoryBank = Symbol.RFID3.MEMORY_BANK.MEMORY_BANK_TID;
                preFilter.BitOffset = 0;
                // The pattern is the whole encoded TID with its bytes rotated to the reader's
                // order, starting at bit 0, and its bit count is eight times its byte length.
                preFilter.TagPattern = BitStream.RotateBytes(tid.Encode());
                preFilter.TagPatternBitCount = (uint)preFilter.TagPattern.Length * 8;
                preFilter.StateAwareAction.Action = Symbol.RFID3.STATE_AWARE_ACTION.SELECT;
                preFilter.StateAwareAction.Target = Symbol.RFID3.TARGET.TARGET_B;

                reader.Actions.PreFilters.DeleteAll();
                reader.Actions.PreFilters.Add(preFilter);
                // The prefilter is removed only when the write returns normally; an exception
                // leaves it in place until the next call clears the filters.
                WriteBANK01(tagId, bank01, accessPassword, _lock);
                reader.Actions.PreFilters.DeleteAll();
            }
        }

        /// <summary>
        /// Writes data to whichever tag matches a bank pattern, retrying until the reader reports
        /// success or the timeout expires; a local licence is required.
        /// </summary>
        public override void WriteLowLevel(MelleVia.Etc.TargetTagFilter filter, MelleVia.Etc.TagDataForWriting data, int timeout)
        {
            if (!License.CheckLocalLicense(Id))
            {
                throw new RfidException(string.Format(SR.WritingWithoutLicense, DisplayName, Id));
            }

            var accessFilterA = new AccessFilter();
            accessFilterA.TagPatternA.MemoryBank = BankTypeConvert(filter.BankType);
            accessFilterA.TagPatternA.BitOffset = filter.BitOffset;
            accessFilterA.TagPatternA.TagPattern = StringToByteArray(filter.DataInHex);
            accessFilterA.TagPatternA.TagPatternBitCount = (uint)accessFilterA.TagPatternA.TagPattern.Length * 8;

            // An empty mask becomes all F digits, one per data digit, so every bit of the pattern
            // must match; data "3000" gets mask "FFFF" of 16 bits.
            string mask = filter.MaskInHex;
            if (string.IsNullOrEmpty(mask))
            {
                mask = "";
                for (int i = 0; i < filter.DataInHex.Length; i++)
                {
                    mask += "F";
                }
            }

            accessFilterA.TagPatternA.TagMask = StringToByteArray(mask);
            accessFilterA.TagPatternA.TagMaskBitCount = (uint)accessFilterA.TagPatternA.TagMask.Length * 8;
            // A_AND_NB with no pattern B set applies only pattern A.
            accessFilterA.MatchPattern = MATCH_PATTERN.A_AND_NB;

            accessFilterA.UseRSSIRangeFilter = false;

            // Access stop events must be enabled, since WaitForEndOfWriting relies on them to
            // judge the outcome.
            reader.Events.NotifyAccessStopEvent = true;

            var writeData = new Symbol.RFID3.TagAccess.WriteAccessParams();
            writeData.AccessPassword = data.AccessPassword;
            writeData.MemoryBank = BankTypeConvert(data.BankType);
            // The caller's offset is in 16-bit words and the library wants bytes, so word 2
            // becomes byte 4.
            writeData.ByteOffset = data.WordOffset * 2;
            writeData.WriteData = StringToByteArray(data.DataInHex);
            writeData.WriteDataLength = (uint)writeData.WriteData.Length;

            reader.Events.StatusNotify += new Symbol.RFID3.Events.StatusNotifyHandler(WaitForEndOfWriting);

            _actionDoWriteLowLevel = () =>
                {
                    reader.Actions.TagAccess.WriteEvent(writeData, accessFilterA, new AntennaInfo());
                };

            // The event is reset before the first attempt so a signal left from an earlier write
            // cannot end this wait early.
            _eventWriteLowLevelSuccessful.Reset();

            // The handler is detached from StatusNotify in every case, including timeout.
            try
            {
                _actionDoWriteLowLevel();
                if (!_eventWriteLowLevelSuccessful.WaitOne(timeout))
                {
                    throw new RfidException(string.Format(SR.Write_wait, "[" + filter.BankType.ToString() + " ~ " + filter.DataInHex + "]"));
                }
            }
            finally
            {
                // The handler is removed even on timeout, so later status events do not start new
                // write attempts.
                reader.Events.StatusNotify -= WaitForEndOfWriting;
            }
        }

        /// <summary>
        /// On each access stop it checks the last access result: a positive value signals success,
        /// zero repeats the write.
        /// </summary>
        void WaitForEndOfWriting(object sender, Symbol.RFID3.Events.StatusEventArgs e)
        {
            if (e.StatusEventData.StatusEventType == Symbol.RFID3.Events.STATUS_EVENT_TYPE.ACCESS_STOP_EVENT)
            {
                uint pOpStatus = 0;
                uint pOperation = 0;
                reader.Actions.TagAccess.GetLastAccessResult(ref pOpStatus, ref pOperation);

                if (pOpStatus > 0)
                {
                    _eventWriteLowLevelSuccessful.Set();
                }
                else
                {
                    // Try again.
                    _actionDoWriteLowLevel();
                }
            }
        }

        /// <summary>
        /// Reads the reserved bank of one tag over a 1 second window; a failed status is returned
        /// as a bracketed status text.
        /// </summary>
        public override RfidTag.RESERVED_BANK ReadRESERVED(string tagId, int accessPassword)
        {
            var tagData = ReadBank(tagId, (uint)accessPassword, MEMORY_BANK.MEMORY_BANK_RESERVED, 10);
            if (tagData.OpStatus == ACCESS_OPERATION_STATUS.OPERATION_SUCCESS)
            {
                return RfidTag.RESERVED_BANK.Decode(tagData.MemoryBankData);
            }
            else
            {
                return new RfidTag.RESERVED_BANK("[" + tagData.OpStatus.ToString() + "]");
            }
        }

        /// <summary>
        /// Reads the TID bank of one tag over a 1 second window; a failed status is returned in
        /// brackets, as for the reserved bank.
        /// </summary>
        public override RfidTag.TID_BANK ReadTID(string tagId, int accessPassword)
        {
            var tagData = ReadBank(tagId, (uint)accessPassword, MEMORY_BANK.MEMORY_BANK_TID, 10);
            if (tagData.OpStatus == ACCESS_OPERATION_STATUS.OPERATION_SUCCESS)
            {
                return RfidTag.TID_BANK.Decode(tagData.MemoryBankData);
            }
            else
            {
                return new RfidTag.TID_BANK("[" + tagData.OpStatus.ToString() + "]");
            }
        }

        /// <summary>
        /// Collects the TID banks of all tags seen during readTime milliseconds.
        /// </summary>
        public override RfidTagCollection ReadTIDs(int readTime, int accessPassword)
        {
            return ReadBanks(readTime, (uint)accessPassword, MEMORY_BANK.MEMORY_BANK_TID);
        }

        public override RfidTag.USER_BANK ReadUSER(string tagId, int accessPassword)
        {
            // USER is read with one try, a 100 ms window, unlike the 1 second window used for TID
            // and reserved.
            var tagData = ReadBank(tagId, (uint)accessPassword, MEMORY_BANK.MEMORY_BANK_USER, 1);
            if (tagData.OpStatus == ACCESS_OPERATION_STATUS.OPERATION_SUCCESS)
            {
                return RfidTag.USER_BANK.Decode(tagData.MemoryBankData);
            }
            else
            {
                return RfidTag.USER_BANK.FromError("[" + tagData.OpStatus.ToString() + "]");
            }
        }

        public override RfidTagCollection ReadUSERs(int readTime, int accessPassword)
        {
            return ReadBanks(readTime, (uint)accessPassword, MEMORY_BANK.MEMORY_BANK_USER);
        }

        /// <summary>
        /// Sets the SL flag on every tag in range by running an inventory for cockSpan behind two
        /// state-aware select filters, then clears filters and operations.
        /// </summary>
        public void CockTransponders(TimeSpan cockSpan)
        {
            ClearFiltersAndActions();

            // The two filters test bit 0 of the EPC bank against 0 and against 1, so together they
            // match any tag whatever that bit holds.
            var filterB = new Symbol.RFID3.PreFilters.PreFilter
            {
                FilterAction = FILTER_ACTION.STATE_AWARE,
                StateAwareAction = { Action = STATE_AWARE_ACTION.SELECT, Target = TARGET.TARGET_SL_FLAG },
                BitOffset = 0,
                TagPatternBitCount = 1,
                TagPattern = new byte[1],
                MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC
            };

            var filterA = new Symbol.RFID3.PreFilters.PreFilter
            {
                FilterAction = FILTER_ACTION.STATE_AWARE,
                StateAwareAction = { Action = STATE_AWARE_ACTION.SELECT, Target = TARGET.TARGET_SL_FLAG },
                BitOffset = 0,
                TagPattern = new byte[] { 0xFF },
                MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC,
                TagPatternBitCount = 1
            };
            reader.Actions.PreFilters.Add(filterB);
            reader.Actions.PreFilters.Add(filterA);
            reader.Actions.Inventory.Perform();
            Thread.Sleep(cockSpan);
            reader.Actions.Inventory.Stop();
            ClearFiltersAndActions();
        }

        /// <summary>
        /// Counts tags in the field by reading two EPC bytes for two seconds in the given session
        /// and counting the reports.
        /// </summary>
        public int EnviromentTagCount(int session)
        {
            SetSingulationControl(session);

            // Create a read operation that reads the first 2 bytes of the EPC bank.
            var readOp = new Symbol.RFID3.TagAccess.Sequence.Operation
            {
                AccessOperationCode = Symbol.RFID3.ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ,
                ReadAccessParams =
                {
                    MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC,
                    AccessPassword = 0,
                    ByteCount = 2,
                    ByteOffset = 0
                }
            };

            // Earlier reports are purged first so only tags answering this read are counted.
            reader.Actions.PurgeTags();
            reader.Actions.TagAccess.OperationSequence.DeleteAll();
            reader.Actions.TagAccess.OperationSequence.Add(readOp);
            reader.Actions.TagAccess.OperationSequence.PerformSequence(null, null, null);
            Thread.Sleep(2000);
            reader.Actions.TagAccess.OperationSequence.StopSequence();

            var readTags = reader.Actions.GetReadTags(10000);
            if (readTags != null)
                return readTags.Count();

            // The library returned no reports, which counts as zero tags.
            return 0;
        }

        /// <summary>
        /// Applies the session to every available antenna, sets tag population 100 and transit time
        /// 0, and with performAware limits singulation to tags in state A with SL asserted.
        /// </summary>
        private void SetSingulationControl(int session, bool performAware = false)
        {
            foreach (ushort antId in reader.Config.Antennas.AvailableAntennas)
            {
                Symbol.RFID3.Antennas.AntennaProperties props = reader.Config.Antennas[antId];
                Symbol.RFID3.Antennas.SingulationControl ctrl = props.GetSingulationControl();
                ctrl.Session = (SESSION)session;
                // If we've requested an aware filter, find for only unmarked tags
                if (performAware)
                {
                    ctrl.Action.PerformStateAwareSingulationAction = true;
                    ctrl.Action.InventoryState = INVENTORY_STATE.INVENTORY_STATE_A;
                    ctrl.Action.SLFlag = SL_FLAG.SL_FLAG_ASSERTED;
                }
                else
                {
                    ctrl.Action.PerformStateAwareSingulationAction = false;
                }
                ctrl.TagPopulation = 100;
                ctrl.TagTransitTime = 0;
                props.SetSingulationControl(ctrl);
            }
        }

        private void ClearFiltersAndActions()
        {
            reader.Actions.TagAccess.OperationSequence.DeleteAll();
            reader.Actions.PreFilters.DeleteAll();
        }

        /// <summary>
        /// Maps local bank ids to library banks; an unknown id throws ArgumentOutOfRangeException
        /// carrying a localized message.
        /// </summary>
        private MEMORY_BANK BankTypeConvert(RfidBankId rfidBankId)
        {
            switch (rfidBankId)
            {
                case RfidBankId.Reserved: return MEMORY_BANK.MEMORY_BANK_RESERVED;
                case RfidBankId.Epc: return MEMORY_BANK.MEMORY_BANK_EPC;
                case RfidBankId.Tid: return MEMORY_BANK.MEMORY_BANK_TID;
                case RfidBankId.User: return MEMORY_BANK.MEMORY_BANK_USER;
                default: throw new ArgumentOutOfRangeException(SR.RequiredMemoryBankWasNotSelected);
            }
        }

        /// <summary>
        /// Converts hex text two characters per byte, so "0A1B" gives {0x0A, 0x1B}; odd-length text
        /// throws.
        /// </summary>
        private static byte[] StringToByteArray(string hex)
        {
            if (hex.Length % 2 == 1)
            {
                throw new Exception(SR.HexOddNumberError);
            }

            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => System.Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        #endregion

        #region Unsupported LLRP functions

        /// <summary>
        /// Runs the reads, writes and prefilters of a command as one access sequence, reading the
        /// EPC bank when the command adds no operations.
        /// </summary>
        public void Read(RfidReadCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            // Operations and filters left by earlier calls are cleared first so they cannot run
            // with this command.
            reader.Actions.TagAccess.OperationSequence.DeleteAll();
            reader.Actions.PreFilters.DeleteAll();

            var llCommand = new MelleVia.LLRP.Command(command);

            FillOperationSequenceAndFilters(llCommand);

            if (reader.Actions.TagAccess.OperationSequence.Length == 0)
            {
                // По умолчанию читаем EPC.
                reader.Actions.TagAccess.OperationSequence.Add(GetReadAccessParams(llCommand, new MelleVia.LLRP.AccessRead { BankId = RfidBankId.Epc }));
            }

            // Performs all operations in the sequence.
            reader.Actions.TagAccess.OperationSequence.PerformSequence();
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Adds every read, then every write that has data, then every prefilter with a nonzero bit
        /// length.
        /// </summary>
        private void FillOperationSequenceAndFilters(MelleVia.LLRP.Command command)
        {
            // Добавляем операции в последовательность операций. Фильтров нет, читаем с "текущей метки".
            foreach (var read in command.Reads)
            {
                var accessParams = GetReadAccessParams(command, read);
                reader.Actions.TagAccess.OperationSequence.Add(accessParams);
            }

            // Добавляем с условием.
            foreach (var write in command.Writes)
            {
                if (write.Data != null && write.Data.Length > 0)
                {
                    var accessParams = GetWriteAccessParams(command, write);
                    reader.Actions.TagAccess.OperationSequence.Add(accessParams);
                }
            }

            // Настраиваем фильтры по UII
            foreach (var prefilter in command.Prefilters)
            {
                if (prefilter.LengthInBits > 0)
                {
                    // Only the first filter added uses SELECT_UNSELECT; every later one uses
                    // SELECT_NOTHING.
                    var filter = GetPreFilter(command, prefilter, reader.Actions.PreFilters.Length == 0);
                    reader.Actions.PreFilters.Add(filter);
                }
            }
        }

        /// <summary>
        /// Converts word offsets and lengths to bytes; offset 2 words and length 4 words give byte
        /// offset 4 and count 8.
        /// </summary>
        private Symbol.RFID3.TagAccess.Sequence.Operation GetReadAccessParams(MelleVia.LLRP.Command command, MelleVia.LLRP.AccessRead ap)
        {
            var tagOperation = new Symbol.RFID3.TagAccess.Sequence.Operation
            {
                AccessOperationCode = Symbol.RFID3.ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ,
                ReadAccessParams =
                {
                    MemoryBank = MotorolaRfidReader.Convertion.MemoryBank(ap.BankId),
                    ByteOffset = (uint)(ap.OffsetInWords * 2),
                    ByteCount = (uint)(ap.LengthInWords * 2),
                    AccessPassword = command.AccessPassword
                }
            };

            return tagOperation;
        }

        /// <summary>
        /// Builds a write operation with bytes rotated to reader order and the command's access
        /// password.
        /// </summary>
        private Symbol.RFID3.TagAccess.Sequence.Operation GetWriteAccessParams(MelleVia.LLRP.Command command, MelleVia.LLRP.AccessWrite ap)
        {
            var operation = new Symbol.RFID3.TagAccess.Sequence.Operation();
            operation.AccessOperationCode = Symbol.RFID3.ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
            operation.WriteAccessParams.AccessPassword = command.AccessPassword;
            operation.WriteAccessParams.MemoryBank = MotorolaRfidReader.Convertion.MemoryBank(ap.BankId);

            // Так сдвигаем команду назад на 2 байта. Потому что нельзя писать oбратно 2 первых байта. Там же параметры.
            if (ap.BankId == RfidBankId.Epc
                && ap.OffsetInWords == 0)
            {
                // A write at EPC word 0 skips the first two bytes of the data and starts at byte
                // 2; 14 bytes at word 0 become 12 bytes at byte 2, so the data must hold at least
                // two bytes here.
                operation.WriteAccessParams.ByteOffset = (uint)(ap.OffsetInWords * 2 + 2);
                byte[] data = new byte[ap.Data.Length - 2];
                Array.Copy(ap.Data, 2, data, 0, data.Length);
                operation.WriteAccessParams.WriteData = BitStream.RotateBytes(data);
            }
            else
            {
                operation.WriteAccessParams.ByteOffset = (uint)(ap.OffsetInWords * 2);
                operation.WriteAccessParams.WriteData = BitStream.RotateBytes(ap.Data);
            }

            operation.WriteAccessParams.WriteDataLength = (uint)operation.WriteAccessParams.WriteData.Length;

            return operation;
        }

        /// <summary>
        /// Builds a non-state-aware prefilter with truncation on, the pattern bytes rotated, and
        /// the caller's bit offset and length used as given.
        /// </summary>
        private Symbol.RFID3.PreFilters.PreFilter GetPreFilter(MelleVia.LLRP.Command command, MelleVia.LLRP.PreFilter preFilter, bool first)
        {
            var delta = 0;

            var filter = new Symbol.RFID3.PreFilters.PreFilter()
            {
                MemoryBank = MotorolaRfidReader.Convertion.MemoryBank(preFilter.BankId),
                BitOffset = (uint)(preFilter.OffsetInBits + delta),
                TagPattern = BitStream.RotateBytes(preFilter.Data),
                TagPatternBitCount = (uint)preFilter.LengthInBits,
                FilterAction = FILTER_ACTION.NON_STATE_AWARE,
                TruncateAction = TRUNCATE_ACTION.TRUNCATE_ENABLED,
                StateUnawareAction = { Action = (first) ? STATE_UNAWARE_ACTION.SELECT_UNSELECT : STATE_UNAWARE_ACTION.SELECT_NOTHING }
            };

            return filter;
        }

        /// <summary>
        /// Reads one bank of one tag with no filters, waits tries x 100 ms, and returns the first
        /// report whose tag ID and bank both match.
        /// </summary>
        private TagData ReadBank(string tagId, uint accessPassword, MEMORY_BANK bank, int tries)
        {
            lock (this)
            {
                // Filters and operations from earlier calls are cleared so the read sees every tag
                // in range.
                reader.Actions.PreFilters.DeleteAll();
                reader.Actions.TagAccess.OperationSequence.DeleteAll();

                // Disables attaching tag data with read events parameter
                reader.Events.AttachTagDataWithReadEvent = false;

                // Create a Tag Access.
                Symbol.RFID3.TagAccess.Sequence.Operation tagAccess = new Symbol.RFID3.TagAccess.Sequence.Operation();
                tagAccess.AccessOperationCode = Symbol.RFID3.ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;
                tagAccess.ReadAccessParams.AccessPassword = accessPassword;
                tagAccess.ReadAccessParams.MemoryBank = bank;

                // Add tag Access to the sequence.
                reader.Actions.TagAccess.OperationSequence.Add(tagAccess);

                try
                {
                    // Perform sequence without specifying antenna and filters
                    reader.Actions.TagAccess.OperationSequence.PerformSequence();

                    // Since we are performing this function on an undeterministic
                    // environment, we need to stop the inventory at some point.
                    // 10 x 100 ms should be sufficent to inventory any tag in range
                    // and have the tag report received.
                    Thread.Sleep(100 * tries);
                }
                catch (Exception ex)
                {
                    // The sequence is stopped before the error is wrapped, so a failed start does
                    // not leave it running.
                    reader.Actions.TagAccess.OperationSequence.StopSequence();

                    throw new RfidException(string.Format(SR.Read_wait, tagId), ex);
                }

                try
                {
                    reader.Actions.TagAccess.OperationSequence.StopSequence();

                    var readTags = reader.Actions.GetReadTags(1000);
                    if (readTags != null)
                    {
                        foreach (var readTag in readTags)
                        {
                            // Tag IDs are compared exactly, so case or format differences from the
                            // reader mean no match.
                            if (readTag.TagID == tagId && readTag.MemoryBank == bank)
                            {
                                return readTag;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new RfidException(string.Format(SR.Read_wait, tagId), ex);
                }

                // No matching report within the window, or no reports at all, ends in an
                // exception.
                throw new RfidException(string.Format(SR.Read_wait, tagId));
            }
        }

        /// <summary>
        /// Runs a bank read on all tags for readTime milliseconds, stops it in every case, then
        /// collects the reports with readTime as the repeat interval.
        /// </summary>
        private RfidTagCollection ReadBanks(int readTime, uint accessPassword, MEMORY_BANK bank)
        {
            lock (this)
            {
                reader.Actions.PreFilters.DeleteAll();
                reader.Actions.TagAccess.OperationSequence.DeleteAll();

                // Create a Tag Access.
                var tagAccess = new Symbol.RFID3.TagAccess.Sequence.Operation();
                tagAccess.ReadAccessParams.AccessPassword = accessPassword;
                tagAccess.ReadAccessParams.MemoryBank = bank;

                // Add tag Access to the sequence.
                reader.Actions.TagAccess.OperationSequence.Add(tagAccess);

                try
                {
                    reader.Events.AttachTagDataWithReadEvent = false;
                    reader.Actions.TagAccess.OperationSequence.PerformSequence();
                    Thread.Sleep(readTime);
                }
                catch (Exception ex)
                {
                    throw new RfidException(ex.Message, ex);
                }
                finally
                {
                    reader.Actions.TagAccess.OperationSequence.StopSequence();
                }

                return HardwareLookupCollectTags(readTime);
            }
        }

        public override void EnableAntenna(int antennaId)
        {
            SetAntennaStatus(antennaId, Symbol.RFID3.READPOINT_STATUS.READPOINT_STATUS_ENABLED);
        }

        public override void DisableAntenna(int antennaId)
        {
            SetAntennaStatus(antennaId, Symbol.RFID3.READPOINT_STATUS.READPOINT_STATUS_DISABLED);
        }

        /// <summary>
        /// Changing read point status needs both the LLRP link and a management login; without the
        /// login it throws.
        /// </summary>
        private void SetAntennaStatus(int antennaId, Symbol.RFID3.READPOINT_STATUS status)
        {
            CheckConnection();

            if (!management.IsLoggedIn)
                throw new InvalidOperationException(SR.Cannot_manage_antennas);

            management.ReadPoint.SetReadPointStatus((ushort)antennaId, status);
        }

        /// <summary>
        /// Maps a 1-100 percentage onto the reader's table of power values and sets the highest
        /// table entry not above the target.
        /// </summary>
        public override decimal SetTransmitPower(int antennaId, int powerLevel)
        {
            if (powerLevel < 1 || powerLevel > 100)
                throw new ArgumentOutOfRangeException("powerLevel", powerLevel, String.Format(SR.Power_level_out_of_range, 1, 100));

            var antenna = (ushort)antennaId;

            Symbol.RFID3.Antennas.Config antennaConfig = reader.Config.Antennas[antenna].GetConfig();

            int[] powerValues = reader.ReaderCapabilities.TransmitPowerLevelValues;

            // With no power table nothing is changed and zero is returned; with one value that
            // value is returned unchanged.
            if (powerValues == null)
                return Decimal.Zero;

            if (powerValues.Length == 1)
                return powerValues[0];

            int powerMin = powerValues[0];
            int powerMax = powerValues[powerValues.Length - 1];

            // Linear target between the extremes; with values 1000,1500,2000,2500,3000 and level
            // 50 the target is 50*2000/100+1000 = 2000.
            int powerInDBmApproximated = (powerLevel * (powerMax - powerMin)) / 100 + powerMin;
            int newTransmitPowerIndex = 0;

            if (powerInDBmApproximated > powerMin)
            {
                // Scans for the first value above the target and steps back one; for target 2000
                // the first larger value is at index 3, so index 2 is chosen.
                for (; newTransmitPowerIndex < powerValues.Length; newTransmitPowerIndex++)
                {
                    if (powerValues[newTransmitPowerIndex] > powerInDBmApproximated)
                    {
                        newTransmitPowerIndex--;

                        break;
                    }
                }
            }

            // A target at or above the top value runs the scan past the end; level 100 gives
            // target 3000 and index 5, clamped to 4.
            if(newTransmitPowerIndex==powerValues.Length)
                newTransmitPowerIndex = powerValues.Length - 1;

            antennaConfig.TransmitPowerIndex = (ushort)newTransmitPowerIndex;

            reader.Config.Antennas[antenna].SetConfig(antennaConfig);

            // The chosen value is divided by 100 in integer arithmetic before it is returned;
            // index 2 above gives 20.
            return (decimal)(powerValues[newTransmitPowerIndex] / 100);
        }
        #endregion

        #region Internal overrides

        /// <summary>
        /// Ends any lookup, logs out and disconnects; failures in either step are ignored so the
        /// other still runs.
        /// </summary>
        protected override void DisconnectImpl()
        {
            // Raised for the duration so that reports arriving during teardown are dropped by
            // Events_ReadNotify.
            _fDisconnecting = true;
            try
            {
                LookupTagsEnd();

                try
                {
                    if (management.IsLoggedIn)
                        management.Logout();
                }
                catch
                {
                }
                try
                {
                    if (reader.IsConnected)
                        reader.Disconnect();
                }
                catch
                {
                }
            }
            finally
            {
                _fDisconnecting = false;
            }
        }

        /// <summary>
        /// Before a lookup it purges old reports, trying up to 10 times 500 ms apart, then clears
        /// prefilters and applies the lookup's session.
        /// </summary>
        protected override void HardwarePrepareLookupInternal()
        {
            // Перед выполнением новой задачи на чтение метки надо дождаться чтения опции добавления новых в отчет о метках.
            var tryPurgeCount = 0;
            for (; tryPurgeCount < 10; tryPurgeCount++)
            {
                if (reader.Actions.PurgeTags())
                    break;

                Thread.Sleep(500);
            }

            // The count reaches 10 only when every purge attempt failed.
            if (tryPurgeCount == 10)
                throw new InvalidOperationException("Cannot purge tags!");

            reader.Actions.PreFilters.DeleteAll();

            int nSession = InternalLookupParams.Session;
            SetSingulationControl(nSession);
        }

        /// <summary>
        /// Stops whichever activity is running: a sequence when one is defined, falling back to
        /// stopping inventory, else inventory directly; every error is ignored.
        /// </summary>
        protected override void HardwareStopInventory()
        {
            try
            {
                if (reader.Actions.TagAccess.OperationSequence.Length > 0)
                {
                    try
                    {
                        reader.Actions.TagAccess.OperationSequence.StopSequence();
                    }
                    catch
                    {
                        try
                        {
                            reader.Actions.Inventory.Stop();
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    try
                    {
                        reader.Actions.Inventory.Stop();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts a lookup: tag data rides on read events only in async mode, and extra banks
        /// switch from plain inventory to the bank read sequence.
        /// </summary>
        protected override void HardwareLookupTagsBegin(bool async, uint password)
        {
            reader.Events.AttachTagDataWithReadEvent = async;

            // Если не запрошены доп. банки, то просто делаем Inventory. Иначе делаем последовательную операцию чтения по всем банкам
            if (!InternalLookupParams.ReadReserved && !InternalLookupParams.ReadTid && !InternalLookupParams.ReadUser)
            {
                reader.Actions.Inventory.Perform();
            }
            else
            {
                ConstructSequence(InternalLookupParams.ReadReserved, InternalLookupParams.ReadTid, InternalLookupParams.ReadUser, password);
                reader.Actions.TagAccess.OperationSequence.PerformSequence();
            }
        }

        #endregion

        #region LookupTags

        /// <summary>
        /// Drains the reader's report queue in batches, turns each report group into a tag and
        /// merges repeats by tag ID, returning every distinct tag seen.
        /// </summary>
        protected override RfidTagCollection HardwareLookupCollectTags(int nDueTime)
        {
            lock (event_syncRoot)
            {
                Symbol.RFID3.TagData[] tagsData = null;
                // The tag dictionary and the time table are emptied first, so each call starts
                // from no known tags.
                lock (event_tagsLookupDict)
                    event_tagsLookupDict.Clear();

                _dictTime.Clear();

                do
                {
                    // A lost connection returns an empty collection instead of the tags gathered
                    // so far.
                    if (!reader.IsConnected)
                        return new RfidTagCollection();

                    // A null batch means the queue is empty and ends the loop.
                    tagsData = reader.Actions.GetReadTags(1000);

                    if (tagsData == null)
                        break;

                    int nPosition = 0; // starting position

                    while (nPosition < tagsData.Length)
                    {
                        var tagData = tagsData[nPosition++];

                        // Reports come grouped per tag as EPC then TID, USER and RESERVED for the
                        // requested banks, matching ConstructSequence, so each extra bank consumes
                        // the next report.
                        RfidTag newTag = LookupTags_CreateTag(tagData);

                        if (InternalLookupParams.ReadTid)
                        {
                            tagData = tagsData[nPosition++];
                            LookupTags_PopulateTag(newTag, tagData);
                        }

                        if (InternalLookupParams.ReadUser)
                        {
                            tagData = tagsData[nPosition++];
                            LookupTags_PopulateTag(newTag, tagData);
                        }

                        if (InternalLookupParams.ReadReserved)
                        {
                            tagData = tagsData[nPosition++];
                            LookupTags_PopulateTag(newTag, tagData);
                        }

                        // Tags are keyed by the hash code of their ID, so two IDs with the same
                        // hash are merged as one tag.
                        int idHashCode = newTag.TagId.GetHashCode();
                        RfidTag lookupTag;
                        if (event_tagsLookupDict.TryGetValue(idHashCode, out lookupTag))
                        {
                            DateTime timeLastSeen;
                            if (!_dictTime.TryGetValue(idHashCode, out timeLastSeen))
                            {
                                _dictTime[idHashCode] = lookupTag.FirstTimeSeen;
                                timeLastSeen = lookupTag.FirstTimeSeen;
                            }

                            // A repeat counts only if at least nDueTime ms passed since the last
                            // counted sighting; with 1000 ms, repeats at +500 ms are ignored and
                            // one at +1200 ms updates RSSI and time and adds 1 to the count.
                            if ((newTag.LastTimeSeen - timeLastSeen).TotalMilliseconds >= nDueTime)
                            {
                                _dictTime[idHashCode] = newTag.LastTimeSeen;
                                lookupTag.LastTimeSeen = newTag.LastTimeSeen;
                                lookupTag.PeakRSSI = newTag.PeakRSSI;
                                lookupTag.SeenCount += 1;
                            }

                            if (!AllowRepetitiveReads)
                                continue;
                        }
                        else
                        {
                            // Without a local licence each new tag is replaced by a demo tag
                            // before it is stored.
                            if (!License.CheckLocalLicense(Id, true))
                            {
                                newTag = License.CreateDemoTag(this, newTag);
                            }

                            try
                            {
                                // A failed add raising ApplicationException is ignored, keeping
                                // the tag already stored for that key.
                                event_tagsLookupDict.TryAdd(idHashCode, newTag);
                            }
                            catch (ApplicationException)
                            {
                            }
                        }
                    }
                }
                while (tagsData != null);
                {
                    // Convert ThreadSafeDictionary<int,RfidTag> event_tagsLookupDict to List<RfidTag> listFoundTags
                    var listFoundTags = new RfidTagCollection();
                    // The result holds one tag per key with the merged counts and times.
                    listFoundTags.AddRange(event_tagsLookupDict.Values);

                    // Пересоздаем коллекцию на лету, очистив сбор данных.
                    return listFoundTags;
                }
            }
        }

        #endregion

        #region Internal static helpers

        /// <summary>
        /// Converts local bank ids to library banks, with the same mapping as BankTypeConvert but
        /// throwing ArgumentException for unknown ids.
        /// </summary>
        public static class Convertion
        {
            public static MEMORY_BANK MemoryBank(RfidBankId bankId)
            {
                switch (bankId)
                {
                    case RfidBankId.Epc:
                        return MEMORY_BANK.MEMORY_BANK_EPC;
                    case RfidBankId.Reserved:
                        return MEMORY_BANK.MEMORY_BANK_RESERVED;
                    case RfidBankId.Tid:
                        return MEMORY_BANK.MEMORY_BANK_TID;
                    case RfidBankId.User:
                        return MEMORY_BANK.MEMORY_BANK_USER;
                    default:
                        throw new ArgumentException("bankId");
                }
            }
        }
        #endregion
    }
}
