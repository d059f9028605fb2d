/*
 * Formats log records and appends them to log files, and echoes some levels to Android logcat.
 * Write picks a level label and, for an exception, builds a block with AddIndentedInfo for the
 * exception and each inner one, each nested level indented by one more tab. IntWrite then
 * timestamps the text and appends it to the main, second and transient log files. The file appends
 * in IntWrite and every action passed to LockFileAccess run under the same Log.LockObject, so code
 * that touches the log file through LockFileAccess never overlaps a write. ProcessMessage keeps a
 * separate message log with its own lock.
 */
#define COMPACT

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Android.Util;
using Alnotor;

namespace Alnotor
{
    internal class FileLogger : ILogProvider, ILogFileSynchronizationProvider
    {
        // Writes straight to Log.FilePath: there is nothing to set up first.
        public bool IsInitialized => true;

        /// <summary>
        /// Вызывается при выходе из приложения. Предоставляет логгеру возможность завершить все процессы.
        /// </summary>
        public void Shutdown()
        {

        }

        /// <summary>
        /// Runs the action while holding Log.LockObject, the same lock IntWrite holds for each
        /// append, so no log entry is written while the action runs. A null action is rejected
        /// before the lock is taken.
        /// </summary>
        void ILogFileSynchronizationProvider.LockFileAccess(string filePath, Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            lock (Log.LockObject)
            {
                action();
            }
        }

        public void Write(string additionText, Exception ex, Log.LogType logType)
        {
            string format = "";
            int nNestingLevel = 0;

            // Enum values not listed here get the UNKNOWN label rather than failing.
            switch (logType)
            {
                case Log.LogType.Error:
                    format = "ERROR";
                    break;
                case Log.LogType.Warning:
                    format = "WARNING";
                    break;
                case Log.LogType.Information:
                    format = "INFORMATION";
                    break;
                case Log.LogType.Debug:
                    format = "DEBUG";
                    break;
                default:
                    format = "UNKNOWN";
                    break;
            }

            // Only Debug, Warning and the enum's zero value are echoed to logcat, and only the
            // plain additionText, never the exception details; other levels go to the files alone.
            if (logType == Log.LogType.Debug
                || logType == 0
                || logType == Log.LogType.Warning)
            {
                LogCat(additionText, DEFAULT_LOGCAT_TAG, logType);
            }

            // Two spaces separate the label from the body, e.g. "ERROR  " followed by the text.
            format += "  ";

            if (ex != null)
            {
                if (!string.IsNullOrEmpty(additionText))
                {
                    // The addition text gets its own line ahead of the exception details.
                    format += "ADDITION TEXT:" + "\t" + additionText + "\r\n";
                }

                // The outermost exception is described at indent 0 before any unwrapping, so a
                // wrapper still gets its own block. Its Message line already carries the messages
                // of the whole chain through GetSummuriseMessage.
                format = AddIndentedInfo(format, ex, nNestingLevel);

                // After unwrapping, the loop below starts from the wrapped exception's own inner
                // exception. For example, wrapper → A → B logs the wrapper at level 0 and B at
                // level 1.
                if (ex is AdvancedLogInfoException)
                {
                    ex = ex.InnerException;
                }

                Exception inner = ex.InnerException;
                // Each deeper inner exception gets one more tab and a separator line, e.g. A → B →
                // C puts B at one tab and C at two.
                while (inner != null)
                {
                    nNestingLevel++;
                    format += GetIndent(nNestingLevel) + "--INNER EXCEPTION--\r\n";

                    format = AddIndentedInfo(format, inner, nNestingLevel);

                    inner = inner.InnerException;
                }

                IntWrite(format);
            }
            else
            {
                // Without an exception, the label and the text share one line.
                IntWrite(format + additionText);
            }
        }

        /// <summary>
        /// Shorthand that logs at Information priority.
        /// </summary>
        public static void LogCat(string message, string tag)
        {
            LogCat(message, tag, Log.LogType.Information);
        }

        /// <summary>
        /// Maps the log type to the matching logcat priority; any type not listed is sent as Info.
        /// </summary>
        public static void LogCat(string message, string tag, Log.LogType type)
        {
            switch (type)
            {
                case Log.LogType.Information:
                    Android.Util.Log.Info(tag, message);
                    break;
                case Log.LogType.Warning:
                    Android.Util.Log.Warn(tag, message);
                    break;
                case Log.LogType.Error:
                    Android.Util.Log.Error(tag, message);
                    break;
                case Log.LogType.Debug:
                    Android.Util.Log.Debug(tag, message);
                    break;
                default:
                    Android.Util.Log.Info(tag, message);
                    break;
            }
        }

