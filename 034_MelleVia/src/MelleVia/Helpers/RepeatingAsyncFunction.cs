using System;
using System.Threading;

namespace MelleVia.Helpers
{
    /// <summary>
    /// Runs Function on a thread-pool thread, waiting RepeatDelay ms between calls until Stop
    /// cancels the token.
    /// </summary>
    public class RepeatingAsyncFunction
    {
        private CancellationTokenSource _cts;
        private int _repeatDelay;
        private readonly object _startLock = new object();

        /// <summary>
        /// Происходит, если в работе метода Function произошло исключение и обработчик ExceptionHandler установлен. 
        /// Если не задать обработчик, исключение вызовет <see cref="AppDomain.UnhandledException"/>. Обработчик, исключая сообщения в лог,
        /// решает, продолжать работу или остановиться.
        /// </summary>
        public Action<Exception, RepeatingAsyncFunction> ExceptionHandler;
            
        /// <summary>
        /// Запущена ли функция. Функцию можно запустить либо остановить несколько раз.
        /// </summary>
        public bool Started { get; private set; }

        /// <summary>
        /// Метод, который будет вызываться.
        /// </summary>
        public readonly Action<CancellationToken> Function;

        /// <summary>
        /// Задержка между вызовами Function. Если значение -1, то задержка бесконечная, повторять не нужно
        /// </summary>
        public int RepeatDelay
        {
            get
            {
                return _repeatDelay;
            }
            set
            {
                // -1 is Timeout.Infinite for WaitOne. The loop then waits until Stop, so Function
                // runs at most once after a start.
                if (value < -1)
                    throw new ArgumentOutOfRangeException("RepeatDelay");

                _repeatDelay = value;
            }
        }

        public RepeatingAsyncFunction(Action func, int repeatDelay) : this(ct => func(), repeatDelay)
        {
        }

        public RepeatingAsyncFunction(Action<CancellationToken> func, int repeatDelay)
        {
            Function = func;
            RepeatDelay = repeatDelay;
        }

        /// <summary>
        /// Запустить повторяемый метод.
        /// </summary>
        /// <param name="instantly">Если true - метод будет вызван при запуске. Если false - первый вызов(через Function) произойдет через interval.</param>
        public void Start(bool instantly = true)
        {
            if (Started)
                return;

            lock (_startLock)
            {
                if (Started)
                    return;

                _cts = new CancellationTokenSource();
                ThreadPool.QueueUserWorkItem(ct =>
                    {
                        var realCt = (CancellationToken)ct;
                        if (!instantly)
                            realCt.WaitHandle.WaitOne(_repeatDelay);
                        if (realCt.IsCancellationRequested)
                            return;

                        do
                        {
                            try
                            {
                                // Reads _cts when each call runs, not the token captured at start.
                                // After a Stop followed by a Start, an older loop still running
                                // passes it the newer token.
                                Function(_cts.Token);
                            }
                            catch (Exception ex)
                            {
                                if (ExceptionHandler == null)
                                    throw;

                                ExceptionHandler(ex, this);
                            }
                        } while (!realCt.IsCancellationRequested && //Остановить зацикливание
                                  !realCt.WaitHandle.WaitOne(_repeatDelay) //Не спим, если Stop
                            );
                    }, _cts.Token);

                Started = true;   
            }
        }

        public void Stop()
        {
            if (!Started)
                return;

            // Cancel only signals. Function may still be running when Stop returns, and it will
            // see the request only through its token.
            lock (_startLock)
            {
                _cts.Cancel();
                Started = false;   
            }
        }
    }
}
