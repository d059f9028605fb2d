/*
 * Receives job-control broadcasts and keeps the exchange work schedule in step with the job list.
 * Static helpers send explicit intents with an action type, job id and job class, and OnReceive
 * then starts, finishes or restarts a job, or only checks the schedule. Start and finish change
 * ExchangeJobManager's job set under a shared lock, then call Check. Check keeps one 15-minute
 * periodic ExchangeWorker while jobs exist and cancels it once none remain.
 */
using Android.App;
using Android.Content;
using Android.Preferences;
using AndroidX.Work;
using Alnotor.Warehouse.Compact.Services.Jobs;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Services
{
    /// <summary>
    /// Not exported, so other apps cannot deliver to it; every intent built below also names this
    /// component explicitly.
    /// </summary>
    [BroadcastReceiver(Name = "alnotor.warehouse.compact.services.ExchangeIntentService", Exported = false)]
    [IntentFilter(new[] { ExtraKey }, Priority = 1000)]
    public class ExchangeIntentService : BroadcastReceiver
    {
        // Action string of every intent this class sends. NotificationService uses the same
        // string, so the explicit component is what separates the two receivers.
        public const string ExtraKey = "com.alnotor.exchange.zalvavik";
        // Unique work name: WorkManager keeps at most one periodic exchange task under it.
        private const string JOB_TAG = "ZalvaVikExchange";
        // Static so that job-set changes and schedule checks are serialized across receiver
        // instances, which the system creates per broadcast.
        private static readonly object _lock = new object();

        public const string JOB_START = "Start";
        public const string JOB_RESTART = "Restart";
        public const string JOB_FINISH = "Finish";
        public const string JOB_CHECK = "Check";
        public const string JOB_ACTION_TYPE = "ActionType";
        public const string JOB_ID = "JobId";
        public const string JOB_CLASS = "JobClass";

        // A null intent, or a missing or unrecognised action type, falls through to Check;
        // JOB_CHECK has no case of its own and lands there too.
        public override void OnReceive(Context context, Intent intent)
        {
            string typeAction = string.Empty;
            string id = string.Empty;
            string jobClass = string.Empty;

            if (intent != null)
            {
                typeAction = intent.GetStringExtra(JOB_ACTION_TYPE);
                id = intent.GetStringExtra(JOB_ID);
                jobClass = intent.GetStringExtra(JOB_CLASS);
            }

            switch (typeAction)
            {
                case JOB_START:
                    {
                        // A Start without an id gets a fresh GUID, because
                        // ExchangeJobManager.AddJob ignores jobs with an empty id.
                        if (string.IsNullOrEmpty(id))
                        {
                            id = Guid.NewGuid().ToString();
                        }

                        EnqueueWork(context, jobClass, intent, id);
                        break;
                    }
                case JOB_FINISH:
                    FinishJob(context, id);
                    break;
                case JOB_RESTART:
                    RestartJob(id);
                    break;
                default:
                    Check(context);
                    break;
            }
        }

        private void Check(Context context)
        {
            lock (_lock)
            {

                try
                {
                    if (ExchangeJobManager.Instance.IsEmpty)
                    {
                        WorkManager.GetInstance(context).CancelUniqueWork(JOB_TAG);
                    }
                    else
                    {
                        PeriodicWorkRequest iorequest = PeriodicWorkRequest.Builder.From<ExchangeWorker>(TimeSpan.FromMinutes(15)).Build();
                        // With the Keep policy an existing periodic task is left untouched, so
                        // repeated checks do not reset its 15-minute timer.
                        WorkManager.GetInstance(context).EnqueueUniquePeriodicWork(JOB_TAG, ExistingPeriodicWorkPolicy.Keep, iorequest);
                    }
                }
                catch (System.Exception e)
                {
                    Log.Write(e);
                }
            }
        }

        private void FinishJob(Context context, string id)
        {
            lock (_lock)
            {
                ExchangeJobManager.Instance.DeleteJob(id);
            }
            Check(context);
        }

        private void RestartJob(string id)
        {
            // Handles a Restart intent, such as the one attached to a notification. A finished
            // result is not deleted here; it is sent back as a Finish broadcast, which removes the
            // job and rechecks the schedule.
            var result = ExchangeJobManager.Instance.ProcessSingleJob(id);
            if (result != null && result.Status == JobStatusEnum.Finished)
            {
                ProcessCompleteJobs(new List<JobStatus>() { result });
            }
        }

        private void EnqueueWork(Context context, string jobClass, Intent intent, string id)
        {
            lock (_lock)
            {
                var job = ExchangeJobsFactory.CreateJob(jobClass, intent, id);

                if (job != null)
                {
                    ExchangeJobManager.Instance.AddJob(job);
                }
            }
            Check(context);
        }

        public static void AddJob(System.Type jobClass, string id, Dictionary<string, string> parameters)
        {
            AddJob(jobClass.FullName, id, parameters);
        }

        // Every parameter becomes a string extra that the job's Init can read, except keys equal
        // to ActionType or JobId, which would override the command. The job is added only when the
        // broadcast is handled, after this method returns.
        public static void AddJob(string jobClass, string id, Dictionary<string, string> parameters)
        {
            Intent intent = new Intent(ExchangeIntentService.ExtraKey);
            intent.SetComponent(new ComponentName(Application.Context, Java.Lang.Class.FromType(typeof(ExchangeIntentService))));
            intent.PutExtra(JOB_ACTION_TYPE, JOB_START);
            intent.PutExtra(JOB_ID, id);
            intent.PutExtra(JOB_CLASS, jobClass);
            if (parameters != null)
            {
                foreach (var param in parameters)
                {
                    if (param.Key != JOB_ACTION_TYPE && param.Key != JOB_ID)
                    {
                        intent.PutExtra(param.Key, param.Value);
                    }
                }
            }
            Application.Context.SendBroadcast(intent);
        }

        internal static Intent CreateRestartIntent(string id)
        {
            Intent intent = new Intent(ExchangeIntentService.ExtraKey);
            intent.SetComponent(new ComponentName(Application.Context, Java.Lang.Class.FromType(typeof(ExchangeIntentService))));
            intent.PutExtra(JOB_ACTION_TYPE, JOB_RESTART);
            intent.PutExtra(JOB_ID, id);
            return intent;
        }

        public static JobStatus GetJobStatus(string id)
        {
            // Reads from the SQLite status store; null when no row exists or the database cannot
            // be opened.
            return JobStateStorage.GetJobStatus(id);
        }

        public static void CheckStart()
        {
            Intent intent = new Intent(ExchangeIntentService.ExtraKey);
            intent.SetComponent(new ComponentName(Application.Context, Java.Lang.Class.FromType(typeof(ExchangeIntentService))));
            intent.PutExtra(JOB_ACTION_TYPE, JOB_CHECK);
            Application.Context.SendBroadcast(intent);
        }

        // Sends one Finish broadcast per completed job; when handled, each removes that job and
        // rechecks the schedule. A null list sends nothing.
        internal static void ProcessCompleteJobs(List<JobStatus> complete)
        {
            if (complete == null)
            {
                return;
            }

            foreach (var jobStatus in complete)
            {
                Intent intent = new Intent(ExtraKey);
                intent.SetComponent(new ComponentName(Application.Context, Java.Lang.Class.FromType(typeof(ExchangeIntentService))));
                intent.PutExtra(JOB_ACTION_TYPE, JOB_FINISH);
                intent.PutExtra(JOB_ID, jobStatus.Id);

                Application.Context.SendBroadcast(intent);
            }
        }
    }
}
