using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Reflection;
using System.Net;
using System.Threading;
using System.Collections.Generic;

namespace Alnotor
{
    public class Log
    {
        public static bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
        }

        public static string FilePath
        {
            get
            {
                return filePath;
            }
        }

        public static string SecondFilePath
        {
            get { return Log.secondfilePath; }
            set { Log.secondfilePath = value; }
        }

        /// <summary>
        /// A further file that FileLogger copies each entry to, when set.
        /// </summary>
        public static string TransientLogPath { get; set; }

        public static string LastError
        {
            get
            {
                return lastError;
            }
        }

        /// <summary>
        /// Once set (NLogger.SetLogProvider), entries go to the provider instead of the file.
        /// </summary>
        public static ILogProvider Provider { get; set; }

        /// <summary>
        /// The Android context (service) the log runs for, set by 004's plug-in service.
        /// </summary>
        public static object Context { get; set; }

        public static object LockObject
        {
            get { return lockObj; }
        }

        public static LevelLog LevelLog
        {
            get { return Log._levelLog; }
            set { Log._levelLog = value; }
        }

        public static bool Debug
        {
            get { return _levelLog == LevelLog.Debug; }
            // True sets the level to Debug; false restores the default level if Debug was set.
            set { if (value) _levelLog = LevelLog.Debug; else if (_levelLog == LevelLog.Debug) _levelLog = LevelLog.All; }
        }


        public enum LogType
        {
            Error = 0,
            Warning,
            Information,
            Debug,

            /// <summary>
            /// These aliases share the values 0, 1 and 2 with Error, Warning and Information.
            /// </summary>
            [Obsolete]
            Err = 0,
            [Obsolete]
            Warn,
            [Obsolete]
            Info,

            /// <summary>
            /// An error entry meant for the log file only (032's plug-in invoker); every entry of this
            /// log goes to the file, so it shares the value 0 with Error.
            /// </summary>
            File = 0,

            /// <summary>
            /// The upper-case spelling of Error that the Android parts write.
            /// </summary>
            ERROR = 0,

            // The handheld client's names: Fatal for an error, WARN for a warning, Message for a note, Ignore, DEBUG and its
            // timings (Speed, Unit, TraceNG) for what matters only when debugging.
            Fatal = 0,
            WARN = 1,
            Message = 2,
            Ignore = 3,
            DEBUG = 3,
            Speed = 3,
            Unit = 3,
            TraceNG = 3,
            // The client's technical (debugging) detail, as ImageBlock logs a failed image measure
            Technical = 3,
            // the Android client's exchange with the device's services (006's IntentHelper logs each intent it sends)
            Network = 3,
            // an entry whose writer names no kind (025's M3 drivers): Information's value
            Unknown = 2,
            // an error the Android client's external scanner receivers log for the server's eyes (140's IntelliWorker
            // receiver): Error's value
            Server = 0,

            /// <summary>
            /// The kinds the Alnotor.Warehouse model and its connectivity (its connector add-ins, the print service) write: error
            /// ones share Error's value, the diagnostic ones Debug's, the data server's Bad (a misconfigured or refused
            /// job) Warning's, the others Information's.
            /// </summary>
            ErrorInternal = 0,
            Bad = 1,
            Diagnostic = 3,
            ForDiagnostic = 3,
            FullDebug = 3,
            Trace = 3,
            Detail = 3,
            Full = 3,
            Default = 2,
            Help = 2,
            INFO_2 = 2,
            Journal = 2,
            CreateFile = 2,
            Operation = 2,

            /// <summary>
            /// The marking client's (078) notes on its sign-in and token steps: Information's value.
            /// </summary>
            UserNotify = 2,

            /// <summary>
            /// The marking connector's (017) kinds: E and Errors share Error's value, V, Everything, Log and
            /// Performance Debug's.
            /// </summary>
            E = 0,
            Errors = 0,
            V = 3,
            Everything = 3,
            Log = 3,
            Performance = 3,

