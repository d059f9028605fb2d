namespace MelleVia.Server
{
    /// <summary>
    /// Параметры звуковой сирены для режима сигнализации (против воровства)
    /// </summary>
    public class RfidServerAlarmParams
    {
        /// <summary>
        /// Номер GPIO - порта зуммера (в текущей вресии. для всех устройств поддерживается 1-й порт)
        /// </summary>
        public int GpoNumber
        {
            get { return _gpoNumber; }
            set { _gpoNumber = value; }
        }
        /// <summary>
        /// Defaults to port 1, the one port that all devices support.
        /// </summary>
        private int _gpoNumber = 1;
    }
}
