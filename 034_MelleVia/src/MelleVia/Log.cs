/*
 * Writes timestamped text entries to a log file shared by the whole process. The exception and
 * typed overloads first check Ignore against the static Level, then build a label, the exception
 * details and every inner exception at growing indents. They pass the result to Write(string),
 * which adds the AppDomain, thread and time prefix and appends it under lockObj. Write(string)
 * switches to a new time-stamped file on first use and again once the message count passes
 * MSG_COUNT_MAX. File errors are swallowed, so logging never throws to its caller.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace MelleVia
{
    /// <summary>
    /// Process-wide text log, written under CommonApplicationData\Alnotor\Logs. Every write opens,
    /// appends and closes the file, and all file access is serialised by lockObj.
    /// </summary>
    public static class Log
    {
        private const string FileName = @"JallazaLink";
        private const string FileNameExtension = @".log";
        public enum LevelLog : int {Fatal, Error, ErrorWarning, All, Debug}; 
        /// <summary>
        /// Err, Warn and Info are aliases of the first three values, and File, Screen and
        /// ScreenOnly all equal Error, so they filter and print exactly as Error does.
        /// </summary>
        public enum LogType : int {Error, Warning, Information, Debug, Err=Error, Warn=Warning, Info=Information, File=Error /* 074's: an entry for the log file */, Screen=Error, ScreenOnly=Error /* 140's Android reader base's: an error also shown */}
        /// <summary>
        /// With the default ErrorWarning, Error and Warning entries are written, while Information
        /// and Debug entries are dropped by Ignore.
        /// </summary>
        public static LevelLog Level = LevelLog.ErrorWarning;
        private static object lockObj = new object();
        /// <summary>
        /// Counts the lines appended to the current file. Only Write(string) reads or changes it,
        /// inside lockObj, and it resets to zero whenever a new path is chosen.
        /// </summary>
        private static int _msgCount = 0;
        /// <summary>
        /// Rotation happens only when the count is strictly greater than this, so a file takes
        /// 40001 lines before the next write opens a new one.
        /// </summary>
        private static readonly int MSG_COUNT_MAX = 40000;
        private static string _logpath = null;

        /// <summary>
        /// Formats each byte as two uppercase hex digits followed by a space, e.g. {0x0A, 0xFF}
        /// gives "name: 0A FF ". The call goes straight to Write(string), so Level does not filter
        /// it, and a null array throws from the foreach.
        /// </summary>
        public static void WriteByteArray(string strName, byte[] bArray)
        {
            string strData = "";
            foreach (byte value in bArray)
            {
                strData += value.ToString("X2") + " ";
            }
            Write(strName + ": " + strData);
        }

        public static void Write(Exception exc)
        {
            Write(string.Empty, exc);
        }

        /// <summary>An error at a level (140's Android reader base's call, in no part; written from it).</summary>
        public static void Write(Exception exc, LogType logType)
        {
            Write(string.Empty, exc, logType);
        }

        public static void Write(string additionText, LogType logType)
        {
            Write(additionText, null, logType);
        }

        public static void Write(string additionText, Exception exp)
        {
            Write(additionText, exp, LogType.Error);
        }

        public static void Write(string additionText, Exception exp, LogType logType)
        {
            // Filtering happens here, before any formatting, so entries dropped by the level cost
            // no string building.
            if ( Ignore(Level, logType) )
                return;

            string message = "";
            int countInner = 0;

            // Alias values reach the case of the value they equal, so LogType.File prints "ERROR".
            switch(logType)
            {
                case LogType.Warning:
                    message = "WARNING";
                    break;
                case LogType.Information:
                    message = "INFORMATION";
                    break;
                case LogType.Debug:
                    message = "DEBUG";
                    break;
                case LogType.Error:
                default:
                    message = "ERROR";
                    break;
            }
            message += "\r\n";

            // With an exception, non-empty additionText gets its own labelled line. Without one,
            // the text follows the label line directly.
            if (exp != null)
            {
                if (!string.IsNullOrEmpty(additionText))
                    message += "ADDITION TEXT:\t" + additionText + "\r\n";

                message = AddIndentedInfo(message, exp, countInner);

                // Each nested inner exception is indented one more tab, e.g. an exception wrapping
                // one that wraps another prints at depths 0, 1 and 2.
                Exception inner = exp.InnerException;
                while(inner != null)
                {
                    countInner++;
                    message += GetIndent(countInner) + "--INNER EXCEPTION--\r\n";
                    message = AddIndentedInfo(message, inner, countInner);
                    inner = inner.InnerException; 
                }
                // This calls the single-string overload, which adds the prefix and does the file
                // I/O; it is not a recursive call.
                Write(message);
            }
            else
                Write(message + additionText);
        }

        /// <summary>
        /// Writes the four fixed properties when present, then the stack trace block, then every
        /// other public property found by reflection, skipping the six listed names.
        /// ConvertToString turns a null value into "null", so null properties such as an unset
        /// HelpLink still produce a line. Only values whose text is empty are left out.
        /// </summary>
        private static string AddIndentedInfo(string strMessage, Exception ex, int nIndent)
        {
            string strIndent = GetIndent(nIndent);
            string [] arrProperties = {"Message", "Type", "Source", "TargetSite", "StackTrace", "InnerException"}; 
            ArrayList arrPropertiesTemp = new ArrayList(arrProperties);

            if (!string.IsNullOrEmpty(ex.Message))
                strMessage += strIndent + AddTabs("Message:") + ex.Message + "\r\n";
            if (!string.IsNullOrEmpty(ex.GetType().FullName))
                strMessage += strIndent + AddTabs("Type:") + ex.GetType().FullName + "\r\n";
            if(!string.IsNullOrEmpty(ex.Source))
                strMessage += strIndent + AddTabs("Source:") + ex.Source + "\r\n";
            if (ex.TargetSite != null && !string.IsNullOrEmpty(ex.TargetSite.Name))
                strMessage += strIndent + AddTabs("TargetSite:") + ex.TargetSite.Name + "\r\n";

            strMessage += GetStackTrace(ex, nIndent);
            System.Reflection.PropertyInfo[] arrInfo = ex.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo pi in arrInfo)
            {
                if(arrPropertiesTemp.Contains(pi.Name))
                    continue;
                string strValue = ConvertToString(pi.GetValue(ex, null));
                if (!string.IsNullOrEmpty(strValue))
                    strMessage += strIndent + AddTabs(pi.Name + ":") + strValue + "\r\n";
            }
            strMessage += "\r\n";

            return strMessage;
        }

        /// <summary>
        /// Returns nIndent tab characters; zero or a negative count gives an empty string.
        /// </summary>
        private static string GetIndent(int nIndent)
        {
            string strIndent = "";

            for (int i = 0; i < nIndent; i++)
                strIndent += '\t';

            return strIndent;
        }

        /// <summary>
        /// Upper-cases the label and pads it toward column 16, assuming 8-column tabs. "Message:"
        /// (8 chars) gets 1 tab, "Type:" (5) gets 11/8=1 plus 1 for the remainder, so 2 tabs.
        /// Labels of 16 chars or more get none, since nLength is zero or negative.
        /// </summary>
        private static string AddTabs(string strName)
        {
            string strNewName = strName.ToUpper();
            int nLength = 16 - strName.Length;
            int nTabCount = nLength / 8;
            if (nLength % 8 > 0)
                nTabCount++;
            for (int i = 0; i < nTabCount; i++)
                strNewName += "\t";

            return strNewName;
        }

        /// <summary>
        /// Wraps the frames in a pair of [STACK TRACE] marker lines and indents each frame two tabs
        /// past the current depth. An exception with a null StackTrace yields only the two markers.
        /// Only "\r\n" is treated as a line break.
        /// </summary>
        private static string GetStackTrace(Exception ex, int nIndent)
        {
            string strMessage = "";

            string strIndent = GetIndent(nIndent);
            strMessage += strIndent + "[STACK TRACE]" + "\r\n";

            if (ex.StackTrace != null)
            {
                var strArrStackTraces = ex.StackTrace.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var strStackTrace in strArrStackTraces)
                {
                    string strTrim = strStackTrace.TrimStart(null); // null tells it to trim whitespace
                    strMessage += strIndent + "\t\t" + strTrim + "\r\n";
                }
            }

            strMessage += strIndent + "[STACK TRACE]" + "\r\n";

            return strMessage;
        }

        /// <summary>
        /// HttpWebResponse values are summarised by server, status code and description instead of
        /// by their type name.
        /// </summary>
        private static string ConvertToString(object value)
        {
            if (value == null)
                return "null";

            if(value is HttpWebResponse)
            {
                HttpWebResponse res = value as HttpWebResponse;
                return
                    string.Format(
                        "Server: {0}, StatusCode: {1},Description: {2}",
                        res.Server,
                        res.StatusCode,
                        res.StatusDescription);
            }

            return value.ToString();
        }


        public static void Write(string text)
        {
            // The timestamp is taken before the lock, so under contention lines can appear out of
            // timestamp order.
            string now = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " ";
            string threadinfo = null;
            // If reading the thread details throws, the line is written with just the timestamp
            // prefix. The result looks like "domainId; threadId; [name; ]dd/MM/yyyy HH:mm:ss.fff
            // text".
            try
            {
                threadinfo = AppDomain.CurrentDomain.Id.ToString() + "; " + Thread.CurrentThread.ManagedThreadId.ToString() + "; ";
                if( !string.IsNullOrEmpty(Thread.CurrentThread.Name) )
                    threadinfo += Thread.CurrentThread.Name + "; ";
            }
            catch{ }
            if( threadinfo != null )
                now = threadinfo + now;
            string str = now + text;

            lock (lockObj)
            {
                try
                {
                    string now1 = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                    // A new file name comes from the current second. A rotation within the same
                    // second as the previous file's creation reuses that name and keeps appending
                    // to it.
                    if (string.IsNullOrEmpty(_logpath) || _msgCount > MSG_COUNT_MAX)
                    {
                        // C:\programdata\alnotor\logs\JallazaLink_20121122_110658.log (XP: C:\ALLUSERSPROFILE\Alnotor\Logs\...)
                        string path = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alnotor"), "Logs"), "JallazaLink" + "_" + now1 + ".log");
                        _logpath = path;
                        _msgCount = 0;
                    }
                    // File.AppendText creates the file but not its folder. If the Logs folder is
                    // missing, the exception is caught below and the line is lost, and _msgCount
                    // is not incremented.
                    using (StreamWriter streamWriter = File.AppendText(_logpath))
                    {
                        {
                            streamWriter.WriteLine(str);
                            _msgCount++;
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns true when an entry of this type should be dropped. Fatal and Error keep only
        /// Error, ErrorWarning keeps Error and Warning, All drops only Debug, and Debug or any
        /// other level keeps everything.
        /// </summary>
        public static bool Ignore(LevelLog level, LogType type)
        {
            switch (level)
            {
                case LevelLog.Fatal:
                case LevelLog.Error:
                    return type != Log.LogType.Error;
                case LevelLog.ErrorWarning:
                    return (type != Log.LogType.Error && type != Log.LogType.Warning);
                case LevelLog.All:
                    return (type == LogType.Debug);
                default:
                    return false;
            }
        }
    }
}
