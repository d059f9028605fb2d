namespace MelleVia.Server
{
    /// <summary>
    /// Информация об аппаратной части ридера с возможностью пингования
    /// </summary>
    public class RfidServerHardwareReaderInfo : RfidServerReaderInfo
    {
        /// <summary>
        /// 10000 ms, so the default reader timeout is 10 s.
        /// </summary>
        private int _timeout = 10000;
        private string _localUrl = "";
        /// <summary>
        /// Starts in idle mode, so NoMode is true until a mode is assigned.
        /// </summary>
        private RfidServerBaseModeParams _params = new RfidServerDisabledModeParams();

        /// <summary>
        /// Имя класса ридера
        /// </summary>
        public override string ReaderClassName
        {
            get
            {
                return "MelleVia.Server.Service.RfidServerHardwareReader";
            }
        }

        /// <summary>
        /// is Hardware
        /// </summary>
        public override bool IsHardware
        {
            get { return true; }
        }

        /// <summary>
        /// Описание текущего режима ("занят", "задание X", "сличение RFID с БД" и т.п).
        /// </summary>
        public override string ModeDescription
        {
            get {
                // Checked first because ModeParams may be null. The idle mode shows "отключен"
                // rather than its own name.
                if (NoMode) return "отключен";
                return ModeParams.ModeName;
            }
        }

        /// <summary>
        /// Описание состояния ридера для администратора ("занят"/"свободен")
        /// </summary>
        public override string PingStatusDescription
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// Описание web - состояния ридера для администратора ("занят"/"свободен")
        /// </summary>
        public override string WebStatusDescription
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Адрес прямого доступа к сборке
        /// </summary>
        public string LocalUrl
        {
            get { return _localUrl; }
            set { _localUrl = value; }
        }

        /// <summary>
        /// Отображаемое имя
        /// </summary>
        public override string ReaderDisplayDescription
        {
            // With the default empty LocalUrl this gives the reader name followed by "()".
            get { return ServerReaderName + "(" + LocalUrl + ")"; }
        }

        /// <summary>
        /// Таймаут ридера в миллисекундах
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// режим работы антенны
        /// </summary>
        public RfidServerBaseModeParams ModeParams
        {
            get { return _params; }
            // Null is accepted here; NoMode and ModeDescription treat it the same as idle.
            set { _params = value; }
        }

        /// <summary>
        /// Режим отсутствует (выключено)
        /// </summary>
        public bool NoMode
        {
            // Both null and the idle mode count as no mode.
            get { return ModeParams == null || ModeParams is RfidServerDisabledModeParams; }
        }
    }
}
