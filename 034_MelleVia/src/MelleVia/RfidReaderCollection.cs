/*
 * Manages the set of RFID readers and their reachability through four parts: a COM-visible reader
 * list, a persisted list of reader URLs, per-reader status objects and a background monitor that
 * probes readers. RfidReaderListStorage keeps URLs in ReaderList.xml inside the RFIDSettings
 * folder. It loads them on first access and saves after each new add and every remove call.
 * RfidReaderStateMonitor runs a caller-supplied check on a timer thread, and that check calls
 * ProcessPingCheck and ProcessWebCheck. The async callbacks of those calls feed RfidReaderStatus,
 * which stores results in an RfidReaderStatusData. SetPingStatus and SetWebStatus raise its events
 * only when a value actually changes.
 */
namespace MelleVia
{
    using System;
    using System.Collections.Generic;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Alnotor.Core;
    
    [Guid("D9185C03-4FDA-4771-9184-533170843F14")]
    [ProgId("MelleVia.RfidReaderCollection")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable()]
    public class RfidReaderCollection : System.Collections.Generic.List<RfidReader>, IRfidReaderCollection
    {
        #region IRfidReaderCollection

        /// <param name="url"> устройства.</param>
        public RfidReader AddByUrl(string url)
        {
            // The reader comes from RfidReader.GetReader and is appended even if the list already
            // holds it.
            RfidReader reader = RfidReader.GetReader(url);
            Add(reader);
            return reader;
        }

        #endregion
    }
    
    /// <summary>
    /// Plain mutable lookup options. All three bank flags start false, the word counts start at 8
    /// for TID and 32 for user, and due time and session start at 0.
    /// </summary>
    [ComVisible(false)]
    public class RfidLookupParamsInternal
    {
        private bool _fReadTid;
        private bool _fReadUser;
        private bool _fReadReserved;

        private int _fDueTime  = 0;
        private int _session   = 0;
        private uint _userWordsCount = 32;
        private uint _tidWordsCount = 8;

        public bool ReadTid
        {
            get { return _fReadTid; }
            set { _fReadTid = value; }
        }

        public uint TidWordsCount
        {
            get { return _tidWordsCount; }
            set { _tidWordsCount = value; }
        }

        public bool ReadUser
        {
            get { return _fReadUser; }
            set { _fReadUser = value; }
        }

        public uint UserWordsCount
        {
            get { return _userWordsCount; }
            set { _userWordsCount = value; }
        }

        public bool ReadReserved
        {
            get { return _fReadReserved; }
            set { _fReadReserved = value; }
        }
    
        public int DueTime
        {
            get { return _fDueTime; }
            set { _fDueTime = value; }
        }

        public int Session
        {
            get { return _session; }
            set { _session = value; }
        }
    }

    [ComVisible(false)]
    public class RfidReaderListStorage
    {
        #region Singleton
        
        private static RfidReaderListStorage _instance;

        public RfidReaderListStorage()
        {
        }
        
