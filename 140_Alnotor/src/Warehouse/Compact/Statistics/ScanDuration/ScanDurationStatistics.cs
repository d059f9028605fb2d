/*
 * Measures how long one scanned barcode takes to process and reports the result as a statistics
 * package. OnScan records the starting action, document and barcode and restarts the stopwatch.
 * While processing is flagged, server method starts and a non-empty ErrorMessage value are
 * recorded. The next visual action shown, or the end of the workflow, ends the measurement and
 * calls Collect. Collect sends the package when the scanSending preference allows it, then resets
 * all state through Clear.
 */
using Android.Content;
using Android.Preferences;
using Android.Runtime;
using Alnotor.Warehouse.Compact.Exchanging.SOAP.Wrappers;
using Alnotor.Warehouse.Compact.Preferences;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using Alnotor.Warehouse.Compact.Settings;
using System;

namespace Alnotor.Warehouse.Compact.Statistics.ScanDuration
{
    internal sealed class ScanDurationStatistics : StatisticsCollector
    {
        private const string SHARED_PREFERENCE_KEY = "scanSending";
        private const bool CAN_SCAN_COLLECTING_DEFAULT_VALUE = true;
        private const string MESSAGE_TEMPLATE = "Scan processing time: {0} ms";
        private const string END_DOCUMENT_TEXT = "DocumentFinish";

        private readonly Stopwatch _measureTimer = new Stopwatch();
        private string _startActionId = string.Empty;
        private string _endActionId = string.Empty;
        private string _documentTypeName = string.Empty;
        private Alnotor.Warehouse.Document _document;
        private string _barcode = string.Empty;
        private bool _barcodeProcessSuccessfully = true;
        /// <summary>
        /// Cached preference value. It stays null until CanScanCollecting first reads it or a
        /// preference change sets it.
        /// </summary>
        private bool? _canScanCollecting;

        /// <summary>
        /// System.Threading.Lock can be re-entered by the same thread. This matters because Collect
        /// runs while OnActionBegan holds the lock, and Clear runs while Collect holds it.
        /// </summary>
        private readonly Lock _lock = new Lock();
        /// <summary>
        /// Names of server methods started between a scan and its Collect, kept in call order.
        /// </summary>
        private readonly List<string> _calledMethods = new List<string>();

        public ScanDurationStatistics(string[] sendersIds) : base(sendersIds)
        {
        }

        /// <summary>
        /// True from OnScan until OnActionBegan or Clear ends the measurement. It gates the
        /// recording of server calls and errors.
        /// </summary>
        public bool IsBarcodeProcessingNow { get; private set; }

        public override void Start()
        {
            // Each subscription is removed before being added, so calling Start again does not
            // attach handlers twice.
            VisualAction.OnShowVisualAction -= OnActionBegan;
            VisualAction.OnShowVisualAction += OnActionBegan;

            VisualAction.OnScanBarcode -= OnScan;
            VisualAction.OnScanBarcode += OnScan;

            ActionWorkflow.WorkflowEnded -= OnWorkflowEnded;
            ActionWorkflow.WorkflowEnded += OnWorkflowEnded;

            // Preference changes are followed only when the app context implements this listener.
            // Otherwise the value is read once by CanScanCollecting and kept.
            if (Common.Context is ISharedPreferenceChangeListener context)
            {
                context.OnChangeSharedPreference -= OnSharedPreferenceChanged;
                context.OnChangeSharedPreference += OnSharedPreferenceChanged;
            }

            DataStorageWrapper.Started -= OnDataStorageOnStarted;
            DataStorageWrapper.Started += OnDataStorageOnStarted;

            ActionSession.OnGeneralValueChanged -= OnGeneralValueChanged;
            ActionSession.OnGeneralValueChanged += OnGeneralValueChanged;
        }

