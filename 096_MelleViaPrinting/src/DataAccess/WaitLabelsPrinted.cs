/*
 * Lets one process signal newly printed labels and others react to them, through two named global
 * events. NotifyLabelsPrinted is the print side, and Start launches two background threads on the
 * listening side. WaitEventProc waits on the events and, for each notification, increments a
 * counter under _lockEventQueue and sets _startEventQueueProcess. PrintedMessageDispatchProc wakes
 * on that signal and runs OnLabelsPrinted once per counted notification, so the callback never
 * runs on the waiting thread. Stop signals and joins the waiter first, then the dispatcher.
 */
using System;
using MelleVia;
using System.Threading;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security.Permissions;

namespace MelleVia.Printing.DataAccess
{
	public class WaitLabelsPrinted: IDisposable
	{
		const string NotifyPrintedEventName =
			"Global\\MelleVia.Printing.LabelsPrinted.630E4648-CCB8-4236-B2FA-23A6C2E7773F";
		const string NotifyPrintedEventNameCanWait =
			"Global\\MelleVia.Printing.LabelsPrintedCanWait.C9A6AB06-D12E-45ad-B8C8-845A4CB34A1F";

        Thread _labelsPrintedProcessor;
		Thread _waitLabelsPrintedThread;
		EventWaitHandle _requestStopPrintEvents;
		EventWaitHandle _requestStopDispatch;
        /// <summary>
        /// Notifications counted but not yet dispatched; read and changed only under
        /// _lockEventQueue.
        /// </summary>
        int _eventQueueCount;
        object _lockEventQueue;
        EventWaitHandle _startEventQueueProcess;

        public WaitLabelsPrinted()
        {
            _lockEventQueue = new object();
            _requestStopPrintEvents = new EventWaitHandle(false, EventResetMode.ManualReset);
            _requestStopDispatch = new EventWaitHandle(false, EventResetMode.ManualReset);
            // Auto-reset, so one Set wakes the dispatcher once; the counter, not this event,
            // records how many notifications are pending.
            _startEventQueueProcess = new EventWaitHandle(false, EventResetMode.AutoReset);
        }

        public LabelsPrinted OnLabelsPrinted{ get; set; }

        /// <summary>
        /// The print side's half, after labels are recorded: the printed event wakes the waiters, which then wait for the
        /// second event before they wait again; so the printed event stays set until they have woken, and is reset before
        /// the second event is set (it stays set until the next notification).
        /// </summary>
        public static void NotifyLabelsPrinted()
        {
            using (var printed = new EventWaitHandle(false, EventResetMode.ManualReset, NotifyPrintedEventName))
            using (var canWait = new EventWaitHandle(false, EventResetMode.ManualReset, NotifyPrintedEventNameCanWait))
            {
                canWait.Reset();
                printed.Set();
                Thread.Sleep(200);
                printed.Reset();
                canWait.Set();
            }
        }

        ~WaitLabelsPrinted()
        {
            Stop();
        }

        #region IDisposable Members
        public void Dispose()
        {
            Stop();
        }

        #endregion

        public void Start()
		{
			if (_waitLabelsPrintedThread != null)
				return;

            _requestStopPrintEvents.Reset();
			_requestStopDispatch.Reset();

			if (_labelsPrintedProcessor == null)
			{
				_labelsPrintedProcessor = new Thread(PrintedMessageDispatchProc) { IsBackground = true };
			}
			_labelsPrintedProcessor.Start();

			if (_waitLabelsPrintedThread == null)
			{
				_waitLabelsPrintedThread = new Thread(WaitEventProc) { IsBackground = true };
			}
            _waitLabelsPrintedThread.Start();
        }

        public void Stop()
        {
            if (_waitLabelsPrintedThread == null)
                return;

            // The waiter is stopped first, so no new counts arrive while the dispatcher shuts
            // down. Counts still pending when _requestStopDispatch is set may never be dispatched.
            _requestStopPrintEvents.Set();
            _waitLabelsPrintedThread.Join();
			_requestStopDispatch.Set();
			_labelsPrintedProcessor.Join();
			_startEventQueueProcess.Close();

            _requestStopPrintEvents.Close();
			_requestStopDispatch.Close();
			_waitLabelsPrintedThread = null;
			_labelsPrintedProcessor = null;
        }

        void WaitEventProc()
        {
			try
			{
				// Granting access to the World SID lets processes under other accounts open and
				// set these Global events.
				var rule = new EventWaitHandleAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
					EventWaitHandleRights.FullControl, AccessControlType.Allow);
				var securitySettings = new EventWaitHandleSecurity();
				securitySettings.AddAccessRule(rule);

				bool created;
				using (var waitEvent = new EventWaitHandle(false, EventResetMode.ManualReset,
					NotifyPrintedEventName, out created, securitySettings))
				using (var waitCanPrintEvent = new EventWaitHandle(false, EventResetMode.ManualReset,
					NotifyPrintedEventNameCanWait, out created, securitySettings))
				{
					// Index 0 is the stop event in both arrays, so 0 means stop and 1 means the
					// named event fired.
					var handles = new WaitHandle[] { _requestStopPrintEvents, waitEvent };
					var handlesSendPrinted = new WaitHandle[] { _requestStopPrintEvents, waitCanPrintEvent };

					while (true)
					{
						var index = WaitHandle.WaitAny(handles);
						if (index > 0)
						{
							// The printed event stays set until the notifier resets it, and
							// waiting here for the second event keeps one notification from being
							// counted many times. If 5 seconds pass without it, the notification
							// is counted anyway; only the stop event breaks the loop.
							index = WaitHandle.WaitAny(handlesSendPrinted, 5000);
							if (index != (int)WaitHandle.WaitTimeout)
							{
								if (index <= 0)
									break;
							}

							// The counter and the signal change together under the lock, so the
							// dispatcher never wakes to a signal without its count.
							lock (_lockEventQueue)
							{
								_eventQueueCount++;
								_startEventQueueProcess.Set();
							}
						}
						else
						{
							break;
						}
					}
				}
			}
			catch (Exception exc)
			{
				Log.Write("WaitLabelsPrinted.WaitEventProc exception: " + exc.Message);
			}
        }

		void PrintedMessageDispatchProc()
		{
			WaitHandle[] handles = new WaitHandle[] { _requestStopDispatch, _startEventQueueProcess };
			do 
			{
				var index = WaitHandle.WaitAny(handles);
				if (index > 0)
				{
					while (true)
					{
						lock (_lockEventQueue)
						{
							// Decrementing under the lock and calling outside it lets the waiter
							// keep counting while a callback runs.
							if (_eventQueueCount <= 0)
								break;

							_eventQueueCount--;
						}

						if (OnLabelsPrinted != null)
							OnLabelsPrinted();
						
						// Stop is checked between callbacks, so a long queue delays shutdown only
						// by the callback already running.
						if (_requestStopDispatch.WaitOne(0))
							break;
					}
				}
				else
				{
					break;
				}
			} while (true);
		}
	}
}