        /// <summary>
        /// Created and loaded from disk on first access. Later calls reuse the same object, so a
        /// reload needs an explicit LoadReaderList.
        /// </summary>
        public static RfidReaderListStorage Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new RfidReaderListStorage();
                    _instance.LoadReaderList();
                    return _instance;
                }
                else
                {
                    return _instance;
                }
            }
        }
        #endregion

        /// <summary>
        /// URL matching ignores case, so "ABC" and "abc" count as one entry. A duplicate returns
        /// without saving.
        /// </summary>
        public void AddReader(string readerUrl)
        {
            if (ContainsReader(readerUrl))
                return;
            
            _readerList.Add(new RfidReaderStorageNode()
            {
                ReaderUrl = readerUrl
            });
            SaveReaderList();
        }

        public bool ContainsReader(string readerUrl)
        {
            return _readerList.FindIndex(r => String.Compare(r.ReaderUrl, readerUrl, true) == 0) >= 0;
        }

        /// <summary>
        /// Removes only the first case-insensitive match, and AddReader keeps URLs unique. It saves
        /// even when nothing matched, rewriting the file with the unchanged list.
        /// </summary>
        public void RemoveReader(string readerUrl)
        {
            int idx = _readerList.FindIndex(r => String.Compare(r.ReaderUrl, readerUrl, true) == 0);
            if (idx >= 0)
            {
                _readerList.RemoveAt(idx);
            }

            SaveReaderList();
        }

        private string ReaderListStorageFileName
        {
            get { return System.IO.Path.Combine(RFIDSettings.GetSettingsPath(), "ReaderList.xml"); }
        }

        public List<RfidReaderStorageNode> ReaderList
        {
            get { return _readerList; }
            set { _readerList = value; }
        } 
         
        /// <summary>
        /// Clears the list first, so a missing file or any load failure leaves it empty. The whole
        /// storage object is deserialized and only its list is kept. That list replaces the field,
        /// so references taken earlier from ReaderList no longer track it.
        /// </summary>
        public void LoadReaderList()
        {
            try
            {
                _readerList.Clear();
                if (!System.IO.File.Exists(this.ReaderListStorageFileName))
                {
                    return;
                }

                var storage = RFIDSettings.Serializer.DeserializeFile(this.ReaderListStorageFileName) as RfidReaderListStorage;
                _readerList = storage._readerList;
            }
            catch (Exception e)
            {
                Log.Write("ReloadReaderList", e);
            }
        }

        /// <summary>
        /// Serializes this whole object, which is why LoadReaderList expects an
        /// RfidReaderListStorage back. Errors are logged, and the in-memory list stays as it is.
        /// </summary>
        public void SaveReaderList()
        {
            try
            {
                RFIDSettings.Serializer.Serialize(this, this.ReaderListStorageFileName);
            }
            catch (Exception e)
            {
                Log.Write("SaveReaderList", e);
            }
        }

        private List<RfidReaderStorageNode> _readerList = new List<RfidReaderStorageNode>();
    }

    [ComVisible(false)]
    public class RfidReaderStorageNode
    {
        public string ReaderUrl
        {
            get { return _readerUrl; }
            set { _readerUrl = value; }
        } 
        
        private string _readerUrl;
    }

    [ComVisible(false)]
    public class RfidReaderStatusData
    {
        public IPStatus PingStatus { get; set; }
        
        public string PingStatusDescription { get; set; }
        
        public bool WebStatus { get; set; }
        
        public string WebStatusDescription { get; set; }    

        /// <summary>
        /// Marks both checks as passed, using the same "OK" descriptions that the success paths of
        /// UpdatePingStatus and UpdateWebStatus write.
        /// </summary>
        public void SetOK()
        {
            this.PingStatus = IPStatus.Success;
            this.PingStatusDescription = "OK";
            this.WebStatus = true;
            this.WebStatusDescription = "OK";
        }
    } 
    
    /// <summary>
    /// Holds the status of one reader and exposes it to COM with its own event interface. Values
    /// live in a replaceable RfidReaderStatusData record.
    /// </summary>
    [Guid("3627960B-DE13-448e-9B12-A84B0BD1E7C5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IRfidReaderStatusEvents))]
    [ComVisible(true)]
    public class RfidReaderStatus : MarshalByRefObject, IRfidReaderStatus
    {
        /// <summary>
        /// SetConnected writes this text into both descriptions and leaves the codes as Unknown and
        /// false.
        /// </summary>
        private const string UndefinedStatusDescription = "Определение";

        private RfidReader _reader = null;
        
        private RfidReaderStatusData _data = new RfidReaderStatusData();

        public RfidReaderStatus(RfidReader reader)
        {
            _reader = reader;
            _data.PingStatus = IPStatus.Unknown;
            _data.PingStatusDescription = "";
            _data.WebStatus = false;
            _data.WebStatusDescription = "";
        }

        /// <summary>
        /// Stores the given object itself, so later changes made through either reference are
        /// shared.
        /// </summary>
        [ComVisible(false)]
        public void SetData(RfidReaderStatusData data)
        {
            _data = data;
        }
        
        [ComVisible(false)]
        public RfidReaderStatusData GetData()
        {
            return _data;
        }
        
        [ComVisible(false)]
        public bool UpdateStatus(RfidReaderStatus status)
        {
            // Reports whether any of the four values differ, then copies all four regardless. No
            // event is raised here.
            bool fchange = _data.PingStatus != status._data.PingStatus || 
                        _data.PingStatusDescription != status._data.PingStatusDescription ||
                        _data.WebStatus != status._data.WebStatus ||
                        _data.WebStatusDescription != status._data.WebStatusDescription;
            _data.PingStatus = status._data.PingStatus;
            _data.PingStatusDescription = status._data.PingStatusDescription;
            _data.WebStatus = status._data.WebStatus;
            _data.WebStatusDescription = status._data.WebStatusDescription;
            return fchange;
        }

        [ComVisible(false)]
        public void SetDisconnected()
        {
            _data.PingStatus = IPStatus.Unknown;
            _data.PingStatusDescription = "";
            _data.WebStatus = false;
            _data.WebStatusDescription = "";
        }

        /// <summary>
        /// Like SetDisconnected, it resets the codes to Unknown and false, but it writes the
        /// placeholder text instead of empty descriptions. Neither method raises StatusChanged.
        /// </summary>
        [ComVisible(false)]
        public void SetConnected()
        {
            _data.PingStatus = IPStatus.Unknown;
            _data.PingStatusDescription = UndefinedStatusDescription;
            _data.WebStatus = false;
            _data.WebStatusDescription = UndefinedStatusDescription;
        }

        [ComVisible(false)]
        public void UpdateWebStatus(System.Net.WebRequest req, IAsyncResult ar)
        {
            try
            {
                // Success means EndGetResponse returned without throwing. The response is closed
                // at once because only reachability matters.
                req.EndGetResponse(ar).Close();
                SetWebStatus(true, "OK");
            }
            catch (System.Net.WebException webExc)
            {
                // A WebException stores its status name, such as Timeout or ConnectFailure, as the
                // description.
                SetWebStatus(false, webExc.Status.ToString(), raiseEvent: true);
            }
            catch (Exception)
            {
                SetWebStatus(false, "Error");
                // Other errors set a generic "Error" and are rethrown to OnWebRequest, which logs
                // them.
                throw;
            }
        }

        [ComVisible(false)]
        public void UpdatePingStatus(PingCompletedEventArgs e)
        {
            IPStatus pingStatus;
            string pingStatusDescription = "";
            // A missing reply is treated as Unknown. For failures the exception message takes
            // priority over the status name: a timeout with no error gives "TimedOut", while a
            // thrown error gives its message.
            if (e.Reply != null)
                pingStatus = e.Reply.Status;
            else
                pingStatus = IPStatus.Unknown;
            if (pingStatus != IPStatus.Success)
            {
                if (e.Error == null)
                {
                    pingStatusDescription = pingStatus.ToString();
                }
                else
                {
                    pingStatusDescription = e.Error.Message;
                }
            }
            else
                pingStatusDescription = "OK";
            SetPingStatus(pingStatus, pingStatusDescription);
        }

        #region IRfidReaderStatus Members

        /// <summary>
        /// Exposed to COM as the integer value of IPStatus.
        /// </summary>
        public int PingStatus
        {
            get { return (int)_data.PingStatus; }
        }

        public string PingStatusDescription
        {
            // Returns an empty string while the linked reader is disconnected, but keeps the
            // stored text. Without a linked reader, the stored text is returned.
            get
            {
                if (_reader == null)
                    return _data.PingStatusDescription;
                if (_reader.IsConnected)
                    return _data.PingStatusDescription;
                else
                    return "";
            }
        }

        public bool WebStatus
        {
            get { return _data.WebStatus; }
        }

        public string WebStatusDescription
        {
            // Follows the same rule as PingStatusDescription.
            get
            {
                if (_reader == null)
                    return _data.WebStatusDescription;
                if (_reader.IsConnected)
                    return _data.WebStatusDescription;
                else
                    return "";
            }
        }
        
        #endregion

        [ComVisible(false)]
        public bool SetPingStatus(IPStatus pingStatus, string pingStatusDescription, bool raiseEvent = true)
        {
            // Updates and notifies only when the code or the description differs, so repeated
            // identical results raise no events. Returns whether anything changed.
            if (_data.PingStatus != pingStatus || _data.PingStatusDescription != pingStatusDescription)
            {
                _data.PingStatus = pingStatus;
                _data.PingStatusDescription = pingStatusDescription;
                if (raiseEvent)
                    RaiseStatusChanged();
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public bool SetWebStatus(bool webStatus, string webStatusDescription, bool raiseEvent = true)
        {
            // Follows the same change-only rule as SetPingStatus, for the web check.
            if (_data.WebStatus != webStatus || _data.WebStatusDescription != webStatusDescription)
            {
                _data.WebStatus = webStatus;
                _data.WebStatusDescription = webStatusDescription;
                if (raiseEvent)
                    RaiseStatusChanged();
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public void RaiseStatusChanged()
        {
            // Notifies in a fixed order. Internal subscribers get the reader object, and COM
            // subscribers get its URL, or an empty string when no reader is linked. Then
            // RfidReader's static notification gets the URL. Handlers run synchronously on the
            // thread that made the change.
            if (StatusChangedInternal != null)
                StatusChangedInternal(_reader);

            if (StatusChanged != null)
            {
                if (_reader == null)
                    StatusChanged("");
                else
                    StatusChanged(_reader.Url);
            }

            if (_reader != null)
            {
                RfidReader.Static_OnReaderStatusChanged(_reader.Url);
            }
        }

        #region Events

        public event RfidReaderStatusChangedInternal StatusChangedInternal;
        public event RfidReaderStatusChanged StatusChanged;
        #endregion
    }
    
    /// <summary>
    /// Runs the supplied check on a background thread, once at start and then every UpdateTimeout
    /// milliseconds until stopped. All timeouts are in milliseconds: 20 s between rounds and 3 s
    /// for each ping or web request by default.
    /// </summary>
    public class RfidReaderStateMonitor : IDisposable
    {
        public RfidReaderStateMonitor(ProcessReadersStatusCheck readerStateCheck)
        {
            _readerStateCheck = readerStateCheck;
            UpdateTimeout = 20000;
            PingRequestTimeout = 3000;
            WebRequestTimeout = 3000;
            // Manual reset keeps the stop signal raised after Stop until Start resets it.
            _stopMonitor = new EventWaitHandle(false, EventResetMode.ManualReset);
            _isStarted = false;
        }

        ~RfidReaderStateMonitor()
        {
            Dispose();
        }

        public bool IsStarted
        {
            get { return _isStarted; }
        }

        public int UpdateTimeout { get; set; }

        public int PingRequestTimeout { get; set; }

        public int WebRequestTimeout { get; set; }


        /// <summary>
        /// Stops and joins the thread before closing the handle the loop waits on. A second call
        /// finds the monitor stopped and the handle null.
        /// </summary>
        public void Dispose()
        {
            Stop();
            if (_stopMonitor != null)
            {
                _stopMonitor.Close();
                _stopMonitor = null;
            }
        }

        /// <summary>
        /// Does nothing when the monitor is already running or no check delegate was given. The
        /// thread is a background thread, so it does not keep the process alive.
        /// </summary>
        public void Start()
        {
            if (_isStarted)
            {
                return;
            }
            if (_readerStateCheck == null)
            {
                return;
            }
            _stopMonitor.Reset();
            _monitorThread = new Thread(new ThreadStart(ThreadCheckProc));
            _monitorThread.IsBackground = true;
            _monitorThread.Start();
            _isStarted = true;
        }

        public void Stop()
        {
            if (!_isStarted)
            {
                return;
            }
            _stopMonitor.Set();
            // Blocks until the current check round returns, because the wait is interrupted only
            // between rounds.
            _monitorThread.Join();
            _monitorThread = null;
            _isStarted = false;
        }

        private void ThreadCheckProc()
        {
            // The do-while runs the check as soon as the thread starts. WaitOne returns true once
            // Stop sets the event, which ends the loop, or false after UpdateTimeout, which runs
            // another round.
            do
            {
                if (_readerStateCheck != null)
                {                    
                    _readerStateCheck(this);
                }
            } while (!_stopMonitor.WaitOne(UpdateTimeout));
        }

        public void ProcessPingCheck(RfidReaderStatus status, string readerUrl)
        {
            try
            {
                var readerUri = RfidReader.ParseUrl(readerUrl);
                // The parsed endpoint's address is wrapped in an http URI only to get a host
                // string for Ping.
                var uri = new Uri("http://" + readerUri.EndPoint.Address.ToString());
                Ping pingSender = new Ping();
                pingSender.PingCompleted += new PingCompletedEventHandler(OnPingCompleted);
                // The Ping travels in the user state, so OnPingCompleted can both update this
                // status and dispose the Ping.
                PingRequestInternalObject pro = new PingRequestInternalObject();
                pro.PingObject = pingSender;
                pro.ReaderStatus = status;
                pingSender.SendAsync(uri.Host, PingRequestTimeout, _sendBytes, pro);
            }
            catch
            {
                // Any failure to parse the URL or start the ping is ignored, and the status keeps
                // its previous value.
                ;
            }
        }

        public void ProcessWebCheck(RfidReaderStatus status, string readerUrl)
        {
            try
            {
                var readerUri = RfidReader.ParseUrl(readerUrl);
                // Requests the root of the reader's address over HTTP. UpdateWebStatus judges the
                // reply once the async callback runs.
                var req = System.Net.WebRequest.Create(new Uri("http://" + readerUri.EndPoint.Address.ToString()));
                req.Timeout = WebRequestTimeout;
                
                WebRequestInternalObject obj = new WebRequestInternalObject();
                obj.ReaderStatus = status;
                obj.Request = req;
                req.BeginGetResponse(new AsyncCallback(this.OnWebRequest), obj);
            }
            catch (Exception ex)
            {
                Log.Write("Web status " + readerUrl + " check error. " + ex.Message, ex);
            }
        }

        private void OnWebRequest(IAsyncResult ar)
        {
            try
            {
                WebRequestInternalObject obj = (WebRequestInternalObject)ar.AsyncState;
                System.Net.WebRequest webRequest = obj.Request;
                obj.ReaderStatus.UpdateWebStatus(webRequest, ar);
            }
            catch (Exception ex)
            {
                Log.Write("Web status check error. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Disposes the Ping both on cancel and after updating, so each SendAsync with a state
        /// object ends in one disposal. Errors from the status update are logged.
        /// </summary>
        private void OnPingCompleted(object sender, PingCompletedEventArgs e)
        {
            PingRequestInternalObject obj = (PingRequestInternalObject)e.UserState;
            if (obj == null)
                return;
            if (e.Cancelled)
            {
                obj.PingObject.Dispose();
                return;
            }
            try
            {
                if (obj.ReaderStatus != null)
                {
                    obj.ReaderStatus.UpdatePingStatus(e);
                }
            }
            catch (Exception ex)
            {
                Log.Write("Ping status error. " + ex.Message, ex);
            }
            obj.PingObject.Dispose();
        }

        private Thread _monitorThread;
        private EventWaitHandle _stopMonitor;
        private bool _isStarted;
        private ProcessReadersStatusCheck _readerStateCheck;
        /// <summary>
        /// A 32-byte payload of zeros shared by every ping.
        /// </summary>
        private byte[] _sendBytes = new byte[32];
    }

    /// <summary>
    /// Carries the request and its target status through BeginGetResponse's state, so OnWebRequest
    /// can finish the request.
    /// </summary>
    internal class WebRequestInternalObject
    {
        public System.Net.WebRequest Request { get; set; }
        public RfidReaderStatus ReaderStatus { get; set; }
    }

    internal class PingRequestInternalObject
    {
        public Ping PingObject { get; set; }
        public RfidReaderStatus ReaderStatus { get; set; }
    }

    /// <summary>
    /// Receives the monitor, so the check can call ProcessPingCheck and ProcessWebCheck on it.
    /// </summary>
    public delegate void ProcessReadersStatusCheck(RfidReaderStateMonitor monitor);
}
