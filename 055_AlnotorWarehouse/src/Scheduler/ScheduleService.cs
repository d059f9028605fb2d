/*
 * Runs scheduled jobs by polling. A System.Threading.Timer fires first after 30 seconds and then
 * every 5 seconds, and on each tick every job in ScheduledJobs is asked whether it is due and, if
 * so, started. The first AddJob creates the timer. StopService disposes it, breaks off running
 * jobs and empties the list. Jobs run on their own threads, so a tick only decides and launches.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Threading;
using System.Security;

namespace Alnotor.Warehouse.Scheduler
{
    public class ScheduleService
    {
        List<ScheduledJob> jobs;

        public List<ScheduledJob> ScheduledJobs
        {
            get
            {
                if (jobs == null)
                    jobs = new List<ScheduledJob>();
                return jobs;
            }
        }

        /// <summary>
        /// This flag is static, so a single flag covers every instance. A tick that starts while
        /// another is still iterating returns at once.
        /// </summary>
        static bool isWorkingTimerProc = false;


        private static void TimerProc(object state)
        {
            if (!isWorkingTimerProc)
            {
                try
                {
                    isWorkingTimerProc = true;
                    ScheduleService service = state as ScheduleService;
                    if (service != null)
                    {
                        // Adding or removing jobs during this loop makes the List enumerator throw
                        // InvalidOperationException, which is caught below. The remaining jobs are
                        // then checked on the next tick.
                        foreach (var job in service.ScheduledJobs)
                        {
                            service.RunJobIfNeed(job);
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                }
                finally
                {
                    // Reset in finally so that an exception cannot leave all later ticks skipped.
                    isWorkingTimerProc = false;
                }
            }
        }

        internal void RunJobIfNeed(ScheduledJob job)
        {
            if (job.IsNeedRun())
                job.Run();
        }

        System.Threading.Timer timer;
        public void StartService()
        {
            //первый раз через 30 сек, потом каждые 5
            timer = new Timer(TimerProc, this, 30000, 1000*5);
        }

        public void StopService()
        {
            // The timer exists only if the service was started.
            if (timer != null)
                timer.Dispose();
            timer = null;
            foreach (var job in ScheduledJobs)
            {
                if (job.Status == ScheduledJobStatus.JobRunning)
                {
                    // Only jobs marked JobRunning are broken off; the others are simply dropped by
                    // Clear.
                    job.BreakRun();
                }
            }
            ScheduledJobs.Clear();
        }

        public void AddJob(string action, string Id, DateTime? startTime, DateTime? endTime, TimeSpan period, Dictionary<string, string> parameters)
        {
            ScheduledJob job = new ScheduledJob();
            job.Id = Id;
            job.JobAction = action;
            job.StartTime = startTime;
            job.EndTime = endTime;
            job.Period = period;
            job.Params = parameters;
            ScheduledJobs.Add(job);

            // The first added job starts polling; later jobs join the timer that is already
            // running.
            if (timer == null)
                StartService();
        }

        public void AddJob(Action<Dictionary<string, string>> action, string Id, DateTime? startTime, DateTime? endTime, TimeSpan period, Dictionary<string, string> parameters)
        {
            ScheduledJob job = new ScheduledJob();
            job.Id = Id;
            job.JobMethod = action;
            job.StartTime = startTime;
            job.EndTime = endTime;
            job.Period = period;
            job.Params = parameters;
            ScheduledJobs.Add(job);

            if (timer == null)
                StartService();
        }

        public void RemoveJob(string id)
        {
            // -1 means not found. Only the first job with a matching Id is removed.
            int foundedIndex = -1;
            int counter = 0;
            foreach (var item in ScheduledJobs)
            {
                if (item.Id == id)
                {
                    foundedIndex = counter;
                    break;
                }
                counter++;
            }

            if (foundedIndex >= 0)
            {
                ScheduledJob job = ScheduledJobs[foundedIndex];
                ScheduledJobs.RemoveAt(foundedIndex);
                // Stopped after removal, so the timer can no longer start it again.
                job.BreakRun();
            }
        }
    }
}
