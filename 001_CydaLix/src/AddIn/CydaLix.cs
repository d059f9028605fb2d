/*
 * Exposes the exchange service to COM under a fixed ProgId and relays its static events to the 1C
 * host as external events. The static constructor sets the log file and installs the statics
 * bridge before any instance is used. CreateInteropObject builds a KIZExchangeService and
 * subscribes three handlers to its static events. Each handler formats its payload and passes a
 * send action to StaticEvents_Handler, which logs the event, checks that the host's event sink
 * exists and sends under a lock.
 */
using System.Runtime.InteropServices;
using System;
using MelleVia.KIZ.DB;
using CydaLix;

namespace AddIn
{
	[ProgId("AddIn.CydaLix")]
    [Guid("1665D18F-3270-4BD8-AF8B-2E79D8358F98")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    
	public class CydaLix : AlnotorInterop
	{
		#region constructors
		public CydaLix()
		{
			
		}
        static CydaLix()
        {
            Log.FileName = "CydaLixAddIn_log.txt";
            AlnotorInteropStatics.Instance = new AlnotorApiInteropStatics();
        }	
		#endregion
        protected override object CreateInteropObject()
        {
            var res = new KIZExchangeService();


            KIZExchangeService.Static_ExchangeMessageRecived += new ExchangeMessageRecived(Gs1SimpleService_Static_ExchangeMessageRecived);
            KIZExchangeService.Static_ExchangeTaskStatusChanged += new ExchangeTaskStatusChanged(Gs1SimpleService_Static_ExchangeTaskStatusChanged);

            KIZExchangeService.Static_DownloadProgress += new DownloadProgress(Gs1SimpleService_Static_DownloadProgress);

            return res;
        }

        void Gs1SimpleService_Static_DownloadProgress(double percent)
        {
            StaticEvents_Handler("DownloadProgress", () =>
            {
                // Invariant culture keeps the decimal separator a period, so 42.5 is sent as
                // "42.5" whatever the machine's locale.
                _1C.Application.AsyncEvent.ExternalEvent("CydaLix", "ПрогрессЗагрузки", percent.ToString(System.Globalization.CultureInfo.InvariantCulture));
            });
        }

        void Gs1SimpleService_Static_ExchangeTaskStatusChanged(string taskGuid, GS1ExchangeTask.Statuses status)
        {
            StaticEvents_Handler("ExchangeTaskStatusChanged", () =>
            {
                // The payload joins the task GUID and the status enum's name with a pipe.
                _1C.Application.AsyncEvent.ExternalEvent("CydaLix", "ИзменениеСтатусаЗадачиОбмена", taskGuid + "|" + status);
            });
        }

        void Gs1SimpleService_Static_ExchangeMessageRecived(string message)
        {
            StaticEvents_Handler("ExchangeMessageRecived", () =>
            {
                _1C.Application.AsyncEvent.ExternalEvent("CydaLix", "СообщениеОбмена", message);
            });
        }
        #region Logic


        protected override void DisposeImpl()
        {
        }

        protected override void InitImpl()
        {
        }

        protected override void DoneImpl()
        {
        }
        #endregion


        /// <summary>
        /// Shared by all three event handlers, so logging, the null check and the lock apply the
        /// same way to every event sent to the host.
        /// </summary>
        private static void StaticEvents_Handler(string eventName, System.Threading.ThreadStart t)
        {
            if (KIZExchangeService.Static_DetailedLog)
                Log.Write(eventName + " event");

            // Without an event sink there is nowhere to deliver the event, so it is dropped
            // instead of throwing.
            if (_1C.Application.AsyncEvent == null)
            {
                if (KIZExchangeService.Static_DetailedLog)
                    Log.Write("Application.AsyncEvent is null!");
                return;
            }

            lock (_1C.Application.AsyncEvent) // Need because of AsyncEventLoop race condition
            {
                // Failures from the host call are logged and swallowed, so they do not propagate
                // back to the code that raised the exchange service event.
                try
                {
                    t.Invoke();
                }
                catch (Exception ex)
                {
                    Log.Write("_1C.Application.AsyncEvent.ExternalEvent", ex);
                }
            }


        }



    }
}
