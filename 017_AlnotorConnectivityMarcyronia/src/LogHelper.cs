/*
 * Writes log messages through the shared Alnotor log, putting this assembly's name and "::" in
 * front of each text message. Debug messages are written only while the log's Debug switch is on.
 * Information and error messages are always written.
 */
using System;
using System.Reflection;

using DebugLog = Alnotor.Log;

namespace Alnotor.Connectivity.Marcyronia
{
    internal static class LogHelper
    {
        /// <summary>
        /// The assembly name is read once, when the class is first used, and reused for every
        /// message.
        /// </summary>
        static string assemlyName = Assembly.GetExecutingAssembly().GetName().Name;
        public static void WriteDebug(string message)
        {
            if (DebugLog.Debug)
            {
                var msg = assemlyName + "::" + message;
                DebugLog.Write(msg, DebugLog.LogType.Debug);
            }
        }

        public static void WriteInformation(string message)
        {
            var msg = assemlyName + "::" + message;
            DebugLog.Write(msg, DebugLog.LogType.Information);
        }

        public static void WriteError(string message)
        {
            var msg = assemlyName + "::" + message;
            DebugLog.Write(msg, DebugLog.LogType.Error);
        }

        /// <summary>
        /// The exception is passed on as it is, with no assembly-name prefix.
        /// </summary>
        public static void WriteError(Exception ex)
        {
            DebugLog.Write(ex);
        }

        public static void WriteError(string message, Exception ex)
        {
            string msg = assemlyName + "::" + message;
            DebugLog.Write(msg, ex);
        }
    }
}
