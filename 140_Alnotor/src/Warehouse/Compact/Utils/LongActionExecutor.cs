/*
 * Runs an action on a dedicated background thread started from a thread-pool task, and signals its
 * end through a ManualResetEvent that the next call waits on for up to 10 seconds. If the event is
 * still unset after progressDelay, a progress dialog is shown, and it is hidden when the action
 * ends. A static counter shared by all instances tracks running actions for InLongActionExecute
 * and WaitForNoLongActionExecute. CancelLongAction cancels the per-run token, whose registration
 * aborts the thread, and the dialog's cancel event consults the onCancel callback.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact.Utils
{
    public class LongActionExecutor : IDisposable
    {
        private ManualResetEvent _actionCompleteEvent;
        private Func<bool> _onCancel;
        /// <summary>
        /// Shared by all instances: raised when a run's task starts and lowered in the worker
        /// thread's final block, so it counts actions across every executor.
        /// </summary>
        private static int _inLongActionExecuteCounter;
        private volatile bool progressShown;
        private CancellationTokenSource cancelationTokenSource;

        public static bool InLongActionExecute => _inLongActionExecuteCounter > 0;

        /// <summary>
        /// Returns true when the timeout elapses with actions still running and false once none
        /// run, polling about every millisecond. Example: timeout 500 while an action runs for 2 s
        /// gives true after roughly 500 ms.
        /// </summary>
        public static bool WaitForNoLongActionExecute(int timeout)
        {
            var st = DateTime.Now;
            while (InLongActionExecute)
            {
                if ((DateTime.Now - st).TotalMilliseconds > timeout)
                    return true;
                Thread.Sleep(1);
            }
            return false;
        }

        /// <summary>
        /// Выполняет длительное действие 
        /// </summary>
        /// <param name="action">Выполняемое действие</param>
        /// <param name="onCancel">функция проверки отмены синхронной работы Если функция вернет false, то работа прервется</param>
        /// <param name="waitActionComplete">Ожидать ли завершения текущей работы</param>
        /// <param name="progressDelay">Задержка после которой будет показан экран с сообщением о том что идет выполнение работы</param>
        /// <param name="showProgressDialog">Показывать ли экран с сообщением </param>
        public void RunLongAction(System.Action action, Func<bool> onCancel, bool waitActionComplete = false, int progressDelay = 1000, bool showProgressDialog = true)
        {
            // The lock covers only creating or resetting the completion event. A second call waits
            // up to 10 s for the previous run, and on timeout it logs and continues anyway.
            lock(_lockExecutor)
            {
                if (_actionCompleteEvent == null)
                    _actionCompleteEvent = new ManualResetEvent(false);
                else 
                {
                    //по идее нужно ждать завершения предыдущей операции , но может больше 10с
                    if (!_actionCompleteEvent.WaitOne(10000))//ждем завершения предыдущей операции не больше 10с
                        Log.Write(LR.GetLog("Waiting for the previous RunLongAction timeout"), Log.LogType.Error);
                    // Reset so that this run's progress watcher waits for this run's completion,
                    // not the previous one's.
                    _actionCompleteEvent.Reset();
                }


            }
            
            // Replaced on every call, so the dialog cancel handler always uses the latest
            // callback.
            _onCancel = onCancel;
            System.Threading.Tasks.Task.Run(() =>
            {
                // The counter rises only when the task actually runs, so InLongActionExecute can
                // still read false just after RunLongAction returns.
                Interlocked.Increment(ref _inLongActionExecuteCounter);
                progressShown = false;
                if (showProgressDialog)
                {
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        try
                        {
                            // Example: with progressDelay 1000 and an action lasting 300 ms, the
                            // event is set first, WaitOne returns true and no dialog appears.
                            // Errors here, such as a disposed event, are swallowed.
                            if (_actionCompleteEvent != null && !_actionCompleteEvent.WaitOne(progressDelay))
                            {
                                ShowProgressDialog();
                                // Recorded so the worker's final block knows it must hide the
                                // dialog.
                                progressShown = true;

                            }
                        }
                        catch (Exception)
                        {}
                    });
                }
                try
                {
                    System.Console.WriteLine("Long Action start action");
                    // A fresh token source per run, stored in the field that CancelLongAction
                    // reads.
                    cancelationTokenSource = new CancellationTokenSource();
                    var cancelationToken = cancelationTokenSource.Token;
                    // A dedicated thread rather than a pool thread, so the cancellation
                    // registration can abort it.
                    Thread thread = new Thread(() =>
                    {
                        try
                        {
                            // Cancellation and abort end the run quietly; any other exception is
                            // logged.
                            action();
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (ThreadAbortException)
                        {
                            System.Console.WriteLine("Long Action catch action");
                        }
                        catch (Exception ex)
                        {
                            Log.Write(ex);
                        }
                        finally
                        {
                            try
                            {
                                // Clearing the source makes CancelLongAction return false once the
                                // run has finished.
                                cancelationTokenSource.Dispose();
                                cancelationTokenSource = null;
                                if (progressShown)
                                {
                                    try
                                    {
                                        HideProgressDialog();
                                    }
                                    catch (Exception)
                                    { }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Write("LongActionExecutor.RunLongAction exception in finally", ex, Log.LogType.Error);
                            }
                            finally
                            {
                                // Placed in an inner finally so the counter and the event are
                                // updated even if hiding the dialog throws; setting an already
                                // disposed event is ignored.
                                Interlocked.Decrement(ref _inLongActionExecuteCounter);
                                try { _actionCompleteEvent?.Set(); } catch (ObjectDisposedException) { }
                            }
                        }
                    });
                    cancelationToken.Register(() => { thread.Abort(); });
                    // Background, so the thread does not keep the process alive.
                    thread.IsBackground = true;
                    thread.Start();
                }
                catch (OperationCanceledException)
                {
                }
                catch (ThreadAbortException)
                {
                    System.Console.WriteLine("Long Action catch action");
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("Long Action catch action");
                    Log.Write("LongActionExecutor.RunLongAction action execute failed", ex, Log.LogType.Error);
                }
                finally
                {
                    System.Console.WriteLine("Long Action end action");
                }
            })
            .ConfigureAwait(false);
        }

        /// <summary>
        /// Returns false when no run is active or Cancel throws; true only means the cancellation
        /// was requested.
        /// </summary>
        public bool CancelLongAction()
        {
            if (cancelationTokenSource == null)
                return false;

            try
            {
                cancelationTokenSource.Cancel(false);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Only the completion event is released; the next RunLongAction creates a new one.
        /// </summary>
        public void Dispose()
        {
            if (_actionCompleteEvent != null)
            {
                _actionCompleteEvent.Dispose();
                _actionCompleteEvent = null;
            }
        }

        void ProgressDialogCustom_Cancel(object sender, global::Alnotor.CompactForms.CancelEventArgs e)
        {
            // e.Cancel becomes true exactly when the latest onCancel returns false.
            e.Cancel = !_onCancel();
        }

        private void ShowProgressDialog()
        {
            // Unsubscribing first keeps repeated shows from attaching the handler twice.
            ProgressDialogCustom.Cancel -= ProgressDialogCustom_Cancel;
            ProgressDialogCustom.Cancel += ProgressDialogCustom_Cancel;
            ProgressDialogCustom.Show("");
            FormStack.OwnerForm.HideSoftInput();
        }

        private void HideProgressDialog()
        {
            ProgressDialogCustom.Cancel -= ProgressDialogCustom_Cancel;
            ProgressDialogCustom.Hide("");
        }
        #region lock form using

        /// <summary>
        /// Per instance, so only calls on the same executor are serialized when they create or
        /// reset the completion event.
        /// </summary>
        object _lockExecutor = new object();

        #endregion lock form using
    }
}
