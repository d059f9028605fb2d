/*
 * Decides which action-bar animation reflects the exchange state and tells subscribers when it may
 * have changed. Exchange code calls the Process methods at each stage. These set or clear volatile
 * flags and then raise AnimationTypeUpdateEvent. Subscribers read the current type back through
 * GetAnimationType, which checks app state and the flags in a fixed priority order. Four temporary
 * flags are short-lived hints, cleared whenever a storage call, exchange, list procedure or server
 * status arrives. The class is a lazily created singleton reached through Instance.
 */
using System;
using Alnotor.CompactForms;
using Alnotor.CompactForms.ActionBar.Animation;

namespace Alnotor.Warehouse.Compact.Exchanging
{
    /// <summary>
    /// IZebraAnimationStateProvider implementation
    /// Notification methods will be called at proper stages of data exchange
    /// Then provider will notify subscribers to update and animate
    /// </summary>
    public class ZebraAnimationStateProvider : IZebraAnimationStateProvider, IDisposable, IZebraAnimationStateUpdater
    {
        /// <summary>
        /// trace state transitions of ZebraAnimationStateProvider for debug, not process them
        /// </summary>
        ZebraAnimationType _lastDianosticAnimationType = ZebraAnimationType.Offline;

        /// <summary>
        /// trace state transitions of ZebraAnimationStateProvider for debug, not process them
        /// </summary>
        DateTime _lastDiagnosticStatusTime = DateTime.MinValue;

        /// <summary>
        /// if content list procedure is in process
        /// </summary>
        volatile bool _isContentListProcessing = false;

        /// <summary>
        /// if last exchange in state of 'Preparing' by server response
        /// </summary>
        volatile bool _isServerPreparingFiles = false;

        /// <summary>
        /// return to false on functions that can set others mode variables on process
        /// </summary>
        volatile bool _tempStateWasReturnedFromOffline = false;

        /// <summary>
        /// return to false on functions that can set others mode variables on process
        /// </summary>
        volatile bool _tempStateGotExchangeProcedureError = false;

        /// <summary>
        /// return to false on functions that can set others mode variables on process
        /// </summary>
        volatile bool _tempStateOnStarting = false;

        /// <summary>
        /// return to false on functions that can set others mode variables on process
        /// </summary>
        volatile bool _tempStateHasFilesReadyToExchange = false;

        /// <summary>
        /// minimal period of repeating the same status diagnostic output
        /// </summary>
        private const int MIN_STATUS_UPDATE_OUTPUT_PERIOD_MSEK = 3000;

