/*
 * Receives message broadcasts and posts them as system notifications. Static Notify helpers send
 * either one message or several joined by a separator marker. OnReceive collects both extras,
 * splits the joined list, makes sure the channel exists and posts one notification per message. A
 * message may carry a job id after a second marker, and tapping such a notification broadcasts a
 * Restart for that job to ExchangeIntentService.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using Alnotor.Warehouse.Compact.Services.Jobs;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse.Compact.Services
{
    [BroadcastReceiver(Name = "alnotor.warehouse.compact.services.NotificationService")]
    public class NotificationService : BroadcastReceiver
    {
        /// <summary>
        /// Same action string as ExchangeIntentService; the explicit component set in Notify is
        /// what routes these intents here.
        /// </summary>
        public const string ExtraKey = "com.alnotor.exchange.zalvavik";
        private const string CHANNEL_NAME = "Alnotor Platform";
        private const string CHANNEL_ID = "333";
        private const string NOTIFICATION_MESSAGE = "Message";
        private const string NOTIFICATION_MESSAGEs = "Messages";
        /// <summary>
        /// Message text containing either marker would be split by it.
        /// </summary>
        private const string NOTIFICATION_SEPARATOR = "%s$p%";
        private const string NOTIFICATION_ID_SEPARATOR = "%s$id%";

        /// <summary>
        /// Counter shared by all receiver instances in the process, so each broadcast gets fresh ids.
        /// </summary>
        private static int _notificationId = 0;

        public override void OnReceive(Context context, Intent intent)
        {
            List<string> messages = new List<string>();
            if (intent != null)
            {
                string message = intent.GetStringExtra(NOTIFICATION_MESSAGE);
                if (!string.IsNullOrEmpty(message))
                {
                    messages.Add(message);
                }
                string messagesAsLine = intent.GetStringExtra(NOTIFICATION_MESSAGEs);
                if (!string.IsNullOrEmpty(messagesAsLine))
                {
                    // Empty pieces are dropped, so a trailing or doubled separator adds nothing.
                    var msgs = messagesAsLine.Split(NOTIFICATION_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var m in msgs)
                    {
                        messages.Add(m);
                    }
                }
            }
            if (messages.Count > 0)
            {
                // Runs on every delivery; re-creating an existing channel with the same id does
                // not replace it.
                CreateNotificationChannel(context);
                foreach (var msg in messages)
                {
                    SendNotificationToChannel(CHANNEL_ID, CHANNEL_NAME, context.ApplicationInfo.Icon, msg, context, 0, true);
                }
            }
        }

        private void CreateNotificationChannel(Context context)
        {
            // Notification channels exist only from Android 8.0, so older versions skip this.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }
            var channelName = CHANNEL_NAME;
            var importance = NotificationImportance.Max;
            var channel = new NotificationChannel(CHANNEL_ID, channelName, importance);
            var notificationManager = (NotificationManager)context.GetSystemService(Service.NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }


        public void SendNotificationToChannel(string channelId, string contentTitle, int resourceIcon, string contentText, Context context, int priority, bool closeOnClick)
        {
            if (string.IsNullOrEmpty(contentText))
            {
                return;
            }
            string contentTextWork = contentText;
            string contentId = "";
            // For example, "Sync done%s$id%42" gives the text "Sync done" and the restart id "42";
            // text without the marker gets no restart action.
            var arrayString = contentTextWork.Split(NOTIFICATION_ID_SEPARATOR, StringSplitOptions.None);
            contentTextWork = arrayString[0];
            if (arrayString.Length > 1)
            {
                contentId = arrayString[1];
            }

            // Instantiate the builder and set notification elements
            var builder =
                new AndroidX.Core.App.NotificationCompat.Builder(context, channelId)
                .SetContentTitle(contentTitle)
                .SetSmallIcon(resourceIcon)
                .SetContentText(contentTextWork)
                .SetPriority(priority)
                .SetAutoCancel(closeOnClick);
            if (!string.IsNullOrEmpty(contentId))
            {
                // Request codes come from the low 28 bits of the clock, which stay non-negative.
                // This keeps pending intents from different milliseconds apart; with UpdateCurrent
                // a shared code would reuse one intent and overwrite its job id.
                int requestCode = (int)(JavaSystem.CurrentTimeMillis() & 0xfffffff);

                var intent = ExchangeIntentService.CreateRestartIntent(contentId);

                PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, 
                requestCode, intent, PendingIntentFlags.UpdateCurrent);
                builder.SetContentIntent(pendingIntent);
            }

            // Build the notification and issues it with notification manager.
            NotificationManagerCompat.From(context).Notify(_notificationId++, builder.Build());
        }

        /// <summary>
        /// Sends one message as is; only the id marker, if present, is interpreted.
        /// </summary>
        public static void Notify(string notification)
        {
            Notify(notification, false);
        }

        private static void Notify(string messages, bool many)
        {
            Intent intent = new Intent(NotificationService.ExtraKey);
            intent.SetComponent(new ComponentName(Application.Context, Java.Lang.Class.FromType(typeof(NotificationService))));
            if (many)
            {
                intent.PutExtra(NOTIFICATION_MESSAGEs, messages);
            }
            else
            {
                intent.PutExtra(NOTIFICATION_MESSAGE, messages);
            }
            Application.Context.SendBroadcast(intent);
        }

        /// <summary>
        /// Appends the job id to each message only while the job is incomplete and restart is
        /// requested. For example, messages A and B for job 7 become "A%s$id%7%s$p%B%s$id%7", which
        /// OnReceive splits back into two restartable notifications.
        /// </summary>
        public static void Notify(string id, JobResultInfo info)
        {
            if (info != null && info.Notifications != null && info.Notifications.Count > 0)
            {
                Notify(string.Join(NOTIFICATION_SEPARATOR, 
                    info.Notifications
                    .Select(x => (info.IsComplete || !info.RestartJobOnClickNotifications) ? x : x + NOTIFICATION_ID_SEPARATOR + id)), true);
            }
        }
    }
}
