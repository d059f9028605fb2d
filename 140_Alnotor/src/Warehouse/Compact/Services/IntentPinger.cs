/*
 * Broadcasts a fixed ping intent carrying this app's package name every 3000 ms from a
 * System.Timers timer, between Start and Stop.
 */
using Android.App;
using Android.Content;
using System.Timers;

namespace Alnotor.Warehouse.Compact.Services
{
    public class IntentPinger
    {
        private static int _pingInterval = 3000;

        private static Timer _timer;

        private static Intent _sendingIntent;

        static IntentPinger()
        {
            _sendingIntent = new Intent("com.alnotor.ping");
            _sendingIntent.PutExtra("PACKAGE_NAME", Application.Context.PackageName);
        }

        public static void Start()
        {
            InitializeTimer();
        }

        public static void Stop()
        {
            // Does nothing when no timer exists, and clears the field so Start can create a new
            // one.
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Close();
                _timer.Dispose();
                _timer = null;
            }
        }

        private static void InitializeTimer()
        {
            void Ping(object sender, ElapsedEventArgs e)
            {
                // Sends a copy of the template intent; the Elapsed handler runs on a thread-pool
                // thread.
                Application.Context.SendBroadcast(new Intent(_sendingIntent));
                Log.Write($"IntentPinger: INTENT SENDED", Log.LogType.Debug);
            }

            _timer = new Timer();
            _timer.Interval = _pingInterval;
            _timer.AutoReset = true;
            _timer.Elapsed += Ping;
            _timer.Enabled = true;
        }
    }
}
