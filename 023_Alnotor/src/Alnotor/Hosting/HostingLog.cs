/*
 * Static wrapper that forwards hosting messages to the global Alnotor.Log class and exposes its
 * message switch and debug settings.
 */
using System;

using Cassini;

namespace Alnotor.Hosting
{
    public static class HostingLog
    {
        public static bool IsProcessMessage
        {
            get
            { 
                return global::Alnotor.Log.WriteMessages; 
            }
        }

        /// <summary>
        /// Returns null instead of failing when the logger has no settings object.
        /// </summary>
        public static ILoggerDebugSettings DebugSettings
        {
            get
            {
                if (global::Alnotor.Log.LoggerSettings == null)
                    return null;

                return global::Alnotor.Log.LoggerSettings.DebugSettings;
            }
        }

        public static void Log(String s)
        {
            global::Alnotor.Log.ProcessMessage(s);
        }

        /// <summary>
        /// Goes to Log.ProcessMessage, the same target as Log.
        /// </summary>
        public static void LogCall(string s)
        {
            global::Alnotor.Log.ProcessMessage(s);
        }

        /// <summary>
        /// Calls Log.Initialize with the file mainserver.log before each write. This overload
        /// writes as Diagnostic; the other one passes null as the second argument and uses the
        /// caller's log type.
        /// </summary>
        public static void LogProgramData(string s)
        {
            global::Alnotor.Log.Initialize("mainserver.log", true, "All", false, null);
            global::Alnotor.Log.Write(s, global::Alnotor.Log.LogType.Diagnostic);
        }

        public static void LogProgramData(string s, global::Alnotor.Log.LogType lt)
        {
            global::Alnotor.Log.Initialize("mainserver.log", true, "All", false, null);
            global::Alnotor.Log.Write(s, null, lt);
        }
    }
}
