/*
 * Runs Function repeatedly on one thread-pool thread, waiting RepeatDelay ms between calls, until
 * Stop cancels the token for that run. Start and Stop check Started before and inside a lock, so a
 * second Start while running does nothing. Every wait is on the token's handle, so cancellation
 * ends it early. A RepeatDelay of -1 waits without limit, so with immediately true Function runs
 * once and the loop then idles until Stop.
 */
using System;
using System.Threading;


namespace Alnotor.Warehouse.Compact.Utils
{
    public class RepeatingAsyncFunction
    {
        private readonly object _startLock = new object();
        
        private int _repeatDelay;
        private CancellationTokenSource _cts;

        public bool Started { get; private set; }

        public int RepeatDelay
        {
            get => _repeatDelay;
            set
            {
                if (value < -1) throw new ArgumentOutOfRangeException("RepeatDelay");
                _repeatDelay = value;
            }
        }

        public Action<Exception, RepeatingAsyncFunction> ExceptionHandler;
        public Action<CancellationToken> Function;

        public RepeatingAsyncFunction(System.Action func, int repeatDelay) : this(ct => func(), repeatDelay)
        {}

        public RepeatingAsyncFunction(Action<CancellationToken> func, int repeatDelay)
        {
            Function = func;
            RepeatDelay = repeatDelay;
        }

        public void Start(bool immediately = true)
        {
            if (Started) return;
            lock (_startLock)
            {
                if (Started) return;
                _cts?.Cancel();
                _cts = new CancellationTokenSource();

				ThreadPool.QueueUserWorkItem(ct =>
				{
					var cancellationToken = (CancellationToken) ct;

					// With immediately false, the first call waits one RepeatDelay and is skipped
					// if cancellation arrives in the meantime.
					if (!immediately) cancellationToken.WaitHandle.WaitOne(_repeatDelay);
					if (cancellationToken.IsCancellationRequested) return;

					do
					{
						try
						{
							Log.Write("RepeatingAsyncFunction Start call Function", Log.LogType.Trace);
							Function(cancellationToken);
						}
						catch (Exception ex)
						{
							// Without a handler the loop ends and is marked as no longer started.
							if (ExceptionHandler == null)
							{
								Log.Write("RepeatingAsyncFunction Function failed: " + ex, Log.LogType.Trace);
								lock (_startLock)
								{
									// Only the current run may clear Started; a failing loop from
									// an earlier Start leaves a newer run's flag alone.
									if (_cts != null && _cts.Token == cancellationToken) Started = false;
								}
								return;
							}
							ExceptionHandler(ex, this);
						}
						
					} while (!cancellationToken.IsCancellationRequested && !cancellationToken.WaitHandle.WaitOne(_repeatDelay));

				}, _cts.Token);

				Started = true;
            }
        }

        public void Stop()
        {
            if (!Started) return;
            lock (_startLock)
            {
                if (!Started) return;
                _cts.Cancel();
                Started = false;
            }
        }
    }
}
