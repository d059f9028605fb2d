using System;

namespace MelleVia.Printing
{
    /// <summary>
    /// Журнал библиотеки печати: пишет в общий журнал MelleVia (MelleVia.Log).
    /// </summary>
    public static class AppLog
    {
        public enum LogType
        {
            Error,
            Warning,
            Information
        }

        public static void Write(string msg)
        {
            Write(msg, null, LogType.Information);
        }

        public static void Write(string text, Exception exception)
        {
            Write(text, exception, LogType.Error);
        }

        public static void Write(Exception exception, LogType logType)
        {
            Write("", exception, logType);
        }

        public static void Write(string text, Exception exception = null, LogType logType = LogType.Information)
        {
            MelleVia.Log.Write(text, exception, (MelleVia.Log.LogType)Enum.Parse(typeof(MelleVia.Log.LogType), logType.ToString()));
        }
    }
}
