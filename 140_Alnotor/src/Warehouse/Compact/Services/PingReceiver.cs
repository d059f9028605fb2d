using Android.Content;
using System;
using Alnotor;

namespace Alnotor.Warehouse.Compact.Services
{
    /// <summary>
    /// Forwards each broadcast as a plain event so the service can reset its countdown without the
    /// receiver knowing about the service.
    /// </summary>
    public class PingReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Событие. Вызывается при пробуждении монитора (получения интента)
        /// </summary>
        public event System.Action PingReceived;

        /// <summary>
        /// Пробуждение монитора
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="intent">Wakeup интент</param>
        public override void OnReceive(Context context, Intent intent)
        {
            // With no subscriber the intent is only logged.
            if (PingReceived is {})
                PingReceived();
            Log.Write("MSMonitorService: INTENT GOTTED", Log.LogType.Debug);
        }
    }
}
