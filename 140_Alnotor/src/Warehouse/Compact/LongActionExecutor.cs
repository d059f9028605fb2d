using System;
using System.Threading;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Класс для выполнения в отдельном потоке длительных действий, 
    /// автоматически отображающий окно прогресса выполнения при долгом выполнении.
    /// Реализует регулировку выполнения - нельзя запустить новое действие, пока выполняется 
    /// старое или ждет таймаута на окно прогресс-бара.
    /// </summary>
    class LongActionExecutor : IDisposable
    {
        private Thread _actionExecuteThread;
        private ManualResetEvent _actionCompleteEvent;
        private static int _inLongActionExecuteCounter = 0;
        private Func<bool> _onCancel;

        /// <summary>
        /// Признак наличия запущенных долгих операций. Статический счетчик инкрементируется
        /// в момент запуска RunLongAction и декрементируется в момент завершения действия.
        /// </summary>
        public static bool InLongActionExecute
        {
            // The counter is static, so this reports actions from every executor instance.
            get { return _inLongActionExecuteCounter > 0; }
        }

        /// <summary>
        /// Не даст перейти к выполнению следующих операций, пока идет длительное выполнение. 
        /// По истечению таймаута вернет true, если к этому моменту выполнение не завершилось
        /// </summary>
        /// <param name="timeout">таймаут</param>
        public static bool WaitForNoLongActionExecute(int timeout)
        {
            var batchStart = DateTime.Now;
            while (InLongActionExecute)
            {
                // The loop spins without sleeping until the counter reaches zero; true means the
                // timeout passed with an action still running, false means none is running.
                if ((DateTime.Now - batchStart).TotalMilliseconds > timeout)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Запуск длительного действия в отдельном потоке
        /// </summary>
        /// <param name="action">Действие</param>
        /// <param name="onCancel">Обработчик отмены, возвращает true, 
        /// если отмена подтверждается
        /// </param>
        public void RunLongAction(System.Action action, Func<bool> onCancel, 
            bool waitActionComplete = false, int progressDelay = 1000, bool showProgressDialog = true)
        {
            // Дожидаемся предыдущего выполнения:
            WaitPreviousLongActionComplete();
            _onCancel = onCancel;

            // The event is created once per instance and reused; after Dispose a new one is made
            // on the next run.
            if (_actionCompleteEvent == null)
            {
                _actionCompleteEvent = new ManualResetEvent(false);
            }
            else
            {
                _actionCompleteEvent.Reset();
            }

            // Incremented before the thread starts so InLongActionExecute is already true when
            // RunLongAction returns.
            Interlocked.Increment(ref _inLongActionExecuteCounter);

            _actionExecuteThread = new Thread(() =>
            {
                try
                {
                    if (showProgressDialog)
                    {
                        // Запускаем в пуле потоков отрисовку окна прогресса:
                        ThreadPool.QueueUserWorkItem((_) =>
                        {
                            // Если действие не завершилось за progressDelay, показываем окно прогресса:
                            if (!_actionCompleteEvent.WaitOne(progressDelay))
                            {
                                // Запускаем диалог с отображением состояния выполнения действия, 
                                // мы сюда попадаем только, когда действие выполняется дольше progressDelay
                                ShowProgressDialog();
                            }
                        });
                    }

                    try
                    {
                        // Основное действие выполняется в отдельной нити
                        action();
                    }
                    catch (ThreadAbortException)
                    {
                        // ResetAbort cancels the re-raise of ThreadAbortException, so execution
                        // continues to hide the dialog and set the completion event.
                        Thread.ResetAbort(); // прерывание через RunProgressCancel
                    }
                    catch (Exception ex)
                    {
                        Log.Write("LongActionExecutor.RunLongAction action execute failed", ex);
                    }

                    HideProgressDialog();
                    // Releases waiters in WaitPreviousLongActionComplete and the
                    // waitActionComplete branch, and tells the pooled progress task that the
                    // action finished before progressDelay.
                    try { _actionCompleteEvent?.Set(); } catch (ObjectDisposedException) { }
                }
                finally
                {
                    // Decrement sits in finally so InLongActionExecute drops back even when the
                    // thread is aborted or hiding the dialog throws.
                    Interlocked.Decrement(ref _inLongActionExecuteCounter);
                }
            });

            // A background thread does not keep the process alive when the app exits.
            _actionExecuteThread.IsBackground = true;
            _actionExecuteThread.Start();

            if (waitActionComplete)
            {
                // Blocks the caller until the action ends or RunProgressCancel sets the event.
                _actionCompleteEvent.WaitOne();
            }
        }

        /// <summary>
        /// Отменяет операцию (если есть).
        /// Применять с большой осторожностью, только когда нам нужно немедленно прервать выполнения операции. 
        /// Если мы перед этим использовали RunLongAction, например, данные выгрузки, то 
        /// необходимо дополнительно проанализировать и остановить нижние операции.
        /// </summary>
        public bool RunProgressCancel()
        {
            if (_actionExecuteThread == null)
            {
                return false;
            }

            try
            {
                if (_actionExecuteThread.IsAlive)
                {
                    _actionExecuteThread.Abort();
                    return true;
                }
            }
            catch
            {
                // No Action
            }
            finally
            {
                // Set runs even when the thread was not alive or Abort threw, so a following
                // RunLongAction never blocks on the event.
                _actionCompleteEvent.Set();
            }

            return false;
        }

        private void ProgressDialogCustom_Cancel(object sender, CancelEventArgs e)
        {
            // Cancelling the dialog is refused when the onCancel handler returns false.
            e.Cancel = !_onCancel.Invoke();
        }

        private void WaitPreviousLongActionComplete()
        {
            if (_actionCompleteEvent != null)
            {
                _actionCompleteEvent.WaitOne();
            }
        }

        private void ShowProgressDialog()
        {
            // Removing first keeps a single subscription if Show is reached more than once for
            // this instance.
            ProgressDialogCustom.Cancel -= ProgressDialogCustom_Cancel;
            ProgressDialogCustom.Cancel += ProgressDialogCustom_Cancel;
            ProgressDialogCustom.Show("", null);
            FormStack.OwnerForm.HideSoftInput();
        }

        private void HideProgressDialog()
        {
            // Unsubscribes so a late dialog cancel after completion does not call onCancel.
            ProgressDialogCustom.Cancel -= ProgressDialogCustom_Cancel;
            ProgressDialogCustom.Hide("");
        }

        public void Dispose()
        {
            if (_actionCompleteEvent != null)
            {
                _actionCompleteEvent.Dispose();
                _actionCompleteEvent = null;
            }
        }
    }
}
