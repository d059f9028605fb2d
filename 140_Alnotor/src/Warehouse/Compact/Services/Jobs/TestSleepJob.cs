using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Alnotor.Warehouse.Compact.Services.Jobs;

namespace Alnotor.Warehouse.Compact.Services.Jobs
{
    /// <summary>
    /// Test exchange job that blocks its calling thread for 15 seconds, then reports success.
    /// </summary>
    public class TestSleepJob : IExchangeJob
    {
        public string Id { get; set; }

        public JobResultInfo DoJob()
        {
            Thread.Sleep(15000);
            // The result is "1" with one notification: the localized "Completed" text plus the job
            // Id.
            return new JobResultInfo(true) { Notifications = new List<string>() { LR.Get("Completed") + " + " + Id }, Result = "1" };
        }

        /// <summary>
        /// Takes nothing from the intent, so Id keeps whatever was set directly.
        /// </summary>
        public void Init(Intent intent) { }
    }
}