        private static void IntWrite(string text)
        {
            // The timestamp is local time, day/month/year with milliseconds.
            string line = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " " + text + "\r\n";

            try
            {
                if (!string.IsNullOrEmpty(line))
                {
                    // The appended line break and any trailing CR/LF from the text are stripped,
                    // because WriteLine adds its own. Exception blocks end in "\r\n" and would
                    // otherwise leave a blank line after each entry.
                    line = line.TrimEnd(new char[] { '\r', '\n' });
                }
            }
            catch
            {
            }

            // All three appends happen under one lock, so entries keep the same order in each
            // file; each file is opened, appended to and closed for every entry.
            lock (Log.LockObject)
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(Log.FilePath, true))
                    {
                        writer.WriteLine(line);
                    }
                }
                catch (Exception ex)
                {
                    // A failure on the main file is reported to logcat under the "LOG" tag and
                    // does not stop the copies below.
                    Android.Util.Log.Error("LOG", $"{ex.GetType()}: {ex.Message}");
                }

                string logPath = Log.SecondFilePath;
                // The second and transient copies are optional: an empty path skips them, and
                // their write errors are dropped silently.
                if (!string.IsNullOrEmpty(logPath))
                {
                    try
                    {
                        using (StreamWriter writer = new StreamWriter(logPath, true))
                        {
                            writer.WriteLine(line);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                string transientLog = Log.TransientLogPath;
                if (!string.IsNullOrEmpty(transientLog))
                {
                    try
                    {
                        using (StreamWriter writer = new StreamWriter(transientLog, true))
                        {
                            writer.WriteLine(line);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Appends one exception's fields, each prefixed with nIndent tabs and a label padded by
        /// AddTabs, then every other public property found by reflection.
        /// </summary>
        private static string AddIndentedInfo(string strMessage, Exception ex, int nIndent)
        {
            string indent = GetIndent(nIndent);

            // Properties named here are printed by the fixed steps below or, for InnerException,
            // by the caller's loop, so the reflection pass skips them.
            System.Collections.ArrayList fieldList = new System.Collections.ArrayList { "Message", "Type", "Source", "TargetSite", "StackTrace", "InnerException" };

            if (!string.IsNullOrEmpty(ex.Message))
            {
                // The message comes from GetSummuriseMessage, so it also lists the messages and
                // top stack frames of all nested exceptions.
                strMessage += indent + AddTabs("Message:") + GetSummuriseMessage(ex, nIndent);
            }

            if (!string.IsNullOrEmpty(ex.GetType().FullName))
            {
                strMessage += indent + AddTabs("Type:") + ex.GetType().FullName + "\r\n";
            }

            if (!string.IsNullOrEmpty(ex.Source))
            {
                strMessage += indent + AddTabs("Source:") + ex.Source + "\r\n";
            }

            if (ex.TargetSite != null && !string.IsNullOrEmpty(ex.TargetSite.Name))
            {
                strMessage += indent + AddTabs("TargetSite:") + ex.TargetSite.Name + "\r\n";
            }

            if (ex.StackTrace != null && ex.StackTrace != "")
            {
                strMessage += indent + "[STACK TRACE]\r\n";

                // Frames are split on CRLF with empty entries dropped; each frame is re-indented
                // with two extra tabs between two [STACK TRACE] marker lines.
                string[] stackTraceRows = ex.StackTrace.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var row in stackTraceRows)
                {
                    string timmedRow = row.TrimStart(null);
                    strMessage += indent + "\t\t" + timmedRow + "\r\n";
                }

                strMessage += indent + "[STACK TRACE]\r\n";
            }

            // Remaining properties, such as HResult printed as its number, go through
            // Convert.ToString; a property whose value is empty or whose getter throws is skipped.
            foreach (var prop in ex.GetType().GetProperties())
            {
                if (!fieldList.Contains(prop.Name))
                {
                    try
                    {
                        string value = Convert.ToString(prop.GetValue(ex, null));

                        if (string.IsNullOrEmpty(value))
                        {
                            continue;
                        }

                        strMessage += indent + AddTabs(prop.Name + ":") + value + "\r\n";
                    }
                    catch
                    {
                    }
                }
            }

            return strMessage;
        }

        /// <summary>
        /// Builds a string of nIndent tabs; zero or a negative count gives an empty string.
        /// </summary>
        private static string GetIndent(int nIndent)
        {
            string indent = string.Empty;
            for (int i = 0; i < nIndent; i++)
            {
                indent += "\t";
            }

            return indent;
        }

        /// <summary>
        /// Builds a one-line summary: the message and first stack frame of this exception, then the
        /// same for each inner exception, all at the same indent. An AdvancedLogInfoException adds
        /// nothing itself; its inner exception is summarised in its place.
        /// </summary>
        private static string GetSummuriseMessage(Exception ex, int nIndent)
        {
            if (ex is AdvancedLogInfoException)
            {
                return GetSummuriseMessage(ex.InnerException, nIndent);    // It is rather GET summarised message
            }
            string indent = GetIndent(nIndent);

            string Message = string.Empty;

            if (!string.IsNullOrEmpty(ex.Message))
            {
                Message += indent + ex.Message;
            }

            if (ex.StackTrace != null && ex.StackTrace != "")
            {
                string[] stackTraceRows = ex.StackTrace.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (stackTraceRows != null && stackTraceRows.Length > 0)
                {
                    // Only the topmost frame is kept, with its leading whitespace removed.
                    Message += " STACK TOP: " + stackTraceRows[0].TrimStart();
                }
            }

            if (ex.InnerException != null)
            {
                Message += GetSummuriseMessage(ex.InnerException, nIndent);
            }

            return Message;
        }

        /// <summary>
        /// Uppercases the label and pads it with tabs up to column 16, counting a tab as 8 columns.
        /// "Message:" (8 chars) gets one tab, "Type:" (5 chars, 11 columns short) gets two, and
        /// labels of 16 or more characters get none.
        /// </summary>
        private static string AddTabs(string strName)
        {
            string retValue = strName.ToUpper();

            int nAddendum = 8 * 2 - strName.Length;

            int nTtabLength = 8;

            int nAmountTab = nAddendum / nTtabLength;
            if (nAddendum % nTtabLength > 0)
            {
                nAmountTab++;
            }

            for (int i = 0; i < nAmountTab; i++)
            {
                retValue += "\t";
            }

            return retValue;
        }

        /// <summary>
        /// Appends a diagnostic line to Log.MessagesPath only when Log.WriteMessages is on and the
        /// path is set. The line reads "time; domainId; threadId(name); message", optionally
        /// followed by the caller chain. Any failure is swallowed, so the caller is never affected.
        /// </summary>
        public void ProcessMessage(string message, bool stackTrace)
        {
            if (!Log.WriteMessages || string.IsNullOrEmpty(Log.MessagesPath)) return;

            string threadAndDomain = null;
            try
            {
                Thread thread = Thread.CurrentThread;
                threadAndDomain = AppDomain.CurrentDomain.Id.ToString() + "; " + thread.ManagedThreadId.ToString();
                if (!string.IsNullOrEmpty(thread.Name))
                {
                    threadAndDomain += "(" + thread.Name + ")";
                }

                threadAndDomain += "; ";

                if (threadAndDomain != null)
                    message = threadAndDomain + message;

                if (stackTrace)
                {
                    message = message + "; Stack trace: " + GetStackTrace();
                }

                // The message file has its own lock, separate from Log.LockObject, so message
                // writes do not wait on log writes. The path is checked again inside the lock.
                lock (_messagesLockObject)
                {
                    if (!string.IsNullOrEmpty(Log.MessagesPath))
                    {
                        using (StreamWriter writer = new StreamWriter(Log.MessagesPath, true))
                        {
                            string nowTime = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff");
                            writer.WriteLine(nowTime + "; " + message);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lists the call chain as "Type::Method" entries joined by ", ", with the innermost frame
        /// first, e.g. "Worker::Run, Program::Main".
        /// </summary>
        private static string GetStackTrace(StackTrace st = null)
        {
            string retVal = string.Empty;
            try
            {
                StackTrace stackTrace;
                if (st == null)
                {
                    stackTrace = new StackTrace();
                }
                else
                {
                    stackTrace = st;
                }

                StackFrame[] stackFrames = stackTrace.GetFrames();
                foreach (var stackFrame in stackFrames)
                {
                    MethodBase methodBase = stackFrame.GetMethod();

                    // Frames named GetStackTrace or ProcessMessage are dropped, so the chain
                    // starts at ProcessMessage's caller. Any other method with one of these names
                    // is dropped as well.
                    if (methodBase.Name.Equals("GetStackTrace")) continue;
                    if (methodBase.Name.Equals("ProcessMessage")) continue;
                    string s = string.Format(
                        "{0}::{1}", methodBase.ReflectedType != null ? methodBase.ReflectedType.Name : string.Empty, methodBase.Name);
                    retVal += s + ", ";
                }
            }
            catch
            {
            }

            // Removes the trailing ", " left by the loop. An error partway through still returns
            // the frames gathered so far.
            retVal = retVal.TrimEnd(new[] { ' ', ',' });
            return retVal;
        }

        #region Const

        /// <summary>
        /// Tag used when Write echoes an entry to logcat.
        /// </summary>
        static readonly string DEFAULT_LOGCAT_TAG = "AlnotorPlatform";

        #endregion cconst

        #region Private members

        /// <summary>
        /// Guards appends to the message file only.
        /// </summary>
        private static object _messagesLockObject = new object();

        #endregion
    }
}
