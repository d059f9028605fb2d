/*
 * Static heartbeat that broadcasts the SendingIntent action every 3000 ms from one shared timer.
 * MSMonitorService's PingReceiver listens for that action to reset its watchdog. Start arms the
 * timer. Stop disposes the timer and sets it to null, after which Start finds no timer and sends
 * nothing.
 */
using Android.App;
using Android.Content;
using System.Timers;
using Alnotor;

namespace Alnotor.Warehouse.Compact.Services.MonitorService
{
    public class IntentPinger
    {
        private static Timer Timer = new Timer();
        public static readonly string SendingIntent = "com.alnotor.Pinger";
        private static int _pingInterval = 3000;

        public static void Start()
        {
            PingOnTimer();
        }

        public static void Stop()
        {
            if (Timer is {})
            {
                Timer.Stop();
                Timer.Close();
                Timer.Dispose();
                Timer = null;
            }
        }

        private static void PingOnTimer()
        {
            if (Timer is {})
            {
                Timer.Interval = _pingInterval;
                Timer.AutoReset = true;
                Timer.Elapsed += Ping;
                Timer.Enabled = true;
            }

            // Uses Application.Context because the class is static and holds no context of its
            // own.
            void Ping (object sender, ElapsedEventArgs e)
            {
                Application.Context.SendBroadcast(new Intent(IntentPinger.SendingIntent));
                Log.Write("IntentPinger: INTENT SENDED", Log.LogType.Debug);
            }
        }
    }
}
