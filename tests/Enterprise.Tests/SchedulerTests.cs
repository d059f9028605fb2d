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
    /// The model's scheduler (055): ScheduleService keeps the jobs given by their settings (action
    /// "TypeName.MethodName", id, start/end, period, parameters) and ScheduledJob runs the action by reflection over
    /// the loaded assemblies, on its own thread. The service's timer first fires after 30 s, so the tests start a
    /// due job the way the timer does (IsNeedRun, then Run). As the program runs them, JobSchedulerManager reads the jobs
    /// from the database settings (AppInstance.CacheSettings, the settings.xml of its folder).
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

        static ScheduledJob RunDueJob(ScheduleService service, string action, string id)
        {
            service.AddJob(action, id, null, null, TimeSpan.Zero, new Dictionary<string, string> { { "Job", id } });
            ScheduledJob job = service.ScheduledJobs.Find(j => j.Id == id);
            Assert.True(job.IsNeedRun());
            job.Run();
            for (int i = 0; i < 100 && job.Status == ScheduledJobStatus.JobRunning; i++)
                Thread.Sleep(50);
            return job;
        }

        [Fact]
        public void JobRunsTheStaticMethodItNamesWithItsParametersOnce()
        {
            var service = new ScheduleService();
            try
            {
                ScheduledJob job = RunDueJob(service, "SchedulerTests.RecordRun", "report");

                Assert.Equal(ScheduledJobStatus.JobSuccesfullyCompleted, job.Status);
                lock (runs)
                    Assert.Contains(runs, p => p["Job"] == "report");
                // No period: once done, the scheduler does not start it again.
                Assert.False(job.IsNeedRun());
            }
            finally
            {
                service.StopService();
            }
        }

        [Fact]
        public void UnknownTypeRunsNothing_ThrowingMethodEndsInError()
        {
            var service = new ScheduleService();
            try
            {
                // A type no loaded assembly has: nothing is called and the job counts as done.
                ScheduledJob ghost = RunDueJob(service, "NoSuchJobClass.Run", "ghost");
                Assert.Equal(ScheduledJobStatus.JobSuccesfullyCompleted, ghost.Status);
                lock (runs)
                    Assert.DoesNotContain(runs, p => p["Job"] == "ghost");

                ScheduledJob bad = RunDueJob(service, "SchedulerTests.FailingRun", "bad");
                Assert.Equal(ScheduledJobStatus.JobErrorCompleted, bad.Status);
                Assert.Equal(-1, bad.ErrorCode);
                Assert.False(string.IsNullOrEmpty(bad.ErrorDescription));
            }
            finally
            {
                service.StopService();
            }
        }

        // A database folder whose settings (settings.xml, customsettings.xml) are saved as the program saves them, with
        // job 1 in the keys JobSchedulerManager reads: its id, its method and the names of its parameters, each a setting.
        static string SaveDatabaseWithJob()
        {
            string folder = Path.Combine(Path.GetTempPath(), "scheduler-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppInstanceSettings settings = AppInstanceSettings.CreateNewForLocalDB();
            settings.SetValue("ScheduledJobId_1", "nightly");
            settings.SetValue("ScheduledJobMethod_1", "SchedulerTests.RecordRun");
            settings.SetValue("ScheduledJobParamNames_1", "Job;Store");
            settings.SetValue("Job", "nightly");
            settings.SetValue("Store", "main");
            AppInstanceSettings.SaveSettings(settings, folder);
            return folder;
        }

        [Fact]
        public void JobFromTheDatabaseSettingsIsScheduledAndRuns()
        {
            string folder = SaveDatabaseWithJob();
            var manager = new JobSchedulerManager();
            try
            {
                // A fresh instance reads the settings from its folder (CacheSettings).
                var instance = new AppInstance { Name = "Scheduler test", Folder = folder };
                manager.InitSchedulerService(instance);

                ScheduledJob job = manager.Service.ScheduledJobs.Find(j => j.Id == "nightly");
                Assert.NotNull(job);
                Assert.True(job.IsNeedRun());
                job.Run();
                for (int i = 0; i < 100 && job.Status == ScheduledJobStatus.JobRunning; i++)
                    Thread.Sleep(50);

                Assert.Equal(ScheduledJobStatus.JobSuccesfullyCompleted, job.Status);
                lock (runs)
                    Assert.Contains(runs, p => p["Job"] == "nightly" && p["Store"] == "main");
            }
            finally
            {
                manager.UninitSchedulerService();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TemplateMadeFromTheDatabaseFolderCarriesItsJobSettings()
        {
            // A template holds settings.xml alone: the job settings come back from its Values.
            string folder = SaveDatabaseWithJob();
            string template = folder + ".zip";
            try
            {
                AppTemplateFile.CreateFile(folder, template);
                AppInstanceSettings defaults = AppTemplateFile.GetDefaultSettings(template);

                Assert.Equal(AppInstanceMode.Device, defaults.Mode);
                Assert.Equal("SchedulerTests.RecordRun", defaults.LocalGetValue("ScheduledJobMethod_1"));
                Assert.Equal("main", defaults.LocalGetValue("Store"));
            }
            finally
            {
                File.Delete(template);
                Directory.Delete(folder, true);
            }
        }
    }
}