        public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key)
        {
            // Keys compare case-insensitively, and all other preferences are ignored.
            if (!string.Equals(key, SHARED_PREFERENCE_KEY, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            var canScanSending = sharedPreferences.GetBoolean(key, CAN_SCAN_COLLECTING_DEFAULT_VALUE);
            _canScanCollecting = canScanSending;
        }

        private void OnActionBegan(Action sender)
        {
            lock (_lock)
            {
                // No scan has been recorded, so a shown action ends no measurement.
                if (string.IsNullOrEmpty(_startActionId))
                {
                    return;
                }

                // Only the first visual action after a scan closes it. Stopping the timer and
                // clearing the flag make later actions skip this block until the next scan.
                if (_measureTimer.IsRunning && IsBarcodeProcessingNow)
                {
                    if (sender is VisualAction visualAction)
                    {
                        _measureTimer.Stop();
                        IsBarcodeProcessingNow = false;
                        _endActionId = visualAction.Id;

                        Collect();
                    }
                }
            }
        }

        private void OnGeneralValueChanged(object sender, ValueChangedEventArgs args)
        {
            if (args is null)
            {
                return;
            }

            var argsName = args.Name;
            var valueAsString = args.Value as string;

            // Any non-empty ErrorMessage set while a barcode is processing marks the scan as
            // failed. The flag stays false until Clear.
            if (IsBarcodeProcessingNow && string.Equals(argsName, "ErrorMessage", StringComparison.Ordinal)
                && !string.IsNullOrEmpty(valueAsString))
            {
                _barcodeProcessSuccessfully = false;
            }
        }

        private void OnScan(object sender, ScanInActionEventArgs args)
        {
            lock (_lock)
            {
                // A new scan overwrites any unfinished measurement. Restart zeroes the stopwatch
                // and starts it again.
                _startActionId = args.Action?.Id;
                _documentTypeName = args.Action?.DocumentType?.Name;
                _document = args.Action?.Document;
                _barcode = args.Barcode;
                IsBarcodeProcessingNow = true;
                _measureTimer.Restart();
            }
        }

        public override void Collect()
        {
            lock (_lock)
            {
                try
                {
                    var elapsedMs = _measureTimer.ElapsedMilliseconds;
                    // A zero reading, from a timer never started or a run under one millisecond,
                    // sends nothing. It returns before Clear, so the recorded state stays.
                    if (elapsedMs == 0)
                    {
                        return;
                    }

                    var message = string.Format(MESSAGE_TEMPLATE, elapsedMs);
                    // For example, methods GetItem then SaveScan give "GetItem;SaveScan".
                    var serverMethods = string.Join(';', _calledMethods);
                    var isServerHosted = _document?.ServerHosted;
                    // The debug log line is written even when sending is turned off.
                    var canScanCollecting = CanScanCollecting();

                    if (Log.Debug)
                    {
                        Log.Write($"{message} (scanned barcode '{_barcode}' from action '{_startActionId}' to action '{_endActionId}' "
                            + $"into document '{_documentTypeName}'). "
                            + $"Can send to Elastic -> '{canScanCollecting}'. "
                            + $"Called methods: {serverMethods}. "
                            + $"IsServerHosted: {isServerHosted}.", Log.LogType.Debug);
                    }

                    if (canScanCollecting)
                    {
                        var arguments = new Dictionary<string, object>
                        {
                            { "DocumentTypeName", _documentTypeName },
                            { "StartActionId", _startActionId },
                            { "EndActionId", _endActionId },
                            { "ServerMethods", serverMethods },
                            { "Barcode", _barcode },
                            { "BarcodeProcessSuccessfully", _barcodeProcessSuccessfully },
                            { "ElapsedMilliseconds", elapsedMs }
                        };

                        // IsServerHosted is null when no document was captured, and the key is
                        // then omitted.
                        if (isServerHosted != null)
                        {
                            arguments.Add("IsServerHosted", isServerHosted);
                        }

                        // The formatted text is the message, and the unformatted template is
                        // passed as the template. The elapsed value travels separately in the
                        // arguments.
                        StatisticsManager.EnqueuePackage(new StatisticsPackage(
                            message, "Info", MESSAGE_TEMPLATE, arguments, SendersIds));
                    }

                    // Resets state for the next scan whether or not a package was sent. An
                    // exception anywhere above is swallowed and skips this reset.
                    Clear();
                }
                catch
                {
                    // ignored
                }
            }
        }

        private void Clear()
        {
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
                {
                    _measureTimer.Stop();
                }
            }
        }

        private void OnWorkflowEnded(object sender, WorkflowEventArgs e)
        {
            // Workflows without a session are ignored entirely.
            if (e.Workflow is null || e.Workflow.Session is null)
            {
                return;
            }

            // A scan still pending when the workflow ends is closed with the END_DOCUMENT_TEXT
            // marker as its end action. Otherwise the state is just reset.
            if (!string.IsNullOrEmpty(_startActionId))
            {
                _endActionId = END_DOCUMENT_TEXT;
                Collect();
                return;
            }

            Clear();
        }

        private void OnDataStorageOnStarted(object sender, ExchangeEventArgs e)
        {
            // Server calls made outside a scan measurement are not recorded.
            if (!IsBarcodeProcessingNow)
            {
                return;
            }

            _calledMethods.Add(e.MethodName);
        }

        public override void Stop()
        {
            VisualAction.OnShowVisualAction -= OnActionBegan;
            VisualAction.OnScanBarcode -= OnScan;
            ActionWorkflow.WorkflowEnded -= OnWorkflowEnded;
            ActionSession.OnGeneralValueChanged -= OnGeneralValueChanged;

            if (Common.Context is ISharedPreferenceChangeListener context)
            {
                context.OnChangeSharedPreference -= OnSharedPreferenceChanged;
            }

            DataStorageWrapper.Started -= OnDataStorageOnStarted;

            // Clearing on Stop drops any measurement in progress without sending it.
            Clear();
        }

        private bool CanScanCollecting()
        {
            // Reads the preference once, and later calls use the cached value until
            // OnSharedPreferenceChanged replaces it. If the read fails, sending is treated as
            // allowed, which is the default.
            if (_canScanCollecting == null)
            {
                try
                {
                    ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Common.Context);
                    _canScanCollecting = prefs.GetBoolean(SHARED_PREFERENCE_KEY, CAN_SCAN_COLLECTING_DEFAULT_VALUE);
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
