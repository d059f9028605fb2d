/*
 * Creates a job from a class name by finding the first IExchangeJob type in this assembly whose
 * full or short name matches, ignoring case.
 */
using Android.Content;
using Alnotor.Warehouse.Compact.Services.Jobs;
using System;
using System.Linq;

namespace Alnotor.Warehouse.Compact.Services.Jobs
{
    public class ExchangeJobsFactory
    {
        public static IExchangeJob CreateJob(string jobClass, Intent intent, string id)
        {
            var jobintf = typeof(IExchangeJob);
            var found = typeof(ExchangeJobManager).Assembly.GetTypes().Where(p => jobintf.IsAssignableFrom(p)).FirstOrDefault(x => x.FullName.Equals(jobClass, StringComparison.InvariantCultureIgnoreCase) ||
            x.Name.Equals(jobClass, StringComparison.InvariantCultureIgnoreCase));
            if (found != null)
            {
                // Needs a parameterless constructor. The Id is set before Init so Init can use it,
                // and an unmatched name returns null.
                IExchangeJob instance = (IExchangeJob)Activator.CreateInstance(found);
                instance.Id = id;
                instance.Init(intent);
                return instance;
            }
            return null;
        }
    }
}
