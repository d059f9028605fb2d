namespace Alnotor
{
    /// <summary>
    /// Settings of the log, as LoggerSettings keeps them.
    /// </summary>
    public interface ILoggerSettings
    {
        ILoggerDebugSettings DebugSettings { get; }
    }

    /// <summary>
    /// What the server writes to its message log about each request and response.
    /// </summary>
    public interface ILoggerDebugSettings
    {
        bool LogRequestHeader { get; }
        bool LogRequestBody { get; }
        bool LogResponseHeader { get; }
        bool LogResponseBody { get; }
        bool LogResponseBodyStream { get; }
    }
}
