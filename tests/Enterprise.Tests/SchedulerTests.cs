using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Scheduler;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The model's scheduler (055) as the program runs it: JobSchedulerManager reads the jobs from the database
    /// settings (AppInstance.CacheSettings, the settings.xml of its folder: action "TypeName.MethodName", id, parameter
    /// names) into its ScheduleService, and ScheduledJob runs the action by reflection over the loaded assemblies, on
    /// its own thread. The service's timer first fires after 30 s, so the tests start a due job the way the timer does
    /// (IsNeedRun, then Run).
    /// </summary>
    public class SchedulerTests
    {
        static readonly List<Dictionary<string, string>> runs = new List<Dictionary<string, string>>();

        // The job the settings name: "SchedulerTests.RecordRun".
        static void RecordRun(Dictionary<string, string> parameters)
        {
            lock (runs) runs.Add(parameters);
        }

        static void FailingRun(Dictionary<string, string> parameters)
        {
            throw new InvalidOperationException("job failed");
        }

        // A database folder whose settings (settings.xml, customsettings.xml) are saved as the program saves them, with
        // jobs 1, 2... in the keys JobSchedulerManager reads: id, method and the names of the parameters, each a setting.
        static string SaveDatabaseWithJobs(params string[] idsAndMethods)
        {
            string folder = Path.Combine(Path.GetTempPath(), "scheduler-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppInstanceSettings settings = AppInstanceSettings.CreateNewForLocalDB();
            for (int i = 0; i < idsAndMethods.Length / 2; i++)
            {
                settings.SetValue("ScheduledJobId_" + (i + 1), idsAndMethods[2 * i]);
                settings.SetValue("ScheduledJobMethod_" + (i + 1), idsAndMethods[2 * i + 1]);
                settings.SetValue("ScheduledJobParamNames_" + (i + 1), "Job;Store");
            }
            settings.SetValue("Job", "nightly");
            settings.SetValue("Store", "main");
            AppInstanceSettings.SaveSettings(settings, folder);
            return folder;
        }

        // Runs the jobs of a database folder's settings as the scheduler's timer does; returns them by id.
        static Dictionary<string, ScheduledJob> RunJobsOf(string folder)
        {
            var manager = new JobSchedulerManager();
            try
            {
                // A fresh instance reads the settings from its folder (CacheSettings).
                manager.InitSchedulerService(new AppInstance { Name = "Scheduler test", Folder = folder });
                var jobs = new Dictionary<string, ScheduledJob>();
                foreach (ScheduledJob job in manager.Service.ScheduledJobs)
                {
                    Assert.True(job.IsNeedRun());
                    job.Run();
                    for (int i = 0; i < 100 && job.Status == ScheduledJobStatus.JobRunning; i++)
                        Thread.Sleep(50);
                    jobs[job.Id] = job;
                }
                return jobs;
            }
            finally
            {
                manager.UninitSchedulerService();
                Directory.Delete(folder, true);
            }
        }

        // ScheduledJob and JobSchedulerManager look the action up in every assembly loaded in the process, and one whose
        // types fail to load (the WPF tools' assemblies under Mono, loaded by other tests) stops the lookup: each test
        // runs in a fresh domain that holds only what the scheduler's own run loads.
        public class Isolated : MarshalByRefObject
        {
            public void Run(string type, string test)
            {
                Type.GetType(type).GetMethod(test, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
            }
        }

        internal static void InFreshDomain(string test, Type type = null)
        {
            AppDomain domain = AppDomain.CreateDomain("isolated", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var isolated = (Isolated)domain.CreateInstanceAndUnwrap(typeof(Isolated).Assembly.FullName, typeof(Isolated).FullName);
                isolated.Run((type ?? typeof(SchedulerTests)).AssemblyQualifiedName, test);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void JobFromTheDatabaseSettingsIsScheduledAndRuns()
        {
            InFreshDomain(nameof(ScheduledAndRuns));
        }

        static void ScheduledAndRuns()
        {
            ScheduledJob job = RunJobsOf(SaveDatabaseWithJobs("nightly", "SchedulerTests.RecordRun"))["nightly"];

            Assert.Equal(ScheduledJobStatus.JobSuccesfullyCompleted, job.Status);
            lock (runs)
                Assert.Contains(runs, p => p["Job"] == "nightly" && p["Store"] == "main");
            // No period: once done, the scheduler does not start it again.
            Assert.False(job.IsNeedRun());
        }

        [Fact]
        public void JobRunsWhileAnAssemblyWhoseTypesFailToLoadIsLoaded()
        {
            InFreshDomain(nameof(RunsBesideUnloadableTypes));
        }

        static void RunsBesideUnloadableTypes()
        {
            // Alnotor.Windows.Controls is WPF: under Mono its GetTypes throws, and the unknown method's check reaches it.
            System.Reflection.Assembly.Load("Alnotor.Windows.Controls");
            ScheduledJob job = RunJobsOf(SaveDatabaseWithJobs("ghost", "NoSuchJobClass.Run", "wpf", "SchedulerTests.RecordRun"))["wpf"];

            Assert.Equal(ScheduledJobStatus.JobSuccesfullyCompleted, job.Status);
        }

        [Fact]
        public void UnknownMethodIsNotScheduled_ThrowingMethodEndsInError()
        {
            InFreshDomain(nameof(UnknownAndThrowing));
        }

        static void UnknownAndThrowing()
        {
            var jobs = RunJobsOf(SaveDatabaseWithJobs("ghost", "NoSuchJobClass.Run", "bad", "SchedulerTests.FailingRun"));

            // A method no loaded assembly has is not scheduled at all.
            Assert.False(jobs.ContainsKey("ghost"));
            ScheduledJob bad = jobs["bad"];
            Assert.Equal(ScheduledJobStatus.JobErrorCompleted, bad.Status);
            Assert.Equal(-1, bad.ErrorCode);
            Assert.False(string.IsNullOrEmpty(bad.ErrorDescription));
        }
    }
}
