/*
 * Helpers for services: starting a foreground service with a notification, broadcasting a
 * show-message request, and asking for runtime permissions through RequestPermissionActivity.
 * StartForeground creates a silent notification channel on Android O and up and returns it, or
 * returns null on older versions. RequestPermissions starts the permission activity and signals
 * the caller's ManualResetEvent when the request ends: at once if nothing was missing, otherwise
 * from a background thread that waits for the activity's result. The event signals completion, not
 * success, so callers must check the permissions themselves.
 */
namespace Alnotor.Compact.API23Plus.Utils
{
    using System.Threading;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using System;
    using Android.Content.PM;

    /// <summary>
    /// Класс предназначен для хранения методов, используемых в сервисах
    /// </summary>
    public class ServiceUtils
    {
        public const string SHOW_MESSAGE_INTENT_ACTION = "com.alnotor.plugins.showMessage";
        public const string SHOW_MESSAGE_INTENT_PERMISSION = "com.alnotor.PluginPermission";
        public const string SHOW_MESSAGE_INTENT_CAPTION_KEY = "caption";
        public const string SHOW_MESSAGE_INTENT_TEXT_KEY = "message";

        /// <summary>
        /// Возвращает экземпляр созданного NotificationChannel 
        /// </summary>
        public static NotificationChannel StartForeground(
                Service service,
                int foregroundId,
                string appChannelId,
                string appChannelName,
                int icon,
                string title,
                string text)
        {
            // Uses the special-use foreground service type, which StartForegroundSafe applies only
            // on UpsideDownCake and later.
            return StartForeground(service, foregroundId, appChannelId, appChannelName, icon, title, text,
                ForegroundService.TypeSpecialUse);
        }

        public static NotificationChannel StartForeground(
                Service service,
                int foregroundId,
                string appChannelId,
                string appChannelName,
                int icon,
                string title,
                string text,
                ForegroundService foregroundServiceType)
        {
            NotificationManager notificationManager =
                service.GetSystemService(Context.NotificationService) as NotificationManager;
            // Thrown before any notification work, so no channel is created when the manager is
            // missing.
            if (notificationManager == null)
            {
                throw new InvalidOperationException(LR.Get("Can not get notification service."));
            }

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // Importance None with private lockscreen visibility; creating a channel that
                // already exists with this id keeps using it.
                NotificationChannel appChannel =
                    new NotificationChannel(appChannelId, appChannelName, NotificationImportance.None)
                    {
                        LockscreenVisibility = NotificationVisibility.Private
                    };
                notificationManager.CreateNotificationChannel(appChannel);

                Notification notification = new Notification.Builder(service, appChannelId)
                    .SetOngoing(true)
                    .SetSmallIcon(icon)
                    .SetContentTitle(title)
                    .SetContentText(text)
                    .SetCategory(Notification.CategoryService)
                    .Build();
                StartForegroundSafe(service, foregroundId, notification, foregroundServiceType);
                return appChannel;
            }

            // Before O no channel exists, so the builder takes no channel id and the method
            // returns null.
            Notification oldNotification = new Notification.Builder(service)
                .SetOngoing(true)
                .SetSmallIcon(icon)
                .SetContentTitle(title)
                .SetContentText(text)
                .Build();
            StartForegroundSafe(service, foregroundId, oldNotification, foregroundServiceType);
            return null;
        }

