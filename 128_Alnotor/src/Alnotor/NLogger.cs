/*
 * Implements the log provider on NLog by growing one LoggingConfiguration: each file path gets a
 * FileTarget archived daily and by size, behind a blocking async queue. SetLogProvider runs the
 * setup on a background task and installs the provider in Log.Provider only if the main logger
 * came up; Write waits for that task until setup has succeeded. Init must run first, as the other
 * setup methods do nothing while the configuration is null. File targets are also recorded by full
 * path, so LockFileAccess can hold the lock of each target writing one file while a caller's
 * action runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLog.Targets.Wrappers;
using NLog.Layouts;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Alnotor.Warehouse;

namespace Alnotor
{
    public class NLogger : ILogProvider, ILogFileSynchronizationProvider
    {
        public bool NotInitialized => _logger == null;

        private const string TARGET_FILE_BASE = "logFile_";
        private const string TARGET_MESSAGES = "logMessagesFile";

        /// <summary>
        /// Message-file layout: adds a flat stack trace of at most 10 frames only when the event's
        /// stackTrace property renders as true, which ProcessMessage sets.
        /// </summary>
        private const string LAYOUT_MESSAGES = @"[${longdate}]|${appdomain:format=short}|${threadid}|${message}${when:when='${event-properties:item=stackTrace}'=='true':inner=${newline}[Stacktrace]${stacktrace:format=Flat:topFrames=10}}";

        /// <summary>
        /// Main file layout: exception entries are framed by separator lines and get the call site,
        /// up to 10 inner exception messages, the current stack, the exception's stack trace and
        /// its Data.
        /// </summary>
        private const string LAYOUT_BASE_2 =
            @"${onexception:${newline}//-------------------------------${newline}}${longdate}|${pad:padding=5:inner=${level:uppercase=true}}|${threadid}|${callsite:includeNamespace=false}| ${message}${onexception:EXCEPTION OCCURRED:${newline}[SOURCE] ${callsite:className=true:methodName=false}" +
            "${newline}[EXCEPTION MESSAGE] ${newline}${exception:format=type,message:maxInnerExceptionLevel=10:innerExceptionSeparator=\r\n   :innerFormat=shortType,message}" +
            "${newline}[STACKTRACE]${newline}${stacktrace}" +
            "${newline}${exception:format=stacktrace}" +
            "${newline}[DATA] ${exception:format=data}${newline}//-------------------------------${newline}}";

        private const string LAYOUT_CONSOLE = @"${longdate}|${level:uppercase=true}|${callsite:includeNamespace=false}|${message}${onexception:EXCEPTION OCCURRED:${exception:format=tostring}}";
        /// <summary>
        /// Async wrappers keyed by target name; Dictionary.Add throws if a name repeats within one
        /// instance.
        /// </summary>
        private Dictionary<string, Target> _targets = new Dictionary<string, Target>();
        private readonly object _fileTargetsLock = new object();
        /// <summary>
        /// Every LockableFileTarget grouped by full file path with ordinal comparison, so targets
        /// sharing a file are locked together; always accessed under _fileTargetsLock.
        /// </summary>
        private readonly Dictionary<string, List<LockableFileTarget>> _fileTargets = new Dictionary<string, List<LockableFileTarget>>(StringComparer.Ordinal);

        private Logger _logger;
        private Logger _loggerMessage;
        private int loggerCount = 0;
        private LoggingConfiguration _config;

        /// <summary>
        /// Shared by the background setup and Write: the task still to wait for, and a flag set
        /// once setup finished without an exception.
        /// </summary>
        private static Task loadTask;
        private static bool firststart;

        private Logger Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = LogManager.GetCurrentClassLogger();
                }
                return _logger;
            }
        }

        private Logger LoggerMessage
        {
            get
            {
                if (_loggerMessage == null)
                {
                    // This logger's name matches the rule InitMessages adds, so its events reach
                    // the message file and, that rule being Final, none of the file rules after
                    // it.
                    _loggerMessage = LogManager.GetLogger(TARGET_MESSAGES);
                }
                return _loggerMessage;
            }
        }
        //---------------------------------------------
        // ILogProvider: IsInitialized 
        //---------------------------------------------
        public bool IsInitialized => !NotInitialized;

        //---------------------------------------------
        // Initializing Log from different threads
        //---------------------------------------------

        public static void SetLogProvider(string path, string secondPath = null, string messagesPath = null, string transientPath = null, bool isDebug = false)
        {
            // Returns at once; setup runs on the thread pool, and the task is published with
            // Volatile.Write so Write on another thread sees it.
            Volatile.Write(ref loadTask, Task.Run(() =>
            {
                try
                {
                    var logProvider = new NLogger();
                    // Order matters: Init creates _config, and the calls after it return without
                    // effect when it is null; null or empty paths are skipped too.
                    logProvider.Init(path);
                    logProvider.InitMessages(messagesPath);
                    logProvider.AddFileTarget(secondPath);
                    logProvider.AddFileTarget(transientPath);
                    if (isDebug)
                    {
                        logProvider.InitDebug();
                    }

                    // If Init failed, this provider is dropped and Log.Provider keeps whatever it
                    // held before.
                    if (logProvider.IsInitialized)
                    {
                        Log.Provider = logProvider;
                    }

                    // Reached only when nothing above threw; otherwise Write waits on the finished
                    // task once and then clears it.
                    Volatile.Write(ref firststart, true);
                }
                catch
                {
                    // Ignore background log initialization failures.
                }
            }));
        }

        //---------------------------------------------
        // ILogProvider: init
        //---------------------------------------------
        public void Init(string filePath, int fileSizeByteMax = 5000000)
        {
            // Starts a fresh configuration holding only the main file, then binds the class
            // logger; an empty path adds no file but still binds it. Any failure is reported
            // through Log.Write and resets all state, leaving IsInitialized false.
            try
            {
                _config = new LoggingConfiguration();
                AddFileTarget(filePath, fileSizeByteMax);
                _logger = LogManager.GetCurrentClassLogger();
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Error creating a log file!"), ex);
                LogManager.Configuration = null;
                _config = null;
                _logger = null;
                _targets.Clear();
                lock (_fileTargetsLock)
                {
                    _fileTargets.Clear();
                }
            }
        }

        /// <summary>
        /// Puts a console rule for all loggers at Trace and above at the front of the list, ahead
        /// of the Final message rule, so debug output includes message-log events.
        /// </summary>
        private void InitDebug()
        {
            if (_config == null)
            {
                return;
            }

            try
            {
                var consoleTarget = new ConsoleTarget("targetConsole");
                consoleTarget.DetectConsoleAvailable = true;
                consoleTarget.Layout = LAYOUT_CONSOLE;

                var consoleRule = new LoggingRule("*", NLog.LogLevel.Trace, consoleTarget);
                _config.AddTarget(consoleTarget);
                _config.LoggingRules.Insert(0, consoleRule);

                LogManager.Configuration = _config;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Error creating a log file!"), ex);
                LogManager.Configuration = null;
                _config = null;
                _logger = null;
                _targets.Clear();

                lock (_fileTargetsLock)
                {
                    _fileTargets.Clear();
                }
            }
        }

        /// <summary>
        /// Adds the message-log file; an empty path or missing configuration skips it, and a
        /// failure is logged without undoing the main setup.
        /// </summary>
        private void InitMessages(string filePath, int fileSizeByteMax = 5000000)
        {
            if (string.IsNullOrEmpty(filePath) || _config == null)
            {
                return;
            }

            try
            {
                var fileTarget = CreateMessageFileTarget(TARGET_MESSAGES, filePath, fileSizeByteMax, LAYOUT_MESSAGES);
                // Holds up to 5000 queued events; when full, the logging thread blocks instead of
                // dropping events.
                var asyncTarget = new AsyncTargetWrapper(fileTarget, 5000, AsyncTargetWrapperOverflowAction.Block);
                asyncTarget.Name = fileTarget.Name;
                // Matches logger names starting with logMessagesFile; inserted at index 0 and
                // Final, it claims those events before the catch-all file rules see them.
                var rule = new LoggingRule(TARGET_MESSAGES + "*", NLog.LogLevel.Trace, asyncTarget);
                rule.Final = true;
                _config.AddTarget(asyncTarget);
                _config.LoggingRules.Insert(0, rule);
                _targets.Add(fileTarget.Name, asyncTarget);

                LogManager.Configuration = _config;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Error creating a message log file!"), ex);
            }
        }


        /// <summary>
        /// Adds one more file with a catch-all Trace rule appended at the end, so ordinary events
        /// go to each such file. Returns the inner FileTarget, or null before Init or for an empty
        /// path.
        /// </summary>
        public FileTarget AddFileTarget(string filePath, int fileSizeByteMax = 5000000, string layout = LAYOUT_BASE_2)
        {
            if (_config == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            var targetName = TARGET_FILE_BASE + (loggerCount++).ToString();
            var fileTarget = CreateFileTarget(targetName, filePath, fileSizeByteMax, layout);
            var asyncTarget = new AsyncTargetWrapper(fileTarget, 5000, AsyncTargetWrapperOverflowAction.Block);
            asyncTarget.Name = fileTarget.Name;
            var rule = new LoggingRule("*", NLog.LogLevel.Trace, asyncTarget);
            _config.AddTarget(asyncTarget);
            _config.LoggingRules.Add(rule);
            _targets.Add(fileTarget.Name, asyncTarget);
            LogManager.Configuration = _config;

            return fileTarget;
        }

        private FileTarget CreateFileTarget(string name, string path, int fileSizeByteMax = 5000000, string layout = LAYOUT_BASE_2)
        {
            var fileTarget = new LockableFileTarget(name);
            ConfigureFileTarget(fileTarget, path, fileSizeByteMax, layout);
            RegisterFileTarget(path, fileTarget);
            return fileTarget;
        }

        private FileTarget CreateMessageFileTarget(string name, string path, int fileSizeByteMax, string layout)
        {
            var fileTarget = new LockableFileTarget(name);
            ConfigureFileTarget(fileTarget, path, fileSizeByteMax, layout);
            RegisterFileTarget(path, fileTarget);
            return fileTarget;
        }

        private static void ConfigureFileTarget(FileTarget fileTarget, string path, int fileSizeByteMax, string layout)
        {
            fileTarget.FileName = path;
            fileTarget.ArchiveFileName = CreateArchivePathTemplate(path);
            // With the daily period, the file also rolls over once it passes fileSizeByteMax,
            // 5,000,000 bytes by default; archive names combine the date with a sequence number.
            fileTarget.ArchiveEvery = FileArchivePeriod.Day;
            fileTarget.ArchiveAboveSize = fileSizeByteMax;
            fileTarget.ArchiveNumbering = ArchiveNumberingMode.DateAndSequence;
            fileTarget.ConcurrentWrites = true;
            fileTarget.Layout = layout;
            fileTarget.Encoding = Encoding.UTF8;
        }

        private void RegisterFileTarget(string path, LockableFileTarget fileTarget)
        {
            lock (_fileTargetsLock)
            {
                var fileKey = GetFileKey(path);
                List<LockableFileTarget> targets;
                if (!_fileTargets.TryGetValue(fileKey, out targets))
                {
                    targets = new List<LockableFileTarget>();
                    _fileTargets.Add(fileKey, targets);
                }

                targets.Add(fileTarget);
            }
        }

        //---------------------------------------------
        // ILogFileSynchronizationProvider: LockFileAccess
        //---------------------------------------------
        void ILogFileSynchronizationProvider.LockFileAccess(string filePath, Action action)
        {
            // Always takes Log.LockObject, then _fileTargetsLock, then each target's lock, in that
            // order. When the path is empty or has no registered targets, the action runs under
            // just the first two locks.
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            lock (Log.LockObject)
            {
                lock (_fileTargetsLock)
                {
                    List<LockableFileTarget> targets;
                    if (string.IsNullOrEmpty(filePath) || !_fileTargets.TryGetValue(GetFileKey(filePath), out targets) || targets.Count == 0)
                    {
                        action();
                        return;
                    }

                    // Copies the list so the recursion walks a fixed snapshot: with targets A and
                    // B on one file, A's lock is taken, then B's inside it, then the action runs
                    // inside both.
                    LockFileTargets(targets.ToArray(), 0, action);
                }
            }
        }

        /// <summary>
        /// Recurses with index + 1, nesting one lock per element; once index reaches the length all
        /// locks are held, the action runs, and locks are released in reverse as the calls return.
        /// </summary>
        private static void LockFileTargets(LockableFileTarget[] fileTargets, int index, Action action)
        {
            if (index >= fileTargets.Length)
            {
                action();
                return;
            }

            fileTargets[index].LockFileAccess(() => LockFileTargets(fileTargets, index + 1, action));
        }

        private static string GetFileKey(string filePath)
        {
            return Path.GetFullPath(filePath);
        }

        //---------------------------------------------
        // ILogProvider: ProcessMessage     
        //---------------------------------------------
        public void ProcessMessage(string message, bool stackTrace)
        {

            // Message-log entries are always Trace; the stackTrace property drives the conditional
            // stack trace in LAYOUT_MESSAGES.
            var eventInfo = new LogEventInfo(NLog.LogLevel.Trace, "", message);
            eventInfo.Properties["stackTrace"] = stackTrace;
            LoggerMessage.Log(typeof(Log), eventInfo);
        }
        //---------------------------------------------
        // ILogProvider: Shutdown     
        //---------------------------------------------
        public void Shutdown()
        {
            // Flush first so queued async events are written before NLog shuts down; LogManager is
            // global, so this stops logging for the whole process.
            if (IsInitialized)
            {
                LogManager.Flush();
                LogManager.Shutdown();
            }
        }

        //---------------------------------------------
        // ILogProvider: Write    
        //---------------------------------------------
        public void Write(string additionText, Exception ex, Log.LogType logType)
        {
            // Until setup has succeeded, each write waits synchronously for the pending task.
            // CompareExchange clears the field only if no newer task was published meanwhile, so a
            // failed setup is waited on once.
            if (!Volatile.Read(ref firststart))
            {
                var pending = Volatile.Read(ref loadTask);
                if (pending != null)
                {
                    // The task body catches everything, so this wait returns normally rather than
                    // rethrowing.
                    pending.ConfigureAwait(false).GetAwaiter().GetResult();
                    Interlocked.CompareExchange(ref loadTask, null, pending);
                }
            }

            if (NotInitialized)
            {
                return;
            }

            var level = NLog.LogLevel.Info;
            switch (logType)
            {
                case Log.LogType.Error:
                    level = NLog.LogLevel.Error;
                    break;
                case Log.LogType.Warning:
                    level = NLog.LogLevel.Warn;
                    break;
                case Log.LogType.Information:
                    level = NLog.LogLevel.Info;
                    break;
                case Log.LogType.Debug:
                    level = NLog.LogLevel.Debug;
                    break;
                default:
                    break;
            }

            WriteNlogEvent(level, additionText, ex);
        }

        public void WriteNlogEvent(NLog.LogLevel level, string message, Exception exception = null, string eventId = null)
        {
            var eventInfo = new LogEventInfo(level, Logger.Name, message);
            eventInfo.Exception = exception;

            if (!string.IsNullOrEmpty(eventId))
            {
                eventInfo.Properties["EventID"] = eventId;
            }

            Logger.Log(typeof(Log), eventInfo);
        }

        //---------------------------------------------
        //---------------------------------------------
        //---------------------------------------------
        // Путь к архиву
        public static string CreateArchivePathTemplate(string pathLog)
        {
            // Turns a log path into an NLog archive pattern by putting _{#} before the extension,
            // e.g. logs/app.log becomes logs/app_{#}.log where / is the separator; null or empty
            // input comes back unchanged.
            if (string.IsNullOrEmpty(pathLog))
            {
                return pathLog;
            }

            var pathDir = Path.GetDirectoryName(pathLog);
            if (pathDir == null)
            {
                return null;
            }

            var logFileName = Path.GetFileNameWithoutExtension(pathLog);
            var newPath = Path.Combine(pathDir, logFileName);
            return newPath + "_{#}" + Path.GetExtension(pathLog);
        }

        /// <summary>
        /// File target that lets NLogger run an action while holding this target's SyncRoot, the
        /// lock NLog's Target base class takes around its own writes.
        /// </summary>
        private sealed class LockableFileTarget : FileTarget
        {
            public LockableFileTarget(string name) : base(name)
            {
                OptimizeBufferReuse = true;
            }

            public void LockFileAccess(Action action)
            {
                if (action == null)
                {
                    throw new ArgumentNullException("action");
                }

                lock (SyncRoot)
                {
                    action();
                }
            }
        }
    }

}
