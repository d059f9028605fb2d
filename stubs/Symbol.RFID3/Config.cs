// Stand-in for the Symbol.RFID3 SDK's events, configuration (antennas, GPO ports), prefilters and access filters,
// reader management (login, read points) and enumerations (see RFIDReader.cs): four antennas, four GPO ports.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Symbol.RFID3
{
    public class Events
    {
        public delegate void ReadNotifyHandler(object sender, ReadEventArgs e);
        public delegate void StatusNotifyHandler(object sender, StatusEventArgs e);

        public enum STATUS_EVENT_TYPE { INVENTORY_START_EVENT, INVENTORY_STOP_EVENT, ACCESS_START_EVENT, ACCESS_STOP_EVENT, DISCONNECTION_EVENT }

        public event ReadNotifyHandler ReadNotify;
        public event StatusNotifyHandler StatusNotify;

        public bool AttachTagDataWithReadEvent { get; set; }
        public bool NotifyAccessStopEvent { get; set; }

        internal void RaiseRead(TagData data)
        {
            ReadNotify?.Invoke(this, new ReadEventArgs { ReadEventData = new ReadEventData { TagData = data } });
        }

        internal void RaiseStatus(STATUS_EVENT_TYPE type)
        {
            if (type != STATUS_EVENT_TYPE.ACCESS_STOP_EVENT || NotifyAccessStopEvent)
                StatusNotify?.Invoke(this, new StatusEventArgs { StatusEventData = new StatusEventData { StatusEventType = type } });
        }

        public class ReadEventData
        {
            public TagData TagData { get; internal set; }
        }

        public class ReadEventArgs : EventArgs
        {
            public ReadEventData ReadEventData { get; internal set; }
        }

        public class StatusEventData
        {
            public STATUS_EVENT_TYPE StatusEventType { get; internal set; }
        }

        public class StatusEventArgs : EventArgs
        {
            public StatusEventData StatusEventData { get; internal set; }
        }
    }

    public class Config
    {
        public Antennas Antennas { get; } = new Antennas();
        public GPOs GPO { get; } = new GPOs();
    }

    public class Antennas
    {
        private readonly Dictionary<ushort, AntennaProperties> _antennas =
            Enumerable.Range(1, 4).ToDictionary(i => (ushort)i, i => new AntennaProperties());

        public ushort[] AvailableAntennas { get { return _antennas.Keys.ToArray(); } }

        public AntennaProperties this[ushort antennaId] { get { return _antennas[antennaId]; } }

        public AntennaProperties this[int antennaId] { get { return _antennas[(ushort)antennaId]; } }

        internal bool IsEnabled(ushort antennaId)
        {
            return _antennas.ContainsKey(antennaId) && _antennas[antennaId].Enabled;
        }

        public class AntennaProperties
        {
            private Config _config = new Config { TransmitPowerIndex = 200 };
            private SingulationControl _singulation = new SingulationControl();
            internal bool Enabled = true;

            public PhysicalProperties GetPhysicalProperties()
            {
                return new PhysicalProperties { IsConnected = true, AntennaGain = 600 };
            }

            public Config GetConfig()
            {
                return new Config { TransmitPowerIndex = _config.TransmitPowerIndex };
            }

            public void SetConfig(Config config)
            {
                _config = config;
            }

            public SingulationControl GetSingulationControl()
            {
                return _singulation;
            }

            public void SetSingulationControl(SingulationControl control)
            {
                _singulation = control;
            }
        }

        public class PhysicalProperties
        {
            public bool IsConnected { get; internal set; }
            public int AntennaGain { get; internal set; }
        }

        public class Config
        {
            public ushort TransmitPowerIndex { get; set; }
        }

        public class SingulationControl
        {
            public SESSION Session { get; set; }
            public ushort TagPopulation { get; set; }
            public ushort TagTransitTime { get; set; }
            public StateAwareSingulationAction Action { get; } = new StateAwareSingulationAction();
        }

        public class StateAwareSingulationAction
        {
            public bool PerformStateAwareSingulationAction { get; set; }
            public INVENTORY_STATE InventoryState { get; set; }
            public SL_FLAG SLFlag { get; set; }
        }
    }

    public class GPOs
    {
        public enum GPO_PORT_STATE { GPO_STATE_LOW, GPO_STATE_HIGH, FALSE = GPO_STATE_LOW, TRUE = GPO_STATE_HIGH }

        private readonly Port[] _ports = Enumerable.Range(0, 5).Select(i => new Port()).ToArray();

        public Port this[int index] { get { return _ports[index]; } }

        public int Length { get { return _ports.Length - 1; } }

        public class Port
        {
            public GPO_PORT_STATE PortState { get; set; }
        }
    }

    public class TagPatternBase
    {
        public MEMORY_BANK MemoryBank { get; set; }
        public uint BitOffset { get; set; }
        public byte[] TagPattern { get; set; }
        public uint TagPatternBitCount { get; set; }
        public byte[] TagMask { get; set; }
        public uint TagMaskBitCount { get; set; }
    }

    public class AccessFilter
    {
        public TagPatternBase TagPatternA { get; } = new TagPatternBase();
        public TagPatternBase TagPatternB { get; } = new TagPatternBase();
        public MATCH_PATTERN MatchPattern { get; set; }
        public bool UseRSSIRangeFilter { get; set; }

        internal bool Passes(FieldTag tag)
        {
            TagPatternBase a = TagPatternA;
            return a.TagPattern == null || tag.Matches(a.MemoryBank, a.BitOffset, a.TagPattern, a.TagPatternBitCount);
        }
    }

    public class PreFilters
    {
        private readonly List<PreFilter> _filters = new List<PreFilter>();

        public int Length { get { return _filters.Count; } }

        public void Add(PreFilter filter)
        {
            _filters.Add(filter);
        }

        public void DeleteAll()
        {
            _filters.Clear();
        }

        /// <summary>A tag passes when every selecting filter (one that does not unselect) matches it.</summary>
        internal bool Passes(FieldTag tag)
        {
            return _filters.Where(f => f.FilterAction != FILTER_ACTION.STATE_AWARE)
                .All(f => tag.Matches(f.MemoryBank, f.BitOffset, f.TagPattern, f.TagPatternBitCount));
        }

        public class PreFilter
        {
            public MEMORY_BANK MemoryBank { get; set; }
            public uint BitOffset { get; set; }
            public byte[] TagPattern { get; set; }
            public uint TagPatternBitCount { get; set; }
            public FILTER_ACTION FilterAction { get; set; }
            public TRUNCATE_ACTION TruncateAction { get; set; }
            public StateAwareActionParams StateAwareAction { get; } = new StateAwareActionParams();
            public StateUnawareActionParams StateUnawareAction { get; } = new StateUnawareActionParams();
        }

        public class StateAwareActionParams
        {
            public STATE_AWARE_ACTION Action { get; set; }
            public TARGET Target { get; set; }
        }

        public class StateUnawareActionParams
        {
            public STATE_UNAWARE_ACTION Action { get; set; }
        }
    }

    public class LoginInfo
    {
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public SECURE_MODE SecureMode { get; set; }
        public bool ForceLogin { get; set; }
    }

    /// <summary>The reader's management service; the stand-in's accepts the user "admin" with the password "change".</summary>
    public class ReaderManagement
    {
        public bool IsLoggedIn { get; private set; }
        public DateTime LocalTime { get; set; }
        public LLRPConnectionInfo LLRPConnection { get; } = new LLRPConnectionInfo();
        public ReaderInfo ReaderInfo { get; } = new ReaderInfo { Name = "FX7400", Contact = "" };
        public ReadPoints ReadPoint { get; } = new ReadPoints();

        public void Login(LoginInfo loginInfo, READER_TYPE readerType)
        {
            if (loginInfo.UserName != "admin" || loginInfo.Password != "change")
                throw new OperationFailureException(RFIDResults.RFID_API_INVALID_LOGIN, "Login failed");
            IsLoggedIn = true;
        }

        public void Logout()
        {
            IsLoggedIn = false;
        }

        public class LLRPConnectionInfo
        {
            public LLRPConfig Config { get; } = new LLRPConfig();
        }

        public class LLRPConfig
        {
            public int Port { get; set; } = 5084;
        }

        public class ReadPoints
        {
            private readonly Dictionary<ushort, READPOINT_STATUS> _status = new Dictionary<ushort, READPOINT_STATUS>();

            public READPOINT_STATUS GetReadPointStatus(ushort antennaId)
            {
                READPOINT_STATUS status;
                return _status.TryGetValue(antennaId, out status) ? status : READPOINT_STATUS.READPOINT_STATUS_ENABLED;
            }

            public void SetReadPointStatus(ushort antennaId, READPOINT_STATUS status)
            {
                _status[antennaId] = status;
            }
        }
    }

    public class ReaderInfo
    {
        public string Name { get; set; }
        public string Contact { get; set; }
    }

    public enum MEMORY_BANK { MEMORY_BANK_RESERVED = 0, MEMORY_BANK_EPC = 1, MEMORY_BANK_TID = 2, MEMORY_BANK_USER = 3 }
    public enum ACCESS_OPERATION_CODE { ACCESS_OPERATION_READ, ACCESS_OPERATION_WRITE, ACCESS_OPERATION_LOCK, ACCESS_OPERATION_KILL, ACCESS_OPERATION_NONE }
    public enum ACCESS_OPERATION_STATUS { OPERATION_SUCCESS, NO_RESPONSE_FROM_TAG, MEMORY_OVERRUN, MEMORY_LOCKED }
    public enum LOCK_PRIVILEGE { LOCK_PRIVILEGE_NONE, LOCK_PRIVILEGE_READ_WRITE, LOCK_PRIVILEGE_WRITE_LOCK, LOCK_PRIVILEGE_PERMA_LOCK, LOCK_PRIVILEGE_PERMA_UNLOCK, LOCK_PRIVILEGE_UNLOCK }
    public enum STATE_AWARE_ACTION { SELECT, DESELECT, INV_A, INV_B }
    public enum STATE_UNAWARE_ACTION { SELECT_UNSELECT, SELECT, UNSELECT, SELECT_NOTHING, UNSELECT_SELECT, NOTHING_UNSELECT }
    public enum TARGET { TARGET_SL_FLAG, TARGET_INVENTORIED_STATE_S0, TARGET_B }
    public enum FILTER_ACTION { DEFAULT, STATE_AWARE, NON_STATE_AWARE }
    public enum TRUNCATE_ACTION { TRUNCATE_DISABLED, TRUNCATE_ENABLED }
    public enum MATCH_PATTERN { A, NOTA, A_AND_B, A_AND_NB }
    public enum READPOINT_STATUS { READPOINT_STATUS_ENABLED, READPOINT_STATUS_DISABLED }
    public enum READER_TYPE { FX, XR, MC }
    public enum SECURE_MODE { NONE, NONE_HTTPS }
    public enum SESSION { SESSION_S0, SESSION_S1, SESSION_S2, SESSION_S3 }
    public enum INVENTORY_STATE { INVENTORY_STATE_A, INVENTORY_STATE_B }
    public enum SL_FLAG { SL_FLAG_ASSERTED, SL_FLAG_DEASSERTED }
    public enum RFIDResults { RFID_API_SUCCESS, RFID_CONNECTING_TO_READER_FAILED, RFID_CONNECTING_TO_READER_DUPLICATE, REGION_NOT_CONFIGURED, RFID_API_INVALID_LOGIN }
}