            /// <summary>
            /// The handheld client's trace of the connection diagnostic's steps and the privacy policy's fallback: Debug's value.
            /// </summary>
            All = 3,

            /// <summary>
            /// The Android drivers' (014) note: Information's value.
            /// </summary>
            Text = 2,

            /// <summary>
            /// The Symbol driver's (081) note for developers: Debug's value.
            /// </summary>
            DeveloperInfo = 3,

            /// <summary>
            /// The Atol Smart Lite and Cubot T100 scanners' (014) note of the engine found: Information's value.
            /// </summary>
            Important = 2,

            /// <summary>
            /// The CheckWay serial scan driver's (014) trace of its port: Debug's value.
            /// </summary>
            VERBOSE = 3,

            /// <summary>
            /// The Nordic ID drivers' (014) and the Datalogic Skorpio 4 plug-in's (162) trace of their services: Debug's value.
            /// </summary>
            Verbose = 3,

            /// <summary>
            /// The failed read 025's Cilico M85 computer logs (an exception caught): Error's value.
            /// </summary>
            Minimal = 0,
            // 014's Android RFID readers' kinds: the reader's course (Information's value) and a refused command (Error's).
            Rfid = 2,
            SERIOUS = 0
        }

        #region Public methods

        public static void Initialize(string filePath)
        {
            lock (lockObj)
            {
                if (filePath == null || filePath.Length == 0)
                {
                    throw new ArgumentNullException("filePath");
                }

                Log.filePath = filePath;
                isInitialized = true;
            }
        }

        /// <summary>
        /// Also sets whether exception entries carry the current core's info (AdvancedInfoLogProvider).
        /// </summary>
        public static void Initialize(string filePath, bool outputCurrentCoreInfo)
        {
            _outputCurrentCoreInfo = outputCurrentCoreInfo;
            Initialize(filePath);
        }

        /// <summary>
        /// Also sets the level by its name (LevelLog) and whether messages are written, and where (the form the storage
        /// connector and the servers call).
        /// </summary>
        public static void Initialize(string filePath, bool outputCurrentCoreInfo, string levelLog, bool writeMessages, string messagesPath = null)
        {
            LevelLog = (LevelLog)Enum.Parse(typeof(LevelLog), levelLog, true);
            WriteMessages = writeMessages;
            MessagesPath = messagesPath;
            Initialize(filePath, outputCurrentCoreInfo);
        }

        public static void WriteStack(string strMessage)
        {
            try
            {
                throw new System.Exception();
            }
            catch (Exception ex)
            {
                string strStack = "\n" + Environment.StackTrace;
                Write(strMessage + strStack);
            }
        }

