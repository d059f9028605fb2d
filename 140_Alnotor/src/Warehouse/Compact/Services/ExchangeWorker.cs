/*
 * Periodic worker that runs every pending job through ExchangeJobManager and broadcasts a Finish
 * for each completed one, which removes it and rechecks the schedule.
 */
using Android.Content;
using AndroidX.Work;
using Alnotor.Warehouse.Compact.Services.Jobs;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Services
{
    public class ExchangeWorker : Worker
    {
        public ExchangeWorker(Context context, WorkerParameters workerParams) : base(context, workerParams)
        {
        }

        public override ListenableWorker.Result DoWork()
        {
            var manager = ExchangeJobManager.Instance;
            try
            {
                ProcessCompleteJobs(manager.ProcessJobs());
            }
            catch (System.Exception ex)
            {
                Log.Write(LR.Get("Execution of tasks in the service was interrupted by the system!"), ex);
            }

            // Success is reported even after an exception, so the periodic work stays scheduled.
            return Result.InvokeSuccess();
        }

        private void ProcessCompleteJobs(List<JobStatus> complete)
        {
            ExchangeIntentService.ProcessCompleteJobs(complete);
        }
    }
}
