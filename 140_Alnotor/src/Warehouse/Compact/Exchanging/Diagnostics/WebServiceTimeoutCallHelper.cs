namespace Alnotor.Warehouse.Compact.Exchanging.Diagnostics
{
	/// <summary>
	/// WebService call helper - temporary placed to prevent "Network operation timed out" bug on some Honeywell CK3R devices (Android 6)
	/// </summary>
	public class WebServiceTimeoutCallHelper
	{
		private System.Threading.ThreadStart _call;
		private int _timeout;
		private string _id;
		/// <summary>
		/// Shared by all instances and guarded by locking on itself, so a second call with the same
		/// id is skipped until the first removes its entry.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, bool> _callStarted = new System.Collections.Generic.Dictionary<string, bool>();

		/// <summary>
		/// WebService call helper - temporary placed to prevent "Network operation timed out" bug on some Honeywell CK3R devices (Android 6)
		/// </summary>
		/// <param name="call">Call</param>
		/// <param name="timeout">Timeout, 1 sec == 1000 msec</param>
		public WebServiceTimeoutCallHelper(System.Threading.ThreadStart call, int timeout, string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				throw new System.ArgumentNullException(nameof(id));
			}
			this._call = call;
			this._timeout = timeout;
			this._id = id;

		}

		/// <summary>
		/// Call invoke
		/// </summary>
		public void Call()
		{
			// Set only after the call returns normally; if the call is skipped as a
			// duplicate, this stays false and the caller waits out the full timeout.
			var done = false;
			System.Exception error = null;

			System.Threading.ThreadPool.QueueUserWorkItem(x =>
			{
				lock (_callStarted)
				{
					if (_callStarted.ContainsKey(_id) && _callStarted[_id])
					{
						// same method is already running, but some previous call wasn't finished
						return;
					}

					_callStarted[_id] = true;
				}

				try
				{
					_call();
					done = true;
				}
				catch (System.Exception ex)
				{
					//passed back to the waiting caller
					error = ex;
				}

				lock (_callStarted)
				{
					_callStarted.Remove(_id);
				}
			});

			var start = System.DateTime.Now;

			while (!done && error == null)
			{
				// The worker keeps running after the timeout is thrown; only the waiting stops.
				if ((System.DateTime.Now - start).TotalMilliseconds > _timeout)
				{
					throw new System.TimeoutException(LR.Get("The response time is exceeded."));
				}

				// Polls every 50 ms, so a call may be seen as done up to about 50 ms late.
				System.Threading.Thread.Sleep(50);
			}

			if (error != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
			}
		}
	}
}
