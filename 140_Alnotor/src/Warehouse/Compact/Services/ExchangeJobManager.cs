/*
 * Holds the process-wide set of pending exchange jobs, keyed by id and saved as XML in the default
 * shared preferences. The singleton loads that list on first access, and every effective add or
 * delete rewrites the whole list. ProcessJobs snapshots the ids and runs each job through
 * ProcessSingleJob, which stores the outcome in JobStateStorage and forwards notifications. It
 * returns the jobs that reported completion; those stay in the set until DeleteJob is called for
 * them.
 */
using Android.Content;
using Android.Preferences;
using Alnotor.Warehouse.Compact.Services.Jobs;
using Alnotor.DataCollection.Xml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse.Compact.Services
{
    public class ExchangeJobManager
    {
        /// <summary>
        /// Jobs by Id; every access locks on the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, IExchangeJob> _jobs = new Dictionary<string, IExchangeJob>();

        internal static readonly XmlSerializer Serializer = new XmlSerializer();
        static ExchangeJobManager()
        {
            // Registers the names the serializer uses: the job array as Jobs, and every type in
            // this assembly assignable to IExchangeJob under its short name, so the saved list can
            // be read back into concrete job types.
            Serializer.TypeProvider.Add(typeof(IExchangeJob[]), "Jobs");
            var jobintf = typeof(IExchangeJob);
            var types = typeof(ExchangeJobManager).Assembly.GetTypes().Where(p => jobintf.IsAssignableFrom(p));
            foreach (var subtype in types)
            {
                Serializer.TypeProvider.Add(subtype, subtype.Name);
            }
        }

        private ExchangeJobManager()
        {
        }
        private static ExchangeJobManager _instance;
        private static readonly object _object = new object();

        public static ExchangeJobManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_object)
                    {
                        // First access creates the instance and fills it from preferences; later
                        // accesses skip the lock.
                        if (_instance == null)
                        {
                            _instance = new ExchangeJobManager();
                            _instance.Load();
                        }
                    }
                }

                return _instance;
            }
        }

        public bool IsEmpty
        {
            get
            {
                lock (_jobs)
                {
                    return _jobs.Count == 0;
                }
            }
        }

        public void AddJob(IExchangeJob job)
        {
            // Jobs without an id are dropped. A duplicate id keeps the existing job and skips the
            // rewrite, though the status row is still added outside the lock.
            if (job == null || string.IsNullOrEmpty(job.Id))
            {
                return;
            }

            lock (_jobs)
            {
                if (!_jobs.ContainsKey(job.Id))
                {
                    _jobs.Add(job.Id, job);
                    Persist();
                }
            }
            JobStateStorage.AddJobStatus(job.Id);
        }

        public List<JobStatus> ProcessJobs()
        {
            List<string> keys = null;

            var results = new List<JobStatus>();
            lock (_jobs)
            {
                // Copies the ids so jobs run without holding the lock. A job deleted meanwhile is
                // not found by GetJob and yields null, which is skipped.
                keys = _jobs.Keys.ToList();
            }

            foreach (var jobid in keys)
            {
                var result = ProcessSingleJob(jobid);
                if (result != null && result.Status == JobStatusEnum.Finished)
                {
                    results.Add(result);
                }
            }
            return results;
        }

        internal JobStatus ProcessSingleJob(string id)
        {
            JobStatus result = null;

            IExchangeJob job = GetJob(id);
            if (job != null)
            {
                // Status stays at its default value unless the job reports completion.
                result = new JobStatus() { Id = job.Id };
                try
                {
                    Log.Write($"TestSleepJob executing - {job.Id}");
                    JobResultInfo currentResult = job.DoJob();
                    // The result text is kept even for an incomplete run.
                    result.Result = currentResult?.Result;
                    if (currentResult != null)
                    {
                        if (currentResult.IsComplete)
                        {
                            Log.Write($"TestSleepJob complete - {job.Id}");
                            result.Status = JobStatusEnum.Finished;
                        }
                        if (currentResult.Notifications != null && currentResult.Notifications.Count > 0)
                        {
                            // Notifications go out as a broadcast carrying the job id, so that,
                            // when requested, tapping one restarts this job.
                            NotificationService.Notify(job.Id, currentResult);
                        }
                    }
                    // Saved after every run that does not throw. If DoJob throws, the error is
                    // logged and the unsaved status, with only its Id set, is still returned.
                    JobStateStorage.SaveJobStatus(result);
                }
                catch (Exception ex)
                {
                    Log.Write(string.Format(LR.Get("Task execution error {0}"), id), ex);
                }
            }

            return result;
        }

        public void DeleteJob(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }
            lock (_jobs)
            {
                if (_jobs.ContainsKey(id))
                {
                    // A missing id leaves the saved list untouched.
                    _jobs.Remove(id);
                    Persist();
                }
            }
        }

        private IExchangeJob GetJob(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            lock (_jobs)
            {
                if (_jobs.ContainsKey(id))
                {
                    return _jobs[id];
                }
            }

            return null;
        }

        private void Load()
        {
            lock (_jobs)
            {
                // Clearing first means an empty or unreadable preference leaves an empty set. An
                // error part-way, such as a repeated id in the saved array, keeps the jobs added
                // before it.
                _jobs.Clear();
                try
                {
                    string jobsString = PreferenceManager.GetDefaultSharedPreferences(
                        Android.App.Application.Context).GetString("SmartsExchange", "");
                    if (string.IsNullOrEmpty(jobsString))
                    {
                        return;
                    }
                    var jobsObject = Serializer.Deserialize(jobsString);
                    var jobs = jobsObject as IExchangeJob[];
                    if (jobs == null)
                    {
                        return;
                    }
                    foreach (var job in jobs)
                    {
                        _jobs.Add(job.Id, job);
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(string.Format(LR.Get("Couldn't load the exchange list")), ex);
                }
            }
        }
        public void Persist()
        {
            lock (_jobs)
            {
                try
                {
                    var settings = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
                    // Serializes all current jobs as one array and overwrites the key; Commit
                    // writes synchronously.
                    var serializedText = Serializer.Serialize(_jobs.Values.ToArray());
                    ISharedPreferencesEditor editor = settings.Edit();
                    editor.PutString("SmartsExchange", serializedText);
                    editor.Commit();
                }
                catch (Exception ex)
                {
                    Log.Write(string.Format(LR.Get("MessageOutbox: Couldn't save the exchange list")), ex);
                }
            }
        }
    }
}
