using System;
using System.Collections.Generic;
using System.Threading;
using Alnotor.Warehouse.Scheduler;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The model's scheduler (055): ScheduleService keeps the jobs given by their settings (action
    /// "TypeName.MethodName", id, start/end, period, parameters) and ScheduledJob runs the action by reflection over
    /// the loaded assemblies, on its own thread. The service's timer first fires after 30 s, so the tests start a
    /// due job the way the timer does (IsNeedRun, then Run).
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
    }
}
