/*
 * Runs as a started, unbound service. Start requests it only when no instance is recorded,
 * OnStartCommand records the instance, and Stop calls StopSelf and clears it. NotSticky means the
 * system does not recreate the service after killing it.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace BraroLin.UnitechEA360Plugin
{
    [Service(Enabled = true, Exported = false)]
    public class BroadcastQueueService : Service
    {
        private static BroadcastQueueService _instance;

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public static void Start()
        {
            if (_instance == null)
            {
                Application.Context.StartService(new Intent(Application.Context, typeof(BroadcastQueueService)));
            }
        }

        public static void Stop()
        {
            _instance?.StopSelf();
            _instance = null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            _instance = this;
            return StartCommandResult.NotSticky;
        }

        public override void OnDestroy()
        {
        }
    }
}
