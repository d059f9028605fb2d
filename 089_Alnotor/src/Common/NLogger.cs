/*
 * Logging is set up through NLog in code. SetLogProvider creates an instance and adds the main
 * file, an optional message file, an optional second file and, in debug mode, a colored console.
 * It then installs the instance as Log.Provider when the main logger exists. Init must run first
 * because it creates the shared LoggingConfiguration; every later step does nothing while that
 * configuration is null. Each file target is wrapped in an asynchronous queue, and each addition
 * reassigns LogManager.Configuration so its rule takes effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLog.Targets.Wrappers;


namespace Alnotor.Common
{
    public class NLogger : ILogProvider
    {
        #region Константы патернов

        /// <summary>
        /// A running counter is appended to this prefix, giving target names such as "logFile_0"
        /// for the main file and "logFile_1" for the second file.
        /// </summary>
        private const string TARGET_FILE_BASE = "logFile_";
        /// <summary>
        /// Serves both as the message target name and as the name of the logger in LoggerMessage,
        /// which the message rule's pattern "logMessagesFile*" matches.
        /// </summary>
        private const string TARGET_MESSAGES = "logMessagesFile";

        /// <summary>
        /// Each line holds the date, the short app-domain name, the thread id and the message; the
        /// when clause adds up to ten flattened stack frames depending on the event's stackTrace
        /// property.
        /// </summary>
        private const string LAYOUT_MESSAGES = "[${longdate}]|${appdomain:format=short}|${threadid}|${message}${when:when='${event-properties:item=stackTrace}'=='true':inner=${newline}[Stacktrace]${stacktrace:format=Flat:topFrames=10}}";
        /// <summary>
        /// Exception events are framed by dashed lines and expanded with type, message, up to ten
        /// inner exceptions, both stack traces and the exception data; events without an exception
        /// stay on one line.
        /// </summary>
        private const string LAYOUT_BASE_2 = "${onexception:${newline}//-------------------------------${newline}}${longdate}|${pad:padding=5:inner=${level:uppercase=true}}|${callsite:includeNamespace=false}| ${message}${onexception:EXCEPTION OCCURRED:${newline}[SOURCE] ${callsite:className=true:methodName=false}${newline}[EXCEPTION MESSAGE] ${newline}${exception:format=type,message:maxInnerExceptionLevel=10:innerExceptionSeparator=\r\n   :innerFormat=shortType,message}${newline}[STACKTRACE]${newline}${stacktrace}${newline}${exception:format=stacktrace}${newline}[DATA] ${exception:format=data}${newline}//-------------------------------${newline}}";
        private const string LAYOUT_CONSOLE = "${longdate}|${level:uppercase=true}|${callsite:includeNamespace=false}|${message}${onexception:EXCEPTION OCCURRED:${exception:format=tostring}}";

        #endregion

        #region Поля

        /// <summary>
        /// Keyed by target name, so adding a second target under an existing name would make
        /// Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, Target> _targets = new Dictionary<string, Target>();
        private NLog.Logger _logger;
        private NLog.Logger _loggerMessage;

        /// <summary>
        /// Incremented for each file target that AddFileTarget creates, and never reset.
        /// </summary>
        private int loggerCount;
        private LoggingConfiguration _config;
        #endregion

        #region Свойства

        public bool NotInitialized
        {
            // True until Init succeeds; the Logger getter also fills _logger lazily, so a
            // WriteNlogEvent call ends this state as well.
            get { return _logger == null; }
        }

        private NLog.Logger Logger
        {
            get
            {
                // GetCurrentClassLogger names the logger after this class, and the "*" rules match
                // that name.
                if (_logger == null)
                    _logger = LogManager.GetCurrentClassLogger();
                return _logger;
            }
        }

        private NLog.Logger LoggerMessage
        {
            get
            {
                if (_loggerMessage == null)
                    _loggerMessage = LogManager.GetLogger(TARGET_MESSAGES);
                return _loggerMessage;
            }
        }

        public bool IsInitialized
        {
            get { return !NotInitialized; }
        }
        #endregion

        #region Статические методы

        /// <summary>
        /// Инициализация характеристик логгера.
        /// </summary>
        /// <param name="path">Путь до файла, в который пишутся логи.</param>
        public static bool SetLogProvider(string path, string secondPath = null, string messagesPath = null, bool isDebug = false)
        {
            NLogger logger = new NLogger();
            // 5 * 1000000 is 5,000,000 bytes, the size above which a file gets archived.
            logger.Init(path, 5 * 1000000);
            logger.InitMessages(messagesPath, 5 * 1000000);
            // secondPath may be null or empty, in which case AddFileTarget adds nothing.
            logger.AddFileTarget(secondPath, 5 * 1000000, LAYOUT_BASE_2);
            if (isDebug)
            {
                logger.InitDebug();
            }

            // Success depends only on the main logger from Init, so a failed message, second-file
            // or console step still returns true.
            if (logger.IsInitialized)
            {
                Log.Provider = logger;
                return true;
            }

            return false;
        }
        #endregion

        #region Методы инициализации

        /// <summary>
        /// Инициализация характеристик логгера.
        /// </summary>
        /// <param name="filePath">Путь до файла, в который пишутся логи.</param>
        private void Init(string filePath, int fileSizeByteMax = 5 * 1000000)
        {
            try
            {
                // A new configuration replaces any earlier one for this instance, and the catch
                // below undoes everything if the main target cannot be created.
                _config = new LoggingConfiguration();
                AddFileTarget(filePath, fileSizeByteMax, LAYOUT_BASE_2);
                _logger = LogManager.GetCurrentClassLogger();
            }
            catch (Exception ex)
            {
                //Не смогли создать лог, чистим всё.
                Log.Write(MultiLang.TR.Translate("AYRo9w-151","Error creating log file!"), ex);
                // Clearing LogManager.Configuration too removes any targets already handed to
                // NLog.
                LogManager.Configuration = null;
                _config = null;
                _logger = null;
                _targets.Clear();
            }
        }

        private void InitDebug()
        {
            // Without the configuration from a successful Init there is nothing to attach the
            // console to.
            if (_config == null)
                return;

            try
            {
                ColoredConsoleTarget consoleTarget = new ColoredConsoleTarget("targetConsole")
                {
                    UseDefaultRowHighlightingRules = true,
                    WordHighlightingRules = {
                        new ConsoleWordHighlightingRule
                        {
                            Text = "[REQUEST HEADER]",
                            ForegroundColor = ConsoleOutputColor.DarkMagenta
                        }
                                            ,new ConsoleWordHighlightingRule
                        {
                            Text = "[RESPONSE HEADER]",
                            ForegroundColor = ConsoleOutputColor.DarkGreen
                        }
                                            ,new ConsoleWordHighlightingRule
                        {
                            Text = "[REQUEST BODY]",
                            ForegroundColor = ConsoleOutputColor.DarkCyan
                        }
                                            ,new ConsoleWordHighlightingRule
                        {
                            Text = "[RESPONSE BODY]",
                            ForegroundColor = ConsoleOutputColor.Blue
                        }
                                            ,new ConsoleWordHighlightingRule
                        {
                            Text = "[BEGIN]",
                            ForegroundColor = ConsoleOutputColor.Magenta
                        }
                                            ,new ConsoleWordHighlightingRule
                        {
                            Text = "[END]",
                            ForegroundColor = ConsoleOutputColor.Green
                        }
                    },
                    DetectConsoleAvailable = true,
                    Layout = LAYOUT_CONSOLE
                };

                var consoleRule = new LoggingRule("*", LogLevel.Trace, consoleTarget);
                _config.AddTarget(consoleTarget);
                // Inserting at index 0 puts the console rule ahead of the Final message rule, so
                // message-logger events reach the console as well as the message file.
                _config.LoggingRules.Insert(0, consoleRule);
                LogManager.Configuration = _config;
            }
            catch (Exception ex)
            {
                Log.Write(MultiLang.TR.Translate("AYRo9w-151","Error creating log file!"), ex);
            }
        }

        private void InitMessages(string filePath, int fileSizeByteMax = 5 * 1000000)
        {
            if (String.IsNullOrEmpty(filePath) || _config == null)
                return;

            try
            {
                FileTarget fileTarget = CreateFileTarget(TARGET_MESSAGES, filePath, fileSizeByteMax, LAYOUT_MESSAGES);

                // The queue holds 5000 events, and with Block a full queue makes the logging call
                // wait instead of dropping events.
                AsyncTargetWrapper asyncWrapper = new AsyncTargetWrapper(fileTarget, 5000, AsyncTargetWrapperOverflowAction.Block);
                asyncWrapper.Name = fileTarget.Name;
                // Inserted at index 0 and marked Final, this rule is checked before the main and
                // second file rules and stops there, so message events reach neither of those
                // files.
                var loggerInstance = new LoggingRule(TARGET_MESSAGES + "*", LogLevel.Trace, asyncWrapper) { Final = true };

                _config.AddTarget(asyncWrapper);
                _config.LoggingRules.Insert(0, loggerInstance);
                _targets.Add(fileTarget.Name, asyncWrapper);

                LogManager.Configuration = _config;
            }
            catch (Exception ex)
            {
                Log.Write(MultiLang.TR.Translate("AYRo_g-152","Error creating message log file!"), ex);
            }
        }

        /// <summary>
        /// Добавление файла для логгирования.
        /// </summary>
        /// <param name="filePath">Путь до файла, в который пишутся логи.</param>
        /// <param name="fileSizeByteMax">Максимальный размер файла</param>
        /// <param name="layout">Шаблон файла Layout</param>
        /// <returns>Созданный файловый провайдер</returns>
        public FileTarget AddFileTarget(string filePath, int fileSizeByteMax = 5 * 1000000, string layout = LAYOUT_BASE_2)
        {
            if (_config == null)
                return null;

            // An empty path is skipped quietly, which is how the optional second file is left out.
            if (String.IsNullOrEmpty(filePath))
                return null;

            // The counter is post-incremented, so the first target gets suffix 0 and the next gets
            // 1.
            FileTarget fileTarget = CreateFileTarget(TARGET_FILE_BASE + loggerCount++, filePath, fileSizeByteMax, layout);

            AsyncTargetWrapper asyncWrapper = new AsyncTargetWrapper(fileTarget, 5000, AsyncTargetWrapperOverflowAction.Block);
            asyncWrapper.Name = fileTarget.Name;
            // Appended after the existing rules and not Final, so events from any logger at Trace
            // and above reach this file unless an earlier Final rule stopped them.
            var loggerInstance = new LoggingRule("*", LogLevel.Trace, asyncWrapper);
            _config.AddTarget(asyncWrapper);
            _config.LoggingRules.Add(loggerInstance);
            _targets.Add(fileTarget.Name, asyncWrapper);

            LogManager.Configuration = _config;
            return fileTarget;
        }

        /// <summary>
        /// Создает и настраивает файловый провайдер для логгирования.
        /// </summary>
        private FileTarget CreateFileTarget(string name, string path, int fileSizeByteMax = 5 * 1000000, string layout = LAYOUT_BASE_2)
        {
            // Files roll over daily and whenever they grow past fileSizeByteMax. Archives follow
            // the {#} pattern from CreateArchivePathTemplate, filled with date and sequence.
            // ConcurrentWrites lets several processes append to the same file.
            FileTarget fileTarget = new FileTarget(name)
            {
                FileName = path,
                ArchiveFileName = CreateArchivePathTemplate(path),
                ArchiveEvery = FileArchivePeriod.Day,
                ArchiveAboveSize = fileSizeByteMax,
                ArchiveNumbering = ArchiveNumberingMode.DateAndSequence,
                ConcurrentWrites = true,
                Encoding = Encoding.UTF8,
                Layout = layout
            };
            return fileTarget;
        }
        #endregion

        #region Методы вывода

        /// <summary>
        /// Процессинг сообщений
        /// </summary>
        public void ProcessMessage(string message, bool stackTrace)
        {
            // Every message is logged at Trace; the LoggerMessage logger, not the empty name in
            // the event, decides which rules apply.
            LogEventInfo logEvent = new LogEventInfo(LogLevel.Trace, "", message);
            logEvent.Properties["stackTrace"] = stackTrace;

            // Passing typeof(Log) tells NLog to skip the frames of Log when it works out the call
            // site and the stack trace.
            LoggerMessage.Log(typeof(Log), logEvent);
        }

        public void Shutdown()
        {
            if (IsInitialized)
            {
                // Flushing first writes the events still queued in the async wrappers before
                // shutdown.
                LogManager.Flush();
                LogManager.Shutdown();
            }
        }

        #region Write

        public void Write(string additionText, Exception ex, Log.LogType logType)
        {
            // Writes made before initialization are dropped silently.
            if (NotInitialized)
                return;

            LogLevel level = LogLevel.Info;
            // LogType values not listed below fall back to Info.
            switch (logType)
            {
                case Log.LogType.Error: level = LogLevel.Error; break;
                case Log.LogType.Warning: level = LogLevel.Warn; break;
                case Log.LogType.Information: level = LogLevel.Info; break;
                case Log.LogType.Debug: level = LogLevel.Debug; break;
            }

            WriteNlogEvent(level, additionText, ex);
        }
        #endregion

        public void WriteNlogEvent(LogLevel level, string message, Exception exception = null, string eventId = null)
        {
            LogEventInfo logEvent = new LogEventInfo(level, Logger.Name, message);
            logEvent.Exception = exception;
            // The EventID property is set only for a non-empty id.
            if (!String.IsNullOrEmpty(eventId))
            {
                logEvent.Properties["EventID"] = eventId;
            }
            Logger.Log(typeof(Log), logEvent);
        }

        #endregion

        #region Utils

        public static string CreateArchivePathTemplate(string pathLog)
        {
            // Null or empty input is returned unchanged.
            if (String.IsNullOrEmpty(pathLog))
                return pathLog;

            string filename = Path.GetDirectoryName(pathLog);
            // Path.GetDirectoryName gives null for a root such as "C:\", so no template is built
            // for it.
            if (filename == null)
                return null;
            string file = Path.GetFileNameWithoutExtension(pathLog);

            // Example: "C:\logs\app.log" becomes "C:\logs\app_{#}.log", and a bare "app.log" has
            // an empty directory and becomes "app_{#}.log".
            return (Path.Combine(filename, file) + "_{#}" + Path.GetExtension(pathLog));
        }
        #endregion

    }
}