        private static void StartForegroundSafe(
                Service service,
                int foregroundId,
                Notification notification,
                ForegroundService foregroundServiceType)
        {
            try
            {
                // The service type overload is called only from UpsideDownCake up; earlier
                // versions ignore foregroundServiceType.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.UpsideDownCake)
                {
                    service.StartForeground(foregroundId, notification, foregroundServiceType);
                }
                else
                {
                    service.StartForeground(foregroundId, notification);
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so the caller cannot tell whether the service
                // really went to the foreground.
                Log.LogCat("StartForegroundSafe error " + e);
            }
        }

        /// <summary>
        /// Отправка широковещательного запроса на вывод сообщения
        /// </summary>
        /// <param name="context">Контекст, с которого нужно отсылать информер</param>
        /// <param name="caption">Заголовок информера</param>
        /// <param name="message">Текст информера</param>
        public static void ShowMessageIntent(Context context, string caption, string message)
        {
            try
            {
                Intent intent = new Intent(SHOW_MESSAGE_INTENT_ACTION);
                intent.PutExtra(SHOW_MESSAGE_INTENT_CAPTION_KEY, caption);
                intent.PutExtra(SHOW_MESSAGE_INTENT_TEXT_KEY, message);

                if (context != null)
                {
                    // Only receivers holding SHOW_MESSAGE_INTENT_PERMISSION get the broadcast; a
                    // null context sends nothing and raises no error.
                    context.SendBroadcast(intent, SHOW_MESSAGE_INTENT_PERMISSION);
                }
            }
            catch (Exception error)
            {
                Log.Write(error);
            }
        }

        public static bool WillWait;

        /// <summary>
        /// Производит запрос прав на список пермишенов <paramref name="permissionsList"/>
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="mre">При помощи этого объекта вызывающий поток будет уведомлен об окончании запроса прав</param>
        /// <param name="permissionsList">Список пермишенов</param>
        public static void RequestPermissions (Context context, ManualResetEvent mre, string[] permissionsList = null) {
            // With no list given, the two external storage permissions are requested.
            if (permissionsList == null) {
                permissionsList = new string[] {
                        "android.permission.WRITE_EXTERNAL_STORAGE",
                        "android.permission.READ_EXTERNAL_STORAGE"
                    };
            }

            // если на премишен требуют права, но из сервиса разрешение не запросить - запрашиваем разрешение
            // из отдельного активити
            Android.Util.Log.Debug("PERMISS", "request enter");
            // context не должен быть эпликацией!
            string guid = RequestPermissionActivity.Run(
                      LR.Get("Request for scanner support service permissions"),
                      context,
                      permissionsList);
            // A non-empty guid means the activity was started, so waiting is moved off the calling
            // thread to keep it from blocking.
            if (!string.IsNullOrEmpty(guid)) {
                Android.Util.Log.Debug("PERMISS", "starting thread");
                // A background thread does not keep the process alive if the wait never ends.
                var t = new Thread(new ThreadStart(delegate {
                            WaitFor(guid, mre);
                        })) { IsBackground = true, Name = "activityStarter" };
                t.Start();
                // и ждем результата запроса прав из другого треда
            }
            else {
                Android.Util.Log.Debug("PERMISS", "permissions already ok");
                if (mre != null) {
                    // Nothing was missing or the SDK is below M, so the caller is released at
                    // once.
                    mre.Set();
                }
            }
        }

        public static void ShowMessage(Context context, string title, string text) {
            // Only starts RequestPermissionActivity in message mode; unlike ShowMessageIntent, it
            // sends no broadcast.
            RequestPermissionActivity.RunMessage(context, title, text);
        }

        /// <summary>
        /// Runs on the worker thread from RequestPermissions and blocks until the activity
        /// finishes.
        /// </summary>
        private static void WaitFor(string guid, ManualResetEvent mre) {
            Android.Util.Log.Debug("PERMISS", "entering wait");
            if (!RequestPermissionActivity.WaitForPermissionRequestResult(guid)) {
                Android.Util.Log.Debug("PERMISS", "no permissions granted");
                // A failure while writing the log is ignored, so the event below is still set.
                try {
                    Log.Write(
                     LR.Get("You didn't get the necessary permissions for the service to work."));
                }
                catch (System.Exception) {
                }
                if (mre != null) {
                    mre.Set();
                }
            }
            else {
                Android.Util.Log.Debug("PERMISS", "got permissions");
                Log.Write("got permissions");
                if (mre != null) {
                    mre.Set();
                }
            }
        }
    }

	/// <summary>
	/// Subclasses the generated Android resource designer class without adding members, so its
	/// inherited static constants can be reached through the name Resource in this namespace.
	/// </summary>
	public class Resource : _Microsoft.Android.Resource.Designer.Resource
	{
		public Resource()
		{
		}
	}
}
