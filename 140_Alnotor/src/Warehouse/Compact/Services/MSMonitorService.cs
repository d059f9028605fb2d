/*
 * Watchdog foreground service that relaunches the app when periodic pings stop arriving.
 * MainActivity calls the static Start method to launch it. On API 26 and later, OnCreate posts the
 * ongoing notification, registers a PingReceiver for the IntentPinger broadcast action and starts
 * a 30-second timer. Every received ping rebuilds that timer, so the timer only elapses after 30
 * seconds with no ping. When it does, RestartApplication either relaunches the app or stops the
 * service.
 */
using Android.App;
using Android.Content;
using System;
using Android.OS;
using Android.Runtime;
using Alnotor;
using Alnotor.CompactForms.CrashDetect;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Services.MonitorService;
using Notification = Android.App.Notification;

namespace Alnotor.Warehouse.Compact.Services
{
    [Service(Name = "com.alnotor.ZalvaVikv3.MSMonitorService")]
    public class MSMonitorService : Service
    {
        private readonly string appChannelId = "primary_notification_channel";
        private readonly int foregroundId = 1111;
        private readonly string appChannelName = "ZalvaVik Monitor";
        private System.Timers.Timer _timer;
        /// <summary>
        /// Watchdog window in milliseconds. With IntentPinger sending every 3000 ms, about ten
        /// pings normally land inside each 30000 ms window.
        /// </summary>
        private int _intervalForWaitingIntent = 30000; //30 секунд
        private PingReceiver _receiver;
        private static MainActivity _mainActivity;

        public override void OnCreate()
        {
            base.OnCreate();
            // The channel, foreground notification, receiver and timer are only set up from API 26
            // on. On older versions OnCreate does nothing beyond the base call.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                // Importance None keeps the required notification from alerting the user, and
                // Private visibility hides its content on a secure lock screen.
                NotificationChannel chan = new NotificationChannel(appChannelId, appChannelName, Android.App.NotificationImportance.None) { LockscreenVisibility = NotificationVisibility.Private };
                NotificationManager manager = (NotificationManager)GetSystemService(Context.NotificationService);

                if (manager == null)
                    Log.Write("Can not get notification service.", Log.LogType.Error);

                manager.CreateNotificationChannel(chan);

                Notification notification = new AndroidX.Core.App.NotificationCompat.Builder(this, appChannelId)
                    .SetOngoing(true)
                    .SetSmallIcon(ApplicationInfo.Icon)
                    .SetContentTitle(appChannelName)
                    .SetContentText("Started!")
                    .SetCategory(Notification.CategoryService)
                    .Build();

                // A service started through StartForegroundService must call StartForeground
                // shortly after starting, or the system stops it.
                StartForeground(foregroundId, notification);

                //// Регистрируем приемник
                _receiver = new PingReceiver();
                _receiver.PingReceived += OnPingReceived;
                BaseContext.RegisterReceiver(_receiver, new IntentFilter(IntentPinger.SendingIntent));
                    
                StartTimer();
            }
        }

        public static void Start(MainActivity mainActivity, bool isRestartedWithNativeCrash)
        {
            try
            {
                _mainActivity = mainActivity;
                Intent intent = new Intent(mainActivity, typeof(MSMonitorService));
                // After a restart caused by a native crash, the service is stopped before it is
                // started again below.
                if (isRestartedWithNativeCrash)
                    _mainActivity.StopService(intent);
                    
                if ((int)Build.VERSION.SdkInt >= 26)
                {
                    _mainActivity.StartForegroundService(intent);
                }
                else
                {
                    _mainActivity.StartService(intent);
                }
                Log.Write("MSMonitor started", Log.LogType.Debug);
            }
            catch (System.Exception e)
            {
                Log.Write("Error on MSMonitorService.Start", e, Log.LogType.Error);
            }
        }

        private void StartTimer()
        {
            // Stops any previous timer before replacing it, so each call restarts the full
            // 30-second countdown. System.Timers.Timer has AutoReset true by default, so without
            // pings RestartApplication runs again every 30 seconds.
            _timer?.Stop();
            _timer = new System.Timers.Timer();
            _timer.Elapsed += RestartApplication;
            _timer.Interval = _intervalForWaitingIntent;
            _timer.Enabled = true;
            _timer.Start();
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            base.OnStartCommand(intent, flags, startId);

            Log.Write("ON START COMMAND", Log.LogType.Debug);
            
            // Sticky asks the system to recreate the service after killing it.
            return StartCommandResult.Sticky;
        }

        private void RestartApplication(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                Log.Write("MSMonitorService: In RestartApplication", Log.LogType.Debug);
                // When CheckCrashDetectKey returns true, the launcher activity is started again.
                // Otherwise the service stops itself, and OnDestroy releases the timer.
                if (CrashDetector.CheckCrashDetectKey(BaseContext))
                {
                    Intent intent = BaseContext.PackageManager.GetLaunchIntentForPackage(BaseContext.PackageName);
                    // NewTask is needed to start an activity from a service context. SingleTop
                    // reuses the activity if it is already on top, and the RESTART extra marks
                    // this launch.
                    intent.AddFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                    intent.PutExtra("RESTART", true);
                    BaseContext.StartActivity(intent);
                }
                else
                {
                    StopSelf();
                }
                Log.Write("MSMonitorService: RestartApplication", Log.LogType.Debug);
            }
            catch (System.Exception ex)
            {
                Log.Write("Error on MSMonitor.RestartApplication", ex, Log.LogType.Error);
            }
        }

        private void OnPingReceived()
        {
            // Each ping pushes the restart another 30 seconds away.
            StartTimer();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Releases the timer so RestartApplication cannot fire after the service is gone.
            if (_timer is {})
            {
                _timer.Stop();
                _timer.Close();
                _timer.Dispose();
                _timer = null;
            }
            Log.Write("MSMonitorService: ON DESTROY", Log.LogType.Debug);
        }
    }
}
