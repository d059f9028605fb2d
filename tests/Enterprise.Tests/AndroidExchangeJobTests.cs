using System;
using System.Diagnostics;
using System.Threading;
using Alnotor.Warehouse.Compact.Services;
using Alnotor.Warehouse.Compact.Services.Jobs;
using Android.Content;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Android client's background exchange job (140's Services): a start broadcast to ExchangeIntentService
	/// queues the job class it names (its status row in the jobs database, Exchange.db) and enqueues ExchangeWorker
	/// with WorkManager, whose run does the job and saves its finished status and result.
	/// </summary>
	public class AndroidExchangeJobTests
	{
		[Fact]
		public void StartBroadcast_QueuesTheJob_AndTheWorkerFinishesIt()
		{
			var id = Guid.NewGuid().ToString();
			var intent = new Intent(ExchangeIntentService.ExtraKey);
			intent.PutExtra(ExchangeIntentService.JOB_ACTION_TYPE, ExchangeIntentService.JOB_START);
			intent.PutExtra(ExchangeIntentService.JOB_ID, id);
			intent.PutExtra(ExchangeIntentService.JOB_CLASS, "testsleepjob");
			new ExchangeIntentService().OnReceive(Android.App.Application.Context, intent);

			Assert.Equal(JobStatusEnum.Queued, ExchangeIntentService.GetJobStatus(id).Status);
			// TestSleepJob, the only job class, works for 15 s.
			var watch = Stopwatch.StartNew();
			JobStatus status;
			while ((status = ExchangeIntentService.GetJobStatus(id)).Status != JobStatusEnum.Finished && watch.Elapsed.TotalSeconds < 60)
				Thread.Sleep(500);
			Assert.Equal(JobStatusEnum.Finished, status.Status);
			Assert.Equal("1", status.Result);
		}
	}
}
