namespace MelleVia.Server
{
    /// <summary>
    /// Параметры режима против воровства
    /// </summary>
    public class RfidServerAntiTheftModeParams :  RfidServerReadingModeParams
    {    
        /// <summary>
        /// Имя режима для отображения
        /// </summary>
        public new const string MODE_NAME_EX = "против воровства";

        /// <summary>
        /// Created with defaults (output 1), so a new anti-theft mode has alarm settings without
        /// extra setup.
        /// </summary>
        private RfidServerAlarmParams _alaramParams = new RfidServerAlarmParams();

        /// <summary>
        /// Параметры тревоги
        /// </summary>
        public RfidServerAlarmParams AlaramParams
        {
            get { return _alaramParams; }
            set { _alaramParams = value; }
        }

        /// <summary>
        /// Имя режима для отображения администратору
        /// </summary>
        public override string ModeName
        {
            // MODE_NAME_EX is declared with 'new' and hides the base constant; this override makes
            // ModeName return this class's value.
            get { return MODE_NAME_EX; }
        }

        /// <summary>
        /// Класс задачи для данного режима
        /// </summary>
        public override string ModeTaskClassName
        {
            get { return "RfidServerReaderAntiTheftTask"; }
        }
    }
}