        /// <summary>
        /// Singleton
        /// </summary>
        public static ZebraAnimationStateProvider Instance
        {
            // Double-checked locking: the first check skips the lock once the instance exists, and
            // the second check stops two threads that both passed the first check from creating
            // two instances.
            get
            {
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new ZebraAnimationStateProvider();
                        }
                    }
                }
                return _instance;
            }
        }
        /// <summary>
        /// The field is volatile so that a thread reading it outside the lock sees a fully
        /// constructed instance.
        /// </summary>
        private static volatile ZebraAnimationStateProvider _instance = null;
        private static readonly object _lock = new object();

        /// <summary>
        /// do not create instances, better use Instance
        /// </summary>
        private ZebraAnimationStateProvider() { }

        /// <summary>
        /// Accessors of ZebraAnimationStateProvider
        /// </summary>
        public ZebraAnimationType GetAnimationType()
        {
            // The type is not cached. Each read re-runs the priority chain, may clear the
            // files-ready flag and may write diagnostics.
            return GetAnimationTypeInt();
        }

        /// <summary>
        /// Accessors of ZebraAnimationStateProvider
        /// </summary>
        public event EventHandler AnimationTypeUpdateEvent;

        /// <summary>
        /// Clearing the temporary hints here stops an old error or return-from-offline state from
        /// outliving a new storage call.
        /// </summary>
        public void ProcessDataStorageFunctionCallBegin(string methodName)
        {
            DiagnoseWrite("ProcessDataStorageFunctionCallBegin '" + methodName + "'");
            ResetTempModes();
            RaiseStateChanged();
        }

        /// <summary>
        /// No flag changes here. Raising the event lets subscribers re-read the remote-call state,
        /// which may have changed.
        /// </summary>
        public void ProcessDataStorageFunctionCallEnd(string methodName)
        {
            DiagnoseWrite("ProcessDataStorageFunctionCallEnd '" + methodName + "'");
            RaiseStateChanged();
        }

        public void ProcessExchangeBegin()
        {
            DiagnoseWrite("ProcessExchangeBegin");
            ResetTempModes();
            RaiseStateChanged();
        }

        public void ProcessExchangeEndRegular()
        {
            DiagnoseWrite("ProcessExchangeEndRegular");
            RaiseStateChanged();
        }

        public void ProcessExchangeEndAbort()
        {
            DiagnoseWrite("ProcessExchangeEndAbort");
            RaiseStateChanged();
        }

        /// <summary>
        /// The error flag is set without a reset, so it stays until the next reset. It only shows
        /// as WaitingFiles while waiting mode is allowed at runtime.
        /// </summary>
        public void ProcessExchangeEndError()
        {
            DiagnoseWrite("ProcessExchangeEndError _tempStateGotExchangeProcedureError=true");
            _tempStateGotExchangeProcedureError = true;
            RaiseStateChanged();
        }

        /// <summary>
        /// Going offline clears the preparing flag and all hints. After reconnecting, only the new
        /// return-from-offline hint is active.
        /// </summary>
        public void ProcessOnlineStatusChanged()
        {
            if (MainApp.Online)
            {
                DiagnoseWrite("ProcessOnlineStatusChanged (go online) _tempStateWasReturnedFromOffline=true");
                _tempStateWasReturnedFromOffline = true;
            }
            else
            {
                DiagnoseWrite("ProcessOnlineStatusChanged (go offline) _isServerPreparingFiles=false");
                _isServerPreparingFiles = false;
                ResetTempModes();
            }
            RaiseStateChanged();
        }

        /// <summary>
        /// The reset comes before the list flag is set. The list flag is not one of the flags the
        /// reset clears.
        /// </summary>
        public void ProcessExchangeListProcedureBegin()
        {
            ResetTempModes();
            DiagnoseWrite("ProcessExchangeListProcedureBegin _isContentListProcessing=true");
            _isContentListProcessing = true;
            RaiseStateChanged();
        }

        public void ProcessExchangeListProcedureEnd()
        {
            DiagnoseWrite("ProcessExchangeListProcedureEnd _isContentListProcessing=false");
            _isContentListProcessing = false;
            RaiseStateChanged();
        }

        /// <summary>
        /// A status of "preparing" in any letter case sets the preparing flag. Because the reset
        /// already cleared the files-ready flag, a false hasFilesReadyToExchange leaves it false,
        /// and only true sets it.
        /// </summary>
        public void ProcessExchangeStatusFromServerResponse(string statusCode, bool hasFilesReadyToExchange)
        {
            ResetTempModes();
            _isServerPreparingFiles = (String.Compare("Preparing", statusCode, StringComparison.OrdinalIgnoreCase) == 0);
            if (hasFilesReadyToExchange) { _tempStateHasFilesReadyToExchange = true; };
            DiagnoseWrite(String.Format("ProcessExchangeStatusFromServerResponse _isServerPreparingFiles={0} _tempStateHasFilesReadyToExchange={1}", _isServerPreparingFiles, _tempStateHasFilesReadyToExchange));
            RaiseStateChanged();
        }

        /// <summary>
        /// Stop and pause clear only the preparing and files-ready flags. The other temporary hints
        /// are kept.
        /// </summary>
        public void ProcessConnectionManagerStop()
        {
            DiagnoseWrite("ProcessConnectionManagerStop _isServerPreparingFiles = false");
            _isServerPreparingFiles = false;
            _tempStateHasFilesReadyToExchange = false;
            RaiseStateChanged();
        }

        public void ProcessConnectionManagerPause()
        {
            DiagnoseWrite("ProcessConnectionManagerPause _isServerPreparingFiles = false");
            _isServerPreparingFiles = false;
            _tempStateHasFilesReadyToExchange = false;
            RaiseStateChanged();
        }

        public void ProcessMainFormCreated()
        {
            DiagnoseWrite("ProcessMainFormCreated _tempStateOnStarting = true");
            _tempStateOnStarting = true;
            RaiseStateChanged();
        }

        /// <summary>
        /// Removes all subscribers. The singleton still exists, so later Process calls run but
        /// notify no one.
        /// </summary>
        public void Dispose()
        {
            AnimationTypeUpdateEvent = null;
        }

        /// <summary>
        /// Accessors of ZebraAnimationStateProvider
        /// </summary>
        ZebraAnimationType GetAnimationTypeInt()
        {
            // Order decides the result. Offline and the diagnostic process come first, then active
            // exchange work, then files ready, then the WaitingFiles hints, and finally Online.
            if (!MainApp.Online)
            {
                DiagnoseWriteStatusText("!MainApp.Online => Offline", ZebraAnimationType.Offline);
                return ZebraAnimationType.Offline;
            }
            if (CDController.DiagnosticProcessIsRun)
            {
                DiagnoseWriteStatusText("CDController.DiagnosticProcessIsRun => Offline", ZebraAnimationType.Offline);
                return ZebraAnimationType.Offline;
            }
            if (MainApp.DataStorageService != null && MainApp.DataStorageService.DataStorageWrapper != null && MainApp.DataStorageService.DataStorageWrapper.IsRemoteCallStarted)
            {
                DiagnoseWriteStatusText("DataStorage.IsRemoteCallStarted => ExchangeInProcess", ZebraAnimationType.ExchangeInProcess);
                return ZebraAnimationType.ExchangeInProcess;
            }
            if (_isContentListProcessing)
            {
                DiagnoseWriteStatusText("_isContentListProcessing => ExchangeInProcess", ZebraAnimationType.ExchangeInProcess);
                return ZebraAnimationType.ExchangeInProcess;
            }
            if (AdvDataExchanger.Exchanging)
            {
                DiagnoseWriteStatusText("AdvDataExchanger.Exchanging => ExchangeInProcess", ZebraAnimationType.ExchangeInProcess);
                return ZebraAnimationType.ExchangeInProcess;
            }
            if (_tempStateHasFilesReadyToExchange)
            {
                // Files-ready only shows while the main form is on top. If it is read while
                // another form is current, the flag is cleared, so returning to the main form does
                // not bring it back.
                if (IsMainFormActive)
                {
                    DiagnoseWriteStatusText("_tempStateHasFilesReadyToExchange => ExchangeInProcess", ZebraAnimationType.ExchangeInProcess);
                    return ZebraAnimationType.ExchangeInProcess;
                }
                _tempStateHasFilesReadyToExchange = false;
            }
            // Every WaitingFiles branch needs runtime permission: not in cloud exchange mode and
            // the main form on top. Unlike files-ready, these flags are kept when the check fails,
            // so they can appear once the main form returns.
            if (_isServerPreparingFiles && IsRuntimeAllowWaitingFilesMode)
            {
                DiagnoseWriteStatusText("_isServerPreparingFiles => WaitingFiles", ZebraAnimationType.WaitingFiles);
                return ZebraAnimationType.WaitingFiles;
            }
            if (_tempStateWasReturnedFromOffline && IsRuntimeAllowWaitingFilesMode)
            {
                DiagnoseWriteStatusText("_tempStateWasReturnedFromOffline => WaitingFiles", ZebraAnimationType.WaitingFiles);
                return ZebraAnimationType.WaitingFiles;
            }
            if (_tempStateGotExchangeProcedureError && IsRuntimeAllowWaitingFilesMode)
            {
                DiagnoseWriteStatusText("_tempStateGotExchangeProcedureError => WaitingFiles", ZebraAnimationType.WaitingFiles);
                return ZebraAnimationType.WaitingFiles;
            }
            if (_tempStateOnStarting && IsRuntimeAllowWaitingFilesMode)
            {
                DiagnoseWriteStatusText("_tempStateOnStarting => WaitingFiles", ZebraAnimationType.WaitingFiles);
                return ZebraAnimationType.WaitingFiles;
            }
            DiagnoseWriteStatusText("No flags => Online", ZebraAnimationType.Online);
            return ZebraAnimationType.Online;
        }

        /// <summary>
        /// Only these four hints are cleared. The list-processing and server-preparing flags keep
        /// their values.
        /// </summary>
        void ResetTempModes()
        {
            _tempStateWasReturnedFromOffline = false;
            _tempStateGotExchangeProcedureError = false;
            _tempStateOnStarting = false;
            _tempStateHasFilesReadyToExchange = false;
        }

        bool IsSupportWaitingFilesMode
        {
            get
            {
                // With no current app, waiting mode is treated as unsupported.
                return MainApp.CurrentApp != null && !MainApp.CurrentApp.IsCloudExchangeMode;
            }
        }

        bool IsMainFormActive
        {
            get
            {
                // Both sides are cast to object, so this compares references and ignores any
                // overloaded equality operator.
                return ((object)FormStack.Current == (object)MainApp.MainForm);
            }
        }

        bool IsRuntimeAllowWaitingFilesMode
        {
            get
            {
                return IsSupportWaitingFilesMode && IsMainFormActive;
            }
        }

        void RaiseStateChanged()
        {
            // Copying the handler to a local means a concurrent unsubscribe or Dispose between the
            // null check and the call cannot make it null.
            EventHandler h = AnimationTypeUpdateEvent;
            if (h != null)
            {
                // Handlers run synchronously on the thread that called the Process method.
                h(this, EventArgs.Empty);
            }
        }

        void DiagnoseWriteStatusText(string text, ZebraAnimationType animationType)
        {
            // This limits repeated log lines. For example, Online at 0 ms is logged, Online at
            // 1000 ms is skipped, WaitingFiles at 1500 ms is logged because the type changed, and
            // WaitingFiles at 4600 ms is logged because 3100 ms is at least 3000 ms.
            double lastStatusTimeAge = (DateTime.Now - _lastDiagnosticStatusTime).TotalMilliseconds;
            // The MinValue test makes sure the very first status is always written.
            if (animationType != _lastDianosticAnimationType || 
                _lastDiagnosticStatusTime == DateTime.MinValue ||
                lastStatusTimeAge >= MIN_STATUS_UPDATE_OUTPUT_PERIOD_MSEK)
            {
                _lastDianosticAnimationType = animationType;
                _lastDiagnosticStatusTime = DateTime.Now;
                DiagnoseWrite(text);
            }
        }

        void DiagnoseWrite(string text)
        {
            Log.Write("ZebraAnimationStateProvider: " + text, Log.LogType.CONNECTIONS);
        }
    }
}
