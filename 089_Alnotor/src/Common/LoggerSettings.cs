namespace Alnotor.Common
{
    /// <summary>
    /// Logger settings class.
    /// </summary>
    public class LoggerSettings : ILoggerSettings
    {
        /// <summary>
        /// Debug settings.
        /// </summary>
        public ILoggerDebugSettings DebugSettings { get; set; }
    }
}
