using System.Collections.Generic;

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
        /// <summary>Only requests matching one of these (where any of a kind is given) are written.</summary>
        IList<LoggerFilter> FilterInclude { get; }
        /// <summary>Requests matching one of these are not written.</summary>
        IList<LoggerFilter> FilterExclude { get; }
    }

    /// <summary>A log filter: a regular expression over the calling IP address or the called function.</summary>
    public class LoggerFilter
    {
        public LoggerFilterType FilterType { get; set; }
        public string RegEx { get; set; }
    }
}
