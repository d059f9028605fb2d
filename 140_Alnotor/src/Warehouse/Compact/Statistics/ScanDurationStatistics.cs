/*
 * Measures how long the app takes to handle a scanned barcode, from the scan until the next visual
 * action is shown or the workflow ends. It reports the time to the log and, if the "scanSending"
 * preference allows, to the statistics queue. Start subscribes to static events; OnScan records
 * the starting action, document and barcode and restarts the stopwatch, while data storage calls
 * and session error messages during processing are noted. OnActionBegan or OnWorkflowEnded then
 * stops the measurement and calls Collect, which formats and enqueues the result and resets state
 * through Clear.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Android.Content;
using Android.Preferences;

using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.Warehouse.Compact.Statistics
{
    internal sealed class ScanDurationStatistics : IStatisticsCollector
    {
        private const string SHARED_PREFERENCE_KEY = "scanSending";
        /// <summary>
        /// Collection is on unless the preference is explicitly set to false.
        /// </summary>
        private const bool CAN_SCAN_COLLECTING_DEFAULT_VALUE = true;

        private const string MESSAGE_TEMPLATE = "Scan processing time: {0} ms";

        private const string END_DOCUMENT_TEXT = "DocumentFinish";

        /// <summary>
        /// Идёт обработка штрихкода
        /// </summary>
        public bool IsBarcodeProcessingNow { get; private set; }

        /// <summary>
        /// Restarted on each scan, so a second scan before the first finishes replaces the first
        /// measurement.
        /// </summary>
        private readonly Stopwatch _measureTimer = new Stopwatch();
        /// <summary>
        /// Method names reported by data storage while a barcode is processed; joined with ';' in
        /// the report.
        /// </summary>
        private readonly List<string> _calledMethods = new List<string>();
        private readonly object _lock = new object();

        private string _startActionId = string.Empty;
        private string _endActionId = string.Empty;

        private string _documentTypeName = string.Empty;
        private Alnotor.Warehouse.Document _document = null;
        private string _barcode = string.Empty;
        private bool _barcodeProcessSuccessfully = true;
        /// <summary>
        /// Null until the preference is first read or changed, after which it caches the setting.
        /// </summary>
        private bool? _canScanCollecting = null;


        #region Инициализация


        /// <summary>
        /// Each subscription is removed before being added, so calling Start more than once leaves
        /// a single handler per event instead of duplicates.
        /// </summary>
        public void Start()
        {
            VisualAction.OnShowVisualAction -= OnActionBegan;
            VisualAction.OnShowVisualAction += OnActionBegan;

            VisualAction.OnScanBarcode -= OnScan;
            VisualAction.OnScanBarcode += OnScan;

            ActionWorkflow.WorkflowEnded -= OnWorkflowEnded;
            ActionWorkflow.WorkflowEnded += OnWorkflowEnded;

            // Preference changes are only observed when the application context implements this
            // listener; otherwise the value read on first use stays cached.
            var listener = Common.Context as ISharedPreferenceChangeListener;
            if (listener != null)
            {
                listener.OnChangeSharedPreference -= OnSharedPreferenceChanged;
                listener.OnChangeSharedPreference += OnSharedPreferenceChanged;
            }

            DataStorage.Started -= OnDataStorageOnStarted;
            DataStorage.Started += OnDataStorageOnStarted;

            ActionSession.OnGeneralValueChanged -= OnGeneralValueChanged;
            ActionSession.OnGeneralValueChanged += OnGeneralValueChanged;
        }

        #endregion

        #region Обработчики событий активити

        /// <summary>
        /// Ignores other keys; the key is compared case-insensitively.
        /// </summary>
        public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key)
        {
            if (!string.Equals(key, SHARED_PREFERENCE_KEY, StringComparison.OrdinalIgnoreCase))
                return;

            bool preferenceValue = sharedPreferences.GetBoolean(key, CAN_SCAN_COLLECTING_DEFAULT_VALUE);
            _canScanCollecting = preferenceValue;
        }

        /// <summary>
        /// Обработка перехода между экранами
        /// </summary>
        /// <param name="sender"></param>
        private void OnActionBegan(Action sender)
        {
            // Only a visual action shown after a scan ends the measurement; actions arriving while
            // no scan is pending are ignored.
            lock (_lock)
            {
                // Если нет действия начала
                if (string.IsNullOrEmpty(_startActionId))
                    return;

                // Если таймер запущен и он запущен по событию сканирования штрихкода
                if (_measureTimer.IsRunning && IsBarcodeProcessingNow)
                {
                    // Если приходят визуальные действия
                    if (sender is VisualAction action)
                    {
                        // Example: a scan in action "A" at 0 ms and action "B" shown at 420 ms
                        // stop the timer and report 420 ms from "A" to "B".
                        _measureTimer.Stop();
                        IsBarcodeProcessingNow = false;
                        _endActionId = action.Id;
                        // Collect takes the same lock again; Monitor locks are reentrant on the
                        // same thread, so this nesting does not block.
                        Collect();
                    }
                }
            }
        }

        /// <summary>
        /// Изменилось значение свойства сессии
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnGeneralValueChanged(object sender, ValueChangedEventArgs args)
        {
            // Flags the scan as failed when a non-empty ErrorMessage is set during processing; the
            // flag stays false until Clear resets it after the report.
            if (args == null)
                return;
            
            var valueName = args.Name;
            var newValue = args.Value as string;

            // Если идёт обработка штрихкода
            if (IsBarcodeProcessingNow && string.Equals(valueName, nameof(ActionSession.ErrorMessage)) && !string.IsNullOrEmpty(newValue))
            {
                _barcodeProcessSuccessfully = false;
            }
        }

        /// <summary>
        /// Обработчик события сканирования
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnScan(object sender, ScanInActionEventArgs args)
        {
            // A scan with no action stores null ids and type name; OnActionBegan then ignores
            // later actions because the start id is empty, and OnWorkflowEnded only clears.
            lock (_lock)
            {
                _startActionId = args.Action?.Id;
                _documentTypeName = args.Action?.DocumentType?.Name;
                _document = args.Action?.Document;
                _barcode = args.Barcode;

                IsBarcodeProcessingNow = true;

                // Restart zeroes and starts in one step, so any measurement in progress is
                // overwritten.
                _measureTimer.Restart();
            }
        }

        /// <summary>
        /// Отправка сообщения
        /// </summary>
        public void Collect()
        {
            lock (_lock)
            {
                try
                {
                    // A zero reading makes Collect return early, so nothing is logged and state is
                    // not cleared.
                    var milliseconds = _measureTimer.ElapsedMilliseconds;
                    if (milliseconds == 0)
                        return;

                    // Сообщение о процессе сканирования
                    var message = string.Format(MESSAGE_TEMPLATE, milliseconds);

                    // Строка с методами, которые вызывались с сервера
                    var joinedMethods = string.Join(';', _calledMethods);

                    // Null when there is no document, in which case IsServerHosted is left out of
                    // the arguments below.
                    var isServerHosted = _document?.ServerHosted;

                    // Разрешена ли отправка в elastic
                    var canScanCollecting = CanScanCollecting();

                    // Logged locally on every measurement whether or not sending is allowed.
                    var msg = $"{message} (scanned barcode '{_barcode}' from action '{_startActionId}' to action '{_endActionId}' into document '{_documentTypeName}'). Can send to Elastic -> '{canScanCollecting}'. Called methods: {joinedMethods}. IsServerHosted: {isServerHosted}.";
                    Log.Write(msg, Log.LogType.Info);


                    if (canScanCollecting)
                    {
                        var arguments = new Dictionary<string, object>
                        {
                            { "DocumentTypeName", _documentTypeName },
                            { "StartActionId", _startActionId },
                            { "EndActionId", _endActionId },
                            { "ServerMethods", joinedMethods },
                            { "Barcode", _barcode },
                            {"BarcodeProcessSuccessfully", _barcodeProcessSuccessfully },
                            { "ElapsedMilliseconds", milliseconds },
                        };

                        if (isServerHosted != null)
                            arguments.Add("IsServerHosted", isServerHosted);

                        // EnqueuePackage returns false when the queue is full; the result is not
                        // checked, so the measurement then goes only to the local log.
                        StatisticsManager.EnqueuePackage(new StatisticsPackage(message, "Info", MESSAGE_TEMPLATE, arguments));
                    }
                    
                    // Обнуляем сообщение
                    Clear();
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Обнуление таймера
        /// </summary>
        private void Clear()
        {
            // Resets all measurement fields to their defaults: empty strings, success true, no
            // pending scan and no recorded calls.
            lock (_lock)
            {
                _startActionId = string.Empty;
                _endActionId = string.Empty;
                _documentTypeName = string.Empty;
                _document = null;
                _barcode = string.Empty;
                _barcodeProcessSuccessfully = true;

                IsBarcodeProcessingNow = false;
                
                _calledMethods.Clear();

                if (_measureTimer.IsRunning)
                    _measureTimer.Stop();
            }
        }

        /// <summary>
        /// Обработка завершения сессии
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWorkflowEnded(object sender, WorkflowEventArgs e)
        {
            // Events without a workflow session are ignored and leave a pending measurement
            // running.
            if (e.Workflow == null || e.Workflow.Session == null)
                return;

            // Если есть начало действия
            if (!string.IsNullOrEmpty(_startActionId))
            {
                // Ending the workflow while a scan is pending reports the time so far with
                // "DocumentFinish" as the end action.
                _endActionId = END_DOCUMENT_TEXT;
                Collect();
                return;
            }

            // With no scan pending, this only resets leftover state.
            Clear();
        }

        /// <summary>
        /// Вызов метода с устройства на сервер
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDataStorageOnStarted(object sender, ExchangeEventArgs e)
        {
            // Records method names only while a scan is being processed.
            if (!IsBarcodeProcessingNow)
                return;

            _calledMethods.Add(e.MethodName);
        }

        #endregion

        #region Finalizing

        /// <summary>
        /// Unsubscribes from every event Start subscribed to and drops any pending measurement.
        /// </summary>
        public void Stop()
        {
            VisualAction.OnShowVisualAction -= OnActionBegan;
            VisualAction.OnScanBarcode -= OnScan;
            ActionWorkflow.WorkflowEnded -= OnWorkflowEnded;
            ActionSession.OnGeneralValueChanged -= OnGeneralValueChanged;

            var listener = Common.Context as ISharedPreferenceChangeListener;
            if (listener != null)
            {
                listener.OnChangeSharedPreference -= OnSharedPreferenceChanged;
            }

            DataStorage.Started -= OnDataStorageOnStarted;

            Clear();
        }

        #endregion

        /// <summary>
        /// Reads the default shared preferences once and caches the result; if reading fails, the
        /// default true is cached and not retried.
        /// </summary>
        private bool CanScanCollecting()
        {
            if (!_canScanCollecting.HasValue)
            {
                try
                {
                    using (var sh = PreferenceManager.GetDefaultSharedPreferences(Common.Context))
                    {
                        _canScanCollecting = sh.GetBoolean(key: SHARED_PREFERENCE_KEY, defValue: CAN_SCAN_COLLECTING_DEFAULT_VALUE);
                    }
                }
                catch
                {
                    _canScanCollecting = CAN_SCAN_COLLECTING_DEFAULT_VALUE;
                }
            }
            return _canScanCollecting.Value;
        }
    }
}
