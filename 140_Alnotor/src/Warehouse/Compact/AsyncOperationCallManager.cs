/*
 * Tracks pending asynchronous operation calls and ties each one to at most one visual action,
 * interrupting calls that lose that link. Register adds a call, LinkVisualAction attaches pending
 * calls to the current visual action, and ProcessOperationCallComplete removes a finished call,
 * interrupts its siblings on the same visual action and remembers it as the last completed call.
 * ProcessVisualActionLeave then reports whether that remembered call belongs to the visual action
 * being left. The list and the remembered call are shared state guarded by a lock on the list.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
    public class AsyncOperationCallManager
    {
        /// <summary>
        /// Pending calls in registration order; every read and write happens under a lock on this
        /// list, and the lock is re-entered when Interrupt runs inside
        /// ProcessOperationCallComplete.
        /// </summary>
        private readonly List<AsyncOperationCallInfo> _callsInfo = new List<AsyncOperationCallInfo>();
        private AsyncOperationCallInfo _lastCompletedAsyncCallInfo;

        public void Register(OperationAction operation)
        {
            // Operations that are not async, or for which IsInAsync returns true, are not tracked;
            // registering the same operation twice adds two entries.
            if (!operation.IsAsync || operation.IsInAsync())
                return;

            var callInfo = new AsyncOperationCallInfo
                               {
                                   AsyncOperation = operation
                               };
            lock (_callsInfo)
            {
                _callsInfo.Add(callInfo);
            }
        }

        public void UnRegister(OperationAction operation)
        {
            if (!operation.IsAsync || operation.IsInAsync())
                return;

            Interrupt(callInfo => callInfo.AsyncOperation == operation);
        }

        public void LinkVisualAction(VisualAction visualAction)
        {
            Interrupt(
                callInfo =>
                    {
                        // Example: with call A linked to V1 and call B unlinked, linking V2
                        // removes and interrupts A and links B to V2.
                        if (callInfo.LinkedVisualAction != null && callInfo.LinkedVisualAction != visualAction)
                            return true;

                        callInfo.LinkedVisualAction = visualAction;
                        return false;
                    });
        }

        public bool ProcessVisualActionLeave(VisualAction visualAction, bool temporarily)
        {
            bool resultCallbackHandled = ProcessBeforeLeaveVisualAction(visualAction, temporarily);
            if (temporarily == false)
                Interrupt(callInfo => callInfo.LinkedVisualAction == visualAction);
            return resultCallbackHandled;
        }

        public AsyncOperationCallInfo ProcessOperationCallComplete(OperationAction operationAction)
        {
            lock (_callsInfo)
            {
                var callInfo = ExtractAsyncOperationCallInfo(operationAction);
                if (operationAction != null && 
                    callInfo != null && 
                    callInfo.LinkedVisualAction != null)
                {
                    // The finished call was already taken out of the list, so only other calls on
                    // the same visual action are interrupted.
                    Interrupt(tempCallInfo => callInfo.LinkedVisualAction == tempCallInfo.LinkedVisualAction);
                }
                if (callInfo == null || callInfo.LinkedVisualAction == null)
                    return null;

                _lastCompletedAsyncCallInfo = callInfo;
                return callInfo;
            }
        }

        private bool ProcessBeforeLeaveVisualAction(VisualAction visualAction, bool temporarily)
        {
            lock (_callsInfo)
            {
                // True only when the last completed call is linked to this visual action; a
                // temporary leave keeps it so a later check still sees it.
                if (_lastCompletedAsyncCallInfo == null || (_lastCompletedAsyncCallInfo.LinkedVisualAction != visualAction))
                    return false;

                if (temporarily == false)
                    _lastCompletedAsyncCallInfo = null;
                return true;
            }
        }

        private AsyncOperationCallInfo ExtractAsyncOperationCallInfo(OperationAction operationAction)
        {
            for (int i = 0; i < _callsInfo.Count; i++)
            {
                var callInfo = _callsInfo[i];
                if (callInfo.AsyncOperation == operationAction)
                {
                    _callsInfo.RemoveAt(i);
                    return callInfo;
                }
            }
            return null;
        }

        private void Interrupt(Func<AsyncOperationCallInfo, bool> canRemoveAndInterrupt)
        {
            lock (_callsInfo)
            {
                for (int i = 0; i < _callsInfo.Count; )
                {
                    var callInfo = _callsInfo[i];
                    if (canRemoveAndInterrupt(callInfo))
                    {
                        // The entry is removed before Interrupt is called, and the index only
                        // advances when nothing was removed, so no entry is skipped.
                        _callsInfo.RemoveAt(i);
                        callInfo.AsyncOperation.Interrupt();
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }
    }

    public class AsyncOperationCallInfo
    {
        public OperationAction AsyncOperation { get; set; }

        public VisualAction LinkedVisualAction { get; set; }
    }
}