        /// <summary>
        /// Does nothing until Initialize runs. Text starting with "#Debug" is dropped unless the
        /// level is Debug.
        /// </summary>
        public static void Write(string text)
        {
            if (Provider != null)
            {
                Write(text, null, LogType.Information);
                return;
            }
            if (!isInitialized)
            {
                return;
            }
            if (!Debug && text.StartsWith("#Debug"))
            {
                return;
            }

            string l_text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " " + text;

            
            string lThread = null;

            try
            {
                if (!string.IsNullOrEmpty(Thread.CurrentThread.Name))
                    lThread = AppDomain.CurrentDomain.FriendlyName.ToString() + "; " + Thread.CurrentThread.Name.ToString() + "; ";
                else
                    lThread = AppDomain.CurrentDomain.FriendlyName.ToString() + "; " + Thread.CurrentThread.ManagedThreadId.ToString() + "; ";
            }
            catch
            {
            }

            if (lThread != null)
                l_text = lThread + l_text;
             
            lock (lockObj)
            {
                // Size checks and both writes happen under the same lock, so rotation cannot move
                // a file while another thread is writing to it.
                VerifyAllFileSizes();

                try
                {
                    using (StreamWriter writer = new StreamWriter(filePath, true))
                    {
                        writer.WriteLine(l_text);
                    }
                }
                catch
                {
                }

                if (!string.IsNullOrEmpty(secondfilePath))
                {
                    try
                    {
                        using (StreamWriter writer = new StreamWriter(secondfilePath, true))
                        {
                            writer.WriteLine(l_text);
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }
        public static void LockTimeout(string strText, Exception ex)
        {
            Log.Write(strText, ex);
            Thread thread = System.Threading.Thread.CurrentThread;
            Log.Write("Current thread ID: " + thread.ManagedThreadId);
        }


        /// <summary>
        /// Add tabs for all variable
        /// </summary>
        private static string AddTabs(string strName)
        {
            const int nMin = 16; // Minimal comparative length of string
            string result = strName.ToUpper();

            // Calculate tabs offset
            int nDelta = nMin - strName.Length;
            // Pads names to 16 columns with 8-wide tabs. For example, "Message:" (8 characters)
            // gets one tab, and names of 16 characters or more get none.
            int nTabs = nDelta / 8;
            if ((nDelta % 8) > 0)
            {
                nTabs++;
            }
            // Add tabs
            for (int i = 0; i < nTabs; i++)
            {
                result += "\t";
            }

            return result;
        }

        private static string GetIndent(int nIndent)
        {
            string strIndent = "";
            for (int i = 0; i < nIndent; i++)
            {
                strIndent += "\t";
            }

            return strIndent;
        }

        /// <summary>
        /// Skips AdvancedLogInfoException wrappers and keeps only the first stack line of each
        /// exception in the chain.
        /// </summary>
        private static string GetSummuriseMessage(Exception ex, int nIndent)
        {
            if (ex is AdvancedLogInfoException)
                return GetSummuriseMessage(ex.InnerException, nIndent);

            string strIndent = GetIndent(nIndent);
            string strResult = "";
            if (!string.IsNullOrEmpty(ex.Message))
            {
                strResult += strIndent + ex.Message;
            }
            if (ex.StackTrace != null && ex.StackTrace != "")
            {
                string[] arrLines = ex.StackTrace.Split(new char[] { '\r', '\n' });
                if (arrLines != null && arrLines.Length > 0)
                    strResult += " STACK TOP: " + arrLines[0].TrimStart();
            }

            strResult += "\r\n";

            if (ex.InnerException != null)
            {
                strResult += GetSummuriseMessage(ex.InnerException, nIndent);
            }

            return strResult;
        }

        /// <summary>
        /// Add exception info with current indent
        /// </summary>
        private static string AddIndentedInfo(string strMessage, Exception ex, int nIndent)
        {
            string strIndent = GetIndent(nIndent);

            // Ignored properties
            String[] arrIgnoredProperties = new string[] { "Message", "Type", "Source", "TargetSite", "StackTrace", "InnerException" };
            ArrayList excludeProperitesList = new ArrayList(arrIgnoredProperties);

            // Process known properties. All data retrieved from exceptions may be get using 'Reflactoring'.
            if (!string.IsNullOrEmpty(ex.Message))
            {
                strMessage += strIndent + AddTabs("Message:") + GetSummuriseMessage(ex, nIndent);
            }

            if (_outputCurrentCoreInfo && AdvancedInfoLogProvider.Instance != null && !string.IsNullOrEmpty(AdvancedInfoLogProvider.Instance.CurrentAdditionalInfo))
            {
                strMessage += strIndent + AddTabs("Core info:") + AdvancedInfoLogProvider.Instance.CurrentAdditionalInfo + "\r\n";
            }

            // After this point ex refers to the wrapped exception, so type, stack and properties
            // describe that one.
            if (ex is AdvancedLogInfoException)
            {
                strMessage += strIndent + AddTabs("") + (ex as AdvancedLogInfoException).AdditionalInfo + "\r\n";
                ex = ex.InnerException;
            }

            if (!string.IsNullOrEmpty(ex.GetType().FullName))
            {
                strMessage += strIndent + AddTabs("Type:") + ex.GetType().FullName + "\r\n";
            }

            strMessage += GetStackTrace(ex, nIndent);

            // Process unknown properties. All data retrieved from exceptions may be get using 'Reflactoring'.
            PropertyInfo[] arrPropInfo = ex.GetType().GetProperties();
            foreach (PropertyInfo propInfo in arrPropInfo)
            {
                // Check for ignored properties
                if (excludeProperitesList.Contains(propInfo.Name))
                {
                    continue;
                }

                // Get property value
                string strValue = ConvertToString(propInfo.GetValue(ex, null));
                if (string.IsNullOrEmpty(strValue))
                {
                    continue;
                }

                // Add property to summary
                strMessage += strIndent + AddTabs(propInfo.Name + ":") + strValue + "\r\n";
            }

            strMessage += "\r\n";
            return strMessage;
        }

        private static string ConvertToString(object value)
        {
            if (value == null)
                return "null";

            if (value is HttpWebResponse)
            {
                HttpWebResponse response = value as HttpWebResponse;
                string strResult = string.Format("Server: {0}, StatusCode: {1},Description: {2}", response.Server, response.StatusCode, response.StatusDescription);
                return strResult;
            }

            return value.ToString();
        }

        private static string GetStackTrace(Exception ex, int nIndent)
        {
            string strResult = "";
            string strIndent = GetIndent(nIndent);
            strResult += strIndent + "[STACK TRACE]\r\n";

            // Process stack trace
            if (ex.StackTrace != null)
            {
                string[] arrLines = ex.StackTrace.Split(new char[] { '\r', '\n' });
                foreach (string strLine in arrLines)
                {
                    if (string.IsNullOrEmpty(strLine))
                    {
                        continue;
                    }
                    string strTrimLine = strLine.TrimStart(null);

                    strResult += strIndent + "\t\t" + strTrimLine + "\r\n";
                }
            }

            strResult += strIndent + "[STACK TRACE]\r\n";
            return strResult;
        }

        public static void Write(string additionText, LogType logType)
        {
            Write(additionText, null, logType);
        }

        /// <summary>
        /// A line for logcat (called by the Android parts); it is a Debug entry, which 128's Android
        /// FileLogger, set as Provider, also sends to logcat.
        /// </summary>
        public static void LogCat(string text)
        {
            Write(text, LogType.Debug);
        }

        /// <summary>
        /// A line for logcat under a tag (called by the Android parts), written as an entry of the given kind.
        /// </summary>
        public static void LogCat(string text, string tag, LogType logType = LogType.Debug)
        {
            Write(tag + ": " + text, logType);
        }

        /// <summary>
        /// A line for logcat with no tag, written as an entry of the given kind (025's Newland API).
        /// </summary>
        public static void LogCat(string text, LogType logType)
        {
            Write(text, logType);
        }
        public static void Write(string additionText, Exception exp)
        {
            Write(additionText, exp, Log.LogType.Error);
        }

        /// <summary> 140's form (its older Log's): the error; this log sends nothing to a debugger. </summary>
        public static void Write(string additionText, Exception exp, bool sendToDebugger)
        {
            Write(additionText, exp);
        }

        public static bool WriteNullReference(string additionText, object obj, string objName)
        {
            if (obj == null)
            {
                additionText = string.Format("{0} == null!", objName);
                Write(additionText);
                return true;
            }
            return false;
        }

        public static void Write(string additionText, Exception exp, LogType logType)
        {
            if (additionText.StartsWith("#Debug"))
            {
                logType = LogType.Debug;
            }
            // The filter is applied before any formatting, so ignored entries cost no reflection
            // work.
            if (LevelLogHelper.Ignore(_levelLog, logType))
            {
                return;
            }

            if (Provider != null)
            {
                Provider.Write(additionText, exp, logType);
                return;
            }

            string st = "";
            int nIndent = 0;

            // File header
            switch (logType) {
                case LogType.Error: { st = "ERROR"; break; }
                case LogType.Warning: { st = "WARNING"; break; }
                case LogType.Information: { st = "INFORMATION"; break; }
                case LogType.Debug: { st = "DEBUG"; break; }
            } 
            st += "\r\n"; 
            if (exp != null) {
                st = AdddExceptionMessages(st, exp);
                // Additional text
                if (!string.IsNullOrEmpty(additionText))
                {
                    st = st + "ADDITION TEXT:\t" + additionText + "\r\n";
                }

                // Process major exception
                st = AddIndentedInfo(st, exp, nIndent);

                // Process inner exceptions
                if (exp is AdvancedLogInfoException)
                    exp = exp.InnerException;
                for (Exception inner = exp.InnerException; inner != null; inner = inner.InnerException)
                {
                    nIndent++;
                    st += GetIndent(nIndent) + "--INNER EXCEPTION--\r\n";
                    st = AddIndentedInfo(st, inner, nIndent);
                }
                Write(st);
            } else {
                Write(st + additionText);
            }
        }

        public static void Write(Exception exp)
        {
            Log.Write(string.Empty, exp, LogType.Error);
        }

        public static void Write(Exception exp, LogType logType)
        {
            Log.Write(string.Empty, exp, logType);
        }

        public static void WriteByteArray(string strName, byte[] bArray)
        {
            string strBytes = "";
            foreach (byte b in bArray)
            {
                strBytes += b.ToString("X2") + " ";
            }

            Log.Write(strName + ": " + strBytes);
        }

        #endregion


        #region Private fields

        static bool _outputCurrentCoreInfo = false;

        static bool isInitialized = false;
        static string filePath;
        static string secondfilePath = "";

        static string lastError = "";
        static LevelLog _levelLog = LevelLog.All;
        static object lockObj = new object();

        #endregion


        #region Messages

        private static string messagesPath = string.Empty;
        private static bool writeMessages = false;
        public static string MessagesPath
        {
            get { return Log.messagesPath; }
            set
            {
                if (value == null)
                {
                    Log.messagesPath = string.Empty;
                    return;
                }

                Log.messagesPath = value;
            }
        }
        public static bool WriteMessages
        {
            get { return Log.writeMessages; }
            set { Log.writeMessages = value; }
        }

        /// <summary>
        /// What the hosting server writes about each request (Alnotor.Hosting.HostingLog); null until a host sets it.
        /// </summary>
        public static ILoggerSettings LoggerSettings { get; set; }

        /// <summary>
        /// A service message: to the provider when one is set, else a line in MessagesPath when WriteMessages is on.
        /// </summary>
        public static void ProcessMessage(string message)
        {
            if (Provider != null)
            {
                Provider.ProcessMessage(message, false);
                return;
            }
            if (string.IsNullOrEmpty(messagesPath) || !writeMessages)
                return;
            lock (lockObj)
                File.AppendAllText(messagesPath, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + ";" + message + "\r\n");
        }
        public static string GetUIExceptionMessage(Exception ex)
        {
            return GetUIExceptionMessage(ex, false);
        }
        /// <summary>
        /// Messages are reversed so that the innermost exception comes first. onlyTopLevel
        /// therefore returns the innermost message, not ex's own message.
        /// </summary>
        public static string GetUIExceptionMessage(Exception ex, bool onlyTopLevel)
        {
            List<string> result = new List<string>();
            for (Exception currLevel = ex; currLevel != null; currLevel = currLevel.InnerException)
            {
                result.Add(currLevel.Message);
            }
            result.Reverse();
            if (onlyTopLevel && result.Count > 0)
            {
                return result[0];
            }
            else
            {
                return String.Join(" ", result.ToArray());
            }
        }
        /// <summary>
        /// Adds exception messages for append
        /// </summary>
        private static string AdddExceptionMessages(string additionText, Exception exp)
        {
            if (exp == null)
            {
                return additionText;
            }

            bool isEnd = additionText.EndsWith("\r\n");
            // Adds the chain of messages from innermost to outermost on its own line.
            additionText += (isEnd ? "" : "\r\n") + Log.GetUIExceptionMessage(exp) + (isEnd ? "\r\n" : "");
            return additionText;
        }

        #endregion

        #region Size

        public const int MAX_FILE_SIZE = 512 * 1024;

        private static string GetOldLogFileName(string fileName)
        {
            string strextension = Path.GetExtension(fileName);
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            string directory = Path.GetDirectoryName(fileName);

            return Path.Combine(directory, fileNameWithoutExtension + "_old" + strextension);
        }

        private static void VerifyFileSize(string fileName)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {                    
                    return;
                }

                if (!File.Exists(fileName))
                {
                    return;
                }

                FileInfo fileInfo = new FileInfo(fileName);

                // Once a file is over 512 KB it is moved to name_old.ext, and any previous _old
                // file is overwritten. At most about two files' worth is kept.
                if (fileInfo.Length <= MAX_FILE_SIZE)
                {
                    return;
                }

                string oldLogFileName = GetOldLogFileName(fileName);

                if (File.Exists(oldLogFileName))
                {
                    File.Delete(oldLogFileName);
                }

                File.Move(fileName, oldLogFileName);
            }
            catch
            {
            }
        }

        private static void VerifyAllFileSizes()
        {
            VerifyFileSize(Log.FilePath);
            VerifyFileSize(Log.SecondFilePath);
        }

        public const int SEND_LOG_DATA_SIZE = 256 * 1024;

        /// <summary>
        /// Returns up to 256 KB from the end of the logs, with the older file first. For example, a
        /// 200 KB main file leaves room for the last 56 KB of the _old file.
        /// </summary>
        public static string GetLogDataToSend()
        {
            string oldLogFileName = GetOldLogFileName(Log.FilePath);
            FileInfo mainFileInfo = new FileInfo(Log.FilePath);
            FileInfo oldFileInfo = new FileInfo(oldLogFileName);

            long logSize = SEND_LOG_DATA_SIZE;

            long mainSize = 0;
            if (mainFileInfo.Exists)
            {
                mainSize = Math.Min(logSize, mainFileInfo.Length);
                logSize -= mainSize;
            }

            long oldSize = 0;
            if (logSize > 0 && oldFileInfo.Exists)
            {
                oldSize = Math.Min(logSize, oldFileInfo.Length);
            }

            string strResult = "";
            if (oldSize > 0)
            {
                strResult += GetLastLogFileData(oldLogFileName, oldSize);
            }
            if (mainSize > 0)
            {
                strResult += GetLastLogFileData(Log.FilePath, mainSize);
            }
            return strResult;
        }

        private static string GetLastLogFileData(string fileName, long size)
        {
            if (!File.Exists(fileName))
            {
                return "";
            }

            FileInfo fileInfo = new FileInfo(fileName);
            size = Math.Min(fileInfo.Length, size);

            using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8))
            {
                // The seek is by byte offset, so it can land in the middle of a UTF-8 character or
                // a line.
                reader.BaseStream.Seek(fileInfo.Length-size, SeekOrigin.Begin);
                return reader.ReadToEnd();
            }
        }
        #endregion Size

        /// <summary>
        /// A trace line for logcat (the Android drivers, 014): the calling member, or the text given, under a tag.
        /// </summary>
        public static void LogCatTrace(string tag = "TRACE", string text = null, [System.Runtime.CompilerServices.CallerMemberName] string member = null)
        {
            LogCat(text ?? member, tag);
        }

        /// <summary>
        /// A diagnostic line for logcat under a tag, headed by the member it comes from (the Android drivers, 014).
        /// </summary>
        public static void LogCatDiag(string text, string tag = "DIAG", [System.Runtime.CompilerServices.CallerMemberName] string member = null)
        {
            LogCat(member + ": " + text, tag);
        }
    }
}
